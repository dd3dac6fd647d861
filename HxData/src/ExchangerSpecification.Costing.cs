/// <summary>
/// The request's values under the names the model names of the constructions read them: the
/// location text (SuperchangerDesign; the production location's description, empty without a
/// location), and the same under the names the Maxchanger's long model name
/// (ExtendedConstructionAnswer) reads off its GeneralFeatureAnswer: the inlet and outlet sides
/// (the hot side and its complement), the run type, the tag (the sequence number, as the SPW name
/// appends it) and the row-to-row spaces (the units in series).
/// </summary>
public partial class ExchangerSpecification
{
    public string LocationDescription { get { return ProductionLocation == null ? string.Empty : ProductionLocation.descr; } }

    public int InletPlateIndex { get { return HotSideIndex; } }

    public int OutletPlateIndex { get { return ComplementSideIndex; } }

    public Common.RunType FeatureType { get { return RunType; } }

    public int Tag { get { return SequenceNumber; } }

    public int SpacesRowToRow { get { return NoOfSerialUnits; } }
}
