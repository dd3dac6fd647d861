/*
 * A WinForms control that links a base value, a ratio spinner and an amount box. Changing either
 * input recomputes the other, looks up a percentage from the ratio in a step table, and shows the
 * amount times that percentage as the result. The base value is held only as the text of a label,
 * which CurrentValue writes and parses back. Both input handlers share the updating flag, so a
 * write made by one does not recompute inside the other. The host is told through
 * CalculationChanged, which only the amount handler raises.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

public class RateCalculator : UserControl, FlowRates
{
    /// <summary>
    /// Re-entrancy guard shared by OnRatioChanged and OnAmountChanged. Each handler sets it before
    /// writing the other input and clears it after.
    /// </summary>
    private Boolean updating = false;
    /// <summary>
    /// Backing list for CalculationChanged. It is swapped with compare-and-exchange and read once
    /// into a local before it is invoked.
    /// </summary>
    private EventHandler calculationChanged;
    private EventHandler refreshed;
    private IContainer components;
    private Label label1;
    private Label label2;
    private Label label3;
    private Label label4;
    private Label label5;
    private Label label6;
    private Label label7;
    private Label label8;
    private Label label9;
    private Label label10;
    private Label ratioUnitLabel;
    private Label percentLabel;
    /// <summary>
    /// Its TextChanged drives OnAmountChanged. That handler also runs for every write this class
    /// makes to the box's text.
    /// </summary>
    private NumericTextBox amountTextBox;
    private Label resultLabel;
    private Label valueUnitLabel;
    /// <summary>
    /// Holds the base value as formatted text. It shows its placeholder until CurrentValue is set.
    /// </summary>
    private Label currentValueLabel;
    private NumericUpDown ratioUpDown;
    private Label deficitLabel;
    private Label noteLabel;
    private Label label11;
    private Label label12;
    private Label label13;
    private Label label14;
    private Label label15;

    /// <summary>
    /// No handler runs during construction, so the labels keep their placeholder text until
    /// CurrentValue, Amount or the spinner changes.
    /// </summary>
    public RateCalculator()
    {
        InitializeComponent();
    }

    [
    Browsable(false),
    DefaultValue(0),
    ]
    public Double CurrentValue
    {
        // An empty label, or text that does not parse as a number such as the placeholder, reads
        // as -1. The N2 text the setter writes parses as a number.
        get
        {
            Double v;
            return Double.TryParse(currentValueLabel.Text, out v) ? v : -1;
        }
        set
        {
            currentValueLabel.Text = value.ToString("N2");
            // Copying the base into the amount box raises OnAmountChanged, which sets the ratio to
            // 1.00.
            amountTextBox.Text = currentValueLabel.Text;
            return;
        }
    }

    [
    Browsable(false),
    DefaultValue(0)
    ]
    public Double Amount
    {
        get
        {
            return amountTextBox.TextLength > 0 ? Convert.ToDouble(amountTextBox.Text) : -1;
        }
        set
        {
            // The N2 text raises OnAmountChanged, which recomputes the ratio, percentage and
            // result and raises CalculationChanged.
            amountTextBox.Text = value.ToString("N2");
        }
    }

    [
    Browsable(false),
    DefaultValue(0)
    ]
    public Double ObsoleteLimit
    {
        get
        {
            // Fixed at -1, and the setter discards whatever it is given.
            return -1;
        }
        set
        {
        }
    }

    [
    Browsable(false),
    DefaultValue(0)
    ]
    public Double ObsoleteOffset
    {
        get
        {
            return -1;
        }
        set
        {
        }
    }

    /// <summary>
    /// The updating flag stops the echo between the two inputs. Writing amountTextBox.Text here
    /// raises OnAmountChanged, and that handler's ratioUpDown.Value write raises this one again.
    /// </summary>
    private void OnRatioChanged(object sender, EventArgs e)
    {
        Double a = 0;
        Double b = 0;
        float c = 0.0f;

        // A base value above 100000 skips the recalculation. Only the percentage is reset to 0%,
        // and the amount and result keep their old text.
        if (CurrentValue <= 100000)
        {
            if (! updating)
            {
                updating = true;

                a = Convert.ToDouble(this.ratioUpDown.Value);
                // While the base is still the placeholder (-1), the amount comes out negative, for
                // example -0.85 at ratio 0.85.
                b = CurrentValue * a;

                // This write raises OnAmountChanged while updating is set. That handler skips its
                // own recalculation but still raises CalculationChanged.
                this.amountTextBox.Text = b.ToString("N2");

                c = this.GetPercentage(a);

                // Worked example: base 1000 at ratio 0.85 gives amount 850.00, 13.7% and result
                // 116.45.
                this.resultLabel.Text = (b * ((double) c / 100.0)).ToString("N2");
                this.percentLabel.Text = string.Format("{0}%", c);

                updating = false;
            }
        }
        else
        {
            this.percentLabel.Text = "0%";
        }
    }

    /// <summary>
    /// Step table: each 0.01 of ratio maps to a percentage. At 1 or above it returns 20, and below
    /// 0.65 it returns 5. NaN fails every test, so it also returns 5.
    /// </summary>
    private float GetPercentage(double a)
    {
        // The thresholds are tested from the highest down, so the first match wins. For example,
        // 0.857 fails 0.86 and returns 14.1 at 0.85. Reordering the lines would change the
        // results.
        if (a >= 1) return 20.0f;
        if (a >= 0.99) return 19.6f;
        if (a >= 0.98) return 19.2f;
        if (a >= 0.97) return 18.7f;
        if (a >= 0.96) return 18.3f;
        if (a >= 0.95) return 17.9f;
        if (a >= 0.94) return 17.5f;
        if (a >= 0.93) return 17.1f;
        if (a >= 0.92) return 16.7f;
        if (a >= 0.91) return 16.2f;
        if (a >= 0.9) return 15.8f;
        if (a >= 0.89) return 15.4f;
        if (a >= 0.88) return 15;
        if (a >= 0.87) return 14.6f;
        if (a >= 0.86) return 14.1f;
        if (a >= 0.85) return 13.7f;
        if (a >= 0.84) return 13.3f;
        if (a >= 0.83) return 12.9f;
        if (a >= 0.82) return 12.5f;
        if (a >= 0.81) return 12.1f;
        if (a >= 0.8) return 11.6f;
        if (a >= 0.79) return 11.2f;
        if (a >= 0.78) return 10.8f;
        if (a >= 0.77) return 10.4f;
        if (a >= 0.76) return 10;
        if (a >= 0.75) return 9.6f;
        if (a >= 0.74) return 9.1f;
        if (a >= 0.73) return 8.7f;
        if (a >= 0.72) return 8.3f;
        if (a >= 0.71) return 7.9f;
        if (a >= 0.7) return 7.5f;
        if (a >= 0.69) return 7;
        if (a >= 0.68) return 6.6f;
        if (a >= 0.67) return 6.2f;
        if (a >= 0.66) return 5.8f;
        if (a >= 0.65) return 5.4f;
        return 5;
    }

    /// <summary>
    /// Ratio is amount / base, rounded to two places to match the spinner's step, e.g. 850 / 1000 =
    /// 0.85.
    /// </summary>
    private void OnAmountChanged(object sender, EventArgs e)
    {
        Double a = 0;
        Double c;
        bool d = Double.TryParse (amountTextBox.Text, out c);

        if (d)
        {
            if (CurrentValue <= 100000)
            {
                if (updating == false)
                {
                    updating = true;

                    // A zero base gives amount / 0. For 50 that is Infinity, which is above the
                    // spinner's maximum and maps to 20%, giving a result of 10.00. With the -1
                    // placeholder base, 50 gives -50, which maps to 5%, giving 2.50.
                    a = Math.Round((c / CurrentValue), 2);

                    // The spinner is moved only when the ratio is inside its range. Outside it,
                    // the spinner keeps its old value, but the percentage still comes from the
                    // computed ratio.
                    if (a <= ((Double)this.ratioUpDown.Maximum) && a >= ((Double)this.ratioUpDown.Minimum))
                    {
                        // This only raises ValueChanged when the value differs. OnRatioChanged
                        // then sees updating set and does nothing.
                        this.ratioUpDown.Value = Convert.ToDecimal (a);
                    }

                    float f = this.GetPercentage (a);

                    // The result uses the typed amount, not base times ratio, so rounding the
                    // ratio affects only the percentage. Base 1000 and amount 857 give ratio 0.86,
                    // 14.1% and a result of 120.84.
                    this.resultLabel.Text = (c * ((double) f / 100.0)).ToString("N2");
                    this.percentLabel.Text = String.Format("{0}%", f);

                    updating = false;
                }

                // This runs even while updating is set. A ratio change reaches the host through
                // this path, because its write to the amount box raises this handler. Text that
                // does not parse raises nothing.
                OnCalculationChanged();
            }
            else
            {
                // Above a base of 100000 the result keeps its old text, and the host gets no
                // CalculationChanged.
                this.percentLabel.Text = "0%";
            }
        }
    }

    /// <summary>
    /// Raised from OnAmountChanged, and only after the text has parsed and the base is at most
    /// 100000.
    /// </summary>
    private void OnCalculationChanged ()
    {
        // The local copy keeps a concurrent unsubscribe from emptying the field between the null
        // test and the call.
        EventHandler a = calculationChanged;

        if (a != null)
        {
            a(this, EventArgs.Empty);
        }
    }

    public event EventHandler CalculationChanged
    {
        add
        {
            EventHandler a;
            EventHandler b = calculationChanged;

            // Lock-free subscribe: if another thread swapped the field first, the loop retries on
            // the newer list.
            do
            {
                a = b;
                EventHandler c = (EventHandler)Delegate.Combine(a, value);
                b = System.Threading.Interlocked.CompareExchange<EventHandler>(ref calculationChanged, c, a);
            } while (a != b);
        }
        remove
        {
            EventHandler a;
            EventHandler b = calculationChanged;

            do
            {
                a = b;
                // Removing a handler that is not subscribed leaves the list as it was. The
                // exchange then stores the same list and the loop ends on the first pass.
                EventHandler c = (EventHandler)Delegate.Remove(a, value);
                b = System.Threading.Interlocked.CompareExchange<EventHandler>(ref calculationChanged, c, a);
            } while (a != b);
        }
    }

    /// <summary>
    /// Uses the same compare-and-exchange subscription as CalculationChanged, over the refreshed
    /// field.
    /// </summary>
    public event EventHandler Refreshed
    {
        add
        {
            EventHandler a;
            EventHandler b = refreshed;

            do
            {
                a = b;
                EventHandler c = (EventHandler)Delegate.Combine(a, value);
                b = System.Threading.Interlocked.CompareExchange<EventHandler>(ref refreshed, c, a);
            } while (a != b);
        }
        remove
        {
            EventHandler a;
            EventHandler b = refreshed;

            do
            {
                a = b;
                EventHandler c = (EventHandler)Delegate.Remove(a, value);
                b = System.Threading.Interlocked.CompareExchange<EventHandler>(ref refreshed, c, a);
            } while (a != b);
        }
    }

    protected override void Dispose(bool disposing)
    {
        // base.Dispose disposes the child controls. Here only the components container needs an
        // explicit call, and only when disposing is true.
        if (disposing && components != null)
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    /// <summary>
    /// The spinner runs from 0.64 to 1.00 in steps of 0.01 and starts at 1.0. Its handler is
    /// attached after that start value is set, so it does not fire here.
    /// </summary>
    private void InitializeComponent()
    {
        this.label1 = new System.Windows.Forms.Label();
        this.label2 = new System.Windows.Forms.Label();
        this.label3 = new System.Windows.Forms.Label();
        this.label4 = new System.Windows.Forms.Label();
        this.label5 = new System.Windows.Forms.Label();
        this.label6 = new System.Windows.Forms.Label();
        this.label7 = new System.Windows.Forms.Label();
        this.label8 = new System.Windows.Forms.Label();
        this.label9 = new System.Windows.Forms.Label();
        this.label10 = new System.Windows.Forms.Label();
        this.ratioUnitLabel = new System.Windows.Forms.Label();
        this.percentLabel = new System.Windows.Forms.Label();
        this.amountTextBox = new NumericTextBox();
        this.resultLabel = new System.Windows.Forms.Label();
        this.valueUnitLabel = new System.Windows.Forms.Label();
        this.currentValueLabel = new System.Windows.Forms.Label();
        this.ratioUpDown = new System.Windows.Forms.NumericUpDown();
        this.deficitLabel = new System.Windows.Forms.Label();
        this.noteLabel = new System.Windows.Forms.Label();
        this.label11 = new System.Windows.Forms.Label();
        this.label12 = new System.Windows.Forms.Label();
        this.label13 = new System.Windows.Forms.Label();
        this.label14 = new System.Windows.Forms.Label();
        this.label15 = new System.Windows.Forms.Label();
        System.Windows.Forms.Label minimumLabel = new System.Windows.Forms.Label();
        System.Windows.Forms.Label separatorLabel = new System.Windows.Forms.Label();
        System.Windows.Forms.Label infoLabel2 = new System.Windows.Forms.Label();
        System.Windows.Forms.Label infoLabel1 = new System.Windows.Forms.Label();
        System.Windows.Forms.Label headerLabel = new System.Windows.Forms.Label();
        System.Windows.Forms.Label flowLabel = new System.Windows.Forms.Label();
        System.Windows.Forms.Label heatLabel = new System.Windows.Forms.Label();
        System.Windows.Forms.Label nextValueLabel = new System.Windows.Forms.Label();
        System.Windows.Forms.Label label16 = new System.Windows.Forms.Label();
        System.Windows.Forms.Label footnoteLabel = new System.Windows.Forms.Label();
        ((System.ComponentModel.ISupportInitialize)(this.ratioUpDown)).BeginInit();
        this.SuspendLayout();
        minimumLabel.AutoSize = true;
        minimumLabel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        minimumLabel.Location = new System.Drawing.Point(73, 85);
        minimumLabel.Name = "minimumLabel";
        minimumLabel.Size = new System.Drawing.Size(84, 19);
        minimumLabel.TabIndex = 93;
        minimumLabel.Text = "Minimum Q";
        separatorLabel.BackColor = System.Drawing.SystemColors.Control;
        separatorLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        separatorLabel.Location = new System.Drawing.Point(8, 191);
        separatorLabel.Name = "separatorLabel";
        separatorLabel.Size = new System.Drawing.Size(402, 1);
        separatorLabel.TabIndex = 119;
        infoLabel2.Location = new System.Drawing.Point(8, 366);
        infoLabel2.Name = "infoLabel2";
        infoLabel2.Size = new System.Drawing.Size(402, 32);
        infoLabel2.TabIndex = 126;
        infoLabel2.Text = "";
        infoLabel1.Location = new System.Drawing.Point(8, 334);
        infoLabel1.Name = "infoLabel1";
        infoLabel1.Size = new System.Drawing.Size(402, 32);
        infoLabel1.TabIndex = 124;
        infoLabel1.Text = "Qm Max %";
        headerLabel.AutoSize = true;
        headerLabel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        headerLabel.Location = new System.Drawing.Point(284, 51);
        headerLabel.Name = "headerLabel";
        headerLabel.Size = new System.Drawing.Size(98, 18);
        headerLabel.TabIndex = 91;
        headerLabel.Text = "Qx Max Ratio";
        flowLabel.AutoSize = true;
        flowLabel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        flowLabel.Location = new System.Drawing.Point(46, 126);
        flowLabel.Name = "flowLabel";
        flowLabel.Size = new System.Drawing.Size(110, 19);
        flowLabel.TabIndex = 104;
        flowLabel.Text = "Flow-Q (Q)";
        heatLabel.AutoSize = true;
        heatLabel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        heatLabel.Location = new System.Drawing.Point(46, 163);
        heatLabel.Name = "heatLabel";
        heatLabel.Size = new System.Drawing.Size(111, 19);
        heatLabel.TabIndex = 109;
        heatLabel.Text = "Heat (BTU/hr)";
        nextValueLabel.AutoSize = true;
        nextValueLabel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        nextValueLabel.Location = new System.Drawing.Point(71, 50);
        nextValueLabel.Name = "nextValueLabel";
        nextValueLabel.Size = new System.Drawing.Size(86, 19);
        nextValueLabel.TabIndex = 86;
        nextValueLabel.Text = "Next C Value?";
        footnoteLabel.AutoSize = true;
        footnoteLabel.Location = new System.Drawing.Point(8, 398);
        footnoteLabel.Name = "footnoteLabel";
        footnoteLabel.Size = new System.Drawing.Size(273, 13);
        footnoteLabel.TabIndex = 127;
        footnoteLabel.Text = "1: Sizing-Parameters in accordance with ARI (American Radiator Institute)";
        footnoteLabel.UseMnemonic = false;
        this.ratioUnitLabel.AutoSize = true;
        this.ratioUnitLabel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.ratioUnitLabel.Location = new System.Drawing.Point(254, 86);
        this.ratioUnitLabel.Name = "ratioUnitLabel";
        this.ratioUnitLabel.Size = new System.Drawing.Size(24, 18);
        this.ratioUnitLabel.TabIndex = 112;
        this.ratioUnitLabel.Text = "Q%";
        this.percentLabel.AutoSize = true;
        this.percentLabel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.percentLabel.Location = new System.Drawing.Point(284, 84);
        this.percentLabel.Name = "percentLabel";
        this.percentLabel.Size = new System.Drawing.Size(76, 18);
        this.percentLabel.TabIndex = 117;
        this.percentLabel.Text = "Cx Out";
        this.amountTextBox.AllowNegative = false;
        this.amountTextBox.DecimalPlaces = 0;
        this.amountTextBox.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.amountTextBox.Location = new System.Drawing.Point(163, 123);
        this.amountTextBox.Name = "amountTextBox";
        this.amountTextBox.Size = new System.Drawing.Size(73, 26);
        this.amountTextBox.InputMode = ColumnKind.Default;
        this.amountTextBox.TabIndex = 107;
        this.amountTextBox.TextChanged += new System.EventHandler(this.OnAmountChanged);
        this.resultLabel.AutoSize = true;
        this.resultLabel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.resultLabel.Location = new System.Drawing.Point(170, 163);
        this.resultLabel.Name = "resultLabel";
        this.resultLabel.Size = new System.Drawing.Size(53, 18);
        this.resultLabel.TabIndex = 110;
        this.resultLabel.Text = "Multiplier";
        this.valueUnitLabel.AutoSize = true;
        this.valueUnitLabel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.valueUnitLabel.Location = new System.Drawing.Point(254, 50);
        this.valueUnitLabel.Name = "valueUnitLabel";
        this.valueUnitLabel.Size = new System.Drawing.Size(24, 18);
        this.valueUnitLabel.TabIndex = 90;
        this.valueUnitLabel.Text = "Q%";
        this.currentValueLabel.AutoSize = true;
        this.currentValueLabel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.currentValueLabel.Location = new System.Drawing.Point(170, 50);
        this.currentValueLabel.Name = "currentValueLabel";
        this.currentValueLabel.Size = new System.Drawing.Size(58, 18);
        this.currentValueLabel.TabIndex = 87;
        this.currentValueLabel.Text = "Q/Q Max";
        this.ratioUpDown.DecimalPlaces = 2;
        this.ratioUpDown.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.ratioUpDown.Increment = new decimal(new int[] { 1, 0, 0, 131072});
        this.ratioUpDown.Location = new System.Drawing.Point(163, 82);
        this.ratioUpDown.Maximum = new decimal(new int[] { 1, 0, 0, 0});
        this.ratioUpDown.Minimum = new decimal(new int[] { 64, 0, 0, 131072});
        this.ratioUpDown.Name = "ratioUpDown";
        this.ratioUpDown.Size = new System.Drawing.Size(73, 26);
        this.ratioUpDown.TabIndex = 128;
        this.ratioUpDown.Value = new decimal(new int[] { 10, 0, 0, 65536});
        this.ratioUpDown.ValueChanged += new System.EventHandler(this.OnRatioChanged);
        this.deficitLabel.AutoSize = true;
        this.deficitLabel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.deficitLabel.Location = new System.Drawing.Point(254, 127);
        this.deficitLabel.Name = "deficitLabel";
        this.deficitLabel.Size = new System.Drawing.Size(42, 18);
        this.deficitLabel.TabIndex = 112;
        this.deficitLabel.Text = "Deficit";
        this.noteLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.noteLabel.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.noteLabel.Location = new System.Drawing.Point(184, 306);
        this.noteLabel.Name = "noteLabel";
        this.noteLabel.Size = new System.Drawing.Size(350, 16);
        this.noteLabel.TabIndex = 134;
        this.noteLabel.Text = "Flow-Qm (Qm)";
        this.noteLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.noteLabel);
        this.Controls.Add(this.label11);
        this.Controls.Add(this.label12);
        this.Controls.Add(this.label13);
        this.Controls.Add(this.label14);
        this.Controls.Add(this.label15);
        this.Controls.Add(this.ratioUpDown);
        this.Controls.Add(footnoteLabel);
        this.Controls.Add(minimumLabel);
        this.Controls.Add(separatorLabel);
        this.Controls.Add(infoLabel2);
        this.Controls.Add(infoLabel1);
        this.Controls.Add(this.label1);
        this.Controls.Add(this.label2);
        this.Controls.Add(this.label3);
        this.Controls.Add(this.label4);
        this.Controls.Add(this.label5);
        this.Controls.Add(this.label6);
        this.Controls.Add(this.label7);
        this.Controls.Add(this.label8);
        this.Controls.Add(this.label9);
        this.Controls.Add(this.label10);
        this.Controls.Add(this.deficitLabel);
        this.Controls.Add(this.ratioUnitLabel);
        this.Controls.Add(this.percentLabel);
        this.Controls.Add(this.amountTextBox);
        this.Controls.Add(this.resultLabel);
        this.Controls.Add(this.valueUnitLabel);
        this.Controls.Add(headerLabel);
        this.Controls.Add(this.currentValueLabel);
        this.Controls.Add(flowLabel);
        this.Controls.Add(heatLabel);
        this.Controls.Add(nextValueLabel);
        this.Controls.Add(label16);
        this.Name = "RateCalculator";
        this.Size = new System.Drawing.Size(419, 421);
        ((System.ComponentModel.ISupportInitialize)(this.ratioUpDown)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
