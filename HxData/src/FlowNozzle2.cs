/*
 * Models a nozzle with a flow kind, a diameter and a generic payload, and reports edits through
 * the two ICopyable events. Setting Flow raises Changed and setting Diameter raises Refreshed,
 * each only when the value differs; Payload raises nothing. Each event holds at most one handler.
 * FlowItemList is a plain list of ICopyable items.
 */
using System;
using System.Collections.Generic;
using Common;

public class FlowNozzle2<T> : ICopyable
{
    public const int DefaultSize = 8;

    private event EventHandler changedHandler;
    
    private event EventHandler refreshedHandler;

    private double diameter;

    private NozzleFlow flow;

    private T payload;

    /// <summary>
    /// Runs once for each constructed type, such as FlowNozzle2&lt;int&gt; and
    /// FlowNozzle2&lt;string&gt; separately, before its first use.
    /// </summary>
    static FlowNozzle2()
    {
        CachedAssemblyResolver.RegisterResolver();
    }

    public FlowNozzle2()
    {
        diameter = DefaultSize;
        flow = NozzleFlow.NotSet;
    }

    public FlowNozzle2(T value)
        : this()
    {
        payload = value;
    }
    
    public virtual ICopyable Clone()
    {
        // Builds the runtime type, so a subclass clone keeps its type, but that type needs a
        // public parameterless constructor or this throws. Handlers are not copied, so the setters
        // below raise no events on the new object.
        FlowNozzle2<T> obj = (FlowNozzle2<T>)Activator.CreateInstance(GetType());
        obj.Flow = Flow;
        obj.Diameter = Diameter;
        // For a reference-type T the clone shares the same payload object.
        obj.Payload = Payload;
        return obj;
    }

    public double Diameter
    {
        get
        {
            return diameter;
        }
        set
        {
            if (diameter != value)
            {
                diameter = value;
                // The local copy keeps a handler cleared between the check and the call from being
                // read as null.
                EventHandler eventHandler_ = refreshedHandler;
                if (eventHandler_ != null)
                {
                    eventHandler_(this, EventArgs.Empty);
                }
            }
        }
    }

    public NozzleFlow Flow
    {
        get
        {
            return flow;
        }
        set
        {
            if (flow != value)
            {
                flow = value;
                EventHandler eventHandler_ = changedHandler;
                if (eventHandler_ != null)
                {
                    eventHandler_(this, EventArgs.Empty);
                }
            }
        }
    }

    event EventHandler ICopyable.Changed
    {
        add
        {
            // Assigns rather than combines, so a second subscriber replaces the first.
            changedHandler = value;
        }
        remove
        {
            // Clears the held handler even if a different one is passed.
            changedHandler = null;
        }
    }

    event EventHandler ICopyable.Refreshed
    {
        add
        {
            refreshedHandler = value;
        }
        remove
        {
            refreshedHandler = null;
        }
    }

    public override string ToString()
    {
        NozzleFlow nozzleFlow = Flow;
        switch (nozzleFlow)
        {
            case NozzleFlow.ColdInlet:
                return string.Format("{0}", "Cold Inlet");
            case NozzleFlow.ColdOutlet:
                return string.Format("{0}", "Cold Outlet");
            case NozzleFlow.HotInlet:
                return string.Format("{0}", "Hot Inlet");
            case NozzleFlow.HotOutlet:
                return string.Format("{0}", "Hot Outlet");
            case NozzleFlow.NotSet:
                return string.Format("{0}", "Not Set");
            case NozzleFlow.Other:
                return string.Format("{0}", "Other");
            // Any value outside the listed members yields an empty string.
            default:
                return string.Empty;
        }
    }

    public T Payload
    {
        get
        {
            return payload;
        }
        set
        {
            payload = value;
        }
    }
}

public class FlowItemList : List<ICopyable>
{
    static FlowItemList()
    {
        CachedAssemblyResolver.RegisterResolver();
    }

    public FlowItemList()
    {
    }

    public FlowItemList(IEnumerable<ICopyable> collection)
        : base(collection)
    {
    }

    public FlowItemList(int capacity)
        : base(capacity)
    {
    }
}
