partial class FolderPathOptionsPanel
{
    #region Designer Code
    private System.ComponentModel.IContainer components = null;
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
    #region Windows Form Designer generated code
    private void InitializeComponent()
    {
        this.groupBox1 = new System.Windows.Forms.GroupBox();
        this.label8 = new System.Windows.Forms.Label();
        this.AttachmentsButton = new System.Windows.Forms.Button();
        this.lbl_TempFolderLocation = new System.Windows.Forms.Label();
        this.fld_TempFolder = new System.Windows.Forms.TextBox();
        this.label5 = new System.Windows.Forms.Label();
        this.label4 = new System.Windows.Forms.Label();
        this.lblFileName = new System.Windows.Forms.Label();
        this.label2 = new System.Windows.Forms.Label();
        this.txt_Template = new CustomTextBox();
        this.lbl_Template = new System.Windows.Forms.Label();
        this.fld_Browse = new System.Windows.Forms.FolderBrowserDialog();
        this.groupBox1.SuspendLayout();
        this.SuspendLayout();
        // 
        // groupBox1
        // 
        this.groupBox1.Controls.Add(this.label8);
        this.groupBox1.Controls.Add(this.AttachmentsButton);
        this.groupBox1.Controls.Add(this.lbl_TempFolderLocation);
        this.groupBox1.Controls.Add(this.fld_TempFolder);
        this.groupBox1.Controls.Add(this.label5);
        this.groupBox1.Controls.Add(this.label4);
        this.groupBox1.Controls.Add(this.lblFileName);
        this.groupBox1.Controls.Add(this.label2);
        this.groupBox1.Controls.Add(this.txt_Template);
        this.groupBox1.Controls.Add(this.lbl_Template);
        this.groupBox1.Location = new System.Drawing.Point(3, 3);
        this.groupBox1.Name = "groupBox1";
        this.groupBox1.Size = new System.Drawing.Size(433, 316);
        this.groupBox1.TabIndex = 0;
        this.groupBox1.TabStop = false;
        this.groupBox1.Text = "Project Output Folder";
        // 
        // label8
        // 
        this.label8.AutoSize = true;
        this.label8.Location = new System.Drawing.Point(43, 164);
        this.label8.Name = "label8";
        this.label8.Size = new System.Drawing.Size(370, 13);
        this.label8.TabIndex = 13;
        this.label8.Text = "MUST be changed to a Different Location or to a network location that can be seen" +
    " by all users";
        // 
        // AttachmentsButton
        // 
        this.AttachmentsButton.Location = new System.Drawing.Point(186, 235);
        this.AttachmentsButton.Name = "AttachmentsButton";
        this.AttachmentsButton.Size = new System.Drawing.Size(27, 23);
        this.AttachmentsButton.TabIndex = 12;
        this.AttachmentsButton.UseVisualStyleBackColor = true;
        this.AttachmentsButton.Click += new System.EventHandler(this.btn_BrowseTempFolder_Click);
        // 
        // lbl_TempFolderLocation
        // 
        this.lbl_TempFolderLocation.AutoSize = true;
        this.lbl_TempFolderLocation.Location = new System.Drawing.Point(17, 221);
        this.lbl_TempFolderLocation.Name = "lbl_TempFolderLocation";
        this.lbl_TempFolderLocation.Size = new System.Drawing.Size(210, 13);
        this.lbl_TempFolderLocation.TabIndex = 11;
        this.lbl_TempFolderLocation.Text = "Location of &HxSizing Temp Folder";
        // 
        // fld_TempFolder
        // 
        this.fld_TempFolder.BackColor = System.Drawing.SystemColors.ButtonHighlight;
        this.fld_TempFolder.Location = new System.Drawing.Point(20, 237);
        this.fld_TempFolder.Name = "fld_TempFolder";
        this.fld_TempFolder.ReadOnly = true;
        this.fld_TempFolder.Size = new System.Drawing.Size(160, 20);
        this.fld_TempFolder.TabIndex = 10;
        // 
        // label5
        // 
        this.label5.AutoSize = true;
        this.label5.Location = new System.Drawing.Point(17, 142);
        this.label5.Name = "label5";
        this.label5.Size = new System.Drawing.Size(138, 13);
        this.label5.TabIndex = 9;
        this.label5.Text = "HxSizingShield.icm File Safe";
        // 
        // label4
        // 
        this.label4.AutoSize = true;
        this.label4.Location = new System.Drawing.Point(17, 112);
        this.label4.Name = "label4";
        this.label4.Size = new System.Drawing.Size(96, 13);
        this.label4.TabIndex = 8;
        this.label4.Text = "Attachments Are In";
        // 
        // lblFileName
        // 
        this.lblFileName.AutoSize = true;
        this.lblFileName.Location = new System.Drawing.Point(17, 77);
        this.lblFileName.Name = "lblFileName";
        this.lblFileName.Size = new System.Drawing.Size(42, 13);
        this.lblFileName.TabIndex = 7;
        this.lblFileName.Text = StringTable.GetString(44853);
        // 
        // label2
        // 
        this.label2.AutoSize = true;
        this.label2.Location = new System.Drawing.Point(232, 47);
        this.label2.Name = "label2";
        this.label2.Size = new System.Drawing.Size(184, 13);
        this.label2.TabIndex = 5;
        this.label2.Text = "For Example Entering: [hh mm ss]";
        // 
        // txt_Template
        // 
        this.txt_Template.BackColor = System.Drawing.Color.Transparent;
        this.txt_Template.Location = new System.Drawing.Point(20, 44);
        this.txt_Template.Margin = new System.Windows.Forms.Padding(3, 0, 20, 0);
        this.txt_Template.MaximumSize = new System.Drawing.Size(500, 24);
        this.txt_Template.MaxCharacters = 32767;
        this.txt_Template.MinimumSize = new System.Drawing.Size(0, 24);
        this.txt_Template.Name = "txt_Template";
        this.txt_Template.Padding = new System.Windows.Forms.Padding(2);
        this.txt_Template.ScrollDirection = System.Windows.Forms.ScrollBars.None;
        this.txt_Template.SelectedCharCount = 0;
        this.txt_Template.SelectedCharStart = 0;
        this.txt_Template.Size = new System.Drawing.Size(189, 24);
        this.txt_Template.TabIndex = 4;
        this.txt_Template.TextAlignment = System.Windows.Forms.HorizontalAlignment.Left;
        this.txt_Template.TextModified += new System.EventHandler(this.txt_Template_Leave);
        // 
        // lbl_Template
        // 
        this.lbl_Template.AutoSize = true;
        this.lbl_Template.Location = new System.Drawing.Point(17, 28);
        this.lbl_Template.Name = "lbl_Template";
        this.lbl_Template.Size = new System.Drawing.Size(231, 13);
        this.lbl_Template.TabIndex = 3;
        this.lbl_Template.Text = "Create Filenames That Look like This(Starts with \'Projects\')";
        // 
        // MainPanel
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.CategoryPath = "HxSizing Settings";
        this.Controls.Add(this.groupBox1);
        this.DisplayName = "Project Output Folder";
        this.Location = new System.Drawing.Point(0, 0);
        this.Name = "MainPanel";
        this.Size = new System.Drawing.Size(452, 322);
        this.groupBox1.ResumeLayout(false);
        this.groupBox1.PerformLayout();
        this.ResumeLayout(false);
    }
    #endregion

    private System.Windows.Forms.GroupBox groupBox1;
    private System.Windows.Forms.Label label8;
    private System.Windows.Forms.Button AttachmentsButton;
    private System.Windows.Forms.Label lbl_TempFolderLocation;
    private System.Windows.Forms.TextBox fld_TempFolder;
    private System.Windows.Forms.Label label5;
    private System.Windows.Forms.Label label4;
    private System.Windows.Forms.Label lblFileName;
    private System.Windows.Forms.Label label2;
    private CustomTextBox txt_Template;
    private System.Windows.Forms.Label lbl_Template;
    #endregion

    private System.Windows.Forms.FolderBrowserDialog fld_Browse;
}
