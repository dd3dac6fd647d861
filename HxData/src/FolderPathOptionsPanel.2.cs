/*
 * Edits the auto-export file name and directory settings. OnLoad copies both from AppSettings2
 * into the controls. Each file name edit builds a preview with any date token expanded and flags
 * invalid names. OptionsSaving writes both values back, and the browse button fills the read-only
 * directory box.
 */
using System;
using System.IO;
using System.Windows.Forms;
using CustomForms.Options;

/// <summary>
/// All report export features/settings
/// </summary>
public partial class FolderPathOptionsPanel : OptionsPanel
{
    char[] invalidFileNameChars = Path.GetInvalidFileNameChars();
    public FolderPathOptionsPanel()
    {
        InitializeComponent();
    }
    
    /// <summary>
    /// Load settings
    /// </summary>
    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        (OptionsForm as AppOptionsForm).ApplyChanges(fileNameBox);
        fileNameBox.Text = AppSettings2.AutoExportFileName;
        directoryTextBox.Text = AppSettings2.AutoExportDirectory;
        browseButton.Image = IxdeTec.Properties.Resources.BitmapResource33;
    }
    void fileNameBox_InputTextChanged(object sender, EventArgs e)
    {
        // Stays 0 when no date token is found, so the later Substring(dtf + 3) check then scans
        // from index 3; a name shorter than three characters makes Substring throw, and the catch
        // flags it.
        var dtf = 0;
        try
        {
            var dir0 = fileNameBox.Text.Replace(StringTable.GetText2(35053), StringTable.GetText2(44147));
            if (dir0.Contains(StringTable.GetText2(35058)) && !dir0.Contains(StringTable.GetText2(35076)))
            {
                // The token runs from the first start marker through the first end marker after
                // it. Its second separator-split piece, minus the end marker, is the date format;
                // a missing piece or bad format throws into the catch.
                dtf = dir0.IndexOf(StringTable.GetText2(35058));
                var idx = dir0.IndexOf(StringTable.GetText2(35074), dtf);
                if (idx > dtf)
                {
                    var token = dir0.Substring(dtf, idx - dtf + 1);
                    var dfrmt = token.Split(new string[] { StringTable.GetText2(35093) }, StringSplitOptions.RemoveEmptyEntries)[1].Replace(StringTable.GetText2(35074), string.Empty);
                    dir0 = dir0.Replace(token, DateTime.Now.ToString(dfrmt));
                }
            }
            previewLabel.Text = string.Format(StringTable.GetText2(44151), dir0);
            var fileInfo = new FileInfo(dir0);
            // FileInfo.Name differs from the input when it holds directory parts, so only a bare
            // file name passes.
            if (fileInfo.Name != dir0) { fileNameBox.ShowError(StringTable.GetText2(44170)); }
            else if (fileNameBox.Text.Substring(dtf + 3).Contains(StringTable.GetText2(44185))) { fileNameBox.ShowError(StringTable.GetText2(44170)); }
            else fileNameBox.HideError(StringTable.GetText2(44170));
        }
        catch { fileNameBox.ShowError(StringTable.GetText2(44170)); }
    }

    /// <summary>
    /// Save options
    /// </summary>
    protected override void OptionsSaving(object sender, EventArgs e)
    {
        // Without the load guard, saving would write controls that never received the stored
        // values.
        if (PanelLoaded)
        {
            AppSettings2.AutoExportFileName = fileNameBox.Text;
            AppSettings2.AutoExportDirectory = directoryTextBox.Text;
        }
    }
    
    void browseButton_Click(object sender, EventArgs e)
    {
        folderBrowserDialog.RootFolder = Environment.SpecialFolder.MyComputer;
        folderBrowserDialog.ShowNewFolderButton = true;
        if (folderBrowserDialog.ShowDialog(this) == DialogResult.OK)
            directoryTextBox.Text = folderBrowserDialog.SelectedPath;
    }
}
