using System.Windows.Forms;
using CustomCommon.Conversion;

partial class ConversionForm
{
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    private System.Windows.Forms.Label primaryTemperatureLabel;
    private System.Windows.Forms.Label primaryVaporFractionLabel;
    internal ActionButton fluidSelector;
    private System.Windows.Forms.Label secondaryVaporFractionLabel;
    private System.Windows.Forms.Label secondaryTemperatureLabel;
    internal TemperatureUserControl primaryTemperature;
    internal TemperatureUserControl secondaryTemperature;
    internal VaporFractionUserControl primaryVaporFraction;
    internal VaporFractionUserControl secondaryVaporFraction;
    internal ActionButton primaryButton;
    internal ActionButton secondaryButton;
    private ToolTip toolTip;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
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

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        this.primaryTemperatureLabel = new System.Windows.Forms.Label();
        this.primaryVaporFractionLabel = new System.Windows.Forms.Label();
        this.fluidSelector = new ActionButton();
        this.primaryTemperature = new CustomCommon.Conversion.TemperatureUserControl();
        this.secondaryVaporFractionLabel = new System.Windows.Forms.Label();
        this.secondaryTemperatureLabel = new System.Windows.Forms.Label();
        this.secondaryTemperature = new CustomCommon.Conversion.TemperatureUserControl();
        this.primaryVaporFraction = new CustomCommon.Conversion.VaporFractionUserControl();
        this.secondaryVaporFraction = new CustomCommon.Conversion.VaporFractionUserControl();
        this.primaryButton = new ActionButton();
        this.secondaryButton = new ActionButton();
        this.toolTip = new System.Windows.Forms.ToolTip(this.components);
        this.SuspendLayout();
        // 
        // primaryTemperatureLabel
        // 
        this.primaryTemperatureLabel.AutoSize = true;
        this.primaryTemperatureLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
        this.primaryTemperatureLabel.Location = new System.Drawing.Point(41, 62);
        this.primaryTemperatureLabel.Name = StringTable.GetString(58637);
        this.primaryTemperatureLabel.Size = new System.Drawing.Size(62, 13);
        this.primaryTemperatureLabel.TabIndex = 6;
        this.primaryTemperatureLabel.Text = StringTable.GetString(58593);
        this.primaryTemperatureLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
        // 
        // primaryVaporFractionLabel
        // 
        this.primaryVaporFractionLabel.AutoSize = true;
        this.primaryVaporFractionLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
        this.primaryVaporFractionLabel.Location = new System.Drawing.Point(21, 142);
        this.primaryVaporFractionLabel.Name = StringTable.GetString(58658);
        this.primaryVaporFractionLabel.Size = new System.Drawing.Size(82, 13);
        this.primaryVaporFractionLabel.TabIndex = 9;
        this.primaryVaporFractionLabel.Text = StringTable.GetString(58678);
        this.primaryVaporFractionLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
        // 
        // fluidSelector
        // 
        this.fluidSelector.Selectable = true;
        this.fluidSelector.Location = new System.Drawing.Point(155, 206);
        this.fluidSelector.Name = StringTable.GetString(58695);
        this.fluidSelector.Size = new System.Drawing.Size(86, 23);
        this.fluidSelector.TabIndex = 5;
        this.fluidSelector.Text = StringTable.GetString(58717);
        this.fluidSelector.UseVisualStyleBackColor = true;
        this.fluidSelector.EnabledChanged += new System.EventHandler(this.OnFluidSelectorEnabledChanged);
        this.fluidSelector.Click += new System.EventHandler(this.OnFluidSelectorClick);
        // 
        // primaryTemperature
        // 
        this.primaryTemperature.BackColor = System.Drawing.Color.Transparent;
        this.primaryTemperature.Font = new System.Drawing.Font(StringTable.GetString(2913), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.primaryTemperature.ForeColor = System.Drawing.SystemColors.ControlText;
        this.primaryTemperature.Location = new System.Drawing.Point(109, 55);
        this.primaryTemperature.Margin = new System.Windows.Forms.Padding(3, 0, 20, 0);
        this.primaryTemperature.MinimumSize = new System.Drawing.Size(0, 25);
        this.primaryTemperature.Name = StringTable.GetString(21028);
        this.primaryTemperature.Padding = new System.Windows.Forms.Padding(2);
        this.primaryTemperature.Size = new System.Drawing.Size(132, 25);
        this.primaryTemperature.TabIndex = 1;
        this.primaryTemperature.TextBoxSize = new System.Drawing.Size(70, 21);
        this.primaryTemperature.TextBoxTextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        this.primaryTemperature.Tolerance = 0.005D;
        // 
        // secondaryVaporFractionLabel
        // 
        this.secondaryVaporFractionLabel.AutoSize = true;
        this.secondaryVaporFractionLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
        this.secondaryVaporFractionLabel.Location = new System.Drawing.Point(13, 167);
        this.secondaryVaporFractionLabel.Name = StringTable.GetString(58727);
        this.secondaryVaporFractionLabel.Size = new System.Drawing.Size(90, 13);
        this.secondaryVaporFractionLabel.TabIndex = 10;
        this.secondaryVaporFractionLabel.Text = StringTable.GetString(58748);
        this.secondaryVaporFractionLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
        // 
        // secondaryTemperatureLabel
        // 
        this.secondaryTemperatureLabel.AutoSize = true;
        this.secondaryTemperatureLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
        this.secondaryTemperatureLabel.Location = new System.Drawing.Point(41, 37);
        this.secondaryTemperatureLabel.Name = StringTable.GetString(58766);
        this.secondaryTemperatureLabel.Size = new System.Drawing.Size(62, 13);
        this.secondaryTemperatureLabel.TabIndex = 6;
        this.secondaryTemperatureLabel.Text = StringTable.GetString(58626);
        this.secondaryTemperatureLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
        // 
        // secondaryTemperature
        // 
        this.secondaryTemperature.BackColor = System.Drawing.Color.Transparent;
        this.secondaryTemperature.Font = new System.Drawing.Font(StringTable.GetString(2913), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.secondaryTemperature.ForeColor = System.Drawing.SystemColors.ControlText;
        this.secondaryTemperature.Location = new System.Drawing.Point(109, 30);
        this.secondaryTemperature.Margin = new System.Windows.Forms.Padding(3, 0, 20, 0);
        this.secondaryTemperature.MinimumSize = new System.Drawing.Size(0, 25);
        this.secondaryTemperature.Name = StringTable.GetString(58782);
        this.secondaryTemperature.Padding = new System.Windows.Forms.Padding(2);
        this.secondaryTemperature.ReadOnly = true;
        this.secondaryTemperature.Size = new System.Drawing.Size(132, 25);
        this.secondaryTemperature.TabIndex = 1;
        this.secondaryTemperature.TextBoxSize = new System.Drawing.Size(70, 21);
        this.secondaryTemperature.TextBoxTextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        this.secondaryTemperature.Tolerance = 0.005D;
        // 
        // primaryVaporFraction
        // 
        this.primaryVaporFraction.BackColor = System.Drawing.Color.Transparent;
        this.primaryVaporFraction.DecimalPlaces = 8;
        this.primaryVaporFraction.Font = new System.Drawing.Font(StringTable.GetString(2913), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.primaryVaporFraction.ForeColor = System.Drawing.SystemColors.ControlText;
        this.primaryVaporFraction.Location = new System.Drawing.Point(109, 135);
        this.primaryVaporFraction.Margin = new System.Windows.Forms.Padding(3, 0, 20, 0);
        this.primaryVaporFraction.MinimumSize = new System.Drawing.Size(0, 25);
        this.primaryVaporFraction.Name = StringTable.GetString(58815);
        this.primaryVaporFraction.Padding = new System.Windows.Forms.Padding(2);
        this.primaryVaporFraction.Size = new System.Drawing.Size(132, 25);
        this.primaryVaporFraction.TabIndex = 11;
        this.primaryVaporFraction.TextBoxSize = new System.Drawing.Size(70, 21);
        // 
        // secondaryVaporFraction
        // 
        this.secondaryVaporFraction.BackColor = System.Drawing.Color.Transparent;
        this.secondaryVaporFraction.DecimalPlaces = 8;
        this.secondaryVaporFraction.Font = new System.Drawing.Font(StringTable.GetString(2913), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.secondaryVaporFraction.ForeColor = System.Drawing.SystemColors.ControlText;
        this.secondaryVaporFraction.Location = new System.Drawing.Point(109, 160);
        this.secondaryVaporFraction.Margin = new System.Windows.Forms.Padding(3, 0, 20, 0);
        this.secondaryVaporFraction.MinimumSize = new System.Drawing.Size(0, 25);
        this.secondaryVaporFraction.Name = StringTable.GetString(58854);
        this.secondaryVaporFraction.Padding = new System.Windows.Forms.Padding(2);
        this.secondaryVaporFraction.Size = new System.Drawing.Size(132, 25);
        this.secondaryVaporFraction.TabIndex = 11;
        this.secondaryVaporFraction.TextBoxSize = new System.Drawing.Size(70, 21);
        // 
        // primaryButton
        // 
        this.primaryButton.Selectable = false;
        this.primaryButton.Location = new System.Drawing.Point(65, 83);
        this.primaryButton.Name = StringTable.GetString(58894);
        this.primaryButton.Size = new System.Drawing.Size(86, 23);
        this.primaryButton.TabIndex = 5;
        this.primaryButton.Text = StringTable.GetString(58915);
        this.toolTip.SetToolTip(this.primaryButton, StringTable.GetString(58925));
        this.primaryButton.UseVisualStyleBackColor = true;
        this.primaryButton.Click += new System.EventHandler(this.OnPrimaryButtonClick);
        // 
        // secondaryButton
        // 
        this.secondaryButton.Selectable = true;
        this.secondaryButton.Location = new System.Drawing.Point(157, 83);
        this.secondaryButton.Name = StringTable.GetString(58988);
        this.secondaryButton.Size = new System.Drawing.Size(86, 23);
        this.secondaryButton.TabIndex = 5;
        this.secondaryButton.Text = StringTable.GetString(59010);
        this.toolTip.SetToolTip(this.secondaryButton, StringTable.GetString(59021));
        this.secondaryButton.UseVisualStyleBackColor = true;
        this.secondaryButton.Click += new System.EventHandler(this.OnSecondaryButtonClick);
        // 
        // ConversionForm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.secondaryVaporFraction);
        this.Controls.Add(this.primaryVaporFraction);
        this.Controls.Add(this.primaryVaporFractionLabel);
        this.Controls.Add(this.secondaryVaporFractionLabel);
        this.Controls.Add(this.secondaryTemperature);
        this.Controls.Add(this.primaryTemperature);
        this.Controls.Add(this.secondaryButton);
        this.Controls.Add(this.primaryButton);
        this.Controls.Add(this.fluidSelector);
        this.Controls.Add(this.secondaryTemperatureLabel);
        this.Controls.Add(this.primaryTemperatureLabel);
        this.Name = StringTable.GetString(59086);
        this.Size = new System.Drawing.Size(269, 244);
        this.Controls.SetChildIndex(this.primaryTemperatureLabel, 0);
        this.Controls.SetChildIndex(this.secondaryTemperatureLabel, 0);
        this.Controls.SetChildIndex(this.fluidSelector, 0);
        this.Controls.SetChildIndex(this.primaryButton, 0);
        this.Controls.SetChildIndex(this.secondaryButton, 0);
        this.Controls.SetChildIndex(this.primaryTemperature, 0);
        this.Controls.SetChildIndex(this.secondaryTemperature, 0);
        this.Controls.SetChildIndex(this.secondaryVaporFractionLabel, 0);
        this.Controls.SetChildIndex(this.primaryVaporFractionLabel, 0);
        this.Controls.SetChildIndex(this.primaryVaporFraction, 0);
        this.Controls.SetChildIndex(this.secondaryVaporFraction, 0);
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    #endregion
}
