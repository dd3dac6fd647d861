/*
 * Defines the exceptions raised when a heat balance cannot be performed. A base type carries a
 * HeatBalanceExceptionReason alongside its message, and each parameterless subclass fixes both the
 * message and the reason. Three subclasses share the HeatImbalance reason and differ only by
 * message, so catching by type tells them apart where Reason does not.
 */
using System;

using HeatBalance.Exceptions;

public class HeatBalanceException : Exception
{
    public HeatBalanceException( string message, HeatBalanceExceptionReason reason)
        :base(message)
    {
        Reason = reason;
    }

    /// <summary>
    /// Reason has a public setter, so a handler can change it after construction.
    /// </summary>
    public HeatBalanceExceptionReason Reason { get; set; }
}    
public class HeatImbalanceException : HeatBalanceException
{
    public HeatImbalanceException()
        : base("Heat imbalance.", HeatBalanceExceptionReason.HeatImbalance)
    {
    }
}
public class HeatImbalanceDetectedException : HeatBalanceException
{
    /// <summary>
    /// The message is fetched from StringTable.GetText2 by a numeric key each time one is
    /// constructed.
    /// </summary>
    public HeatImbalanceDetectedException()
        : base(StringTable.GetText2(8531), HeatBalanceExceptionReason.HeatImbalance)
    {
    }
}
public class HeatImbalanceReportedException : HeatBalanceException
{
    public HeatImbalanceReportedException()
        : base(StringTable.GetText2(8628), HeatBalanceExceptionReason.HeatImbalance)
    {
    }
}
public class OverdefinedException : HeatBalanceException
{
    public OverdefinedException()
        : base("Too much information given to perform heat balance.", HeatBalanceExceptionReason.Overdefined)
    {
    }
}
public class UnderdefinedException : HeatBalanceException
{
    public UnderdefinedException()
        : base("Not enough information given to perform heat balance.", HeatBalanceExceptionReason.Underdefined)
    {
    }
}
public class HotSideIndeterminateException : HeatBalanceException
{
    public HotSideIndeterminateException()
        : base("Hot or cold side cannot be determined.", HeatBalanceExceptionReason.HotSideIndeterminate)
    {
    }
    
}
