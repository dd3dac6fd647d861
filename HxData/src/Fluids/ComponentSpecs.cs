/// <summary>
/// One component of a multi-component fluid, with its share by mass and by moles.
/// </summary>
public class ComponentSpecs
{
    public string ComponentName { get; set; }

    public double MolecularWeight { get; set; }

    public double MoleFraction { get; set; }

    public double Moles { get; set; }

    public double MassFraction { get; set; }

    public double Mass { get; set; }
}

/// <summary>
/// A component and its result row, paired while the components are matched by name.
/// </summary>
internal sealed class TwoSlotPair<TAlpha, TBeta>
{
    public TwoSlotPair(TAlpha alpha, TBeta beta)
    {
        Alpha = alpha;
        Beta = beta;
    }

    public TAlpha Alpha { get; private set; }

    public TBeta Beta { get; private set; }
}

/// <summary>
/// A component's name, its given composition and its molecular weight.
/// </summary>
internal sealed class CompositionEntry<TName, TShare, TWeight>
{
    public CompositionEntry(TName name, TShare share, TWeight weight)
    {
        Name = name;
        Composition = share;
        MolecularWeight = weight;
    }

    public TName Name { get; private set; }

    public TShare Composition { get; private set; }

    public TWeight MolecularWeight { get; private set; }
}
