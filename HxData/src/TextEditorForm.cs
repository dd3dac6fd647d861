/*
 * A window that collects text in a rich text box and lets the user print it or save it as plain
 * text. Callers add entries through AppendText. Printing first writes the box to
 * SizingTempFile.txt in the temp folder as Unicode text, then reads it back through a reader held
 * in a field, and PrintPage draws lines from that reader one page at a time. The same temp file is
 * written again when the form closes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Text;
using System.Windows.Forms;
using System.IO;


public class TextEditorForm : System.Windows.Forms.Form
{
    private Panel panel1;
    private RichTextBox richTextBox1;
    private Button btnPrint;
    private System.ComponentModel.Container components = null;
    /// <summary>
    /// Opened in btnPrint_Click and read by PrintPage; it is only usable while pd.Print() runs.
    /// </summary>
    private StreamReader streamToPrint;

    private Button btnSave;
    private Font printFont;

    public TextEditorForm()
    {
        this.Text = "Format";
        InitializeComponent();
    }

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
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TextEditorForm));
        this.panel1 = new System.Windows.Forms.Panel();
        this.richTextBox1 = new System.Windows.Forms.RichTextBox();
        this.btnPrint = new System.Windows.Forms.Button();
        this.btnSave = new System.Windows.Forms.Button();
        this.panel1.SuspendLayout();
        this.SuspendLayout();
        // 
        // panel1
        // 
        resources.ApplyResources(this.panel1, "panel1");
        this.panel1.Controls.Add(this.btnSave);
        this.panel1.Name = "panel1";
        this.panel1.Controls.Add(btnPrint);
        // 
        // richTextBox1
        // 
        resources.ApplyResources(this.richTextBox1, "richTextBox1");
        this.richTextBox1.Name = "richTextBox1";
        // 
        // btnPrint
        // 
        resources.ApplyResources(this.btnPrint, "btnPrint");
        this.btnPrint.Name = "btnPrint";
        this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
        // 
        // btnSave
        // 
        this.btnSave.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
        resources.ApplyResources(this.btnSave, "btnSave");
        this.btnSave.Name = "btnSave";
        this.btnSave.UseVisualStyleBackColor = true;
        this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
        // 
        // frmDisplayText
        // 
        resources.ApplyResources(this, "$this");
        this.Name = "frmDisplayText";
        this.Closed += new System.EventHandler(this.ClearTextBoxFile);
        this.Controls.Add(this.richTextBox1);
        this.Controls.Add(this.panel1);
        this.panel1.ResumeLayout(false);
        this.ResumeLayout(false);

    }

    /// <summary>
    /// A CRLF goes only between entries, so appending "A" and then "B" gives "A\r\nB" with no
    /// leading break.
    /// </summary>
    public void AppendText(string sInput)
    {
        string s = "";


        s = richTextBox1.Text;
        if (s != "")

            s += "\r\n" + sInput;
        else
            s += sInput;

        richTextBox1.Text = s;
    }

    /// <summary>
    /// Runs on Closed and writes the box's contents to the temp file, using PlainText under the
    /// ja-JP UI culture and UnicodePlainText otherwise; the box itself is not emptied.
    /// </summary>
    private void ClearTextBoxFile(object sender, EventArgs e)
    {
        if (System.Threading.Thread.CurrentThread.CurrentUICulture.ToString() == "ja-JP")
            richTextBox1.SaveFile(Path.Combine(Path.GetTempPath(), "SizingTempFile.txt"),
                        RichTextBoxStreamType.PlainText);
        else
            richTextBox1.SaveFile(Path.Combine(Path.GetTempPath(),
                        "SizingTempFile.txt"), RichTextBoxStreamType.UnicodePlainText);

    }


    private void PrintPage(object sender, PrintPageEventArgs e)
    {
        float x = 0;
        float y = 0;
        int count = 0;
        float linesPerPage = 0;
        System.Drawing.Rectangle rectArea;

        string line = null;

        rectArea = e.MarginBounds;

        // The number of lines that fit inside the margins. For example, a 900-unit margin height
        // with a 15-unit line height gives 60 lines.
        linesPerPage = rectArea.Height / printFont.GetHeight(e.Graphics);

        x = rectArea.Left;
        y = rectArea.Top;
        while (count < linesPerPage && ((line = streamToPrint.ReadLine()) != null))
        {
            y = rectArea.Top + count * printFont.GetHeight(e.Graphics);
            e.Graphics.DrawString(line, printFont, System.Drawing.Brushes.Black, x, y, new System.Drawing.StringFormat());
            count += 1;
        }
        // When the page filled first, ReadLine is skipped and line still holds the last drawn
        // line, so another page is requested and reading resumes where it stopped.
        if ((line != null))
        {
            e.HasMorePages = true;
        }
        else {
            e.HasMorePages = false;
        }
    }

    private void btnPrint_Click(object sender, EventArgs e)
    {
        try
        {

            // Make a copy of the file with the selected encoding.
            richTextBox1.SaveFile(Path.Combine(Path.GetTempPath(),
                        "SizingTempFile.txt"), RichTextBoxStreamType.UnicodePlainText);

            // Encoding.Unicode matches the UnicodePlainText format written just above.
            streamToPrint = new StreamReader(Path.Combine(Path.GetTempPath(),
                        "SizingTempFile.txt"), Encoding.Unicode);

            try
            {
                System.Drawing.Font myFont = richTextBox1.Font;
                printFont = myFont;

                PrintDocument pd = new PrintDocument();
                pd.DefaultPageSettings.Margins.Top = 100;
                pd.DefaultPageSettings.Margins.Left = 50;

                pd.DocumentName = "HxSizingTempFile.txt";

                pd.PrintPage += new PrintPageEventHandler(this.PrintPage);

                // Print raises PrintPage for each page before it returns, so the reader is closed
                // in finally only after every page is drawn.
                pd.Print();
            }
            finally
            {
                streamToPrint.Close();
                if (System.Threading.Thread.CurrentThread.CurrentUICulture.ToString() == "ja-JP")
                    richTextBox1.SaveFile(Path.Combine(Path.GetTempPath(), "SizingTempFile.txt"), RichTextBoxStreamType.PlainText);
            }


        }
        catch (Exception ex)
        {
            // Failures while saving, opening or printing are reported here instead of propagating.
            MessageBox.Show(ex.Message);
        }

    }

    private void btnSave_Click(object sender, EventArgs e)
    {
        SaveFileDialog saveFileDialog = new SaveFileDialog();

        saveFileDialog.Filter = "txt files (*.txt)|*.txt| *.* | All Files";
        saveFileDialog.FilterIndex = 1;
        saveFileDialog.RestoreDirectory = true;

        if (saveFileDialog.ShowDialog() == DialogResult.OK)
        {
            // The file is always written as plain text whatever extension was chosen, so the
            // mismatch message appears only after the file exists.
            richTextBox1.SaveFile(saveFileDialog.FileName, RichTextBoxStreamType.PlainText);

            string ext = Path.GetExtension(saveFileDialog.FileName);
            if (!string.Equals(ext, ".txt", StringComparison.OrdinalIgnoreCase) && !string.Equals(ext, ".rtf", StringComparison.OrdinalIgnoreCase))
                MessageBox.Show("File type must be .txt, or .rtf", "File type Mismatch", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
