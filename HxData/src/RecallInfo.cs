/*
 * Holds an id, a RecallVersion and an enabled flag; the id and version are fixed at construction,
 * while the flag stays writable.
 */
using System;
using IxdeTec;

internal sealed class RecallInfo
{
    int MyId;
    RecallVersion MyVersion;
    bool MyEnabled;

    public RecallInfo(int id, RecallVersion version, bool enabled)
    {
        Id = id;
        Version = version;
        Enabled = enabled;
    }

    public int Id
    {
        get
        {
            return MyId;
        }
        // Private setter: only the constructor assigns the id.
        private set
        {
            MyId = value;
        }
    }

    public RecallVersion Version
    {
        get
        {
            return MyVersion;
        }
        private set
        {
            MyVersion = value;
        }
    }

    public bool Enabled
    {
        get
        {
            return MyEnabled;
        }
        // Unlike Id and Version, Enabled can be changed by any caller after construction.
        set
        {
            MyEnabled = value;
        }
    }
}
