/*
 * Lets the user edit the template used to build project file names and choose a temporary folder,
 * with a live preview of the template and a valid or error mark. OnLoad fills both fields from
 * AppSettings. Each change to the template reruns the preview and the check. The browse button
 * fills the read-only folder box, and OptionsSaving writes both values back.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using CustomForms.Options;

public partial class FolderPathOptionsPanel : OptionsPanel
{
    char[] Invalid = Path.GetInvalidFileNameChars();

    #region Constructor and Dispose
    public FolderPathOptionsPanel()
    {
        InitializeComponent();
    }
    /// <summary>
    /// Enables the OK button for txt_Template through the owning HxSettingsForm, then puts the
    /// stored values into the fields.
    /// </summary>
    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);

        (OptionsForm as HxSettingsForm).EnableOkForPanel(txt_Template);
        txt_Template.Text = AppSettings.FilenameTemplate;
        fld_TempFolder.Text = AppSettings.TempFolder;
        AttachmentsButton.Image = IxdeTec.Properties.Resources.ImageResource35;
    }
    /// <summary>
    /// Runs on every TextModified of txt_Template, not only when the box loses focus. It builds a
    /// preview file name, shows it in lblFileName and marks the template as valid or in error.
    /// </summary>
    private void txt_Template_Leave(object sender, EventArgs e)
    {
        // Stays 0 when no date parameter is expanded, so the later check then reads from the
        // fourth character of the template.
        int parpos = 0;
        try
        {
            // The preview is built on a copy, and txt_Template.Text itself is never rewritten
            // here.
            string Filename = txt_Template.Text.Replace(StringTable.GetString(35426), "2008");
            if (Filename.Contains(StringTable.GetString(35431)))
            {
                if (!Filename.Contains(StringTable.GetString(35444)))
                {
                    // Only the first parameter start is expanded, and any later ones stay in the
                    // preview as typed.
                    parpos = Filename.IndexOf(StringTable.GetString(35431));
                    int parend = Filename.IndexOf(StringTable.GetString(35442), parpos);
                    if (parend > parpos)
                    {
                        // Takes the parameter together with its closing token. The second piece
                        // after splitting, with the closing token removed, becomes the DateTime
                        // format, so a parameter with no separator throws and lands in the catch.
                        string parmtext = Filename.Substring(parpos, (parend) - parpos + 1);
                        string dateformat = parmtext.Split(new string[1] { StringTable.GetString(35461) }, StringSplitOptions.RemoveEmptyEntries)[1].Replace(StringTable.GetString(35442), string.Empty);

                        Filename = Filename.Replace(parmtext, DateTime.Now.ToString(dateformat));
                    }
                }
            }
            lblFileName.Text = string.Format(StringTable.GetString(44562), Filename);

            FileInfo f = new FileInfo(string.Format(@"{0}", Filename));
            // A preview that holds a directory part gives a shorter Name, so it falls through to
            // the error state.
            if (f.Name == Filename)
            {
                if (!(txt_Template.Text.Substring(parpos + 3).Contains(StringTable.GetString(44596))))
                {
                    txt_Template.ResetEditButton(StringTable.GetString(44581));
                    return;
                }
            }
            txt_Template.SetErrorState(StringTable.GetString(44581));
        }
        catch
        {
            // Any exception, such as from a bad date format, a missing piece or a path FileInfo
            // rejects, leaves the template in the error state.
            txt_Template.SetErrorState(StringTable.GetString(44581));
        }
    }
    protected override void OptionsSaving(object sender, EventArgs e)
    {
        // Settings are written back only when PanelLoaded is true, and otherwise the stored values
        // are left as they are.
        if (PanelLoaded)
        {
            AppSettings.FilenameTemplate = txt_Template.Text;
            AppSettings.TempFolder = fld_TempFolder.Text;
        }
    }
    private void btn_BrowseTempFolder_Click(object sender, EventArgs e)
    {
        // fld_TempFolder is read-only, so this dialog is the only way its value changes, and
        // cancelling leaves it unchanged.
        fld_Browse.RootFolder = Environment.SpecialFolder.MyComputer;
        fld_Browse.ShowNewFolderButton = true;
        if (fld_Browse.ShowDialog(this) == DialogResult.OK)
        {
            fld_TempFolder.Text = fld_Browse.SelectedPath;
        }
    }
    #endregion
}
