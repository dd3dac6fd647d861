/// <summary>
/// Pairs one BaseExchanger with one HeatExchangerModel, both given to the constructor. The private
/// setters mean code outside the class can only read them, so the pair stays fixed once built.
/// </summary>
internal sealed class DependencyHolder
{
    private BaseExchanger firstDependencyValue;
    private HeatExchangerModel secondDependencyValue;
    public BaseExchanger FirstDependencyValue
    {
        get
        {
            return this.firstDependencyValue;
        }
        private set
        {
            this.firstDependencyValue = value;
        }
    }
    public HeatExchangerModel SecondDependencyValue
    {
        get
        {
            return this.secondDependencyValue;
        }
        private set
        {
            this.secondDependencyValue = value;
        }
    }
    /// <summary>
    /// Neither argument is checked, so a null is stored and later returned as given.
    /// </summary>
    public DependencyHolder(BaseExchanger a, HeatExchangerModel b)
    {
        this.FirstDependencyValue = a;
        this.SecondDependencyValue = b;
    }
}
