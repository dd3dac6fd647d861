/*
 * Holds the main window's handlers that open and replace the project, report and pressure-limit
 * windows, build and print or open reports, reload application data at startup, and open a
 * numbered item in a chosen version. The project window is tracked by the dataService field and
 * the isBusy and isCloseCancelled flags. CreateProjectWindow sets isBusy and disables menus, and
 * OnProjectClosed clears both flags and re-enables them. ActivateProjectWindow relies on that
 * closing path to decide whether a new window may be created. Selecting a row in the project
 * window opens a modal options dialog, whose result request builds the report in OpenDocument.
 */
#region Using Directives

using CustomForms;

using IxdeTec;
using IxdeTec.Data;
using IxdeTec.OutputReport;

using Measurements.UnitSystems;

using Common;

using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;

using IxdeTecWpf.TempPressLimit;

using System.Windows.Forms.Integration;

#endregion

public partial class MainForm2 : StdMainForm
{
  #region Internal Instance Methods

  /// <summary>
  /// Displays the pressure and temperature limit window with the default units.
  /// </summary>
  /// <param name="sender">An object.</param>
  /// <param name="e">Event arguments.</param>
  private void ShowPressureLimits(object sender, EventArgs e)
  {
    UnitSystem UnitsControl = UnitSystem.CreateInstance(AppSettings2.UnitSystemId);

    DataPointWindow UserControl = new DataPointWindow();

    // The WPF window is shown modeless from a Windows Forms application, so this call is needed
    // for it to receive keyboard input such as typed text.
    ElementHost.EnableModelessKeyboardInterop(UserControl);

    // Units come from a unit system built from the current setting on each call, so a changed
    // setting takes effect the next time the window opens.
    UserControl.PressureUnit = UnitsControl.DefaultPressuresGauge;
    UserControl.TemperatureUnit = UnitsControl.DefaultTemperature;

    UserControl.Show();
  }

  /// <summary>
  /// Builds the report and prints or opens the resulting document.
  /// </summary>
  /// <param name="sender">The report options form.</param>
  /// <param name="e">The requested page action.</param>
  private void OpenDocument(object sender, PageEventArgs e)
  {
    // The target path depends on both the dialog's output path and the requested page action.
    Func<string, string> getTargetPath = path => GetTargetPath(path, e);
    string fileName = string.Empty;
    ReportOptionsForm optionsForm = sender as ReportOptionsForm;
    fileName = getTargetPath(optionsForm.OutputPath);

    ReportWriter2.BuildReport(fileName, optionsForm, optionsForm.Context, optionsForm.Environment);

    if (e.Page == ActionKind.Print)
    {
      try
      {
        Process process = new Process();
        process.StartInfo.FileName = fileName;
        // Starts the document through the shell with a verb taken from the string table. Both the
        // success and the failure branch return, so a print request never reaches the open or save
        // handling.
        process.StartInfo.Verb = StringTable.GetText2(14263);
        process.StartInfo.CreateNoWindow = true;
        process.Start();
        return;
      }
      catch
      {
        MessageBox.Show(StringTable.GetText2(14269));
        return;
      }
    }

    if (e.Page == ActionKind.Open)
    {
      bool useShell = true;

      // When the assembly policy is available, it handles the document and the shell launch is
      // skipped. If it throws, the error is reported and useShell stays true, so the file is
      // opened through the shell as a fallback.
      if (AssemblyPolicy.AssemblyAvailable)
      {
        try
        {
          // fileName is passed both by value and by ref, so the call may replace the path that the
          // shell fallback would use.
          AssemblyPolicy.ProcessAssembly(fileName, ref fileName, true);
          useShell = false;
        }
        catch (Exception ex)
        {
          ErrorReporter.Report(ex, StringTable.GetText2(14237));
        }
      }

      if (useShell)
      {
        try
        {
          Process process = new Process();
          process.StartInfo.FileName = fileName;
          process.Start();
        }
        catch
        {
          MessageBox.Show(StringTable.GetText2(14472));
        }
      }
    }
    else if (e.Page == ActionKind.Save && AssemblyPolicy.AssemblyAvailable)
    {
      try
      {
        // For a save, the document is only passed on when the policy is available, with the flag
        // false, unlike the open case. When the policy is absent, saving ends with the built file.
        AssemblyPolicy.ProcessAssembly(fileName, ref fileName, false);
      }
      catch (Exception ex)
      {
        ErrorReporter.Report(ex, StringTable.GetText2(14237));
      }
    }
  }

  private void OnWindowOpened(object sender, EventArgs e)
  {
    // Unhooks before hooking, so repeated open events for the same form still end with a single
    // hook, provided UnhookForm accepts a form that is not hooked.
    windowManager.UnhookForm(sender as Form);
    windowManager.HookForm(sender as Form);
  }

  private void RemoveFromWindowManager(object sender, FormClosedEventArgs e)
  {
    windowManager.UnhookForm(sender as Form);
  }

  /// <summary>
  /// Opens the project window, replacing an open one.
  /// </summary>
  /// <param name="sender">An object.</param>
  /// <param name="e">Event arguments.</param>
  private void ActivateProjectWindow(object sender, EventArgs e)
  {
    try
    {
      // Tools are disabled for the whole switch, and the finally block turns them back on even if
      // closing or creating the window throws.
      SetToolsEnabled(false);

      if (this.isBusy == true)
      {
        ConversionForm ReportForm = this.ActiveMdiChild as ConversionForm;

        if (ReportForm != null)
        {
          // Closing runs ConfirmProjectClose and, if not cancelled, OnProjectClosed, which clears
          // isBusy. The recheck below therefore creates a new window only when the old one really
          // closed. If the user cancelled, the existing window is brought to the front instead.
          ReportForm.Close();
        }

        if (this.isBusy == false)
        {
          CreateProjectWindow();
        }

        this.dataService.BringToFront();
        Application.DoEvents();
      }
      else
      {
        CreateProjectWindow();
      }
    }
    finally
    {
      SetToolsEnabled(true);
    }
  }

  private void CreateProjectWindow()
  {
    ToolStripMenuItem ResultsButton = fileMenuItem;

    // The file menu and close-all stay disabled while a project window is open. OnProjectClosed
    // turns them back on.
    ResultsButton.Enabled = false;

    closeAllMenuItem.Enabled = false;

    this.Cursor = Cursors.WaitCursor;

    // The page user name is changed only when the user company has non-empty initials; otherwise
    // it keeps its earlier value.
    if (!String.IsNullOrEmpty(Company.Companies[CompanyId.UserCompany].initials))
    {
      PageModel.UserName = Company.Companies[CompanyId.UserCompany].initials;
    }

    // Create the project window.
    dataService = new ConversionForm(UnitSystem.CreateInstance(AppSettings2.UnitSystemId));

    this.dataService.SetBusyState(IsLocked);

    dataService.FormClosed += new FormClosedEventHandler(OnProjectClosed);

    dataService.FormClosing += new FormClosingEventHandler(ConfirmProjectClose);

    dataService.SelectionChanged += new EventHandler<PairEventArgs<CalculationInput, CalculationResult>>(ShowDetailDialog);

    windowManager.HookForm(dataService);

    // Marks a project window as open, which is the state ActivateProjectWindow checks.
    this.isBusy = true;

    // Set the MDI parent.
    dataService.MdiParent = this;

    // Show it.
    dataService.Show();

    // Resets the wait cursor set above. If the constructor or Show throws, the wait cursor stays.
    this.Cursor = Cursors.Default;
  }

  /// <summary>
  /// Shows the report options for the selected input and result.
  /// </summary>
  /// <param name="sender">The project window.</param>
  /// <param name="e">The selected input and result.</param>
  private void ShowDetailDialog(object sender, PairEventArgs<CalculationInput, CalculationResult> e)
  {
    ConversionForm projectForm = sender as ConversionForm;

    // The dialog is modal and disposed after it closes. Its result request is handled by
    // OpenDocument while it is shown.
    using (ReportOptionsForm optionsForm = new ReportOptionsForm(e.First, e.Second, projectForm))
    {
      optionsForm.ResultRequested += new EventHandler<PageEventArgs>(OpenDocument);
      optionsForm.ShowInTaskbar = false;
      optionsForm.ShowDialog();
    }
  }

  /// <summary>
  /// Asks whether changes of the project window are kept before it closes.
  /// </summary>
  /// <param name="sender">A form object.</param>
  /// <param name="e">Form closing event.</param>
  private void ConfirmProjectClose(object sender, FormClosingEventArgs e)
  {
    // Nothing is asked if there is no live project window or no edit command.
    if (this.dataService == null || this.dataService.IsDisposed || this.editCommand == null)
    {
      return;
    }

    DialogResult DefaultNumberPressedDialogResult = DialogResult.OK;

    // The question is asked only when all three hold: the window is read-only, editing is enabled
    // and IsLocked is true. Otherwise the close proceeds silently.
    if (!this.dataService.IsReadOnly || !this.editCommand.Enabled || !IsLocked)
    {
      return;
    }

    DefaultNumberPressedDialogResult = MessageBox.Show(StringTable.GetText2(13314), StringTable.GetText2(13403), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

    if (DefaultNumberPressedDialogResult == DialogResult.Yes)
    {
      // Yes keeps the close going after refreshing the data. Item number 0 loads fresh input, and
      // any other number reloads the current item. No closes without either step.
      int itemNumber = this.dataService.ItemNumber;

      if (itemNumber.Equals(0))
      {
        this.dataService.LoadNewInput();
        return;
      }

      this.dataService.ReloadCurrentInput();
      return;
    }

    if (DefaultNumberPressedDialogResult == DialogResult.Cancel)
    {
      // Cancel stops the close and records it in isCloseCancelled, which OnProjectClosed and
      // OpenVersionWindow reset.
      e.Cancel = true;

      this.isCloseCancelled = true;
    }
  }

  /// <summary>
  /// Expects that the method is called from the project window.
  /// </summary>
  /// <param name="sender">A form object.</param>
  /// <param name="e">Form closed event args.</param>
  private void OnProjectClosed(object sender, FormClosedEventArgs e)
  {
    this.windowManager.UnhookForm(sender as Form);

    ToolStripMenuItem ResultsButton = fileMenuItem;

    ResultsButton.Enabled = true;

    closeAllMenuItem.Enabled = true;

    // Clearing isBusy lets ActivateProjectWindow create a new project window.
    this.isBusy = false;
    this.isCloseCancelled = false;
  }

  /// <summary>
  /// Opens the report window, replacing an open one.
  /// </summary>
  /// <param name="sender">An object.</param>
  /// <param name="e">Event arguments.</param>
  private void ActivateReportWindow(object sender, EventArgs e)
  {
    try
    {
      SetToolsEnabled(false);

      if (this.isLoaded == true)
      {
        HeatExchangerForm ReportForm = this.ActiveMdiChild as HeatExchangerForm;

        if (ReportForm != null)
        {
          ReportForm.Close();
        }

        // Rechecks isLoaded after closing the active report form, so a new report window is shown
        // only if closing changed that state. Otherwise the current activeReport is brought
        // forward.
        if (this.isLoaded == false)
        {
          ShowDocumentWindow();
        }

        this.activeReport.BringToFront();
        Application.DoEvents();
      }
      else
      {
        ShowDocumentWindow();
      }
    }
    finally
    {
      SetToolsEnabled(true);
    }
  }

  private void SetToolsEnabled(bool enabled)
  {
    logoButton.Enabled = enabled;
    newCommand.Enabled = enabled;
    // The open-project item and the main tool strip follow the enabled flag only while IsLocked is
    // true; otherwise they are always disabled.
    openProjectItem.Enabled = IsLocked ? enabled : false;
    mainToolStrip.Enabled = IsLocked ? enabled : false;
  }

  /// <summary>
  /// Reads the settings, lookup data and company information.
  /// </summary>
  internal void LoadApplicationData()
  {
    // Progress starts at 0 and is advanced through AdvanceProgress with a step of 12 after each
    // loading stage.
    double progress = 0d;
    double step = 12d;
    Action advanceProgress = () => progress = AdvanceProgress(progress, step);

    sbarPrg0.Visible = true;
    // Caches, settings, companies and currencies are emptied before reloading, so repeated calls
    // start from a clear state.
    CacheRegistry.ResetCaches();
    advanceProgress();
    Localizer.ClearCache();
    LcdLoader.Load();
    TranslationCache.ClearAll();
    AppSetting.Settings.Clear();
    IxdeTec.Data.Company.Companies.Clear();
    CurrencyItem.AllCurrencies.Clear();
    advanceProgress();
    CurrencyItem.LoadCurrencies();

    if (itemFilter == null)
    {
      itemFilter = new Func<CurrencyItem, bool>(IsCurrencySelected);
    }

    // Only when no loaded currency passes IsCurrencySelected, and the setting named by the string
    // table has no value, is the currency assigned from that setting.
    if (CurrencyItem.AllCurrencies.Count(itemFilter) == 0)
    {
      if (!AppSettings2.HasValue(StringTable.GetText2(15454)))
      {
        AppSettings2.Currency = AppSettings2.ReadValue(StringTable.GetText2(15454));
      }
    }

    advanceProgress();
    AppSetting.LoadSettings();
    advanceProgress();
    FluidRepository.ReloadAllFluids();
    advanceProgress();

    Company Company = null;
    try
    {
      // The user company is read from its XML file when the file exists and can be deserialized.
      // Any failure shows a message and leaves Company null, which selects the region defaults
      // below.
      if (File.Exists(CompanyOptionsPanel.CompanyDataPath))
      {
        XmlSerializer xmlSerializer = new XmlSerializer(typeof(Company));
        using (XmlReader xmlReader = XmlReader.Create(File.Open(CompanyOptionsPanel.CompanyDataPath, FileMode.Open, System.IO.FileAccess.Read, FileShare.ReadWrite)))
        {
          if (xmlSerializer.CanDeserialize(xmlReader))
          {
            Company = (Company)xmlSerializer.Deserialize(xmlReader);
          }
        }
      }
    }
    catch (InvalidOperationException)
    {
      MessageBox.Show(StringTable.GetText2(15463));
    }
    catch (Exception)
    {
      MessageBox.Show(StringTable.GetText2(15463));
    }

    // The region decides which base company is registered as the global company. For a region
    // outside these four, no global company is added and the user company is copied from an empty
    // Company.
    if (Company == null)
    {
      new CurrencyRepository();
      Company CompanyBase = new Company();
      if (AppSettings2.Region.Equals(Regions.US))
      {
        CompanyBase = Company.BaseCompany;
        Company.Companies.Add(CompanyId.GlobalCompany, Company.BaseCompany);
      }
      else if (AppSettings2.Region.Equals(Regions.EU))
      {
        CompanyBase = Company.VanersborgCompany;
        Company.Companies.Add(CompanyId.GlobalCompany, Company.VanersborgCompany);
      }
      else if (AppSettings2.Region.Equals(Regions.CN))
      {
        CompanyBase = Company.BeijingCompany;
        Company.Companies.Add(CompanyId.GlobalCompany, Company.BeijingCompany);
      }
      else if (AppSettings2.Region.Equals(Regions.IN))
      {
        CompanyBase = Company.PuneCompany;
        Company.Companies.Add(CompanyId.GlobalCompany, Company.PuneCompany);
      }

      // The user company copies the base company's address and contact fields but starts with
      // empty initials and email.
      Company = new Company
      {
        companyName = CompanyBase.companyName,
        initials = string.Empty,
        email = string.Empty,
        address1 = CompanyBase.address1,
        address2 = CompanyBase.address2,
        address3 = CompanyBase.address3,
        city = CompanyBase.city,
        state = CompanyBase.state,
        postalCode = CompanyBase.postalCode,
        country = CompanyBase.country,
        phone = CompanyBase.phone,
        fax = CompanyBase.fax
      };
    }

    Company.Companies.Add(CompanyId.UserCompany, Company);

    advanceProgress();
    UpdateModelButton();
    advanceProgress();

    // A null entry means the setting is absent, and metric prefixes are then left unchanged.
    AppSetting Value = AppSetting.Settings[StringTable.GetText2(15536)];
    if (Value != null)
    {
      AppSettings2.UseMetricPrefixes = true;
      if (AppSettings2.HasValue(StringTable.GetText2(15545)))
      {
        AppSettings2.MetricPrefixes = Value.MatchesValue(StringTable.GetText2(4018));
      }
    }

    AppSettings2.ApplySettings();
    advanceProgress();

    ReportWriter2.HideBrand = false;
    AppSetting Value2 = AppSetting.Settings[StringTable.GetText2(15554)];

    if (Value2 != null)
    {
      int result = Value2.AsInt();

      // A stored value is applied only if it names a defined HeaderFooterStyle. For example, an
      // undefined number such as 99 keeps the current style. Unset then hides the brand.
      if (Enum.IsDefined(typeof(HeaderFooterStyle), result))
      {
        ReportWriter2.HeaderFooter = (HeaderFooterStyle)result;
      }
    }

    if (ReportWriter2.HeaderFooter == HeaderFooterStyle.Unset)
    {
      ReportWriter2.HideBrand = true;
    }

    advanceProgress();
    bool flag = AppSetting.Settings[StringTable.GetText2(15572)].MatchesValue(StringTable.GetText2(4018));
    if (!flag)
    {
      // The cascade item is removed when the setting does not match, and otherwise inserted at the
      // top once, without creating a duplicate.
      rulerMenuItem.DropDownItems.Remove(cascadeMenuItem);
    }
    else if (!rulerMenuItem.DropDownItems.Contains(cascadeMenuItem))
    {
      rulerMenuItem.DropDownItems.Insert(0, cascadeMenuItem);
    }

    advanceProgress();
    arrangeMenuItem.Visible = false;
    bool flag2 = AppSetting.Settings[StringTable.GetText2(15603)].MatchesValue(StringTable.GetText2(4018));
    if (flag2)
    {
      arrangeMenuItem.Visible = true;
    }

    advanceProgress();
    PopulateVersionList();
    this.CreateDocumentForm();
    // progress is set to the step value before the final advance.
    progress = step;
    advanceProgress();
    this.UseWaitCursor = false;
    this.Cursor = Cursors.Default;
    this.Refresh();
    sbarPrg0.Visible = false;

    if (PostToUiContext)
    {
      SynchronizationContext context = UIContext;
      // Post queues HandlePostedStartup on the UI context asynchronously, so it runs after this
      // method returns.
      context.Post(new SendOrPostCallback(HandlePostedStartup), null);
    }
  }

  internal void PopulateVersionList()
  {
    regionComboBox.Items.Clear();

    // Items are added in a fixed order, and the third version is offered only when the fourth flag
    // is set.
    regionComboBox.Items.Add(new RecallVersionHolder(RecallVersion.ConductorIII));

    regionComboBox.Items.Add(new RecallVersionHolder(RecallVersion.ConductorII));

    regionComboBox.SelectedItem = RecallVersion.ConductorIII;

    if (AppSetting.IsFourthFlagSet)
    {
      regionComboBox.Items.Add(new RecallVersionHolder(RecallVersion.ConductorIIPlatecoil));
    }
  }

  private void HandleEnterKey(object sender, KeyEventArgs e)
  {
    if (e.KeyCode == Keys.Return)
    {
      // Pressing Enter in the box acts like clicking the go button.
      goButton.PerformClick();
    }
  }

  /// <summary>
  /// Opens the entered item in the selected version, bringing a matching window to the front.
  /// </summary>
  /// <param name="sender">An object.</param>
  /// <param name="e">Event arguments.</param>
  private void OpenVersionWindow(object sender, EventArgs e)
  {
    int itemNumber;
    RecallVersionHolder selectedVersion = regionComboBox.SelectedItem as RecallVersionHolder;

    this.isCloseCancelled = false;

    // The box must hold a whole number and a version must be selected. For example, "12a" fails
    // parsing and only the warning is shown.
    if (!int.TryParse(optionsBox.Text, out itemNumber) || selectedVersion == null)
    {
      MessageBox.Show(StringTable.GetText2(15618), StringTable.GetText2(15638), MessageBoxButtons.OK, MessageBoxIcon.Hand);
      return;
    }

    RecallInfo recallInfo = new RecallInfo(itemNumber, selectedVersion.Version, false);

    // The first child form of the matching type is brought to the front: the heat exchanger form
    // for the two Conductor versions, or the conversion form for Platecoil. The input is loaded in
    // every case.
    foreach (Form childForm in MdiChildren)
    {
      if (recallInfo.Version == RecallVersion.ConductorIII || recallInfo.Version == RecallVersion.ConductorII)
      {
        if (childForm is HeatExchangerForm)
        {
          childForm.BringToFront();
          break;
        }
      }
      else if (recallInfo.Version == RecallVersion.ConductorIIPlatecoil && childForm is ConversionForm)
      {
        childForm.BringToFront();
        break;
      }
    }

    this.LoadInput(recallInfo, true);
  }

  #endregion
}
