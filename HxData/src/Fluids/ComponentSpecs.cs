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
/// A component's name (ucq), its given composition (ucr) and its molecular weight (ucs).
/// </summary>
internal sealed class CompositionEntry<TName, TShare, TWeight>
{
    public CompositionEntry(TName name, TShare share, TWeight weight)
    {
        ucq = name;
        ucr = share;
        ucs = weight;
    }

    public TName ucq { get; private set; }

    public TShare ucr { get; private set; }

    public TWeight ucs { get; private set; }
}
