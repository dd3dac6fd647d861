/*
 * Exception for a location exchanger's energy imbalance; it reuses the HeatImbalance reason, so
 * only its type and message set it apart.
 */
using HeatBalance.Exceptions;

public class HeatImbalanceSecondaryException : HeatBalanceException
{
    public HeatImbalanceSecondaryException(): base("There is an energy imbalance between the Location Heat Exchanger and the larger water system.", HeatBalanceExceptionReason.HeatImbalance)
    {
    }
}
