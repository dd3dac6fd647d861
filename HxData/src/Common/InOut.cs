namespace Common
{
    /// <summary>
    /// A pair of values of one stream: the one at its inlet and the one at its outlet.
    /// </summary>
    public class InOut<T>
    {
        public InOut()
        {
        }

        public InOut(T inlet)
        {
            Inlet = inlet;
        }

        public InOut(T inlet, T outlet)
        {
            Inlet = inlet;
            Outlet = outlet;
        }

        public virtual T Inlet { get; set; }

        public virtual T Outlet { get; set; }
    }
}
