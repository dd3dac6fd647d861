/*
 * Sets up the unit system and working region when the main MDI window starts, and recalls stored
 * sizing input and output from a remote service into child forms. RunInputCalculation fetches
 * input by priority, user name and version through HxSizingProgramIOClient. It sends platecoil
 * input through CloseNonReportChildren and ShowPlatecoilChild, and other input through the model
 * selection and ShowInputChild. ShowOutputForm fetches the matching output and rebuilds the window
 * held in dataCache. The methods share ActiveMdiChild, ActiveSizing, dataCache and the isClosing2
 * and isBusy flags, and each service call creates and disposes its own client.
 */
using System;
using System.Text;
using System.Threading;
using System.Windows.Forms;

using IxdeTec;
using IxdeTec.HxSizingProgramIOService;
using HxRemoting.Input;
using HxRemoting.Output;
using HxRemoting.Output.v2;
using Input = HxRemoting.Input.v2.Input;

public partial class MainWindow : CustomForms.StdMainForm
{
    /// <summary>
    /// Stores the custom unit system path and points CustomUnitSystem at it, queues the unit system
    /// load, starts connection polling, and then checks that the user may still work in the stored
    /// region.
    /// </summary>
    private void InitializeUnitSystem(object sender, EventArgs e)
    {
        // An empty stored path is replaced by the local default and saved, so later starts reuse
        // the stored value instead of computing it again.
        if (AppSettings.CustomUnitSystemPath.Length == 0)
        {
            AppSettings.CustomUnitSystemPath = Measurements.UnitSystems.CustomUnitSystem.GetLocalFilePath();
            AppSettings.Save();
        }
        Measurements.UnitSystems.CustomUnitSystem.FilePath = AppSettings.CustomUnitSystemPath;

        // load the custom unit systems in the background.
        if (threadPoolCallback == null)
            threadPoolCallback = new WaitCallback(OpenUnitSystemOverWCF);
        // The callback is created once and kept in a field so repeated calls reuse it; the work
        // runs on a thread-pool thread while this method carries on.
        ThreadPool.QueueUserWorkItem(threadPoolCallback);

        // The polling service reports through UpdateConnectionStatus, the same method
        // RunInputCalculation calls with false when a service call fails.
        documentRepository = new PollingService(new PollTarget(UpdateConnectionStatus));
        BringFormToFront();

        // The region is left alone when an endpoint address is configured, when it already equals
        // the default, or when CheckUserAccess allows it. Only otherwise does the user see the
        // message and the region fall back to the default.
        if (IxdeTec.Properties.Settings.Instance.EndpointAddress.Length != 0 ||
            AppSettings.Region == AppSettings.DefaultRegion ||
            CheckUserAccess(AppSettings.Region))
            return;

        // the user may not work in the stored region, fall back to the default one.
        string changeContext = string.Format(StringTable.Lookup(13395),
            EnvironmentInfo.RegionCode(AppSettings.Region), EnvironmentInfo.RegionCode(AppSettings.DefaultRegion));
        // The message box blocks until it is dismissed, and only then is the region reset and
        // saved.
        MessageBox.Show(changeContext, StringTable.Lookup(13478), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        AppSettings.Region = AppSettings.DefaultRegion;
        AppSettings.Save();
    }

    /// <summary>
    /// If SetInitialSettings(true) returns false, the form is asked to close, but base.OnShown
    /// still runs afterwards.
    /// </summary>
    protected override void OnShown(EventArgs e)
    {
        var _settingsSet = SetInitialSettings(true);
        if (!_settingsSet) Close();
        base.OnShown(e);
    }

    /// <summary>
    /// Acts according to the active child: it refreshes platecoil results, reloads sizing input,
    /// or, when the output window is active, reloads or clears the sizing input and saves its
    /// output. Any exception is swallowed, and the cursor is reset in the finally block.
    /// </summary>
    private void RefreshOutput(object sender, EventArgs e)
    {
        try
        {
            Cursor = Cursors.WaitCursor;

            if (ActiveMdiChild is PlatecoilForm)
                (ActiveMdiChild as PlatecoilForm).RefreshResults();
            else if (ActiveSizing != null && ActiveMdiChild.Equals(ActiveSizing))
                ActiveSizing.ReloadInput();
            else if (dataCache != null && ActiveMdiChild.Equals(dataCache))
            {
                // A SequenceValue above zero reloads the input, and zero or less clears it. For
                // example, 0 leads to ClearInput and then SaveSizingOutput(0, false).
                if (ActiveSizing.SequenceValue > 0)
                    ActiveSizing.ReloadInput();
                else
                    ActiveSizing.ClearInput();
                dataCache.SaveSizingOutput(ActiveSizing.SequenceValue, false);
            }

            UpdateCommandStates();
        }
        catch (Exception)
        {
        }
        finally
        {
            this.Cursor = Cursors.Default;
        }
    }

    private void CheckAndRecalculate(object sender, EventArgs e)
    {
        try
        {
            Cursor = Cursors.WaitCursor;

            // When IsLocked is false the user only sees a message; the early return still passes
            // through the finally block, so the cursor is reset.
            if (!IsLocked)
            {
                MessageBox.Show(StringTable.Lookup(13494), StringTable.Lookup(13530));
                return;
            }

            if (ActiveMdiChild is PlatecoilForm)
                (ActiveMdiChild as PlatecoilForm).Calculate();
            else if (ActiveSizing != null)
                ActiveSizing.ClearInput();

            UpdateCommandStates();
        }
        finally
        {
            this.Cursor = Cursors.Default;
        }
    }

    private void ShowOptionsDialog(object sender, EventArgs e)
    {
        RecallSettings selection;

        // The menus are disabled while the child windows are rearranged and are enabled again
        // before the dialog opens.
        SetMenuEnabled(false);
        if (MdiChildren.Length > 0)
        {
            if (ActiveMdiChild is PlatecoilForm)
                ActiveMdiChild.WindowState = FormWindowState.Normal;
            else
                ShowModelSelection();
        }
        SetMenuEnabled(true);

        var optionsDialog = new OptionsDialog();
        try
        {
            optionsDialog.StartPosition = FormStartPosition.CenterParent;
            optionsDialog.ShowInTaskbar = false;
            // This reads ActiveMdiChild after ShowModelSelection may already have changed it.
            optionsDialog.PlatecoilActive = ActiveMdiChild is PlatecoilForm;
            optionsDialog.SaveLocation = false;
            optionsDialog.ShowAllVersions = false;
            // Any result other than OK returns at once, and the finally block still disposes the
            // dialog.
            if (optionsDialog.ShowDialog(this) != DialogResult.OK) return;

            selection = optionsDialog.Selection;
            // Passing false suppresses the question about attached output, because output is shown
            // here directly whenever selection.IsEnabled is true.
            RunInputCalculation(selection, false);
            if (selection.IsEnabled)
                ShowOutputForm(selection);
        }
        finally
        {
            if (optionsDialog != null)
                ((IDisposable)optionsDialog).Dispose();
        }
    }

    /// <summary>
    /// Recalls one stored run and shows it, writing a step log along the way. Service failures are
    /// caught by the inner handler: it aborts the client, reports the log, marks the connection as
    /// down and tells the user. Failures after the call, such as while setting command states, are
    /// caught by the outer handler.
    /// </summary>
    private void RunInputCalculation(RecallSettings settings, bool askToShowOutput = true)
    {
        var log = new StringBuilder();
        bool showOutput = false;

        try
        {
            try
            {
                UseWaitCursor = true;

                log.AppendLine(string.Format(StringTable.Lookup(13578), settings.Priority));
                log.AppendLine(string.Format(StringTable.Lookup(13593), settings.Version));
                log.AppendLine(string.Format(StringTable.Lookup(13608), CredentialStore.Instance.Username));
                lastUpdateTime = DateTime.Now;
                log.AppendLine(StringTable.Lookup(13622));

                // Each recall opens a new client with the binding chosen by UseBasicHttp and sends
                // it to SecondaryEndpoint.
                var client = new HxSizingProgramIOClient(BindingFactory.CreateBinding(AppSettings.UseBasicHttp), SecondaryEndpoint);
                try
                {
                    try
                    {
                        log.AppendLine(StringTable.Lookup(13683));
                        // ConductorIIPlatecoil input comes from its own service call and is loaded
                        // into whichever PlatecoilForm is active after CloseNonReportChildren has
                        // run.
                        if (settings.Version == RecallVersion.ConductorIIPlatecoil)
                        {
                            PlatecoilInput platecoilInput = client.GetCD2PlatecoilInput(settings.Priority, CredentialStore.Instance.Username);
                            CloseNonReportChildren();
                            (ActiveMdiChild as PlatecoilForm).LoadPlatecoilInput(platecoilInput);
                        }
                        else
                        {
                            InputInfo inputInfo = client.GetInput(settings.Priority, CredentialStore.Instance.Username, (int)settings.Version);
                            // An inputType of 2 takes the platecoil path, while 0, 1 or a null
                            // result takes the sizing path. Any other inputType matches neither
                            // branch, so the client closes and no child is shown.
                            if (inputInfo != null && (inputInfo.inputType == 2 || settings.Version == RecallVersion.ConductorIIPlatecoil))
                            {
                                CloseNonReportChildren();
                                if (!isClosing2)
                                    ShowPlatecoilChild(inputInfo.plateCoilInput, inputInfo, settings.Version);
                            }
                            else if (inputInfo == null || inputInfo.inputType == 1 || inputInfo.inputType == 0)
                            {
                                // An inactive model selection form is opened. An active one is
                                // closed and then reopened, unless isBusy is set.
                                if (!(ActiveMdiChild is ModelSelectionForm))
                                    ShowModelSelection();
                                else
                                {
                                    (ActiveMdiChild as ModelSelectionForm).Close();
                                    if (!isBusy)
                                        ShowModelSelection();
                                }

                                // A null result means the service has nothing for this version and
                                // priority, and the message names both.
                                if (inputInfo != null)
                                {
                                    ShowInputChild(inputInfo.Input, inputInfo, settings.Version);
                                    if (askToShowOutput && inputInfo.HasOutputAttached)
                                    {
                                        CustomForms.CustomMessageBoxResult answer = CustomForms.CustomMessageBox.Show(this,
                                            StringTable.Lookup(13748), StringTable.Lookup(13855),
                                            CustomForms.CustomMessageBoxButtons.YesNo, CustomForms.CustomMessageBoxButton.Yes, 0);
                                        // The answer is tested as a flag. The output form opens
                                        // only after the finally block below has cleared the wait
                                        // cursor.
                                        showOutput = (answer & CustomForms.CustomMessageBoxResult.Yes) == CustomForms.CustomMessageBoxResult.Yes;
                                    }
                                }
                                else
                                {
                                    MessageBox.Show(this,
                                        string.Format(StringTable.Lookup(13869), GridHelpers.VersionName(settings.Version), settings.Priority),
                                        StringTable.Lookup(13907), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                }
                            }
                        }

                        // Close is used only on success; the catch calls Abort instead, because
                        // closing a faulted WCF channel can throw.
                        client.Close();
                        log.AppendLine(StringTable.Lookup(13929));
                    }
                    catch (Exception exception)
                    {
                        client.Abort();
                        ErrorReporter.AppendExceptionDetails(exception, log);
                        ErrorReporter.SendErrorEmail(StringTable.Lookup(13962), log.ToString());
                        UpdateConnectionStatus(false);
                        MessageBox.Show(StringTable.Lookup(13982), StringTable.Lookup(14070), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
                finally
                {
                    // The client is disposed whether or not the call succeeded.
                    if (client != null)
                        ((IDisposable)client).Dispose();
                }

                log.AppendLine(StringTable.Lookup(14077));
                int displayCode;
                // The cut command is enabled only for a positive code while calculate is enabled.
                // For example, a SequenceValue of 0 disables it.
                if (ActiveMdiChild is PlatecoilForm)
                    displayCode = (ActiveMdiChild as PlatecoilForm).DisplayCode;
                else
                    displayCode = ActiveSizing.SequenceValue;
                cutCommand.Enabled = displayCode > 0 && calculateButton.Enabled;
                log.AppendLine(StringTable.Lookup(14104));
            }
            catch (Exception exception)
            {
                ErrorReporter.AppendExceptionDetails(exception, log);
                ErrorReporter.SendDetailedError(StringTable.Lookup(14129), log.ToString(), CredentialStore.Instance.Username);
                MessageBox.Show(StringTable.Lookup(13982), StringTable.Lookup(14070), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }
        finally
        {
            this.UseWaitCursor = false;
            this.Cursor = Cursors.Default;
            this.Refresh();
        }

        if (showOutput)
            ShowOutputForm(settings);
        // The count box is cleared on every path, including after errors.
        countBox.Text = string.Empty;
    }

    /// <summary>
    /// Fetches output for the priority and shows it in a freshly built output window, using the
    /// model from ActiveSizing and the default unit system. A null result shows a message and
    /// returns, and the finally block still disposes the client.
    /// </summary>
    private void ShowOutputForm(RecallSettings settings)
    {
        var client = new HxSizingProgramIOClient(BindingFactory.CreateBinding(AppSettings.UseBasicHttp), SecondaryEndpoint);
        try
        {
            Output output = client.GetOutput(settings.Priority);
            if (output == null)
            {
                MessageBox.Show(this, string.Format(StringTable.Lookup(14153), curAppVerUse, settings.Priority),
                    StringTable.Lookup(14194), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            if (dataCache == null)
            {
                dataCache = new FittingFilterForm();
                dataCache.FormClosed += new FormClosedEventHandler(OnMeasurementsWindowClosed);
                dataCache.Settings = new CurrencyCatalog();
            }
            else
            {
                // The previous window is closed before its replacement is built, so dataCache only
                // ever holds one output window. Both branches wire the same close handler and
                // settings.
                dataCache.Close();
                dataCache = new FittingFilterForm();
                dataCache.FormClosed += new FormClosedEventHandler(OnMeasurementsWindowClosed);
                dataCache.Settings = new CurrencyCatalog();
            }

            ExchangerModel model = ActiveSizing.BuildModel(false);
            dataCache.Units = Measurements.UnitSystems.UnitSystem.CreateInstance(AppSettings.DefaultUnitSystem);
            dataCache.CurrentRow = ActiveSizing.SequenceValue;
            dataCache.Document = model;
            // The fetched output is paired with the same model instance used for Document and
            // PendingDocument.
            dataCache.Session = new MessageCollection(new ModelOutput[] { new ModelOutput(output, model) });
            dataCache.PendingDocument = model.CreateDocument();
            dataCache.MdiParent = this;
            dataCache.Show();
            // The apply command stays disabled while this output window is shown.
            applyCommand.Enabled = false;
            dataCache.Focus();
        }
        finally
        {
            if (client != null)
                ((IDisposable)client).Dispose();
        }
    }

    /// <summary>
    /// Opens the data editor in every case except one: when a PlatecoilForm is closed while
    /// isClosing2 is set. Only the first PlatecoilForm found is closed.
    /// </summary>
    private void CloseNonReportChildren()
    {
        if (MdiChildren.Length <= 0)
        {
            OpenDataEditor();
            return;
        }

        bool hasFoundFormToClose = false;
        // MdiChildren is read once into a local array, so closing a form inside the loop does not
        // change the array being walked.
        Form[] children = MdiChildren;
        for (int index = 0; index < children.Length; index++)
        {
            Form currentForm = children[index];
            if (currentForm is PlatecoilForm)
            {
                currentForm.Close();
                if (!isClosing2)
                    OpenDataEditor();
                hasFoundFormToClose = true;
                break;
            }
        }

        if (!hasFoundFormToClose)
            OpenDataEditor();
    }

    /// <summary>
    /// Records the run number among the recent runs for ConductorII or ConductorIII when it is
    /// positive, then loads the input into the active PlatecoilForm. For other versions nothing is
    /// added, but the recent runs are still saved.
    /// </summary>
    private void ShowPlatecoilChild(HxRemoting.Input.v2.plateCoilInput input, InputInfo inputInfo = null, RecallVersion? version = null)
    {
        if (inputInfo != null && version.HasValue && inputInfo.RunNumber > 0)
        {
            if (version.Value == RecallVersion.ConductorII)
                AppSettings.AddConductorIIRun(inputInfo.RunNumber);
            else if (version.Value == RecallVersion.ConductorIII)
                AppSettings.AddConductorIIIRun(inputInfo.RunNumber);
            AppSettings.SaveRecentRuns(false);
        }

        var model = new ExchangerModel(input);
        (ActiveMdiChild as PlatecoilForm).LoadInput(model, inputInfo);
        this.UseWaitCursor = false;
    }

    /// <summary>
    /// Uses the same recent-run bookkeeping as ShowPlatecoilChild. When there is no ActiveSizing,
    /// the model is built but never loaded.
    /// </summary>
    private void ShowInputChild(Input input, InputInfo inputInfo = null, RecallVersion? version = null)
    {
        if (inputInfo != null && version.HasValue && inputInfo.RunNumber > 0)
        {
            if (version.Value == RecallVersion.ConductorII)
                AppSettings.AddConductorIIRun(inputInfo.RunNumber);
            else if (version.Value == RecallVersion.ConductorIII)
                AppSettings.AddConductorIIIRun(inputInfo.RunNumber);
            AppSettings.SaveRecentRuns(false);
        }

        var model = new ExchangerModel(input);
        if (ActiveSizing != null)
        {
            ActiveSizing.BringToFront();
            // DoEvents lets pending window messages run before the load. isClosing2 is checked
            // after it, so a flag set during those messages still stops the load.
            Application.DoEvents();
            if (!isClosing2)
                ActiveSizing.LoadInput(model, inputInfo);
        }
        this.UseWaitCursor = false;
    }

    /// <summary>
    /// Shows the message used for missing output, formatted with curAppVerUse and the given id.
    /// </summary>
    private void ShowOutputMessage(Output2 output, int id)
    {
        MessageBox.Show(this, string.Format(StringTable.Lookup(14153), curAppVerUse, id),
            StringTable.Lookup(13907), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
    }
}
