partial class ScreenPlacementForm
{
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.CheckBox checkBoxDone;
    private System.Windows.Forms.Button buttonClose;
    private System.Windows.Forms.TextBox textBoxErrors;

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.checkBoxDone = new System.Windows.Forms.CheckBox();
        this.buttonClose = new System.Windows.Forms.Button();
        this.textBoxErrors = new System.Windows.Forms.TextBox();
        this.SuspendLayout();
        // 
        // checkBoxDone
        // 
        this.checkBoxDone.AutoSize = true;
        this.checkBoxDone.Location = new System.Drawing.Point(15, 233);
        this.checkBoxDone.Name = StringTable.GetText2(56990);
        this.checkBoxDone.Size = new System.Drawing.Size(41, 17);
        this.checkBoxDone.TabIndex = 1;
        this.checkBoxDone.Text = StringTable.GetText2(22722);
        this.checkBoxDone.UseVisualStyleBackColor = true;
        this.checkBoxDone.CheckedChanged += new System.EventHandler(this.checkBoxDone_CheckedChanged);
        // 
        // buttonClose
        // 
        this.buttonClose.Location = new System.Drawing.Point(170, 228);
        this.buttonClose.Name = StringTable.GetText2(5872);
        this.buttonClose.Size = new System.Drawing.Size(102, 24);
        this.buttonClose.TabIndex = 2;
        this.buttonClose.Text = StringTable.GetText2(22722);
        this.buttonClose.UseVisualStyleBackColor = true;
        this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
        // 
        // textBoxErrors
        // 
        this.textBoxErrors.Location = new System.Drawing.Point(12, 12);
        this.textBoxErrors.Multiline = true;
        this.textBoxErrors.Name = StringTable.GetText2(57001);
        this.textBoxErrors.ReadOnly = true;
        this.textBoxErrors.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
        this.textBoxErrors.Size = new System.Drawing.Size(260, 210);
        this.textBoxErrors.TabIndex = 3;
        this.textBoxErrors.TabStop = false;
        // 
        // ScreenPlacementForm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(284, 262);
        this.Controls.Add(this.textBoxErrors);
        this.Controls.Add(this.buttonClose);
        this.Controls.Add(this.checkBoxDone);
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = StringTable.GetText2(57016);
        this.Text = StringTable.GetText2(24524);
        this.Load += new System.EventHandler(this.ClipboardForm_Load);
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
