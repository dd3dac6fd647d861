/*
 * Turns the current selection on a fitting filter form into a drawing object for the chosen heat
 * exchanger, or null when none can be drawn. BuildExchanger reads the model output and plate data,
 * sets the shared static sketch style from the production location, and hands off to one builder
 * per family group. Each builder gathers the form's nozzle fields through TryCollectNozzles into
 * eight position slots and four flow roles. It then builds a family-specific sketch from design
 * dimensions and fills the four flange tables through FillFlangeSpec. When reached through
 * BuildExchanger, any exception in this chain becomes a null result, which HasExchanger reports as
 * false.
 */
using System;
using System.Linq;
using Common;
using HxData.Model;
using Measurements;

/// <summary>
/// Stateless helper class. It writes two pieces of static state, SketchRenderer.SketchStyle and
/// BoltFrameDrawer.ShowDetails, which the renderers and the later steps in this class read.
/// </summary>
internal static class ExchangerBuilder
{
    /// <summary>
    /// Nozzle length in millimetres. The spiral and modular sketches use it for both of their
    /// nozzle lengths, so every such drawing shows 160 mm nozzles whatever the design holds.
    /// </summary>
    private const int DefaultNozzleLength = 160;

    /// <summary>
    /// Entry point. Reads the model output, sets the sketch style and picks a builder from the
    /// family code. Every failure, whether a bad cast, a missing value or a null builder result,
    /// comes back as null rather than as an exception.
    /// </summary>
    internal static SketchRenderer BuildExchanger(FittingFilterForm form)
    {
        try
        {
            // These three values are computed before the family switch even when the chosen
            // builder does not use them. A failure here, such as no plate thickness being
            // selected, therefore makes every family return null.
            ModelOutput output = form.GetModelOutput();
            Length plateLength = output.Sizer.ModelComb.Model.GetModelControl(output.Input.ProductionLocation).PlateLength;
            int plateCount = output.Design.NoOfPlates;
            // The selected item is cast with 'as', so anything that is not a PlateThickness gives
            // null and the next member access throws. The catch below turns that into a null
            // drawing. The thickness is passed on in millimetres as a float.
            float plateThickness = Convert.ToSingle((form.plateThicknessGroup.SelectedItem as PlateThickness).Thickness.Convert(LengthType.MilliMeter));

            // The style has to be set before any builder runs. BuildFrameExchanger reads it to
            // choose the detail flag and the renderer, so a builder called directly sees whatever
            // style the last call left behind.
            if (output.Input.ProductionLocation.Location == ProductionLocations.WichitaFalls)
            {
                SketchRenderer.SketchStyle = Alignment.Default;
            }
            else
            {
                SketchRenderer.SketchStyle = Alignment.Alternate;
            }

            // Five families go to the plate builder, or to the side builder when both the input
            // and the model combination are modular. Maxchanger and SpiralTypeA each have their
            // own builder. Every other family code falls through to the bolted frame builder.
            switch (output.Sizer.ModelComb.Model.FamilyCode.Code)
            {
                case FamilyCodes.SuperMax:
                case FamilyCodes.SPW:
                case FamilyCodes.DPW:
                case FamilyCodes.HPW:
                case FamilyCodes.CPW:
                    // Both flags must be true. A modular input on a non-modular model combination
                    // still gets the ordinary plate sketch.
                    if (output.Input.IsModular && output.Sizer.ModelComb.IsModularModel)
                    {
                        return BuildSideExchanger(form, output);
                    }
                    return BuildPlateExchanger(form, output, plateCount, plateThickness);
                case FamilyCodes.Maxchanger:
                    return BuildMaxchanger(form, output, plateCount, plateThickness);
                case FamilyCodes.SpiralTypeA:
                    return BuildStandardExchanger(form, output);
                default:
                    // The frame builder also returns null for families and model numbers missing
                    // from its lookup table, so this default branch is not a promise that a
                    // drawing exists.
                    return BuildFrameExchanger(form, output, plateLength, plateCount);
            }
        }
        catch (Exception)
        {
            // Any exception is swallowed here, so callers cannot tell a missing drawing from a
            // failed one. HasExchanger relies on this null.
            return null;
        }
    }

    /// <summary>
    /// Builds the bolted frame drawing. It reads frame geometry and bolting from the design,
    /// collects the nozzles, maps family and model number to a frame code, and then fills the
    /// page's three dimensions and four flange tables.
    /// </summary>
    private static SketchRenderer BuildFrameExchanger(FittingFilterForm form, ModelOutput output, Length plateLength, int plateCount)
    {
        // Only SuperchangerDesign constructions can be drawn as a bolted frame. Anything else gives
        // no drawing rather than an exception.
        SuperchangerDesign model = output.Design as SuperchangerDesign;
        if (model == null)
        {
            return null;
        }

        // The support counts as fixed when its label text equals any one of three localized
        // strings. The comparison is ordinal and case-sensitive, so a label that differs only in
        // case is treated as not fixed.
        string supportType = model.Frame.SupportTypeCode.label;
        bool hasFixedSupport = string.Equals(supportType, StringTable.Get(10202))
            || string.Equals(supportType, StringTable.Get(3536))
            || string.Equals(supportType, StringTable.Get(10206));

        // Each frame length is cast to Measurement2, the unit type the renderer constructors take.
        // The casts happen once here and the values are reused both for the renderer and for the
        // page dimensions below.
        Measurement2 height = (Measurement2)model.Frame.Height;
        Measurement2 width = (Measurement2)model.Frame.Width;
        Measurement2 depth = (Measurement2)model.Frame.StatFrameThickness;
        Measurement2 baseHeight = (Measurement2)model.Frame.MoveFrameHeight;
        Measurement2 boltDiameter = (Measurement2)model.Frame.BoltDiameterCode.GetBoltDiameter();
        Measurement2 looseLength = (Measurement2)model.GetLooseLength();
        Measurement2 dimension = (Measurement2)model.Dimension;
        Measurement2 minDimension = (Measurement2)model.MinDimension;
        Measurement2 maxDimension = (Measurement2)model.MaxDimension;
        Measurement2 overallLength = (Measurement2)model.GetOverallLength();

        NozzleFlange slot1 = null;
        NozzleFlange slot2 = null;
        NozzleFlange slot3 = null;
        NozzleFlange slot4 = null;
        NozzleFlange slot5 = null;
        NozzleFlange slot6 = null;
        NozzleFlange slot7 = null;
        NozzleFlange slot8 = null;
        FlangeDescription hotInlet = null;
        FlangeDescription hotOutlet = null;
        FlangeDescription coldInlet = null;
        FlangeDescription coldOutlet = null;

        // The frame's guide bar lengths and bolt lengths are handed to the renderer in this order
        // under the local names used here. Swapping them would move values between parameters of
        // the same type without any compile error.
        Measurement2 portHeight = (Measurement2)model.Frame.UpperGuideBarLength;
        Measurement2 portWidth = (Measurement2)model.Frame.LowerGuideBarLength;
        Measurement2 boltPitch = (Measurement2)model.Frame.ShortBoltLength;
        Measurement2 boltEdgeDistance = (Measurement2)model.Frame.LongBoltLength;
        // Bundles the bolt diameter, the two bolt lengths and the two bolt quantities into one
        // value for the drawing.
        TileSpan tileSpan = new TileSpan(boltDiameter, boltPitch, boltEdgeDistance, model.Frame.ShortBoltQty, model.Frame.LongBoltQty);
        Annotations annotations = new Annotations(plateCount, (Measurement2)plateLength);

        // Nozzle collection runs before the frame lookup. A field with an unknown flange type
        // aborts the drawing even when the model itself could be drawn.
        if (!TryCollectNozzles(form, ref slot1, ref slot2, ref slot3, ref slot4, ref slot5, ref slot6, ref slot7, ref slot8,
            ref hotInlet, ref hotOutlet, ref coldInlet, ref coldOutlet))
        {
            return null;
        }

        // default(NozzleCode) doubles as the "not found" marker. Any family/model pair missing
        // from the nested switches leaves it unchanged, and the check after the switch then
        // returns null. For example, family GC with model 11 has no case and gives no drawing.
        NozzleCode frameType = default(NozzleCode);
        int modelNumber = output.Sizer.ModelComb.Model.model;
        switch (output.Sizer.ModelComb.Model.FamilyCode.Code)
        {
            case FamilyCodes.GC:
                switch (modelNumber)
                {
                    case 8: frameType = NozzleCode.GC8; break;
                    case 9: frameType = NozzleCode.GC9; break;
                    case 10: frameType = NozzleCode.GC10; break;
                    case 12: frameType = NozzleCode.GC12; break;
                    case 16: frameType = NozzleCode.GC16; break;
                    case 19: frameType = NozzleCode.GC19; break;
                    case 26: frameType = NozzleCode.GC26; break;
                    case 30: frameType = NozzleCode.GC30; break;
                    case 44: frameType = NozzleCode.GC44; break;
                    case 51: frameType = NozzleCode.GC51; break;
                    case 52: frameType = NozzleCode.GC52; break;
                    case 54: frameType = NozzleCode.GC54; break;
                    case 60: frameType = NozzleCode.GC60; break;
                }
                break;
            case FamilyCodes.GX:
                switch (modelNumber)
                {
                    case 7: frameType = NozzleCode.GX7; break;
                    case 12: frameType = NozzleCode.GX12; break;
                    case 18: frameType = NozzleCode.GX18; break;
                    case 26: frameType = NozzleCode.GX26; break;
                    case 37: frameType = NozzleCode.GX37; break;
                    case 42: frameType = NozzleCode.GX42; break;
                    case 51: frameType = NozzleCode.GX51; break;
                    case 60: frameType = NozzleCode.GX60; break;
                    case 64: frameType = NozzleCode.GX64; break;
                    case 85: frameType = NozzleCode.GX85; break;
                    case 91: frameType = NozzleCode.GX91; break;
                    case 100: frameType = NozzleCode.GX100; break;
                    case 118: frameType = NozzleCode.GX118; break;
                    case 140: frameType = NozzleCode.GX140; break;
                    case 145: frameType = NozzleCode.GX145; break;
                    case 180: frameType = NozzleCode.GX180; break;
                    case 205: frameType = NozzleCode.GX205; break;
                    case 265: frameType = NozzleCode.GX265; break;
                    case 325: frameType = NozzleCode.GX325; break;
                }
                break;
            case FamilyCodes.GF:
                switch (modelNumber)
                {
                    case 30: frameType = NozzleCode.GF30; break;
                    case 57: frameType = NozzleCode.GF57; break;
                    case 80: frameType = NozzleCode.GF80; break;
                    case 97: frameType = NozzleCode.GF97; break;
                    case 145: frameType = NozzleCode.GF145; break;
                    case 187: frameType = NozzleCode.GF187; break;
                    case 205: frameType = NozzleCode.GF205; break;
                }
                break;
            case FamilyCodes.GD:
                switch (modelNumber)
                {
                    case 7: frameType = NozzleCode.GD7; break;
                    case 9: frameType = NozzleCode.GD9; break;
                    case 13: frameType = NozzleCode.GD13; break;
                    case 16: frameType = NozzleCode.GD16; break;
                    case 26: frameType = NozzleCode.GD26; break;
                    case 42: frameType = NozzleCode.GD42; break;
                }
                break;
            case FamilyCodes.GL:
                switch (modelNumber)
                {
                    case 8: frameType = NozzleCode.GL8; break;
                    case 9: frameType = NozzleCode.GL9; break;
                    case 13: frameType = NozzleCode.GL13; break;
                    case 85: frameType = NozzleCode.GL85; break;
                    case 145: frameType = NozzleCode.GL145; break;
                    case 152: frameType = NozzleCode.GL152; break;
                    case 205: frameType = NozzleCode.GL205; break;
                    case 218: frameType = NozzleCode.GL218; break;
                    case 230: frameType = NozzleCode.GL230; break;
                    case 240: frameType = NozzleCode.GL240; break;
                    case 265: frameType = NozzleCode.GL265; break;
                    case 284: frameType = NozzleCode.GL284; break;
                    case 325: frameType = NozzleCode.GL325; break;
                    case 330: frameType = NozzleCode.GL330; break;
                    case 340: frameType = NozzleCode.GL340; break;
                    case 430: frameType = NozzleCode.GL430; break;
                    case 440: frameType = NozzleCode.GL440; break;
                }
                break;
            // GW is the only family mapped without looking at the model number, so every GW model
            // gets the same frame code.
            case FamilyCodes.GW:
                frameType = NozzleCode.GW;
                break;
            case FamilyCodes.UM:
                switch (modelNumber)
                {
                    case 10: frameType = NozzleCode.UM10; break;
                    case 5: frameType = NozzleCode.UM5; break;
                    case 60: frameType = NozzleCode.UM60; break;
                    case 200: frameType = NozzleCode.UM200; break;
                    case 400: frameType = NozzleCode.UM400; break;
                }
                break;
            case FamilyCodes.UX:
                switch (modelNumber)
                {
                    case 5: frameType = NozzleCode.UX5; break;
                    case 10: frameType = NozzleCode.UX10; break;
                    case 60: frameType = NozzleCode.UX60; break;
                    case 100: frameType = NozzleCode.UX100; break;
                    case 110: frameType = NozzleCode.UX110; break;
                    case 130: frameType = NozzleCode.UX130; break;
                    case 200: frameType = NozzleCode.UX200; break;
                    case 400: frameType = NozzleCode.UX400; break;
                    // Three UX model numbers share one frame code. Models 800, 801 and 802 all
                    // draw as UX800.
                    case 800:
                    case 801:
                    case 802:
                        frameType = NozzleCode.UX800;
                        break;
                    case 960: frameType = NozzleCode.UX960; break;
                }
                break;
            case FamilyCodes.UD:
                if (modelNumber == 200)
                {
                    frameType = NozzleCode.UD200;
                }
                break;
            case FamilyCodes.TL:
                switch (modelNumber)
                {
                    case 4: frameType = NozzleCode.TL4; break;
                    case 8: frameType = NozzleCode.TL8; break;
                    case 14: frameType = NozzleCode.TL14; break;
                    case 21: frameType = NozzleCode.TL21; break;
                }
                break;
            case FamilyCodes.GT:
                switch (modelNumber)
                {
                    case 206: frameType = NozzleCode.GT206; break;
                    case 210: frameType = NozzleCode.GT210; break;
                    case 215: frameType = NozzleCode.GT215; break;
                    case 410: frameType = NozzleCode.GT410; break;
                    case 420: frameType = NozzleCode.GT420; break;
                    case 430: frameType = NozzleCode.GT430; break;
                }
                break;
        }

        // Returns null for unmapped models, so the renderer is only ever built with a real frame
        // code.
        if (frameType == default(NozzleCode))
        {
            return null;
        }

        // Details are shown only in the Alternate style and only when the frame material code is
        // one of the two listed. The flag is static, so its value stays in place for later
        // drawings until this line runs again.
        BoltFrameDrawer.ShowDetails = SketchRenderer.SketchStyle == Alignment.Alternate
            && new[] { MetalMatlCodes.P355GH, MetalMatlCodes.S355J2 }.Contains(model.Frame.MetalMatlCode.Code);

        // Both style branches currently build the same renderer type with the same arguments, so
        // the style affects this drawing only through ShowDetails.
        SketchRenderer renderer;
        if (SketchRenderer.SketchStyle == Alignment.Default)
        {
            renderer = new SuperChangerDrawing(height, width, depth, baseHeight, hasFixedSupport, tileSpan, annotations, portHeight, portWidth,
                dimension, looseLength, overallLength, model.Frame.PressureClassCode.Code,
                slot1, slot2, slot3, slot4, slot5, slot6, slot7, slot8, frameType);
        }
        else
        {
            // The Measurement2 drawing of the metric frame is SuperChangerDrawing (the twin of the
            // Dimension family's SuperChangerFrameDrawer).
            renderer = new SuperChangerDrawing(height, width, depth, baseHeight, hasFixedSupport, tileSpan, annotations, portHeight, portWidth,
                dimension, looseLength, overallLength, model.Frame.PressureClassCode.Code,
                slot1, slot2, slot3, slot4, slot5, slot6, slot7, slot8, frameType);
        }

        // The result of the 'as' cast is dereferenced straight away, so the renderer is relied on
        // to be a BoltFrameDrawer. If the cast failed, the exception would reach BuildExchanger's
        // catch and produce null.
        BoltFrameDrawer frameDrawer = renderer as BoltFrameDrawer;
        frameDrawer.Page.FirstLabel = Localizer.LocalizedText001;
        frameDrawer.Page.SecondLabel = Localizer.LocalizedText009;
        frameDrawer.Page.ThirdLabel = Localizer.LocalizedText008;
        // The page shows the design dimension together with its minimum and maximum, each paired
        // with the label set just above it.
        frameDrawer.Page.FirstDimension = dimension;
        frameDrawer.Page.SecondDimension = minDimension;
        frameDrawer.Page.ThirdDimension = maxDimension;
        // Each table title is a localized flow name followed by a fixed string-table suffix. The
        // same four suffixes are used by the plate builder, so the two drawings label their tables
        // alike.
        FillFlangeSpec(form, frameDrawer.Page.FirstSlot, hotInlet, Localizer.LocalizedText121 + StringTable.Get(48502));
        FillFlangeSpec(form, frameDrawer.Page.SecondSlot, hotOutlet, Localizer.LocalizedText122 + StringTable.Get(48508));
        FillFlangeSpec(form, frameDrawer.Page.ThirdSlot, coldInlet, Localizer.LocalizedText048 + StringTable.Get(48514));
        FillFlangeSpec(form, frameDrawer.Page.FourthSlot, coldOutlet, Localizer.LocalizedText049 + StringTable.Get(48520));
        return renderer;
    }

    /// <summary>
    /// Fills one flange table from a collected flange. The flange must not be null; if the form had
    /// no field for that flow, the first Payload access throws and BuildExchanger returns null.
    /// </summary>
    private static void FillFlangeSpec(FittingFilterForm form, FlangeSpec spec, FlangeDescription flange, string title)
    {
        spec.Title = title;
        spec.TypeLabel = Localizer.LocalizedText333;
        // The type text starts from the connection code. It may be overwritten just below for
        // spool pieces.
        spec.TypeText = flange.Payload.ConnectionCode.GetFlangeType().ToString();

        // The model output is fetched again from the form instead of being passed in, so this
        // method works for every builder without an extra parameter.
        ModelOutput output = form.GetModelOutput();
        // The spool-piece override applies only when the design's production location is
        // WichitaFalls and the flange has a spool piece added. At other locations the connection
        // code's type is kept.
        if (output.Design.ProductionLocation.Location == ProductionLocations.WichitaFalls && flange.Payload.SpoolPieceAdded)
        {
            spec.TypeText = FlangeTypes.SPOOL_PIECE.ToString();
        }

        spec.SizeLabel = Localizer.LocalizedText296;
        spec.SizeText = flange.Payload.NominalSize.nominalSize;
        spec.RatingLabel = Localizer.LocalizedText267;
        spec.MaterialLabel = Localizer.LocalizedText147;
        // The material label is looked up under the document's engineering standard, so the same
        // material code can read differently depending on the selected standard.
        spec.MaterialText = flange.Payload.MatlCode.GetLabel(form.Document.EngineeringStandard);

        // Tube connections have no rating to show. They get an empty rating text instead of the
        // code's label, while the rating caption above is still set.
        if (flange.Payload.RatingCode.Code != RatingCodes.Tube_Connection)
        {
            spec.RatingText = flange.Payload.RatingCode.label;
        }
        else
        {
            spec.RatingText = string.Empty;
        }
    }

    /// <summary>
    /// Builds the Maxchanger label sketch from thermal results and construction data. It shows hot
    /// and cold channel totals, the first channel name, the heat transfer area and the unit weight,
    /// and fills the four flange tables with flow names only.
    /// </summary>
    private static SketchRenderer BuildMaxchanger(FittingFilterForm form, ModelOutput output, int plateCount, float plateThickness)
    {
        NozzleFlange slot1 = null;
        NozzleFlange slot2 = null;
        NozzleFlange slot3 = null;
        NozzleFlange slot4 = null;
        NozzleFlange slot5 = null;
        NozzleFlange slot6 = null;
        NozzleFlange slot7 = null;
        NozzleFlange slot8 = null;
        FlangeDescription hotInlet = null;
        FlangeDescription hotOutlet = null;
        FlangeDescription coldInlet = null;
        FlangeDescription coldOutlet = null;

        if (!TryCollectNozzles(form, ref slot1, ref slot2, ref slot3, ref slot4, ref slot5, ref slot6, ref slot7, ref slot8,
            ref hotInlet, ref hotOutlet, ref coldInlet, ref coldOutlet))
        {
            return null;
        }

        // The design is cast with 'as'. A design of another type gives null, the cover-plate
        // lookup below throws, and the caller gets null.
        ExtendedConstructionAnswer construction = output.Design as ExtendedConstructionAnswer;
        // The channel count for a side is the sum of its pass counts. For example, passes {3, 3}
        // give 6. The first count is taken from the hot side index and the second from the
        // complement side index of the input.
        int firstSideChannels = output.Thermal.Sides[output.Input.HotSideIndex].NoOfPasses.Sum();
        int secondSideChannels = output.Thermal.Sides[output.Input.ComplementSideIndex].NoOfPasses.Sum();
        string channelName = output.Thermal.ChnlCombination.ChnlConstantNames[0][0];
        // The area is converted to square feet and rounded to a whole number. Math.Round defaults
        // to rounding halves to even, so 122.5 becomes 122 and 123.5 becomes 124.
        float area = (float)Math.Round(output.Thermal.HeatTransferArea.Convert(AreaType.FootSqrd), 0);
        Length coverThickness = MxCoverPlate.GetThickness(construction.CoverPlateDescription);

        // The weight is passed with the active unit system's default mass unit, so the label
        // follows the user's unit setting rather than a fixed unit.
        LabelSketch sketch = new LabelSketch(output.Sizer.ModelComb.nominalModel.ToString(), coverThickness, plateThickness, channelName,
            firstSideChannels, secondSideChannels, plateCount, area, construction.WeightPerUnit, ReportWriter2.ActiveUnitSystem.DefaultMass);

        // Unlike the frame and plate drawings, these titles carry no position suffix; they show
        // only the flow name.
        FillFlangeSpec(form, sketch.Page.FirstSlot, hotInlet, Localizer.LocalizedText121);
        FillFlangeSpec(form, sketch.Page.SecondSlot, hotOutlet, Localizer.LocalizedText122);
        FillFlangeSpec(form, sketch.Page.ThirdSlot, coldInlet, Localizer.LocalizedText048);
        FillFlangeSpec(form, sketch.Page.FourthSlot, coldOutlet, Localizer.LocalizedText049);
        return sketch;
    }

    /// <summary>
    /// Builds the spiral exchanger table sketch. It derives the inside and flange diameters from
    /// the shell dimensions, then titles the four flange tables from the orientation and from which
    /// input stream enters hotter.
    /// </summary>
    public static SketchRenderer BuildStandardExchanger(FittingFilterForm form, ModelOutput output)
    {
        NozzleFlange slot1 = null;
        NozzleFlange slot2 = null;
        NozzleFlange slot3 = null;
        NozzleFlange slot4 = null;
        NozzleFlange slot5 = null;
        NozzleFlange slot6 = null;
        NozzleFlange slot7 = null;
        NozzleFlange slot8 = null;
        FlangeDescription hotInlet = null;
        FlangeDescription hotOutlet = null;
        FlangeDescription coldInlet = null;
        FlangeDescription coldOutlet = null;

        if (!TryCollectNozzles(form, ref slot1, ref slot2, ref slot3, ref slot4, ref slot5, ref slot6, ref slot7, ref slot8,
            ref hotInlet, ref hotOutlet, ref coldInlet, ref coldOutlet))
        {
            return null;
        }

        SpiralDesign design = output.Design as SpiralDesign;
        // Inside diameter is the outside diameter minus two shell thicknesses, worked out in
        // metres. For example, 1.2 m − 2 × 0.01 m = 1.18 m.
        Length insideDiameter = new Length(LengthType.Meter,
            design.ShellOutsideDiameter.Convert(LengthType.Meter) - 2d * design.ShellThickness.Convert(LengthType.Meter));
        // Flange diameter is the outside diameter plus two body flange thicknesses. For example,
        // 1.2 m + 2 × 0.05 m = 1.3 m.
        Length flangeDiameter = new Length(LengthType.Meter,
            design.ShellOutsideDiameter.Convert(LengthType.Meter) + 2d * design.BodyFlangeThickness.Convert(LengthType.Meter));
        // The double-shell-nozzle input flag decides whether the vertical layout and its joined
        // captions are used below.
        bool isVertical = output.Input.SpiralDoubleShellNozzle;

        MeasurementTableSketch sketch = new MeasurementTableSketch(string.Empty, insideDiameter, design.ShellOutsideDiameter,
            design.BodyFlangeThickness, design.BodyFlangeWidth, design.EndCoverThickness, flangeDiameter, design.SpiralPlateWidth,
            new Length(LengthType.MilliMeter, DefaultNozzleLength), new Length(LengthType.MilliMeter, DefaultNozzleLength), isVertical);

        // Six captions plus a separator and a joiner are fetched once here and combined below into
        // the four titles.
        string caption1 = StringTable.Get(48526);
        string caption2 = StringTable.Get(24497);
        string caption3 = StringTable.Get(39476);
        string caption4 = StringTable.Get(46166);
        string caption5 = StringTable.Get(48529);
        string caption6 = StringTable.Get(38838);
        string separator = StringTable.Get(2555);
        string joiner = StringTable.Get(9647);

        // True only when stream 0's inlet temperature is strictly higher than stream 1's, both
        // compared in Celsius. Equal temperatures count as stream 1 hotter.
        bool firstStreamHotter = output.Input.Streams[0].InletTemperature.Convert(TemperatureType.Celsius)
            > output.Input.Streams[1].InletTemperature.Convert(TemperatureType.Celsius);

        // In the horizontal layout each table gets one caption. Which caption goes to which table
        // depends on the hotter stream; for example, the hot inlet shows caption3 when stream 0 is
        // hotter and caption1 otherwise.
        if (!isVertical)
        {
            if (firstStreamHotter)
            {
                FillFlangeSpec(form, sketch.Page.FirstSlot, hotInlet, Localizer.LocalizedText121 + separator + caption3);
                FillFlangeSpec(form, sketch.Page.SecondSlot, hotOutlet, Localizer.LocalizedText122 + separator + caption2);
                FillFlangeSpec(form, sketch.Page.ThirdSlot, coldInlet, Localizer.LocalizedText048 + separator + caption1);
                FillFlangeSpec(form, sketch.Page.FourthSlot, coldOutlet, Localizer.LocalizedText049 + separator + caption4);
            }
            else
            {
                FillFlangeSpec(form, sketch.Page.FirstSlot, hotInlet, Localizer.LocalizedText121 + separator + caption1);
                FillFlangeSpec(form, sketch.Page.SecondSlot, hotOutlet, Localizer.LocalizedText122 + separator + caption4);
                FillFlangeSpec(form, sketch.Page.ThirdSlot, coldInlet, Localizer.LocalizedText048 + separator + caption3);
                FillFlangeSpec(form, sketch.Page.FourthSlot, coldOutlet, Localizer.LocalizedText049 + separator + caption2);
            }
        }
        else if (firstStreamHotter)
        {
            // In the vertical layout two tables get a pair of captions joined by the joiner
            // string. When stream 0 is hotter the hot tables get the pairs; otherwise the cold
            // tables get them.
            FillFlangeSpec(form, sketch.Page.FirstSlot, hotInlet, Localizer.LocalizedText121 + separator + caption4 + joiner + caption5);
            FillFlangeSpec(form, sketch.Page.SecondSlot, hotOutlet, Localizer.LocalizedText122 + separator + caption2 + joiner + caption3);
            FillFlangeSpec(form, sketch.Page.ThirdSlot, coldInlet, Localizer.LocalizedText048 + separator + caption1);
            FillFlangeSpec(form, sketch.Page.FourthSlot, coldOutlet, Localizer.LocalizedText049 + separator + caption6);
        }
        else
        {
            FillFlangeSpec(form, sketch.Page.FirstSlot, hotInlet, Localizer.LocalizedText121 + separator + caption1);
            FillFlangeSpec(form, sketch.Page.SecondSlot, hotOutlet, Localizer.LocalizedText122 + separator + caption6);
            FillFlangeSpec(form, sketch.Page.ThirdSlot, coldInlet, Localizer.LocalizedText048 + separator + caption4 + joiner + caption5);
            FillFlangeSpec(form, sketch.Page.FourthSlot, coldOutlet, Localizer.LocalizedText049 + separator + caption2 + joiner + caption3);
        }

        return sketch;
    }

    /// <summary>
    /// Builds the modular shell sketch. It derives the shell diameters from the plate diameter and
    /// annular spacing, chooses port labels from where the inlets sit, and orders the four flange
    /// tables by side and stream temperature.
    /// </summary>
    public static SketchRenderer BuildSideExchanger(FittingFilterForm form, ModelOutput output)
    {
        string firstChannelName = output.Thermal.ChnlCombination.ChnlConstantNames[0][0];
        HeatExchangerSide otherSide;
        // The side is Side2 when the first channel name equals either of two string-table entries,
        // and Side1 for any other name.
        if (firstChannelName.Equals(StringTable.Get(48532)) || firstChannelName.Equals(StringTable.Get(48535)))
        {
            otherSide = HeatExchangerSide.Side2;
        }
        else
        {
            otherSide = HeatExchangerSide.Side1;
        }

        // Slots 1 to 4 start as empty flanges so the port checks below can read their NozzleFlow
        // without a null test. Slots 5 to 8 stay null unless a form field fills them.
        NozzleFlange slot4 = new NozzleFlange();
        NozzleFlange slot3 = new NozzleFlange();
        NozzleFlange slot1 = new NozzleFlange();
        NozzleFlange slot2 = new NozzleFlange();
        NozzleFlange slot5 = null;
        NozzleFlange slot8 = null;
        NozzleFlange slot6 = null;
        NozzleFlange slot7 = null;
        FlangeDescription hotInlet = null;
        FlangeDescription hotOutlet = null;
        FlangeDescription coldInlet = null;
        FlangeDescription coldOutlet = null;

        if (!TryCollectNozzles(form, ref slot1, ref slot2, ref slot3, ref slot4, ref slot5, ref slot6, ref slot7, ref slot8,
            ref hotInlet, ref hotOutlet, ref coldInlet, ref coldOutlet))
        {
            return null;
        }

        // The design is cast with 'as'. A non-modular design gives null, the ModularShell access
        // throws, and the caller gets null.
        ModularSpwModel model = output.Design as ModularSpwModel;
        Length firstNozzleLength = new Length(LengthType.MilliMeter, DefaultNozzleLength);
        Length secondNozzleLength = new Length(LengthType.MilliMeter, DefaultNozzleLength);
        ModularShell shell = model.ModularShell;
        ModularEndCover endCoverOne = model.ModularEndCoverOne;
        ModularEndCover endCoverTwo = model.ModularEndCoverTwo;
        ModularUnitSupport unitSupport = model.ModularUnitSupport;

        bool hasFlangePartNo = false;
        bool hasUnitSupport = model.IsUnitSupportAdded;
        // Set to true if any one nozzle has a flange part number; the sketch receives one flag for
        // all nozzles.
        foreach (NozzleInfo nozzle in model.Nozzles)
        {
            if (nozzle.FlangePartNo != null)
            {
                hasFlangePartNo = true;
            }
        }

        // This writes the computed inside diameter back into the design's shell, so the model is
        // changed as a side effect of drawing. The value is the plate diameter in millimetres plus
        // two annular spacings; for example, 500 + 2 × 10 = 520 mm.
        model.ModularShell.InsideDiameter = new Length(LengthType.MilliMeter,
            shell.PlateDiameter.diameter.Convert(LengthType.MilliMeter) + 2d * shell.annularSpacing);
        Length insideDiameter = model.ModularShell.InsideDiameter;
        // Outside diameter is the inside diameter plus two shell thicknesses. Value is read
        // directly as millimetres because the inside diameter was just built in millimetres; for
        // example, 520 + 2 × 6 = 532 mm.
        Length outsideDiameter = new Length(LengthType.MilliMeter, insideDiameter.Value + 2d * shell.ShellThickness.thicknessMM);
        Length shellLength = shell.ShellLength.length;
        // The leg length is wrapped as millimetres and passed even when no unit support is added;
        // the hasUnitSupport flag is passed alongside it.
        Length legLength = new Length(LengthType.MilliMeter, unitSupport.ModularUnitSupportLeg.Length);
        Length endCoverOneThickness = endCoverOne.ShellCoverThickness.thickness;
        Length endCoverTwoThickness = endCoverTwo.ShellCoverThickness.thickness;

        // Both nozzle lengths are the 160 mm default, not the collected nozzle projections.
        DimensionSketch sketch = new DimensionSketch(firstNozzleLength, secondNozzleLength, outsideDiameter, insideDiameter, shellLength,
            legLength, endCoverOneThickness, endCoverTwoThickness, hasUnitSupport, hasFlangePartNo);

        // The four labels start in their default order. The checks below may swap the third with
        // the fourth and the first with the second.
        string firstPortLabel = StringTable.Get(48538);
        string secondPortLabel = StringTable.Get(48541);
        string thirdPortLabel = StringTable.Get(48544);
        string fourthPortLabel = StringTable.Get(48547);

        // Slots 1–4 decide the order of the third and fourth labels. An inlet on slot 4 or 1 keeps
        // the default order, and an inlet on slot 3 or 2 swaps it. The hot-inlet check runs
        // second, so when the hot and cold inlets point different ways, the hot inlet wins.
        if (slot4.NozzleFlow == NozzleFlow.ColdInlet || slot1.NozzleFlow == NozzleFlow.ColdInlet)
        {
            thirdPortLabel = StringTable.Get(48544);
            fourthPortLabel = StringTable.Get(48547);
        }
        else if (slot3.NozzleFlow == NozzleFlow.ColdInlet || slot2.NozzleFlow == NozzleFlow.ColdInlet)
        {
            thirdPortLabel = StringTable.Get(48547);
            fourthPortLabel = StringTable.Get(48544);
        }

        // This runs after the cold-inlet check and overrides it whenever a hot inlet sits on slots
        // 1–4.
        if (slot4.NozzleFlow == NozzleFlow.HotInlet || slot1.NozzleFlow == NozzleFlow.HotInlet)
        {
            thirdPortLabel = StringTable.Get(48544);
            fourthPortLabel = StringTable.Get(48547);
        }
        else if (slot3.NozzleFlow == NozzleFlow.HotInlet || slot2.NozzleFlow == NozzleFlow.HotInlet)
        {
            thirdPortLabel = StringTable.Get(48547);
            fourthPortLabel = StringTable.Get(48544);
        }

        // The same rule applies to slots 5–8 and the first and second labels. Each slot is
        // null-checked first because these slots may not have been filled; && binds tighter than
        // ||, so each pair is tested as a unit.
        if (slot5 != null && slot5.NozzleFlow == NozzleFlow.ColdInlet || slot8 != null && slot8.NozzleFlow == NozzleFlow.ColdInlet)
        {
            firstPortLabel = StringTable.Get(48538);
            secondPortLabel = StringTable.Get(48541);
        }
        else if (slot6 != null && slot6.NozzleFlow == NozzleFlow.ColdInlet || slot7 != null && slot7.NozzleFlow == NozzleFlow.ColdInlet)
        {
            firstPortLabel = StringTable.Get(48541);
            secondPortLabel = StringTable.Get(48538);
        }

        // The hot-inlet test for slots 5–8 again runs last and wins over the cold-inlet result.
        if (slot5 != null && slot5.NozzleFlow == NozzleFlow.HotInlet || slot8 != null && slot8.NozzleFlow == NozzleFlow.HotInlet)
        {
            firstPortLabel = StringTable.Get(48538);
            secondPortLabel = StringTable.Get(48541);
        }
        else if (slot6 != null && slot6.NozzleFlow == NozzleFlow.HotInlet || slot7 != null && slot7.NozzleFlow == NozzleFlow.HotInlet)
        {
            firstPortLabel = StringTable.Get(48541);
            secondPortLabel = StringTable.Get(48538);
        }

        string separator = StringTable.Get(2555);
        // Equal inlet temperatures count as stream 1 hotter, the same rule as in the spiral
        // builder.
        bool firstStreamHotter = output.Input.Streams[0].InletTemperature.Convert(TemperatureType.Celsius)
            > output.Input.Streams[1].InletTemperature.Convert(TemperatureType.Celsius);

        // This is true when stream 0 is hotter and the side is Side1, or when stream 1 is hotter
        // and the side is Side2. In those cases the hot tables take the first and second labels;
        // otherwise they take the third and fourth.
        bool useShellPortsFirst = firstStreamHotter
            ? otherSide == HeatExchangerSide.Side1
            : otherSide != HeatExchangerSide.Side1;

        if (useShellPortsFirst)
        {
            FillFlangeSpec(form, sketch.Page.FirstSlot, hotInlet, Localizer.LocalizedText121 + separator + firstPortLabel);
            FillFlangeSpec(form, sketch.Page.SecondSlot, hotOutlet, Localizer.LocalizedText122 + separator + secondPortLabel);
            FillFlangeSpec(form, sketch.Page.ThirdSlot, coldInlet, Localizer.LocalizedText048 + separator + thirdPortLabel);
            FillFlangeSpec(form, sketch.Page.FourthSlot, coldOutlet, Localizer.LocalizedText049 + separator + fourthPortLabel);
        }
        else
        {
            FillFlangeSpec(form, sketch.Page.FirstSlot, hotInlet, Localizer.LocalizedText121 + separator + thirdPortLabel);
            FillFlangeSpec(form, sketch.Page.SecondSlot, hotOutlet, Localizer.LocalizedText122 + separator + fourthPortLabel);
            FillFlangeSpec(form, sketch.Page.ThirdSlot, coldInlet, Localizer.LocalizedText048 + separator + firstPortLabel);
            FillFlangeSpec(form, sketch.Page.FourthSlot, coldOutlet, Localizer.LocalizedText049 + separator + secondPortLabel);
        }

        return sketch;
    }

    /// <summary>
    /// Builds the plate-pack shell sketch. It counts channels on one side, collects the nozzles,
    /// takes the cover and shell dimensions from a modular or standard design, picks a drawing
    /// class by model number, and sets the sketch scale from the plate width.
    /// </summary>
    private static SketchRenderer BuildPlateExchanger(FittingFilterForm form, ModelOutput output, int plateCount, float plateThickness)
    {
        HeatExchangerSide otherSide;
        // The side is Side2 when the first channel name equals one string-table entry, and Side1
        // otherwise. The channel count below is read from the side index given by that enum value.
        if (output.Thermal.ChnlCombination.ChnlConstantNames[0][0].Equals(StringTable.Get(10202)))
        {
            otherSide = HeatExchangerSide.Side2;
        }
        else
        {
            otherSide = HeatExchangerSide.Side1;
        }

        // Summing the pass counts gives the channel total for that side; for example, passes {2,
        // 2, 1} give 5.
        int otherSideChannels = output.Thermal.Sides[(int)otherSide].NoOfPasses.Sum();

        // As in the side builder, slots 1–4 start as empty flanges and slots 5–8 may stay null.
        // The sketch classes receive them as collected.
        NozzleFlange slot4 = new NozzleFlange();
        NozzleFlange slot3 = new NozzleFlange();
        NozzleFlange slot1 = new NozzleFlange();
        NozzleFlange slot2 = new NozzleFlange();
        NozzleFlange slot5 = null;
        NozzleFlange slot8 = null;
        NozzleFlange slot6 = null;
        NozzleFlange slot7 = null;
        FlangeDescription hotInlet = null;
        FlangeDescription hotOutlet = null;
        FlangeDescription coldInlet = null;
        FlangeDescription coldOutlet = null;

        if (!TryCollectNozzles(form, ref slot1, ref slot2, ref slot3, ref slot4, ref slot5, ref slot6, ref slot7, ref slot8,
            ref hotInlet, ref hotOutlet, ref coldInlet, ref coldOutlet))
        {
            return null;
        }

        // Both casts are made, but only the one that matches isModular is dereferenced below. A
        // design that fails the cast it needs throws, and the caller gets null.
        ShellConfiguration platePack = output.Design as ShellConfiguration;
        ModularSpwModel modularModel = output.Design as ModularSpwModel;
        bool isModular = output.Input.IsModular && output.Sizer.ModelComb.IsModularModel;

        // Cover thicknesses and shell diameter come from the modular end covers and shell when
        // modular, and from the standard cover plates and shell otherwise.
        Length leftCoverThickness = isModular
            ? modularModel.ModularEndCoverOne.ShellCoverThickness.thickness
            : platePack.LeftCoverPlate.Thickness;
        Length rightCoverThickness = isModular
            ? modularModel.ModularEndCoverTwo.ShellCoverThickness.thickness
            : platePack.RightCoverPlate.Thickness;
        Length shellDiameter = isModular
            ? modularModel.ModularShell.OutsideDiameter
            : platePack.Shell.OutsideDiameter;
        // Modular designs are never drawn as removable; only the standard pack's flag is used.
        bool isRemoveable = !isModular && platePack.IsRemoveable;

        ShellSketch sketch = null;
        // This reads the user profile's location, not the design's production location used
        // elsewhere in this class.
        bool isVanersborg = AppSetting.UserProfileLocation == ProductionLocations.Vanersborg;
        Measurement2 thickness = new Measurement2(plateThickness, DimensionUnit.Millimeter);

        // Each supported model number maps to one sketch class with fixed size constants. Some
        // classes take fewer parameters, such as no right cover or no shell diameter. Any model
        // number not listed leaves the sketch null.
        switch (output.Sizer.ModelComb.Model.model)
        {
            case 6:
            case 7:
                // Slots are passed in the order 5, 6, 8, 7, 4, 3, 1, 2, which is the parameter
                // order every sketch constructor here receives. Reordering them would move nozzles
                // to different drawing positions without any compile error.
                sketch = new SaddleSupportA(slot5, slot6, slot8, slot7, slot4, slot3, slot1, slot2,
                    new Measurement2(6f, DimensionUnit.Inch), plateCount, thickness, (Measurement2)leftCoverThickness,
                    isVanersborg, otherSideChannels, isRemoveable,
                    new Measurement2(0f, DimensionUnit.Millimeter), new Measurement2(7f, DimensionUnit.Millimeter));
                break;
            case 17:
                sketch = new SaddleSupportF(slot5, slot6, slot8, slot7, slot4, slot3, slot1, slot2,
                    new Measurement2(6f, DimensionUnit.Inch), plateCount, thickness, (Measurement2)leftCoverThickness,
                    (Measurement2)rightCoverThickness, (Measurement2)shellDiameter, isVanersborg, otherSideChannels, isRemoveable,
                    new Measurement2(8f, DimensionUnit.Millimeter), new Measurement2(5f, DimensionUnit.Millimeter));
                break;
            case 22:
                sketch = new SaddleSupportB(slot5, slot6, slot8, slot7, slot4, slot3, slot1, slot2,
                    new Measurement2(10f, DimensionUnit.Inch), plateCount, thickness, (Measurement2)leftCoverThickness,
                    isVanersborg, otherSideChannels, isRemoveable,
                    new Measurement2(0f, DimensionUnit.Millimeter), new Measurement2(7f, DimensionUnit.Millimeter));
                break;
            case 30:
                // Models 30, 40 and 55 choose between two classes by checking whether the nominal
                // model name starts with one string-table prefix. Model 30 also checks for the HPW
                // family when the prefix does not match.
                if (output.Sizer.ModelComb.nominalModel.StartsWith(StringTable.Get(48550)))
                {
                    sketch = new SaddleSupportCompact(slot5, slot6, slot8, slot7, slot4, slot3, slot1, slot2,
                        new Measurement2(6f, DimensionUnit.Inch), plateCount, thickness, (Measurement2)leftCoverThickness,
                        (Measurement2)rightCoverThickness, (Measurement2)shellDiameter, isVanersborg, otherSideChannels, isRemoveable,
                        new Measurement2(20f, DimensionUnit.Millimeter), new Measurement2(8f, DimensionUnit.Millimeter));
                }
                else if (output.Sizer.ModelComb.Model.FamilyCode.Code == FamilyCodes.HPW)
                {
                    sketch = new SaddleSupportLarge(slot5, slot6, slot8, slot7, slot4, slot3, slot1, slot2,
                        new Measurement2(6f, DimensionUnit.Inch), plateCount, thickness, (Measurement2)leftCoverThickness,
                        (Measurement2)rightCoverThickness, (Measurement2)shellDiameter, isVanersborg, otherSideChannels, isRemoveable,
                        new Measurement2(20f, DimensionUnit.Millimeter), new Measurement2(8f, DimensionUnit.Millimeter));
                }
                else
                {
                    sketch = new SaddleSupportG(slot5, slot6, slot8, slot7, slot4, slot3, slot1, slot2,
                        new Measurement2(6f, DimensionUnit.Inch), plateCount, thickness, (Measurement2)leftCoverThickness,
                        (Measurement2)rightCoverThickness, (Measurement2)shellDiameter, isVanersborg, otherSideChannels, isRemoveable,
                        new Measurement2(20f, DimensionUnit.Millimeter), new Measurement2(8f, DimensionUnit.Millimeter));
                }
                break;
            case 40:
                if (output.Sizer.ModelComb.nominalModel.StartsWith(StringTable.Get(48550)))
                {
                    sketch = new SaddleSupportSmall(slot5, slot6, slot8, slot7, slot4, slot3, slot1, slot2,
                        new Measurement2(6f, DimensionUnit.Inch), plateCount, thickness, (Measurement2)leftCoverThickness,
                        (Measurement2)rightCoverThickness, (Measurement2)shellDiameter, isVanersborg, otherSideChannels, isRemoveable,
                        new Measurement2(20f, DimensionUnit.Millimeter), new Measurement2(8f, DimensionUnit.Millimeter));
                }
                else
                {
                    sketch = new SaddleSupportDrawing(slot5, slot6, slot8, slot7, slot4, slot3, slot1, slot2,
                        new Measurement2(6f, DimensionUnit.Inch), plateCount, thickness, (Measurement2)leftCoverThickness,
                        (Measurement2)rightCoverThickness, (Measurement2)shellDiameter, isVanersborg, otherSideChannels, isRemoveable,
                        new Measurement2(20f, DimensionUnit.Millimeter), new Measurement2(8f, DimensionUnit.Millimeter));
                }
                break;
            case 42:
                sketch = new DimensionSketch2(slot5, slot6, slot8, slot7, slot4, slot3, slot1, slot2,
                    new Measurement2(6f, DimensionUnit.Inch), plateCount, thickness, (Measurement2)leftCoverThickness,
                    (Measurement2)rightCoverThickness, isVanersborg, otherSideChannels, isRemoveable,
                    new Measurement2(20f, DimensionUnit.Millimeter), new Measurement2(8f, DimensionUnit.Millimeter));
                break;
            case 54:
                // Model 54 uses a different string-table prefix from models 30, 40 and 55.
                if (output.Sizer.ModelComb.nominalModel.StartsWith(StringTable.Get(48554)))
                {
                    sketch = new SaddleSupportNarrow(slot5, slot6, slot8, slot7, slot4, slot3, slot1, slot2,
                        new Measurement2(6f, DimensionUnit.Inch), plateCount, thickness, (Measurement2)leftCoverThickness,
                        (Measurement2)rightCoverThickness, isVanersborg, otherSideChannels, isRemoveable,
                        new Measurement2(20f, DimensionUnit.Millimeter), new Measurement2(8f, DimensionUnit.Millimeter));
                }
                else
                {
                    sketch = new SaddleSupportC(slot5, slot6, slot8, slot7, slot4, slot3, slot1, slot2,
                        new Measurement2(12f, DimensionUnit.Inch), plateCount, thickness, (Measurement2)leftCoverThickness,
                        isVanersborg, otherSideChannels, isRemoveable,
                        new Measurement2(0f, DimensionUnit.Millimeter), new Measurement2(7f, DimensionUnit.Millimeter));
                }
                break;
            case 55:
                if (output.Sizer.ModelComb.nominalModel.StartsWith(StringTable.Get(48550)))
                {
                    sketch = new SaddleSupportMedium(slot5, slot6, slot8, slot7, slot4, slot3, slot1, slot2,
                        new Measurement2(10f, DimensionUnit.Inch), plateCount, thickness, (Measurement2)leftCoverThickness,
                        (Measurement2)rightCoverThickness, (Measurement2)shellDiameter, isVanersborg, otherSideChannels, isRemoveable,
                        new Measurement2(20f, DimensionUnit.Millimeter), new Measurement2(12f, DimensionUnit.Millimeter));
                }
                else
                {
                    sketch = new SaddleSupportStandard(slot5, slot6, slot8, slot7, slot4, slot3, slot1, slot2,
                        new Measurement2(10f, DimensionUnit.Inch), plateCount, thickness, (Measurement2)leftCoverThickness,
                        (Measurement2)rightCoverThickness, (Measurement2)shellDiameter, isVanersborg, otherSideChannels, isRemoveable,
                        new Measurement2(20f, DimensionUnit.Millimeter), new Measurement2(12f, DimensionUnit.Millimeter));
                }
                break;
            case 75:
                sketch = new SaddleSupportHeavy(slot5, slot6, slot8, slot7, slot4, slot3, slot1, slot2,
                    new Measurement2(12f, DimensionUnit.Inch), plateCount, thickness, (Measurement2)leftCoverThickness,
                    (Measurement2)rightCoverThickness, (Measurement2)shellDiameter, isVanersborg, otherSideChannels, isRemoveable,
                    new Measurement2(30f, DimensionUnit.Millimeter), new Measurement2(20f, DimensionUnit.Millimeter));
                break;
            case 100:
                // Model 100 splits on the DPW family; model 101 always uses one class.
                if (output.Sizer.ModelComb.Model.FamilyCode.Code == FamilyCodes.DPW)
                {
                    sketch = new SaddleSupportDpw(slot5, slot6, slot8, slot7, slot4, slot3, slot1, slot2,
                        new Measurement2(12f, DimensionUnit.Inch), plateCount, thickness, (Measurement2)leftCoverThickness,
                        (Measurement2)rightCoverThickness, (Measurement2)shellDiameter, isVanersborg, otherSideChannels, isRemoveable,
                        new Measurement2(40f, DimensionUnit.Millimeter), new Measurement2(20f, DimensionUnit.Millimeter));
                }
                else
                {
                    sketch = new SaddleSupportD(slot5, slot6, slot8, slot7, slot4, slot3, slot1, slot2,
                        new Measurement2(12f, DimensionUnit.Inch), plateCount, thickness, (Measurement2)leftCoverThickness,
                        (Measurement2)rightCoverThickness, (Measurement2)shellDiameter, isVanersborg, otherSideChannels, isRemoveable,
                        new Measurement2(40f, DimensionUnit.Millimeter), new Measurement2(20f, DimensionUnit.Millimeter));
                }
                break;
            case 101:
                sketch = new SaddleSupportE(slot5, slot6, slot8, slot7, slot4, slot3, slot1, slot2,
                    new Measurement2(12f, DimensionUnit.Inch), plateCount, thickness, (Measurement2)leftCoverThickness,
                    (Measurement2)rightCoverThickness, (Measurement2)shellDiameter, isVanersborg, otherSideChannels, isRemoveable,
                    new Measurement2(40f, DimensionUnit.Millimeter), new Measurement2(20f, DimensionUnit.Millimeter));
                break;
        }

        // Catches model numbers without a sketch class so no half-built drawing is returned.
        if (sketch == null)
        {
            return null;
        }

        // The scale is half the plate constant's width, converted from metres to inches. For
        // example, a 0.5 m plate gives 0.25 m, about 9.84. The plate constant is read with a null
        // date.
        sketch.SketchScale = Convert.ToSingle(Measurement<LengthType, Length>.Convert(LengthType.Meter, LengthType.Inch,
            output.Sizer.ModelComb.GetPlateConstant(default(DateTime?)).Width / 2d));

        // The same title suffixes as the frame drawing are used here.
        FillFlangeSpec(form, sketch.Page.FirstSlot, hotInlet, Localizer.LocalizedText121 + StringTable.Get(48502));
        FillFlangeSpec(form, sketch.Page.SecondSlot, hotOutlet, Localizer.LocalizedText122 + StringTable.Get(48508));
        FillFlangeSpec(form, sketch.Page.ThirdSlot, coldInlet, Localizer.LocalizedText048 + StringTable.Get(48514));
        FillFlangeSpec(form, sketch.Page.FourthSlot, coldOutlet, Localizer.LocalizedText049 + StringTable.Get(48520));
        return sketch;
    }

    /// <summary>
    /// Walks the form's nozzle fields once, recording each flange by flow role and by position
    /// slot. Returns false as soon as a field with a flow has a connection code whose flange type
    /// is the default value; slots filled before that point keep their values.
    /// </summary>
    private static bool TryCollectNozzles(FittingFilterForm form,
        ref NozzleFlange slot1, ref NozzleFlange slot2, ref NozzleFlange slot3, ref NozzleFlange slot4,
        ref NozzleFlange slot5, ref NozzleFlange slot6, ref NozzleFlange slot7, ref NozzleFlange slot8,
        ref FlangeDescription hotInlet, ref FlangeDescription hotOutlet,
        ref FlangeDescription coldInlet, ref FlangeDescription coldOutlet)
    {
        for (int index = 0; index < form.Fields.Count; index++)
        {
            FlangeDescription flange = form.Fields[index].Nozzle;
            // Fields whose flow is the default value are skipped entirely, so they fill neither a
            // role nor a slot.
            if (flange.Flow == default(NozzleFlow))
            {
                continue;
            }

            FlangeTypes flangeType = flange.Payload.ConnectionCode.GetFlangeType();
            // A default flange type stops the whole collection, and every builder treats that as
            // "no drawing".
            if (flangeType == default(FlangeTypes))
            {
                return false;
            }

            // If two fields share a flow, the later field in the list replaces the earlier one. A
            // role with no matching field keeps the value the caller passed in, which is null in
            // every builder here.
            switch (flange.Flow)
            {
                case NozzleFlow.HotInlet:
                    hotInlet = flange;
                    break;
                case NozzleFlow.HotOutlet:
                    hotOutlet = flange;
                    break;
                case NozzleFlow.ColdInlet:
                    coldInlet = flange;
                    break;
                case NozzleFlow.ColdOutlet:
                    coldOutlet = flange;
                    break;
            }

            // Positions 1 to 8 fill the slots; any other position is still recorded by flow but
            // gets no slot. A later field with the same position overwrites an earlier one.
            switch (form.Fields[index].Position)
            {
                case 1:
                    slot1 = CreateNozzleFlange(flange, flangeType);
                    break;
                case 2:
                    slot2 = CreateNozzleFlange(flange, flangeType);
                    break;
                case 3:
                    slot3 = CreateNozzleFlange(flange, flangeType);
                    break;
                case 4:
                    slot4 = CreateNozzleFlange(flange, flangeType);
                    break;
                case 5:
                    slot5 = CreateNozzleFlange(flange, flangeType);
                    break;
                case 6:
                    slot6 = CreateNozzleFlange(flange, flangeType);
                    break;
                case 7:
                    slot7 = CreateNozzleFlange(flange, flangeType);
                    break;
                case 8:
                    slot8 = CreateNozzleFlange(flange, flangeType);
                    break;
            }
        }

        // True means the collection finished with no rejected field. It does not mean all four
        // roles or eight slots were filled.
        return true;
    }

    /// <summary>
    /// Builds a drawing flange from the payload's nominal size, projection, elbow flag, the
    /// resolved flange type and the flow.
    /// </summary>
    private static NozzleFlange CreateNozzleFlange(FlangeDescription flange, FlangeTypes flangeType)
    {
        return new NozzleFlange((Measurement2)flange.Payload.NominalSize.Size, (Measurement2)flange.Payload.Projection,
            flange.Payload.IsElbow, flangeType, flange.Flow);
    }

    /// <summary>
    /// Formats a channel summary from the string-table format: pass totals for sides 0 and 1, each
    /// followed by the first channel name of the matching combination. For example, 6 and 5 give
    /// the two totals shown next to their names. It does not depend on any builder.
    /// </summary>
    internal static string FormatChannelLabel(FittingFilterForm form)
    {
        ModelOutput output = form.GetModelOutput();
        int firstSideChannels = output.Thermal.Sides[0].NoOfPasses.Sum();
        int secondSideChannels = output.Thermal.Sides[1].NoOfPasses.Sum();
        return string.Format(StringTable.Get(48558), firstSideChannels, output.Thermal.ChnlCombination.ChnlConstantNames[0][0],
            secondSideChannels, output.Thermal.ChnlCombination.ChnlConstantNames[1][0]);
    }

    /// <summary>
    /// Builds the whole drawing just to test for null. That also resets the shared sketch style,
    /// and for frame families the detail flag, as a side effect.
    /// </summary>
    public static bool HasExchanger(FittingFilterForm form)
    {
        return BuildExchanger(form) != null;
    }
}
