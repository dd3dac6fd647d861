/*
 * A WinForms user control that links a fixed factor, a ratio chosen on an up-down and an amount
 * typed in a text box. Changing the ratio sets the amount to factor times ratio, and typing an
 * amount sets the ratio to amount divided by factor, rounded to two places. Both paths look up a
 * percentage rate for the ratio in GetRate and show amount times rate over 100 as the result. The
 * two handlers share the updating flag, so the write each one makes to the other's control does
 * not start the calculation again. The amount box's handler raises ValueChanged, and other code
 * reads the values through IAmountInput.
 */
using System;
using System.Windows.Forms;

public class RateCalculatorControl2 : UserControl, IAmountInput
{
    static RateCalculatorControl2()
    {
        // This runs once, before the first instance or static member is used.
        CachedAssemblyResolver.RegisterResolver();
    }

    #region Properties

    [System.ComponentModel.DefaultValue(0)]
    [System.ComponentModel.Browsable(false)]
    public double Factor
    {
        get
        {
            return this.factorLabel.Text.Length > 0 ? Convert.ToDouble(this.factorLabel.Text) : -1;
        }
        set
        {
            this.factorLabel.Text = value.ToString(StringTable.Get(46052));
            // Copying the factor into the amount box fires OnAmountTextChanged with a ratio of
            // 1.0.
            this.amountTextBox.Text = this.factorLabel.Text;
        }
    }
    [System.ComponentModel.Browsable(false), System.ComponentModel.DefaultValue(0)]
    public double Amount
    {
        get
        {
            // As with Factor, an empty box reads as -1 rather than 0.
            return this.amountTextBox.TextLength > 0 ? Convert.ToDouble(this.amountTextBox.Text) : -1;
        }
        set
        {
            // Writing the text runs OnAmountTextChanged when the text changes, so setting Amount
            // recomputes the ratio, rate and result.
            this.amountTextBox.Text = value.ToString(StringTable.Get(46052));
        }
    }
    [System.ComponentModel.Browsable(false), System.ComponentModel.DefaultValue(0)]
    public double ReservedFirst
    {
        get
        {
            return -1;
        }
        set
        {
        }
    }
    [System.ComponentModel.DefaultValue(0), System.ComponentModel.Browsable(false)]
    public double ReservedSecond
    {
        get
        {
            return -1;
        }
        set
        {
        }
    }

    #endregion

    #region Event Handlers

    /// <summary>
    /// Shared by OnRatioChanged and OnAmountTextChanged. Whichever handler runs first sets it, and
    /// the other handler, started by that first handler's write, skips its calculation until the
    /// flag is cleared.
    /// </summary>
    private bool updating;

    private void OnRatioChanged(object sender, EventArgs e)
    {
        // Above 100000 no calculation is done and a fixed message is shown instead.
        if (this.Factor > 100000)
        {
            this.rateLabel.Text = StringTable.Get(60747);
        }
        // Perform check that updateing wont occour againg until the value of the text property has been chanced. This sets up protection ageinst recursive event calling
        else if (false == this.updating)
        {
            // The flag is set before amountTextBox.Text is written, because that write fires
            // OnAmountTextChanged, which would otherwise recompute and write back.
            this.updating = true;
            double ratio = (double)this.ratioUpDown.Value;
            double amount = this.Factor * ratio;
            // When the text changes, this write runs OnAmountTextChanged at once. With updating
            // set, that handler only raises ValueChanged, and it does so before the result and
            // rate labels below are refreshed.
            this.amountTextBox.Text = amount.ToString(StringTable.Get(46052));
            float rate = this.GetRate(ratio);
            // With Factor 100000 and ratio 0.9, the amount is 90000, the rate is 15.8 and the
            // result is 14220.
            resultLabel.Text = (amount * (rate / 100.0)).ToString(StringTable.Get(46052));
            this.rateLabel.Text = string.Format(StringTable.Get(60944), rate);
            this.updating = false;
        }
    }

    /// <summary>
    /// Maps a ratio to a percentage rate. The thresholds are checked from the highest down and the
    /// first match wins, so they must stay in descending order. For example, 0.875 gives 14.6 and
    /// anything below 0.65 gives 5.
    /// </summary>
    private float GetRate(double ratio)
    {
        // A ratio of 1.0 or above gives 20.
        if (ratio >= 1.0) return 20f;
        if (ratio >= 0.99) return 19.6f;
        if (ratio >= 0.98) return 19.2f;
        if (ratio >= 0.97) return 18.7f;
        if (ratio >= 0.96) return 18.3f;
        if (ratio >= 0.95) return 17.9f;
        if (ratio >= 0.94) return 17.5f;
        if (ratio >= 0.93) return 17.1f;
        if (ratio >= 0.92) return 16.7f;
        if (ratio >= 0.91) return 16.2f;
        if (ratio >= 0.9) return 15.8f;
        if (ratio >= 0.89) return 15.4f;
        if (ratio >= 0.88) return 15f;
        if (ratio >= 0.87) return 14.6f;
        if (ratio >= 0.86) return 14.1f;
        if (ratio >= 0.85) return 13.7f;
        if (ratio >= 0.84) return 13.3f;
        if (ratio >= 0.83) return 12.9f;
        if (ratio >= 0.82) return 12.5f;
        if (ratio >= 0.81) return 12.1f;
        if (ratio >= 0.8) return 11.6f;
        if (ratio >= 0.79) return 11.2f;
        if (ratio >= 0.78) return 10.8f;
        if (ratio >= 0.77) return 10.4f;
        if (ratio >= 0.76) return 10f;
        if (ratio >= 0.75) return 9.6f;
        if (ratio >= 0.74) return 9.1f;
        if (ratio >= 0.73) return 8.7f;
        if (ratio >= 0.72) return 8.3f;
        if (ratio >= 0.71) return 7.9f;
        if (ratio >= 0.7) return 7.5f;
        if (ratio >= 0.69) return 7f;
        if (ratio >= 0.68) return 6.6f;
        if (ratio >= 0.67) return 6.2f;
        if (ratio >= 0.66) return 5.8f;
        if (ratio >= 0.65) return 5.4f;
        return 5f;
    }

    private void OnAmountTextChanged(object sender, EventArgs e)
    {
        double amount;
        // An empty or non-numeric box skips everything, leaving the ratio, the labels and the
        // previous result as they were.
        if (double.TryParse(this.amountTextBox.Text, out amount))
        {
            double ratio;
            // The Factor setter writes the amount box even for a factor above 100000, so this
            // branch shows the message here before any division is done.
            if (this.Factor > 100000)
            {
                this.rateLabel.Text = StringTable.Get(60747);
                return;
            }
            if (false == this.updating)
            {
                // Perform check that updateing wont occour againg until the value of the text property has been chanced. This sets up protection ageinst recursive event calling 
                this.updating = true;
                // Rounding to two places matches the ratio to the up-down's steps. The up-down is
                // only moved when the ratio is inside its range; the rate is still taken from the
                // unclamped ratio.
                if ((ratio = System.Math.Round(amount / this.Factor, 2)) >= (double)this.ratioUpDown.Minimum && ratio <= (double)this.ratioUpDown.Maximum)
                {
                    // NumericUpDown.Value throws ArgumentOutOfRangeException outside Minimum to
                    // Maximum, which is why the range test is needed. This write fires
                    // OnRatioChanged, which finds updating set and does nothing more.
                    this.ratioUpDown.Value = Convert.ToDecimal(ratio);
                }
                // With Factor 100000 and an amount of 76000, the ratio is 0.76, the rate is 10 and
                // the result is 7600.
                float rate = this.GetRate(ratio);
                double result = amount * (rate / 100.0);
                resultLabel.Text = result.ToString(StringTable.Get(46052));
                this.rateLabel.Text = string.Format(StringTable.Get(60944), rate);
                this.updating = false;
            }
            // This is raised outside the guard, so it also fires for amounts written by
            // OnRatioChanged. It does not fire for unparsable text or when Factor is above 100000.
            this.OnValueChanged();
        }
    }

    #endregion

    #region Custom Event Handlers

    public event EventHandler ValueChanged;

    private void OnValueChanged()
    {
        // Copying the delegate first means that a handler removed between the null check and the
        // call cannot cause a NullReferenceException.
        var handler = this.ValueChanged;
        if (handler != null)
        {
            handler(this, EventArgs.Empty);
        }
    }

    public event EventHandler ValueCommitted;
    #endregion



    #region Disposing  /// <summary>Releases unmanaged and - optionally - managed resources</summary>
    /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing ? this.components != null : false)
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.Label label4;
    private System.Windows.Forms.Label label5;
    private System.Windows.Forms.Label label6;
    private System.Windows.Forms.Label label7;
    private System.Windows.Forms.Label label8;
    private System.Windows.Forms.Label label9;
    private System.Windows.Forms.Label label10;
    private System.Windows.Forms.Label ratioUnitLabel;
    private System.Windows.Forms.Label rateLabel;
    private NumericTextBox amountTextBox;
    private System.Windows.Forms.Label resultLabel;
    private System.Windows.Forms.Label factorUnitLabel;
    private System.Windows.Forms.Label factorLabel;
    private System.Windows.Forms.NumericUpDown ratioUpDown;
    private System.Windows.Forms.Label amountUnitLabel;
    private System.Windows.Forms.Label infoLabel;
    private System.Windows.Forms.Label label11;
    private System.Windows.Forms.Label label12;
    private System.Windows.Forms.Label label13;
    private System.Windows.Forms.Label label14;
    private System.Windows.Forms.Label label15;
    #endregion

    /// <summary>Initializes the control.</summary>
    public RateCalculatorControl2()
    {
        this.InitializeComponent();
    }

    #region Initialise

    /// <summary>
    /// Builds and places the child controls. ratioUpDown is wrapped in BeginInit and EndInit, so
    /// its Value is checked against Minimum and Maximum only after all three are set. Its
    /// ValueChanged handler is attached after its initial Value, and the amount box gets no initial
    /// text, so building the control does not run the calculation.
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
        this.rateLabel = new System.Windows.Forms.Label();
        this.amountTextBox = new NumericTextBox();
        this.resultLabel = new System.Windows.Forms.Label();
        this.factorUnitLabel = new System.Windows.Forms.Label();
        this.factorLabel = new System.Windows.Forms.Label();
        this.ratioUpDown = new System.Windows.Forms.NumericUpDown();
        this.amountUnitLabel = new System.Windows.Forms.Label();
        this.infoLabel = new System.Windows.Forms.Label();
        this.label11 = new System.Windows.Forms.Label();
        this.label12 = new System.Windows.Forms.Label();
        this.label13 = new System.Windows.Forms.Label();
        this.label14 = new System.Windows.Forms.Label();
        this.label15 = new System.Windows.Forms.Label();
        System.Windows.Forms.Label ratioCaptionLabel = new System.Windows.Forms.Label(),
                                   separatorLine = new System.Windows.Forms.Label(),
                                   noteLabel2 = new System.Windows.Forms.Label(),
                                   noteLabel1 = new System.Windows.Forms.Label(),
                                   rateCaptionLabel = new System.Windows.Forms.Label(),
                                   amountCaptionLabel = new System.Windows.Forms.Label(),
                                   resultCaptionLabel = new System.Windows.Forms.Label(),
                                   factorCaptionLabel = new System.Windows.Forms.Label(),
                                   extraLabel = new System.Windows.Forms.Label(),
                                   footnoteLabel = new System.Windows.Forms.Label();
        ((System.ComponentModel.ISupportInitialize)(this.ratioUpDown)).BeginInit();
        this.SuspendLayout();
        // 
        // ratioCaptionLabel
        // 
        ratioCaptionLabel.AutoSize = true;
        ratioCaptionLabel.Font = new System.Drawing.Font(StringTable.Get(4183), 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        ratioCaptionLabel.Location = new System.Drawing.Point(73, 85);
        ratioCaptionLabel.Name = StringTable.Get(31194);
        ratioCaptionLabel.Size = new System.Drawing.Size(84, 19);
        ratioCaptionLabel.TabIndex = 93;
        ratioCaptionLabel.Text = StringTable.Get(60380);
        // 
        // separatorLine
        // 
        separatorLine.BackColor = System.Drawing.SystemColors.Control;
        separatorLine.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        separatorLine.Location = new System.Drawing.Point(8, 191);
        separatorLine.Name = StringTable.Get(31343);
        separatorLine.Size = new System.Drawing.Size(402, 1);
        separatorLine.TabIndex = 119;
        // 
        // noteLabel2
        // 
        noteLabel2.Location = new System.Drawing.Point(8, 366);
        noteLabel2.Name = StringTable.Get(5019);
        noteLabel2.Size = new System.Drawing.Size(402, 32);
        noteLabel2.TabIndex = 126;
        noteLabel2.Text = StringTable.Get(60955);
        // 
        // noteLabel1
        // 
        noteLabel1.Location = new System.Drawing.Point(8, 334);
        noteLabel1.Name = StringTable.Get(4967);
        noteLabel1.Size = new System.Drawing.Size(402, 32);
        noteLabel1.TabIndex = 124;
        noteLabel1.Text = StringTable.Get(61101);
        // 
        // rateCaptionLabel
        // 
        rateCaptionLabel.AutoSize = true;
        rateCaptionLabel.Font = new System.Drawing.Font(StringTable.Get(4183), 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        rateCaptionLabel.Location = new System.Drawing.Point(284, 51);
        rateCaptionLabel.Name = StringTable.Get(4942);
        rateCaptionLabel.Size = new System.Drawing.Size(98, 18);
        rateCaptionLabel.TabIndex = 91;
        rateCaptionLabel.Text = StringTable.Get(61203);
        // 
        // amountCaptionLabel
        // 
        amountCaptionLabel.AutoSize = true;
        amountCaptionLabel.Font = new System.Drawing.Font(StringTable.Get(4183), 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        amountCaptionLabel.Location = new System.Drawing.Point(46, 126);
        amountCaptionLabel.Name = StringTable.Get(4868);
        amountCaptionLabel.Size = new System.Drawing.Size(110, 19);
        amountCaptionLabel.TabIndex = 104;
        amountCaptionLabel.Text = StringTable.Get(59880);
        // 
        // resultCaptionLabel
        // 
        resultCaptionLabel.AutoSize = true;
        resultCaptionLabel.Font = new System.Drawing.Font(StringTable.Get(4183), 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        resultCaptionLabel.Location = new System.Drawing.Point(46, 163);
        resultCaptionLabel.Name = StringTable.Get(4841);
        resultCaptionLabel.Size = new System.Drawing.Size(111, 19);
        resultCaptionLabel.TabIndex = 109;
        resultCaptionLabel.Text = StringTable.Get(60183);
        // 
        // factorCaptionLabel
        // 
        factorCaptionLabel.AutoSize = true;
        factorCaptionLabel.Font = new System.Drawing.Font(StringTable.Get(4183), 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        factorCaptionLabel.Location = new System.Drawing.Point(71, 50);
        factorCaptionLabel.Name = StringTable.Get(4811);
        factorCaptionLabel.Size = new System.Drawing.Size(86, 19);
        factorCaptionLabel.TabIndex = 86;
        factorCaptionLabel.Text = StringTable.Get(60195);
        // 
        // footnoteLabel
        // 
        footnoteLabel.AutoSize = true;
        footnoteLabel.Location = new System.Drawing.Point(8, 398);
        footnoteLabel.Name = StringTable.Get(26188);
        footnoteLabel.Size = new System.Drawing.Size(273, 13);
        footnoteLabel.TabIndex = 127;
        footnoteLabel.Text = StringTable.Get(61213);
        footnoteLabel.UseMnemonic = false;
        // 
        // ratioUnitLabel
        // 
        this.ratioUnitLabel.AutoSize = true;
        this.ratioUnitLabel.Font = new System.Drawing.Font(StringTable.Get(4183), 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.ratioUnitLabel.Location = new System.Drawing.Point(254, 86);
        this.ratioUnitLabel.Name = StringTable.Get(5042);
        this.ratioUnitLabel.Size = new System.Drawing.Size(24, 18);
        this.ratioUnitLabel.TabIndex = 112;
        this.ratioUnitLabel.Text = StringTable.Get(5890);
        // 
        // rateLabel
        // 
        this.rateLabel.AutoSize = true;
        this.rateLabel.Font = new System.Drawing.Font(StringTable.Get(4183), 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.rateLabel.Location = new System.Drawing.Point(284, 84);
        this.rateLabel.Name = StringTable.Get(61272);
        this.rateLabel.Size = new System.Drawing.Size(76, 18);
        this.rateLabel.TabIndex = 117;
        this.rateLabel.Text = StringTable.Get(60418);
        // 
        // amountTextBox
        // 
        this.amountTextBox.AllowNegative = false;
        this.amountTextBox.DecimalPlaces = 0;
        this.amountTextBox.Font = new System.Drawing.Font(StringTable.Get(4183), 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.amountTextBox.Location = new System.Drawing.Point(163, 123);
        this.amountTextBox.Name = StringTable.Get(60599);
        this.amountTextBox.Size = new System.Drawing.Size(73, 26);
        this.amountTextBox.InputMode = ColumnKind.Any;
        this.amountTextBox.TabIndex = 107;
        this.amountTextBox.TextChanged += new System.EventHandler(this.OnAmountTextChanged);
        // 
        // resultLabel
        // 
        this.resultLabel.AutoSize = true;
        this.resultLabel.Font = new System.Drawing.Font(StringTable.Get(4183), 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.resultLabel.Location = new System.Drawing.Point(170, 163);
        this.resultLabel.Name = StringTable.Get(60425);
        this.resultLabel.Size = new System.Drawing.Size(53, 18);
        this.resultLabel.TabIndex = 110;
        this.resultLabel.Text = StringTable.Get(60444);
        // 
        // factorUnitLabel
        // 
        this.factorUnitLabel.AutoSize = true;
        this.factorUnitLabel.Font = new System.Drawing.Font(StringTable.Get(4183), 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.factorUnitLabel.Location = new System.Drawing.Point(254, 50);
        this.factorUnitLabel.Name = StringTable.Get(4918);
        this.factorUnitLabel.Size = new System.Drawing.Size(24, 18);
        this.factorUnitLabel.TabIndex = 90;
        this.factorUnitLabel.Text = StringTable.Get(5890);
        // 
        // factorLabel
        // 
        this.factorLabel.AutoSize = true;
        this.factorLabel.Font = new System.Drawing.Font(StringTable.Get(4183), 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.factorLabel.Location = new System.Drawing.Point(170, 50);
        this.factorLabel.Name = StringTable.Get(60508);
        this.factorLabel.Size = new System.Drawing.Size(58, 18);
        this.factorLabel.TabIndex = 87;
        this.factorLabel.Text = StringTable.Get(60531);
        // 
        // ratioUpDown
        // 
        this.ratioUpDown.DecimalPlaces = 2;
        this.ratioUpDown.Font = new System.Drawing.Font(StringTable.Get(4183), 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.ratioUpDown.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
        this.ratioUpDown.Location = new System.Drawing.Point(163, 82);
        this.ratioUpDown.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            0});
        this.ratioUpDown.Minimum = new decimal(new int[] {
            64,
            0,
            0,
            131072});
        this.ratioUpDown.Name = StringTable.Get(61288);
        this.ratioUpDown.Size = new System.Drawing.Size(73, 26);
        this.ratioUpDown.TabIndex = 128;
        this.ratioUpDown.Value = new decimal(new int[] {
            10,
            0,
            0,
            65536});
        this.ratioUpDown.ValueChanged += new System.EventHandler(this.OnRatioChanged);
        // 
        // amountUnitLabel
        // 
        this.amountUnitLabel.AutoSize = true;
        this.amountUnitLabel.Font = new System.Drawing.Font(StringTable.Get(4183), 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.amountUnitLabel.Location = new System.Drawing.Point(254, 127);
        this.amountUnitLabel.Name = StringTable.Get(45478);
        this.amountUnitLabel.Size = new System.Drawing.Size(42, 18);
        this.amountUnitLabel.TabIndex = 112;
        this.amountUnitLabel.Text = StringTable.Get(23629);
        // 
        // infoLabel
        // 
        this.infoLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.infoLabel.Font = new System.Drawing.Font(StringTable.Get(4183), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.infoLabel.Location = new System.Drawing.Point(184, 306);
        this.infoLabel.Name = StringTable.Get(4888);
        this.infoLabel.Size = new System.Drawing.Size(350, 16);
        this.infoLabel.TabIndex = 134;
        this.infoLabel.Text = StringTable.Get(60812);
        this.infoLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
        // 
        // control
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.infoLabel);
        this.Controls.Add(this.label11);
        this.Controls.Add(this.label12);
        this.Controls.Add(this.label13);
        this.Controls.Add(this.label14);
        this.Controls.Add(this.label15);
        this.Controls.Add(this.ratioUpDown);
        this.Controls.Add(footnoteLabel);
        this.Controls.Add(ratioCaptionLabel);
        this.Controls.Add(separatorLine);
        this.Controls.Add(noteLabel2);
        this.Controls.Add(noteLabel1);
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
        this.Controls.Add(this.amountUnitLabel);
        this.Controls.Add(this.ratioUnitLabel);
        this.Controls.Add(this.rateLabel);
        this.Controls.Add(this.amountTextBox);
        this.Controls.Add(this.resultLabel);
        this.Controls.Add(this.factorUnitLabel);
        this.Controls.Add(rateCaptionLabel);
        this.Controls.Add(this.factorLabel);
        this.Controls.Add(amountCaptionLabel);
        this.Controls.Add(resultCaptionLabel);
        this.Controls.Add(factorCaptionLabel);
        this.Controls.Add(extraLabel);
        this.Name = StringTable.Get(61312);
        this.Size = new System.Drawing.Size(419, 421);
        ((System.ComponentModel.ISupportInitialize)(this.ratioUpDown)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();
    }
    #endregion

    // The results window reads this tab through IAmountInput.
    double IAmountInput.Price
    {
        // Setting Price goes through the Factor setter, so it also fills the amount box and, if
        // that text changes, recalculates through OnAmountTextChanged.
        get { return Factor; }
        set { Factor = value; }
    }

    double IAmountInput.Surface
    {
        get { return ReservedFirst; }
        set { ReservedFirst = value; }
    }

    double IAmountInput.TotalPrice
    {
        // Reads -1 when the amount box is empty.
        get { return Amount; }
    }

    double IAmountInput.TotalSurface
    {
        get { return ReservedSecond; }
    }

    event EventHandler IAmountInput.ListPriceChanged
    {
        // Subscribers to ListPriceChanged are stored on ValueChanged, so OnValueChanged is what
        // calls them.
        add { ValueChanged += value; }
        remove { ValueChanged -= value; }
    }

    event EventHandler IAmountInput.TotalChanged
    {
        add { ValueCommitted += value; }
        remove { ValueCommitted -= value; }
    }
}
