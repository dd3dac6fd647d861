using System;

/// <summary>
/// The dispatch's fluid-catalogue entries, called by DbFluidRepository: the single-phase fluids
/// (\uE007, with whether to include the vendor's) and the two-phase fluids (\uE008).
/// </summary>
internal static partial class DispatchBridge
{
    public static object Invoke(string key, object[] args)
    {
        switch (key)
        {
            case "\uE007":
                return ((DbFluidRepository)args[0]).ReadSinglePhaseFluids((bool)args[1]);
            case "\uE008":
                return ((DbFluidRepository)args[0]).ReadTwoPhaseFluids();
        }
        throw new ArgumentException("Unknown fluid entry", "key");
    }
}
