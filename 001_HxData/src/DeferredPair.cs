using System;
using Common;

/// <summary>
/// An inlet/outlet pair whose values are worked out on first read and then kept, so that a state
/// only computes the properties a solve asks for.
/// </summary>
internal sealed class DeferredPair<T> : InOut<T>
{
    private readonly Lazy<T> inlet;
    private readonly Lazy<T> outlet;

    public DeferredPair(Func<T> inlet, Func<T> outlet)
    {
        this.inlet = new Lazy<T>(inlet);
        this.outlet = new Lazy<T>(outlet);
    }

    public override T Inlet => inlet.Value;

    public override T Outlet => outlet.Value;
}
