/*
 * Event handlers and helpers for the main MDI window. They cover a login loop with limited
 * retries, start-up and trial checks that can close the window, file open and save for the active
 * document, and a few dialogs and status helpers. HandleLogin, CheckStartupUser and
 * CheckLicenseOnLoad all end in LoginWithPrompt. CheckStartupUser and CheckLicenseOnLoad set
 * isStartupComplete before that call, and CheckTrialPeriod reads the same flag to decide whether a
 * full check runs. File handling chooses the serializer type and the save target from whether the
 * active MDI child is a ConversionForm. Around its dialogs it saves and restores the process
 * working directory.
 */
using Microsoft.VisualBasic;
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Measurements.UnitSystems;
using HxData.Model;
using IxdeTec;
using IxdeTec.OutputReport;
using HxRemoting.Input;
using HxRemoting.Input.v2;
using HxRemoting.Output;
using CustomForms;

public partial class MainForm2
{
    /// <summary>
    /// The loop runs while dialogResult is OK, and each pass ends in one of three ways. Success
    /// sets it to Abort, Retry re-prompts, and Cancel or too many failures end the loop. retryCount
    /// starts at 1 and offers a retry on failures 1, 2 and 3, moving it to 4. The fourth failed
    /// attempt then gets the final message and a forced Cancel.
    /// </summary>
    private void HandleLogin(object sender, EventArgs e)
    {
        // Login is refused silently while any MDI child window is open.
        if (base.MdiChildren.Length != 0)
        {
            return;
        }
        retryCount = 1;
        // The user name is saved here so a cancelled login can put it back at the end.
        string previousUser = CredentialStore.SharedInstance.UserName;
        DialogResult dialogResult = CredentialStore.PromptCredentials(this, CredentialHelpers.Tag, false);
        while (dialogResult == DialogResult.OK)
        {
            bool flag = false;
            string str = CredentialStore.SharedInstance.GetPassword();
            string str2 = CredentialStore.SharedInstance.UserName;
            // Credentials accepted by the local validator skip the service call entirely.
            if (CredentialValidator.IsValid(str2, str))
            {
                // ProcessDialogResult sets dialogResult to Abort, so continue re-tests the loop
                // condition and leaves the loop.
                this.ProcessDialogResult(ref dialogResult, false);
                continue;
            }
            try
            {
                // The service is only asked when IsOfflineMode is true; otherwise flag stays false
                // and the attempt counts as a failure.
                if (IsOfflineMode)
                {
                    IxdeTec.HxSizingProgramIOService.HxSizingProgramIOClient client = new IxdeTec.HxSizingProgramIOService.HxSizingProgramIOClient(WcfBindingFactory.CreateHttpBinding(AppSettings2.UseAltEndpoint), SecondaryEndpoint);
                    try
                    {
                        client.Open();
                        flag = client.ValidUser(CredentialStore.SharedInstance.UserName, CredentialStore.SharedInstance.GetPassword());
                        client.Close();
                    }
                    finally
                    {
                        if (client != null)
                        {
                            ((IDisposable) client).Dispose();
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // A failed service call is reported but leaves flag false, so it is treated like
                // bad credentials and consumes a retry.
                ErrorReporter.Report(exception, StringTable.GetText2(14501));
            }
            if (flag)
            {
                this.ProcessDialogResult(ref dialogResult, false);
                continue;
            }
            if (retryCount <= 3)
            {
                if (MessageBox.Show(StringTable.GetText2(14644), StringTable.GetText2(14687), MessageBoxButtons.RetryCancel) == DialogResult.Retry)
                {
                    dialogResult = CredentialStore.PromptCredentials(this, CredentialHelpers.Tag, false);
                }
                else
                {
                    dialogResult = DialogResult.Cancel;
                }
                retryCount++;
            }
            else
            {
                dialogResult = DialogResult.Cancel;
                MessageBox.Show(StringTable.GetText2(14697), StringTable.GetText2(14714), MessageBoxButtons.OK);
            }
        }
        // Only Cancel restores the previous user; the Abort set on success keeps the newly entered
        // name.
        if (dialogResult == DialogResult.Cancel)
        {
            CredentialStore.SharedInstance.UserName = previousUser;
        }
    }

    /// <summary>
    /// Runs LoginWithPrompt, ignores its return value, and sets result to Abort, which is what ends
    /// the loop in HandleLogin.
    /// </summary>
    private void ProcessDialogResult(ref DialogResult result, bool prompt)
    {
        this.LoginWithPrompt(prompt);
        result = DialogResult.Abort;
    }

    /// <summary>
    /// With no MDI children, it loads the saved user name into the credential store and marks
    /// start-up complete before logging in. It closes the main window if LoginWithPrompt returns
    /// false. With children open it only shows a message.
    /// </summary>
    private void CheckStartupUser(object sender, EventArgs e)
    {
        if (base.MdiChildren.Length == 0)
        {
            CredentialStore.SharedInstance.UserName = IxdeTec.Properties.Settings.Instance.User;
            isStartupComplete = true;
            if (!this.LoginWithPrompt(false))
            {
                this.Close();
            }
            return;
        }
        MessageBox.Show(StringTable.GetText2(14727), StringTable.GetText2(14767), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
    }

    /// <summary>
    /// Same flow as CheckStartupUser except that the stored user name is left as it is.
    /// </summary>
    private void CheckLicenseOnLoad(object sender, EventArgs e)
    {
        if (base.MdiChildren.Length == 0)
        {
            isStartupComplete = true;
            if (!this.LoginWithPrompt(false))
            {
                this.Close();
            }
            return;
        }
        MessageBox.Show(StringTable.GetText2(14727), StringTable.GetText2(14767), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
    }

    /// <summary>
    /// Shows the model count button when at least one repository model passes IsCountedModel. The
    /// filter delegate is created on first use and cached in modelFilter.
    /// </summary>
    private void UpdateModelButton()
    {
        CurrencyRepository repository = new CurrencyRepository();
        if (modelFilter == null)
        {
            modelFilter = new Func<HxData.Model.Model, bool>(IsCountedModel);
        }
        if (Enumerable.Count<HxData.Model.Model>(repository.Models, modelFilter) > 0)
        {
            this.modelCountButton.Visible = true;
        }
        else
        {
            this.modelCountButton.Visible = false;
        }
    }

    /// <summary>
    /// Returns the value of IsLocked unchanged.
    /// </summary>
    internal static bool IsOfflineMode
    {
        get
        {
            return IsLocked;
        }
    }

    /// <summary>
    /// Returns false when start-up must stop and true once the sync timestamp has been logged and
    /// access rules applied.
    /// </summary>
    private bool CheckTrialPeriod()
    {
        LicenseCheckState state = new LicenseCheckState();
        state.Owner = this;
        System.DateTime storedTime = DatabaseSync.GetStoredTimestamp();
        // A stored timestamp more than an hour ahead of the current UTC time fails the check. For
        // example, stored 12:00 and now 10:30 gives 1.5 hours, which is reported and returns
        // false.
        System.TimeSpan span = storedTime - System.DateTime.UtcNow;
        if (span.TotalHours > 1.0)
        {
            ErrorReporter.Report(string.Format(StringTable.GetText2(14781), storedTime.ToString(CredentialHelpers.DefaultCulture), System.DateTime.UtcNow.ToString(CredentialHelpers.DefaultCulture)), StringTable.GetText2(14818), CredentialStore.SharedInstance.UserName);
            MessageBox.Show(StringTable.GetText2(14837), StringTable.GetText2(4272), MessageBoxButtons.OK);
            return false;
        }
        Microsoft.VisualBasic.Devices.Keyboard keyboard = new Microsoft.VisualBasic.Devices.Keyboard();
        // Holding Shift sets isStartupComplete, which forces the full check below even if a sync
        // already happened today.
        if (keyboard.ShiftKeyDown)
        {
            isStartupComplete = true;
        }
        state.UserName = GetCurrentUser();
        System.DateTime time = DatabaseSync.GetLastSyncTime(state.UserName);
        // The full check runs when the last sync is before today's UTC midnight or the flag is
        // set.
        if ((time < System.DateTime.UtcNow.Date) || isStartupComplete)
        {
            // Send runs RunCheck synchronously on the UI context, so the sync time read next
            // already reflects that check.
            this.UIContext.Send(new SendOrPostCallback(state.RunCheck), null);
            System.DateTime time3 = DatabaseSync.GetLastSyncTime(state.UserName);
            // MinValue means no sync record, so the earlier time is kept.
            if (time3 != System.DateTime.MinValue)
            {
                time = time3;
            }
            System.DateTime date = System.DateTime.UtcNow.Date;
            // Days are counted from today's UTC midnight. A last sync three days ago at 15:00
            // gives 3 days minus 15 hours, or 2.375 days.
            System.TimeSpan span2 = date.Subtract(time);
            // This case returns success before the 7-day and 5-day limits are tested.
            if (CheckUserForRegion(AppSettings2.Region) && DatabaseSync.ErrorNotified)
            {
                MessageBox.Show(StringTable.GetText2(14886), StringTable.GetText2(15038), MessageBoxButtons.OK);
                DatabaseSync.LogUtcTimestamp(System.DateTime.UtcNow);
                AccessControl2.Apply();
                return true;
            }
            // Seven or more days closes the window and returns false without logging a new
            // timestamp.
            if (span2.TotalDays >= 7.0)
            {
                MessageBox.Show(StringTable.GetText2(15059), StringTable.GetText2(15038), MessageBoxButtons.OK);
                this.Close();
                return false;
            }
            // From 5 up to 7 days, a notice shows the days left as 7 minus the span; 5.5 days
            // shows 1.5.
            if (span2.TotalDays >= 5.0)
            {
                StringBuilder builder = new StringBuilder();
                builder.AppendFormat(StringTable.GetText2(15159), LicenseStatusText, 7.0 - span2.TotalDays);
                Rectangle bounds = base.Bounds;
                // The notice area is the window bounds minus the status bar height.
                bounds.Height -= this.sbarMain.Height;
                NotifyWindow window = new NotifyWindow(builder.ToString(), bounds);
                window.SetDimensions(window.ActualWidth + 60, window.ActualHeight + 20);
                window.Font = new Font(StringTable.GetText2(4183), 10f);
                window.WaitTime = TimeSpan.FromSeconds(10.0);
                window.Notify();
            }
        }
        // The normal path records the current UTC time as the last check and applies access
        // control.
        DatabaseSync.LogUtcTimestamp(System.DateTime.UtcNow);
        AccessControl2.Apply();
        return true;
    }

    internal static string GetCurrentUser()
    {
        return CredentialStore.SharedInstance.UserName;
    }

    private void ShowSettingsDialog(object sender, EventArgs e)
    {
        AboutDialog dialog = new AboutDialog();
        try
        {
            dialog.ShowDialog(this);
        }
        finally
        {
            if (dialog != null)
            {
                ((IDisposable) dialog).Dispose();
            }
        }
    }

    /// <summary>
    /// text must not be null; an empty string hides the label and any other text shows it.
    /// </summary>
    public void SetStatusText(string text)
    {
        this.toolStripStatusLabel0.AutoSize = true;
        this.toolStripStatusLabel0.Visible = false;
        this.toolStripStatusLabel0.Visible = text.Length > 0;
        this.toolStripStatusLabel0.Text = text;
    }

    /// <summary>
    /// Picks one of two table strings depending on IsGuestUser; CheckTrialPeriod inserts it into
    /// the 5-day notice.
    /// </summary>
    public static string LicenseStatusText
    {
        get
        {
            if (IsGuestUser)
            {
                return StringTable.GetText2(15270);
            }
            return StringTable.GetText2(15290);
        }
    }

    /// <summary>
    /// True when the current user name starts with a table string, compared case-insensitively with
    /// the invariant culture.
    /// </summary>
    public static bool IsGuestUser
    {
        get
        {
            if (!CredentialStore.SharedInstance.UserName.StartsWith(StringTable.GetText2(15304), StringComparison.InvariantCultureIgnoreCase))
            {
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// Keeps at most one measurement form. A second click brings the existing one forward, and
    /// OnMeasurementFormClosed clears the field so the next click creates a fresh form.
    /// </summary>
    private void OpenMeasurementForm(object sender, EventArgs e)
    {
        if (this.measurementForm == null)
        {
            this.measurementForm = new ConversionInputForm();
            this.measurementForm.FormClosed += new FormClosedEventHandler(this.OnMeasurementFormClosed);
            this.measurementForm.SelectedUnitSystem = UnitSystem.CreateInstance(AppSettings2.UnitSystemName);
            this.measurementForm.MdiParent = this;
            this.measurementForm.Show();
            return;
        }
        this.measurementForm.BringToFront();
    }

    private void OnMeasurementFormClosed(object sender, FormClosedEventArgs e)
    {
        this.measurementForm.Dispose();
        this.measurementForm = null;
    }

    private void OnEmptyClick(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Returns whatever GetForegroundWindow returns.
    /// </summary>
    public static IntPtr GetForegroundWindowHandle()
    {
        return GetForegroundWindow();
    }

    /// <summary>
    /// The working directory is captured first and restored after the dialog, since a file dialog
    /// can change it.
    /// </summary>
    private void SaveDocumentAs(object sender, EventArgs e)
    {
        string currentDirectory = Directory.GetCurrentDirectory();
        SaveFileDialog dialog = new SaveFileDialog();
        try
        {
            dialog.AddExtension = true;
            dialog.DefaultExt = StringTable.GetText2(15309);
            dialog.Filter = StringTable.GetText2(15313);
            dialog.OverwritePrompt = true;
            dialog.Title = StringTable.GetText2(15337);
            if ((dialog.ShowDialog() == DialogResult.OK) && (dialog.FileName.Length > 0))
            {
                // A ConversionForm saves itself; any other active child is saved through
                // activeReport.
                if (this.ActiveMdiChild is ConversionForm)
                {
                    (this.ActiveMdiChild as ConversionForm).SaveToFile(dialog.FileName);
                }
                else
                {
                    this.activeReport.SaveInputFile(dialog.FileName);
                }
            }
        }
        finally
        {
            if (dialog != null)
            {
                ((IDisposable) dialog).Dispose();
            }
        }
        Directory.SetCurrentDirectory(currentDirectory);
    }

    private void OpenDocument(object sender, EventArgs e)
    {
        string currentDirectory;
        using (OpenFileDialog dialog = new OpenFileDialog())
        {
            // Before the file is chosen, the windows are arranged. The details view is shown when
            // there are no children, the document window when the active child is not a
            // ConversionForm, and an active ConversionForm is restored to normal size.
            if (base.MdiChildren.Length == 0)
            {
                this.EnsureDetailsVisible();
            }
            else if (!(this.ActiveMdiChild is ConversionForm))
            {
                this.ShowDocumentWindow();
            }
            else
            {
                this.ActiveMdiChild.WindowState = FormWindowState.Normal;
            }
            // This is read after the arrangement step so it reflects whichever child is active
            // now; it picks the input type to read.
            bool isPlateCoil = this.ActiveMdiChild is ConversionForm;
            currentDirectory = Directory.GetCurrentDirectory();
            dialog.AddExtension = true;
            dialog.CheckFileExists = true;
            dialog.DefaultExt = StringTable.GetText2(15309);
            dialog.Filter = StringTable.GetText2(15313);
            dialog.Multiselect = false;
            dialog.Title = StringTable.GetText2(15362);
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                System.IO.Directory.SetCurrentDirectory(currentDirectory);
                this.UseWaitCursor = true;
                using (Stream stream = File.OpenRead(dialog.FileName))
                {
                    bool flag = false;
                    Type type = isPlateCoil ? typeof(HxRemoting.Input.v2.plateCoilInput) : typeof(HxRemoting.Input.v2.Input);
                    using (System.Xml.XmlReader reader = System.Xml.XmlReader.Create(stream))
                    {
                        System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(type);
                        // CanDeserialize only tests whether the reader is on an element the
                        // serializer accepts. The reader is disposed afterwards, which is why the
                        // stream is rewound before the real read.
                        flag = serializer.CanDeserialize(reader);
                    }
                    if (!flag)
                    {
                        MessageBox.Show(StringTable.GetText2(15389), StringTable.GetText2(15435));
                    }
                    else
                    {
                        stream.Position = 0L;
                        System.Xml.Serialization.XmlSerializer serializer2 = new System.Xml.Serialization.XmlSerializer(type);
                        if (!isPlateCoil)
                        {
                            HxRemoting.Input.v2.Input input = (HxRemoting.Input.v2.Input) serializer2.Deserialize(stream);
                            this.LoadInput(input, null, default(RecallVersion?));
                        }
                        else
                        {
                            HxRemoting.Input.v2.plateCoilInput plateCoil = (HxRemoting.Input.v2.plateCoilInput) serializer2.Deserialize(stream);
                            this.LoadPlatecoilInput(plateCoil, null, default(RecallVersion?));
                        }
                    }
                }
                // The close command is enabled only when the displayed item number is positive and
                // the edit command is enabled.
                int number = (this.ActiveMdiChild is ConversionForm) ? (this.ActiveMdiChild as ConversionForm).ItemNumber : this.activeReport.DisplayedNumber;
                this.closeCommand.Enabled = number > 0 && this.editCommand.Enabled;
                this.UseWaitCursor = false;
                this.Cursor = Cursors.Default;
                this.Refresh();
            }
            // Restoring here also covers the path where the dialog was cancelled.
            System.IO.Directory.SetCurrentDirectory(currentDirectory);
        }
    }

    /// <summary>
    /// Opens a modal CalculatorForm set up from current settings. Its controls are enabled only in
    /// IsOfflineMode, and IncludeAllModels is set only for one header and footer style. Output
    /// sequencing from the details form is passed in only when an ExchangerDataForm is the active
    /// child.
    /// </summary>
    private void ShowReportOptions(object sender, EventArgs e)
    {
        CalculatorForm form = new CalculatorForm();
        form.ControlsEnabled = IsOfflineMode;
        form.Region = AppSettings2.Region;
        form.UseCustomAddress = UseRegionalEndpoint;
        form.UseAltEndpoint = AppSettings2.UseAltEndpoint;
        form.MaximizeBox = false;
        form.ShowInTaskbar = false;
        form.MinimizeBox = false;
        form.IsLocked = false;
        form.IsDirty = false;
        form.IncludeAllModels = ReportWriter2.HeaderFooter == HeaderFooterStyle.Dorrevia;
        if (this.ActiveMdiChild is ExchangerDataForm)
        {
            OutputSequencing sequencing = this.detailsForm.BuildOutputSequencing();
            form.ShowSequencing(sequencing);
        }
        form.ShowDialog(this);
    }
}
