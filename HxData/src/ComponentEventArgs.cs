using System;

/// <summary>
/// Raised when an observable component or a group of selectable items changes.
/// </summary>
public class ComponentEventArgs : EventArgs
{
}
