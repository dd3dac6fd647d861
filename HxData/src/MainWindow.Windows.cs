/*
 * Handles the main window's MDI child windows and dialogs: a modal channel editor, a modeless WPF
 * data point window, the data editor form, model selection, report output, and reloading company
 * data and settings. Opening the data editor wires its closing, closed and unit-changed events
 * back here. Unit-changed opens a CalculationOptions dialog, whose DocumentRequested event reaches
 * OpenDocument, which writes a report and then prints, views or saves it. The flags isDataOpen and
 * isBusy record whether the editor or model selection window is open, so the Activate handlers can
 * close and reopen them. applyCommand is attached to each child form as it opens and detached when
 * it closes.
 */
using CustomForms;
using IxdeTec;
using IxdeTec.Data;
using Measurements.UnitSystems;
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using System.Xml;
using System.Xml.Serialization;
using IxdeTecWpf.TempPressLimit;
using HxRemoting;

public partial class MainWindow : CustomForms.StdMainForm
{
    /// <summary>
    /// Builds the channel editor from current settings, with the calibrated and initialized flags
    /// starting false, and shows it modally with this window as owner.
    /// </summary>
    private void ShowOptionsDialog2(object a, EventArgs b)
    {
        ChannelEditorForm editor = new ChannelEditorForm();

        editor.ControlsEnabled = AreControlsEnabled;

        editor.Region = AppSettings.Region;

        editor.UseRegionEndpoint = IsStagingMode;

        editor.IsRunning = AppSettings.IsRunning;

        editor.MaximizeBox = false;
        editor.ShowInTaskbar = false;
        editor.MinimizeBox = false;

        editor.IsCalibrated = false;
        editor.IsInitialized = false;

        // Obsolete entries are shown only when the report header style is the one compared here.
        editor.ShowObsolete = (ReportBuilder.ReportHeaderStyle == IxdeTec.OutputReport.HeaderFooterStyle.Dorrevia);

        // A sequence built from dataCache is passed only when the active MDI child is a
        // FittingFilterForm; otherwise the editor gets none.
        if (ActiveMdiChild is FittingFilterForm)
        {
            HxRemoting.Output.OutputSequencing sequencing = dataCache.BuildOutputSequence();
            editor.ShowSequencing(sequencing);
        }

        editor.ShowDialog(this);
    }

    private void ShowDataPointWindow(object a, EventArgs b)
    {
        // The unit system is created once from the current setting name, so an open window keeps
        // its units if the setting changes later.
        UnitSystem units = UnitSystem.CreateInstance(AppSettings.UnitSystemName);

        DataPointWindow dpw = new IxdeTecWpf.TempPressLimit.DataPointWindow();

        // A WPF window shown modelessly from a WinForms application needs this interop call to
        // receive keyboard input correctly.
        ElementHost.EnableModelessKeyboardInterop(dpw);

        dpw.PressureUnit = units.DefaultPressuresGauge;
        dpw.TemperatureUnit = units.DefaultTemperature;

        dpw.Show();
    }

    /// <summary>
    /// Requires the sender to be the CalculationOptions dialog, because its report name, inputs and
    /// costing feed the report. The report is always written first, so print, view and save all
    /// work on the same file.
    /// </summary>
    private void OpenDocument(object a, ItemEventArgs b)
    {
        ActionContext context = new ActionContext();
        context.Args = b;

        Func<string, string> getPath = new Func<string, string>(context.GetDocumentPath);
        string path = string.Empty;

        CalculationOptions options = a as CalculationOptions;

        path = getPath(options.ReportName);

        ReportBuilder.CreateReport(path, options, options.Inputs, options.Costing);

        if (b.Item == DocumentAction.Print)
        {
            try
            {
                Process printProcess = new Process();
                printProcess.StartInfo.FileName = path;

                printProcess.StartInfo.CreateNoWindow = true;
                // The "print" verb asks the shell to print the file with the program registered
                // for its type; any failure starting the process is caught and reported in a
                // message box.
                printProcess.StartInfo.Verb = "print";
                printProcess.Start();
            }
            catch
            {
                MessageBox.Show("Unable to print document. No default program for opening PDF documents found.");
            }
        }
        else if (b.Item == DocumentAction.View)
        {
            // useProcess stays true unless AssemblyPolicy processing succeeds, so either an
            // unavailable policy or an exception from it falls back to opening the file with its
            // default program.
            bool useProcess = true;

            if (AssemblyPolicy.AssemblyAvailable)
            {
                try
                {
                    // path is passed both as input and by ref, so the call can replace it before
                    // the fallback uses it.
                    AssemblyPolicy.ProcessAssembly(path, ref path, true);
                    useProcess = false;
                }
                catch (Exception ex)
                {
                    ErrorReporter.ReportExceptionWithSubject(ex, "Unable to print document. No default program for opening PDF documents found.");
                }
            }

            if (useProcess)
            {
                try
                {
                    Process openProcess = new Process();
                    openProcess.StartInfo.FileName = path;
                    openProcess.Start();
                }
                catch
                {
                    MessageBox.Show("Unable to print document. No default program for opening PDF documents found.");
                }
            }
        }
        else if (b.Item == DocumentAction.Save)
        {
            // Save only acts through AssemblyPolicy; when it is unavailable, the report already
            // written is left where GetDocumentPath placed it.
            if (AssemblyPolicy.AssemblyAvailable)
            {
                try
                {
                    AssemblyPolicy.ProcessAssembly(path, ref path, false);
                }
                catch (Exception ex)
                {
                    ErrorReporter.ReportExceptionWithSubject(ex, "Unable to print document. No default program for opening PDF documents found.");
                }
            }
        }
    }

    private void OnWindowOpened(object a, EventArgs b)
    {
        // Detaching before attaching means repeated open events for the same form leave a single
        // attachment, provided DetachFromForm undoes AttachToForm.
        applyCommand.DetachFromForm(a as Form);
        applyCommand.AttachToForm(a as Form);
    }

    private void OnWindowClosed(object sender, FormClosedEventArgs b) => applyCommand.DetachFromForm(sender as Form);

    /// <summary>
    /// The menus stay disabled while this runs and are restored in the finally block even if
    /// opening throws. If an editor is open, it is closed first. When the user cancels in
    /// ConfirmDataEditorClosing, FormClosed does not fire and isDataOpen stays true, so the
    /// existing editor is only brought to front. Otherwise OnDataEditorClosed clears the flag and a
    /// fresh editor is opened.
    /// </summary>
    private void ActivateDataEditor(object a, EventArgs b)
    {
        try
        {
            this.SetMenuEnabled(false);

            if (this.isDataOpen)
            {
                PlatecoilForm form = this.ActiveMdiChild as PlatecoilForm ?? this.dataEditorForm;

                form.Close();

                if (!this.isDataOpen)
                {
                    this.OpenDataEditor();
                }

                this.dataEditorForm.BringToFront();

                // Processes pending window messages from the close and show before the menus are
                // re-enabled.
                System.Windows.Forms.Application.DoEvents();
            }
            else
            {
                this.OpenDataEditor();
            }
        }
        finally
        {
            this.SetMenuEnabled(true);
        }
    }

    /// <summary>
    /// The reports and chinese menus stay disabled while the editor is open and are re-enabled by
    /// OnDataEditorClosed. This relies on LoadCompanyData having already added the user company
    /// entry.
    /// </summary>
    private void OpenDataEditor()
    {
        this.reportsMenu.Enabled = false;
        this.chineseMenu.Enabled = false;

        this.Cursor = Cursors.WaitCursor;

        // Default remark initials are replaced only by non-empty user initials; blank initials
        // keep the previous default.
        if (!string.IsNullOrEmpty(Company.Companies[CompanyIndex.User].initials))
        {
            PlatecoilRemark.DefaultInitials = Company.Companies[CompanyIndex.User].initials;
        }

        this.dataEditorForm = new PlatecoilForm(Measurements.UnitSystems.UnitSystem.CreateInstance(AppSettings.UnitSystemName));
        this.dataEditorForm.ApplyLock(IsLocked);
        this.dataEditorForm.FormClosed += new FormClosedEventHandler(this.OnDataEditorClosed);
        this.dataEditorForm.FormClosing += new FormClosingEventHandler(this.ConfirmDataEditorClosing);
        this.dataEditorForm.UnitChanged += new EventHandler<PairEventArgs<ExchangerInputs, PlatecoilCosting>>(this.ShowChildDialog);

        applyCommand.AttachToForm(this.dataEditorForm);

        // The flag and MdiParent are set before Show, so the form opens as an MDI child already
        // counted as open.
        this.isDataOpen = true;
        this.dataEditorForm.MdiParent = this;

        this.dataEditorForm.Show();

        this.Cursor = Cursors.Default;
    }

    /// <summary>
    /// args.First carries the exchanger inputs and args.Second the costing. OpenDocument runs while
    /// the modal dialog is still shown, and the using block disposes the dialog only after
    /// ShowDialog returns.
    /// </summary>
    private void ShowChildDialog(object sender, PairEventArgs<ExchangerInputs, PlatecoilCosting> args)
    {
        PlatecoilForm form = sender as PlatecoilForm;

        CalculationOptions options = new CalculationOptions(args.First, args.Second, form);

        using (CalculationOptions d = options)
        {
            d.DocumentRequested += new EventHandler<ItemEventArgs>(this.OpenDocument);

            d.ShowInTaskbar = false;
            d.ShowDialog();
        }
    }

    /// <summary>
    /// Returns without prompting when the editor is missing or disposed or the calculate button
    /// does not exist. It prompts only when the editor is editable, calculation is enabled and the
    /// window is locked. Choosing No lets the close continue without saving.
    /// </summary>
    private void ConfirmDataEditorClosing(object a, FormClosingEventArgs b)
    {
        if (this.dataEditorForm == null || this.dataEditorForm.IsDisposed || this.calculateButton == null)
        {
            return;
        }

        if (this.dataEditorForm.IsEditable && this.calculateButton.Enabled && MainWindow.IsLocked)
        {
            DialogResult result = MessageBox.Show(
                "You are about to close the product selection window.\r\n" +
                "Do you want to save the parameters before closing?",
                "Save Parameters", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

            if (result == DialogResult.Yes)
            {
                // A non-zero DisplayCode calls Save; zero calls SaveAs instead.
                if (this.dataEditorForm.DisplayCode != 0)
                {
                    this.dataEditorForm.Save();
                }
                else
                {
                    this.dataEditorForm.SaveAs();
                }
            }
            else if (result == DialogResult.Cancel)
            {
                // Cancelling keeps the editor open and suppresses FormClosed; isClosing2 is
                // cleared again only in OnDataEditorClosed.
                b.Cancel = true;
                this.isClosing2 = true;
            }
        }
    }

    /// <summary>
    /// Clears the open and closing flags and re-enables the menus that OpenDataEditor disabled.
    /// </summary>
    private void OnDataEditorClosed(object a, FormClosedEventArgs b)
    {
        applyCommand.DetachFromForm(a as Form);
        this.isClosing2 = false;
        this.isDataOpen = false;
        this.reportsMenu.Enabled = true;
        this.chineseMenu.Enabled = true;
    }

    /// <summary>
    /// Follows the same close-and-reopen pattern as ActivateDataEditor, but uses isBusy. The form
    /// is the active child or else the first ModelSelectionForm among MDI children, and when
    /// neither exists, Close is skipped.
    /// </summary>
    private void ActivateSettingsWindow(object a, EventArgs b)
    {
        try
        {
            this.SetMenuEnabled(false);

            if (this.isBusy)
            {
                ModelSelectionForm form = this.ActiveMdiChild as ModelSelectionForm ?? this.MdiChildren.OfType<ModelSelectionForm>().FirstOrDefault();

                form?.Close();

                if (!this.isBusy)
                {
                    this.OpenModelSelection();
                }

                this.ActiveSizing.BringToFront();

                System.Windows.Forms.Application.DoEvents();
            }
            else
            {
                this.OpenModelSelection();
            }
        }
        finally
        {
            this.SetMenuEnabled(true);
        }
    }

    /// <summary>
    /// New and copy follow the argument, while paste and the toolbar also require IsLocked. For
    /// example, true with IsLocked false enables new and copy but leaves paste and the toolbar
    /// disabled.
    /// </summary>
    private void SetMenuEnabled(bool a)
    {
        this.newItem.Enabled = a;
        this.copyCommand.Enabled = a;
        this.pasteCommand.Enabled = MainWindow.IsLocked && a;
        this.mainToolbar2.Enabled = MainWindow.IsLocked && a;
    }

    /// <summary>
    /// Reloads everything in a fixed order: caches, localisation, settings, currencies, fluids,
    /// companies, units, report style and menus. Each step() call runs state.Advance on the status
    /// bar progress, which starts at 0 with an increment of 12.
    /// </summary>
    internal void LoadCompanyData()
    {
        LoadState state = new LoadState();
        state.Owner = this;
        state.Progress = 0d;
        state.Increment = 12d;

        Action step = new Action(state.Advance);

        sbarPrg0.Visible = true;

        CacheRegistry.ResetCaches();
        step();

        Localizer.ClearCache();
        CultureItem.ClearCache();
        TranslationCache.ClearAll();

        // Settings, companies and currencies are emptied before reloading, so the keyed Add calls
        // below do not meet entries from an earlier load.
        AppSetting.Settings.Clear();
        Company.Companies.Clear();
        CurrencyInfo.Currencies.Clear();
        step();

        CurrencyInfo.LoadCurrencies();

        // This setting is read only when no loaded currency passes IsCurrencyActive and the
        // setting is reported as absent.
        if (CurrencyInfo.Currencies.Count(IsCurrencyActive) == 0)
        {
            if (false.Equals(AppSettings.HasSetting("UsCsuUnitSetting")))
            {
                AppSettings.UsCsuUnitSetting = AppSettings.ReadSetting("UsCsuUnitSetting");
            }
        }

        step();

        AppSetting.LoadSettings();
        step();

        FluidRepository.ReloadFluidCaches();
        step();

        Company company = null;

        // Load the most recently saved company parameters
        try
        {
            // The file is opened read-only with FileShare.ReadWrite, so another handle open for
            // writing does not block the read. If CanDeserialize rejects the root element, company
            // stays null.
            if (File.Exists(CompanyOptionsPanel.CompanyFilePath))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(Company));

                using (XmlReader reader = XmlReader.Create(File.Open(CompanyOptionsPanel.CompanyFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                {
                    if (serializer.CanDeserialize(reader))
                    {
                        company = (Company)serializer.Deserialize(reader);
                    }
                }
            }
        }
        catch (InvalidOperationException)
        {
            // Both catch branches show the same message and leave company null, so the regional
            // defaults below are used.
            MessageBox.Show("Unable to read default company parameters from file.");
        }
        catch (Exception)
        {
            MessageBox.Show("Unable to read default company parameters from file.");
        }

        // Initialize the company parameters with either the saved or the default
        // values, depending on the current region.
        if (company is null)
        {
            new CurrencyCatalog();

            Company defaultCompany = new Company();

            // Each of the four regions registers its preset company as the Base entry. For any
            // other region, defaultCompany stays an empty new Company and no Base entry is added.
            if (AppSettings.Region is Common.Regions.US)
            {
                defaultCompany = Company.BaseCompany;

                Company.Companies.Add(CompanyIndex.Base, Company.BaseCompany);
            }
            else if (AppSettings.Region is Common.Regions.EU)
            {
                defaultCompany = Company.VanersborgCompany;

                Company.Companies.Add(CompanyIndex.Base, Company.VanersborgCompany);
            }
            else if (AppSettings.Region is Common.Regions.CN)
            {
                defaultCompany = Company.BeijingCompany;

                Company.Companies.Add(CompanyIndex.Base, Company.BeijingCompany);
            }
            else if (AppSettings.Region is Common.Regions.IN)
            {
                defaultCompany = Company.PuneCompany;

                Company.Companies.Add(CompanyIndex.Base, Company.PuneCompany);
            }

            // Set user parameters to empty.
            var defaultUser = new Company
            {
                companyName = defaultCompany.companyName,
                address1 = defaultCompany.address1,
                address2 = defaultCompany.address2,
                address3 = defaultCompany.address3,
                city = defaultCompany.city,
                state = defaultCompany.state,
                postalCode = defaultCompany.postalCode,
                country = defaultCompany.country,
                phone = defaultCompany.phone,
                fax = defaultCompany.fax,
                email = string.Empty,
                initials = string.Empty
            };

            // The user entry copies the preset's name and address but has blank email and
            // initials, which OpenDataEditor then ignores when setting remark initials.
            company = defaultUser;
        }

        // The user entry is added whether it was loaded from file or built from defaults.
        Company.Companies.Add(CompanyIndex.User, company);

        step();

        ApplyCompanySettings();
        step();

        // When this setting exists, SI units are marked as configured. UseSiUnits is set only if
        // "UseSIUnits" also exists, to whether this setting matches "false". UpdateUnitSystem runs
        // in every case.
        AppSetting setting = AppSetting.Settings["UseSIUnits_PartialsMB_dimensional_output_V3"];

        if (setting != null)
        {
            AppSettings.SiUnitsConfigured = true;

            if (AppSettings.HasSetting("UseSIUnits"))
            {
                AppSettings.UseSiUnits = setting.MatchesValue("false");
            }
        }

        AppSettings.UpdateUnitSystem();

        step();

        // UseInternalHeader is reset first, so it ends true only when the final style is Internal.
        ReportBuilder.UseInternalHeader = false;
        setting = AppSetting.Settings["HeaderFooterStyle"];

        // Now set the Header/Footer style
        if (setting != null)
        {
            int style = setting.AsInt();

            // A stored integer outside the enum's defined values is ignored, and the previous
            // header style is kept.
            if (Enum.IsDefined(typeof(IxdeTec.OutputReport.HeaderFooterStyle), style))
            {
                ReportBuilder.ReportHeaderStyle = (IxdeTec.OutputReport.HeaderFooterStyle)style;
            }
        }

        if (ReportBuilder.ReportHeaderStyle is IxdeTec.OutputReport.HeaderFooterStyle.Internal)
        {
            ReportBuilder.UseInternalHeader = true;
        }

        step();

        // A missing setting gives null, and null != false is true, so the company item is hidden
        // only when the setting exists and matches "false".
        var showCompanyItem = AppSetting.Settings[StringTable.tne(15766)]?.MatchesValue("false") != false;

        if (!showCompanyItem)
        {
            this.companyMenu.DropDownItems.Remove(companyItem);
        }
        else if (!this.companyMenu.DropDownItems.Contains(companyItem))
        {
            // The item is inserted only when absent, so repeated loads do not add it twice.
            this.companyMenu.DropDownItems.Insert(0, companyItem);
        }

        step();

        this.adminItem.Visible = false;
        // This test is the reverse of the company item's: a missing setting gives null, which is
        // not true, so the admin item stays hidden.
        var showAdminItem = AppSetting.Settings[StringTable.tne(15797)]?.MatchesValue("false") == true;

        if (showAdminItem)
        {
            this.adminItem.Visible = true;
        }

        step();

        this.PopulateVersions();
        this.UpdateWindowState();

        // Progress is set to one increment just before the final step.
        state.Progress = state.Increment;
        step();

        this.UseWaitCursor = false;
        this.Cursor = Cursors.Default;
        this.Refresh();

        sbarPrg0.Visible = false;

        // The debug notice is queued through UIContext.Post instead of being shown directly.
        if (DebugEnabled)
        {
            UIContext.Post(ShowDebugNotice, null);
        }
    }

    /// <summary>
    /// Rebuilds the product list with two versions and selects the newer one; the third version is
    /// appended only when the flag is set, after the selection is made.
    /// </summary>
    internal void PopulateVersions()
    {
        this.productBox.Items.Clear();

        this.productBox.Items.Add(new RecallVersionHolder(RecallVersion.ConductorIII));
        this.productBox.Items.Add(new RecallVersionHolder(RecallVersion.ConductorII));

        this.productBox.SelectedItem = RecallVersion.ConductorIII;

        if (AppSetting.IsFourthFlagSet)
        {
            this.productBox.Items.Add(new RecallVersionHolder(RecallVersion.ConductorIIPlatecoil));
        }
    }
}
