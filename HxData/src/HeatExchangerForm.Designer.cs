using System;
using System.Windows.Forms;
using System.Drawing;
using CustomCommon.Conversion;

public partial class HeatExchangerForm : TitleBarDropDown {
    private void InitializeComponent() {
        this.components = new System.ComponentModel.Container();
        this.sideBindingSource = new System.Windows.Forms.BindingSource(this.components);
        this.sideComboBox = new BindableComboBox();
        this.durationControl = new CustomCommon.Conversion.TimeUserControl();
        this.capacityControl = new CustomCommon.Conversion.VolumeUserControl();
        this.sideLabel = new System.Windows.Forms.Label();
        this.capacityLabel = new System.Windows.Forms.Label();
        this.durationLabel = new System.Windows.Forms.Label();
        this.okButton = new ActionButton();
        ((System.ComponentModel.ISupportInitialize)(this.sideBindingSource)).BeginInit();
        this.SuspendLayout();
        // 
        // sideBindingSource
        // 
        this.sideBindingSource.DataSource = typeof(HeatExchangerSideList);
        // 
        // sideComboBox
        // 
        this.sideComboBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
        this.sideComboBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
        this.sideComboBox.BackColor = System.Drawing.Color.Transparent;
        this.sideComboBox.DataSource = this.sideBindingSource;
        this.sideComboBox.DisplayMember = "Value";
        this.sideComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.sideComboBox.DropDownWidth = 131;
        this.sideComboBox.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
        this.sideComboBox.FormatProvider = null;
        this.sideComboBox.FormattingEnabled = true;
        this.sideComboBox.ItemHeight = 13;
        this.sideComboBox.Location = new System.Drawing.Point(96, 26);
        this.sideComboBox.Margin = new System.Windows.Forms.Padding(3, 2, 20, 2);
        this.sideComboBox.Name = "sideComboBox";
        this.sideComboBox.Padding = new System.Windows.Forms.Padding(2);
        this.sideComboBox.Size = new System.Drawing.Size(132, 25);
        this.sideComboBox.TabIndex = 0;
        this.sideComboBox.ValueMember = "Key";
        this.sideComboBox.ValueValidating += new System.ComponentModel.CancelEventHandler(this.sideComboBox_Validating);
        // 
        // durationControl
        // 
        this.durationControl.BackColor = System.Drawing.Color.Transparent;
        this.durationControl.Location = new System.Drawing.Point(96, 55);
        this.durationControl.Margin = new System.Windows.Forms.Padding(3, 2, 20, 2);
        this.durationControl.MinimumSize = new System.Drawing.Size(0, 25);
        this.durationControl.Name = "durationControl";
        this.durationControl.Padding = new System.Windows.Forms.Padding(2);
        this.durationControl.Size = new System.Drawing.Size(132, 25);
        this.durationControl.TabIndex = 1;
        this.durationControl.TextBoxSize = new System.Drawing.Size(70, 21);
        this.durationControl.TextBoxTextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        this.durationControl.SelectedIndexChanged += new System.EventHandler(this.Input_Changed);
        this.durationControl.TextChanged += new System.EventHandler(this.Input_Changed);
        this.durationControl.ValueValidating += new System.ComponentModel.CancelEventHandler(this.durationControl_Validating);
        // 
        // capacityControl
        // 
        this.capacityControl.BackColor = System.Drawing.Color.Transparent;
        this.capacityControl.Location = new System.Drawing.Point(96, 84);
        this.capacityControl.Margin = new System.Windows.Forms.Padding(3, 2, 20, 2);
        this.capacityControl.MinimumSize = new System.Drawing.Size(0, 25);
        this.capacityControl.Name = "capacityControl";
        this.capacityControl.Padding = new System.Windows.Forms.Padding(2);
        this.capacityControl.Size = new System.Drawing.Size(132, 25);
        this.capacityControl.TabIndex = 2;
        this.capacityControl.TextBoxSize = new System.Drawing.Size(70, 21);
        this.capacityControl.TextBoxTextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        this.capacityControl.SelectedIndexChanged += new System.EventHandler(this.Input_Changed);
        this.capacityControl.TextChanged += new System.EventHandler(this.Input_Changed);
        this.capacityControl.ValueValidating += new System.ComponentModel.CancelEventHandler(this.capacityControl_Validating);
        // 
        // sideLabel
        // 
        this.sideLabel.AutoSize = true;
        this.sideLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
        this.sideLabel.Location = new System.Drawing.Point(23, 33);
        this.sideLabel.Name = "sideLabel";
        this.sideLabel.Size = new System.Drawing.Size(59, 13);
        this.sideLabel.TabIndex = 18;
        this.sideLabel.Text = "SIDE:";
        // 
        // capacityLabel
        // 
        this.capacityLabel.AutoSize = true;
        this.capacityLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
        this.capacityLabel.Location = new System.Drawing.Point(24, 90);
        this.capacityLabel.Name = "capacityLabel";
        this.capacityLabel.Size = new System.Drawing.Size(58, 13);
        this.capacityLabel.TabIndex = 20;
        this.capacityLabel.Text = "Velocity In:";
        // 
        // durationLabel
        // 
        this.durationLabel.AutoSize = true;
        this.durationLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
        this.durationLabel.Location = new System.Drawing.Point(21, 62);
        this.durationLabel.Name = "durationLabel";
        this.durationLabel.Size = new System.Drawing.Size(61, 13);
        this.durationLabel.TabIndex = 19;
        this.durationLabel.Text = "PRESSURE:";
        // 
        // okButton
        // 
        this.okButton.ValidateOnClick = true;
        this.okButton.Location = new System.Drawing.Point(155, 114);
        this.okButton.Name = "okButton";
        this.okButton.Size = new System.Drawing.Size(73, 23);
        this.okButton.TabIndex = 21;
        this.okButton.Text = "OK";
        this.okButton.UseVisualStyleBackColor = true;
        this.okButton.Click += new System.EventHandler(this.okButton_Click);
        // 
        // HeatExchangerForm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.okButton);
        this.Controls.Add(this.durationLabel);
        this.Controls.Add(this.capacityLabel);
        this.Controls.Add(this.sideLabel);
        this.Controls.Add(this.capacityControl);
        this.Controls.Add(this.durationControl);
        this.Controls.Add(this.sideComboBox);
        this.Name = "HeatExchangerForm";
        this.Size = new System.Drawing.Size(266, 153);
        this.Controls.SetChildIndex(this.sideComboBox, 0);
        this.Controls.SetChildIndex(this.durationControl, 0);
        this.Controls.SetChildIndex(this.capacityControl, 0);
        this.Controls.SetChildIndex(this.sideLabel, 0);
        this.Controls.SetChildIndex(this.capacityLabel, 0);
        this.Controls.SetChildIndex(this.durationLabel, 0);
        this.Controls.SetChildIndex(this.okButton, 0);
        ((System.ComponentModel.ISupportInitialize)(this.sideBindingSource)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();

    }

    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.BindingSource sideBindingSource;
    private BindableComboBox sideComboBox;
    private CustomCommon.Conversion.TimeUserControl durationControl;
    private CustomCommon.Conversion.VolumeUserControl capacityControl;
    private System.Windows.Forms.Label sideLabel;
    private System.Windows.Forms.Label capacityLabel;
    private System.Windows.Forms.Label durationLabel;
    private ActionButton okButton;
}
