/*
 * Exception for an energy imbalance with the chilled water system, built with a fixed message and
 * the HeatImbalance reason.
 */
using HeatBalance.Exceptions;

public class HeatImbalanceException : HeatBalanceException
{
    public HeatImbalanceException() : base("There is an energy imbalance between the ELTANEX Heat Excahnger and the larger chilled water system.", HeatBalanceExceptionReason.HeatImbalance)
    {
    }
}
