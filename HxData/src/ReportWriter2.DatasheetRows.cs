/*
 * Builds the rows of an exchanger datasheet and adds each one to document.Specification through
 * AddOption, keyed by a FinishKey. The values come from the selections on the exchanger form, the
 * computed ModelOutput and the ExchangerSpecification. FillReportLines first works out flags and
 * display strings: gaskets, frame, bolting, passes, arrangement, pressures and temperatures. It
 * then adds rows in this sequence: title, plate rows for non-spiral units, a material block chosen
 * by sheet type, design pressure and temperature, hold-up volume, weight, design code, PED
 * category and notes. The OutputReportForm switches decide which optional rows appear, and a
 * missing tightening dimension pops up a modal message box partway through.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using HxData.Model;
using IxdeTec;

public static partial class ReportWriter2
{
    /// <summary>
    /// Every form selection read here must hold an entry of the type it is cast to with as, because
    /// each cast is followed straight away by a member access. Some strings computed near the top
    /// are overwritten inside the customer-sheet branch before the design temperature row uses
    /// them.
    /// </summary>
    private static void FillReportLines(PlatecoilDocument document, ExchangerDataForm form, OutputReportForm output, ModelOutput model, ExchangerSpecification spec)
    {
        // ItemState is used only as the filter for tightening dimensions further down, so it needs
        // the plate thickness and location sources before that lookup runs.
        ItemState state = new ItemState();
        state.PlateThicknessSource = model;
        state.LocationSource = spec;
        ReportFlags flags = GetFamilyType(form);

        // Each flag is tested with a mask-and-compare, so a test is true only when that bit is
        // set, whatever other bits are set.
        bool results = (flags & ReportFlags.Results) == ReportFlags.Results;
        bool spiralSheet = (flags & ReportFlags.SpiralSheet) == ReportFlags.SpiralSheet;
        bool calcSheet = (flags & ReportFlags.CalcSheet) == ReportFlags.CalcSheet;
        bool customerSheet = (flags & ReportFlags.CustomerSheet) == ReportFlags.CustomerSheet;
        // anySheet is used only to suppress the gasket row, which appears only when none of the
        // four sheet flags is set.
        bool anySheet = spiralSheet || calcSheet || results || customerSheet;
        // isBatch can be true only for model number 42 with the customer-sheet flag set; it
        // suppresses both the weight row and the notes row further down.
        bool isBatch = model.Selection.ModelComb.Model.model == 42 ? customerSheet : false;
        bool isSpiral = spec.IsSpiral;

        // With the footer hidden, the first two Remarks slots are overwritten with a heading and
        // the header text, so Remarks must already have at least two entries.
        if (!output.ShowFooter)
        {
            document.Specification.Remarks[0] = Labels.RemarksHeading;
            document.Specification.Remarks[1] = BuildHeaderText(model);
        }

        // superchanger is null when the design is any other type; the gasket strings then stay
        // empty, and the gasket row still prints with blank values.
        SuperchangerDesign superchanger = model.Design as SuperchangerDesign;
        string plateMaterial = (form.TitleLabel.SelectedEntry as MetalMatlCode).GetLabel(form.PrimaryLayout.EngineeringStandard);
        string plateThickness = (form.designPressureValue.SelectedEntry as PlateThickness).description;
        string hotGasket = string.Empty;
        string coldGasket = string.Empty;
        if (superchanger != null)
        {
            // A HotSide of 0 means the side-1 gasket field belongs to the hot side; any other
            // value swaps the fields, so hot and cold follow the hot side rather than the order of
            // the form fields.
            if ((int)spec.HotSide == 0)
            {
                hotGasket = form.side1GasketField.Text;
                coldGasket = form.side2GasketField.Text;
            }
            else
            {
                coldGasket = form.side1GasketField.Text;
                hotGasket = form.side2GasketField.Text;
            }

            // A mechanically affixed option adds the same suffix text to both gasket descriptions.
            if (model.Selection.ModelOption == ModelOptionType.MechanicallyAffixed)
            {
                hotGasket += StringTable.GetText2(46160);
                coldGasket += StringTable.GetText2(46160);
            }
        }

        // ShowDetails replaces the frame material and colour with fixed text, while the surface type
        // still comes from the form.
        string frameMaterial = ShowDetails ? StringTable.GetText2(46170) : (form.LabelSeven.SelectedEntry as MetalMatlCode).GetLabel(form.PrimaryLayout.EngineeringStandard);
        string frameSurface = (form.frameSurfaceTypeField.SelectedEntry as SurfaceTypeCode).label;
        string frameColor = ShowDetails ? StringTable.GetText2(46177) : (form.frameSurfaceColorField.SelectedEntry as SurfaceColorCode).label;
        string boltMaterial = (form.LabelNine.SelectedEntry as MetalMatlCode).GetLabel(form.PrimaryLayout.EngineeringStandard);
        string boltSurface = (form.boltAssySurfaceTypeField.SelectedEntry as SurfaceTypeCode).label;
        // The bolt coating starts as the bolt surface label, and only the Pune branch below
        // replaces it.
        string boltCoating = boltSurface;
        // Every branch of the location and standard chain below assigns boltStandard, so the empty
        // string never reaches the bolting row.
        string boltStandard = "";
        // Production location is tested before the engineering standard, so the PED bolt standard
        // applies only outside WichitaFalls, Beijing and Pune. Beijing and Pune replace the bolt
        // material chosen on the form. Pune also replaces the frame surface and colour, including
        // a colour set by ShowDetails.
        if (form.PrimaryLayout.ProductionLocation.Location.Equals(ProductionLocations.WichitaFalls))
        {
            boltStandard = StringTable.GetText2(46186);
        }
        else if (form.PrimaryLayout.ProductionLocation.Location.Equals(ProductionLocations.Beijing))
        {
            boltMaterial = StringTable.GetText2(46200);
            boltStandard = StringTable.GetText2(46204);
        }
        else if (form.PrimaryLayout.ProductionLocation.Location.Equals(ProductionLocations.Pune))
        {
            boltMaterial = StringTable.GetText2(46206);
            boltStandard = StringTable.GetText2(46200);
            boltCoating = StringTable.GetText2(46218);
            frameSurface = StringTable.GetText2(46230);
            frameColor = StringTable.GetText2(46239);
        }
        else if (form.PrimaryLayout.EngineeringStandard.Standard.Equals(EngineeringStandards.PED))
        {
            boltStandard = StringTable.GetText2(46204);
        }
        else
        {
            boltStandard = StringTable.GetText2(46261);
        }

        // Performance sides and spec sides are both read with these two indices, so each hot or
        // cold column shows values for the same physical side. The PED block further down uses
        // indexes 0 and 1 directly instead.
        int hot = spec.HotSideIndex;
        int cold = spec.ComplementSideIndex;
        var hotCondition = model.Performance.Sides[hot];
        var coldCondition = model.Performance.Sides[cold];

        int hotFirst = hotCondition.NoOfPasses[0];
        int hotSecond = hotCondition.NoOfPasses[1];
        int coldFirst = coldCondition.NoOfPasses[0];
        int coldSecond = coldCondition.NoOfPasses[1];
        // The pass count shown is the sum of both pass groups. For example, 2 first passes and 1
        // second pass give "3".
        string hotPasses = Convert.ToString(hotFirst + hotSecond);
        string coldPasses = Convert.ToString(coldFirst + coldSecond);
        // The detailed pass format is used only when the second channel group has channels and the
        // total is above one. It receives the total and both parts, so 2 and 1 are passed as 3, 2,
        // 1; with no second-group channels the plain total stays.
        if (hotCondition.NoOfChannels[1] > 0 && hotFirst + hotSecond > 1)
        {
            hotPasses = string.Format(StringTable.GetText2(46271), hotPasses, hotFirst, hotSecond);
        }
        if (coldCondition.NoOfChannels[1] > 0 && coldFirst + coldSecond > 1)
        {
            coldPasses = string.Format(StringTable.GetText2(46271), coldPasses, coldFirst, coldSecond);
        }

        // Each arrangement string combines the channel count and channel name of both channel
        // groups for one side.
        string hotArrangement = string.Format(StringTable.GetText2(24185), hotCondition.NoOfChannels[0], hotCondition.ChannelName[0], hotCondition.NoOfChannels[1], hotCondition.ChannelName[1]);
        string coldArrangement = string.Format(StringTable.GetText2(24185), coldCondition.NoOfChannels[0], coldCondition.ChannelName[0], coldCondition.NoOfChannels[1], coldCondition.ChannelName[1]);

        #region Design Pressure/ Temperatures
        // These unit names become the unit cell of the pressure and temperature rows, so the
        // numbers formatted below must be in the same default units.
        string pressureUnit = Measurements.Measurement<Measurements.PressureType, Measurements.Pressure>.ToString(ActiveUnitSystem.DefaultPressuresGauge);
        string temperatureUnit = Measurements.Measurement<Measurements.TemperatureType, Measurements.Temperature>.ToString(ActiveUnitSystem.DefaultTemperature);
        string hotDesignPressure, coldDesignPressure, hotTestPressure, coldTestPressure, hotMaxTemperature, coldMaxTemperature;
        // Design and test pressures are formatted in the default gauge unit through the out
        // parameters; the hot and cold pairs are joined later into the pressure row.
        FormatPressureValue(spec.Sides[hot].DesignPressure, StringTable.GetText2(24233), ActiveUnitSystem.DefaultPressuresGauge, out hotDesignPressure);
        FormatPressureValue(spec.Sides[cold].DesignPressure, StringTable.GetText2(24233), ActiveUnitSystem.DefaultPressuresGauge, out coldDesignPressure);
        FormatPressureValue(spec.Sides[hot].TestPressure, StringTable.GetText2(24233), ActiveUnitSystem.DefaultPressuresGauge, out hotTestPressure);
        FormatPressureValue(spec.Sides[cold].TestPressure, StringTable.GetText2(24233), ActiveUnitSystem.DefaultPressuresGauge, out coldTestPressure);
        FormatMeasurement(spec.Sides[hot].DesignTemperature, StringTable.GetText2(24233), out hotMaxTemperature);
        FormatMeasurement(spec.Sides[cold].DesignTemperature, StringTable.GetText2(24233), out coldMaxTemperature);

        string hotMinTemperature;
        string coldMinTemperature;
        // Both the hot and the cold minimum temperature come from the cold side's minimum
        // operating temperature. The override path uses that value unchanged.
        if (spec.OverrideTemperature)
        {
            Measurements.Temperature minTemp = coldCondition.MinimumTemperature;
            hotMinTemperature = minTemp.Convert(ActiveUnitSystem.DefaultTemperature).ToString(StringTable.GetText2(24233));
            coldMinTemperature = minTemp.Convert(ActiveUnitSystem.DefaultTemperature).ToString(StringTable.GetText2(24233));
        }
        else
        {
            // Without the override, the lower of -10 °C and the cold-side minimum is used. A cold
            // minimum of -5 °C gives -10 °C, while -25 °C stays at -25 °C.
            Measurements.Temperature minTemp = new Measurements.Temperature(Measurements.TemperatureType.Celsius, -10d);
            Measurements.Temperature minOp = coldCondition.MinimumTemperature;
            minTemp = minOp < minTemp ? minOp : minTemp;
            hotMinTemperature = minTemp.Convert(ActiveUnitSystem.DefaultTemperature).ToString(StringTable.GetText2(24233));
            coldMinTemperature = minTemp.Convert(ActiveUnitSystem.DefaultTemperature).ToString(StringTable.GetText2(24233));
        }
        #endregion

        Measurements.LengthType lengthUnit = ActiveUnitSystem.DefaultLength;
        // Widths are shown in the default length unit with two decimals. The window fills them only
        // for a SuperchangerDesign; an empty box converts to the open value and prints no width.
        double gasketWidth = form.gasketWidth.Convert(lengthUnit);
        double frameWidth = form.frameWidth.Convert(lengthUnit);
        string gasketWidthText = gasketWidth == Measurements.Length.GetOpenValue() ? string.Empty : NumberFormat2.FormatNumber(gasketWidth, 2);
        string frameWidthText = frameWidth == Measurements.Length.GetOpenValue() ? string.Empty : NumberFormat2.FormatNumber(frameWidth, 2);

        // The title row is added first, in upper case, before any sheet-specific rows.
        document.Specification.AddOption(FinishKey.Title, new string[] { Labels.DataSheetTitle.ToUpper() });
        // Spiral units skip all plate-pack rows, including passes, units, arrangement, plate
        // material, gaskets, plate count and expansion.
        if (!isSpiral)
        {
            document.Specification.AddOption(FinishKey.Passes, new string[] { Labels.Passes, hotPasses, coldPasses });
            // The units row appears only when more than one unit is needed; a total of 1 prints
            // nothing.
            if (model.Performance.TotalUnits > 1)
            {
                document.Specification.AddOption(FinishKey.NumberOfUnits, new string[] { StringTable.GetText2(46286), model.Performance.TotalUnits.ToString() });
            }
            // Showing list prices hides both the flow arrangement row and the plate count rows
            // below.
            if (!output.ShowListPrices)
            {
                document.Specification.AddOption(FinishKey.FlowArrangement, new string[] { Labels.FlowArrangement, hotArrangement, coldArrangement });
            }
            // Plate material and thickness share one cell through the same two-value format that
            // is later used for pressure and temperature pairs.
            document.Specification.AddOption(FinishKey.PlateMaterial, new string[] { Labels.PlateMaterial, string.Format(StringTable.GetText2(45572), plateMaterial, plateThickness) });
            if (!anySheet)
            {
                document.Specification.AddOption(FinishKey.Gaskets, new string[] { Labels.Gaskets, hotGasket, coldGasket });
            }
            if (!output.ShowListPrices)
            {
                string plateCount = model.Design.PlateCount.ToString();
                if (output.ShowSpecs)
                {
                    // The first of the model's tightening dimensions that satisfies the ItemState
                    // filter is taken, with the sources set at the start of the method; null means
                    // no match.
                    TighteningDimension dimension = model.Selection.ModelComb.Model.TighteningDimensions.Where(state.IsMatchingDimension).FirstOrDefault();
                    // A match gives a formatted plate count. No match shows a blocking message box
                    // that waits for OK and then prints the bare count, so report generation
                    // pauses here.
                    if (dimension != null)
                    {
                        document.Specification.AddOption(FinishKey.NumberOfPlates, new string[] { Labels.NumberOfPlates, string.Format(StringTable.GetText2(35637), plateCount) });
                    }
                    else
                    {
                        MessageBox.Show(StringTable.GetText2(46309), StringTable.GetText2(37675), MessageBoxButtons.OK);
                        document.Specification.AddOption(FinishKey.NumberOfPlates, new string[] { Labels.NumberOfPlates, plateCount });
                    }
                    // The plate expansion row is written only when specs are shown, with a fixed
                    // suffix text appended to the form's plate expansion value.
                    document.Specification.AddOption(FinishKey.PlateExpansion, new string[] { Labels.PlateExpansion, string.Concat(form.PrimaryLayout.PlateExpansion, StringTable.GetText2(22070)) });
                }
                else
                {
                    document.Specification.AddOption(FinishKey.NumberOfPlates, new string[] { Labels.NumberOfPlates, plateCount });
                }
            }
        }

        // The results flag suppresses the whole material block. Inside it, the customer sheet
        // takes precedence over a spiral spec, and a spiral spec takes precedence over the
        // spiral-sheet flag, so at most one block runs per call.
        if (!results)
        {
            if (customerSheet)
            {
                // The coating starts as the label of the form's surface entry. Only WichitaFalls
                // and Vanersborg replace it; other locations keep the form label.
                string coatingOne = (form.cornerRadius.SelectedEntry as SurfaceTypeCode).label;
                string materialOne = (form.LabelThree.SelectedEntry as MetalMatlCode).GetLabel(spec.EngineeringStandard);
                string materialTwo = (form.LabelTwo.SelectedEntry as MetalMatlCode).GetLabel(spec.EngineeringStandard);
                if (form.PrimaryLayout.ProductionLocation.Location.Equals(ProductionLocations.WichitaFalls))
                {
                    // Carbon steel and P265GH get a coating text chosen by the maximum side
                    // temperature. At WichitaFalls the limit is 250 °F, so a maximum of 100 °C
                    // (212 °F) gives the lower-temperature text. Any other material gets one fixed
                    // text.
                    if ((form.LabelThree.SelectedEntry as MetalMatlCode).Code.Equals(MetalMatlCodes.Carbon_Steel) || (form.LabelThree.SelectedEntry as MetalMatlCode).Code.Equals(MetalMatlCodes.P265GH))
                    {
                        if (model.Specification.MaxSideTemperature <= new Measurements.Temperature(Measurements.TemperatureType.Fahrenheit, 250d))
                        {
                            coatingOne = StringTable.GetText2(46343);
                        }
                        else
                        {
                            coatingOne = StringTable.GetText2(46365);
                        }
                    }
                    else
                    {
                        coatingOne = StringTable.GetText2(46386);
                    }
                    // At WichitaFalls the second material also resets both minimum temperatures,
                    // replacing the values from the design temperature region before the
                    // temperature row is added.
                    MetalMatlCode matl = form.LabelTwo.SelectedEntry as MetalMatlCode;
                    if (matl.Code == MetalMatlCodes.Carbon_Steel)
                    {
                        // For carbon steel the lower of -20 °F and the cold-side minimum is used.
                        // A cold minimum of -10 °C (14 °F) gives -20 °F. Any code other than
                        // carbon steel or 316L keeps the earlier values.
                        Measurements.Temperature minTemp = new Measurements.Temperature(Measurements.TemperatureType.Fahrenheit, -20d);
                        Measurements.Temperature minOp = coldCondition.MinimumTemperature;
                        minTemp = minOp < minTemp ? minOp : minTemp;
                        hotMinTemperature = minTemp.Convert(ActiveUnitSystem.DefaultTemperature).ToString(StringTable.GetText2(24233));
                        coldMinTemperature = minTemp.Convert(ActiveUnitSystem.DefaultTemperature).ToString(StringTable.GetText2(24233));
                    }
                    else if (matl.Code == MetalMatlCodes.m316L_SS)
                    {
                        Measurements.Temperature minOp = coldCondition.MinimumTemperature;
                        hotMinTemperature = minOp.Convert(ActiveUnitSystem.DefaultTemperature).ToString(StringTable.GetText2(24233));
                        coldMinTemperature = minOp.Convert(ActiveUnitSystem.DefaultTemperature).ToString(StringTable.GetText2(24233));
                    }
                }
                else if (form.PrimaryLayout.ProductionLocation.Location.Equals(ProductionLocations.Vanersborg))
                {
                    if ((form.LabelThree.SelectedEntry as MetalMatlCode).Code.Equals(MetalMatlCodes.Carbon_Steel) || (form.LabelThree.SelectedEntry as MetalMatlCode).Code.Equals(MetalMatlCodes.P265GH))
                    {
                        // Vanersborg uses the same material test as WichitaFalls but a 120 °C
                        // limit and its own pair of coating texts.
                        if (model.Specification.MaxSideTemperature <= new Measurements.Temperature(Measurements.TemperatureType.Celsius, 120d))
                        {
                            coatingOne = StringTable.GetText2(46399);
                        }
                        else
                        {
                            coatingOne = StringTable.GetText2(46420);
                        }
                    }
                    else
                    {
                        coatingOne = StringTable.GetText2(46386);
                    }
                }
                // Material and coating are joined with the separator text into one cell, and the
                // second material gets its own channel material row.
                document.Specification.AddOption(FinishKey.FrameMaterial, new string[] { Labels.MaterialAndCoating, string.Concat(materialOne, StringTable.GetText2(45582), coatingOne) });
                document.Specification.AddOption(FinishKey.ChannelMaterial, new string[] { Labels.ChannelMaterial, materialTwo });
            }
            else if (isSpiral)
            {
                // A spiral spec requires the design to be an ExchangerOptions, because its
                // diameter, width and plate dimensions are read through this cast.
                ExchangerOptions spiral = model.Design as ExchangerOptions;
                // Each stored closure value is cast to the spiral ChannelClosure enum, and its
                // ToString name is printed for channels one and two.
                string closureOne = ((HxMiddleLayer.Spiral.ChannelClosure)spec.ChannelClosure[0]).ToString();
                string closureTwo = ((HxMiddleLayer.Spiral.ChannelClosure)spec.ChannelClosure[1]).ToString();
                // The spiral material and the channel material both come from the design's plate
                // material label, so the two rows show the same text.
                string spiralMaterial = model.Design.PlateMatl.GetLabel(spec.EngineeringStandard);
                string outsideDiameter = spiral.OutsideDiameter.Convert(ActiveUnitSystem.DefaultLength).ToString(StringTable.GetText2(24233));
                string outsideWidth = spiral.OutsideWidth.Convert(ActiveUnitSystem.DefaultLength).ToString(StringTable.GetText2(24233));
                string channelMaterial = model.Design.PlateMatl.GetLabel(spec.EngineeringStandard);
                string plateWidth = spiral.PlateWidth.Convert(ActiveUnitSystem.DefaultLength).ToString(StringTable.GetText2(24233));
                string spiralThickness = spiral.PlateThickness.Thickness.Convert(ActiveUnitSystem.DefaultLength).ToString(StringTable.GetText2(24233));
                // Stud pitches and channel heights are stored per channel at index 0 and 1. Each
                // one is converted to the default length and formatted with the shared format
                // text.
                string lengthPitchOne = model.Specification.LengthStudPitch[0].Convert(ActiveUnitSystem.DefaultLength).ToString(StringTable.GetText2(24233));
                string widthPitchOne = model.Specification.WidthStudPitch[0].Convert(ActiveUnitSystem.DefaultLength).ToString(StringTable.GetText2(24233));
                string lengthPitchTwo = model.Specification.LengthStudPitch[1].Convert(ActiveUnitSystem.DefaultLength).ToString(StringTable.GetText2(24233));
                string widthPitchTwo = model.Specification.WidthStudPitch[1].Convert(ActiveUnitSystem.DefaultLength).ToString(StringTable.GetText2(24233));
                string channelHeightOne = model.Specification.ChannelHeight[0].Convert(ActiveUnitSystem.DefaultLength).ToString(StringTable.GetText2(24233));
                string channelHeightTwo = model.Specification.ChannelHeight[1].Convert(ActiveUnitSystem.DefaultLength).ToString(StringTable.GetText2(24233));
                string coreDiameter = model.Specification.CoreDiameter.Convert(ActiveUnitSystem.DefaultLength).ToString(StringTable.GetText2(24233));
                string coils = model.Specification.NoOfCoils.ToString();

                // The spiral coating follows the same location and temperature rules as the
                // customer sheet and still tests the form's LabelThree material. For any other
                // location it stays empty rather than falling back to a form label.
                string spiralCoating = string.Empty;
                if (form.PrimaryLayout.ProductionLocation.Location.Equals(ProductionLocations.WichitaFalls))
                {
                    if ((form.LabelThree.SelectedEntry as MetalMatlCode).Code.Equals(MetalMatlCodes.Carbon_Steel) || (form.LabelThree.SelectedEntry as MetalMatlCode).Code.Equals(MetalMatlCodes.P265GH))
                    {
                        if (model.Specification.MaxSideTemperature <= new Measurements.Temperature(Measurements.TemperatureType.Fahrenheit, 250d))
                        {
                            spiralCoating = StringTable.GetText2(46343);
                        }
                        else
                        {
                            spiralCoating = StringTable.GetText2(46365);
                        }
                    }
                    else
                    {
                        spiralCoating = StringTable.GetText2(46386);
                    }
                }
                else if (form.PrimaryLayout.ProductionLocation.Location.Equals(ProductionLocations.Vanersborg))
                {
                    if ((form.LabelThree.SelectedEntry as MetalMatlCode).Code.Equals(MetalMatlCodes.Carbon_Steel) || (form.LabelThree.SelectedEntry as MetalMatlCode).Code.Equals(MetalMatlCodes.P265GH))
                    {
                        if (model.Specification.MaxSideTemperature <= new Measurements.Temperature(Measurements.TemperatureType.Celsius, 120d))
                        {
                            spiralCoating = StringTable.GetText2(46399);
                        }
                        else
                        {
                            spiralCoating = StringTable.GetText2(46420);
                        }
                    }
                    else
                    {
                        spiralCoating = StringTable.GetText2(46386);
                    }
                }

                // The default length unit name fills the unit cell of every spiral dimension row
                // below.
                string lengthUnitText = Measurements.Measurement<Measurements.LengthType, Measurements.Length>.ToString(ActiveUnitSystem.DefaultLength);
                document.Specification.AddOption(FinishKey.ChannelClosure, new string[] { StringTable.GetText2(46428), closureOne, closureTwo });
                // The stud pitch row lists length then width pitch for channel one, a joining
                // text, then the same pair for channel two.
                document.Specification.AddOption(FinishKey.StudPitch, new string[] { StringTable.GetText2(46445), lengthUnitText, lengthPitchOne, StringTable.GetText2(46477), widthPitchOne, StringTable.GetText2(2013), lengthPitchTwo, StringTable.GetText2(46477), widthPitchTwo });
                document.Specification.AddOption(FinishKey.ChannelHeight, new string[] { StringTable.GetText2(46479), lengthUnitText, channelHeightOne, StringTable.GetText2(2013), channelHeightTwo });
                document.Specification.AddOption(FinishKey.NumberOfCoils, new string[] { StringTable.GetText2(46496), coils });
                document.Specification.AddOption(FinishKey.CoreDiameter, new string[] { StringTable.GetText2(46514), lengthUnitText, coreDiameter });
                // The plate size heading is built by putting a label text into the format also
                // used for the plate count, and width and thickness share one cell.
                document.Specification.AddOption(FinishKey.PlateSize, new string[] { string.Format(StringTable.GetText2(35637), StringTable.GetText2(46530)), lengthUnitText, string.Concat(plateWidth, StringTable.GetText2(45582), spiralThickness) });
                document.Specification.AddOption(FinishKey.FrameMaterial, new string[] { Labels.MaterialAndCoating, string.Concat(spiralMaterial, StringTable.GetText2(45582), spiralCoating) });
                document.Specification.AddOption(FinishKey.OuterDimensions, new string[] { StringTable.GetText2(46555), lengthUnitText, string.Concat(outsideDiameter, StringTable.GetText2(45582), outsideWidth) });
                document.Specification.AddOption(FinishKey.ChannelMaterial, new string[] { Labels.ChannelMaterial, channelMaterial });
            }
            else if (spiralSheet)
            {
                // The spiral-sheet flag, without a spiral spec, prints the form's materials and
                // surface label with no location-based coating override.
                string coating = (form.cornerRadius.SelectedEntry as SurfaceTypeCode).label;
                string materialOne = (form.LabelThree.SelectedEntry as MetalMatlCode).GetLabel(spec.EngineeringStandard);
                string materialTwo = (form.LabelTwo.SelectedEntry as MetalMatlCode).GetLabel(spec.EngineeringStandard);
                document.Specification.AddOption(FinishKey.FrameMaterial, new string[] { Labels.MaterialAndCoating, string.Concat(materialOne, StringTable.GetText2(45582), coating) });
                document.Specification.AddOption(FinishKey.ChannelMaterial, new string[] { Labels.ChannelMaterial, materialTwo });
            }
            else
            {
                // The default plate unit prints frame material, surface and colour in one cell,
                // and bolt material, standard and coating in another, all joined with the
                // separator text. These use the values chosen at the top, including the location
                // overrides.
                document.Specification.AddOption(FinishKey.FrameMaterial, new string[] { Labels.FrameMaterial, string.Concat(new string[] { frameMaterial, StringTable.GetText2(45582), frameSurface, StringTable.GetText2(45582), frameColor }) });
                document.Specification.AddOption(FinishKey.Bolting, new string[] { Labels.BoltingMaterial, string.Concat(new string[] { boltMaterial, StringTable.GetText2(45582), boltStandard, StringTable.GetText2(45582), boltCoating }) });
                if (output.ShowDimensions)
                {
                    // A superchanger frame with a non-empty assembly flag adds a fourth cell. It
                    // is built from the text after the first ':', so "A:B" yields "B", and the
                    // flag must contain at least one colon.
                    if (superchanger == null || string.IsNullOrEmpty(superchanger.Frame.FrameAssyFlag))
                    {
                        document.Specification.AddOption(FinishKey.Dimensions, new string[] { Labels.Dimensions, Measurements.Measurement<Measurements.LengthType, Measurements.Length>.ToString(lengthUnit), string.Concat(gasketWidthText, StringTable.GetText2(45582), frameWidthText) });
                    }
                    else
                    {
                        document.Specification.AddOption(FinishKey.Dimensions, new string[] { Labels.Dimensions, Measurements.Measurement<Measurements.LengthType, Measurements.Length>.ToString(lengthUnit), string.Concat(gasketWidthText, StringTable.GetText2(45582), frameWidthText), string.Concat(StringTable.GetText2(46589), superchanger.Frame.FrameAssyFlag.Split(new char[] { ':' })[1], StringTable.GetText2(46599)) });
                    }
                }
            }
        }

        // Imperial reports and WichitaFalls production use the plain heading and pair format.
        // Every other case uses the metric heading and its own format; both show design with test
        // pressure for hot, then cold.
        if ((flags & ReportFlags.Imperial) == ReportFlags.Imperial || form.PrimaryLayout.ProductionLocation.Location.Equals(ProductionLocations.WichitaFalls))
        {
            document.Specification.AddOption(FinishKey.DesignPressure, new string[] { Labels.DesignPressure, pressureUnit, string.Format(StringTable.GetText2(45572), hotDesignPressure, hotTestPressure), string.Format(StringTable.GetText2(45572), coldDesignPressure, coldTestPressure) });
        }
        else
        {
            document.Specification.AddOption(FinishKey.DesignPressure, new string[] { Labels.DesignPressureMetric, pressureUnit, string.Format(StringTable.GetText2(46603), hotDesignPressure, hotTestPressure), string.Format(StringTable.GetText2(46603), coldDesignPressure, coldTestPressure) });
        }
        // The minimum in each temperature cell is either the value from the design temperature
        // region or the customer-sheet override at WichitaFalls.
        document.Specification.AddOption(FinishKey.DesignTemperature, new string[] { Labels.DesignTemperature, temperatureUnit, string.Format(StringTable.GetText2(45572), hotMinTemperature, hotMaxTemperature), string.Format(StringTable.GetText2(45572), coldMinTemperature, coldMaxTemperature) });

        // The hold-up volume row appears only when headers are shown; it prints each side's
        // performance volume in the default volume unit.
        if (output.ShowHeaders)
        {
            string hotVolume, coldVolume;
            FormatMeasurement(hotCondition.Volume, StringTable.GetText2(24233), out hotVolume);
            FormatMeasurement(coldCondition.Volume, StringTable.GetText2(24233), out coldVolume);
            string volumeUnit = Measurements.Measurement<Measurements.VolumeType, Measurements.Volume>.ToString(ActiveUnitSystem.DefaultVolume);
            document.Specification.AddOption(FinishKey.HoldUpVolume, new string[] { Labels.HoldUpVolume, volumeUnit, hotVolume, coldVolume });
        }

        string massUnit = Measurements.Measurement<Measurements.MassType, Measurements.Mass>.ToString(ActiveUnitSystem.DefaultMass);
        string productMassText, feedMassText;
        // Product and feed masses come from the form's measure fields and are formatted with their
        // own format text.
        FormatSelectedMeasure(form.productMass, StringTable.GetText2(45964), out productMassText);
        FormatSelectedMeasure(form.feedMass, StringTable.GetText2(45964), out feedMassText);
        // The weight row and the notes row below share this condition: a PW or SM model that is
        // not batch and not of the HPW family. Modular units print fixed text instead of the two
        // masses.
        if (model.Design.ModelComb.Model.IsPWOrSM && !isBatch && !model.Design.ModelComb.Model.FamilyCode.Code.Equals(FamilyCodes.HPW))
        {
            if (spec.IsModular)
            {
                document.Specification.AddOption(FinishKey.Weight, new string[] { Labels.Weight, massUnit, StringTable.GetText2(45946) });
            }
            else
            {
                document.Specification.AddOption(FinishKey.Weight, new string[] { Labels.Weight, massUnit, string.Format(StringTable.GetText2(45572), productMassText, feedMassText) });
            }
        }
        // The design code row is added unconditionally, with the description of the spec's
        // engineering standard.
        document.Specification.AddOption(FinishKey.DesignCode, new string[] { Labels.DesignCode, spec.EngineeringStandard.description });

        if (output.ShowLogo)
        {
            // Both design pressures are compared after conversion to the database absolute unit,
            // but the unconverted side value is kept. On a tie, side index 1 is chosen.
            Measurements.Pressure maxPressure = spec.Sides[0].DesignPressure.Convert(Measurements.Pressure.DatabaseUOMAbsolute) > spec.Sides[1].DesignPressure.Convert(Measurements.Pressure.DatabaseUOMAbsolute) ? spec.Sides[0].DesignPressure : spec.Sides[1].DesignPressure;
            // SEP is only a starting value; both branches below replace it with the classifier
            // result.
            CeCategory category = CeCategory.SEP;
            if (model.Specification.IsModular)
            {
                ModularConstruction modular = model.Design as ModularConstruction;
                // The modular fluid volume is the shell cylinder minus two clamping plates, two
                // core covers, the tie rods and the plate stack. For the clamping plates and
                // covers, the diameter comes from the first part and the thickness from the
                // second.
                Measurements.Volume shellVolume = CylinderVolume(modular.ModularShell.InsideDiameter, modular.ModularShell.ShellLength.length);
                Measurements.Volume clampingVolume = 2d * CylinderVolume(modular.modularClampingPlateOne.PlateDiameter.diameter, modular.modularClampingPlateTwo.CoreClosingThickness.thickness);
                Measurements.Volume coverVolume = 2d * CylinderVolume(modular.modularCoreCoverOne.PlateDiameter.diameter, modular.modularCoreCoverTwo.PlateThickness.Thickness);
                // The tie-rod count depends on the model number: 17, 30 and 40 give 6, 55 gives 8,
                // and 75, 100 and 101 give 10. Any other model keeps 0, so no rod volume is
                // subtracted.
                int tieRodCount = 0;
                if (modular.ModelComb.Model.model == 17)
                {
                    tieRodCount = 6;
                }
                else if (modular.ModelComb.Model.model == 30 || modular.ModelComb.Model.model == 40)
                {
                    tieRodCount = 6;
                }
                else if (modular.ModelComb.Model.model == 55)
                {
                    tieRodCount = 8;
                }
                else if (modular.ModelComb.Model.model == 75)
                {
                    tieRodCount = 10;
                }
                else if (modular.ModelComb.Model.model == 100 || modular.ModelComb.Model.model == 101)
                {
                    tieRodCount = 10;
                }
                // The rod diameter and rod length are raw numbers treated as millimetres.
                Measurements.Volume tieRodVolume = (double)tieRodCount * CylinderVolume(new Measurements.Length(Measurements.LengthType.MilliMeter, modular.ModularTieRod.rodDiameter), new Measurements.Length(Measurements.LengthType.MilliMeter, modular.ModularTieRod.tieRodLength));
                // The plate count is read through a cast of the modular design to CalcState.
                Measurements.Volume plateVolume = (double)((CalcState)modular).PlateCount * CylinderVolume(modular.ModularPlate.PlateDiameter.diameter, modular.ModularPlate.PlateThickness.Thickness);
                // For example, a 10 L shell with 1 L of clamping plates, 0.6 L of covers, 0.2 L of
                // rods and 3 L of plates leaves 5.2 L for classification.
                Measurements.Volume fluidVolume = shellVolume - clampingVolume - coverVolume - tieRodVolume - plateVolume;
                category = CeCategoryClassifier.ClassifyFluidPair(spec.Sides[0].Fluid, spec.Sides[0].OperatingPressure, spec.Sides[1].Fluid, spec.Sides[1].OperatingPressure, fluidVolume, maxPressure, false);
            }
            else
            {
                // Non-modular units are classified with the sum of both sides' performance
                // volumes.
                category = CeCategoryClassifier.ClassifyFluidPair(spec.Sides[0].Fluid, spec.Sides[0].OperatingPressure, spec.Sides[1].Fluid, spec.Sides[1].OperatingPressure, model.Performance.Sides[0].Volume + model.Performance.Sides[1].Volume, maxPressure, false);
            }

            IxdeTec.Module module;
            // Category value 0 maps to module SEP, Category1 to A and Category2 to A1. Every other
            // category gets B_D when IsDesignAllowed accepts the design at the maximum pressure,
            // and G otherwise.
            if ((int)category == 0)
            {
                module = IxdeTec.Module.SEP;
            }
            else if (category == CeCategory.Category1)
            {
                module = IxdeTec.Module.A;
            }
            else if (category == CeCategory.Category2)
            {
                module = IxdeTec.Module.A1;
            }
            else
            {
                bool allowed = IsDesignAllowed(model, spec, maxPressure);
                if (allowed)
                {
                    module = IxdeTec.Module.B_D;
                }
                else
                {
                    module = IxdeTec.Module.G;
                }
            }

            // Imperial reports show only the category, under their own heading. Others show both
            // category and module under the PED category label.
            if ((flags & ReportFlags.Imperial) == ReportFlags.Imperial)
            {
                string categoryHeading = StringTable.GetText2(46618);
                document.Specification.AddOption(FinishKey.PedCategory, new string[] { categoryHeading, string.Format(StringTable.GetText2(46643), CeCategoryClassifier.CategoryName(category)) });
            }
            else
            {
                document.Specification.AddOption(FinishKey.PedCategory, new string[] { Labels.PedCategory, string.Format(StringTable.GetText2(46652), CeCategoryClassifier.CategoryName(category), CeCategoryClassifier.ModuleName(module)) });
            }
        }

        // The notes row uses the same condition as the weight row, with one note text for modular
        // units and another for all others.
        if (model.Design.ModelComb.Model.IsPWOrSM && !isBatch && !model.Design.ModelComb.Model.FamilyCode.Code.Equals(FamilyCodes.HPW))
        {
            if (spec.IsModular)
            {
                document.Specification.AddOption(FinishKey.Notes, new string[] { StringTable.GetText2(46667), StringTable.GetText2(46675) });
            }
            else
            {
                document.Specification.AddOption(FinishKey.Notes, new string[] { StringTable.GetText2(46667), StringTable.GetText2(46679) });
            }
        }
    }
}
