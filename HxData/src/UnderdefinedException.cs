/*
 * Exception for too little input to compute the cooling load, carrying the Underdefined reason.
 */
using HeatBalance.Exceptions;

public class UnderdefinedException : HeatBalanceException
{
    public UnderdefinedException() : base("ELTANEX Heat Exchanger has not enough information to calculate the cooling load.", HeatBalanceExceptionReason.Underdefined)
    {
    }
}
