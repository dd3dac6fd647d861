/*
 * Defines event argument types that add one settable integer to the standard EventArgs,
 * KeyEventArgs and MouseEventArgs, with that integer set to zero by the shorter constructors. It
 * also defines a connection event that carries an id, an offset, and a connection state held both
 * as a bool and as a Size3 value.
 */
using System;
using System.Windows.Forms;

public class ValueEventArgs : EventArgs
{
    private int _nPenValue;

    public ValueEventArgs()
    {
        _nPenValue = 0;
    }

    /// <summary>
    /// Chains to the parameterless constructor, which sets zero, and then replaces that with
    /// nValue.
    /// </summary>
    public ValueEventArgs(int nValue)
        : this()
    {
        _nPenValue = nValue;
    }

    public int Value
    {
        get { return _nPenValue; }
        set { _nPenValue = value; }
    }
}

public class KeyStateEventArgs : KeyEventArgs
{
    private int _nPenValue;
    /// <summary>
    /// Key data lives in the KeyEventArgs base, and only State is added here, starting at zero.
    /// </summary>
    public KeyStateEventArgs(Keys key)
        : base(key)
    {
        _nPenValue = 0;
    }
    public KeyStateEventArgs(Keys key, int pvalue)
        : base(key)
    { 
        _nPenValue = pvalue;
    }


    public int State
    {
        get { return _nPenValue; }
        set { _nPenValue = value; }
    }
}

public class MouseStateEventArgs : MouseEventArgs
{
    private int _nPenValue;
    public MouseStateEventArgs(MouseButtons buttons, int clicks, int x, int y, int delta)
        : base(buttons, clicks, x, y, delta)
    {
        _nPenValue = 0;
    }
    public MouseStateEventArgs(MouseButtons buttons, int clicks, int x, int y, int delta,int pvalue)
        : base(buttons, clicks, x, y, delta)
    {
        _nPenValue = pvalue;
    }

    public int Data
    {
        get { return _nPenValue; }
        set { _nPenValue = value; }
    }
}

public class ConnectionEventArgs : EventArgs
{
    private int _id;
    private int _offset;
    private bool _flag;
    private Size3 _mode;
    /// <summary>
    /// Leaves _mode at its type's default, so Mode need not match the false Flag.
    /// </summary>
    public ConnectionEventArgs() 
    {
        _id = 0;
        _offset = 0;
        _flag = false;
    }
    public ConnectionEventArgs(int id, int offset, bool flag)
    {
        _id = id;
        _offset = offset;
        _flag = flag;
        _mode = flag ? Size3.Connected : Size3.Disconnected;
    }
    /// <summary>
    /// Flag is true only for Size3.Connected, and any other mode gives false.
    /// </summary>
    public ConnectionEventArgs(int id, int offset, Size3 mode)
    {
        _id = id;
        _offset = offset;
        _flag = mode == Size3.Connected;
        _mode = mode;
    }

    /// <summary>
    /// Flag and Mode are stored separately, so setting one does not update the other.
    /// </summary>
    public bool Flag
    {
        get { return _flag; }
        set { _flag = value; }
    }
    public Size3 Mode
    {
        get { return _mode; }
        set { _mode = value; }
    }
    public int Id
    {
        get { return _id; }
        set { _id = value; }
    }
    public int Offset
    {
        get { return _offset; }
        set { _offset = value; }
    }
}
