/*
 * Handles the main window's menu and toolbar commands for its MDI children: opening a details
 * window from the active report, switching unit systems, closing documents, showing options, and
 * writing a report to a file, a temporary file or an external viewer. ShowDetailsWindow runs a
 * modal ActiveDocument dialog and, when it returns results, loads them into the single details
 * window held in detailsForm. OnDetailsFormClosed disposes that window and clears the field, so
 * the next request builds a new one. ShowPreviewDialog wires the three report handlers to an
 * OutputReportForm, and each handler first writes the report through ReportWriter2.BuildReport
 * before using the file. UpdateMenuStates enables commands according to which kind of child is
 * active, and the Sync handlers copy those states onto other items.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Measurements.UnitSystems;
using CustomForms;

public partial class MainForm2 : StdMainForm {

  #region Event handling

  /// <summary>
  /// A ConversionForm child handles the request itself. Otherwise the dialog runs only when the
  /// active report is the active child and has a current calculation.
  /// </summary>
  void ShowDetailsWindow(object sender, EventArgs e) {
    if (ActiveMdiChild as ConversionForm != null) {
      dataService.CloseHostForm();
      (ActiveMdiChild as ConversionForm).StartCalculation();
      return;
    }
    if (activeReport != null) {
      activeReport.CloseOwnerWindow();
      if (!windowManager.Enabled)
        return;
    }
    if (activeReport == null || !this.ActiveMdiChild.Equals(activeReport))
      return;
    var xmlData = activeReport.CurrentCalculation;
    if (xmlData == null)
      return;
    xmlData.SequenceNumber = activeReport.NumberValue;
    CandidateSelector.MaxCandidates = AppSettings2.CalculationMode;
    if (detailsForm != null)
      detailsForm.Close();
    activeDocument = new ActiveDocument(xmlData);
    activeDocument.NumberValue = activeReport.NumberValue;
    activeDocument.ShowDialog(this);
    if (!activeDocument.Accepted)
      return;
    var result = activeDocument.Result;
    var productsList = result.GetMessages();
    // Results go to the details window. With no results but with messages, the messages are shown
    // in an ErrorDialog instead, and with neither nothing happens.
    if (result.Count > 0) {
      try {
        this.UseWaitCursor = true;
        if (detailsForm == null) {
          detailsForm = new ExchangerDataForm();
          detailsForm.FormClosed += new FormClosedEventHandler(OnDetailsFormClosed);
          detailsForm.ModelSelector = new CurrencyRepository();
        }
        detailsForm.Units = UnitSystem.CreateInstance(AppSettings2.ActiveUnitSystem);
        detailsForm.LayoutIndex = activeReport.DisplayedNumber;
        // All three are cleared before any is set, so no new value is applied while another still
        // holds the previous run's object.
        detailsForm.PrimaryLayout = null;
        detailsForm.SecondaryLayout = null;
        detailsForm.Editor = null;
        detailsForm.PrimaryLayout = xmlData;
        detailsForm.Editor = result;
        detailsForm.SecondaryLayout = activeReport.GetNormalRunCalc();
        detailsForm.MdiParent = this;
        detailsForm.Show();
        windowManager.Enabled = false;
        detailsForm.Focus();
      }
      finally {
        // The finally block restores the cursor even if setting up the window throws.
        this.UseWaitCursor = false;
      }
      return;
    }
    if (productsList.Count > 0) {
      var form = new ErrorDialog();
      form.SetMessages(productsList);
      form.ShowDialog(activeReport);
    }
  }

  void OnDetailsFormClosed(object sender, FormClosedEventArgs e) {
    detailsForm.Dispose();
    detailsForm = null;
  }

  /// <summary>
  /// The clicked item's Tag must hold a UnitSystems value; the cast throws for any other sender or
  /// tag. The choice is saved at once.
  /// </summary>
  void SetEditUnits(object sender, EventArgs e) {
    UnitSystems selection;

    selection = (UnitSystems)((ToolStripMenuItem)sender).Tag;

    AppSettings2.EditUnitSystem = selection;
    AppSettings2.Save();
  }

  void SetDisplayUnits(object sender, EventArgs e) {
    UnitSystems selection;

    selection = (UnitSystems)((ToolStripMenuItem)sender).Tag;

    AppSettings2.ActiveUnitSystem = selection;
    AppSettings2.Save();
  }

  void CloseActiveDocument(object sender, EventArgs e) {
    // Tools stay disabled while a child closes and are enabled again at the end.
    SetToolsEnabled(false);
    if (isBusy) {
      (ActiveMdiChild as ConversionForm).Close();
      // The flag is checked again after Close; if closing cleared it, a replacement window is
      // opened.
      if (!isBusy)
        EnsureDetailsVisible();
    }
    else if (isLoaded) {
      (ActiveMdiChild as HeatExchangerForm).Close();
      if (!isLoaded)
        EnsureDetailsVisible();
      activeReport.BringToFront();
      // Pending messages are processed so the report is drawn in front before the tools are
      // enabled again.
      Application.DoEvents();
    }
    else
      EnsureDetailsVisible();
    SetToolsEnabled(true);
  }

  void EnsureDetailsVisible() {
    // The Custom choice opens a project window, and any other choice opens a document window.
    if (AppSettings2.UnitChoice == UnitSystemChoice.Custom)
      CreateProjectWindow();
    else
      ShowDocumentWindow();
  }

  internal void RefreshMenuState() {
    UpdateMenuStates();
  }

  void OnNoOpClick(object sender, EventArgs e) {
  }

  void OnChildActivated(object sender, EventArgs e) {
    UpdateMenuStates();
  }

  void CloseOwnedForms(object sender, EventArgs e) {
    Form[] ownedForms;
    Form ownedForm;

    ownedForms = OwnedForms;
    for (int i = 0; i < ownedForms.Length; i++) {
      ownedForm = ownedForms[i];
      if (ownedForm.Visible) { ownedForm.Close(); }
    }
    this.Close();
  }

  void ShowAppOptionsDialog(object sender, EventArgs e) {
    AppOptionsForm f = new AppOptionsForm();
    // The settings panel appears only when no report is loaded, and the extra panel only when no
    // details window exists.
    f.ShowSettingsPanel = (activeReport == null || !isLoaded);
    f.ShowExtraPanel = detailsForm == null;
    DialogResult result = f.ShowDialog(this);

    // Whatever the dialog returns, the Enter-key setting is applied again and the inputs are
    // recalculated.
    if (activeReport != null) {
      activeReport.UseEnterKeyAsTab = AppSettings2.UseEnterKeyAsTab;
      activeReport.Inputs.Calculate();
    }
    UpdateTitle();
  }

  void ShowPreviewDialog(object sender, EventArgs e) {
    if (ActiveMdiChild as ConversionForm != null) {
      (ActiveMdiChild as ConversionForm).SubmitRequest();
      return;
    }

    var form = ActiveMdiChild;
    var spreadsheetForm = this.detailsForm;
    // Only the details window gets the output dialog. Its Cancel, Apply and Save events lead to
    // the temporary export, the export to a chosen path and the external viewer.
    if (spreadsheetForm != null && form == spreadsheetForm) {
      OutputReportForm f = new OutputReportForm(detailsForm);
      f.ShowInTaskbar = false;
      f.CancelRequested += new EventHandler(OpenTemporaryExport);

      f.ApplyRequested += new EventHandler(ExportDocument);

      f.SaveRequested += new EventHandler(OpenInExternalViewer);

      f.ShowDialog(this);
      return;
    }
  }

  void OpenInExternalViewer(object sender, EventArgs e) {

    string path = "";
    OutputReportForm sendMenu;

    sendMenu = sender as OutputReportForm;
    // A random file name in the temp folder keeps repeated requests from overwriting each other.
    path = Path.Combine(ReportWriter2.CreateTempFolder(), Path.GetRandomFileName() + StringTable.GetText2(14258));
    ReportWriter2.BuildReport(path, activeReport, detailsForm, sendMenu);
    try {
      Process p1 = new Process();
      p1.StartInfo.FileName = path;
      // The file is opened with a shell verb from the string table. A failure to start it shows a
      // message and is not rethrown.
      p1.StartInfo.Verb = StringTable.GetText2(14263);
      p1.StartInfo.CreateNoWindow = true;
      p1.Start();
    }
    catch {
      MessageBox.Show(StringTable.GetText2(14269));
    }
  }

  void ExportDocument(object sender, EventArgs e) {
    string savePath = "";
    OutputReportForm sendMenu = sender as OutputReportForm;

    savePath = sendMenu.OutputPath;
    ReportWriter2.BuildReport(savePath, activeReport, detailsForm, sendMenu);
    if (AssemblyPolicy.AssemblyAvailable) {
      try {
        // The path is passed by reference, so processing may replace it. Errors are reported and
        // not rethrown.
        AssemblyPolicy.ProcessAssembly(savePath, ref savePath, false);
      }
      catch (System.Exception Ex) {
        ErrorReporter.Report(Ex, StringTable.GetText2(14237));
      }
    }
  }

  void OpenTemporaryExport(object sender, EventArgs e) {
    string saveName;
    string savePath;

    StringBuilder sb;
    OutputReportForm sendMenu;

    sendMenu = sender as OutputReportForm;
    saveName = Path.GetRandomFileName();
    savePath = Path.Combine(ReportWriter2.CreateTempFolder(), AssemblyPolicy.ChangeExtensionOrDefault(saveName, StringTable.GetText2(14258)));
    ReportWriter2.BuildReport(savePath, activeReport, detailsForm, sendMenu);
    // The builder records each step reached, so a failure report shows how far processing got.
    sb = new StringBuilder();
    if (AssemblyPolicy.AssemblyAvailable) {
      sb.AppendLine(StringTable.GetText2(14296));
      try {
        sb.AppendLine(StringTable.GetText2(14350));
        AssemblyPolicy.ProcessAssembly(savePath, ref savePath, true);
        sb.AppendLine(StringTable.GetText2(14367));
      }
      catch (System.Exception ex) {
        ErrorReporter.Report(ex, sb);
        ErrorReporter.Report(sb.ToString(), StringTable.GetText2(14450) + CredentialStore.SharedInstance.UserName);
        MessageBox.Show(StringTable.GetText2(14472));
        try {
          Process p2 = new Process();
          // If processing fails, the file at the path it left is still opened directly.
          p2.StartInfo.FileName = savePath;
          p2.Start();
        }
        catch {
          MessageBox.Show(StringTable.GetText2(14472));
        }
      }
      return;
    }
    // With no assembly available, the written file is opened without processing.
    try {
      Process p = new Process();
      p.StartInfo.FileName = savePath;
      p.Start();
    }
    catch {
      MessageBox.Show(StringTable.GetText2(14472));
    }

  }

  void OnSpacerClick(object sender, EventArgs e) {
  }

  void OnDefaultActionClick(object sender, EventArgs e) {
    defaultMenuItem.PerformClick();
  }

  # endregion

  private void SyncFileMenuState(object sender, EventArgs e) {
    // The Sync handlers copy one item's enabled state onto another, after UpdateMenuStates has set
    // the sources.
    editMenuItem.Enabled = newCommand.Enabled;
  }

  private void SyncEditMenuState(object sender, EventArgs e) {
    editMenuItem2.Enabled = openProjectItem.Enabled;
    mainToolStrip.Enabled = openProjectItem.Enabled;
  }

  private void SyncViewMenuState(object sender, EventArgs e) {
    toolsMenuItem.Enabled = closeCommand.Enabled;
  }

  private void SyncHelpMenuState(object sender, EventArgs e) {
    exitMenuItem.Enabled = saveToolButton.Enabled;
  }

  private void OnUnusedClick(object sender, EventArgs e) {
  }

  private void OnMainFormClosing2(object sender, FormClosingEventArgs e) {
    // Runs only when no handler cancelled the close. Errors from the monitor refresh are ignored
    // so they cannot block closing.
    if (!e.Cancel) {
      isClosed = true;
      try { activityMonitor.Refresh(); }
      catch { }
    }
  }

  private void UpdateRecentMenuVisibility(object sender, EventArgs e) {
    UpdateMenuStates();
    recentMenuItem.Visible = ActiveMdiChild != null;
  }

  private void UpdateMenuStates() {
    // The report menu starts disabled and is enabled again only when the details window is active.
    ToolStripMenuItem docWindows = reportMenuItem;

    bool docWindowsEnabled = false;
    docWindows.Enabled = docWindowsEnabled;

    // The loop runs once, and each break ends it, so only the first matching child kind sets the
    // states: no child, then the report, the details window, a ConversionForm, and anything else.
    while (true) {

      if (ActiveMdiChild == null) {
        offlineOptions.Enabled = false;
        editCommand.Enabled = false;
        closeCommand.Enabled = false;
        newCommand.Enabled = true;
        break;

      }
      if (activeReport != null && ActiveMdiChild.Equals(activeReport)) {
        {
          offlineOptions.Enabled = true;
          editCommand.Enabled = IsLocked && true;
          // Close needs a positive number and an enabled edit command; with DisplayedNumber 0 it
          // stays disabled even when locked.
          closeCommand.Enabled = (activeReport.DisplayedNumber > 0) && editCommand.Enabled;
          newCommand.Enabled = true;
          languageItem.Enabled = true;

          break;
        }
      }

      if (detailsForm != null && ActiveMdiChild.Equals(detailsForm)) {
        closeCommand.Enabled = IsLocked;
        offlineOptions.Enabled = false;
        editCommand.Enabled = false;
        newCommand.Enabled = false;
        reportMenuItem.Enabled = true;
        languageItem.Enabled = false;

        break;
      }

      if (ActiveMdiChild as ConversionForm != null) {
        offlineOptions.Enabled = true;
        editCommand.Enabled = IsLocked;
        closeCommand.Enabled = (ActiveMdiChild as ConversionForm).ItemNumber > 0 && editCommand.Enabled;
        newCommand.Enabled = true;
        languageItem.Enabled = true;

        break;
      }

      closeCommand.Enabled = false;
      SetToolsEnabled(true);
      break;
    }
    // The window menu follows the edit command's final state in every case.
    windowMenuItem.Enabled = editCommand.Enabled;
  }
}
