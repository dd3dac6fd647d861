partial class FolderPathOptionsPanel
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
        if (disposing && components != null)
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
        this.groupBox = new System.Windows.Forms.GroupBox();
        this.noteLabel = new System.Windows.Forms.Label();
        this.browseButton = new System.Windows.Forms.Button();
        this.directoryLabel = new System.Windows.Forms.Label();
        this.directoryTextBox = new System.Windows.Forms.TextBox();
        this.dateHintLabel = new System.Windows.Forms.Label();
        this.formatLabel = new System.Windows.Forms.Label();
        this.previewLabel = new System.Windows.Forms.Label();
        this.fileNameHintLabel = new System.Windows.Forms.Label();
        this.fileNameBox = new CaptionLabel();
        this.fileNameLabel = new System.Windows.Forms.Label();
        this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
        this.groupBox.SuspendLayout();
        this.SuspendLayout();
        // 
        // groupBox
        // 
        this.groupBox.Controls.Add(this.noteLabel);
        this.groupBox.Controls.Add(this.browseButton);
        this.groupBox.Controls.Add(this.directoryLabel);
        this.groupBox.Controls.Add(this.directoryTextBox);
        this.groupBox.Controls.Add(this.dateHintLabel);
        this.groupBox.Controls.Add(this.formatLabel);
        this.groupBox.Controls.Add(this.previewLabel);
        this.groupBox.Controls.Add(this.fileNameHintLabel);
        this.groupBox.Controls.Add(this.fileNameBox);
        this.groupBox.Controls.Add(this.fileNameLabel);
        this.groupBox.Location = new System.Drawing.Point(3, 3);
        this.groupBox.Name = StringTable.GetText2(44189);
        this.groupBox.Size = new System.Drawing.Size(433, 316);
        this.groupBox.TabIndex = 0;
        this.groupBox.TabStop = false;
        this.groupBox.Text = StringTable.GetText2(44210);
        // 
        // noteLabel
        // 
        this.noteLabel.AutoSize = true;
        this.noteLabel.Location = new System.Drawing.Point(43, 164);
        this.noteLabel.Name = StringTable.GetText2(4841);
        this.noteLabel.Size = new System.Drawing.Size(370, 13);
        this.noteLabel.TabIndex = 13;
        this.noteLabel.Text = StringTable.GetText2(44224);
        // 
        // browseButton
        // 
        this.browseButton.Location = new System.Drawing.Point(186, 235);
        this.browseButton.Name = StringTable.GetText2(44297);
        this.browseButton.Size = new System.Drawing.Size(27, 23);
        this.browseButton.TabIndex = 12;
        this.browseButton.UseVisualStyleBackColor = true;
        this.browseButton.Click += new System.EventHandler(this.browseButton_Click);
        // 
        // directoryLabel
        // 
        this.directoryLabel.AutoSize = true;
        this.directoryLabel.Location = new System.Drawing.Point(17, 221);
        this.directoryLabel.Name = StringTable.GetText2(4868);
        this.directoryLabel.Size = new System.Drawing.Size(210, 13);
        this.directoryLabel.TabIndex = 11;
        this.directoryLabel.Text = StringTable.GetText2(44319);
        // 
        // directoryTextBox
        // 
        this.directoryTextBox.BackColor = System.Drawing.SystemColors.ButtonHighlight;
        this.directoryTextBox.Location = new System.Drawing.Point(20, 237);
        this.directoryTextBox.Name = StringTable.GetText2(44366);
        this.directoryTextBox.ReadOnly = true;
        this.directoryTextBox.Size = new System.Drawing.Size(160, 20);
        this.directoryTextBox.TabIndex = 10;
        // 
        // dateHintLabel
        // 
        this.dateHintLabel.AutoSize = true;
        this.dateHintLabel.Location = new System.Drawing.Point(17, 142);
        this.dateHintLabel.Name = StringTable.GetText2(4918);
        this.dateHintLabel.Size = new System.Drawing.Size(138, 13);
        this.dateHintLabel.TabIndex = 9;
        this.dateHintLabel.Text = StringTable.GetText2(44386);
        // 
        // formatLabel
        // 
        this.formatLabel.AutoSize = true;
        this.formatLabel.Location = new System.Drawing.Point(17, 112);
        this.formatLabel.Name = StringTable.GetText2(4888);
        this.formatLabel.Size = new System.Drawing.Size(96, 13);
        this.formatLabel.TabIndex = 8;
        this.formatLabel.Text = StringTable.GetText2(44412);
        // 
        // previewLabel
        // 
        this.previewLabel.AutoSize = true;
        this.previewLabel.Location = new System.Drawing.Point(17, 77);
        this.previewLabel.Name = StringTable.GetText2(44430);
        this.previewLabel.Size = new System.Drawing.Size(42, 13);
        this.previewLabel.TabIndex = 7;
        this.previewLabel.Text = StringTable.GetText2(44442);
        // 
        // fileNameHintLabel
        // 
        this.fileNameHintLabel.AutoSize = true;
        this.fileNameHintLabel.Location = new System.Drawing.Point(232, 47);
        this.fileNameHintLabel.Name = StringTable.GetText2(4811);
        this.fileNameHintLabel.Size = new System.Drawing.Size(184, 13);
        this.fileNameHintLabel.TabIndex = 5;
        this.fileNameHintLabel.Text = StringTable.GetText2(44449);
        // 
        // fileNameBox
        // 
        this.fileNameBox.BackColor = System.Drawing.Color.Transparent;
        this.fileNameBox.Location = new System.Drawing.Point(20, 44);
        this.fileNameBox.Margin = new System.Windows.Forms.Padding(3, 0, 20, 0);
        this.fileNameBox.MaximumSize = new System.Drawing.Size(500, 24);
        this.fileNameBox.InputMaxLength = 32767;
        this.fileNameBox.MinimumSize = new System.Drawing.Size(0, 24);
        this.fileNameBox.Name = StringTable.GetText2(44485);
        this.fileNameBox.Padding = new System.Windows.Forms.Padding(2);
        this.fileNameBox.InputScrollBars = System.Windows.Forms.ScrollBars.None;
        this.fileNameBox.InputWordWrap = 0;
        this.fileNameBox.InputValidState = 0;
        this.fileNameBox.Size = new System.Drawing.Size(189, 24);
        this.fileNameBox.TabIndex = 4;
        this.fileNameBox.InputTextAlign = System.Windows.Forms.HorizontalAlignment.Left;
        this.fileNameBox.InputTextChanged += new System.EventHandler(this.fileNameBox_InputTextChanged);
        // 
        // fileNameLabel
        // 
        this.fileNameLabel.AutoSize = true;
        this.fileNameLabel.Location = new System.Drawing.Point(17, 28);
        this.fileNameLabel.Name = StringTable.GetText2(4778);
        this.fileNameLabel.Size = new System.Drawing.Size(231, 13);
        this.fileNameLabel.TabIndex = 3;
        this.fileNameLabel.Text = StringTable.GetText2(44498);
        // 
        // FolderPathOptionsPanel
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.CategoryPath = StringTable.GetText2(44549);
        this.Controls.Add(this.groupBox);
        this.DisplayName = StringTable.GetText2(44210);
        this.Location = new System.Drawing.Point(0, 0);
        this.Name = StringTable.GetText2(44572);
        this.Size = new System.Drawing.Size(452, 322);
        this.groupBox.ResumeLayout(false);
        this.groupBox.PerformLayout();
        this.ResumeLayout(false);

    }

    #endregion

    private System.Windows.Forms.GroupBox groupBox;
    private System.Windows.Forms.Label fileNameLabel;
    private CaptionLabel fileNameBox;
    private System.Windows.Forms.Label previewLabel;
    private System.Windows.Forms.Label fileNameHintLabel;
    private System.Windows.Forms.Label dateHintLabel;
    private System.Windows.Forms.Label formatLabel;
    private System.Windows.Forms.Button browseButton;
    private System.Windows.Forms.Label directoryLabel;
    private System.Windows.Forms.TextBox directoryTextBox;
    private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
    private System.Windows.Forms.Label noteLabel;
}
