using System;
using System.Windows.Forms;

/// <summary>How the grid moves a port onto another: exchange the two, copy or move the source.</summary>
public enum SwapMode
{
    Swap,
    Copy,
    Move
}

/// <summary>Which way a panel of the port grid is seen from.</summary>
public enum ViewMode
{
    Moveable,
    Stationary
}

public class PortEventArgs : EventArgs
{
    public PortEventArgs(int portNumber) { PortNumber = portNumber; }
    public int PortNumber { get; private set; }
}

public class PortKeyEventArgs : KeyEventArgs
{
    public PortKeyEventArgs(Keys keyData, int portNumber) : base(keyData) { udr = portNumber; }
    public int udr { get; private set; }
}

public class PortMouseEventArgs : MouseEventArgs
{
    public PortMouseEventArgs(MouseButtons button, int clicks, int x, int y, int delta, int portNumber)
        : base(button, clicks, x, y, delta)
    {
        uds = portNumber;
    }
    public int uds { get; private set; }
}

/// <summary>udv is the target port, udw the source port (both one-based), udu the kind of move.</summary>
public class PortsSwappedEventArgs : EventArgs
{
    public PortsSwappedEventArgs(int target, int source, SwapMode mode)
    {
        udv = target;
        udw = source;
        udu = mode;
    }

    public PortsSwappedEventArgs(int target, int source, bool copy)
        : this(target, source, copy ? SwapMode.Copy : SwapMode.Swap) { }

    public int udv { get; private set; }
    public int udw { get; private set; }
    public SwapMode udu { get; private set; }
}
