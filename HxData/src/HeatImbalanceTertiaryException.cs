/*
 * Exception reporting that the exchanger needs cooling while a neighbor section heats; it also
 * carries the HeatImbalance reason.
 */
using HeatBalance.Exceptions;

public class HeatImbalanceTertiaryException : HeatBalanceException
{
    public HeatImbalanceTertiaryException() : base("ELTANEX Heat Exchanger requires cooling while one of its neighbor sections is actively heating", HeatBalanceExceptionReason.HeatImbalance)
    {
    }
}
