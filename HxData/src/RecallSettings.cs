/*
 * Bundles a recall's priority, version and enabled flag, all given at construction.
 */
using System;
using Microsoft.VisualBasic;

internal sealed class RecallSettings
{
    private int _priority;
    private IxdeTec.RecallVersion _version;
    private bool _isEnabled;

    public RecallSettings(int nPriority, IxdeTec.RecallVersion eVersion, bool bIsEnabled)
    {
        this.Priority = nPriority;
        this.Version = eVersion;
        this.IsEnabled = bIsEnabled;
    }

    public int Priority
    {
        get
        {
            return this._priority;
        }
        // The private setter fixes priority and version after construction, while IsEnabled below
        // keeps a public setter, so only the flag can be toggled later.
        private set
        {
            this._priority = value;
        }
    }

    public IxdeTec.RecallVersion Version
    {
        get
        {
            return this._version;
        }
        private set
        {
            this._version = value;
        }
    }

    public bool IsEnabled
    {
        get
        {
            return this._isEnabled;
        }
        // This is the only member that can change after construction.
        set
        {
            this._isEnabled = value;
        }
    }
}
