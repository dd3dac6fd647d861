using System;

/// <summary>
/// An item a ComponentGroup watches: the group re-evaluates its items (selected, locked) each
/// time one of them raises SelectionChanged.
/// </summary>
public interface ISelectable
{
    event EventHandler<ComponentEventArgs> SelectionChanged;

    bool IsSelected { get; set; }

    bool IsLocked { get; }

    bool IsVisible { get; set; }
}
