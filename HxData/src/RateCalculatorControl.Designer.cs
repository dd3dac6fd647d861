using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

public partial class RateCalculatorControl
{
    private System.Windows.Forms.Label lblFirstValue;
    private NumericTextBox txtSecondValue;
    private NumericTextBox txtPercent;
    private System.Windows.Forms.Label lblPercentPrefix;
    private System.Windows.Forms.Label lblPercentSuffix;
    private NumericTextBox txtSecondAmount;
    private System.Windows.Forms.Label lblResult;
    private System.Windows.Forms.Label lblBaseSuffix;
    private System.Windows.Forms.Label lblRate;
    private System.Windows.Forms.Label lblBaseAmount;
    private System.Windows.Forms.Label lblFirstAmount;
    private System.Windows.Forms.ComboBox cbxFirstFactor;
    private System.Windows.Forms.ComboBox cbxSecondFactor;
    private System.Windows.Forms.Label lblSecondAmountUnit;
    private System.Windows.Forms.Label lblSecondValueUnit;

    private double _baseAmount;
    private double _rate;
    private double _factor;
    public event EventHandler FirstValueChanged;
    public event EventHandler SecondValueChanged;

    private IContainer components = null;

    /// <summary> Clean up any resources being used. </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary> Required method for Designer support - do not modify
    /// the contents of this method with the code editor. </summary>
    private void InitializeComponent()
    {
        System.Windows.Forms.Label lblSeparator;
        System.Windows.Forms.Label lblFirstValueCaption;
        System.Windows.Forms.Label lblSecondValueCaption;
        System.Windows.Forms.Label lblNote4;
        System.Windows.Forms.Label lblNote3;
        System.Windows.Forms.Label lblTableFooter;
        System.Windows.Forms.Label lblTableFooterCaption;
        System.Windows.Forms.Label lblTableCell3;
        System.Windows.Forms.Label lblTableCell2;
        System.Windows.Forms.Label lblTableCell1;
        System.Windows.Forms.Label lblTableHeader3;
        System.Windows.Forms.Label lblTableHeader1;
        System.Windows.Forms.Label lblTableHeader2;
        System.Windows.Forms.Label lblBaseAmountCaption;
        System.Windows.Forms.Label lblSecondAmountCaption;
        System.Windows.Forms.Label lblResultCaption;
        System.Windows.Forms.Label lblFirstAmountCaption;
        System.Windows.Forms.Label lblTitle;
        System.Windows.Forms.Label lblTableCell4;
        System.Windows.Forms.Label lblTableHeader4;
        System.Windows.Forms.Label lblNote2;
        System.Windows.Forms.Label lblNote1;
        System.Windows.Forms.Label lblFirstFactorCaption;
        System.Windows.Forms.Label lblSecondFactorCaption;
        this.lblFirstValue = new System.Windows.Forms.Label();
        this.txtSecondValue = new NumericTextBox();
        this.txtPercent = new NumericTextBox();
        this.lblPercentPrefix = new System.Windows.Forms.Label();
        this.lblPercentSuffix = new System.Windows.Forms.Label();
        this.txtSecondAmount = new NumericTextBox();
        this.lblResult = new System.Windows.Forms.Label();
        this.lblBaseSuffix = new System.Windows.Forms.Label();
        this.lblRate = new System.Windows.Forms.Label();
        this.lblBaseAmount = new System.Windows.Forms.Label();
        this.lblFirstAmount = new System.Windows.Forms.Label();
        this.cbxFirstFactor = new System.Windows.Forms.ComboBox();
        this.cbxSecondFactor = new System.Windows.Forms.ComboBox();
        this.lblSecondAmountUnit = new System.Windows.Forms.Label();
        this.lblSecondValueUnit = new System.Windows.Forms.Label();
        lblSeparator = new System.Windows.Forms.Label();
        lblFirstValueCaption = new System.Windows.Forms.Label();
        lblSecondValueCaption = new System.Windows.Forms.Label();
        lblNote4 = new System.Windows.Forms.Label();
        lblNote3 = new System.Windows.Forms.Label();
        lblTableFooter = new System.Windows.Forms.Label();
        lblTableFooterCaption = new System.Windows.Forms.Label();
        lblTableCell3 = new System.Windows.Forms.Label();
        lblTableCell2 = new System.Windows.Forms.Label();
        lblTableCell1 = new System.Windows.Forms.Label();
        lblTableHeader3 = new System.Windows.Forms.Label();
        lblTableHeader1 = new System.Windows.Forms.Label();
        lblTableHeader2 = new System.Windows.Forms.Label();
        lblBaseAmountCaption = new System.Windows.Forms.Label();
        lblSecondAmountCaption = new System.Windows.Forms.Label();
        lblResultCaption = new System.Windows.Forms.Label();
        lblFirstAmountCaption = new System.Windows.Forms.Label();
        lblTitle = new System.Windows.Forms.Label();
        lblTableCell4 = new System.Windows.Forms.Label();
        lblTableHeader4 = new System.Windows.Forms.Label();
        lblNote2 = new System.Windows.Forms.Label();
        lblNote1 = new System.Windows.Forms.Label();
        lblFirstFactorCaption = new System.Windows.Forms.Label();
        lblSecondFactorCaption = new System.Windows.Forms.Label();
        this.SuspendLayout();
        // 
        // lblFirstValue
        // 
        this.lblFirstValue.AutoSize = true;
        this.lblFirstValue.Font = new System.Drawing.Font(this.Font.FontFamily, 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lblFirstValue.Location = new System.Drawing.Point(174, 232);
        this.lblFirstValue.Name = "lblFirstValue";
        this.lblFirstValue.Size = new System.Drawing.Size(40, 18);
        this.lblFirstValue.TabIndex = 69;
        // 
        // txtSecondValue
        // 
        this.txtSecondValue.AllowNegative = false;
        this.txtSecondValue.DecimalPlaces = 0;
        this.txtSecondValue.InputMode = ColumnKind.Default;
        this.txtSecondValue.Font = new System.Drawing.Font(this.Font.FontFamily, 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.txtSecondValue.Location = new System.Drawing.Point(167, 288);
        this.txtSecondValue.Name = "txtSecondValue";
        this.txtSecondValue.Size = new System.Drawing.Size(73, 26);
        this.txtSecondValue.TabIndex = 68;
        this.txtSecondValue.TextChanged += new System.EventHandler(this.txtSecondValue_TextChanged);
        // 
        // txtPercent
        // 
        this.txtPercent.AllowNegative = false;
        this.txtPercent.DecimalPlaces = 1;
        this.txtPercent.InputMode = ColumnKind.Default;
        this.txtPercent.Font = new System.Drawing.Font(this.Font.FontFamily, 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.txtPercent.Location = new System.Drawing.Point(278, 186);
        this.txtPercent.Name = "txtPercent";
        this.txtPercent.Size = new System.Drawing.Size(48, 26);
        this.txtPercent.TabIndex = 61;
        this.txtPercent.TextChanged += new System.EventHandler(this.txtPercent_TextChanged);
        // 
        // lblPercentPrefix
        // 
        this.lblPercentPrefix.AutoSize = true;
        this.lblPercentPrefix.Font = new System.Drawing.Font(this.Font.FontFamily, 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lblPercentPrefix.Location = new System.Drawing.Point(251, 189);
        this.lblPercentPrefix.Name = "lblPercentPrefix";
        this.lblPercentPrefix.Size = new System.Drawing.Size(24, 18);
        this.lblPercentPrefix.TabIndex = 59;
        // 
        // lblPercentSuffix
        // 
        this.lblPercentSuffix.AutoSize = true;
        this.lblPercentSuffix.Font = new System.Drawing.Font(this.Font.FontFamily, 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lblPercentSuffix.Location = new System.Drawing.Point(327, 190);
        this.lblPercentSuffix.Name = "lblPercentSuffix";
        this.lblPercentSuffix.Size = new System.Drawing.Size(76, 18);
        this.lblPercentSuffix.TabIndex = 56;
        // 
        // txtSecondAmount
        // 
        this.txtSecondAmount.AllowNegative = false;
        this.txtSecondAmount.DecimalPlaces = 0;
        this.txtSecondAmount.InputMode = ColumnKind.Default;
        this.txtSecondAmount.Font = new System.Drawing.Font(this.Font.FontFamily, 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.txtSecondAmount.Location = new System.Drawing.Point(167, 153);
        this.txtSecondAmount.Name = "txtSecondAmount";
        this.txtSecondAmount.Size = new System.Drawing.Size(73, 26);
        this.txtSecondAmount.TabIndex = 54;
        this.txtSecondAmount.TextChanged += new System.EventHandler(this.txtSecondAmount_TextChanged);
        // 
        // lblResult
        // 
        this.lblResult.AutoSize = true;
        this.lblResult.Font = new System.Drawing.Font(this.Font.FontFamily, 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lblResult.Location = new System.Drawing.Point(173, 190);
        this.lblResult.Name = "lblResult";
        this.lblResult.Size = new System.Drawing.Size(53, 18);
        this.lblResult.TabIndex = 52;
        // 
        // lblBaseSuffix
        // 
        this.lblBaseSuffix.AutoSize = true;
        this.lblBaseSuffix.Font = new System.Drawing.Font(this.Font.FontFamily, 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lblBaseSuffix.Location = new System.Drawing.Point(251, 119);
        this.lblBaseSuffix.Name = "lblBaseSuffix";
        this.lblBaseSuffix.Size = new System.Drawing.Size(24, 18);
        this.lblBaseSuffix.TabIndex = 50;
        // 
        // lblRate
        // 
        this.lblRate.AutoSize = true;
        this.lblRate.Font = new System.Drawing.Font(this.Font.FontFamily, 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lblRate.Location = new System.Drawing.Point(281, 120);
        this.lblRate.Name = "lblRate";
        this.lblRate.Size = new System.Drawing.Size(98, 18);
        this.lblRate.TabIndex = 48;
        // 
        // lblBaseAmount
        // 
        this.lblBaseAmount.AutoSize = true;
        this.lblBaseAmount.Font = new System.Drawing.Font(this.Font.FontFamily, 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lblBaseAmount.Location = new System.Drawing.Point(173, 119);
        this.lblBaseAmount.Name = "lblBaseAmount";
        this.lblBaseAmount.Size = new System.Drawing.Size(62, 18);
        this.lblBaseAmount.TabIndex = 45;
        // 
        // lblFirstAmount
        // 
        this.lblFirstAmount.AutoSize = true;
        this.lblFirstAmount.Font = new System.Drawing.Font(this.Font.FontFamily, 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lblFirstAmount.Location = new System.Drawing.Point(173, 53);
        this.lblFirstAmount.Name = "lblFirstAmount";
        this.lblFirstAmount.Size = new System.Drawing.Size(58, 18);
        this.lblFirstAmount.TabIndex = 39;
        // 
        // cbxFirstFactor
        // 
        this.cbxFirstFactor.FormattingEnabled = true;
        this.cbxFirstFactor.Font = new System.Drawing.Font(this.Font.FontFamily, 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.cbxFirstFactor.Location = new System.Drawing.Point(167, 81);
        this.cbxFirstFactor.Name = "cbxFirstFactor";
        this.cbxFirstFactor.Size = new System.Drawing.Size(73, 26);
        this.cbxFirstFactor.TabIndex = 78;
        this.cbxFirstFactor.Validating += new System.ComponentModel.CancelEventHandler(this.cbxFirstFactor_Validating);
        // 
        // cbxSecondFactor
        // 
        this.cbxSecondFactor.FormattingEnabled = true;
        this.cbxSecondFactor.Font = new System.Drawing.Font(this.Font.FontFamily, 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.cbxSecondFactor.Location = new System.Drawing.Point(167, 256);
        this.cbxSecondFactor.Name = "cbxSecondFactor";
        this.cbxSecondFactor.Size = new System.Drawing.Size(73, 26);
        this.cbxSecondFactor.TabIndex = 80;
        this.cbxSecondFactor.Validating += new System.ComponentModel.CancelEventHandler(this.cbxSecondFactor_Validating);
        // 
        // lblSecondAmountUnit
        // 
        this.lblSecondAmountUnit.AutoSize = true;
        this.lblSecondAmountUnit.Font = new System.Drawing.Font(this.Font.FontFamily, 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lblSecondAmountUnit.Location = new System.Drawing.Point(251, 157);
        this.lblSecondAmountUnit.Name = "lblSecondAmountUnit";
        this.lblSecondAmountUnit.Size = new System.Drawing.Size(42, 18);
        this.lblSecondAmountUnit.TabIndex = 113;
        // 
        // lblSecondValueUnit
        // 
        this.lblSecondValueUnit.AutoSize = true;
        this.lblSecondValueUnit.Font = new System.Drawing.Font(this.Font.FontFamily, 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lblSecondValueUnit.Location = new System.Drawing.Point(251, 292);
        this.lblSecondValueUnit.Name = "lblSecondValueUnit";
        this.lblSecondValueUnit.Size = new System.Drawing.Size(42, 18);
        this.lblSecondValueUnit.TabIndex = 113;
        // 
        // lblSeparator
        // 
        lblSeparator.BackColor = System.Drawing.SystemColors.Control;
        lblSeparator.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        lblSeparator.Location = new System.Drawing.Point(13, 220);
        lblSeparator.Name = "lblSeparator";
        lblSeparator.Size = new System.Drawing.Size(490, 1);
        lblSeparator.TabIndex = 71;
        // 
        // lblFirstValueCaption
        // 
        lblFirstValueCaption.AutoSize = true;
        lblFirstValueCaption.Font = new System.Drawing.Font(this.Font.FontFamily, 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        lblFirstValueCaption.Location = new System.Drawing.Point(13, 232);
        lblFirstValueCaption.Name = "lblFirstValueCaption";
        lblFirstValueCaption.Size = new System.Drawing.Size(147, 19);
        lblFirstValueCaption.TabIndex = 70;
        // 
        // lblSecondValueCaption
        // 
        lblSecondValueCaption.AutoSize = true;
        lblSecondValueCaption.Font = new System.Drawing.Font(this.Font.FontFamily, 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        lblSecondValueCaption.Location = new System.Drawing.Point(50, 291);
        lblSecondValueCaption.Name = "lblSecondValueCaption";
        lblSecondValueCaption.Size = new System.Drawing.Size(110, 19);
        lblSecondValueCaption.TabIndex = 67;
        // 
        // lblNote4
        // 
        lblNote4.AutoSize = true;
        lblNote4.Location = new System.Drawing.Point(15, 454);
        lblNote4.Name = "lblNote4";
        lblNote4.Size = new System.Drawing.Size(367, 13);
        lblNote4.TabIndex = 66;
        // 
        // lblNote3
        // 
        lblNote3.AutoSize = true;
        lblNote3.Location = new System.Drawing.Point(15, 436);
        lblNote3.Name = "lblNote3";
        lblNote3.Size = new System.Drawing.Size(373, 13);
        lblNote3.TabIndex = 65;
        // 
        // lblTableFooter
        // 
        lblTableFooter.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        lblTableFooter.Font = new System.Drawing.Font(this.Font.FontFamily, 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        lblTableFooter.Location = new System.Drawing.Point(125, 377);
        lblTableFooter.Name = "lblTableFooter";
        lblTableFooter.Size = new System.Drawing.Size(379, 16);
        lblTableFooter.TabIndex = 63;
        lblTableFooter.TextAlign = System.Drawing.ContentAlignment.TopCenter;
        // 
        // lblTableFooterCaption
        // 
        lblTableFooterCaption.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        lblTableFooterCaption.Font = new System.Drawing.Font(this.Font.FontFamily, 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        lblTableFooterCaption.Location = new System.Drawing.Point(18, 377);
        lblTableFooterCaption.Name = "lblTableFooterCaption";
        lblTableFooterCaption.Size = new System.Drawing.Size(108, 16);
        lblTableFooterCaption.TabIndex = 62;
        lblTableFooterCaption.TextAlign = System.Drawing.ContentAlignment.TopCenter;
        // 
        // lblTableCell3
        // 
        lblTableCell3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        lblTableCell3.Font = new System.Drawing.Font(this.Font.FontFamily, 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        lblTableCell3.Location = new System.Drawing.Point(234, 362);
        lblTableCell3.Name = "lblTableCell3";
        lblTableCell3.Size = new System.Drawing.Size(103, 16);
        lblTableCell3.TabIndex = 43;
        lblTableCell3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
        // 
        // lblTableCell2
        // 
        lblTableCell2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        lblTableCell2.Font = new System.Drawing.Font(this.Font.FontFamily, 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        lblTableCell2.Location = new System.Drawing.Point(125, 362);
        lblTableCell2.Name = "lblTableCell2";
        lblTableCell2.Size = new System.Drawing.Size(110, 16);
        lblTableCell2.TabIndex = 42;
        lblTableCell2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
        // 
        // lblTableCell1
        // 
        lblTableCell1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        lblTableCell1.Font = new System.Drawing.Font(this.Font.FontFamily, 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        lblTableCell1.Location = new System.Drawing.Point(18, 362);
        lblTableCell1.Name = "lblTableCell1";
        lblTableCell1.Size = new System.Drawing.Size(108, 16);
        lblTableCell1.TabIndex = 40;
        lblTableCell1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
        // 
        // lblTableHeader3
        // 
        lblTableHeader3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        lblTableHeader3.Font = new System.Drawing.Font(this.Font.FontFamily, 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        lblTableHeader3.Location = new System.Drawing.Point(234, 327);
        lblTableHeader3.Name = "lblTableHeader3";
        lblTableHeader3.Size = new System.Drawing.Size(103, 36);
        lblTableHeader3.TabIndex = 34;
        lblTableHeader3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
        // 
        // lblTableHeader1
        // 
        lblTableHeader1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        lblTableHeader1.Font = new System.Drawing.Font(this.Font.FontFamily, 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        lblTableHeader1.Location = new System.Drawing.Point(18, 327);
        lblTableHeader1.Name = "lblTableHeader1";
        lblTableHeader1.Size = new System.Drawing.Size(108, 36);
        lblTableHeader1.TabIndex = 31;
        lblTableHeader1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
        // 
        // lblTableHeader2
        // 
        lblTableHeader2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        lblTableHeader2.Font = new System.Drawing.Font(this.Font.FontFamily, 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        lblTableHeader2.Location = new System.Drawing.Point(125, 327);
        lblTableHeader2.Name = "lblTableHeader2";
        lblTableHeader2.Size = new System.Drawing.Size(110, 36);
        lblTableHeader2.TabIndex = 29;
        lblTableHeader2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
        // 
        // lblBaseAmountCaption
        // 
        lblBaseAmountCaption.AutoSize = true;
        lblBaseAmountCaption.Font = new System.Drawing.Font(this.Font.FontFamily, 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        lblBaseAmountCaption.Location = new System.Drawing.Point(9, 118);
        lblBaseAmountCaption.Name = "lblBaseAmountCaption";
        lblBaseAmountCaption.Size = new System.Drawing.Size(151, 19);
        lblBaseAmountCaption.TabIndex = 37;
        // 
        // lblSecondAmountCaption
        // 
        lblSecondAmountCaption.AutoSize = true;
        lblSecondAmountCaption.Font = new System.Drawing.Font(this.Font.FontFamily, 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        lblSecondAmountCaption.Location = new System.Drawing.Point(50, 156);
        lblSecondAmountCaption.Name = "lblSecondAmountCaption";
        lblSecondAmountCaption.Size = new System.Drawing.Size(110, 19);
        lblSecondAmountCaption.TabIndex = 36;
        // 
        // lblResultCaption
        // 
        lblResultCaption.AutoSize = true;
        lblResultCaption.Font = new System.Drawing.Font(this.Font.FontFamily, 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        lblResultCaption.Location = new System.Drawing.Point(49, 188);
        lblResultCaption.Name = "lblResultCaption";
        lblResultCaption.Size = new System.Drawing.Size(111, 19);
        lblResultCaption.TabIndex = 33;
        // 
        // lblFirstAmountCaption
        // 
        lblFirstAmountCaption.AutoSize = true;
        lblFirstAmountCaption.Font = new System.Drawing.Font(this.Font.FontFamily, 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        lblFirstAmountCaption.Location = new System.Drawing.Point(74, 53);
        lblFirstAmountCaption.Name = "lblFirstAmountCaption";
        lblFirstAmountCaption.Size = new System.Drawing.Size(86, 19);
        lblFirstAmountCaption.TabIndex = 32;
        // 
        // lblTitle
        // 
        lblTitle.AutoSize = true;
        lblTitle.Font = new System.Drawing.Font(this.Font.FontFamily, 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        lblTitle.ForeColor = System.Drawing.Color.Red;
        lblTitle.Location = new System.Drawing.Point(9, 13);
        lblTitle.Name = "lblTitle";
        lblTitle.Size = new System.Drawing.Size(312, 24);
        lblTitle.TabIndex = 30;
        // 
        // lblTableCell4
        // 
        lblTableCell4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        lblTableCell4.Font = new System.Drawing.Font(this.Font.FontFamily, 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        lblTableCell4.Location = new System.Drawing.Point(336, 362);
        lblTableCell4.Name = "lblTableCell4";
        lblTableCell4.Size = new System.Drawing.Size(168, 16);
        lblTableCell4.TabIndex = 74;
        lblTableCell4.TextAlign = System.Drawing.ContentAlignment.TopCenter;
        // 
        // lblTableHeader4
        // 
        lblTableHeader4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        lblTableHeader4.Font = new System.Drawing.Font(this.Font.FontFamily, 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        lblTableHeader4.Location = new System.Drawing.Point(336, 327);
        lblTableHeader4.Name = "lblTableHeader4";
        lblTableHeader4.Size = new System.Drawing.Size(168, 36);
        lblTableHeader4.TabIndex = 72;
        lblTableHeader4.TextAlign = System.Drawing.ContentAlignment.TopCenter;
        // 
        // lblNote2
        // 
        lblNote2.AutoSize = true;
        lblNote2.Location = new System.Drawing.Point(15, 418);
        lblNote2.Name = "lblNote2";
        lblNote2.Size = new System.Drawing.Size(327, 13);
        lblNote2.TabIndex = 76;
        // 
        // lblNote1
        // 
        lblNote1.AutoSize = true;
        lblNote1.Location = new System.Drawing.Point(15, 400);
        lblNote1.Name = "lblNote1";
        lblNote1.Size = new System.Drawing.Size(232, 13);
        lblNote1.TabIndex = 75;
        // 
        // lblFirstFactorCaption
        // 
        lblFirstFactorCaption.AutoSize = true;
        lblFirstFactorCaption.Font = new System.Drawing.Font(this.Font.FontFamily, 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        lblFirstFactorCaption.Location = new System.Drawing.Point(76, 84);
        lblFirstFactorCaption.Name = "lblFirstFactorCaption";
        lblFirstFactorCaption.Size = new System.Drawing.Size(84, 19);
        lblFirstFactorCaption.TabIndex = 77;
        // 
        // lblSecondFactorCaption
        // 
        lblSecondFactorCaption.AutoSize = true;
        lblSecondFactorCaption.Font = new System.Drawing.Font(this.Font.FontFamily, 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        lblSecondFactorCaption.Location = new System.Drawing.Point(76, 259);
        lblSecondFactorCaption.Name = "lblSecondFactorCaption";
        lblSecondFactorCaption.Size = new System.Drawing.Size(84, 19);
        lblSecondFactorCaption.TabIndex = 79;
        // 
        // RateCalculatorControl
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.lblSecondValueUnit);
        this.Controls.Add(this.lblSecondAmountUnit);
        this.Controls.Add(lblSecondFactorCaption);
        this.Controls.Add(this.cbxSecondFactor);
        this.Controls.Add(lblFirstFactorCaption);
        this.Controls.Add(this.cbxFirstFactor);
        this.Controls.Add(lblNote2);
        this.Controls.Add(lblNote1);
        this.Controls.Add(lblTableCell4);
        this.Controls.Add(lblTableHeader4);
        this.Controls.Add(lblSeparator);
        this.Controls.Add(lblFirstValueCaption);
        this.Controls.Add(this.lblFirstValue);
        this.Controls.Add(this.txtSecondValue);
        this.Controls.Add(lblSecondValueCaption);
        this.Controls.Add(lblNote4);
        this.Controls.Add(lblNote3);
        this.Controls.Add(lblTableFooter);
        this.Controls.Add(lblTableFooterCaption);
        this.Controls.Add(this.txtPercent);
        this.Controls.Add(this.lblPercentPrefix);
        this.Controls.Add(this.lblPercentSuffix);
        this.Controls.Add(this.txtSecondAmount);
        this.Controls.Add(this.lblResult);
        this.Controls.Add(this.lblBaseSuffix);
        this.Controls.Add(this.lblRate);
        this.Controls.Add(this.lblBaseAmount);
        this.Controls.Add(lblTableCell3);
        this.Controls.Add(lblTableCell2);
        this.Controls.Add(lblTableCell1);
        this.Controls.Add(this.lblFirstAmount);
        this.Controls.Add(lblBaseAmountCaption);
        this.Controls.Add(lblSecondAmountCaption);
        this.Controls.Add(lblTableHeader3);
        this.Controls.Add(lblResultCaption);
        this.Controls.Add(lblFirstAmountCaption);
        this.Controls.Add(lblTableHeader1);
        this.Controls.Add(lblTitle);
        this.Controls.Add(lblTableHeader2);
        this.Name = "RateCalculatorControl";
        this.Size = new System.Drawing.Size(517, 482);
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    #endregion
}
