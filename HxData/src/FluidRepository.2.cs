/*
 * Acts as a static front end that forwards fluid requests to one shared repository instance, which
 * UseDatabase chooses and builds. The fetching members read instance, which starts as null, so
 * UseDatabase must be set before they are called. Single-phase requests go to the instance under a
 * lock on every call and are not cached here. The two-phase list is fetched once and reused until
 * ReloadTwoPhaseFluids clears it. Subclasses supply the data by overriding the protected FromDb
 * methods, whose base versions return empty lists, null or -1.
 */
using System;
using Fluids;

/// <summary>
/// Shared access point for the fluid catalogue, with cached single-phase and two-phase lists.
/// </summary>
public class FluidRepository
{
  private static bool useDatabase = true;
  private static FluidRepository instance = null;
  private static FluidList twoPhaseFluids = null;
  /// <summary>
  /// Lets the first UseDatabase assignment build an instance even when it repeats the default value
  /// of true.
  /// </summary>
  private static bool useDatabaseInitialized = false;
  private static readonly object singlePhaseLock = new object();
  private static readonly object twoPhaseLock = new object();
  protected static readonly string PrimaryQuery = StringTable.GetText2(35186);
  protected static readonly string SecondaryQuery = StringTable.GetText2(35200);
  /// <summary>
  /// -1 means the value has not been read yet; GetMinNumberOfProperties fills it from the instance
  /// on first use.
  /// </summary>
  private static int minNumberOfProperties = -1;
  protected FluidList singlePhaseFluids;
  protected FluidList singlePhaseSeldalixFluids;

  protected FluidRepository()
  {
    // Every construction also resets the shared static caches, so switching UseDatabase drops the
    // cached two-phase list and the minimum count.
    minNumberOfProperties = -1;
    singlePhaseFluids = null;
    singlePhaseSeldalixFluids = null;
    twoPhaseFluids = null;
  }

  /// <summary>
  /// Selects which repository implementation serves the fluid requests.
  /// </summary>
  public static bool UseDatabase
  {
    get
    {
      return useDatabase;
    }
    set
    {
      // Rebuilding is skipped only when the value is unchanged and an earlier set has already
      // created an instance.
      if (useDatabase == value && useDatabaseInitialized)
        return;
      useDatabaseInitialized = true;
      useDatabase = value;
      // true yields a base FluidRepository, whose virtual methods return empty results; false
      // yields a DbFluidRepository.
      if (useDatabase)
        instance = new FluidRepository();
      else
        instance = new DbFluidRepository();
    }
  }

  public static void ReloadAllFluids()
  {
    // The out arguments write directly into the instance fields and the static two-phase cache,
    // replacing all three lists.
    instance.SetAllFluidsFromDb(out instance.singlePhaseFluids, out instance.singlePhaseSeldalixFluids, out twoPhaseFluids);
  }

  public static FluidList GetSinglePhaseFluids()
  {
    // The result comes from FetchSinglePhaseFluids, which queries the instance on each call rather
    // than reading these fields.
    instance.singlePhaseFluids = null;
    instance.singlePhaseSeldalixFluids = null;
    return FetchSinglePhaseFluids(false);
  }

  public static FluidList GetSinglePhaseFluidsWithSeldalix()
  {
    return FetchSinglePhaseFluids(true);
  }

  public static Fluid GetFluid(int fluidId)
  {
    return instance.GetFluidFromDb(fluidId);
  }

  public static FluidList GetUserFluids()
  {
    return instance.GetUserFluidsFromDb();
  }

  public static int GetMaxNumberOfProperties(string userName, bool reload)
  {
    // The user name and reload flag are not consulted; the maximum is fixed at 10.
    return 10;
  }

  public static int GetMinNumberOfProperties(string userName)
  {
    // If the instance itself returns -1, as the base class does, the field stays -1 and the
    // instance is queried again on every call.
    if (minNumberOfProperties == -1)
      minNumberOfProperties = instance.GetMinNumberOfPropertiesFromDb(userName);
    return minNumberOfProperties;
  }

  public static FluidList FetchSinglePhaseFluids(bool includeSeldalix)
  {
    FluidList result;
    // The lock serializes calls into the instance, but the result is not stored, so each call
    // queries again.
    lock (singlePhaseLock)
    {
      result = instance.GetSinglePhaseFluidsFromDb(includeSeldalix);
    }
    return result;
  }

  public static void ReloadTwoPhaseFluids()
  {
    twoPhaseFluids = null;
    GetTwoPhaseFluids();
  }

  public static FluidList GetTwoPhaseFluids()
  {
    FluidList result;
    lock (twoPhaseLock)
    {
      // Null marks the cache as empty. The check and the fill both happen under the lock, so
      // concurrent first callers query the instance only once.
      if (twoPhaseFluids == null)
        twoPhaseFluids = instance.GetTwoPhaseFluidsFromDb();
      result = twoPhaseFluids;
    }
    return result;
  }

  protected virtual Fluid GetFluidFromDb(int fluidId)
  {
    return null;
  }

  protected virtual FluidList GetUserFluidsFromDb()
  {
    return new FluidList();
  }

  protected virtual int GetMaxNumberOfPropertiesFromDb(string userName)
  {
    return -1;
  }

  protected virtual int GetMinNumberOfPropertiesFromDb(string userName)
  {
    return -1;
  }

  protected virtual FluidList GetSinglePhaseFluidsFromDb(bool includeSELDALIX)
  {
    return new FluidList();
  }

  protected virtual FluidList GetTwoPhaseFluidsFromDb()
  {
    return new FluidList();
  }

  protected virtual void SetAllFluidsFromDb(out FluidList singlePhaseFluids, out FluidList singlePhaseSeldalixFluids, out FluidList twoPhaseFluids)
  {
    singlePhaseFluids = new FluidList();
    singlePhaseSeldalixFluids = new FluidList();
    twoPhaseFluids = new FluidList();
  }

  /// <summary>
  /// Orders fluids by their Display text; a null argument throws.
  /// </summary>
  public static int CompareByDisplay(Fluid first, Fluid second)
  {
    return first.Display.CompareTo(second.Display);
  }
}
