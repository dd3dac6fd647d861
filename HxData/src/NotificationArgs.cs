/*
 * An EventArgs subclass with no fields, only a parameterless constructor.
 */
using System;

public class NotificationArgs : EventArgs
{
    public NotificationArgs()
    {
    }
}
