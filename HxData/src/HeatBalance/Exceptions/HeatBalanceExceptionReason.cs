/*
 * Reasons a heat-balance check can fail, numbered 0 to 14 by declaration order. Inserting a member
 * renumbers every member after it, and HotSideIndeterminate is the default.
 */
namespace HeatBalance.Exceptions
{
    public enum HeatBalanceExceptionReason
    {
        HotSideIndeterminate,
        ColdInletGreaterColdOutlet,
        ColdInletEqualColdOutlet,
        HotInletLessHotOutlet,
        HotInletEqualHotOutlet,
        HeatImbalance,
        Underdefined,
        Overdefined,
        FlowRateRequired,
        TwoPhaseInletLessCondTemp,
        TwoPhaseInletGreaterEvapTemp,
        SinglePhaseInletGreaterThanOutlet,
        SinglePhaseInletLessThanOutlet,
        SinglePhaseInletEqualOutlet,
        HotInvalidFlowRate
    }
}
