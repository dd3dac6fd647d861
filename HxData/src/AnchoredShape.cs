/// <summary>
/// A sketch length together with what it is measured from.
/// </summary>
public class AnchoredShape : Dimension
{
    private readonly Anchor reference;

    public AnchoredShape(Anchor reference, float value, DimensionUnit unit)
        : base(value, unit)
    {
        this.reference = reference;
    }

    public AnchoredShape(Anchor reference, Dimension length)
        : this(reference, length.Value(), length.Unit)
    {
    }

    public Anchor Reference
    {
        get { return reference; }
    }
}
