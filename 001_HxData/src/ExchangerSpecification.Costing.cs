/// <summary>
/// The two side indexes and the location text under the names the superchanger's model name and
/// channel text (SuperchangerDesign) and the sketch notes (Formatter) read them: the first side is
/// the hot side, the second its complement, and the location text is the production location's
/// description.
/// </summary>
public partial class ExchangerSpecification
{
    public int wcl { get { return HotSideIndex; } }

    public int wcm { get { return ComplementSideIndex; } }

    public string wcx { get { return ProductionLocation == null ? string.Empty : ProductionLocation.descr; } }
}
