/*
 * Menu and toolbar handlers for the MDI main window. The sizing command either reruns a platecoil
 * calculation or runs a ProjectModel dialog on the active sizing's model. When that dialog returns
 * messages, they are shown in one reused FittingFilterForm held in dataCache, which is disposed
 * and set to null when it closes. The export command opens ReportOptions against that window, and
 * its three events write a report through ReportBuilder and then convert it, open it or submit it;
 * submitting can first check and save the run through a service and then start a one-second timer
 * driven by a PollingContext. Other handlers save unit choices, open the next child window by
 * activity state, and copy command enabled states onto menu items.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using IxdeTec;
using System.IO;
using System.Xml.Serialization;
using System.Net;
using System.Diagnostics;
using IxdeTec.HxSizingProgramIOService;
using CustomForms;
using Measurements.UnitSystems;

public partial class MainWindow : StdMainForm {

    #region Event Handlers

    private void OpenSizingDialog( object sender, EventArgs e )
    {
        // When a PlatecoilForm is active, this command only pushes the data editor's input into it
        // and reruns its calculation; the sizing dialog path below is skipped.
        PlatecoilForm platecoil = ActiveMdiChild as PlatecoilForm;
        if (platecoil != null)
        {
            // Input is applied before RunCalculation so the calculation uses the values just
            // edited.
            dataEditorForm.ApplyInput();
            (ActiveMdiChild as PlatecoilForm).RunCalculation();
            return;
        }

        if (ActiveSizing != null)
        {
            ActiveSizing.CloseParentWindow();
            // CloseParentWindow runs first; if applyCommand is disabled afterwards, nothing else
            // happens.
            if (applyCommand.Enabled == false) return;
        }

        // Continues only when the active MDI child is the active sizing itself, so the dialog
        // never starts from another window.
        if (ActiveSizing == null || ActiveMdiChild.Equals(ActiveSizing) == false)
            return;

        ExchangerModel model = ActiveSizing.Calculation;
        if (model == null)
            return;
        // The sizing's sequence index is copied onto the model before ProjectModel receives it.
        model.SequenceIndex = ActiveSizing.SequenceIndex;

        CandidateSelector.MaxCandidates = AppSettings.MaxCandidates;
        // An open results window is closed first; its FormClosed handler below disposes it and
        // clears dataCache, so the check further down builds a fresh one.
        if (dataCache != null)
            dataCache.Close();

        projectModel = new ProjectModel(model);
        projectModel.SequenceIndex = ActiveSizing.SequenceIndex;
        projectModel.ShowDialog(this);
        // A declined dialog leaves the current windows and commands unchanged.
        if (projectModel.Accepted == false)
            return;

        MessageCollection messages = projectModel.Messages;
        IList<OutputMessageEntry> entries = messages.GetMessages();
        // Messages in the collection open the results window; if the count is zero but GetMessages
        // still returned entries, they are only listed in a modal dialog owned by the sizing.
        if (messages.Count > 0)
        {
            try
            {
                // The wait cursor is reset in finally, so it clears even if building the window
                // throws.
                UseWaitCursor = true;
                if (dataCache == null)
                {
                    dataCache = new FittingFilterForm();
                    dataCache.FormClosed += new FormClosedEventHandler(OnMeasurementsWindowClosed);
                    dataCache.Settings = new CurrencyCatalog();
                }
                dataCache.Units = UnitSystem.CreateInstance(AppSettings.DisplayUnits);
                dataCache.CurrentRow = ActiveSizing.SequenceValue;
                // Document, PendingDocument and Session are all nulled before any is set again, so
                // the form never pairs a new Document with the previous Session or
                // PendingDocument.
                dataCache.Document = null;
                dataCache.PendingDocument = null;
                dataCache.Session = null;
                dataCache.Document = model;
                dataCache.Session = messages;
                // The pending document is a model rebuilt from the sizing, which is separate from
                // the calculated model assigned as Document.
                dataCache.PendingDocument = ActiveSizing.BuildModel(true);
                dataCache.MdiParent = this;
                dataCache.Show();
                // applyCommand stays disabled while results are shown; OpenSizingDialog checks
                // that flag after CloseParentWindow.
                applyCommand.Enabled = false;
                dataCache.Focus();
            }
            finally
            {
                UseWaitCursor = false;
            }
        }
        else if (entries.Count > 0)
        {
            ListDialog dialog = new ListDialog();
            dialog.SetEntries(entries);
            dialog.ShowDialog(ActiveSizing);
        }
    }

    private void OnMeasurementsWindowClosed( object sender, FormClosedEventArgs e )
    {
        // Disposing and nulling here lets OpenSizingDialog, the settings dialog and the export
        // command all treat a null dataCache as "no results window".
        dataCache.Dispose();
        dataCache = null;
    }

    private void OnSetDrawingUnits( object sender, EventArgs e )
    {
        // The clicked item's Tag carries the UnitSystems value, and the setting is saved at once.
        UnitSystems units = (UnitSystems)(sender as ToolStripMenuItem).Tag;
        AppSettings.DrawingUnits = units;
        AppSettings.Save();
    }

    private void OnSetDisplayUnits( object sender, EventArgs e )
    {
        // Display units are read when the results window is next filled in OpenSizingDialog.
        UnitSystems units = (UnitSystems)(sender as ToolStripMenuItem).Tag;
        AppSettings.DisplayUnits = units;
        AppSettings.Save();
    }

    private void CloseActiveChild( object sender, EventArgs e )
    {
        // Menus are disabled while the child window is swapped and re-enabled at the end,
        // whichever branch runs.
        SetMenuEnabled(false);
        if (isDataOpen)
        {
            PlatecoilForm platecoil = ActiveMdiChild as PlatecoilForm;
            platecoil.Close();
            // The next window opens only if closing the data editor actually cleared isDataOpen,
            // so a cancelled close leaves the editor in place.
            if (isDataOpen == false)
                ProcessPendingState();
        }
        else if (isBusy)
        {
            (ActiveMdiChild as ModelSelectionForm).Close();
            if (isBusy == false)
                ProcessPendingState();
            // After model selection closes, the sizing is raised and pending window messages are
            // pumped with DoEvents.
            ActiveSizing.BringToFront();
            Application.DoEvents();
        }
        else
        {
            ProcessPendingState();
        }
        SetMenuEnabled(true);
    }

    private void ProcessPendingState()
    {
        // The activity saved in AppSettings decides whether the data editor or model selection
        // opens next.
        if (AppSettings.CurrentActivity == ActivityState.DataEntry)
            OpenDataEditor();
        else
            OpenModelSelection();
    }

    internal void RefreshState()
    {
        UpdateCommandState();
    }

    private void OnPlaceholderClick( object sender, EventArgs e )
    {
    }

    private void OnRefreshRequested( object sender, EventArgs e )
    {
        UpdateCommandState();
    }

    private void OnExitCloseOwnedForms( object sender, EventArgs e )
    {
        if (OwnedForms.Length > 0)
        {
            // Each visible owned form is closed before the main window closes itself.
            foreach (Form form in OwnedForms)
            {
                if (form.Visible)
                    form.Close();
            }
        }
        Close();
    }

    private void OnShowPropertiesDialog( object sender, EventArgs e )
    {
        HxSettingsForm ds = new HxSettingsForm();
        // The category panel is offered when no sizing exists or none is busy; shortcuts only when
        // no results window is open.
        ds.ShowCategoryPanel = ActiveSizing == null || !isBusy;
        ds.ShowShortcutsPanel = dataCache == null;
        ds.ShowDialog(this);
        if (ActiveSizing != null)
        {
            // The Enter-as-Tab setting is copied to the sizing and its view refreshed, because the
            // dialog may have changed it.
            ActiveSizing.UseEnterKeyAsTab = AppSettings.UseEnterKeyAsTab;
            ActiveSizing.Presenter.UpdateView();
        }
        UpdateInterface();
    }

    private void OnOpenExportDialog( object sender, EventArgs e )
    {
        // With a PlatecoilForm active, export means saving its selected record instead.
        if (ActiveMdiChild as PlatecoilForm != null)
        {
            (ActiveMdiChild as PlatecoilForm).SaveSelectedRecord();
            return;
        }

        Form ac = ActiveMdiChild;
        // Report options open only when the results window exists and is the active child.
        if (ac != dataCache || dataCache == null)
            return;

        ReportOptions options = new ReportOptions(dataCache);
        options.SubmitRequested += new EventHandler(OnSubmitToAutomation);
        options.ViewRequested += new EventHandler(OnLaunchViewer);
        options.SaveRequested += new EventHandler(OnSaveAndOpenReport);
        options.ShowInTaskbar = false;
        options.ShowDialog(this);
    }

    private void OnSaveAndOpenReport( object sender, EventArgs e )
    {
        ReportOptions options = sender as ReportOptions;
        string fileName = options.FileName;
        // The report goes to the user's chosen file; without AssemblyPolicy.AssemblyAvailable it
        // is only written.
        ReportBuilder.WriteReport(fileName, ActiveSizing, dataCache, options);
        if (AssemblyPolicy.AssemblyAvailable)
        {
            try
            {
                if (options.ConvertToPdf)
                    WordToPdfConverter.ConvertFile(fileName, ReportBuilder.GetReportFolder());
                else
                    AssemblyPolicy.ProcessAssembly(fileName, ref fileName, true);
            }
            catch (Exception ex)
            {
                // Conversion errors are reported through ErrorReporter instead of propagating to
                // the dialog.
                ErrorReporter.ReportExceptionWithSubject(ex, StringTable.Get(14216));
            }
        }
    }

    private void OnLaunchViewer( object sender, EventArgs e )
    {
        ReportOptions options = sender as ReportOptions;
        // A random file name in the report folder gives each preview its own file, so earlier
        // previews are not overwritten.
        string fileName = Path.Combine(ReportBuilder.GetReportFolder(), Path.GetRandomFileName() + StringTable.Get(14237));
        ReportBuilder.WriteReport(fileName, ActiveSizing, dataCache, options);
        try
        {
            Process process = new Process();
            process.StartInfo.FileName = fileName;
            // The verb from the string table is used when the file is started through its
            // associated program; start failures only show a message.
            process.StartInfo.Verb = StringTable.Get(14242);
            process.StartInfo.CreateNoWindow = true;
            process.Start();
        }
        catch
        {
            MessageBox.Show(StringTable.Get(14248));
        }
    }

    private void OnSubmitToAutomation( object sender, EventArgs e )
    {
        SubmitContext context = new SubmitContext();
        context.Owner = this;
        context.Options = sender as ReportOptions;
        context.Log = new StringBuilder();
        context.Client = new WebClient();

        // The server path runs only when SubmitToServer is set; any failure in it reports and
        // returns before the local report is written.
        if (context.Options.SubmitToServer)
        {
            try
            {
                PollingContext polling = new PollingContext();
                polling.Submit = context;
                context.Options.ResetProgress();
                context.Options.SetProgress(1);

                bool valid = false;
                // A sequence index of 0 skips the service check, so valid stays false and the
                // output is saved below.
                if (ActiveSizing.SequenceIndex != 0)
                {
                    using (HxSizingProgramIOClient client = new HxSizingProgramIOClient(BindingFactory.CreateBinding(AppSettings.UseSecureBinding), SecondaryEndpoint))
                    {
                        valid = client.CheckValidDrawingAutomationRunNumber(ActiveSizing.SequenceIndex);
                        client.Close();
                        context.Options.SetProgress(5);
                    }
                }
                // When the run number is not confirmed valid, input is cleared and sizing output
                // saved for the current sequence value, with progress moved from 5 to 7.
                if (!valid)
                {
                    ActiveSizing.ClearInput();
                    dataCache.SaveSizingOutput(ActiveSizing.SequenceValue, true);
                    context.Options.SetProgress(7);
                }

                WebClient webClient = new WebClient();
                List<string> request = new List<string>();
                // The request is four strings: two table entries, the sequence index as text, and
                // today's long date.
                request.AddRange(new string[] {
                    StringTable.Get(14275),
                    StringTable.Get(14292),
                    ActiveSizing.SequenceIndex.ToString(),
                    DateTime.Now.ToLongDateString() });
                // The list is serialized to XML, passed through LicenseText.DecodeText, and sent
                // as Base64 of its UTF-8 bytes.
                XmlSerializer serializer = new XmlSerializer(request.GetType());
                string payload = string.Empty;
                using (StringWriter writer = new StringWriter())
                {
                    serializer.Serialize(writer, request);
                    payload = writer.ToString();
                    payload = LicenseText.DecodeText(payload);
                    byte[] bytes = Encoding.UTF8.GetBytes(payload);
                    payload = Convert.ToBase64String(bytes);
                }
                string response = webClient.UploadString(StringTable.Get(14309), StringTable.Get(14375), payload);

                // The reply is passed through LicenseText.ResolveValue, then Base64-decoded as
                // UTF-8 to get the run number.
                string responseText = LicenseText.ResolveValue(response);
                byte[] responseBytes = Convert.FromBase64String(responseText);
                string runNumber = Encoding.UTF8.GetString(responseBytes);
                // Polling gets 30 attempts and a result address built from the run number plus a
                // table suffix.
                polling.RemainingAttempts = 30;
                polling.ResultUrl = string.Concat(runNumber, StringTable.Get(14380));

                // The status request has the same shape as the submit request, with the returned
                // run number in place of the sequence index.
                List<string> statusRequest = new List<string>();
                statusRequest.AddRange(new string[] {
                    StringTable.Get(14275),
                    StringTable.Get(14292),
                    runNumber,
                    DateTime.Now.ToLongDateString() });
                XmlSerializer statusSerializer = new XmlSerializer(statusRequest.GetType());
                polling.Payload = string.Empty;
                using (StringWriter writer = new StringWriter())
                {
                    statusSerializer.Serialize(writer, statusRequest);
                    polling.Payload = writer.ToString();
                    polling.Payload = LicenseText.DecodeText(polling.Payload);
                    byte[] bytes = Encoding.UTF8.GetBytes(polling.Payload);
                    polling.Payload = Convert.ToBase64String(bytes);
                }

                // A new timer is assigned to refreshTimer on each submission and ticks every 1000
                // ms into the polling context.
                refreshTimer = new System.Windows.Forms.Timer();
                refreshTimer.Interval = (int)TimeSpan.FromSeconds(1d).TotalMilliseconds;
                refreshTimer.Tick += new EventHandler(polling.OnTick);
                refreshTimer.Start();
            }
            catch (Exception ex)
            {
                // The exception is added to the log, mailed, and shown before returning.
                ErrorReporter.AppendExceptionDetails(ex, context.Log);
                ErrorReporter.SendErrorEmail(StringTable.Get(14385), context.Log.ToString());
                MessageBox.Show(StringTable.Get(14412), StringTable.Get(14465), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
        }

        string randomName = Path.GetRandomFileName();
        // The local report gets a random base name with the extension from the string table,
        // inside the report folder.
        string reportPath = Path.Combine(ReportBuilder.GetReportFolder(), AssemblyPolicy.ChangeExtensionOrDefault(randomName, StringTable.Get(14237)));
        ReportBuilder.WriteReport(reportPath, ActiveSizing, dataCache, context.Options);
        StringBuilder log = new StringBuilder();
        if (AssemblyPolicy.AssemblyAvailable)
        {
            log.AppendLine(StringTable.Get(14490));
            try
            {
                log.AppendLine(StringTable.Get(14544));
                // Conversion runs only if at least one of the five report sections is included;
                // otherwise only the log lines are written.
                bool convert = context.Options.IncludeDatasheet || context.Options.IncludeMaterials || context.Options.IncludeCurves || context.Options.IncludeNotes || context.Options.IncludeDrawing;
                if (convert)
                {
                    if (context.Options.ConvertToPdf)
                    {
                        // The PDF path returned by the converter is opened directly.
                        string pdfFile = WordToPdfConverter.ConvertFile(reportPath, ReportBuilder.GetReportFolder());
                        Process.Start(pdfFile);
                    }
                    else
                    {
                        AssemblyPolicy.ProcessAssembly(reportPath, ref reportPath, true);
                    }
                    log.AppendLine(StringTable.Get(14561));
                }
            }
            catch (Exception ex)
            {
                ErrorReporter.AppendExceptionDetails(ex, log);
                // On a conversion failure, the log is mailed with the current user name in the
                // subject, then the raw report is opened as a fallback.
                ErrorReporter.SendErrorEmail(string.Concat(StringTable.Get(14644), CredentialStore.Instance.Username), log.ToString());
                MessageBox.Show(StringTable.Get(14666));
                try
                {
                    Process process = new Process();
                    process.StartInfo.FileName = reportPath;
                    process.Start();
                }
                catch
                {
                    MessageBox.Show(StringTable.Get(14666));
                }
            }
        }
        else
        {
            try
            {
                // Without the assembly, the written report is opened directly.
                Process process = new Process();
                process.StartInfo.FileName = reportPath;
                process.Start();
            }
            catch
            {
                MessageBox.Show(StringTable.Get(14666));
            }
        }
    }

    private void OnNoOpClick( object sender, EventArgs e )
    {
    }

    private void OnUpdateCopyMenu( object sender, EventArgs e )
    {
        // These handlers copy each command's enabled state onto its menu or toolbar item.
        copyMenuItem.Enabled = copyCommand.Enabled;
    }

    private void OnUpdatePasteState( object sender, EventArgs e )
    {
        // Both the open menu and the second toolbar follow the paste command.
        openMenu.Enabled = pasteCommand.Enabled;
        mainToolbar2.Enabled = pasteCommand.Enabled;
    }

    private void OnUpdateDeleteMenu( object sender, EventArgs e )
    {
        deleteMenuItem.Enabled = cutCommand.Enabled;
    }

    private void OnUpdatePrintMenu( object sender, EventArgs e )
    {
        editMenu.Enabled = newButton.Enabled;
    }

    private void OnNoOpSelect( object sender, EventArgs e )
    {
    }

    private void OnRunMenuClick( object sender, EventArgs e )
    {
        // The run menu item forwards to the recent menu's click.
        recentMenu.PerformClick();
    }

    private void OnFormClosing( object sender, FormClosingEventArgs e )
    {
        // Only a close that has not been cancelled marks isClosing and releases the repository;
        // release errors are swallowed so closing goes on.
        if (e.Cancel == false)
        {
            isClosing = true;
            try
            {
                documentRepository.Release();
            }
            catch
            {
            }
        }
    }

    private void OnUpdateWindowMenu( object sender, EventArgs e )
    {
        // Command state is refreshed each time, and englishMenu is shown only while a child window
        // is active.
        UpdateCommandState();
        if (ActiveMdiChild != null)
            englishMenu.Visible = true;
        else
            englishMenu.Visible = false;
    }

    #endregion
}
