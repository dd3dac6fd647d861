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
    public PortKeyEventArgs(Keys keyData, int portNumber) : base(keyData) { PortNumber = portNumber; }
    public int PortNumber { get; private set; }
}

public class PortMouseEventArgs : MouseEventArgs
{
    public PortMouseEventArgs(MouseButtons button, int clicks, int x, int y, int delta, int portNumber)
        : base(button, clicks, x, y, delta)
    {
        PortNumber = portNumber;
    }
    public int PortNumber { get; private set; }
}

/// <summary>The ports of a move (TargetPort, SourcePort; both one-based) and its kind (Mode).</summary>
public class PortsSwappedEventArgs : EventArgs
{
    public PortsSwappedEventArgs(int target, int source, SwapMode mode)
    {
        TargetPort = target;
        SourcePort = source;
        Mode = mode;
    }

    public PortsSwappedEventArgs(int target, int source, bool copy)
        : this(target, source, copy ? SwapMode.Copy : SwapMode.Swap) { }

    public int TargetPort { get; private set; }
    public int SourcePort { get; private set; }
    public SwapMode Mode { get; private set; }
}
