/*
 * Exception for an overdefined heat calculation, where duty and output temperature are given
 * without an air flow rate.
 */
using HeatBalance.Exceptions;

public class OverdefinedException : HeatBalanceException
{
    public OverdefinedException() : base("ELTANEX Heat Exchanger has a Duty and Output Temperature, but no Air Flow Rate, making the heat calculations overdefined", HeatBalanceExceptionReason.Overdefined)
    {
    }
}
