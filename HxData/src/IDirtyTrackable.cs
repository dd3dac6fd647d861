using System;

/// <summary>A view that tells whether it holds unsaved changes.</summary>
public interface IDirtyTrackable
{
    bool IsDirty { get; }

    event EventHandler IsDirtyChanged;
}
