/// <summary>
/// The four summary boxes (hot and cold inlet and outlet) that a <see cref="ComponentBase{T}"/>
/// sketch carries, as <see cref="SlotSet"/> carries the flange specs of a
/// <see cref="TableRenderer{T}"/>.
/// </summary>
public class ComponentBase2
{
    public SummaryFields HotInlet { get; set; } = new SummaryFields();

    public SummaryFields HotOutlet { get; set; } = new SummaryFields();

    public SummaryFields ColdInlet { get; set; } = new SummaryFields();

    public SummaryFields ColdOutlet { get; set; } = new SummaryFields();
}

/// <summary>
/// A <see cref="SketchBase"/> with its settings page, as <see cref="TableRenderer{T}"/> is for
/// the <see cref="Measurement2"/> sketches.
/// </summary>
public abstract class ComponentBase<T> : SketchBase where T : ComponentBase2, new()
{
    private T settings = new T();

    public T Settings
    {
        get { return settings; }
        set { settings = value; }
    }

    /// <summary>
    /// The footer shows the four summary boxes: hot inlet and outlet, cold inlet and outlet.
    /// </summary>
    protected override string[][] FooterBoxes()
    {
        return new string[][]
        {
            settings.HotInlet.BuildDisplayLines(), settings.HotOutlet.BuildDisplayLines(),
            settings.ColdInlet.BuildDisplayLines(), settings.ColdOutlet.BuildDisplayLines()
        };
    }
}
