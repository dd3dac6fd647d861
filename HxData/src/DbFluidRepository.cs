/*
 * Builds fluid lists by taking the Ralriro and Seldalix catalogues and keeping only the entries
 * whose base name and package match an entry in the stored currency repository. The kept entries
 * are sorted into two-phase, single-phase Seldalix and other single-phase lists. Single-phase and
 * two-phase requests are instead passed to DispatchBridge.Invoke, with this instance as the first
 * argument.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Fluid repository that filters the built-in fluid catalogues against the stored fluid list.
/// </summary>
internal sealed partial class DbFluidRepository : FluidRepository
{
  // The stored fluid list the catalogues are filtered against.
  private readonly CurrencyRepository repository;

  internal DbFluidRepository()
  {
    repository = new CurrencyRepository();
  }

  protected override int GetMaxNumberOfPropertiesFromDb(string userName)
  {
    return -1;
  }

  protected override int GetMinNumberOfPropertiesFromDb(string userName)
  {
    return 1;
  }

  protected override FluidList GetSinglePhaseFluidsFromDb(bool includeSELDALIX)
  {
    return (FluidList)DispatchBridge.Invoke("\uE007", new object[] { this, includeSELDALIX });
  }

  private bool IsKnownFluid(Fluids.Fluid fluid)
  {
    // A catalogue fluid is kept when some stored entry has the same base name and the same package
    // as an integer. If the store is empty, Any returns false and no fluid is kept.
    return repository.Fluids.Where(f => f.fluidName == fluid.BaseFluidName && f.fluidPackage == (int)fluid.Package).Any();
  }

  protected override FluidList GetTwoPhaseFluidsFromDb()
  {
    return (FluidList)DispatchBridge.Invoke("\uE008", new object[] { this });
  }

  protected override void SetAllFluidsFromDb(out FluidList singlePhaseFluids, out FluidList singlePhaseSeldalixFluids, out FluidList twoPhaseFluids)
  {
    singlePhaseFluids = new FluidList();
    singlePhaseSeldalixFluids = new FluidList();
    twoPhaseFluids = new FluidList();
    IEnumerable<Fluids.Fluid> fluids = ((IEnumerable)Fluids.RalriroFluid.GetFluids()).Cast<Fluids.Fluid>();
    // Union drops duplicates by the fluids' default equality, so a fluid that appears in both
    // catalogues is sorted only once.
    fluids = fluids.Union(((IEnumerable)Fluids.SeldalixFluid.GetFluids()).Cast<Fluids.Fluid>());
    foreach (Fluids.Fluid fluid in fluids)
    {
      if (!IsKnownFluid(fluid))
        continue;
      // The two-phase check runs first, so a two-phase Seldalix fluid goes into the two-phase list
      // and not the Seldalix list.
      if (fluid.IsTwoPhase)
      {
        twoPhaseFluids.Add(fluid);
        continue;
      }
      if (fluid is Fluids.SeldalixFluid)
      {
        singlePhaseSeldalixFluids.Add(fluid);
        continue;
      }
      singlePhaseFluids.Add(fluid);
    }
  }
}
