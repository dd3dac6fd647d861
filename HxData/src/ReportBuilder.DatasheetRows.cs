/*
 * Builds the specification ("datasheet") rows of a report section from an exchanger model, its
 * computed output and the selections on a fitting filter form. The single method first gathers
 * every value it may need: model-type flags, material labels, connection points, pass and
 * channel-group texts, pressures, temperatures and lengths. It then appends rows to report.Section
 * keyed by FooterKey, choosing which rows appear by model type (platecoil, cartridge, tank, shell,
 * spiral, welded), by production location and by the flags in ReportOptions. Some values are
 * gathered early and then overwritten in later branches, so the order of steps matters when
 * editing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CustomCommon.Conversion;
using HxData.Model;
using IxdeTec;
using HxMiddleLayer.Spiral;
using Measurements;

public static partial class ReportBuilder
{
    /// <summary>
    /// Reads form combo boxes directly with `as` casts followed by member access, so every combo
    /// used on a given path must hold an item of the expected type; a null or mismatched
    /// SelectedItem throws NullReferenceException. Model output and model are assumed already
    /// computed; the method only formats and appends, and may show a modal message box midway when
    /// a tightening dimension is missing.
    /// </summary>
    private static void BuildSpecificationRows(PlatecoilReport report, FittingFilterForm form, ReportOptions options, ModelOutput output, ExchangerModel model)
    {
        // The filter carries the design and model so its IsInSameLocationAndThickness predicate
        // can be used in the tightening-dimension lookup further down; it is not used anywhere
        // else.
        var filter = new LocationAndThicknessFilter();
        filter.Design = output;
        filter.Model = model;

        // ModelType2 is a flag set, so several of the booleans below can be true at once; each
        // test masks one bit and compares it to that bit.
        ModelType2 modelType = GetModelType(form);

        bool isPlatecoil = (modelType & ModelType2.Platecoil) == ModelType2.Platecoil;
        bool isCartridge = (modelType & ModelType2.Cartridge) == ModelType2.Cartridge;
        bool isTank = (modelType & ModelType2.Tank) == ModelType2.Tank;
        bool isShell = (modelType & ModelType2.Shell) == ModelType2.Shell;
        // Any of these four kinds suppresses the Connections row, which is only emitted for
        // non-spiral models with none of these bits set.
        bool withoutConnections = isCartridge || isTank || isPlatecoil || isShell;
        // Combines model number 42 with the shell flag; this only feeds the Remarks condition at
        // the end, where such models get no remark row.
        bool isShellModel42 = output.Selection.ModelComb.Model.model == 42 && isShell;
        bool isSpiral = model.IsSpiral;

        // With OmitHeaders set, whatever headers the section already holds are left untouched.
        if (!options.OmitHeaders)
        {
            report.Section.Headers[0] = Localizer.LocalizedText134;
            report.Section.Headers[1] = BuildSideTitle(output);
        }

        // `as` gives null for any design that is not a SuperchangerDesign; start and end points
        // then stay empty, which only matters if the Connections row is emitted.
        SuperchangerDesign superchanger = output.Design as SuperchangerDesign;
        // The label depends on the document's engineering standard, so the same material code can
        // render differently under different standards.
        string plateMaterial = (form.plateMatlGroup.SelectedItem
            as MetalMatlCode).GetLabel(form.Document.EngineeringStandard);
        string plateThickness = (form.plateThicknessGroup.SelectedItem
            as PlateThickness).description;
        string startPoint = string.Empty;
        string endPoint = string.Empty;

        if (superchanger != null)
        {
            // A reversed connection order swaps which form text is the start point and which is
            // the end point.
            if (model.ConnectionOrder == ConnectionOrder.Normal)
            {
                startPoint = form.notesUnitGroup.Text;
                endPoint = form.noteDetailUnitGroup.Text;
            }
            else
            {
                endPoint = form.notesUnitGroup.Text;
                startPoint = form.noteDetailUnitGroup.Text;
            }

            // The same suffix is appended to both points, so they stay symmetric for mechanically
            // affixed selections.
            if (output.Selection.ModelOption == ModelOptionType.MechanicallyAffixed)
            {
                startPoint += StringTable.Get(46580);
                endPoint += StringTable.Get(46580);
            }
        }

        // In Cybera style the conditional skips the combo cast entirely, so etaBox needs no
        // selection then. The same applies to the frame colour below.
        string frameMaterial = IsCyberaStyle ? StringTable.Get(46590) : (form.etaBox.SelectedItem
            as MetalMatlCode).GetLabel(form.Document.EngineeringStandard);

        // Surface type always comes from the combo, unlike frame material and colour; it can still
        // be replaced by the Pune branch below.
        string frameSurfaceType = (form.frameSurfaceTypeGroup.SelectedItem
            as SurfaceTypeCode).label;

        string frameSurfaceColor = IsCyberaStyle ? StringTable.Get(46597) : (form.frameSurfaceColorGroup.SelectedItem
            as SurfaceColorCode).label;

        // Bolt material and surface are read from the combos first and may be overridden per
        // location just after.
        string boltMaterial = (form.boltAssyMatlGroup.SelectedItem
            as MetalMatlCode).GetLabel(form.Document.EngineeringStandard);

        string boltSurface = (form.boltAssySurfaceTypeGroup.SelectedItem
            as SurfaceTypeCode).label;

        string locationText = string.Empty;

        // Location is checked first; the PED engineering-standard test is only reached when the
        // location is none of the three listed values, and any other case falls through to the
        // default text. Only the Beijing and Pune branches replace bolt material, and only Pune
        // also replaces bolt surface and frame surface type and colour.
        if (form.Document.ProductionLocation.Location.Equals
                (ProductionLocations.WichitaFalls))
        {
            locationText = StringTable.Get(46606);
        }
        else if (form.Document.ProductionLocation.Location.Equals
            (ProductionLocations.Beijing))
        {
            boltMaterial = StringTable.Get(46620);
            locationText = StringTable.Get(46624);
        }
        else if (form.Document.ProductionLocation.Location.Equals
            (ProductionLocations.Pune))
        {
            boltMaterial = StringTable.Get(46626);
            locationText = StringTable.Get(46620);
            boltSurface = StringTable.Get(46638);
            frameSurfaceType = StringTable.Get(46650);
            frameSurfaceColor = StringTable.Get(46659);
        }
        else if (form.Document.EngineeringStandard.Standard.Equals(
            EngineeringStandards.PED))
        {
            locationText = StringTable.Get(46624);
        }
        else
        {
            locationText = StringTable.Get(46681);
        }

        // Each side has two channel groups, and NoOfPasses holds one pass count per group at
        // indices 0 and 1.
        int hotPassesFirst = output.Performance.Sides[model.HotSide].NoOfPasses[0];
        int hotPassesSecond = output.Performance.Sides[model.HotSide].NoOfPasses[1];
        int coldPassesFirst = output.Performance.Sides[model.ColdSide].NoOfPasses[0];
        int coldPassesSecond = output.Performance.Sides[model.ColdSide].NoOfPasses[1];

        // By default the pass text is just the total, for example 2 + 3 gives "5".
        string hotPasses = Convert.ToString(hotPassesFirst + hotPassesSecond);
        string coldPasses = Convert.ToString(coldPassesFirst + coldPassesSecond);

        // The split form is used only when the second group actually has channels and there is
        // more than one pass in total; with passes 2 and 3 the format receives 5, 2 and 3. A side
        // with a single pass, or with an empty second group, keeps the plain total.
        if (output.Performance.Sides[model.HotSide].NoOfChannels[1] > 0 && hotPassesFirst + hotPassesSecond > 1)
        {
            hotPasses = string.Format(StringTable.Get(46691), hotPasses,
                hotPassesFirst, hotPassesSecond);
        }

        if (output.Performance.Sides[model.ColdSide].NoOfChannels[1] > 0 && coldPassesFirst + coldPassesSecond > 1)
        {
            coldPasses = string.Format(StringTable.Get(46691), coldPasses,
                coldPassesFirst, coldPassesSecond);
        }

        // The format takes four arguments per side: channel count and channel name for group 0,
        // then for group 1.
        string groupFormat = StringTable.Get(24449);
        string hotGroups = string.Format(groupFormat,
            output.Performance.Sides[model.HotSide].NoOfChannels[0],
            output.Performance.Sides[model.HotSide].ChannelName[0],
            output.Performance.Sides[model.HotSide].NoOfChannels[1],
            output.Performance.Sides[model.HotSide].ChannelName[1]);

        string coldGroups = string.Format(StringTable.Get(24449),
            output.Performance.Sides[model.ColdSide].NoOfChannels[0],
            output.Performance.Sides[model.ColdSide].ChannelName[0],
            output.Performance.Sides[model.ColdSide].NoOfChannels[1],
            output.Performance.Sides[model.ColdSide].ChannelName[1]);

        // Unit labels are the gauge pressure unit and temperature unit of the active unit system;
        // the numeric values below are converted to the same units.
        string pressureUnit = Pressure.ToString(ActiveUnitSystem.DefaultPressuresGauge);
        string temperatureUnit = Temperature.ToString(ActiveUnitSystem.DefaultTemperature);

        // FormatPressure and FormatValue return their text through out parameters; all use the
        // same numeric format string from the string table.
        FormatPressure(model.SideInputs[model.HotSide].DesignPressure, StringTable.Get(24497),
            ActiveUnitSystem.DefaultPressuresGauge, out string hotDesignPressure);
        FormatPressure(model.SideInputs[model.ColdSide].DesignPressure, StringTable.Get(24497),
            ActiveUnitSystem.DefaultPressuresGauge, out string coldDesignPressure);
        FormatPressure(model.SideInputs[model.HotSide].TestPressure, StringTable.Get(24497),
            ActiveUnitSystem.DefaultPressuresGauge, out string hotTestPressure);
        FormatPressure(model.SideInputs[model.ColdSide].TestPressure, StringTable.Get(24497),
            ActiveUnitSystem.DefaultPressuresGauge, out string coldTestPressure);
        FormatValue(model.SideInputs[model.HotSide].DesignTemperature, StringTable.Get(24497),
            out string hotDesignTemperature);
        FormatValue(model.SideInputs[model.ColdSide].DesignTemperature, StringTable.Get(24497),
            out string coldDesignTemperature);

        // convertedValue is a scratch variable reused for every conversion in the method.
        // hotMinimum and coldMinimum set here can be overwritten later in the shell branch for
        // carbon steel or 316L nozzles.
        double convertedValue;
        string hotMinimum;
        string coldMinimum;

        // Both minimum strings are derived from the cold side's minimum temperature, so hot and
        // cold minimum always print the same value here.
        if (model.UseActualMinimumTemperature)
        {
            Temperature coldMinTemperature = output.Performance.Sides[model.ColdSide].MinimumTemperature;
            convertedValue = coldMinTemperature.Convert(ActiveUnitSystem.DefaultTemperature);
            hotMinimum = convertedValue.ToString(StringTable.Get(24497));
            convertedValue = coldMinTemperature.Convert(ActiveUnitSystem.DefaultTemperature);
            coldMinimum = convertedValue.ToString(StringTable.Get(24497));
        }
        else
        {
            // The limit is the lower of the cold minimum and -10 °C: a cold minimum of -25 °C
            // gives -25 °C, while -5 °C is pulled down to -10 °C.
            Temperature limit = new Temperature(TemperatureType.Celsius, -10d);
            Temperature coldMinTemperature = output.Performance.Sides[model.ColdSide].MinimumTemperature;
            limit = (coldMinTemperature < limit) ? coldMinTemperature : limit;
            convertedValue = limit.Convert(ActiveUnitSystem.DefaultTemperature);
            hotMinimum = convertedValue.ToString(StringTable.Get(24497));
            convertedValue = limit.Convert(ActiveUnitSystem.DefaultTemperature);
            coldMinimum = convertedValue.ToString(StringTable.Get(24497));
        }

        // Nozzle and shell lengths are read from form controls in the default length unit and
        // rounded to two decimals; they only appear in the Dimensions row.
        LengthType lengthType = ActiveUnitSystem.DefaultLength;
        string nozzleLength = NumberFormat2.FormatNumber(form.nozzleLengthControl.Convert(lengthType), 2);
        string shellLength = NumberFormat2.FormatNumber(form.shellLengthControl.Convert(lengthType), 2);

        // The title row is added for every model type, before any of the conditional rows.
        report.Section.AddValues(FooterKey.Title, new string[] { Localizer.LocalizedText058.ToUpper() });

        // Passes, sections, channel groups, plate material, connections and plate count apply only
        // to non-spiral models; spiral models get their own channel rows later.
        if (!isSpiral)
        {
            report.Section.AddValues(FooterKey.Passes, new string[] { Localizer.LocalizedText215, hotPasses, coldPasses });

            // The Sections row appears only when the design has more than one unit.
            if (output.Performance.TotalUnits > 1)
            {
                report.Section.AddValues(FooterKey.Sections, new string[] { StringTable.Get(46706),
                    output.Performance.TotalUnits.ToString() });
            }

            if (!options.IsBrief)
            {
                report.Section.AddValues(FooterKey.ChannelGroups, new string[] { Localizer.LocalizedText377, hotGroups, coldGroups });
            }

            // Plate material and thickness share one cell through a two-argument format.
            report.Section.AddValues(FooterKey.PlateMaterial, new string[] { Localizer.LocalizedText235,
                string.Format(StringTable.Get(45983), plateMaterial, plateThickness) });

            if (!withoutConnections)
            {
                report.Section.AddValues(FooterKey.Connections, new string[] { Localizer.LocalizedText112, startPoint, endPoint });
            }

            // Brief reports omit both the channel-group row and the plate-count row.
            if (!options.IsBrief)
            {
                string numberOfPlates = output.Answer.NoOfPlates.ToString();

                // With the tightening check on, the plate count row is always added, but its text
                // depends on whether the model has a tightening dimension matching the filter's
                // location and thickness; the Reference row is only emitted on this path.
                if (options.CheckTighteningDimensions)
                {
                    TighteningDimension dimension = output.Selection.ModelComb.Model.TighteningDimensions
                        .Where(filter.IsInSameLocationAndThickness).FirstOrDefault();

                    // FirstOrDefault yields null when no dimension matches, which leads to the
                    // message-box branch.
                    if (dimension != null)
                    {
                        report.Section.AddValues(FooterKey.NumberOfPlates, new string[] { Localizer.LocalizedText171,
                            string.Format(StringTable.Get(36048), numberOfPlates) });
                    }
                    else
                    {
                        // The message box is modal, so report building pauses until the user
                        // dismisses it, after which the unformatted plate count is added.
                        MessageBox.Show(StringTable.Get(46729), StringTable.Get(38285), MessageBoxButtons.OK);
                        report.Section.AddValues(FooterKey.NumberOfPlates, new string[] { Localizer.LocalizedText171, numberOfPlates });
                    }

                    report.Section.AddValues(FooterKey.Reference, new string[] { Localizer.LocalizedText227,
                        string.Concat(form.Document.Reference, StringTable.Get(22334)) });
                }
                else
                {
                    report.Section.AddValues(FooterKey.NumberOfPlates, new string[] { Localizer.LocalizedText171, numberOfPlates });
                }
            }
        }

        // Platecoil models skip all frame, nozzle, bolt and dimension rows. Shell is tested before
        // spiral and cartridge, so a model flagged as both shell and spiral takes the shell path.
        if (!isPlatecoil)
        {
            if (isShell)
            {
                // Surface text starts as the combo selection and is replaced below for the
                // WichitaFalls and Vanersborg locations; for any other location the combo text is
                // kept.
                string shellSurface = (form.bellUnitGroupA.SelectedItem as SurfaceTypeCode).label;
                string shellMaterial = (form.bellUnitGroupB.SelectedItem as MetalMatlCode).GetLabel(model.EngineeringStandard);
                string nozzleMaterial = (form.betaBox.SelectedItem as MetalMatlCode).GetLabel(model.EngineeringStandard);

                if (form.Document.ProductionLocation.Location.Equals(ProductionLocations.WichitaFalls))
                {
                    // Carbon steel and P265GH shells pick a surface text by design temperature (at
                    // or below 250 °F versus above); every other shell material gets one fixed
                    // text.
                    if ((form.bellUnitGroupB.SelectedItem as MetalMatlCode).Code.Equals(MetalMatlCodes.Carbon_Steel)
                        || (form.bellUnitGroupB.SelectedItem as MetalMatlCode).Code.Equals(MetalMatlCodes.P265GH))
                    {
                        if (output.DesignData.DesignTemperature <= new Temperature(TemperatureType.Fahrenheit, 250d))
                        {
                            shellSurface = StringTable.Get(46763);
                        }
                        else
                        {
                            shellSurface = StringTable.Get(46785);
                        }
                    }
                    else
                    {
                        shellSurface = StringTable.Get(46806);
                    }

                    // The nozzle material also decides the minimum temperatures printed in the
                    // Temperatures row at the end.
                    MetalMatlCode nozzleCode = form.betaBox.SelectedItem as MetalMatlCode;

                    // Carbon steel and 316L nozzles both clamp to -20 °F, replacing the -10 °C
                    // rule applied earlier: a cold minimum of -30 °F stays -30 °F, while 0 °F
                    // becomes -20 °F. Other nozzle materials keep the earlier values.
                    if (nozzleCode.Code == MetalMatlCodes.Carbon_Steel)
                    {
                        Temperature limit = new Temperature(TemperatureType.Fahrenheit, -20d);
                        Temperature coldMinTemperature = output.Performance.Sides[model.ColdSide].MinimumTemperature;
                        limit = (coldMinTemperature < limit) ? coldMinTemperature : limit;
                        convertedValue = limit.Convert(ActiveUnitSystem.DefaultTemperature);
                        hotMinimum = convertedValue.ToString(StringTable.Get(24497));
                        convertedValue = limit.Convert(ActiveUnitSystem.DefaultTemperature);
                        coldMinimum = convertedValue.ToString(StringTable.Get(24497));
                    }
                    else if (nozzleCode.Code == MetalMatlCodes.m316L_SS)
                    {
                        Temperature limit = new Temperature(TemperatureType.Fahrenheit, -20d);
                        Temperature coldMinTemperature = output.Performance.Sides[model.ColdSide].MinimumTemperature;
                        limit = (coldMinTemperature < limit) ? coldMinTemperature : limit;
                        convertedValue = limit.Convert(ActiveUnitSystem.DefaultTemperature);
                        hotMinimum = convertedValue.ToString(StringTable.Get(24497));
                        convertedValue = limit.Convert(ActiveUnitSystem.DefaultTemperature);
                        coldMinimum = convertedValue.ToString(StringTable.Get(24497));
                    }

                    // For 316L nozzles the same prefix is added to shell and nozzle material for
                    // SPW models 75 and 101 and for DPW model 101; other family and model
                    // combinations are left unchanged.
                    if ((MetalMatlCodes)(form.betaBox.SelectedItem as MetalMatlCode) == MetalMatlCodes.m316L_SS)
                    {
                        if (output.Selection.ModelComb.Model.FamilyCode.Code.Equals(FamilyCodes.SPW))
                        {
                            if (output.Selection.ModelComb.Model.model == 75 || output.Selection.ModelComb.Model.model == 101)
                            {
                                shellMaterial = string.Concat(StringTable.Get(46819), shellMaterial);
                                nozzleMaterial = string.Concat(StringTable.Get(46819), nozzleMaterial);
                            }
                        }

                        if (output.Selection.ModelComb.Model.FamilyCode.Code.Equals(FamilyCodes.DPW)
                            && output.Selection.ModelComb.Model.model == 101)
                        {
                            shellMaterial = string.Concat(StringTable.Get(46819), shellMaterial);
                            nozzleMaterial = string.Concat(StringTable.Get(46819), nozzleMaterial);
                        }
                    }
                }
                else if (form.Document.ProductionLocation.Location.Equals(ProductionLocations.Vanersborg))
                {
                    if ((form.bellUnitGroupB.SelectedItem as MetalMatlCode).Code.Equals(MetalMatlCodes.Carbon_Steel)
                        || (form.bellUnitGroupB.SelectedItem as MetalMatlCode).Code.Equals(MetalMatlCodes.P265GH))
                    {
                        // This location uses a 120 °C design-temperature threshold for carbon
                        // steel and P265GH, with otherwise the same structure as the branch above;
                        // nozzle material and minimum temperatures are not touched here.
                        if (output.DesignData.DesignTemperature <= new Temperature(TemperatureType.Celsius, 120d))
                        {
                            shellSurface = StringTable.Get(46844);
                        }
                        else
                        {
                            shellSurface = StringTable.Get(46865);
                        }
                    }
                    else
                    {
                        shellSurface = StringTable.Get(46806);
                    }
                }

                // The shell's frame row joins material and surface with the same separator string
                // used throughout this method.
                report.Section.AddValues(FooterKey.FrameMaterial, new string[] { Localizer.LocalizedText285,
                    string.Concat(shellMaterial, StringTable.Get(45993), shellSurface) });
                report.Section.AddValues(FooterKey.NozzleMaterial, new string[] { Localizer.LocalizedText063, nozzleMaterial });
            }
            else if (isSpiral)
            {
                // Design must be a SpiralDesign for spiral models, or the first use of
                // spiral throws.
                SpiralDesign spiral = output.Design as SpiralDesign;
                // Each closure entry is cast to the ChannelClosure enum and printed by its enum
                // name.
                string firstClosure = ((ChannelClosure)model.ChannelClosures[0]).ToString();
                string secondClosure = ((ChannelClosure)model.ChannelClosures[1]).ToString();
                // Shell material and the label later shown in the Nozzle material row both come
                // from the answer's plate material, not from the form combos.
                string shellMaterial = output.Answer.PlateMatl.GetLabel(model.EngineeringStandard);

                // Every spiral dimension is converted to the default length unit and formatted
                // with the same numeric format; index 0 and 1 of the channel arrays are the two
                // channels.
                convertedValue = spiral.ShellOutsideDiameter.Convert(ActiveUnitSystem.DefaultLength);
                string shellDiameter = convertedValue.ToString(StringTable.Get(24497));
                convertedValue = spiral.ShellThickness.Convert(ActiveUnitSystem.DefaultLength);
                string shellThickness = convertedValue.ToString(StringTable.Get(24497));

                string plateMaterialLabel = output.Answer.PlateMatl.GetLabel(model.EngineeringStandard);

                convertedValue = spiral.SpiralPlateWidth.Convert(ActiveUnitSystem.DefaultLength);
                string spiralPlateWidth = convertedValue.ToString(StringTable.Get(24497));
                convertedValue = spiral.PlateThickness.Thickness.Convert(ActiveUnitSystem.DefaultLength);
                string spiralPlateThickness = convertedValue.ToString(StringTable.Get(24497));

                convertedValue = output.DesignData.ChannelWidths[0].Convert(ActiveUnitSystem.DefaultLength);
                string firstChannelWidth = convertedValue.ToString(StringTable.Get(24497));
                convertedValue = output.DesignData.ChannelGaps[0].Convert(ActiveUnitSystem.DefaultLength);
                string firstChannelGap = convertedValue.ToString(StringTable.Get(24497));
                convertedValue = output.DesignData.ChannelWidths[1].Convert(ActiveUnitSystem.DefaultLength);
                string secondChannelWidth = convertedValue.ToString(StringTable.Get(24497));
                convertedValue = output.DesignData.ChannelGaps[1].Convert(ActiveUnitSystem.DefaultLength);
                string secondChannelGap = convertedValue.ToString(StringTable.Get(24497));

                convertedValue = output.DesignData.ChannelLengths[0].Convert(ActiveUnitSystem.DefaultLength);
                string firstChannelLength = convertedValue.ToString(StringTable.Get(24497));
                convertedValue = output.DesignData.ChannelLengths[1].Convert(ActiveUnitSystem.DefaultLength);
                string secondChannelLength = convertedValue.ToString(StringTable.Get(24497));

                convertedValue = output.DesignData.CoreDiameter.Convert(ActiveUnitSystem.DefaultLength);
                string coreDiameter = convertedValue.ToString(StringTable.Get(24497));
                string turnCount = output.DesignData.TurnCount.ToString();

                // Starts empty, so for locations other than the two handled below the Frame
                // material row ends with the separator followed by an empty surface.
                string shellSurface = string.Empty;

                if (form.Document.ProductionLocation.Location.Equals(ProductionLocations.WichitaFalls))
                {
                    if ((form.bellUnitGroupB.SelectedItem as MetalMatlCode).Code.Equals(MetalMatlCodes.Carbon_Steel)
                        || (form.bellUnitGroupB.SelectedItem as MetalMatlCode).Code.Equals(MetalMatlCodes.P265GH))
                    {
                        if (output.DesignData.DesignTemperature <= new Temperature(TemperatureType.Fahrenheit, 250d))
                        {
                            shellSurface = StringTable.Get(46763);
                        }
                        else
                        {
                            shellSurface = StringTable.Get(46785);
                        }
                    }
                    else
                    {
                        shellSurface = StringTable.Get(46806);
                    }
                }
                else if (form.Document.ProductionLocation.Location.Equals(ProductionLocations.Vanersborg))
                {
                    if ((form.bellUnitGroupB.SelectedItem as MetalMatlCode).Code.Equals(MetalMatlCodes.Carbon_Steel)
                        || (form.bellUnitGroupB.SelectedItem as MetalMatlCode).Code.Equals(MetalMatlCodes.P265GH))
                    {
                        if (output.DesignData.DesignTemperature <= new Temperature(TemperatureType.Celsius, 120d))
                        {
                            shellSurface = StringTable.Get(46844);
                        }
                        else
                        {
                            shellSurface = StringTable.Get(46865);
                        }
                    }
                    else
                    {
                        shellSurface = StringTable.Get(46806);
                    }
                }

                // The spiral channel rows put the length unit label in their second cell, then the
                // values, with string-table separators between widths and gaps and between the two
                // channels.
                report.Section.AddValues(FooterKey.ChannelClosures, new string[] { StringTable.Get(46873), firstClosure, secondClosure });

                report.Section.AddValues(FooterKey.SpiralChannels, new string[] { StringTable.Get(46890),
                    Length.ToString(ActiveUnitSystem.DefaultLength),
                    firstChannelWidth, StringTable.Get(46922), firstChannelGap, StringTable.Get(2013),
                    secondChannelWidth, StringTable.Get(46922), secondChannelGap });

                report.Section.AddValues(FooterKey.SpiralChannelLength, new string[] { StringTable.Get(46924),
                    Length.ToString(ActiveUnitSystem.DefaultLength),
                    firstChannelLength, StringTable.Get(2013), secondChannelLength });

                report.Section.AddValues(FooterKey.SpiralTurns, new string[] { StringTable.Get(46941), turnCount });

                report.Section.AddValues(FooterKey.SpiralCore, new string[] { StringTable.Get(46959),
                    Length.ToString(ActiveUnitSystem.DefaultLength), coreDiameter });

                // The label cell reuses the single-argument format also used for the plate count;
                // the value cell joins plate width and thickness.
                report.Section.AddValues(FooterKey.SpiralPlate, new string[] {
                    string.Format(StringTable.Get(36048), StringTable.Get(46975)),
                    Length.ToString(ActiveUnitSystem.DefaultLength),
                    string.Concat(spiralPlateWidth, StringTable.Get(45993), spiralPlateThickness) });

                report.Section.AddValues(FooterKey.FrameMaterial, new string[] { Localizer.LocalizedText285,
                    string.Concat(shellMaterial, StringTable.Get(45993), shellSurface) });

                report.Section.AddValues(FooterKey.SpiralShell, new string[] { StringTable.Get(47000),
                    Length.ToString(ActiveUnitSystem.DefaultLength),
                    string.Concat(shellDiameter, StringTable.Get(45993), shellThickness) });

                report.Section.AddValues(FooterKey.NozzleMaterial, new string[] { Localizer.LocalizedText063, plateMaterialLabel });
            }
            else if (isCartridge)
            {
                // Cartridges take material and surface straight from the form with no
                // location-specific overrides.
                string shellSurface = (form.bellUnitGroupA.SelectedItem as SurfaceTypeCode).label;
                string shellMaterial = (form.bellUnitGroupB.SelectedItem as MetalMatlCode).GetLabel(model.EngineeringStandard);
                string nozzleMaterial = (form.betaBox.SelectedItem as MetalMatlCode).GetLabel(model.EngineeringStandard);

                report.Section.AddValues(FooterKey.FrameMaterial, new string[] { Localizer.LocalizedText285,
                    string.Concat(shellMaterial, StringTable.Get(45993), shellSurface) });
                report.Section.AddValues(FooterKey.NozzleMaterial, new string[] { Localizer.LocalizedText063, nozzleMaterial });
            }
            else
            {
                // Remaining types use the frame and bolt values gathered at the top, including any
                // location overrides from the chain there and the IsCyberaStyle replacements.
                report.Section.AddValues(FooterKey.FrameMaterial, new string[] { Localizer.LocalizedText378,
                    string.Concat(new string[] { frameMaterial, StringTable.Get(45993), frameSurfaceType,
                        StringTable.Get(45993), frameSurfaceColor }) });

                report.Section.AddValues(FooterKey.BoltMaterial, new string[] { Localizer.LocalizedText324,
                    string.Concat(new string[] { boltMaterial, StringTable.Get(45993), locationText,
                        StringTable.Get(45993), boltSurface }) });

                // When a superchanger frame flag is present, a fourth cell is added around the
                // part of the flag after its first colon: a flag "A:B" contributes "B". A
                // non-empty flag without a colon makes Split return a single element and indexing
                // [1] throws.
                if (options.ShowDimensions)
                {
                    if (superchanger == null || string.IsNullOrEmpty(superchanger.Frame.FrameAssyFlag))
                    {
                        report.Section.AddValues(FooterKey.Dimensions, new string[] { Localizer.LocalizedText005,
                            Length.ToString(lengthType),
                            string.Concat(nozzleLength, StringTable.Get(45993), shellLength) });
                    }
                    else
                    {
                        report.Section.AddValues(FooterKey.Dimensions, new string[] { Localizer.LocalizedText005,
                            Length.ToString(lengthType),
                            string.Concat(nozzleLength, StringTable.Get(45993), shellLength),
                            string.Concat(StringTable.Get(47034), superchanger.Frame.FrameAssyFlag.Split(':')[1], StringTable.Get(47044)) });
                    }
                }
            }
        }

        // Welded models and the WichitaFalls location produce the same Pressures row; every other
        // case uses a different label and format string for the design and test pair.
        if ((modelType & ModelType2.Welded) == ModelType2.Welded)
        {
            report.Section.AddValues(FooterKey.Pressures, new string[] { Localizer.LocalizedText385, pressureUnit,
                string.Format(StringTable.Get(45983), hotDesignPressure, hotTestPressure),
                string.Format(StringTable.Get(45983), coldDesignPressure, coldTestPressure) });
        }
        else if (form.Document.ProductionLocation.Location.Equals(ProductionLocations.WichitaFalls))
        {
            report.Section.AddValues(FooterKey.Pressures, new string[] { Localizer.LocalizedText385, pressureUnit,
                string.Format(StringTable.Get(45983), hotDesignPressure, hotTestPressure),
                string.Format(StringTable.Get(45983), coldDesignPressure, coldTestPressure) });
        }
        else
        {
            report.Section.AddValues(FooterKey.Pressures, new string[] { Localizer.LocalizedText384, pressureUnit,
                string.Format(StringTable.Get(47048), hotDesignPressure, hotTestPressure),
                string.Format(StringTable.Get(47048), coldDesignPressure, coldTestPressure) });
        }

        // Minimum temperatures here are whichever values survived the earlier steps: the -10 °C
        // rule or actual cold minimum, possibly overwritten by the nozzle-based -20 °F clamp.
        report.Section.AddValues(FooterKey.Temperatures, new string[] { Localizer.LocalizedText379, temperatureUnit,
            string.Format(StringTable.Get(45983), hotMinimum, hotDesignTemperature),
            string.Format(StringTable.Get(45983), coldMinimum, coldDesignTemperature) });

        // Volumes are optional and use the active volume unit; hot and cold side volumes sit in
        // separate cells.
        if (options.ShowVolumes)
        {
            FormatValue(output.Performance.Sides[model.HotSide].Volume, StringTable.Get(24497), out string hotVolume);
            FormatValue(output.Performance.Sides[model.ColdSide].Volume, StringTable.Get(24497), out string coldVolume);
            string volumeUnit = Volume.ToString(ActiveUnitSystem.DefaultVolume);

            report.Section.AddValues(FooterKey.Volumes, new string[] { Localizer.LocalizedText359, volumeUnit, hotVolume, coldVolume });
        }

        string massUnit = Mass.ToString(ActiveUnitSystem.DefaultMass);

        // Masses are formatted from form controls with a mass-specific format string, not the
        // general numeric format.
        FormatValue(form.shellMassControl, StringTable.Get(46052), out string shellMass);
        FormatValue(form.tubeMassControl, StringTable.Get(46052), out string tubeMass);

        // Modular double units show only shell mass, under the first part of the slash-separated
        // label, for example "X/Y" gives "X"; all others show both masses under the full label.
        if (model.IsDoubleUnit && output.Selection.ModelComb.IsModularModel)
        {
            List<string> weightLabels = Localizer.LocalizedText380.Split('/').ToList();

            report.Section.AddValues(FooterKey.Weights, new string[] { weightLabels.ElementAt(0), massUnit,
                string.Format(StringTable.Get(36048), shellMass) });
        }
        else
        {
            report.Section.AddValues(FooterKey.Weights, new string[] { Localizer.LocalizedText380, massUnit,
                string.Format(StringTable.Get(45983), shellMass, tubeMass) });
        }

        report.Section.AddValues(FooterKey.EngineeringStandard, new string[] { Localizer.LocalizedText381,
            model.EngineeringStandard.description });

        if (options.ShowCeCategory)
        {
            // Both design pressures are compared after converting to the absolute database unit,
            // but the original, unconverted pressure of the larger side is kept.
            Pressure highestPressure = model.SideInputs[0].DesignPressure.Convert(Pressure.DatabaseUOMAbsolute)
                > model.SideInputs[1].DesignPressure.Convert(Pressure.DatabaseUOMAbsolute)
                ? model.SideInputs[0].DesignPressure : model.SideInputs[1].DesignPressure;

            // Classification uses both fluids with their operating pressures, the sum of both side
            // volumes and the highest design pressure.
            CeCategory category = CeCategoryClassifier.ClassifyFluidPair(
                model.SideInputs[0].Fluid, model.SideInputs[0].OperatingPressure,
                model.SideInputs[1].Fluid, model.SideInputs[1].OperatingPressure,
                output.Performance.Sides[0].Volume + output.Performance.Sides[1].Volume,
                highestPressure, false);

            Module module;

            // SEP, Category 1 and Category 2 map directly to a module; any other category goes
            // through the plate acceptability check, choosing B_D when acceptable and G otherwise.
            if (category == CeCategory.SEP)
            {
                module = Module.SEP;
            }
            else if (category == CeCategory.Category1)
            {
                module = Module.A;
            }
            else if (category == CeCategory.Category2)
            {
                module = Module.A1;
            }
            else
            {
                bool plateAcceptable = IsPlateAcceptable(output, model, highestPressure);

                if (plateAcceptable)
                {
                    module = Module.B_D;
                }
                else
                {
                    module = Module.G;
                }
            }

            // Welded models show only the category name under their own label; other models show
            // category and module together.
            if ((modelType & ModelType2.Welded) == ModelType2.Welded)
            {
                string categoryLabel = StringTable.Get(47063);

                report.Section.AddValues(FooterKey.CeCategory, new string[] { categoryLabel,
                    string.Format(StringTable.Get(47088), CeCategoryClassifier.CategoryName(category)) });
            }
            else
            {
                report.Section.AddValues(FooterKey.CeCategory, new string[] { Localizer.LocalizedText029,
                    string.Format(StringTable.Get(47097), CeCategoryClassifier.CategoryName(category),
                        CeCategoryClassifier.ModuleName(module)) });
            }
        }

        // Remarks are added only for PW-or-SM models that are not shell model 42 and not of the
        // HPW family; modular double units get a different remark text from all other such models.
        if (output.Selection.ModelComb.Model.IsPWOrSM && !isShellModel42
            && !output.Selection.ModelComb.Model.FamilyCode.Code.Equals(FamilyCodes.HPW))
        {
            if (model.IsDoubleUnit && output.Selection.ModelComb.IsModularModel)
            {
                report.Section.AddValues(FooterKey.Remarks, new string[] { StringTable.Get(47112), StringTable.Get(47120) });
            }
            else
            {
                report.Section.AddValues(FooterKey.Remarks, new string[] { StringTable.Get(47112), StringTable.Get(47124) });
            }
        }
    }
}
