public partial class MultiCompFluidForm : CustomForms.CustomInputForm
{
    #region [ ----- InitializeComponent Properties ----- ]

    /// <summary>
    /// Initialize the Form Controls
    /// </summary>
    private void InitializeComponent()
    {
        System.Windows.Forms.Label infoLabel;
        System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
        System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MultiCompFluidForm));
        this.acceptButton = new System.Windows.Forms.Button();
        this.cancelButton = new System.Windows.Forms.Button();
        this.helpButton = new System.Windows.Forms.Button();
        this.tabs = new System.Windows.Forms.TabControl();
        this.inputTab = new System.Windows.Forms.TabPage();
        this.fluidTypeBox = new System.Windows.Forms.ComboBox();
        this.packageTypeLabel = new System.Windows.Forms.Label();
        this.componentGrid = new System.Windows.Forms.DataGridView();
        this.dangerLabel = new System.Windows.Forms.Label();
        this.ceGroupSource = new ComboBoxHost();
        this.maxTemperatureInput = new CustomCommon.Conversion.TemperatureUserControl();
        this.maxTempControl = new CustomCommon.Conversion.TemperatureUserControl();
        this.pressureInput = new CustomCommon.Conversion.PressureUserControl();
        this.inputTextBox = new System.Windows.Forms.TextBox();
        this.captionLabel = new System.Windows.Forms.Label();
        this.removeComponentButton = new System.Windows.Forms.Button();
        this.phaseGroup = new System.Windows.Forms.GroupBox();
        this.defaultUnitRadio = new System.Windows.Forms.RadioButton();
        this.massVaporRadio = new System.Windows.Forms.RadioButton();
        this.vaporQualityLabel = new System.Windows.Forms.Label();
        this.vaporPackageLabel = new System.Windows.Forms.Label();
        this.vaporPackageBox = new System.Windows.Forms.ComboBox();
        this.liquidPackageBox = new System.Windows.Forms.ComboBox();
        this.liquidPackageLabel = new System.Windows.Forms.Label();
        this.fluidNameBox = new System.Windows.Forms.TextBox();
        this.temperatureLabel = new System.Windows.Forms.Label();
        this.pressureLabel = new System.Windows.Forms.Label();
        this.componentLabel = new System.Windows.Forms.Label();
        this.propertyTab = new System.Windows.Forms.TabPage();
        this.enableCheck = new System.Windows.Forms.CheckBox();
        this.resultsGrid = new System.Windows.Forms.DataGridView();
        this.addComponentButton = new System.Windows.Forms.Button();
        this.intervalControl = new CustomCommon.Conversion.TemperatureIntervalUserControl();
        this.countModeRadio = new System.Windows.Forms.RadioButton();
        this.intervalModeRadio = new System.Windows.Forms.RadioButton();
        this.pointCountInput = new System.Windows.Forms.NumericUpDown();
        infoLabel = new System.Windows.Forms.Label();
        this.buttonPanel.SuspendLayout();
        this.tabs.SuspendLayout();
        this.inputTab.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.componentGrid)).BeginInit();
        this.phaseGroup.SuspendLayout();
        this.propertyTab.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.resultsGrid)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.pointCountInput)).BeginInit();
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
        this.okActiveButton.Click += new System.EventHandler(this.ConfirmFluid);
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
        // infoLabel
        //
        infoLabel.Font = new System.Drawing.Font(StringTable.GetText2(4183), 8.25F,
            System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        infoLabel.Location = new System.Drawing.Point(503, 27);
        infoLabel.Name = StringTable.GetText2(4888);
        infoLabel.Size = new System.Drawing.Size(206, 59);
        infoLabel.TabIndex = 43;
        infoLabel.Text = StringTable.GetText2(40319);
        //
        // acceptButton
        //
        this.acceptButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
        this.acceptButton.Location = new System.Drawing.Point(636, 394);
        this.acceptButton.Name = StringTable.GetText2(40459);
        this.acceptButton.Size = new System.Drawing.Size(75, 23);
        this.acceptButton.TabIndex = 2;
        this.acceptButton.Text = StringTable.GetText2(40477);
        this.acceptButton.UseVisualStyleBackColor = true;
        this.acceptButton.Click += new System.EventHandler(this.SaveFluid);
        //
        // cancelButton
        //
        this.cancelButton.Location = new System.Drawing.Point(134, 3);
        this.cancelButton.Name = StringTable.GetText2(21292);
        this.cancelButton.Size = new System.Drawing.Size(116, 23);
        this.cancelButton.TabIndex = 4;
        this.cancelButton.Text = StringTable.GetText2(40490);
        this.cancelButton.UseVisualStyleBackColor = true;
        this.cancelButton.Click += new System.EventHandler(this.SaveFluid2);
        //
        // helpButton
        //
        this.helpButton.Location = new System.Drawing.Point(12, 3);
        this.helpButton.Name = StringTable.GetText2(21263);
        this.helpButton.Size = new System.Drawing.Size(116, 23);
        this.helpButton.TabIndex = 3;
        this.helpButton.Text = StringTable.GetText2(40512);
        this.helpButton.UseVisualStyleBackColor = true;
        this.helpButton.Click += new System.EventHandler(this.ImportFluidFile);
        //
        // tabs
        //
        this.tabs.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        this.tabs.Controls.Add(this.inputTab);
        this.tabs.Controls.Add(this.propertyTab);
        this.tabs.Location = new System.Drawing.Point(0, 2);
        this.tabs.Name = StringTable.GetText2(40536);
        this.tabs.SelectedIndex = 0;
        this.tabs.Size = new System.Drawing.Size(727, 449);
        this.tabs.TabIndex = 15;
        //
        // inputTab
        //
        this.inputTab.BackColor = System.Drawing.SystemColors.Control;
        this.inputTab.Controls.Add(this.fluidTypeBox);
        this.inputTab.Controls.Add(this.packageTypeLabel);
        this.inputTab.Controls.Add(this.componentGrid);
        this.inputTab.Controls.Add(this.dangerLabel);
        this.inputTab.Controls.Add(this.ceGroupSource);
        this.inputTab.Controls.Add(infoLabel);
        this.inputTab.Controls.Add(this.maxTemperatureInput);
        this.inputTab.Controls.Add(this.maxTempControl);
        this.inputTab.Controls.Add(this.pressureInput);
        this.inputTab.Controls.Add(this.inputTextBox);
        this.inputTab.Controls.Add(this.captionLabel);
        this.inputTab.Controls.Add(this.removeComponentButton);
        this.inputTab.Controls.Add(this.acceptButton);
        this.inputTab.Controls.Add(this.phaseGroup);
        this.inputTab.Controls.Add(this.vaporQualityLabel);
        this.inputTab.Controls.Add(this.vaporPackageLabel);
        this.inputTab.Controls.Add(this.vaporPackageBox);
        this.inputTab.Controls.Add(this.liquidPackageBox);
        this.inputTab.Controls.Add(this.liquidPackageLabel);
        this.inputTab.Controls.Add(this.fluidNameBox);
        this.inputTab.Controls.Add(this.temperatureLabel);
        this.inputTab.Controls.Add(this.pressureLabel);
        this.inputTab.Controls.Add(this.componentLabel);
        this.inputTab.Location = new System.Drawing.Point(4, 22);
        this.inputTab.Name = StringTable.GetText2(40556);
        this.inputTab.Padding = new System.Windows.Forms.Padding(3);
        this.inputTab.Size = new System.Drawing.Size(719, 423);
        this.inputTab.TabIndex = 0;
        this.inputTab.Text = StringTable.GetText2(22016);
        //
        // fluidTypeBox
        //
        this.fluidTypeBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.fluidTypeBox.FormattingEnabled = true;
        this.fluidTypeBox.Location = new System.Drawing.Point(124, 34);
        this.fluidTypeBox.Name = StringTable.GetText2(20990);
        this.fluidTypeBox.Size = new System.Drawing.Size(129, 21);
        this.fluidTypeBox.TabIndex = 48;
        //
        // packageTypeLabel
        //
        this.packageTypeLabel.AutoSize = true;
        this.packageTypeLabel.Location = new System.Drawing.Point(57, 38);
        this.packageTypeLabel.Name = StringTable.GetText2(4994);
        this.packageTypeLabel.Size = new System.Drawing.Size(57, 13);
        this.packageTypeLabel.TabIndex = 47;
        this.packageTypeLabel.Text = StringTable.GetText2(21009);
        //
        // componentGrid
        //
        this.componentGrid.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        this.componentGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
        this.componentGrid.Location = new System.Drawing.Point(10, 150);
        this.componentGrid.Name = StringTable.GetText2(40569);
        this.componentGrid.Size = new System.Drawing.Size(699, 206);
        this.componentGrid.TabIndex = 46;
        //
        // dangerLabel
        //
        this.dangerLabel.AutoSize = true;
        this.dangerLabel.Location = new System.Drawing.Point(42, 67);
        this.dangerLabel.Name = StringTable.GetText2(4942);
        this.dangerLabel.Size = new System.Drawing.Size(78, 13);
        this.dangerLabel.TabIndex = 44;
        this.dangerLabel.Text = StringTable.GetText2(21221);
        //
        // ceGroupSource
        //
        this.ceGroupSource.AutoCompleteBehavior = System.Windows.Forms.AutoCompleteMode.None;
        this.ceGroupSource.AutoCompleteOrigin = System.Windows.Forms.AutoCompleteSource.None;
        this.ceGroupSource.BackColor = System.Drawing.Color.Transparent;
        this.ceGroupSource.BoundDataSource = null;
        this.ceGroupSource.DropDownMode = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.ceGroupSource.DropDownWidth = 140;
        this.ceGroupSource.AppearanceStyle = System.Windows.Forms.FlatStyle.Standard;
        this.ceGroupSource.FormatProvider = null;
        this.ceGroupSource.IsFormattingEnabled = true;
        this.ceGroupSource.ItemHeight = 13;
        this.ceGroupSource.Location = new System.Drawing.Point(122, 61);
        this.ceGroupSource.Margin = new System.Windows.Forms.Padding(3, 2, 20, 2);
        this.ceGroupSource.MaxTextLength = 64;
        this.ceGroupSource.Name = StringTable.GetText2(21236);
        this.ceGroupSource.Padding = new System.Windows.Forms.Padding(2);
        this.ceGroupSource.Size = new System.Drawing.Size(134, 25);
        this.ceGroupSource.TabIndex = 45;
        //
        // maxTemperatureInput
        //
        this.maxTemperatureInput.BackColor = System.Drawing.Color.Transparent;
        this.maxTemperatureInput.DecimalPlaces = 4;
        this.maxTemperatureInput.Location = new System.Drawing.Point(364, 61);
        this.maxTemperatureInput.Margin = new System.Windows.Forms.Padding(3, 0, 20, 0);
        this.maxTemperatureInput.MinimumSize = new System.Drawing.Size(0, 25);
        this.maxTemperatureInput.Name = StringTable.GetText2(40596);
        this.maxTemperatureInput.Padding = new System.Windows.Forms.Padding(2);
        this.maxTemperatureInput.Size = new System.Drawing.Size(132, 25);
        this.maxTemperatureInput.TabIndex = 26;
        this.maxTemperatureInput.TextBoxSize = new System.Drawing.Size(70, 21);
        this.maxTemperatureInput.Tolerance = 0.005;
        //
        // maxTempControl
        //
        this.maxTempControl.BackColor = System.Drawing.Color.Transparent;
        this.maxTempControl.DecimalPlaces = 4;
        this.maxTempControl.Location = new System.Drawing.Point(364, 32);
        this.maxTempControl.Margin = new System.Windows.Forms.Padding(3, 0, 20, 0);
        this.maxTempControl.MinimumSize = new System.Drawing.Size(0, 25);
        this.maxTempControl.Name = StringTable.GetText2(40622);
        this.maxTempControl.Padding = new System.Windows.Forms.Padding(2);
        this.maxTempControl.Size = new System.Drawing.Size(132, 25);
        this.maxTempControl.TabIndex = 25;
        this.maxTempControl.TextBoxSize = new System.Drawing.Size(70, 21);
        this.maxTempControl.Tolerance = 0.005;
        //
        // pressureInput
        //
        this.pressureInput.BackColor = System.Drawing.Color.Transparent;
        this.pressureInput.DecimalPlaces = 4;
        this.pressureInput.Location = new System.Drawing.Point(364, 3);
        this.pressureInput.Margin = new System.Windows.Forms.Padding(3, 0, 20, 0);
        this.pressureInput.MeasurementType = Measurements.MeasurementType.Pressure;
        this.pressureInput.MinimumSize = new System.Drawing.Size(0, 25);
        this.pressureInput.Name = StringTable.GetText2(40648);
        this.pressureInput.Padding = new System.Windows.Forms.Padding(2);
        this.pressureInput.PressureType = CustomCommon.Conversion.PressureGroups.Both;
        this.pressureInput.Size = new System.Drawing.Size(132, 25);
        this.pressureInput.TabIndex = 24;
        this.pressureInput.TextBoxSize = new System.Drawing.Size(70, 21);
        //
        // inputTextBox
        //
        this.inputTextBox.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
        this.inputTextBox.Location = new System.Drawing.Point(636, 362);
        this.inputTextBox.Name = StringTable.GetText2(40672);
        this.inputTextBox.ReadOnly = true;
        this.inputTextBox.Size = new System.Drawing.Size(73, 20);
        this.inputTextBox.TabIndex = 35;
        //
        // captionLabel
        //
        this.captionLabel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
        this.captionLabel.AutoSize = true;
        this.captionLabel.Location = new System.Drawing.Point(499, 365);
        this.captionLabel.Name = StringTable.GetText2(40696);
        this.captionLabel.Size = new System.Drawing.Size(131, 13);
        this.captionLabel.TabIndex = 34;
        this.captionLabel.Text = StringTable.GetText2(39409);
        this.captionLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
        //
        // removeComponentButton
        //
        this.removeComponentButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
        this.removeComponentButton.Location = new System.Drawing.Point(10, 394);
        this.removeComponentButton.Name = StringTable.GetText2(40718);
        this.removeComponentButton.Size = new System.Drawing.Size(75, 23);
        this.removeComponentButton.TabIndex = 2;
        this.removeComponentButton.Text = StringTable.GetText2(40735);
        this.removeComponentButton.UseVisualStyleBackColor = true;
        this.removeComponentButton.Click += new System.EventHandler(this.ClearInputs);
        //
        // phaseGroup
        //
        this.phaseGroup.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
        this.phaseGroup.BackColor = System.Drawing.SystemColors.Control;
        this.phaseGroup.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
        this.phaseGroup.Controls.Add(this.defaultUnitRadio);
        this.phaseGroup.Controls.Add(this.massVaporRadio);
        this.phaseGroup.FlatStyle = System.Windows.Forms.FlatStyle.System;
        this.phaseGroup.ForeColor = System.Drawing.SystemColors.ControlText;
        this.phaseGroup.Location = new System.Drawing.Point(492, 96);
        this.phaseGroup.Name = StringTable.GetText2(40747);
        this.phaseGroup.Size = new System.Drawing.Size(217, 48);
        this.phaseGroup.TabIndex = 29;
        this.phaseGroup.TabStop = false;
        this.phaseGroup.Text = StringTable.GetText2(40757);
        //
        // defaultUnitRadio
        //
        this.defaultUnitRadio.AutoSize = true;
        this.defaultUnitRadio.Checked = true;
        this.defaultUnitRadio.ForeColor = System.Drawing.SystemColors.ControlText;
        this.defaultUnitRadio.Location = new System.Drawing.Point(132, 20);
        this.defaultUnitRadio.Name = StringTable.GetText2(40775);
        this.defaultUnitRadio.Size = new System.Drawing.Size(53, 17);
        this.defaultUnitRadio.TabIndex = 1;
        this.defaultUnitRadio.TabStop = true;
        this.defaultUnitRadio.Text = StringTable.GetText2(40792);
        this.defaultUnitRadio.UseVisualStyleBackColor = true;
        this.defaultUnitRadio.CheckedChanged += new System.EventHandler(this.ShowMolarUnits);
        //
        // massVaporRadio
        //
        this.massVaporRadio.AutoSize = true;
        this.massVaporRadio.ForeColor = System.Drawing.SystemColors.ControlText;
        this.massVaporRadio.Location = new System.Drawing.Point(23, 20);
        this.massVaporRadio.Name = StringTable.GetText2(40798);
        this.massVaporRadio.Size = new System.Drawing.Size(59, 17);
        this.massVaporRadio.TabIndex = 0;
        this.massVaporRadio.Text = StringTable.GetText2(40816);
        this.massVaporRadio.UseVisualStyleBackColor = true;
        this.massVaporRadio.CheckedChanged += new System.EventHandler(this.ShowMassUnits);
        //
        // vaporQualityLabel
        //
        this.vaporQualityLabel.AutoSize = true;
        this.vaporQualityLabel.Location = new System.Drawing.Point(7, 126);
        this.vaporQualityLabel.Name = StringTable.GetText2(4778);
        this.vaporQualityLabel.Size = new System.Drawing.Size(112, 13);
        this.vaporQualityLabel.TabIndex = 39;
        this.vaporQualityLabel.Text = StringTable.GetText2(40823);
        //
        // vaporPackageLabel
        //
        this.vaporPackageLabel.AutoSize = true;
        this.vaporPackageLabel.Location = new System.Drawing.Point(7, 99);
        this.vaporPackageLabel.Name = StringTable.GetText2(4841);
        this.vaporPackageLabel.Size = new System.Drawing.Size(112, 13);
        this.vaporPackageLabel.TabIndex = 38;
        this.vaporPackageLabel.Text = StringTable.GetText2(40845);
        //
        // vaporPackageBox
        //
        this.vaporPackageBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
        this.vaporPackageBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
        this.vaporPackageBox.FormattingEnabled = true;
        this.vaporPackageBox.Location = new System.Drawing.Point(124, 123);
        this.vaporPackageBox.Name = StringTable.GetText2(40868);
        this.vaporPackageBox.Size = new System.Drawing.Size(295, 21);
        this.vaporPackageBox.TabIndex = 28;
        this.vaporPackageBox.Text = StringTable.GetText2(40288);
        //
        // liquidPackageBox
        //
        this.liquidPackageBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
        this.liquidPackageBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
        this.liquidPackageBox.FormattingEnabled = true;
        this.liquidPackageBox.Location = new System.Drawing.Point(124, 96);
        this.liquidPackageBox.Name = StringTable.GetText2(40892);
        this.liquidPackageBox.Size = new System.Drawing.Size(295, 21);
        this.liquidPackageBox.TabIndex = 27;
        this.liquidPackageBox.Text = StringTable.GetText2(40288);
        //
        // liquidPackageLabel
        //
        this.liquidPackageLabel.AutoSize = true;
        this.liquidPackageLabel.Location = new System.Drawing.Point(58, 9);
        this.liquidPackageLabel.Name = StringTable.GetText2(4811);
        this.liquidPackageLabel.Size = new System.Drawing.Size(60, 13);
        this.liquidPackageLabel.TabIndex = 37;
        this.liquidPackageLabel.Text = StringTable.GetText2(20484);
        //
        // fluidNameBox
        //
        this.fluidNameBox.Location = new System.Drawing.Point(124, 5);
        this.fluidNameBox.Name = StringTable.GetText2(40916);
        this.fluidNameBox.Size = new System.Drawing.Size(129, 20);
        this.fluidNameBox.TabIndex = 23;
        //
        // temperatureLabel
        //
        this.temperatureLabel.AutoSize = true;
        this.temperatureLabel.Location = new System.Drawing.Point(268, 67);
        this.temperatureLabel.Name = StringTable.GetText2(4967);
        this.temperatureLabel.Size = new System.Drawing.Size(90, 13);
        this.temperatureLabel.TabIndex = 42;
        this.temperatureLabel.Text = StringTable.GetText2(40933);
        //
        // pressureLabel
        //
        this.pressureLabel.AutoSize = true;
        this.pressureLabel.Location = new System.Drawing.Point(271, 38);
        this.pressureLabel.Name = StringTable.GetText2(4918);
        this.pressureLabel.Size = new System.Drawing.Size(87, 13);
        this.pressureLabel.TabIndex = 41;
        this.pressureLabel.Text = StringTable.GetText2(40949);
        //
        // componentLabel
        //
        this.componentLabel.AutoSize = true;
        this.componentLabel.Location = new System.Drawing.Point(261, 9);
        this.componentLabel.Name = StringTable.GetText2(4868);
        this.componentLabel.Size = new System.Drawing.Size(97, 13);
        this.componentLabel.TabIndex = 40;
        this.componentLabel.Text = StringTable.GetText2(21095);
        //
        // propertyTab
        //
        this.propertyTab.BackColor = System.Drawing.SystemColors.Control;
        this.propertyTab.Controls.Add(this.enableCheck);
        this.propertyTab.Controls.Add(this.resultsGrid);
        this.propertyTab.Controls.Add(this.addComponentButton);
        this.propertyTab.Controls.Add(this.intervalControl);
        this.propertyTab.Controls.Add(this.countModeRadio);
        this.propertyTab.Controls.Add(this.intervalModeRadio);
        this.propertyTab.Controls.Add(this.pointCountInput);
        this.propertyTab.Location = new System.Drawing.Point(4, 22);
        this.propertyTab.Name = StringTable.GetText2(40965);
        this.propertyTab.Padding = new System.Windows.Forms.Padding(3);
        this.propertyTab.Size = new System.Drawing.Size(719, 423);
        this.propertyTab.TabIndex = 1;
        this.propertyTab.Text = StringTable.GetText2(40988);
        //
        // enableCheck
        //
        this.enableCheck.AutoSize = true;
        this.enableCheck.Location = new System.Drawing.Point(631, 9);
        this.enableCheck.Name = StringTable.GetText2(41005);
        this.enableCheck.Size = new System.Drawing.Size(73, 17);
        this.enableCheck.TabIndex = 6;
        this.enableCheck.Text = StringTable.GetText2(41018);
        this.enableCheck.UseVisualStyleBackColor = true;
        this.enableCheck.CheckedChanged += new System.EventHandler(this.OnShowColumnsChanged);
        //
        // resultsGrid
        //
        this.resultsGrid.AllowUserToAddRows = false;
        this.resultsGrid.AllowUserToDeleteRows = false;
        this.resultsGrid.AllowUserToOrderColumns = true;
        this.resultsGrid.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
        dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
        dataGridViewCellStyle1.Font = new System.Drawing.Font(StringTable.GetText2(2913), 8.25F,
            System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
        dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
        dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
        dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
        this.resultsGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
        this.resultsGrid.ColumnHeadersHeightSizeMode =
            System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        this.resultsGrid.Location = new System.Drawing.Point(3, 35);
        this.resultsGrid.Name = StringTable.GetText2(41028);
        this.resultsGrid.ReadOnly = true;
        dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
        dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
        dataGridViewCellStyle2.Font = new System.Drawing.Font(StringTable.GetText2(2913), 14F,
            System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
        dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
        dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
        dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
        this.resultsGrid.RowHeadersDefaultCellStyle = dataGridViewCellStyle2;
        this.resultsGrid.RowHeadersWidth = 55;
        this.resultsGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
        this.resultsGrid.Size = new System.Drawing.Size(713, 352);
        this.resultsGrid.TabIndex = 0;
        this.resultsGrid.CellFormatting +=
            new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.OnCellFormatting);
        this.resultsGrid.MouseEnter += new System.EventHandler(this.FocusSender);
        //
        // addComponentButton
        //
        this.addComponentButton.Location = new System.Drawing.Point(504, 7);
        this.addComponentButton.Name = StringTable.GetText2(41056);
        this.addComponentButton.Size = new System.Drawing.Size(112, 23);
        this.addComponentButton.TabIndex = 5;
        this.addComponentButton.Text = StringTable.GetText2(41072);
        this.addComponentButton.UseVisualStyleBackColor = true;
        this.addComponentButton.Click += new System.EventHandler(this.ValidateInterval);
        //
        // intervalControl
        //
        this.intervalControl.AllowNegative = false;
        this.intervalControl.BackColor = System.Drawing.Color.Transparent;
        this.intervalControl.DecimalPlaces = 4;
        this.intervalControl.Location = new System.Drawing.Point(355, 5);
        this.intervalControl.Margin = new System.Windows.Forms.Padding(3, 0, 20, 0);
        this.intervalControl.MinimumSize = new System.Drawing.Size(0, 25);
        this.intervalControl.Name = StringTable.GetText2(41092);
        this.intervalControl.Padding = new System.Windows.Forms.Padding(2);
        this.intervalControl.Size = new System.Drawing.Size(126, 25);
        this.intervalControl.TabIndex = 4;
        this.intervalControl.TextBoxSize = new System.Drawing.Size(54, 21);
        //
        // countModeRadio
        //
        this.countModeRadio.AutoSize = true;
        this.countModeRadio.Location = new System.Drawing.Point(223, 9);
        this.countModeRadio.Name = StringTable.GetText2(41127);
        this.countModeRadio.Size = new System.Drawing.Size(126, 17);
        this.countModeRadio.TabIndex = 3;
        this.countModeRadio.Text = StringTable.GetText2(41151);
        this.countModeRadio.UseVisualStyleBackColor = true;
        this.countModeRadio.CheckedChanged += new System.EventHandler(this.UpdateIntervalControls);
        //
        // intervalModeRadio
        //
        this.intervalModeRadio.AutoSize = true;
        this.intervalModeRadio.Checked = true;
        this.intervalModeRadio.Location = new System.Drawing.Point(13, 9);
        this.intervalModeRadio.Name = StringTable.GetText2(41173);
        this.intervalModeRadio.Size = new System.Drawing.Size(136, 17);
        this.intervalModeRadio.TabIndex = 2;
        this.intervalModeRadio.TabStop = true;
        this.intervalModeRadio.Text = StringTable.GetText2(41199);
        this.intervalModeRadio.UseVisualStyleBackColor = true;
        this.intervalModeRadio.CheckedChanged += new System.EventHandler(this.UpdateIntervalControls);
        //
        // pointCountInput
        //
        this.pointCountInput.Location = new System.Drawing.Point(155, 9);
        this.pointCountInput.Maximum = new decimal(new int[] { 150, 0, 0, 0 });
        this.pointCountInput.Minimum = new decimal(new int[] { 5, 0, 0, 0 });
        this.pointCountInput.Name = StringTable.GetText2(41223);
        this.pointCountInput.Size = new System.Drawing.Size(51, 20);
        this.pointCountInput.TabIndex = 1;
        this.pointCountInput.Value = new decimal(new int[] { 50, 0, 0, 0 });
        //
        // {Main}
        //
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.CancelButton = this.cancelActiveButton;
        this.ClientSize = new System.Drawing.Size(727, 483);
        this.Controls.Add(this.tabs);
        this.Icon = ((System.Drawing.Icon)(resources.GetObject(StringTable.GetText2(8944))));
        this.MinimumSize = new System.Drawing.Size(735, 477);
        this.Name = StringTable.GetText2(41251);
        this.ShowApply = false;
        this.Text = StringTable.GetText2(41270);
        this.Controls.SetChildIndex(this.tabs, 0);
        this.Controls.SetChildIndex(this.buttonPanel, 0);
        this.buttonPanel.ResumeLayout(false);
        this.tabs.ResumeLayout(false);
        this.inputTab.ResumeLayout(false);
        this.inputTab.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.componentGrid)).EndInit();
        this.phaseGroup.ResumeLayout(false);
        this.phaseGroup.PerformLayout();
        this.propertyTab.ResumeLayout(false);
        this.propertyTab.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.resultsGrid)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.pointCountInput)).EndInit();
        this.ResumeLayout(false);
    }

    #endregion
}
