/*
 * A Windows Forms control that keeps a quantity, a total, a unit price, a tax figure and a typed
 * ratio consistent in both directions. Editing the total works the ratio out as total over
 * quantity. Leaving the input box after typing a ratio works the total and tax out from it. Both
 * paths look up a factor and show it in the message label. Values are read back from label and
 * text-box text, with -1 standing for an empty field. Total edits raise ValueChanged and tax-box
 * edits raise Recalculated, which IAmountInput exposes under its own names.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

public class PriceCalculator : UserControl, IAmountInput
{

    #region Class Members, Events, Delegates

    public event EventHandler ValueChanged;

    public event EventHandler Recalculated;

    private System.ComponentModel.IContainer components;
    private bool isLocked;

    #endregion

    #region Methods

    /// <summary>
    /// Runs once before the first instance is built, so the resolver is registered before
    /// InitializeComponent creates any control.
    /// </summary>
    static PriceCalculator()
    {
        CachedAssemblyResolver.RegisterResolver();
    }

    public PriceCalculator()
    {
        InitializeComponent();
        totalTextBox.Focus();
        // Only Validating is hooked on the input box, so this initial text triggers no
        // calculation; nothing is computed until the box loses focus.
        inputTextBox.Text = StringTable.tne(60694);
    }

    private void TotalTextChanged(object sender, EventArgs e)
    {
        // Skips the back-calculation while the user is in the input box, so a total written by
        // InputValidating cannot replace what was just typed with a rounded ratio; ValueChanged is
        // still raised either way.
        bool has_focus = inputTextBox.ContainsFocus;

        if (!has_focus)
        {
            // Both getters return -1 for an empty field. Example: a total of 160 over a quantity
            // of 200 gives 0.8 and factor 11.6, and tax becomes unit price times 0.8. A zero
            // quantity gives infinity, or NaN with a zero total; both fail the test below and take
            // the error branch.
            double ratio = Math.Round(Total / Quantity, 2);

            if (ratio >= 0.64 && !double.IsInfinity(ratio))
            {
                inputTextBox.Text = ratio.ToString(StringTable.tne(24497));
                messageLabel.Text = string.Format(StringTable.tne(59847), LookupFactor(ratio));
                // Writing the tax box fires TaxTextChanged, so a successful back-calculation also
                // raises Recalculated.
                taxTextBox.Text = string.Format(StringTable.tne(59840), UnitPrice * ratio);
            }
            else
            {
                inputTextBox.Text = string.Empty;
                messageLabel.Text = string.Format(StringTable.tne(60699), new object[0]);
                messageLabel.ForeColor = Color.Red;
            }
        }

        OnValueChanged();
    }

    private bool TryReadInput(out double value, out double factor)
    {
        // The factor stays 0 when parsing fails, so callers must check the return value before
        // using it.
        factor = 0;

        if (!double.TryParse(inputTextBox.Text, out value))
        {
            return false;
        }

        factor = LookupFactor(value);
        return true;
    }

    /// <summary>
    /// Rows are tried from the top and the first match wins, so thresholds must stay in descending
    /// order. A ratio of 1 or above gives 20. Example: 0.875 gives 14.6.
    /// Anything under 0.65, including negatives, gives 5.
    /// </summary>
    private double LookupFactor(double ratio)
    {
        if (ratio >= 1)
        {
            return 20;
        }
        if (ratio >= 0.99)
        {
            return 19.6;
        }
        if (ratio >= 0.98)
        {
            return 19.2;
        }
        if (ratio >= 0.97)
        {
            return 18.7;
        }
        if (ratio >= 0.96)
        {
            return 18.3;
        }
        if (ratio >= 0.95)
        {
            return 17.9;
        }
        if (ratio >= 0.94)
        {
            return 17.5;
        }
        if (ratio >= 0.93)
        {
            return 17.1;
        }
        if (ratio >= 0.92)
        {
            return 16.7;
        }
        if (ratio >= 0.91)
        {
            return 16.2;
        }
        if (ratio >= 0.9)
        {
            return 15.8;
        }
        if (ratio >= 0.89)
        {
            return 15.4;
        }
        if (ratio >= 0.88)
        {
            return 15;
        }
        if (ratio >= 0.87)
        {
            return 14.6;
        }
        if (ratio >= 0.86)
        {
            return 14.1;
        }
        if (ratio >= 0.85)
        {
            return 13.7;
        }
        if (ratio >= 0.84)
        {
            return 13.3;
        }
        if (ratio >= 0.83)
        {
            return 12.9;
        }
        if (ratio >= 0.82)
        {
            return 12.5;
        }
        if (ratio >= 0.81)
        {
            return 12.1;
        }
        if (ratio >= 0.80)
        {
            return 11.6;
        }
        if (ratio >= 0.79)
        {
            return 11.2;
        }
        if (ratio >= 0.78)
        {
            return 10.8;
        }
        if (ratio >= 0.77)
        {
            return 10.4;
        }
        if (ratio >= 0.76)
        {
            return 10;
        }
        if (ratio >= 0.75)
        {
            return 9.6;
        }
        if (ratio >= 0.74)
        {
            return 9.1;
        }
        if (ratio >= 0.73)
        {
            return 8.7;
        }
        if (ratio >= 0.72)
        {
            return 8.3;
        }
        if (ratio >= 0.71)
        {
            return 7.9;
        }
        if (ratio >= 0.7)
        {
            return 7.5;
        }
        if (ratio >= 0.69)
        {
            return 7;
        }
        if (ratio >= 0.68)
        {
            return 6.6;
        }
        if (ratio >= 0.67)
        {
            return 6.2;
        }
        if (ratio >= 0.66)
        {
            return 5.8;
        }
        if (ratio >= 0.65)
        {
            return 5.4;
        }
        // NaN fails every comparison above and also lands here, giving 5.
        return 5;
    }

    /// <summary>
    /// Never sets e.Cancel, so focus always moves on; an unparsable entry leaves every field
    /// unchanged.
    /// </summary>
    private void InputValidating(object sender, System.ComponentModel.CancelEventArgs e)
    {
        double value;
        double factor;

        if (!TryReadInput(out value, out factor))
        {
            return;
        }

        // An empty quantity reads as -1 and passes the 100000 limit. Example: a quantity of 200
        // and an input of 0.8 write a total of 160, which fires TotalTextChanged and ValueChanged,
        // and show factor 11.6.
        if (Quantity <= 100000 && value >= 0.64)
        {
            totalTextBox.Text = string.Format(StringTable.tne(59840), Quantity * value);
            taxTextBox.Text = string.Format(StringTable.tne(59840), UnitPrice * value);
            messageLabel.Text = string.Format(StringTable.tne(59847), factor);
        }
        else if (value < 0.64)
        {
            // Clearing the total below fires TotalTextChanged, where the total then reads as -1.
            messageLabel.Text = string.Format(StringTable.tne(60721), new object[0]);
            messageLabel.ForeColor = Color.Red;
            totalTextBox.Text = string.Empty;
        }
        else
        {
            // Reached only when the quantity exceeds 100000 and the ratio is at least 0.64; total
            // and tax keep their previous text.
            messageLabel.Text = StringTable.tne(60747);
        }
    }

    private void OnValueChanged()
    {
        // Copying the delegate first means a handler removed on another thread between the null
        // check and the call cannot cause a null reference.
        EventHandler handler = ValueChanged;
        if (handler != null)
        {
            handler(this, EventArgs.Empty);
        }
    }

    private void OnRecalculated()
    {
        EventHandler handler = Recalculated;
        if (handler != null)
        {
            handler(this, EventArgs.Empty);
        }
    }

    private void TaxTextChanged(object sender, EventArgs e)
    {
        OnRecalculated();
    }

    #endregion

    #region Properties

    public bool IsLocked
    {
        get
        {
            return isLocked;
        }
        set
        {
            isLocked = value;
        }
    }

    [System.ComponentModel.DefaultValue(0)]
    [System.ComponentModel.Browsable(false)]
    public double Quantity
    {
        get
        {
            if (quantityLabel.Text.Length > 0)
            {
                return Convert.ToDouble(quantityLabel.Text);
            }
            else
            {
                return -1;
            }
        }
        set
        {
            // The label is written before the total box because setting the total fires
            // TotalTextChanged, which divides by this label's value. With both equal, the ratio is
            // 1 and the factor 20 when the input box lacks focus.
            quantityLabel.Text = value.ToString(StringTable.tne(46052));
            totalTextBox.Text = value.ToString(StringTable.tne(46052));
        }
    }

    [System.ComponentModel.DefaultValue(0)]
    [System.ComponentModel.Browsable(false)]
    public double Total
    {
        get
        {
            if (totalTextBox.TextLength > 0)
            {
                return Convert.ToDouble(totalTextBox.Text);
            }
            else
            {
                return -1;
            }
        }
        set
        {
            totalTextBox.Text = value.ToString(StringTable.tne(46052));
        }
    }

    [System.ComponentModel.DefaultValue(0)]
    [System.ComponentModel.Browsable(false)]
    public double UnitPrice
    {
        get
        {
            if (unitPriceLabel.Text.Length > 0)
            {
                return Convert.ToDouble(unitPriceLabel.Text);
            }
            else
            {
                return -1;
            }
        }
        set
        {
            unitPriceLabel.Text = value.ToString(StringTable.tne(46052));
            // Writing the tax box fires TaxTextChanged and so raises Recalculated.
            taxTextBox.Text = value.ToString(StringTable.tne(46052));
        }
    }

    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.DefaultValue(0)]
    public double Tax
    {
        get
        {
            if (taxTextBox.TextLength > 0)
            {
                return Convert.ToDouble(taxTextBox.Text);
            }
            else
            {
                return -1;
            }
        }
        set
        {
            taxTextBox.Text = value.ToString(StringTable.tne(46052));
        }
    }

    #endregion

    #region Dispose
    /// <summary>
    /// The designer container is disposed only on an explicit Dispose, not from a finalizer; child
    /// controls are released by base.Dispose.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            if (components != null)
                components.Dispose();
        }
        base.Dispose(disposing);
    }

    #endregion

    #region Controls

    private System.Windows.Forms.Label quantityLabel;
    private System.Windows.Forms.Label totalNoteLabel;
    private System.Windows.Forms.Label messageLabel;
    /// <summary>
    /// Holds the total; its TextChanged handler drives the back-calculation of the ratio.
    /// </summary>
    private NumericTextBox totalTextBox;
    private System.Windows.Forms.Label rightBottomLabel;
    private System.Windows.Forms.Label leftBottomLabel;
    private System.Windows.Forms.Label rightMiddleLabel;
    private System.Windows.Forms.Label rightHeaderLabel;
    private System.Windows.Forms.Label leftHeaderLabel;
    private NumericTextBox taxTextBox;
    private System.Windows.Forms.Label unitPriceLabel;
    private System.Windows.Forms.Label taxUnitLabel;
    private System.Windows.Forms.Label totalUnitLabel;
    private System.Windows.Forms.Label leftMiddleLabel;
    /// <summary>
    /// Takes the ratio, at most six characters long; its Validating handler drives the forward
    /// calculation of total and tax.
    /// </summary>
    private NumericTextBox inputTextBox;

    #endregion

    #region InitializeComponent()
    /// <summary>
    /// Caption and separator labels are locals because nothing reads them after layout.
    /// SuspendLayout holds layout until every control has been added.
    /// </summary>
    private void InitializeComponent()
    {
        System.Windows.Forms.Label quantityCaptionLabel;
        System.Windows.Forms.Label totalCaptionLabel;
        System.Windows.Forms.Label taxCaptionLabel;
        System.Windows.Forms.Label unitPriceCaptionLabel;
        System.Windows.Forms.Label separatorLabel;
        System.Windows.Forms.Label inputCaptionLabel;

        this.quantityLabel = new System.Windows.Forms.Label();
        this.totalNoteLabel = new System.Windows.Forms.Label();
        this.messageLabel = new System.Windows.Forms.Label();
        this.totalTextBox = new NumericTextBox();
        this.leftHeaderLabel = new System.Windows.Forms.Label();
        this.rightHeaderLabel = new System.Windows.Forms.Label();
        this.rightMiddleLabel = new System.Windows.Forms.Label();
        this.leftBottomLabel = new System.Windows.Forms.Label();
        this.rightBottomLabel = new System.Windows.Forms.Label();
        this.taxTextBox = new NumericTextBox();
        this.unitPriceLabel = new System.Windows.Forms.Label();
        this.inputTextBox = new NumericTextBox();
        this.taxUnitLabel = new System.Windows.Forms.Label();
        this.totalUnitLabel = new System.Windows.Forms.Label();
        this.leftMiddleLabel = new System.Windows.Forms.Label();
        quantityCaptionLabel = new System.Windows.Forms.Label();
        totalCaptionLabel = new System.Windows.Forms.Label();
        taxCaptionLabel = new System.Windows.Forms.Label();
        unitPriceCaptionLabel = new System.Windows.Forms.Label();
        separatorLabel = new System.Windows.Forms.Label();
        inputCaptionLabel = new System.Windows.Forms.Label();
        this.SuspendLayout();

        quantityCaptionLabel.AutoSize = true;
        quantityCaptionLabel.Font = new System.Drawing.Font(StringTable.tne(4183), 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        quantityCaptionLabel.Location = new System.Drawing.Point(133, 23);
        quantityCaptionLabel.Name = StringTable.tne(4811);
        quantityCaptionLabel.Size = new System.Drawing.Size(86, 19);
        quantityCaptionLabel.TabIndex = 1;
        quantityCaptionLabel.Text = StringTable.tne(60195);

        totalCaptionLabel.AutoSize = true;
        totalCaptionLabel.Font = new System.Drawing.Font(StringTable.tne(4183), 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        totalCaptionLabel.Location = new System.Drawing.Point(109, 132);
        totalCaptionLabel.Name = StringTable.tne(4868);
        totalCaptionLabel.Size = new System.Drawing.Size(110, 19);
        totalCaptionLabel.TabIndex = 11;
        totalCaptionLabel.Text = StringTable.tne(59880);

        taxCaptionLabel.AutoSize = true;
        taxCaptionLabel.Font = new System.Drawing.Font(StringTable.tne(4183), 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        taxCaptionLabel.Location = new System.Drawing.Point(109, 214);
        taxCaptionLabel.Name = StringTable.tne(26188);
        taxCaptionLabel.Size = new System.Drawing.Size(110, 19);
        taxCaptionLabel.TabIndex = 21;
        taxCaptionLabel.Text = StringTable.tne(59880);

        unitPriceCaptionLabel.AutoSize = true;
        unitPriceCaptionLabel.Font = new System.Drawing.Font(StringTable.tne(4183), 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        unitPriceCaptionLabel.Location = new System.Drawing.Point(72, 181);
        unitPriceCaptionLabel.Name = StringTable.tne(31210);
        unitPriceCaptionLabel.Size = new System.Drawing.Size(147, 19);
        unitPriceCaptionLabel.TabIndex = 19;
        unitPriceCaptionLabel.Text = StringTable.tne(59861);

        separatorLabel.BackColor = System.Drawing.SystemColors.Control;
        separatorLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        separatorLabel.Location = new System.Drawing.Point(19, 167);
        separatorLabel.Name = StringTable.tne(31343);
        separatorLabel.Size = new System.Drawing.Size(485, 1);
        separatorLabel.TabIndex = 18;

        inputCaptionLabel.AutoSize = true;
        inputCaptionLabel.Font = new System.Drawing.Font(StringTable.tne(4183), 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        inputCaptionLabel.Location = new System.Drawing.Point(135, 58);
        inputCaptionLabel.Name = StringTable.tne(31194);
        inputCaptionLabel.Size = new System.Drawing.Size(84, 19);
        inputCaptionLabel.TabIndex = 5;
        inputCaptionLabel.Text = StringTable.tne(60380);

        this.quantityLabel.AutoSize = true;
        this.quantityLabel.Font = new System.Drawing.Font(StringTable.tne(4183), 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.quantityLabel.Location = new System.Drawing.Point(232, 23);
        this.quantityLabel.Name = StringTable.tne(60508);
        this.quantityLabel.Size = new System.Drawing.Size(58, 18);
        this.quantityLabel.TabIndex = 2;
        this.quantityLabel.Text = StringTable.tne(60531);

        this.totalNoteLabel.AutoSize = true;
        this.totalNoteLabel.Font = new System.Drawing.Font(StringTable.tne(4183), 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.totalNoteLabel.Location = new System.Drawing.Point(355, 133);
        this.totalNoteLabel.Name = StringTable.tne(4994);
        this.totalNoteLabel.Size = new System.Drawing.Size(24, 18);
        this.totalNoteLabel.TabIndex = 9;
        this.totalNoteLabel.Text = StringTable.tne(5890);

        this.messageLabel.AutoSize = true;
        this.messageLabel.Font = new System.Drawing.Font(StringTable.tne(4183), 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.messageLabel.Location = new System.Drawing.Point(385, 134);
        this.messageLabel.Name = StringTable.tne(60450);
        this.messageLabel.Size = new System.Drawing.Size(98, 18);
        this.messageLabel.TabIndex = 10;
        this.messageLabel.Text = StringTable.tne(60470);

        this.totalTextBox.AllowNegative = false;
        this.totalTextBox.DecimalPlaces = 0;
        this.totalTextBox.Font = new System.Drawing.Font(StringTable.tne(4183), 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.totalTextBox.Location = new System.Drawing.Point(226, 129);
        this.totalTextBox.Name = StringTable.tne(60599);
        this.totalTextBox.Size = new System.Drawing.Size(73, 26);
        this.totalTextBox.InputMode = ColumnKind.Default;
        this.totalTextBox.TabIndex = 12;
        this.totalTextBox.TextChanged += new System.EventHandler(this.TotalTextChanged);

        this.leftHeaderLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.leftHeaderLabel.Font = new System.Drawing.Font(StringTable.tne(4183), 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.leftHeaderLabel.Location = new System.Drawing.Point(78, 252);
        this.leftHeaderLabel.Name = StringTable.tne(5086);
        this.leftHeaderLabel.Size = new System.Drawing.Size(159, 16);
        this.leftHeaderLabel.TabIndex = 0;
        this.leftHeaderLabel.Text = StringTable.tne(60778);
        this.leftHeaderLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;

        this.rightHeaderLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.rightHeaderLabel.Font = new System.Drawing.Font(StringTable.tne(4183), 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.rightHeaderLabel.Location = new System.Drawing.Point(236, 252);
        this.rightHeaderLabel.Name = StringTable.tne(5156);
        this.rightHeaderLabel.Size = new System.Drawing.Size(350, 16);
        this.rightHeaderLabel.TabIndex = 2;
        this.rightHeaderLabel.Text = StringTable.tne(60789);
        this.rightHeaderLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;

        this.rightMiddleLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.rightMiddleLabel.Font = new System.Drawing.Font(StringTable.tne(4183), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.rightMiddleLabel.Location = new System.Drawing.Point(236, 267);
        this.rightMiddleLabel.Name = StringTable.tne(26423);
        this.rightMiddleLabel.Size = new System.Drawing.Size(350, 16);
        this.rightMiddleLabel.TabIndex = 5;
        this.rightMiddleLabel.Text = StringTable.tne(22334);
        this.rightMiddleLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;

        this.leftBottomLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.leftBottomLabel.Font = new System.Drawing.Font(StringTable.tne(4183), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.leftBottomLabel.Location = new System.Drawing.Point(78, 282);
        this.leftBottomLabel.Name = StringTable.tne(26290);
        this.leftBottomLabel.Size = new System.Drawing.Size(159, 16);
        this.leftBottomLabel.TabIndex = 7;
        this.leftBottomLabel.Text = StringTable.tne(60800);
        this.leftBottomLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;

        this.rightBottomLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.rightBottomLabel.Font = new System.Drawing.Font(StringTable.tne(4183), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.rightBottomLabel.Location = new System.Drawing.Point(236, 282);
        this.rightBottomLabel.Name = StringTable.tne(29024);
        this.rightBottomLabel.Size = new System.Drawing.Size(350, 16);
        this.rightBottomLabel.TabIndex = 8;
        this.rightBottomLabel.Text = StringTable.tne(60812);
        this.rightBottomLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;

        this.taxTextBox.AllowNegative = false;
        this.taxTextBox.DecimalPlaces = 0;
        this.taxTextBox.Font = new System.Drawing.Font(StringTable.tne(4183), 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.taxTextBox.Location = new System.Drawing.Point(226, 211);
        this.taxTextBox.Name = StringTable.tne(60538);
        this.taxTextBox.Size = new System.Drawing.Size(73, 26);
        this.taxTextBox.InputMode = ColumnKind.Default;
        this.taxTextBox.TabIndex = 22;
        this.taxTextBox.TextChanged += new System.EventHandler(this.TaxTextChanged);

        this.unitPriceLabel.AutoSize = true;
        this.unitPriceLabel.Font = new System.Drawing.Font(StringTable.tne(4183), 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.unitPriceLabel.Location = new System.Drawing.Point(233, 181);
        this.unitPriceLabel.Name = StringTable.tne(60392);
        this.unitPriceLabel.Size = new System.Drawing.Size(40, 18);
        this.unitPriceLabel.TabIndex = 20;
        this.unitPriceLabel.Text = StringTable.tne(60413);

        this.inputTextBox.DecimalPlaces = 4;
        this.inputTextBox.Font = new System.Drawing.Font(StringTable.tne(4183), 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.inputTextBox.Location = new System.Drawing.Point(226, 55);
        this.inputTextBox.MaxLength = 6;
        this.inputTextBox.Name = StringTable.tne(60866);
        this.inputTextBox.Size = new System.Drawing.Size(73, 26);
        this.inputTextBox.InputMode = ColumnKind.Default;
        this.inputTextBox.TabIndex = 6;
        this.inputTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.InputValidating);

        this.taxUnitLabel.AutoSize = true;
        this.taxUnitLabel.Font = new System.Drawing.Font(StringTable.tne(4183), 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.taxUnitLabel.Location = new System.Drawing.Point(307, 214);
        this.taxUnitLabel.Name = StringTable.tne(60895);
        this.taxUnitLabel.Size = new System.Drawing.Size(42, 18);
        this.taxUnitLabel.TabIndex = 113;
        this.taxUnitLabel.Text = StringTable.tne(23629);

        this.totalUnitLabel.AutoSize = true;
        this.totalUnitLabel.Font = new System.Drawing.Font(StringTable.tne(4183), 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.totalUnitLabel.Location = new System.Drawing.Point(307, 133);
        this.totalUnitLabel.Name = StringTable.tne(60910);
        this.totalUnitLabel.Size = new System.Drawing.Size(42, 18);
        this.totalUnitLabel.TabIndex = 113;
        this.totalUnitLabel.Text = StringTable.tne(23629);

        this.leftMiddleLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.leftMiddleLabel.Font = new System.Drawing.Font(StringTable.tne(4183), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.leftMiddleLabel.Location = new System.Drawing.Point(78, 267);
        this.leftMiddleLabel.Name = StringTable.tne(5182);
        this.leftMiddleLabel.Size = new System.Drawing.Size(159, 16);
        this.leftMiddleLabel.TabIndex = 3;
        this.leftMiddleLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;

        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.totalUnitLabel);
        this.Controls.Add(this.taxUnitLabel);
        this.Controls.Add(this.inputTextBox);
        this.Controls.Add(inputCaptionLabel);
        this.Controls.Add(separatorLabel);
        this.Controls.Add(unitPriceCaptionLabel);
        this.Controls.Add(this.unitPriceLabel);
        this.Controls.Add(this.taxTextBox);
        this.Controls.Add(taxCaptionLabel);
        this.Controls.Add(this.rightBottomLabel);
        this.Controls.Add(this.leftBottomLabel);
        this.Controls.Add(this.rightMiddleLabel);
        this.Controls.Add(this.rightHeaderLabel);
        this.Controls.Add(this.leftHeaderLabel);
        this.Controls.Add(this.leftMiddleLabel);
        this.Controls.Add(this.totalTextBox);
        this.Controls.Add(this.totalNoteLabel);
        this.Controls.Add(this.messageLabel);
        this.Controls.Add(this.quantityLabel);
        this.Controls.Add(totalCaptionLabel);
        this.Controls.Add(quantityCaptionLabel);
        this.Name = StringTable.tne(60925);
        this.Size = new System.Drawing.Size(517, 378);
        this.ResumeLayout(false);
        this.PerformLayout();
    }
    #endregion

    // The results window reads this tab through IAmountInput.
    double IAmountInput.Price
    {
        // Each IAmountInput member forwards to a property above, so Price reads the quantity label
        // and TotalSurface reads the tax box. Each returns -1 when its field is empty.
        get { return Quantity; }
        set { Quantity = value; }
    }

    double IAmountInput.Surface
    {
        get { return UnitPrice; }
        set { UnitPrice = value; }
    }

    double IAmountInput.TotalPrice
    {
        get { return Total; }
    }

    double IAmountInput.TotalSurface
    {
        get { return Tax; }
    }

    event EventHandler IAmountInput.ListPriceChanged
    {
        // Subscribers attach straight to ValueChanged, so they fire after every total edit,
        // including those made through Quantity or InputValidating.
        add { ValueChanged += value; }
        remove { ValueChanged -= value; }
    }

    event EventHandler IAmountInput.TotalChanged
    {
        // Attaches to Recalculated, which is raised whenever the tax box text changes.
        add { Recalculated += value; }
        remove { Recalculated -= value; }
    }
}
