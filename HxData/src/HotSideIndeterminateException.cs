/*
 * Exception for an indeterminate hot side; its message asks the user to enter the chilled water
 * temperature.
 */
using HeatBalance.Exceptions;
using System;

public class HotSideIndeterminateException : HeatBalanceException
{
    public HotSideIndeterminateException() : base("Type the chilled water temperature into Location 40.", HeatBalanceExceptionReason.HotSideIndeterminate)
    {
    }
}
