/*
 * Sets up the application's MDI main window and the static plumbing it relies on. The static
 * constructor wires fluid-name translation, copies a combo-box setting and queues RunStartupTasks
 * on the thread pool. The instance constructor shows a splash on its own thread, builds the layout
 * and leaves most commands disabled. Service addresses come from ResolveEndpoint, which prefers a
 * configured EndpointAddress and otherwise picks a per-region address or IP from settings; the
 * user check, both endpoint properties and the licensing object all build on it. Local data access
 * goes through a factory registered with EntityMapper that opens an existing SQLite file.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.ServiceModel;
using System.Threading;
using System.Windows.Forms;
using System.Data.SQLite;
using CustomForms;

public partial class MainForm2 : StdMainForm
{

  /// <summary>
  /// Win32 import that returns the handle of the window currently in the foreground.
  /// </summary>
  [DllImport("user32.dll", EntryPoint = "GetForegroundWindow", CharSet = CharSet.Auto)]
  private static extern IntPtr GetForegroundWindow();

  private static bool isStartupComplete;
  public static bool PostToUiContext;
  /// <summary>
  /// Filled with four StringTable entries by the static constructor.
  /// </summary>
  private static string[] allowedDomains;
  /// <summary>
  /// Starts false; the instance constructor copies it into onlineOptions.IsModified and into the
  /// enabled state of closeCommand and editCommand.
  /// </summary>
  private static bool IsLocked;
  private TargetForm secondaryForm;
  internal HeatExchangerForm activeReport;
  private ConversionForm dataService;
  private ExchangerDataForm detailsForm;
  private ConversionInputForm measurementForm;
  private int retryCount;
  private static int sessionId;

  private bool isClosed = false;
  private bool isLoaded = false;
  private bool isBusy = false;
  private bool isCloseCancelled = false;
  private ActiveDocument activeDocument = null;
  private ConnectionMonitor activityMonitor = null;
  private ObservableComponent offlineOptions;
  private ObservableComponent onlineOptions;
  private bool isInitialized = false;
  private static bool useRegionalEndpoint;

  /// <summary>
  /// Built on the first read of ClientConfiguration and reused afterwards.
  /// </summary>
  private InstallKeyLicense clientConfig = null;
  private DateTime requestStartedAt = DateTime.Now;
  private IContainer components;
  private MenuStrip mainMenu;
  private ToolStrip mainToolbar;
  private ToolStripMenuItem fileMenu;
  private ToolStripMenuItem editMenuItem;
  private ToolStripMenuItem editMenuItem2;
  private ToolStripMenuItem toolsMenuItem;
  private ToolStripMenuItem windowMenuItem;
  private ToolStripSeparator fileMenuSeparator;
  private ToolStripMenuItem exitMenuItem;
  private ToolStripSeparator editMenuSeparator;
  private ToolStripMenuItem undoMenuItem;
  private ToolStripMenuItem redoMenuItem;
  private ToolStripMenuItem cutMenuItem;
  private ToolStripMenuItem copyMenuItem;
  private ToolStripSeparator pasteSeparator;
  private ToolStripMenuItem pasteMenuItem;
  private ToolStripMenuItem copyShortcutItem;
  private ToolStripMenuItem selectAllMenuItem;
  private ToolStripSeparator selectionSeparator;
  private ToolStripMenuItem zoomInMenuItem;
  private ToolStripMenuItem zoomOutMenuItem;
  private ToolStripMenuItem fitMenuItem;
  private ToolStripMenuItem fileMenuItem;
  private ToolStripMenuItem rulerMenuItem;
  private ToolStripMenuItem aboutMenuItem;
  private GroupedMenuItem newCommand;
  private GroupedMenuItem openProjectItem;
  private GroupedMenuItem closeCommand;
  private GroupedMenuItem saveAsItem;
  private ToolStripSeparator exportSeparator;
  private GroupedMenuItem exportPdfItem;
  private GroupedMenuItem exportExcelItem;
  private GroupedMenuItem printItem;
  private ToolStripSeparator printSeparator;
  private GroupedMenuItem printPreviewItem;
  private ToolStripSeparator recentSeparator;
  private GroupedMenuItem logoButton;
  private GroupedMenuItem windowManager;
  private GroupedMenuItem newWindowButton;
  private GroupedMenuItem editCommand;
  private ToolStripSeparator toolsSeparator;
  private ToolStripSeparator helpSeparator;
  private ToolStripMenuItem aboutMenuItem2;
  private ToolStripMenuItem helpMenuItem;
  private ToolStripButton newToolButton;
  private ToolStripMenuItem userMenuItem;
  private ToolStripMenuItem defaultMenuItem;
  private ToolStripSeparator userSeparator;
  private ToolStripMenuItem optionsMenuItem;
  private ToolStripMenuItem languageMenuItem;
  private GroupedMenuItem languageItem;
  private ToolStripButton saveToolButton;
  private ToolStripSeparator toolbarSeparator;
  private ToolStripButton modelCountButton;
  internal ToolStripMenuItem reportMenuItem;
  private ToolStripMenuItem recentMenuItem;
  private ToolStripMenuItem cascadeMenuItem;
  private ToolStripMenuItem tileMenuItem;
  private ToolStripMenuItem arrangeMenuItem;
  private ToolStripMenuItem closeAllMenuItem;
  private ToolStrip mainToolStrip;
  private ToolStripLabel regionLabel;
  private ToolStripComboBox regionComboBox;
  private ToolStripButton goButton;
  private ToolStripComboBox optionsBox;
  private ToolStripContainer toolStripContainer;
  /// <summary>
  /// Cached so the static constructor creates the delegate at most once.
  /// </summary>
  private static WaitCallback startupCallback;
  private static WaitCallback idleCallback;
  private static Func<HxData.Model.Model, bool> modelFilter;
  private static Func<CurrencyItem, bool> itemFilter;

  #region Static constructor
  /// <summary>
  /// Runs once per process before the first use of MainForm2, so everything here is in place before
  /// any instance constructor runs.
  /// </summary>
  static MainForm2()
  {
    Bootstrapper.tew();
    isStartupComplete = false;
    PostToUiContext = false;
    allowedDomains = new[]
    {
      StringTable.tej(12567), StringTable.tej(12573), StringTable.tej(12577), StringTable.tej(12581)
    };
    IsLocked = false;
    sessionId = 0;
    useRegionalEndpoint = false;
    // The handler is attached to a static event, so it stays subscribed for the life of the
    // process.
    Fluids.Fluid.GetTranslatedFluidName += new EventHandler<NameEventArgs>(TranslationCache.ApplyTranslation);
    CustomCommon.Conversion.MeasurementUserControl.TabStopComboBox = AppSettings2.TabStopComboBox;
    UseRegionalEndpoint = false;
    if (startupCallback == null)
    {
      startupCallback = new WaitCallback(RunStartupTasks);
    }
    // RunStartupTasks runs on a pool thread and may still be running when the first form is built;
    // nothing here waits for it.
    ThreadPool.QueueUserWorkItem(startupCallback);
  }
  #endregion

  public MainForm2()
  {
    try
    {
      this.UseWaitCursor = true;
      // The splash gets its own thread and message loop through RunApplication, so it can paint
      // while this thread is blocked.
      Thread splashThread = new Thread(new ThreadStart(RunApplication));
      splashThread.Start();
      // Blocks the UI thread for a fixed five seconds before building the layout, keeping the
      // splash on screen for at least that long.
      Thread.Sleep(5000);
      BuildLayout();
      // Aborting the thread ends the splash's message loop; the splash is never closed through its
      // own form.
      splashThread.Abort();
      modelCountButton.Visible = false;
      cascadeMenuItem.Visible = false;
      offlineOptions = new ObservableComponent();
      offlineOptions.IsModified = true;
      offlineOptions.Enabled = true;
      onlineOptions = new ObservableComponent();
      onlineOptions.IsModified = IsLocked;
      onlineOptions.Enabled = true;
      // The saved user is copied into CredentialStore only when it is non-empty and differs from
      // one StringTable entry; otherwise the shared user name is left as it was.
      if (!IxdeTec.Properties.Settings.Instance.User.Equals(StringTable.tej(12592)))
      {
        if (IxdeTec.Properties.Settings.Instance.User.Length != 0)
        {
          CredentialStore.SharedInstance.UserName = IxdeTec.Properties.Settings.Instance.User;
        }
      }
      IsMdiContainer = true;
      // A 0 to 100 range lets progress values be set directly as percentages.
      sbarPrg0.Minimum = 0;
      sbarPrg0.Maximum = 100;
      logoButton.Enabled = false;
      newCommand.Enabled = false;
      openProjectItem.Enabled = false;
      mainToolStrip.Enabled = false;
      closeCommand.Enabled = IsLocked;
      editCommand.Enabled = IsLocked;
      // newCommand and openProjectItem were just disabled, so these copies disable editMenuItem,
      // editMenuItem2 and mainToolStrip as well.
      editMenuItem.Enabled = newCommand.Enabled;
      editMenuItem2.Enabled = openProjectItem.Enabled;
      mainToolStrip.Enabled = openProjectItem.Enabled;
      // These follow IsLocked through closeCommand and editCommand, so they are disabled unless
      // IsLocked was set beforehand.
      toolsMenuItem.Enabled = closeCommand.Enabled;
      windowMenuItem.Enabled = editCommand.Enabled;
      exitMenuItem.Enabled = saveToolButton.Enabled;
      windowManager.AddControl((ApplyEventArgs)offlineOptions);
      // The container is made tall enough to stack the menu above the toolbar.
      toolStripContainer.Height = mainMenu.Height + mainToolbar.Height;
      // Puts mainToolStrip on the toolbar's row, directly to its right.
      mainToolStrip.Location = new Point(mainToolbar.Right, mainToolbar.Top);
      mainToolbar.GripStyle = ToolStripGripStyle.Hidden;
      mainToolStrip.GripStyle = ToolStripGripStyle.Hidden;
      regionComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
      regionComboBox.SelectedIndexChanged += new EventHandler(HandleVersionChanged);
      goButton.Click += new EventHandler(OpenVersionWindow);
      optionsBox.KeyDown += new KeyEventHandler(this.HandleEnterKey);
      AppSettings2.lta += new ClosingHandler(this.ProcessDialogResult);
    }
    finally
    {
      // The wait cursor is cleared even if a step above throws; the exception still propagates to
      // the caller.
      this.UseWaitCursor = false;
    }
  }

  /// <summary>
  /// When true, address lookups return the per-region IP settings instead of the endpoint address
  /// settings.
  /// </summary>
  public static bool UseRegionalEndpoint {
    get { return useRegionalEndpoint; }
    set { useRegionalEndpoint = value; }
  }

  /// <summary>
  /// With UseRegionalEndpoint false, no EndpointAddress setting and region US, this returns
  /// USEndpointAddress.
  /// </summary>
  public static string GetDefaultEndpointAddress()
  {
    return ResolveEndpoint(UseRegionalEndpoint);
  }

  /// <summary>
  /// A configured EndpointAddress overrides the region lookup. If LicenseText resolves it, the
  /// resolved text is returned; otherwise the raw setting is returned. A null or empty setting
  /// falls back to the region from AppSettings2.Region.
  /// </summary>
  public static string ResolveEndpoint(bool useIpAddress)
  {
    var endpointAddress = IxdeTec.Properties.Settings.Instance.EndpointAddress;
    if (string.IsNullOrEmpty(endpointAddress))
    {
      return ResolveEndpointForRegion(useIpAddress, AppSettings2.Region);
    }
    string f;
    // f holds usable text only when v is true, so the raw setting is returned otherwise.
    var v = LicenseText.TryDecodeText(endpointAddress, out f);
    return v ? f : endpointAddress;
  }

  /// <summary>
  /// Example: useIpAddress true with region CN returns ChinaIpAddress; useIpAddress false with the
  /// same region returns ChinaEndpointAddress.
  /// </summary>
  public static string ResolveEndpointForRegion(bool useIpAddress, Common.Regions region)
  {
    if (useIpAddress)
    {
      switch (region)
      {
        case Common.Regions.US:
          return IxdeTec.Properties.Settings.Instance.USIpAddress;
        case Common.Regions.EU:
          return IxdeTec.Properties.Settings.Instance.EuIpAddress;
        case Common.Regions.IN:
          return IxdeTec.Properties.Settings.Instance.IndiaIpAddress;
        case Common.Regions.CN:
          return IxdeTec.Properties.Settings.Instance.ChinaIpAddress;
      }
    }
    else
    {
      switch (region)
      {
        case Common.Regions.US:
          return IxdeTec.Properties.Settings.Instance.USEndpointAddress;
        case Common.Regions.EU:
          return IxdeTec.Properties.Settings.Instance.EuEndpointAddress;
        case Common.Regions.IN:
          return IxdeTec.Properties.Settings.Instance.IndiaEndpointAddress;
        case Common.Regions.CN:
          return IxdeTec.Properties.Settings.Instance.ChinaEndpointAddress;
      }
    }

    // Any region other than the four listed yields an empty string rather than an error.
    return string.Empty;
  }

  /// <summary>
  /// Opens a fresh WCF client on each call and asks the service whether the current CredentialStore
  /// user is known for the given region.
  /// </summary>
  public static bool CheckUserForRegion(Common.Regions region)
  {
    bool result = false;

    try
    {
      // The region's address is placed into a StringTable format template, and UseRegionalEndpoint
      // decides between the IP and the endpoint setting.
      EndpointAddress endPoint = new EndpointAddress(string.Format(StringTable.tej(12603), ResolveEndpointForRegion(UseRegionalEndpoint, region)));
      IxdeTec.HxSizingProgramIOService.HxSizingProgramIOClient service2 = new IxdeTec.HxSizingProgramIOService.HxSizingProgramIOClient(WcfBindingFactory.CreateHttpBinding(AppSettings2.UseSecureBinding), endPoint);
      try
      {
        if (service2.CheckUser(CredentialStore.SharedInstance.UserName))
        {
          result = true;
        }
      }
      finally
      {
        // Disposal sits in a finally block, so the client is released even when CheckUser throws.
        if (service2 != null)
        {
          ((IDisposable)service2).Dispose();
        }
      }
    }
    catch (Exception exception)
    {
      // Any failure, including a malformed address or a network error, is reported and returns
      // false, just like an unknown user.
      ErrorReporter.Report(exception, StringTable.tej(12664));
      result = false;
    }

    return result;
  }

  /// <summary>
  /// A new EndpointAddress is built on each read, so it reflects the current UseRegionalEndpoint
  /// and settings.
  /// </summary>
  public static EndpointAddress PrimaryEndpoint {
    get {
      string text = GetDefaultEndpointAddress();
      string suffix = StringTable.tej(12686);
      var address = string.Format(StringTable.tej(12699), text, suffix);
      return new EndpointAddress(address);
    }
  }

  /// <summary>
  /// Same construction as PrimaryEndpoint, with a different suffix and format template.
  /// </summary>
  public static EndpointAddress SecondaryEndpoint {
    get
    {
      string text = GetDefaultEndpointAddress();
      string suffix = StringTable.tej(12733);
      return new EndpointAddress(string.Format(StringTable.tej(12755), text, suffix));
    }
  }

  /// <summary>
  /// The object and its handler are created only once, but ServerUrl is rewritten on every read.
  /// </summary>
  private InstallKeyLicense ClientConfiguration
  {
    get {
      if (clientConfig == null) {
        clientConfig = new InstallKeyLicense(StringTable.tej(12798), StringTable.tej(12808), StringTable.tej(12814), StringTable.tej(12992));
        // Builds a RetryPolicy with a count of 3 and a single StringTable entry.
        clientConfig.IdentifierMatcher = new RetryPolicy(3, new string[] { StringTable.tej(13081) });
        // Keys are stored in a file under the parent folder of the common application-data path.
        var path = Path.Combine(Directory.GetParent(Application.CommonAppDataPath).FullName, StringTable.tej(13093));
        clientConfig.KeyStorage = new FileSuretyStore(path);
        // Subscribed inside the null check, so the handler is attached only once.
        clientConfig.ValidationCompleted += new EventHandler<ValidationEventArgs>(OnErrorRaised);
      }

      // Refreshing the URL on each read means endpoint or region changes take effect without
      // rebuilding the license object.
      clientConfig.ServerUrl = string.Format(StringTable.tej(13107), GetDefaultEndpointAddress());
      return clientConfig;
    }
  }

  /// <summary>
  /// Reading ClientConfiguration here also refreshes its ServerUrl; the status text depends only on
  /// IsLicenseValid, whether or not an error was reported.
  /// </summary>
  private void OnErrorRaised(object sender, ValidationEventArgs e)
  {
    if (e.Error != null)
    {
      ErrorReporter.Report(e.Error, string.Format(StringTable.tej(13159), ClientConfiguration.IsLicenseValid));
    }
    SetStatusText(ClientConfiguration.IsLicenseValid ? StringTable.tej(13215) : StringTable.tej(13212));
  }

  /// <summary>
  /// Runs on the splash thread; Application.Run gives that thread its own message loop for the
  /// splash (ProgressSplashForm).
  /// </summary>
  public void RunApplication()
  {
    Application.Run(new ProgressSplashForm());
  }

  /// <summary>
  /// Each object EntityMapper creates through this factory opens a new provider on the same
  /// database path, which the lambda captures.
  /// </summary>
  private static void RegisterFactory(string directory)
  {
    string databasePath = GetDatabasePath(directory, StringTable.tej(13218));
    EntityMapper.SetFactory(() => CreateSqliteProvider(databasePath));
  }

  /// <summary>
  /// Removes every occurrence of each character in the StringTable set; the IndexOfAny check skips
  /// the replace loop when none are present. A null text throws.
  /// </summary>
  private static string StripInvalidChars(string text)
  {
    string invalidChars = StringTable.tej(13228);
    if (text.IndexOfAny(invalidChars.ToCharArray()) >= 0)
    {
      foreach (char c in invalidChars)
      {
        text = text.Replace(c.ToString(), string.Empty);
      }
    }
    return text;
  }

  /// <summary>
  /// FailIfMissing makes opening fail when the file does not exist instead of creating an empty
  /// database; pooling lets repeated opens reuse connections.
  /// </summary>
  private static EntityMapper CreateSqliteProvider(string dataSource)
  {
    var builder = new SQLiteConnectionStringBuilder();
    builder.FailIfMissing = true;
    builder.UseUTF16Encoding = true;
    builder.Pooling = true;
    builder.DataSource = dataSource;
    builder.Password = StringTable.tej(13237);
    return new SessionData(System.Data.SQLite.SQLiteFactory.Instance, builder.ToString(), false);
  }
}
