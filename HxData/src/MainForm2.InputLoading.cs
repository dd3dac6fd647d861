/*
 * Runs the main window's input workflow: unit-system startup, login when the window is first
 * shown, refreshing or reloading the active MDI child, and recalling a saved input from the remote
 * sizing service. A recall starts in OpenRecallDialog, which passes the chosen RecallInfo to
 * LoadInput(RecallInfo, bool). That method fetches the input, chooses the platecoil or
 * standard/duct loader by version and input type, and may then call LoadInput(RecallInfo) to fetch
 * the stored output into a details form. These methods share activeReport, detailsForm,
 * isCloseCancelled, isLoaded and requestStartedAt, and each reads isCloseCancelled right after it
 * closes a child window.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using CustomForms;
using IxdeTec;
using IxdeTec.HxSizingProgramIOService;
using IxdeTec.Properties;
using HxRemoting.Input;
using Measurements.UnitSystems;

public partial class MainForm2 : StdMainForm
{
    /// <summary>
    /// Values are compared as integers with the inputType field returned by the service, so the
    /// numbers must stay as they are.
    /// </summary>
    private enum InputKind
    {
        Standard = 0,
        Duct = 1,
        Platecoil = 2
    }

    #region Methods

    /// <summary>
    /// Event handler. An empty stored path is replaced by the local default and saved before the
    /// unit system is pointed at it. Background initialization is then queued on the thread pool,
    /// so it runs alongside the rest of this handler.
    /// </summary>
    private void InitializeUnitSettings(object sender, System.EventArgs e)
    {
        if (AppSettings2.UnitSystemFilePath.Length == 0)
        {
            AppSettings2.UnitSystemFilePath = Measurements.UnitSystems.CustomUnitSystem.GetLocalFilePath();
            AppSettings2.Save();
        }
        Measurements.UnitSystems.CustomUnitSystem.FilePath = AppSettings2.UnitSystemFilePath;
        ThreadPool.QueueUserWorkItem(BackgroundInitialize);
        activityMonitor = new ConnectionMonitor(new ActionCallback(SetOnlineState));
        BringFormToFront();

        // The region is checked only when no endpoint address is configured and a non-default
        // region is selected. If the user is not accepted for that region, they are told and the
        // region is reset to the default and saved.
        if ((Settings.Instance.EndpointAddress.Length == 0) && (AppSettings2.CurrentRegion != AppSettings2.DefaultRegion))
        {
            if (!CheckUserForRegion(AppSettings2.CurrentRegion))
            {
                string message = string.Format(StringTable.GetText2(13416),
                    CredentialHelpers.RegionName(AppSettings2.CurrentRegion),
                    CredentialHelpers.RegionName(AppSettings2.DefaultRegion));
                System.Windows.Forms.MessageBox.Show(message, StringTable.GetText2(13499),
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                AppSettings2.CurrentRegion = AppSettings2.DefaultRegion;
                AppSettings2.Save();
            }
        }
    }

    /// <summary>
    /// A failed or cancelled login closes the form, but base.OnShown is still called afterwards, so
    /// the Shown event is raised either way.
    /// </summary>
    protected override void OnShown(System.EventArgs e)
    {
        if (!LoginWithPrompt(true))
        {
            Close();
        }
        base.OnShown(e);
    }

    /// <summary>
    /// Acts on the active MDI child: a ConversionForm reloads its current input, the active report
    /// reapplies units, and the details form saves output under the report's displayed number. Any
    /// exception is shown to the user, and the cursor is restored in every case.
    /// </summary>
    private void RefreshViews(object sender, System.EventArgs e)
    {
        try
        {
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            if (ActiveMdiChild as ConversionForm != null)
            {
                (ActiveMdiChild as ConversionForm).ReloadCurrentInput();
            }
            else if (this.activeReport != null && ActiveMdiChild.Equals(this.activeReport))
            {
                //Start timer
                DateTime start = DateTime.Now;
                this.activeReport.ApplySelectedUnits();

                //Stop timer
                DateTime end = DateTime.Now;
                TimeSpan elapsed = end.Subtract(start);
            }
            else if (detailsForm != null && ActiveMdiChild.Equals(detailsForm))
            {
                // With a displayed number above zero, the units are reapplied. With zero, the
                // selection is reset before the details form saves that number.
                if (activeReport.DisplayedNumber > 0)
                {
                    activeReport.ApplySelectedUnits();
                }
                else
                {
                    activeReport.ResetSelection();
                }
                detailsForm.SaveSizingOutput(activeReport.DisplayedNumber);
            }

            UpdateMenuStates();
        }
        catch (System.Exception ex)
        {
            string message = ex.Message;
            System.Windows.Forms.MessageBox.Show(this, message);
        }
        finally
        {
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }
    }

    /// <summary>
    /// Has no catch block, so exceptions reach the caller, but the finally block still restores the
    /// cursor.
    /// </summary>
    private void ReloadActiveDocument(object sender, System.EventArgs e)
    {
        try
        {
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            // Reloading happens only while IsLocked is true. Otherwise a fixed notice is shown and
            // nothing changes.
            if (IsLocked)
            {
                if (ActiveMdiChild as ConversionForm != null)
                {
                    (ActiveMdiChild as ConversionForm).LoadNewInput();
                }
                else if (this.activeReport != null)
                {
                    //Start timer
                    DateTime start = DateTime.Now;
                    this.activeReport.ResetSelection();

                    //Stop timer
                    DateTime end = DateTime.Now;
                    TimeSpan elapsed = end.Subtract(start);
                }
                UpdateMenuStates();
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("This feature is still being worked and is not yet available.","In Development");
            }
        }
        finally
        {
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }

    }

    /// <summary>
    /// The tools are disabled while the MDI windows are arranged. If there are no MDI children, no
    /// window is touched before the recall dialog opens.
    /// </summary>
    private void OpenRecallDialog(object sender, System.EventArgs e)
    {
        RecallInfo selection = null;
        System.Text.StringBuilder log = new System.Text.StringBuilder();
        SetToolsEnabled(false);
        if (this.MdiChildren.Length > 0)
        {
            if (ActiveMdiChild as ConversionForm == null)
            {
                ShowDocumentWindow();
            }
            else if (ActiveMdiChild is ConversionForm)
            {
                ActiveMdiChild.WindowState = FormWindowState.Normal;
            }
        }
        SetToolsEnabled(true);
        log.AppendLine(StringTable.GetText2(13573));

        RecallVersionForm recallForm = new RecallVersionForm();
        try
        {
            recallForm.StartPosition = FormStartPosition.CenterParent;
            recallForm.ShowInTaskbar = false;
            // The dialog's item set depends on whether a ConversionForm is active.
            recallForm.UseAlternateItems = ActiveMdiChild is ConversionForm;
            recallForm.SaveLocation = false;
            recallForm.IsModified = false;
            if (recallForm.ShowDialog(this) == DialogResult.OK)
            {
                selection = recallForm.Selection;
                // Loads the input without the output prompt. With one argument, the call at the
                // next step binds to LoadInput(RecallInfo), the output loader, rather than to the
                // overload with the optional flag, so output is fetched only for enabled
                // selections.
                LoadInput(selection, false);
                if (selection.Enabled)
                {
                    LoadInput(selection);
                }
            }
        }
        finally
        {
            // The dialog is disposed even if loading throws.
            if (recallForm != null)
            {
                ((System.IDisposable)recallForm).Dispose();
            }
        }
    }

    #region "Private subs used by OpenRecallDialog"
    /// <summary>
    /// Log lines are collected step by step and sent with any error report, so a failure shows how
    /// far the recall got. requestStartedAt is set before the request so the loaders can measure
    /// elapsed time from it.
    /// </summary>
    private void LoadInput(RecallInfo recallInfo, bool promptForOutput = true)
    {
        System.Text.StringBuilder log = new System.Text.StringBuilder();
        bool showOutput = false;
        try
        {
            this.UseWaitCursor = true;

            log.AppendLine(string.Format(StringTable.GetText2(13599), recallInfo.Id));
            log.AppendLine(string.Format(StringTable.GetText2(13614), recallInfo.Version));
            log.AppendLine(string.Format(StringTable.GetText2(13629), CredentialStore.SharedInstance.UserName));
            requestStartedAt = DateTime.Now;
            log.AppendLine(StringTable.GetText2(13643));
            HxSizingProgramIOClient sqlClient = new HxSizingProgramIOClient(WcfBindingFactory.CreateHttpBinding(AppSettings2.UseSecureBinding), SecondaryEndpoint);
            try
            {
                try
                {
                    log.AppendLine(StringTable.GetText2(13704));
                    // Platecoil recalls of this version use a dedicated service call. The existing
                    // ConversionForm is closed and replaced first, and it is populated only if
                    // that close was not cancelled.
                    if (recallInfo.Version == RecallVersion.ConductorIIPlatecoil)
                    {
                        PlatecoilInput platecoilInput = sqlClient.GetCD2PlatecoilInput(recallInfo.Id, CredentialStore.SharedInstance.UserName);
                        CloseAllChildren();
                        if (isCloseCancelled == false)
                        {
                            (ActiveMdiChild as ConversionForm).PopulateFromPlatecoil(platecoilInput);
                        }
                    }
                    else
                    {
                        // The version enum is sent as an int. A null result means nothing was
                        // found for that id and version, and the user is told.
                        InputInfo inputInfo = sqlClient.GetInput(recallInfo.Id, CredentialStore.SharedInstance.UserName, (int)recallInfo.Version);
                        if (inputInfo == null)
                        {
                            MessageBox.Show(this, string.Format(StringTable.GetText2(13890), ReportHelpers.ToDisplayName(recallInfo.Version), recallInfo.Id), StringTable.GetText2(13928), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else if (inputInfo.inputType == (int)InputKind.Platecoil || recallInfo.Version == RecallVersion.ConductorIIPlatecoil)
                        {
                            CloseAllChildren();
                            if (isCloseCancelled == false)
                            {
                                this.LoadPlatecoilInput(inputInfo.plateCoilInput, inputInfo, recallInfo.Version);
                            }
                        }
                        else if (inputInfo.inputType == (int)InputKind.Duct || inputInfo.inputType == (int)InputKind.Standard)
                        {
                            // A new document window is shown when a HeatExchangerForm is not
                            // active. If one is active, it is closed, and a new window is shown
                            // only when isLoaded is false after that close.
                            if (!(ActiveMdiChild is HeatExchangerForm))
                            {
                                ShowDocumentWindow();
                            }
                            else
                            {
                                ((HeatExchangerForm)ActiveMdiChild).Close();
                                if (isLoaded == false)
                                {
                                    ShowDocumentWindow();
                                }
                            }

                            if (inputInfo != null)
                            {
                                this.LoadInput(inputInfo.Input, inputInfo, recallInfo.Version);
                                if (promptForOutput && inputInfo.HasOutputAttached)
                                {
                                    // The user is asked about attached output only when
                                    // promptForOutput is true. The answer is tested as a flag, and
                                    // showOutput triggers the output load after the finally block.
                                    CustomMessageBoxResult answer = CustomMessageBox.Show(this, StringTable.GetText2(13769), StringTable.GetText2(13876), CustomMessageBoxButtons.YesNo, CustomMessageBoxButton.Yes, 0);
                                    showOutput = ((answer & CustomMessageBoxResult.Yes) == CustomMessageBoxResult.Yes);
                                }
                            }
                            else
                            {
                                MessageBox.Show(this, string.Format(StringTable.GetText2(13890), ReportHelpers.ToDisplayName(recallInfo.Version), recallInfo.Id), StringTable.GetText2(13928), MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                        }
                    }
                    sqlClient.Close();
                    log.AppendLine(StringTable.GetText2(13950));
                }
                catch (System.Exception ex)
                {
                    // Abort is used instead of Close here, because the channel may be faulted
                    // after an exception. The error is reported, the app is marked offline, and
                    // the exception is swallowed, so the steps after this block still run.
                    sqlClient.Abort();
                    ErrorReporter.Report(ex, log);
                    ErrorReporter.Report(log.ToString(), StringTable.GetText2(13983));
                    SetOnlineState(false);
                    MessageBox.Show(StringTable.GetText2(14003), StringTable.GetText2(14091), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            finally
            {
                if (sqlClient != null)
                {
                    ((System.IDisposable)sqlClient).Dispose();
                }
            }

            log.AppendLine(StringTable.GetText2(14098));
            // Open items are counted from the ConversionForm, or from the report otherwise. Close
            // is enabled only when at least one item is open and editing is enabled; for example,
            // a count of 0 disables it whatever the edit state.
            int OpenInputsCount = 0;
            if (ActiveMdiChild is ConversionForm)
            {
                OpenInputsCount = (ActiveMdiChild as ConversionForm).ItemNumber;
            }
            else
            {
                OpenInputsCount = this.activeReport.DisplayedNumber;
            }
            this.closeCommand.Enabled = (OpenInputsCount > 0 && this.editCommand.Enabled);

            log.AppendLine(StringTable.GetText2(14125));
        }
        catch (System.Exception ex)
        {
            ErrorReporter.Report(ex, log);
            ErrorReporter.Report(log.ToString(), StringTable.GetText2(14150), CredentialStore.SharedInstance.UserName);
            //Alert the end user to the error
            MessageBox.Show(StringTable.GetText2(14003), StringTable.GetText2(14091), MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        finally
        {
            this.UseWaitCursor = false;
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.Refresh();
        }
        // This runs after the wait cursor is cleared. Exceptions from the output load are not
        // caught here and reach the caller.
        if (showOutput)
        {
            LoadInput(recallInfo);
        }
        this.optionsBox.Text = string.Empty;
    }

    /// <summary>
    /// Has no catch block. The client is disposed in finally, but service exceptions pass to the
    /// caller.
    /// </summary>
    private void LoadInput(RecallInfo recallInfo)
    {
        HxSizingProgramIOClient sqlClient = new HxSizingProgramIOClient(WcfBindingFactory.CreateHttpBinding(AppSettings2.UseSecureBinding), SecondaryEndpoint);

        try
        {
            HxRemoting.Output.v2.Output output = sqlClient.GetOutput(recallInfo.Id);
            if (output != null)
            {
                // Any existing details form is closed and replaced, so only one is open at a time.
                // Each new form gets the closed handler and a fresh model selector.
                if (detailsForm == null)
                {
                    detailsForm = new ExchangerDataForm();
                    detailsForm.FormClosed += new FormClosedEventHandler(OnDetailsFormClosed);
                    detailsForm.ModelSelector = new CurrencyRepository();
                }
                else
                {
                    detailsForm.Close();
                    detailsForm = new ExchangerDataForm();
                    detailsForm.FormClosed += new FormClosedEventHandler(OnDetailsFormClosed);
                    detailsForm.ModelSelector = new CurrencyRepository();
                }
                // The output is paired with the active report's current calculation. The primary
                // layout is that calculation and the secondary layout is a copy of it, so the copy
                // can change without altering the report's specification.
                ExchangerSpecification specification = activeReport.CurrentCalculation;
                detailsForm.Units = UnitSystem.CreateInstance(AppSettings2.ActiveUnitSystem);
                detailsForm.LayoutIndex = activeReport.DisplayedNumber;
                detailsForm.PrimaryLayout = specification;
                detailsForm.Editor = new CalculationResult3(new ModelOutput[] { new ModelOutput(output, specification) });
                detailsForm.SecondaryLayout = specification.CreateCopy();
                detailsForm.MdiParent = this;
                detailsForm.Show();
                // The window manager is disabled while the details form is open.
                this.windowManager.Enabled = false;
                detailsForm.Focus();
            }
            else
            {
                // A null output shows the license status text and the recall id.
                MessageBox.Show(this, string.Format(StringTable.GetText2(14174), LicenseStatusText, recallInfo.Id), StringTable.GetText2(14215), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
        finally
        {
            if (sqlClient != null)
            {
                ((System.IDisposable)sqlClient).Dispose();
            }
        }
    }

    /// <summary>
    /// Only the first ConversionForm found is closed. A new project window is created unless that
    /// close was cancelled, and one is always created when no ConversionForm was open.
    /// </summary>
    private void CloseAllChildren()
    {
        bool closed = false;
        Form[] children = this.MdiChildren;
        for (int index = 0; index <= children.Length - 1; index++)
        {
            Form child = children[index];
            if (child as ConversionForm != null)
            {
                child.Close();
                if (isCloseCancelled == false)
                {
                    CreateProjectWindow();
                }
                closed = true;
                break;
            }
        }
        if (!closed)
        {
            CreateProjectWindow();
        }
    }

    /// <summary>
    /// The run number is stored only when inputInfo and a version are given and RunNumber is above
    /// zero. For example, RunNumber 7 with ConductorIII stores 7 as the ConductorIII run number.
    /// Any other version, such as ConductorIIPlatecoil, stores no number, but the run-number-used
    /// flag is still cleared.
    /// </summary>
    private void LoadPlatecoilInput(HxRemoting.Input.v2.plateCoilInput input, InputInfo inputInfo = null, System.Nullable<RecallVersion> recallVersion = null)
    {
        DateTime start = DateTime.Now;
        TimeSpan elapsed = start.Subtract(requestStartedAt);
        if (inputInfo != null && recallVersion.HasValue && inputInfo.RunNumber > 0)
        {
            if (recallVersion.Value == RecallVersion.ConductorII)
            {
                AppSettings2.SetConductorIIRunNumber(inputInfo.RunNumber);
            }
            else if (recallVersion.Value == RecallVersion.ConductorIII)
            {
                AppSettings2.SetConductorIIIRunNumber(inputInfo.RunNumber);
            }
            AppSettings2.SetRunNumberUsed(false);
        }

        // Requires the active MDI child to be a ConversionForm, which CloseAllChildren supplies
        // before this is called.
        ExchangerSpecification specification = new ExchangerSpecification(input);
        (ActiveMdiChild as ConversionForm).PopulateFromInput(specification, inputInfo);
        this.UseWaitCursor = false;
    }

    private void LoadInput(HxRemoting.Input.v2.Input input, InputInfo inputInfo = null, System.Nullable<RecallVersion> recallVersion = null)
    {
        DateTime start = DateTime.Now;
        TimeSpan elapsed = start.Subtract(requestStartedAt);
        // Same run-number rule as the platecoil loader: the number is stored per version only when
        // above zero, and the used flag is cleared.
        if (inputInfo != null && recallVersion.HasValue && inputInfo.RunNumber > 0)
        {
            if (recallVersion.Value == RecallVersion.ConductorII)
            {
                AppSettings2.SetConductorIIRunNumber(inputInfo.RunNumber);
            }
            else if (recallVersion.Value == RecallVersion.ConductorIII)
            {
                AppSettings2.SetConductorIIIRunNumber(inputInfo.RunNumber);
            }
            AppSettings2.SetRunNumberUsed(false);
        }
        ExchangerSpecification specification = new ExchangerSpecification(input);
        if (this.activeReport != null)
        {
            activeReport.BringToFront();
            // DoEvents processes pending window messages after the report is brought to the front,
            // before isCloseCancelled is read and the run input is loaded.
            System.Windows.Forms.Application.DoEvents();
            if (isCloseCancelled == false)
            {
                this.activeReport.LoadRunInput(specification, inputInfo);
            }
        }

        //Stop spinning the wheel
        this.UseWaitCursor = false;
    }
    #endregion "Private subs used by OpenRecallDialog"

    /// <summary>
    /// The message shows the license status text with the given run number.
    /// </summary>
    private void ShowRunError(HxRemoting.Output.v2.Output output, int runNumber)
    {
        MessageBox.Show(this, string.Format(StringTable.GetText2(14174), LicenseStatusText, runNumber), StringTable.GetText2(13928), MessageBoxButtons.OK, MessageBoxIcon.Information);
    }

    #endregion Methods
}
