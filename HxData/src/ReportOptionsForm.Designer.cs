partial class ReportOptionsForm
{
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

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

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        this.reportSink = new ObservableComponent(this.components);
        this.groupBoxMain = new System.Windows.Forms.GroupBox();
        this.buttonCustomUnits = new System.Windows.Forms.Button();
        this.groupBoxPageLayout = new System.Windows.Forms.GroupBox();
        this.radioButtonOtherOptionsTextOutput = new System.Windows.Forms.RadioButton();
        this.radioButtonOtherOptionsPdfOutput = new System.Windows.Forms.RadioButton();
        this.radioButtonBothOutput = new System.Windows.Forms.RadioButton();
        this.groupBoxOutputReportPageSize = new System.Windows.Forms.GroupBox();
        this.panelPageSize = new System.Windows.Forms.Panel();
        this.radioButtonA4Size = new System.Windows.Forms.RadioButton();
        this.radioButtonLetterSize = new System.Windows.Forms.RadioButton();
        this.comboBoxUnitSystem = new ComboBoxHost();
        this.labelUnitSystem = new System.Windows.Forms.Label();
        this.labelTitle = new System.Windows.Forms.Label();
        this.comboBoxTitle = new ComboBoxHost();
        this.groupBoxOutputFormats = new System.Windows.Forms.GroupBox();
        this.flowLayoutPanelCheckBox = new System.Windows.Forms.FlowLayoutPanel();
        this.checkBoxPageNumbers = new System.Windows.Forms.CheckBox();
        this.checkBoxHeader = new System.Windows.Forms.CheckBox();
        this.checkBoxPreview = new System.Windows.Forms.CheckBox();
        this.checkBoxDimensions = new System.Windows.Forms.CheckBox();
        this.labelLabelVariable = new System.Windows.Forms.Label();
        this.comboBoxLabelVariable = new ComboBoxHost();
        this.checkBoxRememberSettings = new System.Windows.Forms.CheckBox();
        this.groupBoxOtherOptions = new System.Windows.Forms.GroupBox();
        this.panelOrientation = new System.Windows.Forms.Panel();
        this.checkBoxExtra = new System.Windows.Forms.CheckBox();
        this.radioButtonLandscape = new System.Windows.Forms.RadioButton();
        this.radioButtonPortrait = new System.Windows.Forms.RadioButton();
        this.buttonView = new ActionButton();
        this.buttonPrint = new ActionButton();
        this.toolTip = new System.Windows.Forms.ToolTip(this.components);
        this.panelUnits = new System.Windows.Forms.Panel();
        this.radioButtonImperial = new System.Windows.Forms.RadioButton();
        this.radioButtonMetric = new System.Windows.Forms.RadioButton();
        this.buttonPanel.SuspendLayout();
        this.groupBoxMain.SuspendLayout();
        this.groupBoxPageLayout.SuspendLayout();
        this.groupBoxOutputReportPageSize.SuspendLayout();
        this.panelPageSize.SuspendLayout();
        this.groupBoxOutputFormats.SuspendLayout();
        this.flowLayoutPanelCheckBox.SuspendLayout();
        this.groupBoxOtherOptions.SuspendLayout();
        this.panelOrientation.SuspendLayout();
        this.panelUnits.SuspendLayout();
        this.SuspendLayout();
        // 
        // cancelActiveButton
        // 
        this.cancelActiveButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.cancelActiveButton.Font = new System.Drawing.Font(StringTable.GetText2(2913), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.cancelActiveButton.Location = new System.Drawing.Point(650, 3);
        this.cancelActiveButton.Text = StringTable.GetText2(37926);
        this.cancelActiveButton.Click += new System.EventHandler(this.cancelActiveButton_Click);
        // 
        // okActiveButton
        // 
        this.okActiveButton.IsPrimary = true;
        this.okActiveButton.Font = new System.Drawing.Font(StringTable.GetText2(2913), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.okActiveButton.Location = new System.Drawing.Point(572, 3);
        this.okActiveButton.Text = StringTable.GetText2(55796);
        this.okActiveButton.EnabledChanged += new System.EventHandler(this.okActiveButton_EnabledChanged);
        this.okActiveButton.Click += new System.EventHandler(this.okActiveButton_Click);
        // 
        // applyActiveButton
        // 
        this.applyActiveButton.Location = new System.Drawing.Point(25137, 3);
        // 
        // buttonPanel
        // 
        this.buttonPanel.Controls.Add(this.buttonPrint);
        this.buttonPanel.Controls.Add(this.checkBoxRememberSettings);
        this.buttonPanel.Controls.Add(this.buttonView);
        this.buttonPanel.Location = new System.Drawing.Point(0, 245);
        this.buttonPanel.Size = new System.Drawing.Size(728, 30);
        this.buttonPanel.Controls.SetChildIndex(this.buttonView, 0);
        this.buttonPanel.Controls.SetChildIndex(this.checkBoxRememberSettings, 0);
        this.buttonPanel.Controls.SetChildIndex(this.buttonPrint, 0);
        this.buttonPanel.Controls.SetChildIndex(this.cancelActiveButton, 0);
        this.buttonPanel.Controls.SetChildIndex(this.okActiveButton, 0);
        this.buttonPanel.Controls.SetChildIndex(this.applyActiveButton, 0);
        // 
        // groupBoxMain
        // 
        this.groupBoxMain.Controls.Add(this.buttonCustomUnits);
        this.groupBoxMain.Controls.Add(this.groupBoxPageLayout);
        this.groupBoxMain.Controls.Add(this.groupBoxOutputReportPageSize);
        this.groupBoxMain.Controls.Add(this.comboBoxUnitSystem);
        this.groupBoxMain.Controls.Add(this.labelUnitSystem);
        this.groupBoxMain.Controls.Add(this.labelTitle);
        this.groupBoxMain.Controls.Add(this.comboBoxTitle);
        this.groupBoxMain.Controls.Add(this.groupBoxOutputFormats);
        this.groupBoxMain.Controls.Add(this.labelLabelVariable);
        this.groupBoxMain.Controls.Add(this.comboBoxLabelVariable);
        this.groupBoxMain.Font = new System.Drawing.Font(StringTable.GetText2(2913), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.groupBoxMain.Location = new System.Drawing.Point(12, 3);
        this.groupBoxMain.Name = StringTable.GetText2(55810);
        this.groupBoxMain.Size = new System.Drawing.Size(704, 122);
        this.groupBoxMain.TabIndex = 2;
        this.groupBoxMain.TabStop = false;
        // 
        // buttonCustomUnits
        // 
        this.buttonCustomUnits.Font = new System.Drawing.Font(StringTable.GetText2(2913), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.buttonCustomUnits.Location = new System.Drawing.Point(122, 87);
        this.buttonCustomUnits.Name = StringTable.GetText2(55826);
        this.buttonCustomUnits.Size = new System.Drawing.Size(145, 23);
        this.buttonCustomUnits.TabIndex = 12;
        this.buttonCustomUnits.Text = StringTable.GetText2(5261);
        this.buttonCustomUnits.UseVisualStyleBackColor = true;
        this.buttonCustomUnits.Click += new System.EventHandler(this.buttonCustomUnits_Click);
        // 
        // groupBoxPageLayout
        // 
        this.groupBoxPageLayout.Controls.Add(this.radioButtonOtherOptionsTextOutput);
        this.groupBoxPageLayout.Controls.Add(this.radioButtonOtherOptionsPdfOutput);
        this.groupBoxPageLayout.Controls.Add(this.radioButtonBothOutput);
        this.groupBoxPageLayout.Location = new System.Drawing.Point(538, 9);
        this.groupBoxPageLayout.Name = StringTable.GetText2(55853);
        this.groupBoxPageLayout.Size = new System.Drawing.Size(153, 101);
        this.groupBoxPageLayout.TabIndex = 11;
        this.groupBoxPageLayout.TabStop = false;
        this.groupBoxPageLayout.Text = StringTable.GetText2(55870);
        // 
        // radioButtonOtherOptionsTextOutput
        // 
        this.radioButtonOtherOptionsTextOutput.AutoSize = true;
        this.radioButtonOtherOptionsTextOutput.Location = new System.Drawing.Point(6, 52);
        this.radioButtonOtherOptionsTextOutput.Name = StringTable.GetText2(55882);
        this.radioButtonOtherOptionsTextOutput.Size = new System.Drawing.Size(78, 17);
        this.radioButtonOtherOptionsTextOutput.TabIndex = 1;
        this.radioButtonOtherOptionsTextOutput.Text = StringTable.GetText2(55906);
        this.radioButtonOtherOptionsTextOutput.UseVisualStyleBackColor = true;
        // 
        // radioButtonOtherOptionsPdfOutput
        // 
        this.radioButtonOtherOptionsPdfOutput.AutoSize = true;
        this.radioButtonOtherOptionsPdfOutput.Checked = true;
        this.radioButtonOtherOptionsPdfOutput.Location = new System.Drawing.Point(6, 25);
        this.radioButtonOtherOptionsPdfOutput.Name = StringTable.GetText2(55916);
        this.radioButtonOtherOptionsPdfOutput.Size = new System.Drawing.Size(126, 17);
        this.radioButtonOtherOptionsPdfOutput.TabIndex = 1;
        this.radioButtonOtherOptionsPdfOutput.TabStop = true;
        this.radioButtonOtherOptionsPdfOutput.Text = StringTable.GetText2(55939);
        this.radioButtonOtherOptionsPdfOutput.UseVisualStyleBackColor = true;
        // 
        // radioButtonBothOutput
        // 
        this.radioButtonBothOutput.AutoSize = true;
        this.radioButtonBothOutput.Location = new System.Drawing.Point(6, 78);
        this.radioButtonBothOutput.Name = StringTable.GetText2(55957);
        this.radioButtonBothOutput.Size = new System.Drawing.Size(46, 17);
        this.radioButtonBothOutput.TabIndex = 0;
        this.radioButtonBothOutput.Text = StringTable.GetText2(55980);
        this.radioButtonBothOutput.UseVisualStyleBackColor = true;
        // 
        // groupBoxOutputReportPageSize
        // 
        this.groupBoxOutputReportPageSize.Controls.Add(this.panelPageSize);
        this.groupBoxOutputReportPageSize.Location = new System.Drawing.Point(442, 9);
        this.groupBoxOutputReportPageSize.Name = StringTable.GetText2(55984);
        this.groupBoxOutputReportPageSize.Size = new System.Drawing.Size(90, 101);
        this.groupBoxOutputReportPageSize.TabIndex = 8;
        this.groupBoxOutputReportPageSize.TabStop = false;
        this.groupBoxOutputReportPageSize.Text = StringTable.GetText2(56002);
        // 
        // panelPageSize
        // 
        this.panelPageSize.Controls.Add(this.radioButtonA4Size);
        this.panelPageSize.Controls.Add(this.radioButtonLetterSize);
        this.panelPageSize.Dock = System.Windows.Forms.DockStyle.Fill;
        this.panelPageSize.Location = new System.Drawing.Point(3, 16);
        this.panelPageSize.Name = StringTable.GetText2(20983);
        this.panelPageSize.Size = new System.Drawing.Size(84, 82);
        this.panelPageSize.TabIndex = 11;
        // 
        // radioButtonA4Size
        // 
        this.radioButtonA4Size.AutoSize = true;
        this.radioButtonA4Size.Location = new System.Drawing.Point(10, 36);
        this.radioButtonA4Size.Name = StringTable.GetText2(56013);
        this.radioButtonA4Size.Size = new System.Drawing.Size(38, 17);
        this.radioButtonA4Size.TabIndex = 7;
        this.radioButtonA4Size.Text = StringTable.GetText2(56035);
        this.radioButtonA4Size.UseVisualStyleBackColor = true;
        this.radioButtonA4Size.CheckedChanged += new System.EventHandler(this.radioButtonPageSize_CheckedChanged);
        // 
        // radioButtonLetterSize
        // 
        this.radioButtonLetterSize.AutoSize = true;
        this.radioButtonLetterSize.Checked = true;
        this.radioButtonLetterSize.Location = new System.Drawing.Point(10, 9);
        this.radioButtonLetterSize.Name = StringTable.GetText2(56038);
        this.radioButtonLetterSize.Size = new System.Drawing.Size(52, 17);
        this.radioButtonLetterSize.TabIndex = 6;
        this.radioButtonLetterSize.TabStop = true;
        this.radioButtonLetterSize.Text = StringTable.GetText2(56064);
        this.radioButtonLetterSize.UseVisualStyleBackColor = true;
        this.radioButtonLetterSize.CheckedChanged += new System.EventHandler(this.radioButtonPageSize_CheckedChanged);
        // 
        // comboBoxUnitSystem
        // 
        this.comboBoxUnitSystem.AutoCompleteBehavior = System.Windows.Forms.AutoCompleteMode.Suggest;
        this.comboBoxUnitSystem.AutoCompleteOrigin = System.Windows.Forms.AutoCompleteSource.ListItems;
        this.comboBoxUnitSystem.BackColor = System.Drawing.Color.Transparent;
        this.comboBoxUnitSystem.BoundDataSource = null;
        this.comboBoxUnitSystem.DropDownMode = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.comboBoxUnitSystem.DropDownWidth = 217;
        this.comboBoxUnitSystem.AppearanceStyle = System.Windows.Forms.FlatStyle.Standard;
        this.comboBoxUnitSystem.Font = new System.Drawing.Font(StringTable.GetText2(2913), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.comboBoxUnitSystem.FormatProvider = null;
        this.comboBoxUnitSystem.IsFormattingEnabled = true;
        this.comboBoxUnitSystem.ItemHeight = 13;
        this.comboBoxUnitSystem.Location = new System.Drawing.Point(122, 59);
        this.comboBoxUnitSystem.Margin = new System.Windows.Forms.Padding(3, 0, 20, 0);
        this.comboBoxUnitSystem.Name = StringTable.GetText2(56071);
        this.comboBoxUnitSystem.Padding = new System.Windows.Forms.Padding(2);
        this.comboBoxUnitSystem.Size = new System.Drawing.Size(145, 25);
        this.comboBoxUnitSystem.TabIndex = 10;
        // 
        // labelUnitSystem
        // 
        this.labelUnitSystem.AutoSize = true;
        this.labelUnitSystem.Location = new System.Drawing.Point(14, 65);
        this.labelUnitSystem.Name = StringTable.GetText2(4811);
        this.labelUnitSystem.Size = new System.Drawing.Size(101, 13);
        this.labelUnitSystem.TabIndex = 9;
        this.labelUnitSystem.Text = StringTable.GetText2(56102);
        // 
        // labelTitle
        // 
        this.labelTitle.AutoSize = true;
        this.labelTitle.Location = new System.Drawing.Point(64, 41);
        this.labelTitle.Name = StringTable.GetText2(45038);
        this.labelTitle.Size = new System.Drawing.Size(52, 13);
        this.labelTitle.TabIndex = 8;
        this.labelTitle.Text = StringTable.GetText2(56122);
        // 
        // comboBoxTitle
        // 
        this.comboBoxTitle.AutoCompleteBehavior = System.Windows.Forms.AutoCompleteMode.Suggest;
        this.comboBoxTitle.AutoCompleteOrigin = System.Windows.Forms.AutoCompleteSource.ListItems;
        this.comboBoxTitle.BackColor = System.Drawing.Color.Transparent;
        this.comboBoxTitle.BoundDataSource = null;
        this.comboBoxTitle.DropDownMode = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.comboBoxTitle.DropDownWidth = 217;
        this.comboBoxTitle.AppearanceStyle = System.Windows.Forms.FlatStyle.Standard;
        this.comboBoxTitle.Font = new System.Drawing.Font(StringTable.GetText2(2913), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.comboBoxTitle.FormatProvider = null;
        this.comboBoxTitle.IsFormattingEnabled = true;
        this.comboBoxTitle.ItemHeight = 13;
        this.comboBoxTitle.Location = new System.Drawing.Point(122, 34);
        this.comboBoxTitle.Margin = new System.Windows.Forms.Padding(3, 0, 20, 0);
        this.comboBoxTitle.Name = StringTable.GetText2(45052);
        this.comboBoxTitle.Padding = new System.Windows.Forms.Padding(2);
        this.comboBoxTitle.Size = new System.Drawing.Size(145, 25);
        this.comboBoxTitle.TabIndex = 7;
        // 
        // groupBoxOutputFormats
        // 
        this.groupBoxOutputFormats.Controls.Add(this.flowLayoutPanelCheckBox);
        this.groupBoxOutputFormats.Font = new System.Drawing.Font(StringTable.GetText2(2913), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.groupBoxOutputFormats.Location = new System.Drawing.Point(289, 9);
        this.groupBoxOutputFormats.Name = StringTable.GetText2(56132);
        this.groupBoxOutputFormats.Size = new System.Drawing.Size(147, 113);
        this.groupBoxOutputFormats.TabIndex = 0;
        this.groupBoxOutputFormats.TabStop = false;
        this.groupBoxOutputFormats.Text = StringTable.GetText2(56153);
        // 
        // flowLayoutPanelCheckBox
        // 
        this.flowLayoutPanelCheckBox.AutoSize = true;
        this.flowLayoutPanelCheckBox.Controls.Add(this.checkBoxPageNumbers);
        this.flowLayoutPanelCheckBox.Controls.Add(this.checkBoxHeader);
        this.flowLayoutPanelCheckBox.Controls.Add(this.checkBoxPreview);
        this.flowLayoutPanelCheckBox.Controls.Add(this.checkBoxDimensions);
        this.flowLayoutPanelCheckBox.Dock = System.Windows.Forms.DockStyle.Fill;
        this.flowLayoutPanelCheckBox.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
        this.flowLayoutPanelCheckBox.Location = new System.Drawing.Point(3, 16);
        this.flowLayoutPanelCheckBox.Name = StringTable.GetText2(56179);
        this.flowLayoutPanelCheckBox.Size = new System.Drawing.Size(141, 94);
        this.flowLayoutPanelCheckBox.TabIndex = 6;
        // 
        // checkBoxPageNumbers
        // 
        this.checkBoxPageNumbers.AutoSize = true;
        this.checkBoxPageNumbers.Location = new System.Drawing.Point(3, 3);
        this.checkBoxPageNumbers.Name = StringTable.GetText2(56204);
        this.checkBoxPageNumbers.Size = new System.Drawing.Size(98, 17);
        this.checkBoxPageNumbers.TabIndex = 3;
        this.checkBoxPageNumbers.Text = StringTable.GetText2(56225);
        this.checkBoxPageNumbers.UseVisualStyleBackColor = true;
        // 
        // checkBoxHeader
        // 
        this.checkBoxHeader.AutoSize = true;
        this.checkBoxHeader.Checked = true;
        this.checkBoxHeader.CheckState = System.Windows.Forms.CheckState.Checked;
        this.checkBoxHeader.Location = new System.Drawing.Point(3, 26);
        this.checkBoxHeader.Name = StringTable.GetText2(56239);
        this.checkBoxHeader.Size = new System.Drawing.Size(63, 17);
        this.checkBoxHeader.TabIndex = 5;
        this.checkBoxHeader.Text = StringTable.GetText2(56254);
        this.checkBoxHeader.UseVisualStyleBackColor = true;
        // 
        // checkBoxPreview
        // 
        this.checkBoxPreview.AutoSize = true;
        this.checkBoxPreview.Location = new System.Drawing.Point(3, 49);
        this.checkBoxPreview.Name = StringTable.GetText2(56262);
        this.checkBoxPreview.Size = new System.Drawing.Size(101, 17);
        this.checkBoxPreview.TabIndex = 4;
        this.checkBoxPreview.Text = StringTable.GetText2(56284);
        this.checkBoxPreview.UseVisualStyleBackColor = true;
        // 
        // checkBoxDimensions
        // 
        this.checkBoxDimensions.AutoSize = true;
        this.checkBoxDimensions.Location = new System.Drawing.Point(3, 72);
        this.checkBoxDimensions.Name = StringTable.GetText2(56299);
        this.checkBoxDimensions.Size = new System.Drawing.Size(83, 17);
        this.checkBoxDimensions.TabIndex = 12;
        this.checkBoxDimensions.Text = StringTable.GetText2(56317);
        this.checkBoxDimensions.UseVisualStyleBackColor = true;
        // 
        // labelLabelVariable
        // 
        this.labelLabelVariable.AutoSize = true;
        this.labelLabelVariable.Location = new System.Drawing.Point(59, 16);
        this.labelLabelVariable.Name = StringTable.GetText2(4778);
        this.labelLabelVariable.Size = new System.Drawing.Size(58, 13);
        this.labelLabelVariable.TabIndex = 3;
        this.labelLabelVariable.Text = StringTable.GetText2(56328);
        // 
        // comboBoxLabelVariable
        // 
        this.comboBoxLabelVariable.AutoCompleteBehavior = System.Windows.Forms.AutoCompleteMode.Suggest;
        this.comboBoxLabelVariable.AutoCompleteOrigin = System.Windows.Forms.AutoCompleteSource.ListItems;
        this.comboBoxLabelVariable.BackColor = System.Drawing.Color.Transparent;
        this.comboBoxLabelVariable.BoundDataSource = null;
        this.comboBoxLabelVariable.DropDownMode = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.comboBoxLabelVariable.DropDownWidth = 217;
        this.comboBoxLabelVariable.AppearanceStyle = System.Windows.Forms.FlatStyle.Standard;
        this.comboBoxLabelVariable.Font = new System.Drawing.Font(StringTable.GetText2(2913), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.comboBoxLabelVariable.FormatProvider = null;
        this.comboBoxLabelVariable.IsFormattingEnabled = true;
        this.comboBoxLabelVariable.ItemHeight = 13;
        this.comboBoxLabelVariable.Location = new System.Drawing.Point(122, 9);
        this.comboBoxLabelVariable.Margin = new System.Windows.Forms.Padding(3, 0, 20, 0);
        this.comboBoxLabelVariable.Name = StringTable.GetText2(56338);
        this.comboBoxLabelVariable.Padding = new System.Windows.Forms.Padding(2);
        this.comboBoxLabelVariable.Size = new System.Drawing.Size(145, 25);
        this.comboBoxLabelVariable.TabIndex = 1;
        // 
        // checkBoxRememberSettings
        // 
        this.checkBoxRememberSettings.AutoSize = true;
        this.checkBoxRememberSettings.Font = new System.Drawing.Font(StringTable.GetText2(2913), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.checkBoxRememberSettings.Location = new System.Drawing.Point(12, 7);
        this.checkBoxRememberSettings.Name = StringTable.GetText2(56361);
        this.checkBoxRememberSettings.Size = new System.Drawing.Size(143, 17);
        this.checkBoxRememberSettings.TabIndex = 6;
        this.checkBoxRememberSettings.Text = StringTable.GetText2(56390);
        this.checkBoxRememberSettings.UseVisualStyleBackColor = true;
        // 
        // groupBoxOtherOptions
        // 
        this.groupBoxOtherOptions.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        this.groupBoxOtherOptions.Controls.Add(this.panelUnits);
        this.groupBoxOtherOptions.Controls.Add(this.panelOrientation);
        this.groupBoxOtherOptions.Font = new System.Drawing.Font(StringTable.GetText2(2913), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.groupBoxOtherOptions.Location = new System.Drawing.Point(12, 131);
        this.groupBoxOtherOptions.Name = StringTable.GetText2(56413);
        this.groupBoxOtherOptions.Size = new System.Drawing.Size(706, 108);
        this.groupBoxOtherOptions.TabIndex = 5;
        this.groupBoxOtherOptions.TabStop = false;
        this.groupBoxOtherOptions.Text = StringTable.GetText2(7952);
        // 
        // panelOrientation
        // 
        this.panelOrientation.Controls.Add(this.checkBoxExtra);
        this.panelOrientation.Controls.Add(this.radioButtonLandscape);
        this.panelOrientation.Controls.Add(this.radioButtonPortrait);
        this.panelOrientation.Location = new System.Drawing.Point(6, 64);
        this.panelOrientation.Name = StringTable.GetText2(20495);
        this.panelOrientation.Size = new System.Drawing.Size(476, 34);
        this.panelOrientation.TabIndex = 11;
        // 
        // checkBoxExtra
        // 
        this.checkBoxExtra.AutoSize = true;
        this.checkBoxExtra.Location = new System.Drawing.Point(319, 9);
        this.checkBoxExtra.Name = StringTable.GetText2(56433);
        this.checkBoxExtra.Size = new System.Drawing.Size(134, 17);
        this.checkBoxExtra.TabIndex = 12;
        this.checkBoxExtra.Text = StringTable.GetText2(56448);
        this.checkBoxExtra.UseMnemonic = false;
        this.checkBoxExtra.UseVisualStyleBackColor = true;
        // 
        // radioButtonLandscape
        // 
        this.radioButtonLandscape.AutoSize = true;
        this.radioButtonLandscape.Location = new System.Drawing.Point(10, 8);
        this.radioButtonLandscape.Name = StringTable.GetText2(56471);
        this.radioButtonLandscape.Size = new System.Drawing.Size(96, 17);
        this.radioButtonLandscape.TabIndex = 3;
        this.radioButtonLandscape.TabStop = true;
        this.radioButtonLandscape.Text = StringTable.GetText2(56490);
        this.radioButtonLandscape.UseVisualStyleBackColor = true;
        // 
        // radioButtonPortrait
        // 
        this.radioButtonPortrait.AutoSize = true;
        this.radioButtonPortrait.Location = new System.Drawing.Point(142, 8);
        this.radioButtonPortrait.Name = StringTable.GetText2(56504);
        this.radioButtonPortrait.Size = new System.Drawing.Size(135, 17);
        this.radioButtonPortrait.TabIndex = 2;
        this.radioButtonPortrait.TabStop = true;
        this.radioButtonPortrait.Text = StringTable.GetText2(56531);
        this.radioButtonPortrait.UseVisualStyleBackColor = true;
        // 
        // buttonView
        // 
        this.buttonView.IsPrimary = true;
        this.buttonView.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
        this.buttonView.Font = new System.Drawing.Font(StringTable.GetText2(2913), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.buttonView.Location = new System.Drawing.Point(405, 3);
        this.buttonView.Name = StringTable.GetText2(56554);
        this.buttonView.Size = new System.Drawing.Size(75, 23);
        this.buttonView.TabIndex = 7;
        this.buttonView.Text = StringTable.GetText2(17333);
        this.buttonView.UseVisualStyleBackColor = true;
        this.buttonView.Click += new System.EventHandler(this.buttonView_Click);
        // 
        // buttonPrint
        // 
        this.buttonPrint.IsPrimary = false;
        this.buttonPrint.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
        this.buttonPrint.Font = new System.Drawing.Font(StringTable.GetText2(2913), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.buttonPrint.Location = new System.Drawing.Point(486, 3);
        this.buttonPrint.Name = StringTable.GetText2(56572);
        this.buttonPrint.Size = new System.Drawing.Size(78, 23);
        this.buttonPrint.TabIndex = 8;
        this.buttonPrint.Text = StringTable.GetText2(16145);
        this.buttonPrint.UseVisualStyleBackColor = true;
        this.buttonPrint.Click += new System.EventHandler(this.buttonPrint_Click);
        // 
        // panelUnits
        // 
        this.panelUnits.Controls.Add(this.radioButtonImperial);
        this.panelUnits.Controls.Add(this.radioButtonMetric);
        this.panelUnits.Location = new System.Drawing.Point(6, 19);
        this.panelUnits.Name = StringTable.GetText2(26646);
        this.panelUnits.Size = new System.Drawing.Size(300, 34);
        this.panelUnits.TabIndex = 12;
        // 
        // radioButtonImperial
        // 
        this.radioButtonImperial.AutoSize = true;
        this.radioButtonImperial.Location = new System.Drawing.Point(142, 9);
        this.radioButtonImperial.Name = StringTable.GetText2(56597);
        this.radioButtonImperial.Size = new System.Drawing.Size(121, 17);
        this.radioButtonImperial.TabIndex = 7;
        this.radioButtonImperial.TabStop = true;
        this.radioButtonImperial.Text = StringTable.GetText2(56619);
        this.radioButtonImperial.UseVisualStyleBackColor = true;
        // 
        // radioButtonMetric
        // 
        this.radioButtonMetric.AutoSize = true;
        this.radioButtonMetric.Location = new System.Drawing.Point(10, 9);
        this.radioButtonMetric.Name = StringTable.GetText2(56637);
        this.radioButtonMetric.Size = new System.Drawing.Size(111, 17);
        this.radioButtonMetric.TabIndex = 6;
        this.radioButtonMetric.TabStop = true;
        this.radioButtonMetric.Text = StringTable.GetText2(56657);
        this.radioButtonMetric.UseVisualStyleBackColor = true;
        // 
        // ReportOptionsForm
        // 
        this.AcceptButton = this.buttonView;
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.CancelButton = this.cancelActiveButton;
        this.ClientSize = new System.Drawing.Size(728, 275);
        this.Controls.Add(this.groupBoxMain);
        this.Controls.Add(this.groupBoxOtherOptions);
        this.Font = new System.Drawing.Font(StringTable.GetText2(2913), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = StringTable.GetText2(56673);
        this.SaveSize = false;
        this.ShowApply = false;
        this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = StringTable.GetText2(56690);
        this.Controls.SetChildIndex(this.groupBoxOtherOptions, 0);
        this.Controls.SetChildIndex(this.groupBoxMain, 0);
        this.Controls.SetChildIndex(this.buttonPanel, 0);
        this.buttonPanel.ResumeLayout(false);
        this.buttonPanel.PerformLayout();
        this.groupBoxMain.ResumeLayout(false);
        this.groupBoxMain.PerformLayout();
        this.groupBoxPageLayout.ResumeLayout(false);
        this.groupBoxPageLayout.PerformLayout();
        this.groupBoxOutputReportPageSize.ResumeLayout(false);
        this.panelPageSize.ResumeLayout(false);
        this.panelPageSize.PerformLayout();
        this.groupBoxOutputFormats.ResumeLayout(false);
        this.groupBoxOutputFormats.PerformLayout();
        this.flowLayoutPanelCheckBox.ResumeLayout(false);
        this.flowLayoutPanelCheckBox.PerformLayout();
        this.groupBoxOtherOptions.ResumeLayout(false);
        this.panelOrientation.ResumeLayout(false);
        this.panelOrientation.PerformLayout();
        this.panelUnits.ResumeLayout(false);
        this.panelUnits.PerformLayout();
        this.ResumeLayout(false);

    }

    #endregion
    private System.Windows.Forms.GroupBox groupBoxMain;
    private ComboBoxHost comboBoxLabelVariable;
    private System.Windows.Forms.GroupBox groupBoxOutputFormats;
    private System.Windows.Forms.CheckBox checkBoxHeader;
    private System.Windows.Forms.CheckBox checkBoxPageNumbers;
    private System.Windows.Forms.CheckBox checkBoxPreview;
    private System.Windows.Forms.CheckBox checkBoxRememberSettings;
    private System.Windows.Forms.GroupBox groupBoxOtherOptions;
    private System.Windows.Forms.RadioButton radioButtonPortrait;
    private System.Windows.Forms.RadioButton radioButtonLandscape;
    private System.Windows.Forms.Label labelLabelVariable;
    private ActionButton buttonView;
    private ActionButton buttonPrint;
    private System.Windows.Forms.Label labelTitle;
    private ComboBoxHost comboBoxTitle;
    private System.Windows.Forms.Panel panelOrientation;
    private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelCheckBox;
    private ComboBoxHost comboBoxUnitSystem;
    private System.Windows.Forms.Label labelUnitSystem;
    private System.Windows.Forms.GroupBox groupBoxOutputReportPageSize;
    private System.Windows.Forms.Panel panelPageSize;
    private System.Windows.Forms.RadioButton radioButtonA4Size;
    private System.Windows.Forms.RadioButton radioButtonLetterSize;
    private System.Windows.Forms.GroupBox groupBoxPageLayout;
    private System.Windows.Forms.RadioButton radioButtonOtherOptionsPdfOutput;
    private System.Windows.Forms.RadioButton radioButtonBothOutput;
    private System.Windows.Forms.Button buttonCustomUnits;
    private System.Windows.Forms.ToolTip toolTip;
    private System.Windows.Forms.RadioButton radioButtonOtherOptionsTextOutput;
    private System.Windows.Forms.CheckBox checkBoxDimensions;
    private System.Windows.Forms.CheckBox checkBoxExtra;
    private System.Windows.Forms.Panel panelUnits;
    private System.Windows.Forms.RadioButton radioButtonImperial;
    private System.Windows.Forms.RadioButton radioButtonMetric;
}
