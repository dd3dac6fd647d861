/*
 * Immutable value pairing an offset with a locked flag; both are fixed by the constructor, and a
 * default instance reads as offset 0 and unlocked.
 */
using Microsoft.VisualBasic;
using System.Collections.Concurrent;

internal struct RecordState
{
    private int _offset;
    private bool _isLocked;

    public RecordState(int _Offset, bool _IsLocked)
    {
        this._offset = _Offset;
        this._isLocked = _IsLocked;
    }

    public int Offset
    {
        get
        {
            return this._offset;
        }
    }

    public bool IsLocked
    {
        get
        {
            return this._isLocked;
        }
    }
}
