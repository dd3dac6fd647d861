partial class NozzleEditForm {
	/// <summary>
	/// Required designer variable.
	/// </summary>
	private System.ComponentModel.IContainer components = null;

	/// <summary>
	/// Clean up any resources being used.
	/// </summary>
	/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
	protected override void Dispose(bool disposing) {
		if (disposing && (components != null)) {
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	#region Windows Form Designer generated code

	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NozzleEditForm));
            this.nozzleServiceComboBox = new BindableComboBox();
            this.nominalSizeComboBox = new BindableComboBox();
            this.fluidsLabel = new System.Windows.Forms.Label();
            this.sizeLabel = new System.Windows.Forms.Label();
            this.lengthUserControl1 = new CustomCommon.Conversion.LengthUserControl();
            this.nozzleLengthLabel = new System.Windows.Forms.Label();
            this.connectionComboBox = new BindableComboBox();
            this.connectionLabel = new System.Windows.Forms.Label();
            this.ratingComboBox = new BindableComboBox();
            this.ratingLabel = new System.Windows.Forms.Label();
            this.serviceLabel = new System.Windows.Forms.Label();
            this.nozzleMatlComboBox = new BindableComboBox();
            this.useSizingCheckBox = new System.Windows.Forms.CheckBox();
            this.buttonPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // okActiveButton
            // 
            this.okActiveButton.Location = new System.Drawing.Point(118, 3);
            this.okActiveButton.ValidateOnClick = true;
            this.okActiveButton.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // cancelActiveButton
            // 
            this.cancelActiveButton.Location = new System.Drawing.Point(196, 3);
            this.cancelActiveButton.Click += new System.EventHandler(this.CancelActiveButton_Click);
            // 
            // applyActiveButton
            // 
            this.applyActiveButton.Location = new System.Drawing.Point(368, 3);
            // 
            // buttonPanel
            // 
            this.buttonPanel.Location = new System.Drawing.Point(0, 220);
            this.buttonPanel.Size = new System.Drawing.Size(274, 30);
            // 
            // nozzleServiceComboBox
            // 
            this.nozzleServiceComboBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.nozzleServiceComboBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.nozzleServiceComboBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            this.nozzleServiceComboBox.BackColor = System.Drawing.Color.Transparent;
            this.nozzleServiceComboBox.DataSource = null;
            this.nozzleServiceComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.nozzleServiceComboBox.DropDownWidth = 146;
            this.nozzleServiceComboBox.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.nozzleServiceComboBox.FormatProvider = null;
            this.nozzleServiceComboBox.FormattingEnabled = true;
            this.nozzleServiceComboBox.ItemHeight = 13;
            this.nozzleServiceComboBox.Location = new System.Drawing.Point(95, 11);
            this.nozzleServiceComboBox.Margin = new System.Windows.Forms.Padding(3, 2, 20, 2);
            this.nozzleServiceComboBox.Name = "nozzleServiceComboBox";
            this.nozzleServiceComboBox.Padding = new System.Windows.Forms.Padding(2);
            this.nozzleServiceComboBox.Size = new System.Drawing.Size(150, 25);
            this.nozzleServiceComboBox.TabIndex = 0;
            this.nozzleServiceComboBox.ValueValidating += new System.ComponentModel.CancelEventHandler(this.NozzleComboBox_Validating);
            // 
            // nominalSizeComboBox
            // 
            this.nominalSizeComboBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.nominalSizeComboBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.nominalSizeComboBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            this.nominalSizeComboBox.BackColor = System.Drawing.Color.Transparent;
            this.nominalSizeComboBox.DataSource = null;
            this.nominalSizeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.nominalSizeComboBox.DropDownWidth = 146;
            this.nominalSizeComboBox.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.nominalSizeComboBox.FormatProvider = null;
            this.nominalSizeComboBox.FormattingEnabled = true;
            this.nominalSizeComboBox.ItemHeight = 13;
            this.nominalSizeComboBox.Location = new System.Drawing.Point(95, 42);
            this.nominalSizeComboBox.Margin = new System.Windows.Forms.Padding(3, 2, 20, 2);
            this.nominalSizeComboBox.Name = "nominalSizeComboBox";
            this.nominalSizeComboBox.Padding = new System.Windows.Forms.Padding(2);
            this.nominalSizeComboBox.Size = new System.Drawing.Size(150, 25);
            this.nominalSizeComboBox.TabIndex = 1;
            this.nominalSizeComboBox.ValueValidating += new System.ComponentModel.CancelEventHandler(this.NozzleComboBox_Validating);
            // 
            // fluidsLabel
            // 
            this.fluidsLabel.AutoSize = true;
            this.fluidsLabel.Location = new System.Drawing.Point(60, 18);
            this.fluidsLabel.Name = "fluidsLabel";
            this.fluidsLabel.Size = new System.Drawing.Size(29, 13);
            this.fluidsLabel.TabIndex = 2;
            this.fluidsLabel.Text = "&Service";
            // 
            // sizeLabel
            // 
            this.sizeLabel.AutoSize = true;
            this.sizeLabel.Location = new System.Drawing.Point(62, 49);
            this.sizeLabel.Name = "sizeLabel";
            this.sizeLabel.Size = new System.Drawing.Size(27, 13);
            this.sizeLabel.TabIndex = 3;
            this.sizeLabel.Text = "Si&ze";
            // 
            // lengthUserControl1
            // 
            this.lengthUserControl1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.lengthUserControl1.BackColor = System.Drawing.Color.Transparent;
            this.lengthUserControl1.Location = new System.Drawing.Point(95, 71);
            this.lengthUserControl1.Margin = new System.Windows.Forms.Padding(3, 2, 20, 2);
            this.lengthUserControl1.MinimumSize = new System.Drawing.Size(0, 25);
            this.lengthUserControl1.Name = "lengthUserControl1";
            this.lengthUserControl1.Padding = new System.Windows.Forms.Padding(2);
            this.lengthUserControl1.Size = new System.Drawing.Size(150, 25);
            this.lengthUserControl1.TabIndex = 4;
            this.lengthUserControl1.TextBoxSize = new System.Drawing.Size(54, 21);
            this.lengthUserControl1.ValueValidating += new System.ComponentModel.CancelEventHandler(this.NozzleLengthUserControlValidating);
            // 
            // nozzleLengthLabel
            // 
            this.nozzleLengthLabel.AutoSize = true;
            this.nozzleLengthLabel.Location = new System.Drawing.Point(35, 78);
            this.nozzleLengthLabel.Name = "nozzleLengthLabel";
            this.nozzleLengthLabel.Size = new System.Drawing.Size(54, 13);
            this.nozzleLengthLabel.TabIndex = 5;
            this.nozzleLengthLabel.Text = "&Nozzle Length";
            // 
            // connectionComboBox
            // 
            this.connectionComboBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.connectionComboBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.connectionComboBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            this.connectionComboBox.BackColor = System.Drawing.Color.Transparent;
            this.connectionComboBox.DataSource = null;
            this.connectionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.connectionComboBox.DropDownWidth = 146;
            this.connectionComboBox.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.connectionComboBox.FormatProvider = null;
            this.connectionComboBox.FormattingEnabled = true;
            this.connectionComboBox.ItemHeight = 13;
            this.connectionComboBox.Location = new System.Drawing.Point(95, 100);
            this.connectionComboBox.Margin = new System.Windows.Forms.Padding(3, 2, 20, 2);
            this.connectionComboBox.Name = "connectionComboBox";
            this.connectionComboBox.Padding = new System.Windows.Forms.Padding(2);
            this.connectionComboBox.Size = new System.Drawing.Size(150, 25);
            this.connectionComboBox.TabIndex = 6;
            this.connectionComboBox.ValueValidating += new System.ComponentModel.CancelEventHandler(this.NozzleComboBox_Validating);
            // 
            // connectionLabel
            // 
            this.connectionLabel.AutoSize = true;
            this.connectionLabel.Location = new System.Drawing.Point(28, 107);
            this.connectionLabel.Name = "connectionLabel";
            this.connectionLabel.Size = new System.Drawing.Size(61, 13);
            this.connectionLabel.TabIndex = 7;
            this.connectionLabel.Text = "&Connection";
            // 
            // ratingComboBox
            // 
            this.ratingComboBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.ratingComboBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.ratingComboBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            this.ratingComboBox.BackColor = System.Drawing.Color.Transparent;
            this.ratingComboBox.DataSource = null;
            this.ratingComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ratingComboBox.DropDownWidth = 146;
            this.ratingComboBox.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.ratingComboBox.FormatProvider = null;
            this.ratingComboBox.FormattingEnabled = true;
            this.ratingComboBox.ItemHeight = 13;
            this.ratingComboBox.Location = new System.Drawing.Point(95, 129);
            this.ratingComboBox.Margin = new System.Windows.Forms.Padding(3, 2, 20, 2);
            this.ratingComboBox.Name = "ratingComboBox";
            this.ratingComboBox.Padding = new System.Windows.Forms.Padding(2);
            this.ratingComboBox.Size = new System.Drawing.Size(150, 25);
            this.ratingComboBox.TabIndex = 8;
            this.ratingComboBox.ValueValidating += new System.ComponentModel.CancelEventHandler(this.NozzleComboBox_Validating);
            // 
            // ratingLabel
            // 
            this.ratingLabel.AutoSize = true;
            this.ratingLabel.Location = new System.Drawing.Point(51, 136);
            this.ratingLabel.Name = "ratingLabel";
            this.ratingLabel.Size = new System.Drawing.Size(38, 13);
            this.ratingLabel.TabIndex = 9;
            this.ratingLabel.Text = "&Rating";
            // 
            // nozzleMatlComboBox
            // 
            this.nozzleMatlComboBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.nozzleMatlComboBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.nozzleMatlComboBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            this.nozzleMatlComboBox.BackColor = System.Drawing.Color.Transparent;
            this.nozzleMatlComboBox.DataSource = null;
            this.nozzleMatlComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.nozzleMatlComboBox.DropDownWidth = 146;
            this.nozzleMatlComboBox.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.nozzleMatlComboBox.FormatProvider = null;
            this.nozzleMatlComboBox.FormattingEnabled = true;
            this.nozzleMatlComboBox.ItemHeight = 13;
            this.nozzleMatlComboBox.Location = new System.Drawing.Point(95, 158);
            this.nozzleMatlComboBox.Margin = new System.Windows.Forms.Padding(3, 2, 20, 2);
            this.nozzleMatlComboBox.Name = "nozzleMatlComboBox";
            this.nozzleMatlComboBox.Padding = new System.Windows.Forms.Padding(2);
            this.nozzleMatlComboBox.Size = new System.Drawing.Size(150, 25);
            this.nozzleMatlComboBox.TabIndex = 10;
            // 
            // serviceLabel
            // 
            this.serviceLabel.AutoSize = true;
            this.serviceLabel.Location = new System.Drawing.Point(45, 165);
            this.serviceLabel.Name = "serviceLabel";
            this.serviceLabel.Size = new System.Drawing.Size(44, 13);
            this.serviceLabel.TabIndex = 11;
            this.serviceLabel.Text = "&Material";
            // 
            // useSizingCheckBox
            // 
            this.useSizingCheckBox.AutoSize = true;
            this.useSizingCheckBox.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.useSizingCheckBox.Location = new System.Drawing.Point(39, 188);
            this.useSizingCheckBox.Name = "useSizingCheckBox";
            this.useSizingCheckBox.Size = new System.Drawing.Size(72, 17);
            this.useSizingCheckBox.TabIndex = 18;
            this.useSizingCheckBox.Text = "&Use EVVOTIX";
            this.useSizingCheckBox.UseVisualStyleBackColor = true;
            // 
            // NozzleEditForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(274, 250);
            this.Controls.Add(this.useSizingCheckBox);
            this.Controls.Add(this.serviceLabel);
            this.Controls.Add(this.nozzleMatlComboBox);
            this.Controls.Add(this.ratingLabel);
            this.Controls.Add(this.ratingComboBox);
            this.Controls.Add(this.connectionLabel);
            this.Controls.Add(this.connectionComboBox);
            this.Controls.Add(this.nozzleLengthLabel);
            this.Controls.Add(this.lengthUserControl1);
            this.Controls.Add(this.sizeLabel);
            this.Controls.Add(this.fluidsLabel);
            this.Controls.Add(this.nominalSizeComboBox);
            this.Controls.Add(this.nozzleServiceComboBox);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "NozzleEditForm";
            this.ShowApply = false;
            this.Text = "NozzleEditForm";
            this.Load += new System.EventHandler(this.NozzleEditForm_Load);
            this.Controls.SetChildIndex(this.buttonPanel, 0);
            this.Controls.SetChildIndex(this.nozzleServiceComboBox, 0);
            this.Controls.SetChildIndex(this.nominalSizeComboBox, 0);
            this.Controls.SetChildIndex(this.fluidsLabel, 0);
            this.Controls.SetChildIndex(this.sizeLabel, 0);
            this.Controls.SetChildIndex(this.lengthUserControl1, 0);
            this.Controls.SetChildIndex(this.nozzleLengthLabel, 0);
            this.Controls.SetChildIndex(this.connectionComboBox, 0);
            this.Controls.SetChildIndex(this.connectionLabel, 0);
            this.Controls.SetChildIndex(this.ratingComboBox, 0);
            this.Controls.SetChildIndex(this.ratingLabel, 0);
            this.Controls.SetChildIndex(this.nozzleMatlComboBox, 0);
            this.Controls.SetChildIndex(this.serviceLabel, 0);
            this.Controls.SetChildIndex(this.useSizingCheckBox, 0);
            this.buttonPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

	}

	#endregion

	private BindableComboBox nozzleServiceComboBox;
	private BindableComboBox nominalSizeComboBox;
	private System.Windows.Forms.Label fluidsLabel;
	private System.Windows.Forms.Label sizeLabel;
	private CustomCommon.Conversion.LengthUserControl lengthUserControl1;
	private System.Windows.Forms.Label nozzleLengthLabel;
	private BindableComboBox connectionComboBox;
	private System.Windows.Forms.Label connectionLabel;
	private BindableComboBox ratingComboBox;
	private System.Windows.Forms.Label ratingLabel;
	private System.Windows.Forms.Label serviceLabel;
	private BindableComboBox nozzleMatlComboBox;
	private System.Windows.Forms.CheckBox useSizingCheckBox;
}
