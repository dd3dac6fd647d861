/// <summary>
/// The two catalogue reads the repository hands to the dispatch (DispatchBridge.Invoke): the
/// known fluids of the built-in catalogues, split as SetAllFluidsFromDb splits them.
/// </summary>
internal sealed partial class DbFluidRepository
{
  /// <summary>
  /// The single-phase fluids, with the vendor's (Seldalix) ones after them when asked for.
  /// </summary>
  internal FluidList ReadSinglePhaseFluids(bool includeSeldalix)
  {
    FluidList singlePhase, seldalix, twoPhase;
    SetAllFluidsFromDb(out singlePhase, out seldalix, out twoPhase);
    if (includeSeldalix)
      singlePhase.AddRange(seldalix);
    return singlePhase;
  }

  internal FluidList ReadTwoPhaseFluids()
  {
    FluidList singlePhase, seldalix, twoPhase;
    SetAllFluidsFromDb(out singlePhase, out seldalix, out twoPhase);
    return twoPhase;
  }
}
