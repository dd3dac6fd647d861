/*
 * Turns the currently selected exchanger item into a drawing object for its product family, or
 * returns null when no drawing can be made. CreateSketch first sets the static SketchBase.Mode
 * from the user profile location and then hands the item to one builder chosen by family code.
 * Each builder gathers nozzles by position and flanges by flow through CollectNozzles, constructs
 * a family-specific sketch from design and performance data, and fills four connection summaries
 * through FillSummary. Any exception raised while building is caught in CreateSketch and becomes
 * null, and HasComponent uses that null as its yes-or-no test. FormatChannelLabel separately
 * formats the pass sums and channel names of the same selected item.
 */
using System;
using System.Linq;

/// <summary>
/// The class holds no fields of its own. Besides its return values, it writes only three things:
/// the static SketchBase.Mode, the static DiagramPainter.IsLocked, and, in BuildExchangerComponent,
/// ModularShell.InsideDiameter on the design object.
/// </summary>
internal static class Formatter
{
    private const int Undefined = -1;
    /// <summary>
    /// This fixed 160 mm value fills several lengths that the spiral and modular table sketches
    /// take without reading them from the design: length2, lengthPlatePacknoz, lengthMatlCover and
    /// lengthSumPlateMatl.
    /// </summary>
    private const int DefaultLengthMilliMeter = 160;

    /// <summary>
    /// This is the entry point. It reads the selected item once and passes that same entity to
    /// whichever builder the family code selects. It returns null when the builder returns null,
    /// and also when anything in this method or in a builder throws, because the try covers the
    /// whole body.
    /// </summary>
    internal static SketchBase CreateSketch(ExchangerDataForm project)
    {
        try
        {
            // The builders receive this entity and do not fetch it again. FormatChannelLabel calls
            // GetSelectedItem on its own.
            ModelOutput entity = project.GetSelectedItem();

            // Only the frame builder uses this plate length, but it is computed for every family.
            // If the lookup throws, every family therefore ends in the catch and returns null.
            Measurements.Length lengthPlate = entity.Selection.ModelComb.Model.GetModelControl(entity.Input.ProductionLocation).PlateLength;
            // PlateCount reaches the frame, supermax and maxchanger builders as numberOfPlates.
            // The spiral and modular table builders ignore it.
            int numberOfPlates = entity.Design.PlateCount;

            // The selected pressure entry is read through an as cast to PlateThickness, converted
            // to millimetres and then narrowed to float. If this expression throws, every family
            // gets null, including families that never use plateThickness.
            float plateThickness = Convert.ToSingle((project.designPressureValue.SelectedEntry as HxData.Model.PlateThickness).Thickness.Convert(Measurements.LengthType.MilliMeter));

            // SketchBase.Mode is static and is reassigned on every call, before dispatch.
            // BuildFrameSketch reads it to choose between the imperial and metric drawing class
            // and to set DiagramPainter.IsLocked, so this assignment must stay ahead of the
            // switch.
            if (AppSetting.UserProfileLocation == HxData.Model.ProductionLocations.WichitaFalls)
            {
                SketchBase.Mode = ComponentMode.Imperial;
            }
            else
            {
                SketchBase.Mode = ComponentMode.Metric;
            }

            // Five families go to the supermax or modular table builder, Maxchanger and
            // SpiralTypeA each have their own builder, and every other code, including the two box
            // codes listed, goes to the frame builder.
            switch (entity.Selection.ModelComb.Model.FamilyCode.Code)
            {
                case HxData.Model.FamilyCodes.SuperMax:
                case HxData.Model.FamilyCodes.SPW:
                case HxData.Model.FamilyCodes.DPW:
                case HxData.Model.FamilyCodes.HPW:
                case HxData.Model.FamilyCodes.CPW:
                    #region Supermax
                    // When IsModular is set, these families get the modular table sketch instead of a
                    // vessel sketch.
                    bool iswft = entity.Input.IsModular ? true : false;
                    if (iswft == false)
                    {
                        return BuildSupermaxSketch(project, entity, numberOfPlates, plateThickness);
                    }
                    else
                    {
                        return BuildExchangerComponent(project, entity);
                    }
                #endregion
                case HxData.Model.FamilyCodes.Maxchanger:
                    #region Maxchanger
                    return BuildMaxchangerSketch(project, entity, numberOfPlates, plateThickness);
                    #endregion
                case HxData.Model.FamilyCodes.SpiralTypeA:
                    #region Spiral
                    // The spiral builder takes neither plate count nor plate thickness, even
                    // though both were computed above.
                    return BuildComponent(project, entity);
                #endregion
                case HxData.Model.FamilyCodes.BoxUltraMaxSmallClass:
                case HxData.Model.FamilyCodes.BoxUltraMaxLargeClass:
                // The default branch sends every unlisted family code to BuildFrameSketch. There,
                // a code without a case in the nozzle code switch comes back as null.
                default:
                    #region Box
                    return BuildFrameSketch(project, entity, lengthPlate, numberOfPlates);
                    #endregion
            }
        }
        catch (Exception)
        {
            // Every exception is swallowed, so a caller cannot tell an unsupported model from a
            // failure during building, because both give null.
            return null;
        }
    }

    /// <summary>
    /// Returns null when Design is not a SuperchangerDesign, when CollectNozzles fails, when the
    /// family and model pair has no NozzleCode, or when the built drawing is not a DiagramPainter.
    /// </summary>
    private static SketchBase BuildFrameSketch(ExchangerDataForm data, ModelOutput entity, Measurements.Length length, int numberOfPlates)
    {
        SuperchangerDesign design = entity.Design as SuperchangerDesign;
        if (design == null)
        {
            return null;
        }
        // isStandardSupport is true when the support label equals any of three string table
        // entries. The two-string string.Equals used here compares ordinally and is
        // case-sensitive.
        string supportType = design.Frame.SupportTypeCode.label;
        bool isStandardSupport = string.Equals(supportType, StringTable.GetText2(10196))
            || string.Equals(supportType, StringTable.GetText2(3536))
            || string.Equals(supportType, StringTable.GetText2(10200));
        // The frame measurements are cast to Dimension one at a time and passed unchanged to the
        // drawing constructor. A is the fixed frame height, B the width, C the fixed frame
        // thickness and D the moving frame height.
        Dimension dimensionA = (Dimension)design.Frame.StatFrameHeight;
        Dimension dimensionB = (Dimension)design.Frame.Width;
        Dimension dimensionC = (Dimension)design.Frame.StatFrameThickness;
        Dimension dimensionD = (Dimension)design.Frame.MoveFrameHeight;
        Dimension boltDiameter = (Dimension)design.Frame.BoltDiameterCode.GetBoltDiameter();
        Dimension baseLength = (Dimension)design.CalculateBaseLength();
        Dimension aDim = (Dimension)design.ADim;
        Dimension aDimMin = (Dimension)design.ADimMin;
        Dimension aDimMax = (Dimension)design.ADimMax;
        Dimension totalLength = (Dimension)design.CalculateTotalLength();
        // All eight positions start as null. CollectNozzles fills only positions that some control
        // selects as 1 to 8, so an unselected position reaches the drawing as null.
        Nozzle nozzle1 = null, nozzle2 = null, nozzle3 = null, nozzle4 = null, nozzle5 = null, nozzle6 = null, nozzle7 = null, nozzle8 = null;
        FlangeSpec hotInlet = null, hotOutlet = null, coldInlet = null, coldOutlet = null;
        Dimension dimensionE = (Dimension)design.Frame.UpperGuideBarLength;
        Dimension dimensionF = (Dimension)design.Frame.LowerGuideBarLength;
        Dimension dimensionG = (Dimension)design.Frame.ShortBoltLength;
        Dimension dimensionH = (Dimension)design.Frame.LongBoltLength;
        // The short and long bolt lengths G and H go only into the panel, together with the bolt
        // diameter and the two bolt counts. E and F are passed to the drawing directly.
        DualPanel panel = new DualPanel(boltDiameter, dimensionG, dimensionH, design.Frame.ShortBoltQty, design.Frame.LongBoltQty);
        // The Descriptor pairs the plate count with the plate length that CreateSketch read from
        // the model control for the production location.
        Descriptor descriptor = new Descriptor(numberOfPlates, (Dimension)length);
        // A false result means an active control had a connection code that maps to the default
        // flange type. The whole frame sketch is then abandoned.
        if (CollectNozzles(data, ref nozzle1, ref nozzle2, ref nozzle3, ref nozzle4, ref nozzle5, ref nozzle6, ref nozzle7, ref nozzle8, ref hotInlet, ref hotOutlet, ref coldInlet, ref coldOutlet) == false)
        {
            return null;
        }

        NozzleCode nozzleCode = NozzleCode.None;
        // The nozzle code is chosen first by family and then by model number, and an unlisted
        // model in a listed family keeps None. For example, GX with model 37 gives GX37, while GX
        // with model 38 stays None, so the method returns null. GW ignores the model number, and
        // UX models 800, 801 and 802 all share UX800.
        switch (entity.Selection.ModelComb.Model.FamilyCode.Code)
        {
            case HxData.Model.FamilyCodes.GC:
                switch (entity.Selection.ModelComb.Model.model)
                {
                    case 8: nozzleCode = NozzleCode.GC8; break;
                    case 9: nozzleCode = NozzleCode.GC9; break;
                    case 10: nozzleCode = NozzleCode.GC10; break;
                    case 12: nozzleCode = NozzleCode.GC12; break;
                    case 16: nozzleCode = NozzleCode.GC16; break;
                    case 26: nozzleCode = NozzleCode.GC26; break;
                    case 30: nozzleCode = NozzleCode.GC30; break;
                    case 44: nozzleCode = NozzleCode.GC44; break;
                    case 51: nozzleCode = NozzleCode.GC51; break;
                    case 54: nozzleCode = NozzleCode.GC54; break;
                    case 60: nozzleCode = NozzleCode.GC60; break;
                }
                break;
            case HxData.Model.FamilyCodes.GX:
                switch (entity.Selection.ModelComb.Model.model)
                {
                    case 7: nozzleCode = NozzleCode.GX7; break;
                    case 12: nozzleCode = NozzleCode.GX12; break;
                    case 18: nozzleCode = NozzleCode.GX18; break;
                    case 26: nozzleCode = NozzleCode.GX26; break;
                    case 37: nozzleCode = NozzleCode.GX37; break;
                    case 42: nozzleCode = NozzleCode.GX42; break;
                    case 51: nozzleCode = NozzleCode.GX51; break;
                    case 60: nozzleCode = NozzleCode.GX60; break;
                    case 64: nozzleCode = NozzleCode.GX64; break;
                    case 85: nozzleCode = NozzleCode.GX85; break;
                    case 91: nozzleCode = NozzleCode.GX91; break;
                    case 100: nozzleCode = NozzleCode.GX100; break;
                    case 118: nozzleCode = NozzleCode.GX118; break;
                    case 140: nozzleCode = NozzleCode.GX140; break;
                    case 145: nozzleCode = NozzleCode.GX145; break;
                    case 180: nozzleCode = NozzleCode.GX180; break;
                    case 205: nozzleCode = NozzleCode.GX205; break;
                    case 265: nozzleCode = NozzleCode.GX265; break;
                    case 325: nozzleCode = NozzleCode.GX325; break;
                }
                break;
            case HxData.Model.FamilyCodes.GF:
                switch (entity.Selection.ModelComb.Model.model)
                {
                    case 30: nozzleCode = NozzleCode.GF30; break;
                    case 57: nozzleCode = NozzleCode.GF57; break;
                    case 80: nozzleCode = NozzleCode.GF80; break;
                    case 97: nozzleCode = NozzleCode.GF97; break;
                    case 145: nozzleCode = NozzleCode.GF145; break;
                    case 187: nozzleCode = NozzleCode.GF187; break;
                    case 205: nozzleCode = NozzleCode.GF205; break;
                }
                break;
            case HxData.Model.FamilyCodes.GD:
                switch (entity.Selection.ModelComb.Model.model)
                {
                    case 7: nozzleCode = NozzleCode.GD7; break;
                    case 9: nozzleCode = NozzleCode.GD9; break;
                    case 13: nozzleCode = NozzleCode.GD13; break;
                    case 16: nozzleCode = NozzleCode.GD16; break;
                    case 26: nozzleCode = NozzleCode.GD26; break;
                    case 42: nozzleCode = NozzleCode.GD42; break;
                }
                break;
            case HxData.Model.FamilyCodes.GL:
                switch (entity.Selection.ModelComb.Model.model)
                {
                    case 8: nozzleCode = NozzleCode.GL8; break;
                    case 9: nozzleCode = NozzleCode.GL9; break;
                    case 13: nozzleCode = NozzleCode.GL13; break;
                    case 85: nozzleCode = NozzleCode.GL85; break;
                    case 145: nozzleCode = NozzleCode.GL145; break;
                    case 152: nozzleCode = NozzleCode.GL152; break;
                    case 205: nozzleCode = NozzleCode.GL205; break;
                    case 218: nozzleCode = NozzleCode.GL218; break;
                    case 230: nozzleCode = NozzleCode.GL230; break;
                    case 240: nozzleCode = NozzleCode.GL240; break;
                    case 265: nozzleCode = NozzleCode.GL265; break;
                    case 284: nozzleCode = NozzleCode.GL284; break;
                    case 325: nozzleCode = NozzleCode.GL325; break;
                    case 330: nozzleCode = NozzleCode.GL330; break;
                    case 340: nozzleCode = NozzleCode.GL340; break;
                    case 430: nozzleCode = NozzleCode.GL430; break;
                    case 440: nozzleCode = NozzleCode.GL440; break;
                }
                break;
            case HxData.Model.FamilyCodes.GW:
                nozzleCode = NozzleCode.GW;
                break;
            case HxData.Model.FamilyCodes.UM:
                switch (entity.Selection.ModelComb.Model.model)
                {
                    case 5: nozzleCode = NozzleCode.UM5; break;
                    case 10: nozzleCode = NozzleCode.UM10; break;
                    case 60: nozzleCode = NozzleCode.UM60; break;
                    case 200: nozzleCode = NozzleCode.UM200; break;
                    case 400: nozzleCode = NozzleCode.UM400; break;
                }
                break;
            case HxData.Model.FamilyCodes.UX:
                switch (entity.Selection.ModelComb.Model.model)
                {
                    case 5: nozzleCode = NozzleCode.UX5; break;
                    case 10: nozzleCode = NozzleCode.UX10; break;
                    case 60: nozzleCode = NozzleCode.UX60; break;
                    case 100: nozzleCode = NozzleCode.UX100; break;
                    case 110: nozzleCode = NozzleCode.UX110; break;
                    case 130: nozzleCode = NozzleCode.UX130; break;
                    case 200: nozzleCode = NozzleCode.UX200; break;
                    case 400: nozzleCode = NozzleCode.UX400; break;
                    case 800:
                    case 801:
                    case 802: nozzleCode = NozzleCode.UX800; break;
                    case 960: nozzleCode = NozzleCode.UX960; break;
                }
                break;
            case HxData.Model.FamilyCodes.UD:
                // UD has a single mapped model, 200. Any other UD model stays None.
                if (entity.Selection.ModelComb.Model.model == 200)
                {
                    nozzleCode = NozzleCode.UD200;
                }
                break;
            case HxData.Model.FamilyCodes.TL:
                switch (entity.Selection.ModelComb.Model.model)
                {
                    case 4: nozzleCode = NozzleCode.TL4; break;
                    case 8: nozzleCode = NozzleCode.TL8; break;
                    case 14: nozzleCode = NozzleCode.TL14; break;
                    case 21: nozzleCode = NozzleCode.TL21; break;
                }
                break;
        }
        // None also covers every family missing from the switch above. Those families return here
        // before any drawing is made and before IsLocked is written.
        if (nozzleCode == NozzleCode.None)
        {
            return null;
        }

        // IsLocked is written on every frame sketch that gets this far. It is true only in metric
        // mode when the frame material is P355GH or S355J2, and false otherwise. It is set before
        // either drawing class is constructed.
        DiagramPainter.IsLocked = SketchBase.Mode == ComponentMode.Metric
            && new HxData.Model.MetalMatlCodes[] { HxData.Model.MetalMatlCodes.P355GH, HxData.Model.MetalMatlCodes.S355J2 }.Contains(design.Frame.MetalMatlCode.Code);
        SketchBase sketch;
        // Both classes receive the same arguments in the same order, so Mode alone decides which
        // one is built.
        if (SketchBase.Mode == ComponentMode.Imperial)
        {
            sketch = new SuperChangerFrameDrawing(dimensionA, dimensionB, dimensionC, dimensionD, isStandardSupport, panel, descriptor, dimensionE, dimensionF, aDim, baseLength, totalLength, design.Frame.PressureClassCode.Code, nozzle1, nozzle2, nozzle3, nozzle4, nozzle5, nozzle6, nozzle7, nozzle8, nozzleCode);
        }
        else
        {
            sketch = new SuperChangerFrameDrawer(dimensionA, dimensionB, dimensionC, dimensionD, isStandardSupport, panel, descriptor, dimensionE, dimensionF, aDim, baseLength, totalLength, design.Frame.PressureClassCode.Code, nozzle1, nozzle2, nozzle3, nozzle4, nozzle5, nozzle6, nozzle7, nozzle8, nozzleCode);
        }
        DiagramPainter painter = sketch as DiagramPainter;
        if (painter != null)
        {
            SettingsDefaults settings = painter.Settings;
            settings.PageTitle = Labels.PageTitle;
            settings.PageSubtitle = Labels.PageSubtitle;
            settings.PageFooter = Labels.PageFooter;
            // ADim, ADimMin and ADimMax are copied as they are into BoltSpacing, PlateWidth and
            // PlateHeight. aDim has also gone into the drawing constructor above.
            settings.BoltSpacing = aDim;
            settings.PlateWidth = aDimMin;
            settings.PlateHeight = aDimMax;
            // In every builder the four summary slots take the same flows in the same order: hot
            // inlet, hot outlet, cold inlet, cold outlet.
            FillSummary(data, settings.HotInlet, hotInlet, Labels.HotInletHeading + StringTable.GetText2(48057));
            FillSummary(data, settings.HotOutlet, hotOutlet, Labels.HotOutletHeading + StringTable.GetText2(48063));
            FillSummary(data, settings.ColdInlet, coldInlet, Labels.ColdInletHeading + StringTable.GetText2(48069));
            FillSummary(data, settings.ColdOutlet, coldOutlet, Labels.ColdOutletHeading + StringTable.GetText2(48075));
            return painter;
        }
        return null;
    }

    /// <summary>
    /// Builds the spiral sketch. Design is cast to ExchangerOptions without a check, so another type
    /// throws here and CreateSketch returns null. Summary headings depend on IsVertical and on which of
    /// the first two Streams entries is hotter.
    /// </summary>
    public static SketchBase BuildComponent(ExchangerDataForm data, ModelOutput entity)
    {
        // Nozzles are collected here only for their flanges. None of the eight Nozzle values is
        // passed to the spiral sketch, so positions do not affect this drawing.
        Nozzle nozzle1 = null, nozzle2 = null, nozzle3 = null, nozzle4 = null, nozzle5 = null, nozzle6 = null, nozzle7 = null, nozzle8 = null;
        FlangeSpec hotInlet = null, hotOutlet = null, coldInlet = null, coldOutlet = null;
        if (CollectNozzles(data, ref nozzle1, ref nozzle2, ref nozzle3, ref nozzle4, ref nozzle5, ref nozzle6, ref nozzle7, ref nozzle8, ref hotInlet, ref hotOutlet, ref coldInlet, ref coldOutlet) == false)
        {
            return null;
        }
        ExchangerOptions options = entity.Design as ExchangerOptions;
        // length2 and lengthPlatePacknoz are both the fixed 160 mm value and are not taken from
        // options.
        Measurements.Length length2 = new Measurements.Length(Measurements.LengthType.MilliMeter, DefaultLengthMilliMeter);
        string empty = string.Empty;
        // digitalTwin is read from SpiralDoubleShellNozzle. It is passed to the sketch as its last
        // argument and also chooses which heading layout is used below.
        bool digitalTwin = entity.Input.SpiralDoubleShellNozzle;
        // The variable names do not describe their sources. In order, they receive shell outside
        // diameter, body flange thickness, body flange width, end cover thickness and spiral plate
        // width, and the constructor takes them by position.
        Measurements.Length lengthPlate = options.ShellOutsideDiameter;
        Measurements.Length lengthPlateMax = options.BodyFlangeThickness;
        Measurements.Length thicknessSideBars = options.BodyFlangeWidth;
        Measurements.Length numberOfPlates2 = options.EndCoverThickness;
        Measurements.Length lengthPlate2 = options.SpiralPlateWidth;
        Measurements.Length lengthPlatePacknoz = new Measurements.Length(Measurements.LengthType.MilliMeter, DefaultLengthMilliMeter);
        // Lengths are combined in metres so inputs in different units add correctly. With an outside diameter =
        // 1.2 m and a body flange 0.05 m thick, this gives 1.2 + 2 × 0.05 = 1.3 m.
        Measurements.Length lengthPlatePacknozMax = new Measurements.Length(Measurements.LengthType.Meter, options.ShellOutsideDiameter.Convert(Measurements.LengthType.Meter) + 2.0 * options.BodyFlangeThickness.Convert(Measurements.LengthType.Meter));
        // With an outside diameter of 1.2 m and a 0.1 m shell, this gives 1.2 − 2 × 0.1 = 1.0 m. A shell thicker than half
        // the diameter makes the length negative.
        Measurements.Length lengthPlateCleaningInTheGrooveMax = new Measurements.Length(Measurements.LengthType.Meter, options.ShellOutsideDiameter.Convert(Measurements.LengthType.Meter) - 2.0 * options.ShellThickness.Convert(Measurements.LengthType.Meter));
        // The argument order is: empty text, inner length, outside diameter, flange thickness,
        // flange width, end cover thickness, outer length, plate width, the two fixed 160 mm
        // lengths, and the digitalTwin flag. Reordering the variables above changes what the
        // drawing shows.
        ExampleDimensionSketch sketch = new ExampleDimensionSketch(empty, lengthPlateCleaningInTheGrooveMax, lengthPlate, lengthPlateMax, thicknessSideBars, numberOfPlates2, lengthPlatePacknozMax, lengthPlate2, length2, lengthPlatePacknoz, digitalTwin);
        if (sketch != null)
        {
            // The six suffixes are fetched once. The layout used when digitalTwin is false uses
            // only A to D, and the digitalTwin layout uses all six.
            string suffixA = StringTable.GetText2(48081);
            string suffixB = StringTable.GetText2(24233);
            string suffixC = StringTable.GetText2(39065);
            string suffixD = StringTable.GetText2(45752);
            string suffixE = StringTable.GetText2(48084);
            string suffixF = StringTable.GetText2(38427);
            // Compares the first two Streams entries in Celsius. Equal temperatures count as not
            // hotter. Fewer than two entries throws, and the sketch becomes null.
            bool hotterFirst = entity.Input.Streams[0].InletTemperature.Convert(Measurements.TemperatureType.Celsius) > entity.Input.Streams[1].InletTemperature.Convert(Measurements.TemperatureType.Celsius);
            // Without IsVertical, the hot and cold suffix pairs swap with temperature order. Hotter first
            // gives hot C/B and cold A/D. Otherwise hot gets A/D and cold gets C/B.
            if (digitalTwin == false)
            {
                // For example, with both streams at 60 °C, hotterFirst is false, so hot inlet gets
                // A, hot outlet D, cold inlet C and cold outlet B.
                if (hotterFirst)
                {
                    // Every spiral heading is the flow label, then string 2555, then one or two
                    // suffixes. The modular table builder uses the same 2555 separator.
                    FillSummary(data, sketch.Settings.HotInlet, hotInlet, Labels.HotInletHeading + StringTable.GetText2(2555) + suffixC);
                    FillSummary(data, sketch.Settings.HotOutlet, hotOutlet, Labels.HotOutletHeading + StringTable.GetText2(2555) + suffixB);
                    FillSummary(data, sketch.Settings.ColdInlet, coldInlet, Labels.ColdInletHeading + StringTable.GetText2(2555) + suffixA);
                    FillSummary(data, sketch.Settings.ColdOutlet, coldOutlet, Labels.ColdOutletHeading + StringTable.GetText2(2555) + suffixD);
                    return sketch;
                }
                FillSummary(data, sketch.Settings.HotInlet, hotInlet, Labels.HotInletHeading + StringTable.GetText2(2555) + suffixA);
                FillSummary(data, sketch.Settings.HotOutlet, hotOutlet, Labels.HotOutletHeading + StringTable.GetText2(2555) + suffixD);
                FillSummary(data, sketch.Settings.ColdInlet, coldInlet, Labels.ColdInletHeading + StringTable.GetText2(2555) + suffixC);
                FillSummary(data, sketch.Settings.ColdOutlet, coldOutlet, Labels.ColdOutletHeading + StringTable.GetText2(2555) + suffixB);
                return sketch;
            }
            // With IsVertical, one side gets two suffixes joined by string 9647 and the other side gets
            // A/F. Which side gets the doubled pair follows the temperature order.
            if (hotterFirst)
            {
                FillSummary(data, sketch.Settings.HotInlet, hotInlet, Labels.HotInletHeading + StringTable.GetText2(2555) + suffixD + StringTable.GetText2(9647) + suffixE);
                FillSummary(data, sketch.Settings.HotOutlet, hotOutlet, Labels.HotOutletHeading + StringTable.GetText2(2555) + suffixB + StringTable.GetText2(9647) + suffixC);
                FillSummary(data, sketch.Settings.ColdInlet, coldInlet, Labels.ColdInletHeading + StringTable.GetText2(2555) + suffixA);
                FillSummary(data, sketch.Settings.ColdOutlet, coldOutlet, Labels.ColdOutletHeading + StringTable.GetText2(2555) + suffixF);
                return sketch;
            }
            FillSummary(data, sketch.Settings.HotInlet, hotInlet, Labels.HotInletHeading + StringTable.GetText2(2555) + suffixA);
            FillSummary(data, sketch.Settings.HotOutlet, hotOutlet, Labels.HotOutletHeading + StringTable.GetText2(2555) + suffixF);
            FillSummary(data, sketch.Settings.ColdInlet, coldInlet, Labels.ColdInletHeading + StringTable.GetText2(2555) + suffixD + StringTable.GetText2(9647) + suffixE);
            FillSummary(data, sketch.Settings.ColdOutlet, coldOutlet, Labels.ColdOutletHeading + StringTable.GetText2(2555) + suffixB + StringTable.GetText2(9647) + suffixC);
            return sketch;
        }
        return null;
    }

    /// <summary>
    /// Copies one flange's type, nominal size, rating and material into a summary slot, together
    /// with their labels. Only the first, second, fourth and fifth label and value pairs are
    /// written, so the third pair keeps whatever the sketch already holds.
    /// </summary>
    private static void FillSummary(ExchangerDataForm data, SummaryFields refNo, FlangeSpec flange, string entityName)
    {
        refNo.Heading = entityName;
        // FlangeSpec reaches FlowNozzle2<Nozzle2> through the same conversion that CollectNozzles
        // uses, and every value below is read from its Payload.
        FlowNozzle2<Nozzle2> holder = flange;
        refNo.FirstLabel = Labels.FlangeTypeLabel;
        refNo.FirstValue = holder.Payload.ConnectionCode.GetFlangeType().ToString();
        refNo.SecondLabel = Labels.vkb;
        refNo.SecondValue = holder.Payload.NominalSize.nominalSize;
        refNo.FourthLabel = Labels.RatingLabel;
        refNo.FifthLabel = Labels.MaterialLabel;
        // The material text depends on the engineering standard of the primary layout, so the same
        // code can print differently under another standard.
        refNo.FifthValue = holder.Payload.MatlCode.GetLabel(data.PrimaryLayout.EngineeringStandard);
        // A tube connection keeps the rating label but shows an empty rating value. Every other
        // rating code shows its own label text.
        if (holder.Payload.RatingCode.Code == HxData.Model.RatingCodes.Tube_Connection)
        {
            refNo.FourthValue = string.Empty;
        }
        else
        {
            refNo.FourthValue = holder.Payload.RatingCode.label;
        }
    }

    /// <summary>
    /// Builds the maxchanger panel sketch. Unlike the vessel and table builders, it takes the sides
    /// straight from the input indices, and its headings are the plain flow labels with no suffix.
    /// </summary>
    private static SketchBase BuildMaxchangerSketch(ExchangerDataForm data, ModelOutput entity, int numberOfPlates, float plateThickness)
    {
        Nozzle nozzle1 = null, nozzle2 = null, nozzle3 = null, nozzle4 = null, nozzle5 = null, nozzle6 = null, nozzle7 = null, nozzle8 = null;
        FlangeSpec hotInlet = null, hotOutlet = null, coldInlet = null, coldOutlet = null;
        if (CollectNozzles(data, ref nozzle1, ref nozzle2, ref nozzle3, ref nozzle4, ref nozzle5, ref nozzle6, ref nozzle7, ref nozzle8, ref hotInlet, ref hotOutlet, ref coldInlet, ref coldOutlet))
        {
            // answer supplies the cover plate description and, once cast to CalcState, the dry
            // weight.
            ExtendedConstructionAnswer answer = entity.Design as ExtendedConstructionAnswer;
            // HotSideIndex and ComplementSideIndex index Sides directly. Each side's plate count is the sum of its NoOfPasses
            // entries.
            int firstSide = entity.Input.HotSideIndex;
            int secondSide = entity.Input.ComplementSideIndex;
            // Each side's figure is the sum of its NoOfPasses entries. For example, entries 5 and
            // 6 give 11.
            int sideA = entity.Performance.Sides[firstSide].NoOfPasses.Sum();
            int sideB = entity.Performance.Sides[secondSide].NoOfPasses.Sum();
            // Only the first name of the first channel combination entry is used.
            string channelName = entity.Performance.ChnlCombination.ChnlConstantNames[0][0];
            // The area is always converted to square feet and rounded to a whole number before the
            // float cast, whatever the active unit system. For example, 123.6 ft² becomes 124.
            // Mass, by contrast, follows ReportWriter2.ActiveUnitSystem.DefaultMass.
            float area = (float)Math.Round(entity.Performance.HeatTransferArea.Convert(Measurements.AreaType.FootSqrd), 0);
            Measurements.Length lengthMatlCover = HxData.Model.MxCoverPlate.GetThickness(answer.CoverPlateDescription);
            // The nominal model goes in as text, and plateThickness is the millimetre float
            // computed in CreateSketch.
            PanelSketch panelSketch = new PanelSketch(entity.Selection.ModelComb.nominalModel.ToString(), lengthMatlCover, plateThickness, channelName, sideA, sideB, numberOfPlates, area, ((CalcState)answer).DryWeight, ReportWriter2.ActiveUnitSystem.DefaultMass);
            FillSummary(data, panelSketch.Settings.HotInlet, hotInlet, Labels.HotInletHeading);
            FillSummary(data, panelSketch.Settings.HotOutlet, hotOutlet, Labels.HotOutletHeading);
            FillSummary(data, panelSketch.Settings.ColdInlet, coldInlet, Labels.ColdInletHeading);
            FillSummary(data, panelSketch.Settings.ColdOutlet, coldOutlet, Labels.ColdOutletHeading);
            return panelSketch;
        }
        return null;
    }

    /// <summary>
    /// Builds the modular table sketch. The side whose channel name equals string 10196 becomes
    /// side, and side2 decides which suffix pair the hot flow receives. Design is cast to
    /// ModularConstruction without a check.
    /// </summary>
    public static SketchBase BuildExchangerComponent(ExchangerDataForm data, ModelOutput entity)
    {
        Common.HeatExchangerSide side;
        Common.HeatExchangerSide side2;
        // The comparison is ordinal against string entry 10196. Any other first channel name makes
        // Side2 the primary side and Side1 side2.
        if (entity.Performance.ChnlCombination.ChnlConstantNames[0][0].Equals(StringTable.GetText2(10196)))
        {
            side = Common.HeatExchangerSide.Side1;
            side2 = Common.HeatExchangerSide.Side2;
        }
        else
        {
            side = Common.HeatExchangerSide.Side2;
            side2 = Common.HeatExchangerSide.Side1;
        }
        entity.Performance.Sides[(int)side].NoOfPasses.Sum();
        entity.Performance.Sides[(int)side2].NoOfPasses.Sum();
        // Positions 1 to 4 start as empty Nozzle objects rather than null, so the Flow tests below
        // can read them even when no control fills them. Positions 5 to 8 stay null unless filled,
        // which is why they are null-checked.
        Nozzle nozzle1 = new Nozzle();
        Nozzle nozzle2 = new Nozzle();
        Nozzle nozzle3 = new Nozzle();
        Nozzle nozzle4 = new Nozzle();
        Nozzle nozzle5 = null, nozzle6 = null, nozzle7 = null, nozzle8 = null;
        FlangeSpec hotInlet = null, hotOutlet = null, coldInlet = null, coldOutlet = null;
        if (!CollectNozzles(data, ref nozzle1, ref nozzle2, ref nozzle3, ref nozzle4, ref nozzle5, ref nozzle6, ref nozzle7, ref nozzle8, ref hotInlet, ref hotOutlet, ref coldInlet, ref coldOutlet))
        {
            return null;
        }
        ModularConstruction construction = entity.Design as ModularConstruction;
        // Both lengths are the fixed 160 mm value, not design data.
        Measurements.Length lengthMatlCover = new Measurements.Length(Measurements.LengthType.MilliMeter, DefaultLengthMilliMeter);
        Measurements.Length lengthSumPlateMatl = new Measurements.Length(Measurements.LengthType.MilliMeter, DefaultLengthMilliMeter);
        HxData.Model.ModularShell modularShell = construction.ModularShell;
        HxData.Model.ModularEndCover modularEndCover = construction.ModularEndCoverOne;
        HxData.Model.ModularEndCover modularEndCover2 = construction.ModularEndCoverTwo;
        HxData.Model.ModularUnitSupport modularUnitSupport = construction.ModularUnitSupport;
        bool flag = false;
        // flag2 is a copy of IsUnitSupportAdded.
        bool flag2 = construction.IsUnitSupportAdded ? true : false;
        // flag becomes true as soon as any NozzleList entry has a non-null FlangePartNo. A later null does not
        // reset it.
        foreach (Nozzle2 nozzle in ((CalcState)construction).NozzleList)
        {
            if (nozzle.FlangePartNo != null)
            {
                flag = true;
            }
        }
        // This line writes InsideDiameter back onto the design's shell, so drawing changes the
        // design. The value is the plate diameter in millimetres plus twice annularSpacing, which
        // is added as a millimetre number. For example, a 500 mm plate with spacing 10 gives 520
        // mm.
        construction.ModularShell.InsideDiameter = new Measurements.Length(Measurements.LengthType.MilliMeter, modularShell.PlateDiameter.diameter.Convert(Measurements.LengthType.MilliMeter) + 2.0 * modularShell.annularSpacing);
        Measurements.Length insideDiameter = construction.ModularShell.InsideDiameter;
        // insideDiameter.Value is in millimetres because the length was just built in millimetres.
        // With 520 mm and a thicknessMM of 8, ofs_shell_dz becomes 536 mm.
        Measurements.Length ofs_shell_dz = new Measurements.Length(Measurements.LengthType.MilliMeter, insideDiameter.Value + 2.0 * modularShell.ShellThickness.thicknessMM);
        Measurements.Length lengthShell = modularShell.ShellLength.length;
        // The leg length is taken as a millimetre number.
        Measurements.Length lengthOfUnitSupport = new Measurements.Length(Measurements.LengthType.MilliMeter, modularUnitSupport.ModularUnitSupportLeg.Length);
        Measurements.Length ofs_e1_pl_dz = modularEndCover.ShellCoverThickness.thickness;
        Measurements.Length ofs_e2_pl_dz = modularEndCover2.ShellCoverThickness.thickness;
        // The last two arguments are flag2 and then flag, in that order.
        DimensionTableSketch tableSketch = new DimensionTableSketch(lengthSumPlateMatl, lengthMatlCover, ofs_shell_dz, insideDiameter, lengthShell, lengthOfUnitSupport, ofs_e1_pl_dz, ofs_e2_pl_dz, flag2, flag);
        if (tableSketch != null)
        {
            // The defaults are A1 = 48087, A2 = 48090, B1 = 48093 and B2 = 48096. The checks below
            // can only keep or swap each pair, never introduce other entries.
            string suffixA1 = StringTable.GetText2(48087);
            string suffixA2 = StringTable.GetText2(48090);
            string suffixB1 = StringTable.GetText2(48093);
            string suffixB2 = StringTable.GetText2(48096);
            // Positions 1 to 4 decide the B pair, and positions 5 to 8 decide the A pair. The hot
            // inlet checks run after the cold inlet checks, so a hot inlet match overrides the
            // cold result. For example, a cold inlet at position 2 swaps B, but a hot inlet at
            // position 1 then restores the default order.
            if (nozzle4.Flow == Common.NozzleFlow.ColdInlet || nozzle1.Flow == Common.NozzleFlow.ColdInlet)
            {
                suffixB1 = StringTable.GetText2(48093);
                suffixB2 = StringTable.GetText2(48096);
            }
            else if (nozzle3.Flow == Common.NozzleFlow.ColdInlet || nozzle2.Flow == Common.NozzleFlow.ColdInlet)
            {
                suffixB1 = StringTable.GetText2(48096);
                suffixB2 = StringTable.GetText2(48093);
            }
            if (nozzle4.Flow == Common.NozzleFlow.HotInlet || nozzle1.Flow == Common.NozzleFlow.HotInlet)
            {
                suffixB1 = StringTable.GetText2(48093);
                suffixB2 = StringTable.GetText2(48096);
            }
            else if (nozzle3.Flow == Common.NozzleFlow.HotInlet || nozzle2.Flow == Common.NozzleFlow.HotInlet)
            {
                suffixB1 = StringTable.GetText2(48096);
                suffixB2 = StringTable.GetText2(48093);
            }
            // A cold inlet at position 5 or 8 keeps the default A order, and one at position 6 or
            // 7 swaps it. The hot inlet test that follows can override either result.
            if ((nozzle5 != null && nozzle5.Flow == Common.NozzleFlow.ColdInlet) || (nozzle8 != null && nozzle8.Flow == Common.NozzleFlow.ColdInlet))
            {
                suffixA1 = StringTable.GetText2(48087);
                suffixA2 = StringTable.GetText2(48090);
            }
            else if ((nozzle6 != null && nozzle6.Flow == Common.NozzleFlow.ColdInlet) || (nozzle7 != null && nozzle7.Flow == Common.NozzleFlow.ColdInlet))
            {
                suffixA1 = StringTable.GetText2(48090);
                suffixA2 = StringTable.GetText2(48087);
            }
            if ((nozzle5 != null && nozzle5.Flow == Common.NozzleFlow.HotInlet) || (nozzle8 != null && nozzle8.Flow == Common.NozzleFlow.HotInlet))
            {
                suffixA1 = StringTable.GetText2(48087);
                suffixA2 = StringTable.GetText2(48090);
            }
            else if ((nozzle6 != null && nozzle6.Flow == Common.NozzleFlow.HotInlet) || (nozzle7 != null && nozzle7.Flow == Common.NozzleFlow.HotInlet))
            {
                suffixA1 = StringTable.GetText2(48090);
                suffixA2 = StringTable.GetText2(48087);
            }
            // The A pair goes to the hot flow when the first Streams entry is hotter and side2 is
            // Side1, or when it is not hotter and side2 is Side2. Otherwise the B pair goes to the
            // hot flow.
            if (entity.Input.Streams[0].InletTemperature.Convert(Measurements.TemperatureType.Celsius) > entity.Input.Streams[1].InletTemperature.Convert(Measurements.TemperatureType.Celsius))
            {
                if (side2 == Common.HeatExchangerSide.Side1)
                {
                    FillSummary(data, tableSketch.Settings.HotInlet, hotInlet, Labels.HotInletHeading + StringTable.GetText2(2555) + suffixA1);
                    FillSummary(data, tableSketch.Settings.HotOutlet, hotOutlet, Labels.HotOutletHeading + StringTable.GetText2(2555) + suffixA2);
                    FillSummary(data, tableSketch.Settings.ColdInlet, coldInlet, Labels.ColdInletHeading + StringTable.GetText2(2555) + suffixB1);
                    FillSummary(data, tableSketch.Settings.ColdOutlet, coldOutlet, Labels.ColdOutletHeading + StringTable.GetText2(2555) + suffixB2);
                    return tableSketch;
                }
                FillSummary(data, tableSketch.Settings.HotInlet, hotInlet, Labels.HotInletHeading + StringTable.GetText2(2555) + suffixB1);
                FillSummary(data, tableSketch.Settings.HotOutlet, hotOutlet, Labels.HotOutletHeading + StringTable.GetText2(2555) + suffixB2);
                FillSummary(data, tableSketch.Settings.ColdInlet, coldInlet, Labels.ColdInletHeading + StringTable.GetText2(2555) + suffixA1);
                FillSummary(data, tableSketch.Settings.ColdOutlet, coldOutlet, Labels.ColdOutletHeading + StringTable.GetText2(2555) + suffixA2);
                return tableSketch;
            }
            if (side2 == Common.HeatExchangerSide.Side1)
            {
                FillSummary(data, tableSketch.Settings.HotInlet, hotInlet, Labels.HotInletHeading + StringTable.GetText2(2555) + suffixB1);
                FillSummary(data, tableSketch.Settings.HotOutlet, hotOutlet, Labels.HotOutletHeading + StringTable.GetText2(2555) + suffixB2);
                FillSummary(data, tableSketch.Settings.ColdInlet, coldInlet, Labels.ColdInletHeading + StringTable.GetText2(2555) + suffixA1);
                FillSummary(data, tableSketch.Settings.ColdOutlet, coldOutlet, Labels.ColdOutletHeading + StringTable.GetText2(2555) + suffixA2);
                return tableSketch;
            }
            FillSummary(data, tableSketch.Settings.HotInlet, hotInlet, Labels.HotInletHeading + StringTable.GetText2(2555) + suffixA1);
            FillSummary(data, tableSketch.Settings.HotOutlet, hotOutlet, Labels.HotOutletHeading + StringTable.GetText2(2555) + suffixA2);
            FillSummary(data, tableSketch.Settings.ColdInlet, coldInlet, Labels.ColdInletHeading + StringTable.GetText2(2555) + suffixB1);
            FillSummary(data, tableSketch.Settings.ColdOutlet, coldOutlet, Labels.ColdOutletHeading + StringTable.GetText2(2555) + suffixB2);
            return tableSketch;
        }
        return null;
    }

    /// <summary>
    /// The model number selects the drawing class, and an unlisted model returns null.
    /// numberOfPlates2 is the plate sum on side2. Design is used through unchecked "as" casts, so a
    /// mismatched design throws.
    /// </summary>
    private static SketchBase BuildSupermaxSketch(ExchangerDataForm data, ModelOutput entity, int numberOfPlates, float plateThickness)
    {
        Common.HeatExchangerSide side;
        Common.HeatExchangerSide side2;
        // The side selection is the same one BuildExchangerComponent uses.
        if (entity.Performance.ChnlCombination.ChnlConstantNames[0][0].Equals(StringTable.GetText2(10196)))
        {
            side = Common.HeatExchangerSide.Side1;
            side2 = Common.HeatExchangerSide.Side2;
        }
        else
        {
            side = Common.HeatExchangerSide.Side2;
            side2 = Common.HeatExchangerSide.Side1;
        }
        entity.Performance.Sides[(int)side].NoOfPasses.Sum();
        // numberOfPlates2 is the sum of NoOfPasses on side2. For example, entries 3 and 4 give 7.
        int numberOfPlates2 = entity.Performance.Sides[(int)side2].NoOfPasses.Sum();
        // Positions 1 to 4 start as empty Nozzle objects, and positions 5 to 8 stay null unless a
        // control fills them.
        Nozzle nozzle4 = new Nozzle();
        Nozzle nozzle3 = new Nozzle();
        Nozzle nozzle1 = new Nozzle();
        Nozzle nozzle2 = new Nozzle();
        Nozzle nozzle5 = null, nozzle8 = null, nozzle6 = null, nozzle7 = null;
        FlangeSpec hotInlet = null, hotOutlet = null, coldInlet = null, coldOutlet = null;
        if (!CollectNozzles(data, ref nozzle1, ref nozzle2, ref nozzle3, ref nozzle4, ref nozzle5, ref nozzle6, ref nozzle7, ref nozzle8, ref hotInlet, ref hotOutlet, ref coldInlet, ref coldOutlet))
        {
            return null;
        }
        // Both casts always run, but only the result that matches IsModular is read below.
        ShellConfiguration shellConfig = entity.Design as ShellConfiguration;
        ModularConstruction construction = entity.Design as ModularConstruction;
        Measurements.Length ofs_e1_pl_dz = entity.Input.IsModular ? construction.ModularEndCoverOne.ShellCoverThickness.thickness : shellConfig.LeftCoverPlate.Thickness;
        Measurements.Length ofs_e2_pl_dz = entity.Input.IsModular ? construction.ModularEndCoverTwo.ShellCoverThickness.thickness : shellConfig.RightCoverPlate.Thickness;
        Measurements.Length outsideDiameter = entity.Input.IsModular ? construction.ModularShell.OutsideDiameter : shellConfig.Shell.OutsideDiameter;
        // For a modular design isRemoveable is false without shellConfig being read.
        bool isRemoveable = !entity.Input.IsModular && shellConfig.IsRemoveable;
        VesselNozzleSketch sketch = null;
        // d_pl_no_cutout is true only when the profile location is Vanersborg.
        bool d_pl_no_cutout = AppSetting.UserProfileLocation == HxData.Model.ProductionLocations.Vanersborg;
        // plateThickness arrives from CreateSketch already in millimetres.
        Dimension thickness = new Dimension(plateThickness, DimensionUnit.Millimeter);
        Dimension coverOne = (Dimension)ofs_e1_pl_dz;
        Dimension coverTwo = (Dimension)ofs_e2_pl_dz;
        Dimension diameter = (Dimension)outsideDiameter;
        // Every constructor receives the nozzles in the order 5, 6, 8, 7, 4, 3, 1, 2, not in
        // numeric order, so changing a position mapping means editing every case. Models 6, 7 and
        // 22 and the second model 54 branch pass only coverOne. Model 42 and the first 54 branch
        // add coverTwo. All other cases add both coverTwo and diameter.
        switch (entity.Selection.ModelComb.Model.model)
        {
            case 6:
            case 7:
                // The inch dimension and the two trailing millimetre dimensions are constants
                // fixed for each model case. The plate count and thickness always come from the
                // arguments.
                sketch = new SaddleSupportBase(nozzle5, nozzle6, nozzle8, nozzle7, nozzle4, nozzle3, nozzle1, nozzle2, new Dimension(6f, DimensionUnit.Inch), numberOfPlates, thickness, coverOne, d_pl_no_cutout, numberOfPlates2, isRemoveable, new Dimension(0f, DimensionUnit.Millimeter), new Dimension(7f, DimensionUnit.Millimeter));
                break;
            case 17:
                sketch = new SaddleSupportFlange(nozzle5, nozzle6, nozzle8, nozzle7, nozzle4, nozzle3, nozzle1, nozzle2, new Dimension(6f, DimensionUnit.Inch), numberOfPlates, thickness, coverOne, coverTwo, diameter, d_pl_no_cutout, numberOfPlates2, isRemoveable, new Dimension(8f, DimensionUnit.Millimeter), new Dimension(5f, DimensionUnit.Millimeter));
                break;
            case 22:
                sketch = new SaddleSupportSmall2(nozzle5, nozzle6, nozzle8, nozzle7, nozzle4, nozzle3, nozzle1, nozzle2, new Dimension(10f, DimensionUnit.Inch), numberOfPlates, thickness, coverOne, d_pl_no_cutout, numberOfPlates2, isRemoveable, new Dimension(0f, DimensionUnit.Millimeter), new Dimension(7f, DimensionUnit.Millimeter));
                break;
            case 30:
                // For model 30, the nominal-name prefix test wins over the family test. HPW gets
                // ArmSaddleSupportLarge only when the prefix does not match.
                if (entity.Selection.ModelComb.nominalModel.StartsWith(StringTable.GetText2(48099)))
                {
                    sketch = new LegSupportLarge(nozzle5, nozzle6, nozzle8, nozzle7, nozzle4, nozzle3, nozzle1, nozzle2, new Dimension(6f, DimensionUnit.Inch), numberOfPlates, thickness, coverOne, coverTwo, diameter, d_pl_no_cutout, numberOfPlates2, isRemoveable, new Dimension(20f, DimensionUnit.Millimeter), new Dimension(8f, DimensionUnit.Millimeter));
                }
                else if (entity.Selection.ModelComb.Model.FamilyCode.Code == HxData.Model.FamilyCodes.HPW)
                {
                    sketch = new ArmSaddleSupportLarge(nozzle5, nozzle6, nozzle8, nozzle7, nozzle4, nozzle3, nozzle1, nozzle2, new Dimension(6f, DimensionUnit.Inch), numberOfPlates, thickness, coverOne, coverTwo, diameter, d_pl_no_cutout, numberOfPlates2, isRemoveable, new Dimension(20f, DimensionUnit.Millimeter), new Dimension(8f, DimensionUnit.Millimeter));
                }
                else
                {
                    sketch = new SaddleSupportWide(nozzle5, nozzle6, nozzle8, nozzle7, nozzle4, nozzle3, nozzle1, nozzle2, new Dimension(6f, DimensionUnit.Inch), numberOfPlates, thickness, coverOne, coverTwo, diameter, d_pl_no_cutout, numberOfPlates2, isRemoveable, new Dimension(20f, DimensionUnit.Millimeter), new Dimension(8f, DimensionUnit.Millimeter));
                }
                break;
            case 40:
                // Models 30, 40 and 55 test for the prefix from entry 48099, and model 54 tests
                // for the prefix from entry 48103.
                if (entity.Selection.ModelComb.nominalModel.StartsWith(StringTable.GetText2(48099)))
                {
                    sketch = new ArmSaddleSupportSmall(nozzle5, nozzle6, nozzle8, nozzle7, nozzle4, nozzle3, nozzle1, nozzle2, new Dimension(6f, DimensionUnit.Inch), numberOfPlates, thickness, coverOne, coverTwo, diameter, d_pl_no_cutout, numberOfPlates2, isRemoveable, new Dimension(20f, DimensionUnit.Millimeter), new Dimension(8f, DimensionUnit.Millimeter));
                }
                else
                {
                    sketch = new SaddleSupportHeavy2(nozzle5, nozzle6, nozzle8, nozzle7, nozzle4, nozzle3, nozzle1, nozzle2, new Dimension(6f, DimensionUnit.Inch), numberOfPlates, thickness, coverOne, coverTwo, diameter, d_pl_no_cutout, numberOfPlates2, isRemoveable, new Dimension(20f, DimensionUnit.Millimeter), new Dimension(8f, DimensionUnit.Millimeter));
                }
                break;
            case 42:
                sketch = new VesselDimensionSketch(nozzle5, nozzle6, nozzle8, nozzle7, nozzle4, nozzle3, nozzle1, nozzle2, new Dimension(6f, DimensionUnit.Inch), numberOfPlates, thickness, coverOne, coverTwo, d_pl_no_cutout, numberOfPlates2, isRemoveable, new Dimension(20f, DimensionUnit.Millimeter), new Dimension(8f, DimensionUnit.Millimeter));
                break;
            case 54:
                if (entity.Selection.ModelComb.nominalModel.StartsWith(StringTable.GetText2(48103)))
                {
                    sketch = new SketchedSupport(nozzle5, nozzle6, nozzle8, nozzle7, nozzle4, nozzle3, nozzle1, nozzle2, new Dimension(6f, DimensionUnit.Inch), numberOfPlates, thickness, coverOne, coverTwo, d_pl_no_cutout, numberOfPlates2, isRemoveable, new Dimension(20f, DimensionUnit.Millimeter), new Dimension(8f, DimensionUnit.Millimeter));
                }
                else
                {
                    sketch = new SaddleSupportMedium2(nozzle5, nozzle6, nozzle8, nozzle7, nozzle4, nozzle3, nozzle1, nozzle2, new Dimension(12f, DimensionUnit.Inch), numberOfPlates, thickness, coverOne, d_pl_no_cutout, numberOfPlates2, isRemoveable, new Dimension(0f, DimensionUnit.Millimeter), new Dimension(7f, DimensionUnit.Millimeter));
                }
                break;
            case 55:
                if (entity.Selection.ModelComb.nominalModel.StartsWith(StringTable.GetText2(48099)))
                {
                    sketch = new ArmSaddleSupportMedium(nozzle5, nozzle6, nozzle8, nozzle7, nozzle4, nozzle3, nozzle1, nozzle2, new Dimension(10f, DimensionUnit.Inch), numberOfPlates, thickness, coverOne, coverTwo, diameter, d_pl_no_cutout, numberOfPlates2, isRemoveable, new Dimension(20f, DimensionUnit.Millimeter), new Dimension(12f, DimensionUnit.Millimeter));
                }
                else
                {
                    sketch = new SaddleSupportMedium3(nozzle5, nozzle6, nozzle8, nozzle7, nozzle4, nozzle3, nozzle1, nozzle2, new Dimension(10f, DimensionUnit.Inch), numberOfPlates, thickness, coverOne, coverTwo, diameter, d_pl_no_cutout, numberOfPlates2, isRemoveable, new Dimension(20f, DimensionUnit.Millimeter), new Dimension(12f, DimensionUnit.Millimeter));
                }
                break;
            case 75:
                sketch = new SaddleSupportLarge3(nozzle5, nozzle6, nozzle8, nozzle7, nozzle4, nozzle3, nozzle1, nozzle2, new Dimension(12f, DimensionUnit.Inch), numberOfPlates, thickness, coverOne, coverTwo, diameter, d_pl_no_cutout, numberOfPlates2, isRemoveable, new Dimension(30f, DimensionUnit.Millimeter), new Dimension(20f, DimensionUnit.Millimeter));
                break;
            case 100:
                // Only DPW gets the leg support class for model 100. Every other family routed
                // here, SuperMax included, gets SaddleSupportLarge2.
                if (entity.Selection.ModelComb.Model.FamilyCode.Code == HxData.Model.FamilyCodes.DPW)
                {
                    sketch = new LegSupportSmall(nozzle5, nozzle6, nozzle8, nozzle7, nozzle4, nozzle3, nozzle1, nozzle2, new Dimension(12f, DimensionUnit.Inch), numberOfPlates, thickness, coverOne, coverTwo, diameter, d_pl_no_cutout, numberOfPlates2, isRemoveable, new Dimension(40f, DimensionUnit.Millimeter), new Dimension(20f, DimensionUnit.Millimeter));
                }
                else
                {
                    sketch = new SaddleSupportLarge2(nozzle5, nozzle6, nozzle8, nozzle7, nozzle4, nozzle3, nozzle1, nozzle2, new Dimension(12f, DimensionUnit.Inch), numberOfPlates, thickness, coverOne, coverTwo, diameter, d_pl_no_cutout, numberOfPlates2, isRemoveable, new Dimension(40f, DimensionUnit.Millimeter), new Dimension(20f, DimensionUnit.Millimeter));
                }
                break;
            case 101:
                sketch = new SaddleSupportXLarge(nozzle5, nozzle6, nozzle8, nozzle7, nozzle4, nozzle3, nozzle1, nozzle2, new Dimension(12f, DimensionUnit.Inch), numberOfPlates, thickness, coverOne, coverTwo, diameter, d_pl_no_cutout, numberOfPlates2, isRemoveable, new Dimension(40f, DimensionUnit.Millimeter), new Dimension(20f, DimensionUnit.Millimeter));
                break;
        }
        // Null here means the model number is not one of the listed cases. For example, model 8
        // returns null before any summary is filled.
        if (sketch == null)
        {
            return null;
        }
        // Zoom is half the plate constant width converted from metres to inches. A width of 0.5 m
        // gives 0.25 m, which is about 9.84 in. The plate constant is requested with a null date.
        sketch.Zoom = Convert.ToSingle(Measurements.Measurement<Measurements.LengthType, Measurements.Length>.Convert(Measurements.LengthType.Meter, Measurements.LengthType.Inch, entity.Selection.ModelComb.GetPlateConstant(default(DateTime?)).Width / 2d));
        // Settings is reached through a cast to ComponentBase<ComponentBase2>. A sketch class
        // outside that base throws here, and CreateSketch then returns null.
        ComponentBase2 parts = ((ComponentBase<ComponentBase2>)sketch).Settings;
        FillSummary(data, parts.HotInlet, hotInlet, Labels.HotInletHeading + StringTable.GetText2(48057));
        FillSummary(data, parts.HotOutlet, hotOutlet, Labels.HotOutletHeading + StringTable.GetText2(48063));
        FillSummary(data, parts.ColdInlet, coldInlet, Labels.ColdInletHeading + StringTable.GetText2(48069));
        FillSummary(data, parts.ColdOutlet, coldOutlet, Labels.ColdOutletHeading + StringTable.GetText2(48075));
        return sketch;
    }

    /// <summary>
    /// Collects the nozzles by position and the flanges by flow from the editable controls.
    /// </summary>
    private static bool CollectNozzles(ExchangerDataForm data, ref Nozzle position1, ref Nozzle position2, ref Nozzle position3, ref Nozzle position4,
            ref Nozzle position5, ref Nozzle position6, ref Nozzle position7, ref Nozzle position8,
            ref FlangeSpec hotInlet, ref FlangeSpec hotOutlet, ref FlangeSpec coldInlet, ref FlangeSpec coldOutlet)
    {
        // Controls are read in list order. A later control with the same flow or the same selected
        // position replaces an earlier one, so the last one wins.
        for (int index = 0; index < data.EditableControls.Count; index++)
        {
            FlangeSpec flange = data.EditableControls[index].Nozzle;
            FlowNozzle2<Nozzle2> holder = flange;
            // A control whose flow is the enum default is skipped entirely and can never make the
            // method fail.
            if (holder.Flow == default(Common.NozzleFlow))
            {
                continue;
            }
            HxData.Model.FlangeTypes flangeType = holder.Payload.ConnectionCode.GetFlangeType();
            // The first active control whose connection code maps to the default flange type ends
            // the scan with false. Flows and positions that earlier controls already assigned stay
            // in the caller's ref variables.
            if (flangeType == default(HxData.Model.FlangeTypes))
            {
                return false;
            }
            // A flow outside the four listed values assigns no flange but still goes on to the
            // position switch.
            switch (holder.Flow)
            {
                case Common.NozzleFlow.HotInlet:
                    hotInlet = flange;
                    break;
                case Common.NozzleFlow.HotOutlet:
                    hotOutlet = flange;
                    break;
                case Common.NozzleFlow.ColdInlet:
                    coldInlet = flange;
                    break;
                case Common.NozzleFlow.ColdOutlet:
                    coldOutlet = flange;
                    break;
            }
            // A Selection outside 1 to 8 assigns no position, although the flange was already
            // recorded by its flow above.
            switch (data.EditableControls[index].Selection)
            {
                case 1:
                    // Each position gets a new Nozzle built from nominal size, projection, the
                    // elbow flag, the flange type computed above and the flow.
                    position1 = new Nozzle((Dimension)holder.Payload.NominalSize.Size, (Dimension)holder.Payload.Projection, holder.Payload.IsElbow, flangeType, holder.Flow);
                    break;
                case 2:
                    position2 = new Nozzle((Dimension)holder.Payload.NominalSize.Size, (Dimension)holder.Payload.Projection, holder.Payload.IsElbow, flangeType, holder.Flow);
                    break;
                case 3:
                    position3 = new Nozzle((Dimension)holder.Payload.NominalSize.Size, (Dimension)holder.Payload.Projection, holder.Payload.IsElbow, flangeType, holder.Flow);
                    break;
                case 4:
                    position4 = new Nozzle((Dimension)holder.Payload.NominalSize.Size, (Dimension)holder.Payload.Projection, holder.Payload.IsElbow, flangeType, holder.Flow);
                    break;
                case 5:
                    position5 = new Nozzle((Dimension)holder.Payload.NominalSize.Size, (Dimension)holder.Payload.Projection, holder.Payload.IsElbow, flangeType, holder.Flow);
                    break;
                case 6:
                    position6 = new Nozzle((Dimension)holder.Payload.NominalSize.Size, (Dimension)holder.Payload.Projection, holder.Payload.IsElbow, flangeType, holder.Flow);
                    break;
                case 7:
                    position7 = new Nozzle((Dimension)holder.Payload.NominalSize.Size, (Dimension)holder.Payload.Projection, holder.Payload.IsElbow, flangeType, holder.Flow);
                    break;
                case 8:
                    position8 = new Nozzle((Dimension)holder.Payload.NominalSize.Size, (Dimension)holder.Payload.Projection, holder.Payload.IsElbow, flangeType, holder.Flow);
                    break;
            }
        }
        // The result is also true when there are no controls at all. In that case the flange
        // outputs stay as the caller set them, which is null in every builder.
        return true;
    }

    /// <summary>
    /// Reads Sides[0] and Sides[1] in fixed order, not in the side order used by the builders. For
    /// example, sums of 12 and 11 are passed to format string 48107 as 12, first name, 11, second
    /// name.
    /// </summary>
    internal static string FormatChannelLabel(ExchangerDataForm data)
    {
        // This method has its own GetSelectedItem call and no try/catch, so unlike CreateSketch
        // any failure here reaches the caller.
        ModelOutput entity = data.GetSelectedItem();
        int sideA = entity.Performance.Sides[0].NoOfPasses.Sum();
        int sideB = entity.Performance.Sides[1].NoOfPasses.Sum();
        // The format items are, in order, the first sum, the first name, the second sum and the
        // second name. Each name is the first string of its channel combination entry.
        string result = string.Format(StringTable.GetText2(48107), new object[]
        {
            sideA,
            entity.Performance.ChnlCombination.ChnlConstantNames[0][0],
            sideB,
            entity.Performance.ChnlCombination.ChnlConstantNames[1][0]
        });
        return result;
    }

    /// <summary>
    /// Builds a complete sketch only to test it for null, so every call repeats all of
    /// CreateSketch's work and side effects. That includes setting SketchBase.Mode and, depending
    /// on the family, IsLocked or the modular shell InsideDiameter.
    /// </summary>
    public static bool HasComponent(ExchangerDataForm data)
    {
        return CreateSketch(data) != null;
    }
}
