using System;

/// <summary>
/// Event data holding a key and an optional note.
/// </summary>
public class NameEventArgs : EventArgs
{
    private string _key;
    private string _note;

    /// <summary>
    /// Constructor for the Event Arguments that takes the key as an argument and sets it
    /// for the class
    /// </summary>
    /// <param name="key">Key of the event</param>
    public NameEventArgs(string key)
    {
        Key = key;
    }

    /// <summary>
    /// Key of the event.
    /// </summary>
    public string Key
    {
        get { return _key; }
        // Key can only be set through the constructor, so it keeps the value given there, null
        // included.
        private set { _key = value; }
    }

    /// <summary>
    /// Note attached to the event.
    /// </summary>
    public string Note
    {
        get { return _note; }
        // Note stays null unless set after construction.
        set { _note = value; }
    }
}
