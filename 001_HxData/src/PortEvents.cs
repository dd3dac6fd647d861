using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Common;

/// <summary>
/// A port of the port grid: its flow and its size. Changed tells the port control to redraw its
/// text, Invalidated to repaint.
/// </summary>
public class ComponentCopy
{
    public event EventHandler Changed;
    public event EventHandler udj;

    private NozzleFlow flow;
    private double size;

    public NozzleFlow Flow
    {
        get { return flow; }
        set { flow = value; OnChanged(); }
    }

    public NozzleFlow udi { get { return Flow; } set { Flow = value; } }

    /// <summary>The port's size; the grid draws each port in proportion to the longest.</summary>
    public double udh
    {
        get { return size; }
        set { size = value; OnChanged(); }
    }

    public event EventHandler udk { add { Changed += value; } remove { Changed -= value; } }

    public virtual ComponentCopy Clone()
    {
        ComponentCopy copy = (ComponentCopy)MemberwiseClone();
        copy.Changed = null;
        copy.udj = null;
        return copy;
    }

    protected void OnChanged()
    {
        EventHandler changed = Changed;
        if (changed != null) changed(this, EventArgs.Empty);
        EventHandler invalidated = udj;
        if (invalidated != null) invalidated(this, EventArgs.Empty);
    }
}

/// <summary>A port that carries a connection of type T (a nozzle, a flange).</summary>
public class NozzleHolder<T> : ComponentCopy
{
    protected T versioned;
    protected object _header = string.Empty;

    public T udp { get { return versioned; } set { versioned = value; OnChanged(); } }
    public NozzleFlow udo { get { return Flow; } set { Flow = value; } }
    public double udn { get { return udh; } set { udh = value; } }
}

/// <summary>The ports of a port grid, port 1 first.</summary>
public class ParameterCollection : List<ComponentCopy>
{
    public ParameterCollection() { }
    public ParameterCollection(int capacity) : base(capacity) { }
}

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
