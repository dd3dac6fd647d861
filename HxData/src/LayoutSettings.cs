/*
 * Stores a default and an effective value for width and height, and exposes these four values and
 * two change events through IAmountInput. Each effective value falls back to its default until it
 * is given its own value. The value -1.0 marks a value as not set, and the constructor starts all
 * four fields at it. Event subscriptions use compare-and-swap loops so that concurrent add and
 * remove calls do not lose handlers.
 */
using System;
using System.Threading;

public class LayoutSettings : IAmountInput
{
    private double defaultWidth;
    private double effectiveWidth;
    private double defaultHeight;
    private double effectiveHeight;
    private EventHandler widthChanged;
    private EventHandler heightChanged;

    /// <summary>
    /// Runs once, before the first instance or static member of this type is used, so the resolver
    /// is registered before any other code in the type runs.
    /// </summary>
    static LayoutSettings()
    {
        CachedAssemblyResolver.RegisterResolver();
    }

    public LayoutSettings()
    {
        this.defaultWidth = -1.0;
        this.effectiveWidth = -1.0;
        this.defaultHeight = -1.0;
        this.effectiveHeight = -1.0;
    }

    public double DefaultWidth
    {
        get
        {
            return this.defaultWidth;
        }
        set
        {
            this.defaultWidth = value;
        }
    }

    /// <summary>
    /// Example: with DefaultWidth 200 and no effective width set, this returns 200. After it is set
    /// to 150, it returns 150. Setting it back to -1.0 restores the fallback.
    /// </summary>
    public double EffectiveWidth
    {
        get
        {
            // Only an exact -1.0 triggers the fallback. Any other value, including other negative
            // numbers, is returned as is.
            if (this.effectiveWidth == -1.0)
            {
                return this.defaultWidth;
            }
            return this.effectiveWidth;
        }
        set
        {
            this.effectiveWidth = value;
        }
    }

    public double DefaultHeight
    {
        get
        {
            return this.defaultHeight;
        }
        set
        {
            this.defaultHeight = value;
        }
    }

    /// <summary>
    /// Follows the same fallback rule as EffectiveWidth, applied to height.
    /// </summary>
    public double EffectiveHeight
    {
        get
        {
            if (this.effectiveHeight == -1.0)
            {
                return this.defaultHeight;
            }
            return this.effectiveHeight;
        }
        set
        {
            this.effectiveHeight = value;
        }
    }

    public event EventHandler WidthChanged
    {
        add
        {
            EventHandler handler2;
            EventHandler current = this.widthChanged;
            // Builds the combined delegate from a snapshot and stores it only if the field still
            // holds that snapshot. If another thread changed the field in the meantime, the loop
            // retries with the newer value.
            do
            {
                handler2 = current;
                EventHandler handler3 = (EventHandler) Delegate.Combine(handler2, value);
                current = Interlocked.CompareExchange<EventHandler>(ref this.widthChanged, handler3, handler2);
            }
            while (current != handler2);
        }
        remove
        {
            EventHandler handler2;
            EventHandler current = this.widthChanged;
            do
            {
                handler2 = current;
                // Removing a handler that was never added leaves the handler list unchanged.
                EventHandler handler3 = (EventHandler) Delegate.Remove(handler2, value);
                current = Interlocked.CompareExchange<EventHandler>(ref this.widthChanged, handler3, handler2);
            }
            while (current != handler2);
        }
    }

    public event EventHandler HeightChanged
    {
        add
        {
            EventHandler handler2;
            EventHandler current = this.heightChanged;
            do
            {
                handler2 = current;
                EventHandler handler3 = (EventHandler) Delegate.Combine(handler2, value);
                current = Interlocked.CompareExchange<EventHandler>(ref this.heightChanged, handler3, handler2);
            }
            while (current != handler2);
        }
        remove
        {
            EventHandler handler2;
            EventHandler current = this.heightChanged;
            do
            {
                handler2 = current;
                EventHandler handler3 = (EventHandler) Delegate.Remove(handler2, value);
                current = Interlocked.CompareExchange<EventHandler>(ref this.heightChanged, handler3, handler2);
            }
            while (current != handler2);
        }
    }

    // The results window reads this tab through IAmountInput.
    double IAmountInput.Price
    {
        get { return DefaultWidth; }
        set { DefaultWidth = value; }
    }

    double IAmountInput.Surface
    {
        get { return DefaultHeight; }
        set { DefaultHeight = value; }
    }

    /// <summary>
    /// TotalPrice and TotalSurface are read-only here and return the effective values with their
    /// fallback, while Price and Surface read and write the defaults directly.
    /// </summary>
    double IAmountInput.TotalPrice
    {
        get { return EffectiveWidth; }
    }

    double IAmountInput.TotalSurface
    {
        get { return EffectiveHeight; }
    }

    event EventHandler IAmountInput.ListPriceChanged
    {
        // Subscribing through IAmountInput goes through the public event, so both paths share one
        // handler list.
        add { WidthChanged += value; }
        remove { WidthChanged -= value; }
    }

    event EventHandler IAmountInput.TotalChanged
    {
        add { HeightChanged += value; }
        remove { HeightChanged -= value; }
    }
}
