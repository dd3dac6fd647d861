using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Fluids;


public class FluidRepository
{
	/// <summary>
	/// Defaults to true in the static constructor, so the first setter call with true still builds
	/// an instance because _instanceCreated is false.
	/// </summary>
	private static bool _useFluidProviderFromXmlFile;
	private static FluidRepository _instance;
	private static FluidList _twoPhaseFluids;
	/// <summary>
	/// Becomes true on the first UseSimulatedDatabase assignment. _instance stays null until then,
	/// so every static accessor below needs that assignment to have happened first.
	/// </summary>
	private static bool _instanceCreated;

	private static readonly object _singlePhaseFluidsLock;
	private static readonly object _twoPhaseFluidsLock;

	protected static readonly string fluidTableName;
	protected static readonly string userTableName;

	/// <summary>
	/// -1 is the sentinel for "not loaded yet"; GetMinPropertyCount queries the provider while it
	/// holds -1.
	/// </summary>
	private static int _minNumberOfPropertiesFromDb;

	/// <summary>
	/// Filled by ReloadFluidCaches and set to null by ResetSinglePhaseFluids. ReadSinglePhaseFluids
	/// does not read it.
	/// </summary>
	protected FluidList singlePhaseFluidCache;
	protected FluidList singlePhaseSeldalixCache;

	/// <summary>
	/// Creating a provider resets the shared static minimum count and two-phase list, so switching
	/// providers drops values loaded by the previous one.
	/// </summary>
	protected FluidRepository()
	{
		_minNumberOfPropertiesFromDb = -1;
		singlePhaseFluidCache = null;
		singlePhaseSeldalixCache = null;
		_twoPhaseFluids = null;
	}

	static FluidRepository()
	{
		_useFluidProviderFromXmlFile = true;
		_instance = null;
		_twoPhaseFluids = null;
		_instanceCreated = false;

		_singlePhaseFluidsLock = new object();
		_twoPhaseFluidsLock = new object();

		fluidTableName = "Fluids.db";
		// Despite its name, holds connection settings rather than a table name, pointing at the
		// same Fluids.db file as fluidTableName.
		userTableName = @"Data Source=Fluids.db;Page Size=1024;Cache Size=32000;Journal Mode=Off;Synchronous=Off";
		_minNumberOfPropertiesFromDb = -1;
	}

	public static bool UseSimulatedDatabase
	{
		get { return _useFluidProviderFromXmlFile; }
		set
		{
			bool oldUseFluidProviderFromXmlFile = _useFluidProviderFromXmlFile;

			// Repeating the current value after the first assignment is a no-op, so the cached
			// lists survive. Only a real change builds a new provider.
			if (oldUseFluidProviderFromXmlFile == value && _instanceCreated)
			{
				return;
			}

			_instanceCreated = true;
			_useFluidProviderFromXmlFile = value;

			// true selects the base class, whose methods return null, empty lists or -1. false
			// selects FallbackFluidRepository.
			if (_useFluidProviderFromXmlFile)
			{
				_instance = new FluidRepository();
			}
			else
			{
				_instance = new FallbackFluidRepository();
			}
		}
	}

	public static void ReloadFluidCaches()
	{
		// The out arguments write straight into the current provider's cache fields and the shared
		// two-phase list.
		_instance.SetAllFluidsFromDb(out _instance.singlePhaseFluidCache, out _instance.singlePhaseSeldalixCache, out _twoPhaseFluids);
	}

	public static FluidList ResetSinglePhaseFluids()
	{
		_instance.singlePhaseFluidCache = null;
		_instance.singlePhaseSeldalixCache = null;
		return GetSinglePhaseWithSeldalix();
	}

	public static FluidList GetSinglePhaseWithSeldalix()
	{
		return ReadSinglePhaseFluids(true);
	}

	public static Fluid GetFluid(int fluidId)
	{
		return _instance.GetFluidFromDb(fluidId);
	}

	public static FluidList GetUserFluids()
	{
		return _instance.GetUserFluidsFromDb();
	}

	/// <summary>
	/// Returns 10 whatever the user or forceUpdate flag.
	/// </summary>
	public static int ResolveMaxPropertyCount( string userName, bool forceUpdate)
	{
		int maxProperties = 10;
		return maxProperties;
	}

	public static int GetMinPropertyCount(string userName)
	{
		int minNumber = _minNumberOfPropertiesFromDb;
		// With FallbackFluidRepository the query returns 1, which is cached, so later calls skip
		// the provider and ignore userName. The base provider returns -1, so it is queried on
		// every call.
		if (minNumber == -1)
		{
			_minNumberOfPropertiesFromDb = _instance.GetMinNumberOfPropertiesFromDb(userName);
		}
		return _minNumberOfPropertiesFromDb;
	}

	public static FluidList ReadSinglePhaseFluids(bool includeSELDALIX)
	{
		lock (_singlePhaseFluidsLock)
		{
			// Asks the provider each time under the lock, so the Seldalix flag is passed through
			// rather than answered from a cache.
			FluidList halSinglePhase = _instance.GetSinglePhaseFluidsFromDb( includeSELDALIX );
			FluidList halSeldalixSinglePhase = halSinglePhase;
			return halSeldalixSinglePhase;
		}
	}

	public static void ResetTwoPhaseFluids()
	{
		// Clearing first forces GetTwoPhaseFluids to query the provider again.
		_twoPhaseFluids = null;

		GetTwoPhaseFluids();
	}

	public static FluidList GetTwoPhaseFluids()
	{
		lock (_twoPhaseFluidsLock)
		{
			// Loaded lazily under the lock, so concurrent first calls query the provider only
			// once.
			if (_twoPhaseFluids == null) _twoPhaseFluids = _instance.GetTwoPhaseFluidsFromDb();
			return _twoPhaseFluids;
		}
	}

	protected virtual Fluid GetFluidFromDb(int fluidId)
	{
		Fluid fluid = null;
		return fluid;
	}

	protected virtual FluidList GetUserFluidsFromDb()
	{
		FluidList fluids = new FluidList();
		return fluids;
	}

	protected virtual int GetMaxNumberOfPropertiesFromDb(string userName)
	{
		int maxProperties = -1;
		return maxProperties;
	}

	protected virtual int GetMinNumberOfPropertiesFromDb(string userName)
	{
		int minNumber = -1;
		return minNumber;
	}

	protected virtual FluidList GetSinglePhaseFluidsFromDb(bool includeSELDALIX)
	{
		FluidList fluids = new FluidList();
		return fluids;
	}

	protected virtual FluidList GetTwoPhaseFluidsFromDb()
	{
		FluidList fluids = new FluidList();
		return fluids;
	}

	protected virtual void SetAllFluidsFromDb(out FluidList singlePhaseFluids, out FluidList singlePhaseSeldalixFluids, out FluidList twoPhaseFluids)
	{
		singlePhaseFluids = new FluidList();
		singlePhaseSeldalixFluids = new FluidList();
		twoPhaseFluids = new FluidList();
	}

	/// <summary>
	/// Has the Comparison&lt;Fluid&gt; shape, so it can be passed to List.Sort to order fluids by
	/// their Display value.
	/// </summary>
	public static int CompareByDisplay(Fluid x, Fluid y)
	{
		return x.Display.CompareTo(y.Display);
	}
}

internal sealed partial class FallbackFluidRepository : FluidRepository
{
	/// <summary>
	/// Every override below reads the catalog created here.
	/// </summary>
	internal FallbackFluidRepository()
	{
		_hxiFluids = new CurrencyCatalog();
	}

	protected override int GetMaxNumberOfPropertiesFromDb(string userName)
	{
		int maxProperties = -1;
		return maxProperties;
	}

	/// <summary>
	/// Returns 1 rather than -1, so GetMinPropertyCount caches it after the first call.
	/// </summary>
	protected override int GetMinNumberOfPropertiesFromDb(string userName)
	{
		int minProperties = 1;
		return minProperties;
	}

	protected override FluidList GetSinglePhaseFluidsFromDb(bool includeSELDALIX)
	{
		return _hxiFluids.GetSinglePhaseFluids(includeSELDALIX);
	}

	private bool FluidDoesExistAsHostedFluidInDatabase(Fluid staticFluid)
	{
		// A match needs both the name and the numeric package value. For example, a static fluid
		// with the same base name but a different package still counts as not hosted.
		return _hxiFluids.Fluids.Where(f => f.fluidName == staticFluid.BaseFluidName && f.fluidPackage == (int)staticFluid.Package).Any();
	}

	protected override FluidList GetTwoPhaseFluidsFromDb()
	{
		return _hxiFluids.GetTwoPhaseFluids();
	}

	protected override void SetAllFluidsFromDb(out FluidList singlePhaseFluids, out FluidList singlePhaseSeldalixFluids, out FluidList twoPhaseFluids)
	{
		// Immediately select all the RalriroFluids and SeldalixFluids
		IEnumerable<Fluid> allStaticFluids = RalriroFluid.GetFluids().Cast<Fluid>();
		// Union drops duplicates, so a fluid returned by both sources is sorted only once.
		allStaticFluids = allStaticFluids.Union(SeldalixFluid.GetFluids().Cast<Fluid>());

		singlePhaseFluids = new FluidList();
		singlePhaseSeldalixFluids = new FluidList();
		twoPhaseFluids = new FluidList();

		// Go through each of the RalriroFluids and SeldalixFluids and determine whether a hosted fluid
		// with the same name and package exists, then sort the fluid into the matching collection.
		foreach (var staticFluid in allStaticFluids)
		{
			// Static fluids that already have a hosted counterpart are left out of all three
			// lists.
			if (!FluidDoesExistAsHostedFluidInDatabase(staticFluid))
			{
				// The two-phase test comes first, so a two-phase Seldalix fluid goes to the
				// two-phase list and never to the Seldalix list.
				if (staticFluid.IsTwoPhase)
				{
					twoPhaseFluids.Add(staticFluid);
				}
				else
				{
					if (staticFluid is SeldalixFluid)
					{
						singlePhaseSeldalixFluids.Add(staticFluid);
					}
					else
					{
						singlePhaseFluids.Add(staticFluid);
					}
				}
			}
		}
	}

	private static bool IncludeFluid(Fluid x)
	{
		// True only for single-phase fluids.
		return x.IsSinglePhase;
	}

	private static bool IncludeSeldalixFluid(SeldalixFluid x)
	{
		// Despite the method name, returns true for two-phase fluids.
		return x.IsTwoPhase;
	}
}

public class ProgressDialog : Form
{
	private System.ComponentModel.IContainer components;
	private ProgressBar prgStatus;

	public ProgressDialog()
	{
		InitializeComponent();
	}

	private void ProgressDialog_Load(object sender, EventArgs e)
	{
	}

	public void SetProgress(int increment)
	{
		// Sets an absolute position rather than adding to it. ProgressBar throws
		// ArgumentOutOfRangeException outside 0 to 7200, and the bar starts hidden, so nothing
		// shows until it is made visible.
		prgStatus.Value = increment;
	}

	protected override void Dispose(bool disposing)
	{
		// The container is only disposed when called from Dispose() and one exists. The base call
		// must always run so the form's own handle is released.
		if (disposing && (components != null))
		{
			components.Dispose();
		}

		base.Dispose(disposing);
	}

	/// <summary>
	/// SuspendLayout and ResumeLayout(false) bracket the property setup, so the bar's size and
	/// location are applied without intermediate layout passes.
	/// </summary>
	private void InitializeComponent()
	{
		prgStatus = new ProgressBar();
		SuspendLayout();
		// 
		// prgStatus
		// 
		prgStatus.Location = new System.Drawing.Point(-1, 33);
		prgStatus.Maximum = 7200;
		prgStatus.Name = "prgStatus";
		prgStatus.Size = new System.Drawing.Size(516, 16);
		prgStatus.TabIndex = 14;
		prgStatus.Visible = false;
		// 
		// ProgressDialog
		// 
		AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		AutoScaleMode = AutoScaleMode.Font;
		ClientSize = new System.Drawing.Size(514, 81);
		Controls.Add(prgStatus);
		MaximizeBox = false;
		MinimizeBox = false;
		Name = "SplashScreenForm";
		Text = "Creating Your HEXP Work Directory...";
		Load += new EventHandler(ProgressDialog_Load);
		ResumeLayout(false);
	}
}
