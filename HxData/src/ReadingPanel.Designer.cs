using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

public class ReadingPanel : UserControl, FlowRates
{
    private System.ComponentModel.IContainer components;
    private Label primaryValueLabel;
    private Label unitLabel;
    private Label statusLabel;
    private NumericTextBox primaryInputBox;
    private Label infoRow2RightLabel;
    private Label infoRow2LeftLabel;
    private Label infoRow1RightLabel;
    private Label infoHeaderRightLabel;
    private Label infoHeaderLeftLabel;
    private NumericTextBox thirdInputBox;
    private Label secondaryValueLabel;
    private Label thirdUnitLabel;
    private Label primaryUnitLabel;
    private Label infoRow1LeftLabel;
    private NumericTextBox ratioInputBox;
    private EventHandler valueChanged;
    private EventHandler statusChanged;
    private bool isLocked;
    
    private void InitializeComponent()
    {
        this.primaryValueLabel = new Label();
        this.unitLabel = new Label();
        this.statusLabel = new Label();
        this.primaryInputBox = new NumericTextBox();
        this.infoHeaderLeftLabel = new Label();
        this.infoHeaderRightLabel = new Label();
        this.infoRow1RightLabel = new Label();
        this.infoRow2LeftLabel = new Label();
        this.infoRow2RightLabel = new Label();
        this.thirdInputBox = new NumericTextBox();
        this.secondaryValueLabel = new Label();
        this.ratioInputBox = new NumericTextBox();
        this.thirdUnitLabel = new Label();
        this.primaryUnitLabel = new Label();
        this.infoRow1LeftLabel = new Label();
        Label headerCaption = new Label();
        Label primaryCaption = new Label();
        Label thirdCaption = new Label();
        Label secondaryCaption = new Label();
        Label separatorLine = new Label();
        Label ratioCaption = new Label();
        
        this.SuspendLayout();
        
        headerCaption.AutoSize = true;
        headerCaption.Font = new Font(StringTable.GetText2(4183), 12f, FontStyle.Bold, GraphicsUnit.Point, 0);
        headerCaption.Location = new Point(133, 23);
        headerCaption.Name = StringTable.GetText2(4811);
        headerCaption.Size = new Size(86, 19);
        headerCaption.TabIndex = 1;
        headerCaption.Text = StringTable.GetText2(59681);

        primaryCaption.AutoSize = true;
        primaryCaption.Font = new Font(StringTable.GetText2(4183), 12f, FontStyle.Bold, GraphicsUnit.Point, 0);
        primaryCaption.Location = new Point(109, 132);
        primaryCaption.Name = StringTable.GetText2(4868);
        primaryCaption.Size = new Size(110, 19);
        primaryCaption.TabIndex = 11;
        primaryCaption.Text = StringTable.GetText2(59366);

        thirdCaption.AutoSize = true;
        thirdCaption.Font = new Font(StringTable.GetText2(4183), 12f, FontStyle.Bold, GraphicsUnit.Point, 0);
        thirdCaption.Location = new Point(109, 214);
        thirdCaption.Name = StringTable.GetText2(25815);
        thirdCaption.Size = new Size(110, 19);
        thirdCaption.TabIndex = 21;
        thirdCaption.Text = StringTable.GetText2(59366);

        secondaryCaption.AutoSize = true;
        secondaryCaption.Font = new Font(StringTable.GetText2(4183), 12f, FontStyle.Bold, GraphicsUnit.Point, 0);
        secondaryCaption.Location = new Point(72, 181);
        secondaryCaption.Name = StringTable.GetText2(30837);
        secondaryCaption.Size = new Size(147, 19);
        secondaryCaption.TabIndex = 19;
        secondaryCaption.Text = StringTable.GetText2(59347);

        separatorLine.BackColor = SystemColors.Control;
        separatorLine.BorderStyle = BorderStyle.FixedSingle;
        separatorLine.Location = new Point(19, 167);
        separatorLine.Name = StringTable.GetText2(30970);
        separatorLine.Size = new Size(485, 1);
        separatorLine.TabIndex = 18;

        ratioCaption.AutoSize = true;
        ratioCaption.Font = new Font(StringTable.GetText2(4183), 12f, FontStyle.Bold, GraphicsUnit.Point, 0);
        ratioCaption.Location = new Point(135, 58);
        ratioCaption.Name = StringTable.GetText2(30821);
        ratioCaption.Size = new Size(84, 19);
        ratioCaption.TabIndex = 5;
        ratioCaption.Text = StringTable.GetText2(59866);

        this.primaryValueLabel.AutoSize = true;
        this.primaryValueLabel.Font = new Font(StringTable.GetText2(4183), 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.primaryValueLabel.Location = new Point(232, 23);
        this.primaryValueLabel.Name = StringTable.GetText2(59994);
        this.primaryValueLabel.Size = new Size(58, 18);
        this.primaryValueLabel.TabIndex = 2;
        this.primaryValueLabel.Text = StringTable.GetText2(60017);

        this.unitLabel.AutoSize = true;
        this.unitLabel.Font = new Font(StringTable.GetText2(4183), 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.unitLabel.Location = new Point(355, 133);
        this.unitLabel.Name = StringTable.GetText2(4994);
        this.unitLabel.Size = new Size(24, 18);
        this.unitLabel.TabIndex = 9;
        this.unitLabel.Text = StringTable.GetText2(6000);

        this.statusLabel.AutoSize = true;
        this.statusLabel.Font = new Font(StringTable.GetText2(4183), 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.statusLabel.Location = new Point(385, 134);
        this.statusLabel.Name = StringTable.GetText2(59936);
        this.statusLabel.Size = new Size(98, 18);
        this.statusLabel.TabIndex = 10;
        this.statusLabel.Text = StringTable.GetText2(59956);

        this.primaryInputBox.AllowNegative = false;
        this.primaryInputBox.DecimalPlaces = 0;
        this.primaryInputBox.Font = new Font(StringTable.GetText2(4183), 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.primaryInputBox.Location = new Point(226, 129);
        this.primaryInputBox.Name = StringTable.GetText2(60085);
        this.primaryInputBox.Size = new Size(73, 26);
        this.primaryInputBox.InputMode = ColumnKind.Integer;
        this.primaryInputBox.TabIndex = 12;
        this.primaryInputBox.TextChanged += new System.EventHandler(this.OnPrimaryInputChanged);

        this.infoHeaderLeftLabel.BorderStyle = BorderStyle.FixedSingle;
        this.infoHeaderLeftLabel.Font = new Font(StringTable.GetText2(4183), 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
        this.infoHeaderLeftLabel.Location = new Point(78, 252);
        this.infoHeaderLeftLabel.Name = StringTable.GetText2(5086);
        this.infoHeaderLeftLabel.Size = new Size(159, 16);
        this.infoHeaderLeftLabel.TabIndex = 0;
        this.infoHeaderLeftLabel.Text = StringTable.GetText2(60206);
        this.infoHeaderLeftLabel.TextAlign = ContentAlignment.TopCenter;

        this.infoHeaderRightLabel.BorderStyle = BorderStyle.FixedSingle;
        this.infoHeaderRightLabel.Font = new Font(StringTable.GetText2(4183), 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
        this.infoHeaderRightLabel.Location = new Point(236, 252);
        this.infoHeaderRightLabel.Name = StringTable.GetText2(5156);
        this.infoHeaderRightLabel.Size = new Size(350, 16);
        this.infoHeaderRightLabel.TabIndex = 2;
        this.infoHeaderRightLabel.Text = StringTable.GetText2(60217);
        this.infoHeaderRightLabel.TextAlign = ContentAlignment.TopCenter;

        this.infoRow1RightLabel.BorderStyle = BorderStyle.FixedSingle;
        this.infoRow1RightLabel.Font = new Font(StringTable.GetText2(4183), 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.infoRow1RightLabel.Location = new Point(236, 267);
        this.infoRow1RightLabel.Name = StringTable.GetText2(26050);
        this.infoRow1RightLabel.Size = new Size(350, 16);
        this.infoRow1RightLabel.TabIndex = 5;
        this.infoRow1RightLabel.Text = StringTable.GetText2(22070);
        this.infoRow1RightLabel.TextAlign = ContentAlignment.TopCenter;

        this.infoRow2LeftLabel.BorderStyle = BorderStyle.FixedSingle;
        this.infoRow2LeftLabel.Font = new Font(StringTable.GetText2(4183), 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.infoRow2LeftLabel.Location = new Point(78, 282);
        this.infoRow2LeftLabel.Name = StringTable.GetText2(25917);
        this.infoRow2LeftLabel.Size = new Size(159, 16);
        this.infoRow2LeftLabel.TabIndex = 7;
        this.infoRow2LeftLabel.Text = StringTable.GetText2(60228);
        this.infoRow2LeftLabel.TextAlign = ContentAlignment.TopCenter;

        this.infoRow2RightLabel.BorderStyle = BorderStyle.FixedSingle;
        this.infoRow2RightLabel.Font = new Font(StringTable.GetText2(4183), 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.infoRow2RightLabel.Location = new Point(236, 282);
        this.infoRow2RightLabel.Name = StringTable.GetText2(28651);
        this.infoRow2RightLabel.Size = new Size(350, 16);
        this.infoRow2RightLabel.TabIndex = 8;
        this.infoRow2RightLabel.Text = StringTable.GetText2(60240);
        this.infoRow2RightLabel.TextAlign = ContentAlignment.TopCenter;

        this.thirdInputBox.AllowNegative = false;
        this.thirdInputBox.DecimalPlaces = 0;
        this.thirdInputBox.Font = new Font(StringTable.GetText2(4183), 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.thirdInputBox.Location = new Point(226, 211);
        this.thirdInputBox.Name = StringTable.GetText2(60024);
        this.thirdInputBox.Size = new Size(73, 26);
        this.thirdInputBox.InputMode = ColumnKind.Integer;
        this.thirdInputBox.TabIndex = 22;
        this.thirdInputBox.TextChanged += new System.EventHandler(this.OnThirdInputChanged);

        this.secondaryValueLabel.AutoSize = true;
        this.secondaryValueLabel.Font = new Font(StringTable.GetText2(4183), 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.secondaryValueLabel.Location = new Point(233, 181);
        this.secondaryValueLabel.Name = StringTable.GetText2(59878);
        this.secondaryValueLabel.Size = new Size(40, 18);
        this.secondaryValueLabel.TabIndex = 20;
        this.secondaryValueLabel.Text = StringTable.GetText2(59899);

        this.ratioInputBox.DecimalPlaces = 4;
        this.ratioInputBox.Font = new Font(StringTable.GetText2(4183), 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.ratioInputBox.Location = new Point(226, 55);
        this.ratioInputBox.MaxLength = 6;
        this.ratioInputBox.Name = StringTable.GetText2(60294);
        this.ratioInputBox.Size = new Size(73, 26);
        this.ratioInputBox.InputMode = ColumnKind.Decimal;
        this.ratioInputBox.TabIndex = 6;
        this.ratioInputBox.Validating += new CancelEventHandler(this.OnRatioValidating);

        this.thirdUnitLabel.AutoSize = true;
        this.thirdUnitLabel.Font = new Font(StringTable.GetText2(4183), 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.thirdUnitLabel.Location = new Point(307, 214);
        this.thirdUnitLabel.Name = StringTable.GetText2(60323);
        this.thirdUnitLabel.Size = new Size(42, 18);
        this.thirdUnitLabel.TabIndex = 113;
        this.thirdUnitLabel.Text = StringTable.GetText2(23365);

        this.primaryUnitLabel.AutoSize = true;
        this.primaryUnitLabel.Font = new Font(StringTable.GetText2(4183), 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.primaryUnitLabel.Location = new Point(307, 133);
        this.primaryUnitLabel.Name = StringTable.GetText2(60338);
        this.primaryUnitLabel.Size = new Size(42, 18);
        this.primaryUnitLabel.TabIndex = 113;
        this.primaryUnitLabel.Text = StringTable.GetText2(23365);

        this.infoRow1LeftLabel.BorderStyle = BorderStyle.FixedSingle;
        this.infoRow1LeftLabel.Font = new Font(StringTable.GetText2(4183), 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.infoRow1LeftLabel.Location = new Point(78, 267);
        this.infoRow1LeftLabel.Name = StringTable.GetText2(5182);
        this.infoRow1LeftLabel.Size = new Size(159, 16);
        this.infoRow1LeftLabel.TabIndex = 3;
        this.infoRow1LeftLabel.TextAlign = ContentAlignment.TopCenter;

        this.AutoScaleDimensions = new SizeF(6f, 13f);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.Controls.Add(this.primaryUnitLabel);
        this.Controls.Add(this.thirdUnitLabel);
        this.Controls.Add(this.ratioInputBox);
        this.Controls.Add(ratioCaption);
        this.Controls.Add(separatorLine);
        this.Controls.Add(secondaryCaption);
        this.Controls.Add(this.secondaryValueLabel);
        this.Controls.Add(this.thirdInputBox);
        this.Controls.Add(thirdCaption);
        this.Controls.Add(this.infoRow2RightLabel);
        this.Controls.Add(this.infoRow2LeftLabel);
        this.Controls.Add(this.infoRow1RightLabel);
        this.Controls.Add(this.infoHeaderRightLabel);
        this.Controls.Add(this.infoHeaderLeftLabel);
        this.Controls.Add(this.infoRow1LeftLabel);
        this.Controls.Add(this.primaryInputBox);
        this.Controls.Add(this.unitLabel);
        this.Controls.Add(this.statusLabel);
        this.Controls.Add(this.primaryValueLabel);
        this.Controls.Add(primaryCaption);
        this.Controls.Add(headerCaption);
        this.Name = StringTable.GetText2(60353);
        this.Size = new Size(517, 378);
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (this.components != null))
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    public ReadingPanel() : base()
    {
        this.InitializeComponent();
        this.primaryInputBox.Focus();
        this.ratioInputBox.Text = StringTable.GetText2(60201);
    }

    private void OnPrimaryInputChanged(object sender, EventArgs e)
    {
        if (!this.ratioInputBox.ContainsFocus)
        {
            double aRound = Math.Round(PrimaryInputValue / PrimaryValue, 2);
            double num = aRound;
            if (num >= 0.64 && !double.IsInfinity(num))
            {
                this.ratioInputBox.Text = num.ToString(StringTable.GetText2(24233));
                this.statusLabel.Text = String.Format(StringTable.GetText2(60187), GetRate(num));
                this.thirdInputBox.Text = String.Format(StringTable.GetText2(60180), SecondaryValue * num);
            }
            else
            {
                this.ratioInputBox.Text = string.Empty;
                this.statusLabel.Text = String.Format(StringTable.GetText2(60372));
                this.statusLabel.ForeColor = Color.Red;
            }
        }
        
        this.RaiseValueChanged();
    }

    private bool TryGetRatio(out double num, out double price)
    {
        price = 0;
        num = 0;
        if (double.TryParse(this.ratioInputBox.Text, out num))
        {
            price = GetRate(num);
            return true;
        }
        return false;
    }

    private double GetRate(double num)
    {
        if (num >= 1.00)
        {
            return 20d;
        }

        if (num >= 0.99)
        {
            return 19.6d;
        }

        if (num >= 0.98)
        {
            return 19.2d;
        }

        if (num >= 0.97)
        {
            return 18.7d;
        }

        if (num >= 0.96)
        {
            return 18.3d;
        }
        
        if (num >= 0.95)
        {
            return 17.9d;
        }

        if (num >= 0.94)
        {
            return 17.5d;
        }

        if (num >= 0.93)
        {
            return 17.1d;
        }

        if (num >= 0.92)
        {
            return 16.7d;
        }

        if (num >= 0.91)
        {
            return 16.2d;
        }

        if (num >= 0.90)
        {
            return 15.8d;
        }

        if (num >= 0.89)
        {
            return 15.4d;
        }

        if (num >= 0.88)
        {
            return 15d;
        }
        
        if (num >= 0.87)
        {
            return 14.6d;
        }

        if (num >= 0.86)
        {
            return 14.1d;
        }

        if (num >= 0.85)
        {
            return 13.7d;
        }

        if (num >= 0.84)
        {
            return 13.3d;
        }

        if (num >= 0.83)
        {
            return 12.9d;
        }

        if (num >= 0.82)
        {
            return 12.5d;
        }

        if (num >= 0.81)
        {
            return 12.1d;
        }

        if (num >= 0.80)
        {
            return 11.6d;
        }

        if (num >= 0.79)
        {
            return 11.2d;
        }

        if (num >= 0.78)
        {
            return 10.8d;
        }

        if (num >= 0.77)
        {
            return 10.4d;
        }

        if (num >= 0.76)
        {
            return 10d;
        }

        if (num >= 0.75)
        {
            return 9.6d;
        }

        if (num >= 0.74)
        {
            return 9.1d;
        }

        if (num >= 0.73)
        {
            return 8.7d;
        }

        if (num >= 0.72)
        {
            return 8.3d;
        }

        if (num >= 0.71)
        {
            return 7.9d;
        }

        if (num >= 0.70)
        {
            return 7.5d;
        }

        if (num >= 0.69)
        {
            return 7d;
        }

        if (num >= 0.68)
        {
            return 6.6d;
        }

        if (num >= 0.67)
        {
            return 6.2d;
        }

        if (num >= 0.66)
        {
            return 5.8d;
        }

        if (num >= 0.65)
        {
            return 5.4d;
        }

        return 5d;
    }

    private void OnRatioValidating(object sender, CancelEventArgs e)
    {
        Double temp, price;
        if (TryGetRatio(out temp, out price))
        {
            if (PrimaryValue <= 100000 && temp >= 0.64)
            {
                this.primaryInputBox.Text = string.Format(StringTable.GetText2(60180), PrimaryValue * temp);
                this.thirdInputBox.Text = string.Format(StringTable.GetText2(60180), SecondaryValue * temp);
                this.statusLabel.Text = String.Format(StringTable.GetText2(60187), price);
            }
            else if (temp < 0.64)
            {
                this.statusLabel.Text = String.Format(StringTable.GetText2(60394));
                this.statusLabel.ForeColor = Color.Red;
                this.primaryInputBox.Text = string.Empty;
            }
            else
            {
                this.statusLabel.Text = StringTable.GetText2(60420);
            }
        }
    }

    private void RaiseValueChanged()
    {
        EventHandler temp = this.valueChanged;
        if (temp != null)
        {
            temp(this, EventArgs.Empty);
        }
    }

    private void RaiseStatusChanged()
    {
        EventHandler temp = this.statusChanged;
        if (temp != null)
        {
            temp(this, EventArgs.Empty);
        }
    }

    private void OnThirdInputChanged(object sender, EventArgs e)
    {
        this.RaiseStatusChanged();
    }

    public bool IsLocked
    {
        get
        {
            return this.isLocked;
        }
        set
        {
            this.isLocked = value;
        }
    }

    [DefaultValue(0)]
    [Browsable(false)]
    public double PrimaryValue
    {
        get
        {
            if (primaryValueLabel.Text.Length > 0) return Convert.ToDouble(this.primaryValueLabel.Text);
            return -1;
        }

        set
        {
            this.primaryValueLabel.Text = value.ToString(StringTable.GetText2(45964));
            this.primaryInputBox.Text = value.ToString(StringTable.GetText2(45964));
        }
    }

    [Browsable(false)]
    [DefaultValue(0)]
    public double PrimaryInputValue
    {
        get
        {
            if (this.primaryInputBox.TextLength > 0) return Convert.ToDouble(this.primaryInputBox.Text);
            return -1;
        }

        set
        {
            this.primaryInputBox.Text = value.ToString(StringTable.GetText2(45964));
        }
    }

    [Browsable(false)]
    [DefaultValue(0)]
    public double SecondaryValue
    {
        get
        {
            if (this.secondaryValueLabel.Text.Length > 0) return Convert.ToDouble(this.secondaryValueLabel.Text);
            return -1;
        }

        set
        {
            this.secondaryValueLabel.Text = value.ToString(StringTable.GetText2(45964));
            this.thirdInputBox.Text = value.ToString(StringTable.GetText2(45964));
        }
    }

    [Browsable(false)]
    [DefaultValue(0)]
    public double ThirdValue
    {
        get
        {
            if (this.thirdInputBox.TextLength > 0) return Convert.ToDouble(this.thirdInputBox.Text);
            return -1;
        }

        set
        {
            this.thirdInputBox.Text = value.ToString(StringTable.GetText2(45964));
        }
    }

    public event EventHandler ValueChanged
    {
        add
        {
            EventHandler temp, original = this.valueChanged;
            do
            {
                temp = original;
                original = Interlocked.CompareExchange(ref this.valueChanged, (EventHandler)Delegate.Combine(temp, value), temp);
            } while (original != temp);
        }
        remove
        {
            EventHandler temp, original = this.valueChanged;
            do
            {
                temp = original;
                original = Interlocked.CompareExchange(ref this.valueChanged, (EventHandler)Delegate.Remove(temp, value), temp);
            } while (original != temp);
        }
    }

    public event EventHandler StatusChanged
    {
        add
        {
            EventHandler temp, original = this.statusChanged;
            do
            {
                temp = original;
                original = Interlocked.CompareExchange(ref this.statusChanged, (EventHandler)Delegate.Combine(temp, value), temp);
            } while (original != temp);
        }
        remove
        {
            EventHandler temp, original = this.statusChanged;
            do
            {
                temp = original;
                original = Interlocked.CompareExchange(ref this.statusChanged, (EventHandler)Delegate.Remove(temp, value), temp);
            } while (original != temp);
        }
    }
}
