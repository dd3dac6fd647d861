/*
 * Main MDI window. Loading its type queues a background data load on the thread pool. Each
 * instance shows a splash form on its own thread while the menus and toolbars are built, then sets
 * which commands start enabled. Web service addresses come from settings: an explicit endpoint
 * setting wins, otherwise the address is chosen by region and by the static staging flag.
 * PrimaryEndpoint, SecondaryEndpoint, CheckUserAccess and the lazily built SizingServiceConfig all
 * read the address this way, so changing IsStagingMode affects every later call.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Runtime.InteropServices;
using System.ServiceModel;
using System.Threading;
using System.Windows.Forms;
using System.Data.SQLite;
using CustomCommon.Conversion;
using CustomForms;
using IxdeTec.Properties;

public partial class MainWindow : StdMainForm
{
	private static bool certHandlerInstalled;

	public static bool DebugEnabled;

	private static string[] endpointNames;

	/// <summary>
	/// Static and set to false in the static constructor. In the instance constructor its value
	/// seeds defaultPreferences.IsModified and the enabled state of cutCommand and calculateButton,
	/// and through those deleteMenuItem and saveAsMenu.
	/// </summary>
	private static bool IsLocked;

	private TargetForm settingsSource;

	internal ModelSelectionForm ActiveSizing;

	private PlatecoilForm dataEditorForm;

	private FittingFilterForm dataCache;

	private ConversionInputForm parameterSet;

	private int retryCount;

	private static int instanceCounter;

	private bool isClosing;

	private bool isBusy;

	private bool isDataOpen;

	private bool isClosing2;

	private ProjectModel projectModel;

	private PollingService documentRepository;

	private ObservableComponent userPreferences;

	private ObservableComponent defaultPreferences;

	private bool hasPendingUpdate;

	/// <summary>
	/// Backing field for IsStagingMode. When true, ResolveRegionAddress returns the per-region IP
	/// address settings instead of the endpoint address settings.
	/// </summary>
	private static bool useStagingEndpoint;

	/// <summary>
	/// Created on the first read of SizingServiceConfig and reused on every later read.
	/// </summary>
	private ServiceConfiguration serviceConfig;

	private DateTime lastUpdateTime;

	private System.Windows.Forms.Timer refreshTimer;

	private IContainer components;

	private MenuStrip mainMenu;

	private ToolStrip mainToolbar;

	private ToolStripMenuItem fileMenu;

	private ToolStripMenuItem copyMenuItem;

	private ToolStripMenuItem openMenu;

	private ToolStripMenuItem deleteMenuItem;

	private ToolStripMenuItem saveAsMenu;

	private ToolStripSeparator fileSeparator1;

	private ToolStripMenuItem editMenu;

	private ToolStripSeparator fileSeparator2;

	private ToolStripMenuItem viewMenu;

	private ToolStripMenuItem zoomMenu;

	private ToolStripMenuItem resetZoomMenu;

	private ToolStripMenuItem viewSeparator;

	private ToolStripSeparator toolsSeparator1;

	private ToolStripMenuItem toolsMenu;

	private ToolStripMenuItem optionsMenu;

	private ToolStripMenuItem toolsSeparator2;

	private ToolStripSeparator helpSeparator1;

	private ToolStripMenuItem helpMenu;

	private ToolStripMenuItem aboutMenu;

	private ToolStripMenuItem updateMenu;

	private ToolStripMenuItem reportsMenu;

	private ToolStripMenuItem companyMenu;

	private ToolStripMenuItem exitMenu;

	private StatusSyncMenuItem copyCommand;

	private StatusSyncMenuItem pasteCommand;

	private StatusSyncMenuItem cutCommand;

	private StatusSyncMenuItem copyCommand2;

	private ToolStripSeparator editSeparator;

	private StatusSyncMenuItem pasteCommand2;

	private StatusSyncMenuItem deleteCommand;

	private StatusSyncMenuItem selectAllCommand;

	private ToolStripSeparator editSeparator2;

	private StatusSyncMenuItem findCommand;

	private ToolStripSeparator findSeparator;

	private StatusSyncMenuItem newItem;

	private StatusSyncMenuItem applyCommand;

	private StatusSyncMenuItem refreshCommand;

	private StatusSyncMenuItem calculateButton;

	private ToolStripSeparator exportSeparator;

	private ToolStripSeparator printSeparator;

	private ToolStripMenuItem printMenu;

	private ToolStripMenuItem printPreviewMenu;

	private ToolStripButton printButton;

	private ToolStripMenuItem pageSetupMenu;

	private ToolStripMenuItem recentMenu;

	private ToolStripSeparator recentSeparator;

	private ToolStripMenuItem clearRecentMenu;

	private ToolStripMenuItem pinMenu;

	private StatusSyncMenuItem pinCommand;

	private ToolStripButton newButton;

	private ToolStripSeparator toolbarSeparator;

	private ToolStripButton openButton;

	internal ToolStripMenuItem LanguageMenu;

	private ToolStripMenuItem englishMenu;

	private ToolStripMenuItem companyItem;

	private ToolStripMenuItem germanMenu;

	private ToolStripMenuItem adminItem;

	private ToolStripMenuItem chineseMenu;

	private ToolStrip mainToolbar2;

	private ToolStripLabel regionLabel;

	private ToolStripComboBox productBox;

	private ToolStripButton goButton;

	private ToolStripComboBox countBox;

	private ToolStripContainer toolStripContainer;

	/// <summary>
	/// Cached delegate. The static constructor creates it only when it is still null, then queues
	/// it.
	/// </summary>
	private static WaitCallback threadStartCallback;

	private static WaitCallback threadPoolCallback;

	private static Func<HxData.Model.Model, bool> modelFilter;

	private static Func<CurrencyInfo, bool> isCompanyActive;

	[DllImport("user32.dll", EntryPoint = "GetForegroundWindow", CharSet = CharSet.Auto)]
	private static extern IntPtr GetForegroundWindow();

	/// <summary>
	/// Runs once, before the first use of MainWindow. It resets the static flags, hooks fluid-name
	/// translation and starts the background data load.
	/// </summary>
	static MainWindow()
	{
		CachedAssemblyResolver.RegisterResolver();
		certHandlerInstalled = false;
		DebugEnabled = false;
		endpointNames = new string[] {
			StringTable.GetString(12573),
			StringTable.GetString(12579),
			StringTable.GetString(12583),
			StringTable.GetString(12587)
		};
		IsLocked = false;
		instanceCounter = 0;
		useStagingEndpoint = false;
		// Static event subscription, so the translation handler stays attached for the life of the
		// process.
		Fluids.Fluid.GetTranslatedFluidName += new EventHandler<TranslatableItem>(TranslationCache.ApplyTranslation);
		MeasurementUserControl.TabStopComboBox = AppSettings.TabStopComboBox;
		IsStagingMode = false;
		if (threadStartCallback == null)
		{
			threadStartCallback = new WaitCallback(LoadDataInBackground);
		}
		// The background load starts as soon as the type is initialised, before any window exists,
		// and runs alongside the instance constructor.
		ThreadPool.QueueUserWorkItem(threadStartCallback);
	}

	/// <summary>
	/// Builds the window while a splash form runs. Commands and their menu mirrors start disabled,
	/// except those that follow IsLocked. Then it wires the product toolbar events and the
	/// AppSettings.StateChanged handler.
	/// </summary>
	public MainWindow()
	{
		this.lastUpdateTime = DateTime.Now;
		System.Threading.Thread splashThread;
		try
		{
			this.UseWaitCursor = true;

			// The splash form gets its own thread because RunMainForm blocks in Application.Run
			// for as long as the splash form is open.
			splashThread = new System.Threading.Thread(this.RunMainForm);
			splashThread.Start();
			// Waits 5000 ms, i.e. five seconds, before building the interface.
			System.Threading.Thread.Sleep(5000);

			this.BuildInterface();

			// Ends the splash thread once the interface is built.
			splashThread.Abort();

			this.openButton.Visible = false;
			this.companyItem.Visible = false;

			this.userPreferences = new ObservableComponent();
			this.userPreferences.IsModified = true;
			this.userPreferences.Enabled = true;

			this.defaultPreferences = new ObservableComponent();
			this.defaultPreferences.IsModified = IsLocked;
			this.defaultPreferences.Enabled = true;

			// The stored user name is copied to the credential store only when it differs from the
			// string-table value and is non-empty. An empty setting leaves the store unchanged.
			if (!Settings.Instance.User.Equals(StringTable.GetString(12598))) {
				if (Settings.Instance.User.Length > 0) {
					CredentialStore.Instance.Username = Settings.Instance.User;
				}
			}

			this.IsMdiContainer = true;

			this.sbarPrg0.Minimum = 0;
			this.sbarPrg0.Maximum = 100;

			// The commands are set first because the menu items below copy their Enabled values.
			// copyMenuItem, openMenu and mainToolbar2 end up disabled, while deleteMenuItem and
			// saveAsMenu follow IsLocked.
			this.newItem.Enabled = false;
			this.copyCommand.Enabled = false;
			this.pasteCommand.Enabled = false;
			this.mainToolbar2.Enabled = false;
			this.cutCommand.Enabled = IsLocked;
			this.calculateButton.Enabled = IsLocked;
			this.copyMenuItem.Enabled = this.copyCommand.Enabled;
			this.openMenu.Enabled = this.pasteCommand.Enabled;
			this.mainToolbar2.Enabled = this.pasteCommand.Enabled;
			this.deleteMenuItem.Enabled = this.cutCommand.Enabled;
			this.saveAsMenu.Enabled = this.calculateButton.Enabled;
			this.editMenu.Enabled = this.newButton.Enabled;
			this.applyCommand.AddItem(this.userPreferences);

			// The container is sized to the menu plus the first toolbar. mainToolbar2 is then
			// placed to the right of mainToolbar on the same row.
			this.toolStripContainer.Height = mainMenu.Height + mainToolbar.Height;
			this.mainToolbar2.Location = new Point(this.mainToolbar.Right, this.mainToolbar.Top);
			this.mainToolbar.GripStyle = ToolStripGripStyle.Hidden;
			this.mainToolbar2.GripStyle = ToolStripGripStyle.Hidden;

			this.productBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this.productBox.SelectedIndexChanged += this.OnProductSelectionChanged;
			this.goButton.Click += this.OpenSelectedProduct;
			this.countBox.KeyDown += this.OnCountKeyDown;
			// AppSettings.StateChanged is a static event, so each instance attaches OpenDocument
			// to it.
			AppSettings.StateChanged += new StateChangedHandler(this.OpenDocument);
		}
		finally
		{
			// The wait cursor is cleared even if building the interface throws.
			this.UseWaitCursor = false;
		}
	}

	public static bool IsStagingMode
	{
		get
		{
			return useStagingEndpoint;
		}
		set
		{
			useStagingEndpoint = value;
		}
	}

	/// <summary>
	/// Uses the current staging flag, so the result can change between calls.
	/// </summary>
	public static string GetEndpointAddress()
	{
		return ResolveEndpointAddress(IsStagingMode);
	}

	/// <summary>
	/// A non-empty EndpointAddress setting overrides region selection. If LicenseText.TryDecodeText
	/// succeeds, the decoded text is returned; otherwise the raw setting is returned. An empty or
	/// null setting falls back to ResolveRegionAddress.
	/// </summary>
	public static string ResolveEndpointAddress(bool staging)
	{
		var endpointAddress = Settings.Instance.EndpointAddress;
		if (String.IsNullOrEmpty(endpointAddress))
		{
			return ResolveRegionAddress(staging, AppSettings.Region);
		}
		string result;
		bool varSet = LicenseText.TryDecodeText(endpointAddress, out result);
		if (varSet) return result;
		return endpointAddress;
	}

	/// <summary>
	/// Staging returns the IP address setting for the region, otherwise the endpoint address
	/// setting. A region other than US, EU, IN or CN falls out of either switch and yields
	/// string.Empty.
	/// </summary>
	public static string ResolveRegionAddress(bool staging, Common.Regions region)
	{
		if (staging)
		{
			switch (region)
			{
				case Common.Regions.US:
					return Settings.Instance.USIpAddress;

				case Common.Regions.EU:
					return Settings.Instance.EuIpAddress;

				case Common.Regions.IN:
					return Settings.Instance.IndiaIpAddress;

				case Common.Regions.CN:
					return Settings.Instance.ChinaIpAddress;
			}
		}
		else
		{
			switch (region)
			{
				case Common.Regions.US:
					return Settings.Instance.USEndpointAddress;

				case Common.Regions.EU:
					return Settings.Instance.EuEndpointAddress;

				case Common.Regions.IN:
					return Settings.Instance.IndiaEndpointAddress;

				case Common.Regions.CN:
					return Settings.Instance.ChinaEndpointAddress;
			}
		}

		return string.Empty;
	}

	/// <summary>
	/// Builds an endpoint from the region address and the current staging flag, and creates a
	/// client whose binding follows AppSettings.UseSecureBinding. It then asks the service whether
	/// the stored user name is allowed. Returns true only when CheckUser returns true. Any
	/// exception, including one raised while building the endpoint or client, is reported and gives
	/// false. The client is disposed whether or not the call succeeds.
	/// </summary>
	public static bool CheckUserAccess(Common.Regions region)
	{
		bool returnBool = false;

		try
		{
			System.ServiceModel.EndpointAddress endPointAddr = new System.ServiceModel.EndpointAddress(
				string.Format(StringTable.GetString(12609), ResolveRegionAddress(IsStagingMode, region)));

			IxdeTec.HxSizingProgramIOService.HxSizingProgramIOClient clientSer = new IxdeTec.HxSizingProgramIOService.HxSizingProgramIOClient(
				BindingFactory.CreateBinding(AppSettings.UseSecureBinding)
				, endPointAddr);

			try
			{
				if (clientSer.CheckUser(CredentialStore.Instance.Username)) {
					returnBool = true;
				}
			}
			finally
			{
				if (clientSer != null)
				{
					((IDisposable)clientSer).Dispose();
				}
			}
		}
		catch (Exception ex)
		{
			ErrorReporter.ReportExceptionWithSubject(ex, StringTable.GetString(12670));
			returnBool = false;
		}

		return returnBool;
	}

	/// <summary>
	/// Builds a new EndpointAddress on each read from the resolved address and a service name, so
	/// settings and the staging flag are read again every time.
	/// </summary>
	public static System.ServiceModel.EndpointAddress PrimaryEndpoint
	{
		get
		{
			var url = GetEndpointAddress();
			var serviceName = StringTable.GetString(12692);
			url = string.Format(StringTable.GetString(12705), url, serviceName);
			return new System.ServiceModel.EndpointAddress(url);
		}
	}

	/// <summary>
	/// Same construction as PrimaryEndpoint, but with a different service name and format entry.
	/// </summary>
	public static System.ServiceModel.EndpointAddress SecondaryEndpoint
	{
		get
		{
			var url = GetEndpointAddress();
			var serviceName = StringTable.GetString(12739);
			url = string.Format(StringTable.GetString(12761), url, serviceName);
			return new System.ServiceModel.EndpointAddress(url);
		}
	}

	/// <summary>
	/// The first read builds the configuration with its key comparer, its file store and the
	/// Validated handler. Later reads reuse it. ServiceUrl is reassigned on every read, so it
	/// tracks the current staging flag and region.
	/// </summary>
	private ServiceConfiguration SizingServiceConfig
	{
		get
		{
			if (this.serviceConfig == null)
			{
				this.serviceConfig = new ServiceConfiguration(
					StringTable.GetString(12804),
					StringTable.GetString(12814),
					StringTable.GetString(12820),
					StringTable.GetString(12998)
				);

				this.serviceConfig.KeyComparer = new InstallIdentifierMatcher(3, new string[] {
					StringTable.GetString(13087)
				});

				// Application.CommonAppDataPath ends in a version folder, so its parent places the
				// store file in the product folder, one level above any version folder.
				this.serviceConfig.Store = new FileSuretyStore(
					Path.Combine(
						Directory.GetParent(Application.CommonAppDataPath).FullName,
						StringTable.GetString(13099)
					)
				);

				// Subscribed inside the null check, so the handler is attached only once.
				this.serviceConfig.Validated += this.OnServiceError;
			}

			this.serviceConfig.ServiceUrl = string.Format(StringTable.GetString(13113), GetEndpointAddress());

			return this.serviceConfig;
		}
	}

	/// <summary>
	/// Reports the validation error, if any, with the current IsValid value in the subject, then
	/// shows one of two status texts depending on validity. Reading SizingServiceConfig here also
	/// resets its ServiceUrl.
	/// </summary>
	private void OnServiceError(object sender, ValidationEventArgs e)
	{
		if (e.Error != null)
		{
			ErrorReporter.ReportExceptionWithSubject(e.Error, string.Format(StringTable.GetString(13165), this.SizingServiceConfig.IsValid));
		}
		this.SetStatusText(this.SizingServiceConfig.IsValid ? StringTable.GetString(13221) : StringTable.GetString(13218));
	}

	/// <summary>
	/// Runs the splash form's message loop on the calling thread and returns only when that loop
	/// ends.
	/// </summary>
	public void RunMainForm()
	{
		System.Windows.Forms.Application.Run(new ProgressSplashForm());
	}

	/// <summary>
	/// Registers context.CreateQuery as the EntityQueryBase provider, so later queries are created
	/// from this context and its resolved source.
	/// </summary>
	private static void StartDataLoad(string path)
	{
		var context = new LoadContext();
		context.Source = ResolveDataSource(path, StringTable.GetString(13224));
		EntityQueryBase.SetProvider(new Func<EntityQueryBase>(context.CreateQuery));
	}

	/// <summary>
	/// IndexOfAny is a quick check. Only when at least one listed character is present are all
	/// occurrences of every listed character removed. For example, an input of five characters with
	/// two listed characters comes back three characters long. A null argument throws.
	/// </summary>
	private static string StripInvalidChars(string f)
	{
		var invalidChars = StringTable.GetString(13234);

		var result = f.IndexOfAny(invalidChars.ToCharArray());
		if (result >= 0)
		{
			for (var counter = 0; counter < invalidChars.Length; counter++)
			{
				var c = invalidChars[counter];
				f = f.Replace(c.ToString(), String.Empty);
			}
		}

		return f;
	}

	/// <summary>
	/// FailIfMissing makes opening fail when the file at path does not exist instead of creating
	/// it. Pooling and UTF-16 encoding are enabled, and the password comes from the string table.
	/// </summary>
	private static EntityQueryBase CreateSqliteConnection(string path)
	{
		var builder = new SQLiteConnectionStringBuilder();
		builder.DataSource = path;
		builder.Password = StringTable.GetString(13243);
		builder.Pooling = true;
		builder.FailIfMissing = true;
		builder.UseUTF16Encoding = true;
		return new SqliteDatabase(System.Data.SQLite.SQLiteFactory.Instance, builder.ToString(), false);
	}
}
