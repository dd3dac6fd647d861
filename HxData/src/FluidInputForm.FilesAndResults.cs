/*
 * Loads and saves multi-component fluid definitions as XML, and fills the results grid with
 * property rows across the fluid's temperature range. LoadFluidFile works out which of two
 * serialized formats a file holds and converts the older one to MultiComponentFluid2. It then
 * turns stored pressure and temperatures from database units into the saved display units and
 * passes the built fluid to LoadFluid. SaveFluidFile writes the form's multiCompFluid back in the
 * newer format. FillResultsGrid picks report temperatures from the count or interval controls,
 * writes the count or step it used back into them, and builds each row through
 * GetFluidPropertyResult.
 */
using System;
using CustomForms;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using Fluids;
using System.Linq;
using System.Collections.Generic;
using System.Data;
using System.Drawing.Imaging;
using System.Drawing.Design;
using CustomCommon.Conversion;
using IxdeTec;
using Measurements;
using Measurements.UnitSystems;

public partial class FluidInputForm : CustomInputForm
{

    private void LoadFluidFile(string fileToOpen)
    {
        // The file is opened outside the try block, so a missing or locked file throws to the
        // caller instead of reaching the error message box.
        using (var inFile = File.OpenRead(fileToOpen))
        {
            try
            {
                bool isMultiComp = false;
                // The newer format is tested first and the older one only if that fails; `type`
                // ends up as the format the file matched.
                Type type = typeof (MultiComponentFluid2);

                using (XmlReader reader = XmlReader.Create(inFile))
                {
                    XmlSerializer xmlSerializer = new XmlSerializer(type);
                    // CanDeserialize only checks whether the reader's root element fits the type,
                    // so the document is not deserialized here.
                    isMultiComp = xmlSerializer.CanDeserialize(reader);

                    if (!isMultiComp)
                    {
                        type = typeof (MultiComponentFluid);
                        xmlSerializer = new XmlSerializer(type);
                        isMultiComp = xmlSerializer.CanDeserialize(reader);
                    }
                }

                if (isMultiComp)
                {
                    // The XmlReader has already read from the stream during the format checks, so
                    // the stream is rewound before the real deserialization starts from the
                    // beginning.
                    inFile.Position = 0;

                    XmlSerializer oSerializer = new XmlSerializer(type);

                    MultiComponentFluid2 FluidReader;

                    if (type == typeof (MultiComponentFluid2))
                    {
                        FluidReader = (MultiComponentFluid2) oSerializer.Deserialize(inFile);
                    }
                    else
                    {
                        // The older format is copied field by field into MultiComponentFluid2.
                        // CeFluidGroup and MultiComponentResultRaw are not among the copied
                        // fields, so later steps see whatever values the new object starts with.
                        MultiComponentFluid SerialFluid = (MultiComponentFluid) oSerializer.Deserialize(inFile);

                        FluidReader = new MultiComponentFluid2
                        {
                            MultiComponentResult = SerialFluid.MultiComponentResult,
                            FluidName = SerialFluid.FluidName,
                            MultiComponent = SerialFluid.MultiComponent,
                            TotalComposition = SerialFluid.TotalComposition,
                            OperPressureEnumValue = SerialFluid.OperPressureEnumValue,
                            MinTempEnumValue = SerialFluid.MinTempEnumValue,
                            MaxTempEnumValue = SerialFluid.MaxTempEnumValue
                        };
                    }
                    // Pressure is stored in the database's absolute unit. The value is converted
                    // into the unit recorded in OperPressureEnumValue, so the fluid shows the unit
                    // it was saved with.
                    Pressure operPress = new Pressure((PressureType) FluidReader.OperPressureEnumValue);
                    operPress.Value = Pressure.Convert(Pressure.DatabaseUOMAbsolute,
                                                       operPress.MeasurementUOM,
                                                       FluidReader.MultiComponent.OperPressure);

                    CeFluidGroup ceFluidGroup = FluidReader.CeFluidGroup.HasValue
                                                    ? (CeFluidGroup) FluidReader.CeFluidGroup.Value
                                                    : CeFluidGroup.NotSet;

                    // A file without a group, or with NotSet, loads as NonDangerousMedia, so the
                    // loaded fluid always has a concrete group.
                    if (ceFluidGroup == CeFluidGroup.NotSet)
                    {
                        ceFluidGroup = CeFluidGroup.NonDangerousMedia;
                    }

                    Temperature maxTemp = new Temperature((TemperatureType) FluidReader.MaxTempEnumValue); ;
                    Temperature minTemp = new Temperature((TemperatureType) FluidReader.MinTempEnumValue); ;

                    // Both temperature limits are stored in the database unit and converted into
                    // their own saved units, which may differ between min and max.
                    maxTemp.Value = Temperature.Convert(Temperature.GetDatabaseUOM(),
                                                        maxTemp.MeasurementUOM,
                                                        FluidReader.MultiComponent.MaxTemp);
                    minTemp.Value = Temperature.Convert(Temperature.GetDatabaseUOM(),
                                                        minTemp.MeasurementUOM,
                                                        FluidReader.MultiComponent.MinTemp);

                    // A computed result selects the MultiCompFluid path; without one, the raw
                    // result is used to build a MultiCompFluidRaw. Both paths end in LoadFluid.
                    if (FluidReader.MultiComponentResult != null)
                    {
                        MultiCompFluid MultiComponent = MultiCompFluid.CreateFluid(FluidReader.MultiComponentResult,
                                                                                    FluidReader.FluidName,
                                                                                    operPress,
                                                                                    minTemp,
                                                                                    maxTemp,
                                                                                    FluidReader.MultiComponent.Components,
                                                                                    FluidReader.TotalComposition,
                                                                                    FluidReader.MultiComponent.IsMolar,
                                                                                    FluidReader.MultiComponent.PackageNameLiq,
                                                                                    FluidReader.MultiComponent.PackageNameVap,
                                                                                    FluidReader.MultiComponent.IsSinglePhase,
                                                                                    ceFluidGroup);

                        LoadFluid(MultiComponent);
                    }
                    else
                    {
                        MultiCompFluidRaw MultiComponentResult = MultiCompFluidRaw.CreateFluid(FluidReader.MultiComponentResultRaw,
                                                                                                      FluidReader.FluidName,
                                                                                                      operPress,
                                                                                                      minTemp,
                                                                                                      maxTemp,
                                                                                                      FluidReader.MultiComponent.Components,
                                                                                                      FluidReader.TotalComposition,
                                                                                                      FluidReader.MultiComponent.IsMolar,
                                                                                                      FluidReader.MultiComponent.PackageNameLiq,
                                                                                                      FluidReader.MultiComponent.PackageNameVap,
                                                                                                      FluidReader.MultiComponent.IsSinglePhase,
                                                                                                      ceFluidGroup);
                        LoadFluid(MultiComponentResult);
                    }
                }
                else
                {
                    // Reached when neither serializer type accepts the root element, so nothing is
                    // loaded.
                    MessageBox.Show("No multi-component if xml", "Fluid File");
                }
            }
            catch (Exception ex)
            {
                // Any failure during deserialization, unit conversion or LoadFluid is reported and
                // then shown to the user as an invalid file; the method then returns with nothing
                // loaded.
                ErrorReporter.ReportExceptionWithSubject(ex, "Error opening xml-fluid file.");
                MessageBox.Show("Invalid xml-file", "Fluid File");
            }
        }
    }

    /// <summary>
    /// Event handler that exports the current fluid in the MultiComponentFluid2 format only, so
    /// files from the older format are upgraded when saved again.
    /// </summary>
    private void SaveFluidFile(object sender, EventArgs e)
    {
        string ExportFilePath = string.Empty;

        using (SaveFileDialog saveFileDialog = new SaveFileDialog())
        {
            saveFileDialog.AddExtension = true;
            saveFileDialog.Filter = "XML files (*.xml)|*.xml";
            saveFileDialog.DefaultExt = ".xml";
            saveFileDialog.OverwritePrompt = true;
            saveFileDialog.Title = "Export XML File";

            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                ExportFilePath = saveFileDialog.FileName;
            }
        }

        // The path stays empty when the dialog is cancelled, and then nothing is written.
        if (ExportFilePath.Length > 0)
        {
            MultiComponentFluid2 SerialFluid = multiCompFluid.GetSerializableFluid();

            // The name and the selected group replace those from GetSerializableFluid only when
            // the name box has text. An empty box keeps both values as returned.
            if (fluidNameBox.TextLength > 0)
            {
                SerialFluid.FluidName = fluidNameBox.Text;
                SerialFluid.CeFluidGroup = (int) (fluidGroupSelector.SelectedItem as CeFluidGroupItem).CeFluidGroup;
            }

            // File.Create truncates an existing file; the dialog's OverwritePrompt has already
            // asked the user before this point.
            using (var fileToExportInto = File.Create(ExportFilePath))
            {
                XmlSerializer oSerializer = new XmlSerializer(typeof (MultiComponentFluid2));
                oSerializer.Serialize(fileToExportInto, SerialFluid);
            }
        }
    }

    /// <summary>
    /// Builds the results grid for a fluid. A null fluid, an unusable interval or any exception
    /// leaves the grid empty.
    /// </summary>
    private void FillResultsGrid(IMultiCompFluid theFluid)
    {
        if (theFluid == null)
        {
            resultsGrid.DataSource = null;
            return;
        }
        try
        {
            // Decimal places used when rounding vapor quality; non-raw fluids keep 3.
            int roundVaporQualityPrecision = 3;
            if (theFluid is MultiCompFluidRaw && (theFluid as MultiCompFluidRaw).BulkProperties.Count > 0)
            {
                MultiCompFluidRaw multiCompFluidRaw = theFluid as MultiCompFluidRaw;

                // Finds the fewest decimals, from 3 to 5, at which every rounded YBulk is
                // distinct, meaning the average group size is 1. For example, YBulk 0.1231 and
                // 0.1234 share one group at 3 decimals (average 2) and split at 4, so the
                // precision becomes 4. If no precision up to 5 separates them, the loop exits with
                // 6.
                for (roundVaporQualityPrecision = 3; roundVaporQualityPrecision < 6; roundVaporQualityPrecision++)
                {
                    double averageBulkResultRounded = multiCompFluidRaw.BulkProperties.GroupBy(p => Math.Round(p.YBulk, roundVaporQualityPrecision)).Select(g => g.Count()).Average();

                    if (averageBulkResultRounded == 1)
                    {
                        break;
                    }
                }
            }

            int CalcPoints = (int) intervalInput.Value;
            double tempInc;
            // With countRadio checked, the point count comes from the temperature interval in
            // intervalInput2, not from intervalInput.
            if (countRadio.Checked)
            {
                var selectedInterval = intervalInput2.SelectedTemperatureInterval;
                // An interval that is missing or open gives no step, so the grid is cleared.
                if (selectedInterval == null || selectedInterval.IsValueOpen)
                {
                    resultsGrid.DataSource = null;
                    return;
                }

                double temp = theFluid.GetMaxTemp().Convert(TemperatureType.Celsius) -
                              theFluid.GetMinTemp().Convert(TemperatureType.Celsius);
                // Provisional step; every branch below that does not return replaces it.
                tempInc = (temp) / (CalcPoints - 1);

                if (selectedInterval.Convert(TemperatureIntervalType.Celsius) <= 0)
                {
                    resultsGrid.DataSource = null;
                    return;
                }

                // Number of points is the span divided by the interval. For example, a 100 °C span
                // with a 7 °C interval gives Math.Round(14.29) = 14; inside the control's limits
                // the 7 °C step is kept.
                CalcPoints = (int) Math.Round(temp / selectedInterval.Convert(TemperatureIntervalType.Celsius));

                // When the count is clamped to the control's limits, the step is recomputed to
                // spread the clamped count evenly. If Maximum were 50 and the interval 1 °C over
                // 100 °C, 100 points would become 50 with a step of 100/49 ≈ 2.04 °C.
                if (CalcPoints > intervalInput.Maximum)
                {
                    CalcPoints = (int) intervalInput.Maximum;
                    tempInc = (temp) / (CalcPoints - 1);
                }
                else if (CalcPoints < intervalInput.Minimum)
                {
                    CalcPoints = (int) intervalInput.Minimum;
                    tempInc = (temp) / (CalcPoints - 1);
                }
                else
                {
                    tempInc = selectedInterval.Convert(TemperatureIntervalType.Celsius);
                }
            }
            else
            {
                // In interval mode the step divides the span into CalcPoints - 1 gaps, so 11
                // points over 100 °C gives a 10 °C step. A count of 1 makes the double division
                // infinite, and only the minimum and maximum are reported.
                tempInc = (theFluid.GetMaxTemp().Convert(TemperatureType.Celsius) -
                           theFluid.GetMinTemp().Convert(TemperatureType.Celsius)) / (CalcPoints - 1);
            }

            List<Temperature> reportTemperature = new List<Temperature>();
            Temperature dewTemp = theFluid.GetDewTemperature();
            Temperature bubTemp = theFluid.GetBubTemperature();

            double tempCurr = theFluid.GetMinTemp().Convert(TemperatureType.Celsius);
            // The comparison is strict, so the maximum is never added inside the loop; it is
            // appended once afterwards, even when the steps do not land on it.
            while (tempCurr < theFluid.GetMaxTemp().Convert(TemperatureType.Celsius))
            {
                Temperature currTemp = new Temperature(TemperatureType.Celsius, tempCurr);

                bool addCurrTemp = true;
                // Isothermal fluids skip every temperature from the dew temperature up to the
                // bubble temperature, inclusive. For other fluids, points below the dew
                // temperature are dropped when the minimum vapor quality is above 0, and points
                // above the bubble temperature are dropped when the maximum vapor quality is below
                // 1.
                if (theFluid.IsIsoThermal)
                {
                    if (currTemp >= dewTemp && currTemp <= bubTemp)
                    {
                        addCurrTemp = false;
                    }
                }
                else if (currTemp < dewTemp && theFluid.MinVaporQuality.Value > 0)
                {
                    addCurrTemp = false;
                }
                else if (currTemp > bubTemp && theFluid.MaxVaporQuality.Value < 1)
                {
                    addCurrTemp = false;
                }

                if (addCurrTemp)
                {
                    reportTemperature.Add(currTemp);
                }

                tempCurr += tempInc;
            }

            reportTemperature.Add(theFluid.GetMaxTemp().Clone());

            // Writes back the count or step that was actually used. The count is kept within
            // Minimum and Maximum because NumericUpDown.Value throws when set outside them.
            if (countRadio.Checked)
            {
                // The written count includes the appended maximum and leaves out filtered points,
                // so it can differ from CalcPoints. Dew and bubble points added later are not
                // counted.
                intervalInput.Value = reportTemperature.Count > intervalInput.Maximum
                                             ? intervalInput.Maximum
                                             : Math.Max(reportTemperature.Count, intervalInput.Minimum);
            }
            else if (intervalRadio.Checked)
            {
                // The step is in °C and is converted into the unit selected in the control before
                // rounding to two decimals.
                intervalInput2.Value =
                    Math.Round(TemperatureInterval.Convert(TemperatureIntervalType.Celsius,
                                                   intervalInput2.SelectedTemperatureIntervalType,
                                                   tempInc), 2);
            }

            List<FluidPropertyResult> reportFluids = new List<FluidPropertyResult>();
            UnitSystem unitSystem = UnitSystem.CreateInstance(AppSettings.UnitSystemName);

            // Single-phase fluids get neither the dew and bubble points nor the vapor-quality
            // sweep below.
            if (!theFluid.IsSinglePhase)
            {
                if (!theFluid.IsIsoThermal)
                {
                    //force dew and bubble to be displayed
                    if (!reportTemperature.Contains(dewTemp))
                    {
                        reportTemperature.Add(dewTemp.Clone());
                    }
                    if (!reportTemperature.Contains(bubTemp))
                    {
                        reportTemperature.Add(bubTemp.Clone());
                    }
                }
                else
                {
                    //add ph frac between min and max on iso-thermal fluids
                    double NumPts = 20;

                    double vaporQualityIncrement =
                        (theFluid.MaxVaporQuality.Convert(VaporFractionType.Molar, theFluid) -
                         theFluid.MinVaporQuality.Convert(VaporFractionType.Molar, theFluid)) / NumPts;
                    // The loop includes both ends, giving NumPts + 1 = 21 rows. For a quality
                    // range of 0 to 1 the increment is 0.05, giving 0, 0.05, …, 1.
                    for (int i = 0; i <= NumPts; i++)
                    {
                        VaporFraction phFrac = new VaporFraction(VaporFractionType.Molar,
                                                                 theFluid.MinVaporQuality.Convert(
                                                                     VaporFractionType.Molar, theFluid) +
                                                                 (i * vaporQualityIncrement));

                        Temperature temp = theFluid.GetTemperature(phFrac);
                        // Only the exact end qualities 0 and 1 ask the six-argument overload to
                        // round; interior sweep points do not.
                        bool roundVaporQuality = (phFrac.Value == 0 || phFrac.Value == 1);

                        FluidPropertyResult newRow = GetFluidPropertyResult(theFluid, unitSystem, temp, phFrac, roundVaporQuality, roundVaporQualityPrecision);
                        reportFluids.Add(newRow);
                    }
                }
            }

            foreach (Temperature currTemp in reportTemperature)
            {
                // Each temperature row gets its vapor quality from the fluid. The five-argument
                // overload decides the rounding flag from that quality and the dew and bubble
                // temperatures.
                VaporFraction phFrac = theFluid.GetVaporQuality(currTemp);

                FluidPropertyResult newRow = GetFluidPropertyResult(theFluid, unitSystem, currTemp, phFrac, roundVaporQualityPrecision);
                reportFluids.Add(newRow);
            }

            // Rows from the sweep and from the temperature list are merged by temperature, with
            // equal TempC values ordered by PhFrac. ToList is needed because the grid binds to a
            // list, not to a lazy sequence.
            IOrderedEnumerable<FluidPropertyResult> FluidList = reportFluids.OrderBy(r => r.TempC).ThenBy(r => r.PhFrac);
            resultsGrid.DataSource = FluidList.ToList();
        }
        catch
        {
            MessageBox.Show("Error calculating", "Error");
            resultsGrid.DataSource = null;
        }
    }

    /// <summary>
    /// The int parameter is the rounding precision passed straight through; the bool for the
    /// six-argument overload is worked out here.
    /// </summary>
    private static FluidPropertyResult GetFluidPropertyResult(IMultiCompFluid fluid, UnitSystem unitSystem, Temperature temp,
                                                       VaporFraction phFrac, int roundVaporQuality)
    {
        Temperature dewTemp = fluid.GetDewTemperature();
        Temperature bubTemp = fluid.GetBubTemperature();
        // Molar vapor quality is rounded to two decimals only for this test, while the unrounded
        // phFrac is passed on. For example, 0.004 rounds to 0 and 0.996 rounds to 1.
        double result = Math.Round(phFrac.Convert(VaporFractionType.Molar, fluid), 2);

        bool useEvenPrecision = false;

        // The flag is set only when the rounded quality is 0 at exactly the dew temperature, or 1
        // at exactly the bubble temperature; every other pairing leaves it false.
        if (result == 0 && temp == dewTemp)
        {
            useEvenPrecision = true;
        }
        else if (result == 1 && temp == bubTemp)
        {
            useEvenPrecision = true;
        }

        return GetFluidPropertyResult(fluid, unitSystem, temp, phFrac, useEvenPrecision, roundVaporQuality);
    }
}
