/// <summary>
/// The request's values under the names the model names of the constructions read them: the two
/// side indexes and the location text (SuperchangerDesign, and the sketch notes in Formatter; the
/// first side is the hot side, the second its complement, the location text the production
/// location's description), and the shell options and sequence number (ModularSpwModel,
/// PlatePackAnswerAdapter: SRV when the core is removable and spring loaded, RV when only
/// removable), and the same under the names the Maxchanger's long model name
/// (ExtendedConstructionAnswer) reads off its GeneralFeatureAnswer: the inlet and outlet sides,
/// the run type, the tag (the sequence number, as the SPW name appends it) and the row-to-row
/// spaces (the units in series).
/// </summary>
public partial class ExchangerSpecification
{
    public int wcl { get { return HotSideIndex; } }

    public int wcm { get { return ComplementSideIndex; } }

    public string wcx { get { return ProductionLocation == null ? string.Empty : ProductionLocation.descr; } }

    public bool wlt { get { return IsRemovableCore; } }

    public bool wlu { get { return IsSpringLoaded; } }

    public int wmd { get { return SequenceNumber; } }

    public int InletPlateIndex { get { return HotSideIndex; } }

    public int OutletPlateIndex { get { return ComplementSideIndex; } }

    public Common.RunType FeatureType { get { return RunType; } }

    public int Tag { get { return SequenceNumber; } }

    public int SpacesRowToRow { get { return NoOfSerialUnits; } }
}
