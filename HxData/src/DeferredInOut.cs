using System;
using System.Windows.Forms;

internal sealed class DeferredInOut<T> : Common.InOut<T> {
    /// <summary>
    /// Creates an inout object initializing pin and pout lazily from the functions.
    /// </summary>
    public DeferredInOut(Func<T> pin, Func<T> pout) {
        this.pinfunc= pin;
        this.poutfunc= pout;
    }
    /// <summary>
    /// Creates an inout object by passing the parameters directly.
    /// No functions means no lazy initialization.
    /// </summary>
    public DeferredInOut(T pin, T pout) : base(pin, pout) {
        // Both sides are supplied here, so the getters never call the functions, which stay null.
        this.pinInitialized= true;
        this.poutInitialized= true;
    }
    private bool pinInitialized, poutInitialized;
    private Func<T> pinfunc, poutfunc;
    public override T Inlet { get {
        if (!pinInitialized) { 
            base.Inlet= pinfunc(); 
            // Marked only after the call returns, so if the function throws, the next read calls
            // it again.
            pinInitialized= true;
        }
    return base.Inlet; } set { base.Inlet= value; } }
    public override T Outlet { get {
        if (!poutInitialized) { 
            base.Outlet= poutfunc(); 
            poutInitialized= true;
        }
    return base.Outlet; } set { base.Outlet= value; } }
}
