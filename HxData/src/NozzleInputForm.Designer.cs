using System;

partial class NozzleInputForm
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
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NozzleInputForm));
        this.comboBoxEditFlow = new ComboBoxHost();
        this.comboBoxEditNominalSize = new ComboBoxHost();
        this.labelFlow = new System.Windows.Forms.Label();
        this.labelNominalSize = new System.Windows.Forms.Label();
        this.lengthUserControlAttachmentDistance = new CustomCommon.Conversion.LengthUserControl();
        this.labelAttachmentDistance = new System.Windows.Forms.Label();
        this.comboBoxEditConnectionCode = new ComboBoxHost();
        this.labelConnectionCode = new System.Windows.Forms.Label();
        this.comboBoxEditRatingCode = new ComboBoxHost();
        this.labelRatingCode = new System.Windows.Forms.Label();
        this.labelMetalMatlCode = new System.Windows.Forms.Label();
        this.comboBoxEditMetalMatlCode = new ComboBoxHost();
        this.checkEditInsertShell = new System.Windows.Forms.CheckBox();
        this.buttonPanel.SuspendLayout();
        this.SuspendLayout();
        // 
        // buttonPanel
        // 
        this.cancelActiveButton.Location = new System.Drawing.Point(196, 3);
        this.cancelActiveButton.Click += new System.EventHandler(this.CancelActiveButton_Click);
        this.okActiveButton.ValidateOnClick = true;
        this.okActiveButton.Location = new System.Drawing.Point(118, 3);
        this.okActiveButton.Click += new System.EventHandler(this.OkActiveButton_Click);
        this.applyActiveButton.Location = new System.Drawing.Point(368, 3);
        this.buttonPanel.Location = new System.Drawing.Point(0, 220);
        this.buttonPanel.Size = new System.Drawing.Size(274, 30);
        // 
        // comboBoxEditFlow
        // 
        this.comboBoxEditFlow.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.comboBoxEditFlow.AutoCompleteBehavior = System.Windows.Forms.AutoCompleteMode.None;
        this.comboBoxEditFlow.AutoCompleteOrigin = System.Windows.Forms.AutoCompleteSource.None;
        this.comboBoxEditFlow.BackColor = System.Drawing.Color.Transparent;
        this.comboBoxEditFlow.BoundDataSource = null;
        this.comboBoxEditFlow.DropDownMode = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.comboBoxEditFlow.DropDownWidth = 146;
        this.comboBoxEditFlow.AppearanceStyle = System.Windows.Forms.FlatStyle.Standard;
        this.comboBoxEditFlow.FormatProvider = null;
        this.comboBoxEditFlow.IsFormattingEnabled = true;
        this.comboBoxEditFlow.ItemHeight = 13;
        this.comboBoxEditFlow.Location = new System.Drawing.Point(95, 11);
        this.comboBoxEditFlow.Margin = new System.Windows.Forms.Padding(3, 2, 20, 2);
        this.comboBoxEditFlow.Name = "comboBoxEditFlow";
        this.comboBoxEditFlow.Padding = new System.Windows.Forms.Padding(2);
        this.comboBoxEditFlow.Size = new System.Drawing.Size(150, 25);
        this.comboBoxEditFlow.TabIndex = 0;
        this.comboBoxEditFlow.ValidatingInput += new System.ComponentModel.CancelEventHandler(this.ComboBoxEdit_Validating);
        // 
        // comboBoxEditNominalSize
        // 
        this.comboBoxEditNominalSize.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.comboBoxEditNominalSize.AutoCompleteBehavior = System.Windows.Forms.AutoCompleteMode.None;
        this.comboBoxEditNominalSize.AutoCompleteOrigin = System.Windows.Forms.AutoCompleteSource.None;
        this.comboBoxEditNominalSize.BackColor = System.Drawing.Color.Transparent;
        this.comboBoxEditNominalSize.BoundDataSource = null;
        this.comboBoxEditNominalSize.DropDownMode = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.comboBoxEditNominalSize.DropDownWidth = 146;
        this.comboBoxEditNominalSize.AppearanceStyle = System.Windows.Forms.FlatStyle.Standard;
        this.comboBoxEditNominalSize.FormatProvider = null;
        this.comboBoxEditNominalSize.IsFormattingEnabled = true;
        this.comboBoxEditNominalSize.ItemHeight = 13;
        this.comboBoxEditNominalSize.Location = new System.Drawing.Point(95, 42);
        this.comboBoxEditNominalSize.Margin = new System.Windows.Forms.Padding(3, 2, 20, 2);
        this.comboBoxEditNominalSize.Name = "comboBoxEditNominalSize";
        this.comboBoxEditNominalSize.Padding = new System.Windows.Forms.Padding(2);
        this.comboBoxEditNominalSize.Size = new System.Drawing.Size(150, 25);
        this.comboBoxEditNominalSize.TabIndex = 1;
        this.comboBoxEditNominalSize.ValidatingInput += new System.ComponentModel.CancelEventHandler(this.ComboBoxEdit_Validating);
        // 
        // labelFlow
        // 
        this.labelFlow.AutoSize = true;
        this.labelFlow.Location = new System.Drawing.Point(60, 18);
        this.labelFlow.Name = "labelFlow";
        this.labelFlow.Size = new System.Drawing.Size(29, 13);
        this.labelFlow.TabIndex = 2;
        this.labelFlow.Text = "Flow";
        // 
        // labelNominalSize
        // 
        this.labelNominalSize.AutoSize = true;
        this.labelNominalSize.Location = new System.Drawing.Point(62, 49);
        this.labelNominalSize.Name = "labelNominalSize";
        this.labelNominalSize.Size = new System.Drawing.Size(27, 13);
        this.labelNominalSize.TabIndex = 3;
        this.labelNominalSize.Text = "Nom. Size";
        // 
        // lengthUserControlAttachmentDistance
        // 
        this.lengthUserControlAttachmentDistance.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.lengthUserControlAttachmentDistance.BackColor = System.Drawing.Color.Transparent;
        this.lengthUserControlAttachmentDistance.Location = new System.Drawing.Point(95, 71);
        this.lengthUserControlAttachmentDistance.Margin = new System.Windows.Forms.Padding(3, 2, 20, 2);
        this.lengthUserControlAttachmentDistance.MinimumSize = new System.Drawing.Size(0, 25);
        this.lengthUserControlAttachmentDistance.Name = "lengthUserControlAttachmentDistance";
        this.lengthUserControlAttachmentDistance.Padding = new System.Windows.Forms.Padding(2);
        this.lengthUserControlAttachmentDistance.Size = new System.Drawing.Size(150, 25);
        this.lengthUserControlAttachmentDistance.TabIndex = 4;
        this.lengthUserControlAttachmentDistance.TextBoxSize = new System.Drawing.Size(54, 21);
        this.lengthUserControlAttachmentDistance.ValidatingInput += new System.ComponentModel.CancelEventHandler(this.LengthUserControlAttachmentDistance_Validating);
        // 
        // labelAttachmentDistance
        // 
        this.labelAttachmentDistance.AutoSize = true;
        this.labelAttachmentDistance.Location = new System.Drawing.Point(35, 78);
        this.labelAttachmentDistance.Name = "labelAttachmentDistance";
        this.labelAttachmentDistance.Size = new System.Drawing.Size(54, 13);
        this.labelAttachmentDistance.TabIndex = 5;
        this.labelAttachmentDistance.Text = "Attachment OD";
        // 
        // comboBoxEditConnectionCode
        // 
        this.comboBoxEditConnectionCode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.comboBoxEditConnectionCode.AutoCompleteBehavior = System.Windows.Forms.AutoCompleteMode.None;
        this.comboBoxEditConnectionCode.AutoCompleteOrigin = System.Windows.Forms.AutoCompleteSource.None;
        this.comboBoxEditConnectionCode.BackColor = System.Drawing.Color.Transparent;
        this.comboBoxEditConnectionCode.BoundDataSource = null;
        this.comboBoxEditConnectionCode.DropDownMode = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.comboBoxEditConnectionCode.DropDownWidth = 146;
        this.comboBoxEditConnectionCode.AppearanceStyle = System.Windows.Forms.FlatStyle.Standard;
        this.comboBoxEditConnectionCode.FormatProvider = null;
        this.comboBoxEditConnectionCode.IsFormattingEnabled = true;
        this.comboBoxEditConnectionCode.ItemHeight = 13;
        this.comboBoxEditConnectionCode.Location = new System.Drawing.Point(95, 100);
        this.comboBoxEditConnectionCode.Margin = new System.Windows.Forms.Padding(3, 2, 20, 2);
        this.comboBoxEditConnectionCode.Name = "comboBoxEditConnectionCode";
        this.comboBoxEditConnectionCode.Padding = new System.Windows.Forms.Padding(2);
        this.comboBoxEditConnectionCode.Size = new System.Drawing.Size(150, 25);
        this.comboBoxEditConnectionCode.TabIndex = 6;
        this.comboBoxEditConnectionCode.ValidatingInput += new System.ComponentModel.CancelEventHandler(this.ComboBoxEdit_Validating);
        // 
        // labelConnectionCode
        // 
        this.labelConnectionCode.AutoSize = true;
        this.labelConnectionCode.Location = new System.Drawing.Point(28, 107);
        this.labelConnectionCode.Name = "labelConnectionCode";
        this.labelConnectionCode.Size = new System.Drawing.Size(61, 13);
        this.labelConnectionCode.TabIndex = 7;
        this.labelConnectionCode.Text = "Conn. Code";
        // 
        // comboBoxEditRatingCode
        // 
        this.comboBoxEditRatingCode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.comboBoxEditRatingCode.AutoCompleteBehavior = System.Windows.Forms.AutoCompleteMode.None;
        this.comboBoxEditRatingCode.AutoCompleteOrigin = System.Windows.Forms.AutoCompleteSource.None;
        this.comboBoxEditRatingCode.BackColor = System.Drawing.Color.Transparent;
        this.comboBoxEditRatingCode.BoundDataSource = null;
        this.comboBoxEditRatingCode.DropDownMode = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.comboBoxEditRatingCode.DropDownWidth = 146;
        this.comboBoxEditRatingCode.AppearanceStyle = System.Windows.Forms.FlatStyle.Standard;
        this.comboBoxEditRatingCode.FormatProvider = null;
        this.comboBoxEditRatingCode.IsFormattingEnabled = true;
        this.comboBoxEditRatingCode.ItemHeight = 13;
        this.comboBoxEditRatingCode.Location = new System.Drawing.Point(95, 129);
        this.comboBoxEditRatingCode.Margin = new System.Windows.Forms.Padding(3, 2, 20, 2);
        this.comboBoxEditRatingCode.Name = "comboBoxEditRatingCode";
        this.comboBoxEditRatingCode.Padding = new System.Windows.Forms.Padding(2);
        this.comboBoxEditRatingCode.Size = new System.Drawing.Size(150, 25);
        this.comboBoxEditRatingCode.TabIndex = 8;
        this.comboBoxEditRatingCode.ValidatingInput += new System.ComponentModel.CancelEventHandler(this.ComboBoxEdit_Validating);
        // 
        // labelRatingCode
        // 
        this.labelRatingCode.AutoSize = true;
        this.labelRatingCode.Location = new System.Drawing.Point(51, 136);
        this.labelRatingCode.Name = "labelRatingCode";
        this.labelRatingCode.Size = new System.Drawing.Size(38, 13);
        this.labelRatingCode.TabIndex = 9;
        this.labelRatingCode.Text = "Cat. No.";
        // 
        // labelMetalMatlCode
        // 
        this.labelMetalMatlCode.AutoSize = true;
        this.labelMetalMatlCode.Location = new System.Drawing.Point(45, 165);
        this.labelMetalMatlCode.Name = "labelMetalMatlCode";
        this.labelMetalMatlCode.Size = new System.Drawing.Size(44, 13);
        this.labelMetalMatlCode.TabIndex = 11;
        this.labelMetalMatlCode.Text = "Material of Shell";
        // 
        // comboBoxEditMetalMatlCode
        // 
        this.comboBoxEditMetalMatlCode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.comboBoxEditMetalMatlCode.AutoCompleteBehavior = System.Windows.Forms.AutoCompleteMode.None;
        this.comboBoxEditMetalMatlCode.AutoCompleteOrigin = System.Windows.Forms.AutoCompleteSource.None;
        this.comboBoxEditMetalMatlCode.BackColor = System.Drawing.Color.Transparent;
        this.comboBoxEditMetalMatlCode.BoundDataSource = null;
        this.comboBoxEditMetalMatlCode.DropDownMode = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.comboBoxEditMetalMatlCode.DropDownWidth = 146;
        this.comboBoxEditMetalMatlCode.AppearanceStyle = System.Windows.Forms.FlatStyle.Standard;
        this.comboBoxEditMetalMatlCode.FormatProvider = null;
        this.comboBoxEditMetalMatlCode.IsFormattingEnabled = true;
        this.comboBoxEditMetalMatlCode.ItemHeight = 13;
        this.comboBoxEditMetalMatlCode.Location = new System.Drawing.Point(95, 158);
        this.comboBoxEditMetalMatlCode.Margin = new System.Windows.Forms.Padding(3, 2, 20, 2);
        this.comboBoxEditMetalMatlCode.Name = "comboBoxEditMetalMatlCode";
        this.comboBoxEditMetalMatlCode.Padding = new System.Windows.Forms.Padding(2);
        this.comboBoxEditMetalMatlCode.Size = new System.Drawing.Size(150, 25);
        this.comboBoxEditMetalMatlCode.TabIndex = 10;
        // 
        // checkEditInsertShell
        // 
        this.checkEditInsertShell.AutoSize = true;
        this.checkEditInsertShell.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
        this.checkEditInsertShell.Location = new System.Drawing.Point(39, 188);
        this.checkEditInsertShell.Name = "checkEditInsertShell";
        this.checkEditInsertShell.Size = new System.Drawing.Size(72, 17);
        this.checkEditInsertShell.TabIndex = 18;
        this.checkEditInsertShell.Text = "Insert";
        this.checkEditInsertShell.UseVisualStyleBackColor = true;
        // 
        // NozzleInputForm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(274, 250);
        this.Controls.Add(this.checkEditInsertShell);
        this.Controls.Add(this.labelMetalMatlCode);
        this.Controls.Add(this.comboBoxEditMetalMatlCode);
        this.Controls.Add(this.labelRatingCode);
        this.Controls.Add(this.comboBoxEditRatingCode);
        this.Controls.Add(this.labelConnectionCode);
        this.Controls.Add(this.comboBoxEditConnectionCode);
        this.Controls.Add(this.labelAttachmentDistance);
        this.Controls.Add(this.lengthUserControlAttachmentDistance);
        this.Controls.Add(this.labelNominalSize);
        this.Controls.Add(this.labelFlow);
        this.Controls.Add(this.comboBoxEditNominalSize);
        this.Controls.Add(this.comboBoxEditFlow);
        this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
        this.Name = "Nozzle3_Page_3_3a_I_Nozzle_Input";
        this.ShowApply = false;
        this.Text = "Nozzle 3.3a - I Nozzle Input";
        this.Load += new System.EventHandler(this.NozzleInputForm_Load);
        this.Controls.SetChildIndex(this.buttonPanel, 0);
        this.Controls.SetChildIndex(this.comboBoxEditFlow, 0);
        this.Controls.SetChildIndex(this.comboBoxEditNominalSize, 0);
        this.Controls.SetChildIndex(this.labelFlow, 0);
        this.Controls.SetChildIndex(this.labelNominalSize, 0);
        this.Controls.SetChildIndex(this.lengthUserControlAttachmentDistance, 0);
        this.Controls.SetChildIndex(this.labelAttachmentDistance, 0);
        this.Controls.SetChildIndex(this.comboBoxEditConnectionCode, 0);
        this.Controls.SetChildIndex(this.labelConnectionCode, 0);
        this.Controls.SetChildIndex(this.comboBoxEditRatingCode, 0);
        this.Controls.SetChildIndex(this.labelRatingCode, 0);
        this.Controls.SetChildIndex(this.comboBoxEditMetalMatlCode, 0);
        this.Controls.SetChildIndex(this.labelMetalMatlCode, 0);
        this.Controls.SetChildIndex(this.checkEditInsertShell, 0);
        this.buttonPanel.ResumeLayout(false);
        this.ResumeLayout(false);
        this.PerformLayout();

    }

    #endregion

    private ComboBoxHost comboBoxEditFlow;
    private ComboBoxHost comboBoxEditNominalSize;
    private System.Windows.Forms.Label labelFlow;
    private System.Windows.Forms.Label labelNominalSize;
    private CustomCommon.Conversion.LengthUserControl lengthUserControlAttachmentDistance;
    private System.Windows.Forms.Label labelAttachmentDistance;
    private ComboBoxHost comboBoxEditConnectionCode;
    private System.Windows.Forms.Label labelConnectionCode;
    private ComboBoxHost comboBoxEditRatingCode;
    private System.Windows.Forms.Label labelRatingCode;
    private System.Windows.Forms.Label labelMetalMatlCode;
    private ComboBoxHost comboBoxEditMetalMatlCode;
    private System.Windows.Forms.CheckBox checkEditInsertShell;
}
