public partial class FluidInputForm : CustomForms.CustomInputForm {

    private void InitializeComponent() {
        System.Windows.Forms.Label noteLabel;
        System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
        System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FluidInputForm));
        this.okButton = new System.Windows.Forms.Button();
        this.cancelButton = new System.Windows.Forms.Button();
        this.helpButton = new System.Windows.Forms.Button();
        this.tabControl = new System.Windows.Forms.TabControl();
        this.generalTab = new System.Windows.Forms.TabPage();
        this.phaseCombo = new System.Windows.Forms.ComboBox();
        this.phaseComboLabel = new System.Windows.Forms.Label();
        this.compositionGrid = new System.Windows.Forms.DataGridView();
        this.intervalLabel = new System.Windows.Forms.Label();
        this.fluidGroupSelector = new BindableComboBox();
        this.maxTemperature = new CustomCommon.Conversion.TemperatureUserControl();
        this.minTemperature = new CustomCommon.Conversion.TemperatureUserControl();
        this.pressure = new CustomCommon.Conversion.PressureUserControl();
        this.temperatureTextBox = new System.Windows.Forms.TextBox();
        this.totalCompositionLabel = new System.Windows.Forms.Label();
        this.calculateButton = new System.Windows.Forms.Button();
        this.phaseGroup = new System.Windows.Forms.GroupBox();
        this.defaultRadio = new System.Windows.Forms.RadioButton();
        this.massVaporQualityRadio = new System.Windows.Forms.RadioButton();
        this.phaseLabel = new System.Windows.Forms.Label();
        this.pressureLabel = new System.Windows.Forms.Label();
        this.vaporPackageBox = new System.Windows.Forms.ComboBox();
        this.liquidPackageBox = new System.Windows.Forms.ComboBox();
        this.liquidPackageLabel = new System.Windows.Forms.Label();
        this.fluidNameBox = new System.Windows.Forms.TextBox();
        this.minTemperatureLabel = new System.Windows.Forms.Label();
        this.maxTemperatureLabel = new System.Windows.Forms.Label();
        this.compositionLabel = new System.Windows.Forms.Label();
        this.compositionTab = new System.Windows.Forms.TabPage();
        this.showPropsCheck = new System.Windows.Forms.CheckBox();
        this.resultsGrid = new System.Windows.Forms.DataGridView();
        this.addButton = new System.Windows.Forms.Button();
        this.intervalInput2 = new CustomCommon.Conversion.TemperatureIntervalUserControl();
        this.countRadio = new System.Windows.Forms.RadioButton();
        this.intervalRadio = new System.Windows.Forms.RadioButton();
        this.intervalInput = new System.Windows.Forms.NumericUpDown();
        noteLabel = new System.Windows.Forms.Label();
        this.buttonPanel.SuspendLayout();
        this.tabControl.SuspendLayout();
        this.generalTab.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.compositionGrid)).BeginInit();
        this.phaseGroup.SuspendLayout();
        this.compositionTab.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.resultsGrid)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.intervalInput)).BeginInit();
        this.SuspendLayout();
        // 
        // cancelActiveButton
        // 
        this.cancelActiveButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.cancelActiveButton.Location = new System.Drawing.Point(649, 3);
        this.cancelActiveButton.TabIndex = 1;
        // 
        // okActiveButton
        // 
        this.okActiveButton.Location = new System.Drawing.Point(571, 3);
        this.okActiveButton.Click += new System.EventHandler(this.AcceptFluid);
        // 
        // applyActiveButton
        // 
        this.applyActiveButton.Location = new System.Drawing.Point(25615, 3);
        // 
        // buttonPanel
        // 
        this.buttonPanel.Controls.Add(this.cancelButton);
        this.buttonPanel.Controls.Add(this.helpButton);
        this.buttonPanel.Location = new System.Drawing.Point(0, 453);
        this.buttonPanel.Size = new System.Drawing.Size(727, 30);
        this.buttonPanel.TabIndex = 14;
        this.buttonPanel.Controls.SetChildIndex(this.cancelActiveButton, 0);
        this.buttonPanel.Controls.SetChildIndex(this.okActiveButton, 0);
        this.buttonPanel.Controls.SetChildIndex(this.applyActiveButton, 0);
        this.buttonPanel.Controls.SetChildIndex(this.helpButton, 0);
        this.buttonPanel.Controls.SetChildIndex(this.cancelButton, 0);
        // 
        // noteLabel
        // 
        noteLabel.Font = new System.Drawing.Font(StringTable.tne(4183), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        noteLabel.Location = new System.Drawing.Point(503, 27);
        noteLabel.Name = StringTable.tne(4888);
        noteLabel.Size = new System.Drawing.Size(206, 59);
        noteLabel.TabIndex = 43;
        noteLabel.Text = StringTable.tne(40730);
        // 
        // okButton
        // 
        this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.okButton.Location = new System.Drawing.Point(636, 394);
        this.okButton.Name = StringTable.tne(40870);
        this.okButton.Size = new System.Drawing.Size(75, 23);
        this.okButton.TabIndex = 2;
        this.okButton.Text = StringTable.tne(40888);
        this.okButton.UseVisualStyleBackColor = true;
        this.okButton.Click += new System.EventHandler(this.SaveFluid);
        // 
        // cancelButton
        // 
        this.cancelButton.Location = new System.Drawing.Point(134, 3);
        this.cancelButton.Name = StringTable.tne(21556);
        this.cancelButton.Size = new System.Drawing.Size(116, 23);
        this.cancelButton.TabIndex = 4;
        this.cancelButton.Text = StringTable.tne(40901);
        this.cancelButton.UseVisualStyleBackColor = true;
        this.cancelButton.Click += new System.EventHandler(this.SaveFluidFile);
        // 
        // helpButton
        // 
        this.helpButton.Location = new System.Drawing.Point(12, 3);
        this.helpButton.Name = StringTable.tne(21527);
        this.helpButton.Size = new System.Drawing.Size(116, 23);
        this.helpButton.TabIndex = 3;
        this.helpButton.Text = StringTable.tne(40923);
        this.helpButton.UseVisualStyleBackColor = true;
        this.helpButton.Click += new System.EventHandler(this.BrowseFluidFile);
        // 
        // tabControl
        // 
        this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
        this.tabControl.Controls.Add(this.generalTab);
        this.tabControl.Controls.Add(this.compositionTab);
        this.tabControl.Location = new System.Drawing.Point(0, 2);
        this.tabControl.Name = StringTable.tne(40947);
        this.tabControl.SelectedIndex = 0;
        this.tabControl.Size = new System.Drawing.Size(727, 449);
        this.tabControl.TabIndex = 15;
        // 
        // generalTab
        // 
        this.generalTab.BackColor = System.Drawing.SystemColors.Control;
        this.generalTab.Controls.Add(this.phaseCombo);
        this.generalTab.Controls.Add(this.phaseComboLabel);
        this.generalTab.Controls.Add(this.compositionGrid);
        this.generalTab.Controls.Add(this.intervalLabel);
        this.generalTab.Controls.Add(this.fluidGroupSelector);
        this.generalTab.Controls.Add(noteLabel);
        this.generalTab.Controls.Add(this.maxTemperature);
        this.generalTab.Controls.Add(this.minTemperature);
        this.generalTab.Controls.Add(this.pressure);
        this.generalTab.Controls.Add(this.temperatureTextBox);
        this.generalTab.Controls.Add(this.totalCompositionLabel);
        this.generalTab.Controls.Add(this.calculateButton);
        this.generalTab.Controls.Add(this.okButton);
        this.generalTab.Controls.Add(this.phaseGroup);
        this.generalTab.Controls.Add(this.phaseLabel);
        this.generalTab.Controls.Add(this.pressureLabel);
        this.generalTab.Controls.Add(this.vaporPackageBox);
        this.generalTab.Controls.Add(this.liquidPackageBox);
        this.generalTab.Controls.Add(this.liquidPackageLabel);
        this.generalTab.Controls.Add(this.fluidNameBox);
        this.generalTab.Controls.Add(this.minTemperatureLabel);
        this.generalTab.Controls.Add(this.maxTemperatureLabel);
        this.generalTab.Controls.Add(this.compositionLabel);
        this.generalTab.Location = new System.Drawing.Point(4, 22);
        this.generalTab.Name = StringTable.tne(40967);
        this.generalTab.Padding = new System.Windows.Forms.Padding(3);
        this.generalTab.Size = new System.Drawing.Size(719, 423);
        this.generalTab.TabIndex = 0;
        this.generalTab.Text = StringTable.tne(22280);
        // 
        // phaseCombo
        // 
        this.phaseCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.phaseCombo.FormattingEnabled = true;
        this.phaseCombo.Location = new System.Drawing.Point(124, 34);
        this.phaseCombo.Name = StringTable.tne(21254);
        this.phaseCombo.Size = new System.Drawing.Size(129, 21);
        this.phaseCombo.TabIndex = 48;
        // 
        // phaseComboLabel
        // 
        this.phaseComboLabel.AutoSize = true;
        this.phaseComboLabel.Location = new System.Drawing.Point(57, 38);
        this.phaseComboLabel.Name = StringTable.tne(4994);
        this.phaseComboLabel.Size = new System.Drawing.Size(57, 13);
        this.phaseComboLabel.TabIndex = 47;
        this.phaseComboLabel.Text = StringTable.tne(21273);
        // 
        // compositionGrid
        // 
        this.compositionGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
        this.compositionGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
        this.compositionGrid.Location = new System.Drawing.Point(10, 150);
        this.compositionGrid.Name = StringTable.tne(40980);
        this.compositionGrid.Size = new System.Drawing.Size(699, 206);
        this.compositionGrid.TabIndex = 46;
        // 
        // intervalLabel
        // 
        this.intervalLabel.AutoSize = true;
        this.intervalLabel.Location = new System.Drawing.Point(42, 67);
        this.intervalLabel.Name = StringTable.tne(4942);
        this.intervalLabel.Size = new System.Drawing.Size(78, 13);
        this.intervalLabel.TabIndex = 44;
        this.intervalLabel.Text = StringTable.tne(21485);
        // 
        // fluidGroupSelector
        // 
        this.fluidGroupSelector.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
        this.fluidGroupSelector.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
        this.fluidGroupSelector.BackColor = System.Drawing.Color.Transparent;
        this.fluidGroupSelector.DataSource = null;
        this.fluidGroupSelector.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.fluidGroupSelector.DropDownWidth = 140;
        this.fluidGroupSelector.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
        this.fluidGroupSelector.FormatProvider = null;
        this.fluidGroupSelector.FormattingEnabled = true;
        this.fluidGroupSelector.ItemHeight = 13;
        this.fluidGroupSelector.Location = new System.Drawing.Point(122, 61);
        this.fluidGroupSelector.Margin = new System.Windows.Forms.Padding(3, 2, 20, 2);
        this.fluidGroupSelector.MaxLength = 64;
        this.fluidGroupSelector.Name = StringTable.tne(21500);
        this.fluidGroupSelector.Padding = new System.Windows.Forms.Padding(2);
        this.fluidGroupSelector.Size = new System.Drawing.Size(134, 25);
        this.fluidGroupSelector.TabIndex = 45;
        // 
        // maxTemperature
        // 
        this.maxTemperature.BackColor = System.Drawing.Color.Transparent;
        this.maxTemperature.DecimalPlaces = 4;
        this.maxTemperature.Location = new System.Drawing.Point(364, 61);
        this.maxTemperature.Margin = new System.Windows.Forms.Padding(3, 0, 20, 0);
        this.maxTemperature.MinimumSize = new System.Drawing.Size(0, 25);
        this.maxTemperature.Name = StringTable.tne(41007);
        this.maxTemperature.Padding = new System.Windows.Forms.Padding(2);
        this.maxTemperature.Size = new System.Drawing.Size(132, 25);
        this.maxTemperature.TabIndex = 26;
        this.maxTemperature.TextBoxSize = new System.Drawing.Size(70, 21);
        this.maxTemperature.Tolerance = 0.005D;
        // 
        // minTemperature
        // 
        this.minTemperature.BackColor = System.Drawing.Color.Transparent;
        this.minTemperature.DecimalPlaces = 4;
        this.minTemperature.Location = new System.Drawing.Point(364, 32);
        this.minTemperature.Margin = new System.Windows.Forms.Padding(3, 0, 20, 0);
        this.minTemperature.MinimumSize = new System.Drawing.Size(0, 25);
        this.minTemperature.Name = StringTable.tne(41033);
        this.minTemperature.Padding = new System.Windows.Forms.Padding(2);
        this.minTemperature.Size = new System.Drawing.Size(132, 25);
        this.minTemperature.TabIndex = 25;
        this.minTemperature.TextBoxSize = new System.Drawing.Size(70, 21);
        this.minTemperature.Tolerance = 0.005D;
        // 
        // pressure
        // 
        this.pressure.BackColor = System.Drawing.Color.Transparent;
        this.pressure.DecimalPlaces = 4;
        this.pressure.Location = new System.Drawing.Point(364, 3);
        this.pressure.Margin = new System.Windows.Forms.Padding(3, 0, 20, 0);
        this.pressure.MeasurementType = Measurements.MeasurementType.Pressure;
        this.pressure.MinimumSize = new System.Drawing.Size(0, 25);
        this.pressure.Name = StringTable.tne(41059);
        this.pressure.Padding = new System.Windows.Forms.Padding(2);
        this.pressure.PressureType = CustomCommon.Conversion.PressureGroups.Both;
        this.pressure.Size = new System.Drawing.Size(132, 25);
        this.pressure.TabIndex = 24;
        this.pressure.TextBoxSize = new System.Drawing.Size(70, 21);
        // 
        // temperatureTextBox
        // 
        this.temperatureTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.temperatureTextBox.Location = new System.Drawing.Point(636, 362);
        this.temperatureTextBox.Name = StringTable.tne(41083);
        this.temperatureTextBox.ReadOnly = true;
        this.temperatureTextBox.Size = new System.Drawing.Size(73, 20);
        this.temperatureTextBox.TabIndex = 35;
        // 
        // totalCompositionLabel
        // 
        this.totalCompositionLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.totalCompositionLabel.AutoSize = true;
        this.totalCompositionLabel.Location = new System.Drawing.Point(499, 365);
        this.totalCompositionLabel.Name = StringTable.tne(41107);
        this.totalCompositionLabel.Size = new System.Drawing.Size(131, 13);
        this.totalCompositionLabel.TabIndex = 34;
        this.totalCompositionLabel.Text = StringTable.tne(39820);
        this.totalCompositionLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
        // 
        // calculateButton
        // 
        this.calculateButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        this.calculateButton.Location = new System.Drawing.Point(10, 394);
        this.calculateButton.Name = StringTable.tne(41129);
        this.calculateButton.Size = new System.Drawing.Size(75, 23);
        this.calculateButton.TabIndex = 2;
        this.calculateButton.Text = StringTable.tne(41146);
        this.calculateButton.UseVisualStyleBackColor = true;
        this.calculateButton.Click += new System.EventHandler(this.ResetForm);
        // 
        // phaseGroup
        // 
        this.phaseGroup.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.phaseGroup.BackColor = System.Drawing.SystemColors.Control;
        this.phaseGroup.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
        this.phaseGroup.Controls.Add(this.defaultRadio);
        this.phaseGroup.Controls.Add(this.massVaporQualityRadio);
        this.phaseGroup.FlatStyle = System.Windows.Forms.FlatStyle.System;
        this.phaseGroup.ForeColor = System.Drawing.SystemColors.ControlText;
        this.phaseGroup.Location = new System.Drawing.Point(492, 96);
        this.phaseGroup.Name = StringTable.tne(41158);
        this.phaseGroup.Size = new System.Drawing.Size(217, 48);
        this.phaseGroup.TabIndex = 29;
        this.phaseGroup.TabStop = false;
        this.phaseGroup.Text = StringTable.tne(41168);
        // 
        // defaultRadio
        // 
        this.defaultRadio.AutoSize = true;
        this.defaultRadio.Checked = true;
        this.defaultRadio.ForeColor = System.Drawing.SystemColors.ControlText;
        this.defaultRadio.Location = new System.Drawing.Point(132, 20);
        this.defaultRadio.Name = StringTable.tne(41186);
        this.defaultRadio.Size = new System.Drawing.Size(53, 17);
        this.defaultRadio.TabIndex = 1;
        this.defaultRadio.TabStop = true;
        this.defaultRadio.Text = StringTable.tne(41203);
        this.defaultRadio.UseVisualStyleBackColor = true;
        this.defaultRadio.CheckedChanged += new System.EventHandler(this.UseMolarUnits);
        // 
        // massVaporQualityRadio
        // 
        this.massVaporQualityRadio.AutoSize = true;
        this.massVaporQualityRadio.ForeColor = System.Drawing.SystemColors.ControlText;
        this.massVaporQualityRadio.Location = new System.Drawing.Point(23, 20);
        this.massVaporQualityRadio.Name = StringTable.tne(41209);
        this.massVaporQualityRadio.Size = new System.Drawing.Size(59, 17);
        this.massVaporQualityRadio.TabIndex = 0;
        this.massVaporQualityRadio.Text = StringTable.tne(41227);
        this.massVaporQualityRadio.UseVisualStyleBackColor = true;
        this.massVaporQualityRadio.CheckedChanged += new System.EventHandler(this.UseMassUnits);
        // 
        // phaseLabel
        // 
        this.phaseLabel.AutoSize = true;
        this.phaseLabel.Location = new System.Drawing.Point(7, 126);
        this.phaseLabel.Name = StringTable.tne(4778);
        this.phaseLabel.Size = new System.Drawing.Size(112, 13);
        this.phaseLabel.TabIndex = 39;
        this.phaseLabel.Text = StringTable.tne(41234);
        // 
        // pressureLabel
        // 
        this.pressureLabel.AutoSize = true;
        this.pressureLabel.Location = new System.Drawing.Point(7, 99);
        this.pressureLabel.Name = StringTable.tne(4841);
        this.pressureLabel.Size = new System.Drawing.Size(112, 13);
        this.pressureLabel.TabIndex = 38;
        this.pressureLabel.Text = StringTable.tne(41256);
        // 
        // vaporPackageBox
        // 
        this.vaporPackageBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
        this.vaporPackageBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
        this.vaporPackageBox.FormattingEnabled = true;
        this.vaporPackageBox.Location = new System.Drawing.Point(124, 123);
        this.vaporPackageBox.Name = StringTable.tne(41279);
        this.vaporPackageBox.Size = new System.Drawing.Size(295, 21);
        this.vaporPackageBox.TabIndex = 28;
        this.vaporPackageBox.Text = StringTable.tne(40699);
        // 
        // liquidPackageBox
        // 
        this.liquidPackageBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
        this.liquidPackageBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
        this.liquidPackageBox.FormattingEnabled = true;
        this.liquidPackageBox.Location = new System.Drawing.Point(124, 96);
        this.liquidPackageBox.Name = StringTable.tne(41303);
        this.liquidPackageBox.Size = new System.Drawing.Size(295, 21);
        this.liquidPackageBox.TabIndex = 27;
        this.liquidPackageBox.Text = StringTable.tne(40699);
        // 
        // liquidPackageLabel
        // 
        this.liquidPackageLabel.AutoSize = true;
        this.liquidPackageLabel.Location = new System.Drawing.Point(58, 9);
        this.liquidPackageLabel.Name = StringTable.tne(4811);
        this.liquidPackageLabel.Size = new System.Drawing.Size(60, 13);
        this.liquidPackageLabel.TabIndex = 37;
        this.liquidPackageLabel.Text = StringTable.tne(20748);
        // 
        // fluidNameBox
        // 
        this.fluidNameBox.Location = new System.Drawing.Point(124, 5);
        this.fluidNameBox.Name = StringTable.tne(41327);
        this.fluidNameBox.Size = new System.Drawing.Size(129, 20);
        this.fluidNameBox.TabIndex = 23;
        // 
        // minTemperatureLabel
        // 
        this.minTemperatureLabel.AutoSize = true;
        this.minTemperatureLabel.Location = new System.Drawing.Point(268, 67);
        this.minTemperatureLabel.Name = StringTable.tne(4967);
        this.minTemperatureLabel.Size = new System.Drawing.Size(90, 13);
        this.minTemperatureLabel.TabIndex = 42;
        this.minTemperatureLabel.Text = StringTable.tne(41344);
        // 
        // maxTemperatureLabel
        // 
        this.maxTemperatureLabel.AutoSize = true;
        this.maxTemperatureLabel.Location = new System.Drawing.Point(271, 38);
        this.maxTemperatureLabel.Name = StringTable.tne(4918);
        this.maxTemperatureLabel.Size = new System.Drawing.Size(87, 13);
        this.maxTemperatureLabel.TabIndex = 41;
        this.maxTemperatureLabel.Text = StringTable.tne(41360);
        // 
        // compositionLabel
        // 
        this.compositionLabel.AutoSize = true;
        this.compositionLabel.Location = new System.Drawing.Point(261, 9);
        this.compositionLabel.Name = StringTable.tne(4868);
        this.compositionLabel.Size = new System.Drawing.Size(97, 13);
        this.compositionLabel.TabIndex = 40;
        this.compositionLabel.Text = StringTable.tne(21359);
        // 
        // compositionTab
        // 
        this.compositionTab.BackColor = System.Drawing.SystemColors.Control;
        this.compositionTab.Controls.Add(this.showPropsCheck);
        this.compositionTab.Controls.Add(this.resultsGrid);
        this.compositionTab.Controls.Add(this.addButton);
        this.compositionTab.Controls.Add(this.intervalInput2);
        this.compositionTab.Controls.Add(this.countRadio);
        this.compositionTab.Controls.Add(this.intervalRadio);
        this.compositionTab.Controls.Add(this.intervalInput);
        this.compositionTab.Location = new System.Drawing.Point(4, 22);
        this.compositionTab.Name = StringTable.tne(41376);
        this.compositionTab.Padding = new System.Windows.Forms.Padding(3);
        this.compositionTab.Size = new System.Drawing.Size(719, 423);
        this.compositionTab.TabIndex = 1;
        this.compositionTab.Text = StringTable.tne(41399);
        // 
        // showPropsCheck
        // 
        this.showPropsCheck.AutoSize = true;
        this.showPropsCheck.Location = new System.Drawing.Point(631, 9);
        this.showPropsCheck.Name = StringTable.tne(41416);
        this.showPropsCheck.Size = new System.Drawing.Size(73, 17);
        this.showPropsCheck.TabIndex = 6;
        this.showPropsCheck.Text = StringTable.tne(41429);
        this.showPropsCheck.UseVisualStyleBackColor = true;
        this.showPropsCheck.CheckedChanged += new System.EventHandler(this.OnShowPropsChanged);
        // 
        // resultsGrid
        // 
        this.resultsGrid.AllowUserToAddRows = false;
        this.resultsGrid.AllowUserToDeleteRows = false;
        this.resultsGrid.AllowUserToOrderColumns = true;
        this.resultsGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
        dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
        dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
        dataGridViewCellStyle1.Font = new System.Drawing.Font(StringTable.tne(2913), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
        dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
        dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
        dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
        this.resultsGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
        this.resultsGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        this.resultsGrid.Location = new System.Drawing.Point(3, 35);
        this.resultsGrid.Name = StringTable.tne(41439);
        this.resultsGrid.ReadOnly = true;
        dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
        dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
        dataGridViewCellStyle2.Font = new System.Drawing.Font(StringTable.tne(2913), 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
        dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
        dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
        dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
        this.resultsGrid.RowHeadersDefaultCellStyle = dataGridViewCellStyle2;
        this.resultsGrid.RowHeadersWidth = 55;
        this.resultsGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
        this.resultsGrid.Size = new System.Drawing.Size(713, 352);
        this.resultsGrid.TabIndex = 0;
        this.resultsGrid.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.OnCellFormatting);
        this.resultsGrid.MouseEnter += new System.EventHandler(this.FocusControl);
        // 
        // addButton
        // 
        this.addButton.Location = new System.Drawing.Point(504, 7);
        this.addButton.Name = StringTable.tne(41467);
        this.addButton.Size = new System.Drawing.Size(112, 23);
        this.addButton.TabIndex = 5;
        this.addButton.Text = StringTable.tne(41483);
        this.addButton.UseVisualStyleBackColor = true;
        this.addButton.Click += new System.EventHandler(this.ValidateAndCalculate);
        // 
        // intervalInput2
        // 
        this.intervalInput2.AllowNegative = false;
        this.intervalInput2.BackColor = System.Drawing.Color.Transparent;
        this.intervalInput2.DecimalPlaces = 4;
        this.intervalInput2.Location = new System.Drawing.Point(355, 5);
        this.intervalInput2.Margin = new System.Windows.Forms.Padding(3, 0, 20, 0);
        this.intervalInput2.MinimumSize = new System.Drawing.Size(0, 25);
        this.intervalInput2.Name = StringTable.tne(41503);
        this.intervalInput2.Padding = new System.Windows.Forms.Padding(2);
        this.intervalInput2.Size = new System.Drawing.Size(126, 25);
        this.intervalInput2.TabIndex = 4;
        this.intervalInput2.TextBoxSize = new System.Drawing.Size(54, 21);
        // 
        // countRadio
        // 
        this.countRadio.AutoSize = true;
        this.countRadio.Location = new System.Drawing.Point(223, 9);
        this.countRadio.Name = StringTable.tne(41538);
        this.countRadio.Size = new System.Drawing.Size(126, 17);
        this.countRadio.TabIndex = 3;
        this.countRadio.Text = StringTable.tne(41562);
        this.countRadio.UseVisualStyleBackColor = true;
        this.countRadio.CheckedChanged += new System.EventHandler(this.UpdateIntervalControls);
        // 
        // intervalRadio
        // 
        this.intervalRadio.AutoSize = true;
        this.intervalRadio.Checked = true;
        this.intervalRadio.Location = new System.Drawing.Point(13, 9);
        this.intervalRadio.Name = StringTable.tne(41584);
        this.intervalRadio.Size = new System.Drawing.Size(136, 17);
        this.intervalRadio.TabIndex = 2;
        this.intervalRadio.TabStop = true;
        this.intervalRadio.Text = StringTable.tne(41610);
        this.intervalRadio.UseVisualStyleBackColor = true;
        this.intervalRadio.CheckedChanged += new System.EventHandler(this.UpdateIntervalControls);
        // 
        // intervalInput
        // 
        this.intervalInput.Location = new System.Drawing.Point(155, 9);
        this.intervalInput.Maximum = new decimal(new int[] {
            150,
            0,
            0,
            0});
        this.intervalInput.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            0});
        this.intervalInput.Name = StringTable.tne(41634);
        this.intervalInput.Size = new System.Drawing.Size(51, 20);
        this.intervalInput.TabIndex = 1;
        this.intervalInput.Value = new decimal(new int[] {
            50,
            0,
            0,
            0});
        // 
        // FluidInputForm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.CancelButton = this.cancelActiveButton;
        this.ClientSize = new System.Drawing.Size(727, 483);
        this.Controls.Add(this.tabControl);
        this.Icon = ((System.Drawing.Icon)(resources.GetObject(StringTable.tne(8944))));
        this.MinimumSize = new System.Drawing.Size(735, 477);
        this.Name = StringTable.tne(41662);
        this.ShowApply = false;
        this.Text = StringTable.tne(41681);
        this.Controls.SetChildIndex(this.tabControl, 0);
        this.Controls.SetChildIndex(this.buttonPanel, 0);
        this.buttonPanel.ResumeLayout(false);
        this.tabControl.ResumeLayout(false);
        this.generalTab.ResumeLayout(false);
        this.generalTab.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.compositionGrid)).EndInit();
        this.phaseGroup.ResumeLayout(false);
        this.phaseGroup.PerformLayout();
        this.compositionTab.ResumeLayout(false);
        this.compositionTab.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.resultsGrid)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.intervalInput)).EndInit();
        this.ResumeLayout(false);

    }
}
