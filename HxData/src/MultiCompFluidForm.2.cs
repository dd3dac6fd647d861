/*
 * Reads and writes multi-component fluid XML files for the form, and fills its results grid with
 * property rows across the fluid's temperature range. LoadFluid checks a file against the current
 * serializable type and then a legacy one, and converts legacy data up to the current type. It
 * then turns the stored database-unit pressure and temperatures into measurement objects and hands
 * a built fluid to another LoadFluid overload. SaveFluid2 always writes the current serializable
 * type, so files it saves pass the first check when loaded again. RefreshResults builds a
 * temperature list from either a point count or an interval, adds phase-boundary points, and
 * passes each point through GetFluidPropertyResult before the rows are sorted into the grid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using IxdeTec;
using CustomForms;
using Measurements;
using Measurements.UnitSystems;
using File = System.IO.File;
using Stream = System.IO.Stream;
using System.Xml;
using Fluids;

public partial class MultiCompFluidForm : CustomInputForm {
	
	/// <summary>
	/// The file is opened outside the try, so a missing or locked path throws to the caller instead
	/// of showing the message below. Failures while reading, parsing or building the fluid are
	/// reported and shown to the user.
	/// </summary>
	private void LoadFluid(string path) {
        using (Stream stream = System.IO.File.OpenRead(path)) {
            try { Fluids.MultiComponentFluid2 converted;
                bool canRead = false;
                Type fluidType = typeof(MultiComponentFluid2);

                // XmlReader.Create leaves the underlying stream open by default, so the stream can
                // be rewound and read again after this reader is disposed.
                using (System.Xml.XmlReader reader = System.Xml.XmlReader.Create(stream)) {
                    {
                        XmlSerializer probe = new XmlSerializer(fluidType);
                        canRead = probe.CanDeserialize(reader);
                    }

                    // A file that fails the current type's check is tried against the legacy root
                    // type. If both checks fail, canRead stays false and only an error message is
                    // shown.
                    if (!canRead) {
                        fluidType = typeof(MultiComponentFluid);
                        XmlSerializer probe = new XmlSerializer(fluidType);
                        canRead = probe.CanDeserialize(reader);
                    }
                }

                if (canRead) {
                    ///Deserialize to our type.
                    stream.Position = 0;
                    // The stream is rewound on the line above because the checks have already read
                    // from it.
                    XmlSerializer serializer = new XmlSerializer(fluidType);
                    MultiComponentFluid2 fluidData = null;

                    if (fluidType == typeof(MultiComponentFluid2)) {
                        fluidData = (MultiComponentFluid2)serializer.Deserialize(stream);
                    }
                    else {
                        // CeFluidGroup is not copied during conversion, so it stays null. The
                        // group below then falls back to NonDangerousMedia.
                        MultiComponentFluid legacy = (MultiComponentFluid)serializer.Deserialize(stream);
                        converted = new Fluids.MultiComponentFluid2();
                        converted.MultiComponentResult = legacy.MultiComponentResult;
                        converted.OperPressureEnumValue = legacy.OperPressureEnumValue;
                        converted.FluidName = legacy.FluidName;
                        converted.MultiComponent = legacy.MultiComponent;
                        converted.MinTempEnumValue = legacy.MinTempEnumValue;
                        converted.MaxTempEnumValue = legacy.MaxTempEnumValue;
                        converted.TotalComposition = legacy.TotalComposition;
                        fluidData = converted;
                    }

                    // Stored values are in database units. Pressure is converted from the database
                    // absolute unit into the unit of the pressure type saved in the file, and both
                    // temperatures follow the same pattern.
                    Measurements.Pressure pressure = new Measurements.Pressure((Measurements.PressureType)fluidData.OperPressureEnumValue);

                    pressure.Value = Measurements.Pressure.Convert(Measurements.Pressure.DatabaseUOMAbsolute,
                        pressure.MeasurementUOM, fluidData.MultiComponent.OperPressure);
                                      
                    Measurements.Temperature maxTemp = new Measurements.Temperature((Measurements.TemperatureType)fluidData.MaxTempEnumValue);
                    Measurements.Temperature minTemp = new Measurements.Temperature((Measurements.TemperatureType)fluidData.MinTempEnumValue);
          
                    minTemp.Value = Measurements.Temperature.Convert(Measurements.Temperature.GetDatabaseUOM(), minTemp.MeasurementUOM,
                            fluidData.MultiComponent.MinTemp);

                    maxTemp.Value = Measurements.Temperature.Convert(Measurements.Temperature.GetDatabaseUOM(), maxTemp.MeasurementUOM,
                            fluidData.MultiComponent.MaxTemp);
                    
                    Fluids.CeFluidGroup ceGroup;

                    // A missing group and an explicit NotSet both end up as NonDangerousMedia, so
                    // the built fluid never receives NotSet.
                    if (fluidData.CeFluidGroup != null) {
                        ceGroup = (Fluids.CeFluidGroup)fluidData.CeFluidGroup.Value;
                    }
                    else {
                        ceGroup = Fluids.CeFluidGroup.NotSet;
                    }

                    if (ceGroup == Fluids.CeFluidGroup.NotSet) {
                        ceGroup = Fluids.CeFluidGroup.NonDangerousMedia;
                    }

                    // Files with processed results build a MultiCompFluid; otherwise the raw
                    // results feed a MultiCompFluidRaw, and every other argument stays the same.
                    // Both fluids go to the LoadFluid overload that takes a fluid object.
                    if (fluidData.MultiComponentResult != null) {
                        Fluids.MultiCompFluid fluid = Fluids.MultiCompFluid.CreateFluid(fluidData.MultiComponentResult, fluidData.FluidName, pressure, minTemp, maxTemp,
                            fluidData.MultiComponent.Components, fluidData.TotalComposition, fluidData.MultiComponent.IsMolar, fluidData.MultiComponent.PackageNameLiq,
                            fluidData.MultiComponent.PackageNameVap, fluidData.MultiComponent.IsSinglePhase, ceGroup);

                        LoadFluid(fluid);
                    }
                    else {
                        Fluids.MultiCompFluidRaw rawFluid = Fluids.MultiCompFluidRaw.CreateFluid(fluidData.MultiComponentResultRaw, fluidData.FluidName, pressure, minTemp, maxTemp,
                            fluidData.MultiComponent.Components, fluidData.TotalComposition, fluidData.MultiComponent.IsMolar, fluidData.MultiComponent.PackageNameLiq,
                            fluidData.MultiComponent.PackageNameVap, fluidData.MultiComponent.IsSinglePhase, ceGroup);

                        LoadFluid(rawFluid);
                    }
                }
                else {
                    MessageBox.Show("Invalid or unsupported fluid file to open.", "");
                }

            }
            catch (Exception ex) {
                ErrorReporter.Report(ex, "ol.MFluidForm.Open");
                MessageBox.Show("Fluid file could not be opened.", "");
            }
        } 
	}
	
	/// <summary>
	/// Cancelling the dialog leaves fileName empty, so nothing is written. The dialog's overwrite
	/// prompt is the only step before File.Create replaces an existing file.
	/// </summary>
	private void SaveFluid2(object sender, EventArgs e) {
        string fileName = string.Empty;

        using (SaveFileDialog dialog = new SaveFileDialog()) {
            dialog.Title = "Save Fluid";
            dialog.Filter = "Fluid " + Fluid.ExtensionWithPeriod + "|" + "*" + Fluid.ExtensionWithPeriod;
            dialog.DefaultExt = Fluid.Extension;
            dialog.AddExtension = true;
            dialog.OverwritePrompt = true;
            
            if (dialog.ShowDialog() == DialogResult.OK) {
                fileName = dialog.FileName;
            }
        }
        
        if (fileName.Length > 0) {
            MultiComponentFluid2 fluidData = currentFluid.GetSerializableFluid();
            
            // The form's name and group replace the serialized values only when the name box has
            // text. With an empty box, both keep what GetSerializableFluid returned.
            if (fluidNameBox.TextLength > 0) {
                fluidData.FluidName = fluidNameBox.Text;
                fluidData.CeFluidGroup = (int)(ceGroupSource.SelectedEntry as CeFluidGroupItem).CeFluidGroup;
            }

            using (Stream stream = System.IO.File.Create(fileName)) {
                XmlSerializer serializer = new XmlSerializer(typeof(Fluids.MultiComponentFluid2));
                serializer.Serialize(stream, fluidData);
            }
        }
	}
	
	/// <summary>
	/// The grid is cleared for a null fluid or an unusable interval. Any exception while computing
	/// shows a message and also clears the grid.
	/// </summary>
	private void RefreshResults(Fluids.IMultiCompFluid fluid) {
        try {
            if (fluid == null) {
                resultsGrid.DataSource = null;
                return;
            }

            // decimalPlaces is passed to GetFluidPropertyResult as its rounding argument.
            int decimalPlaces = 3;

            if (fluid is MultiCompFluidRaw && (fluid as MultiCompFluidRaw).BulkProperties.Count > 0) {
                MultiCompFluidRaw rawFluid = fluid as MultiCompFluidRaw;
                decimalPlaces = 3;
              
                // Each group has at least one entry, so the average is 1 only when no two bulk
                // properties share a temperature. The grouping does not use decimalPlaces, so the
                // loop either stops at 3 or counts up to 6.
                while (decimalPlaces < 6) {
                    IEnumerable<int> groupCounts = rawFluid.BulkProperties.GroupBy(property => property.TemperatureC).Select(group => group.Count());
                    
                    double averageCount = groupCounts.Average();

                    if (averageCount == 1) {
                        break;
                    }
                    else {
                        decimalPlaces += 1;
                    }

                }

            }

            int pointCount = (int)pointCountInput.Value;

            double temperatureSpan = fluid.GetMaxTemp().Convert(TemperatureType.Celsius) - fluid.GetMinTemp().Convert(TemperatureType.Celsius);
            double interval;

            // When countModeRadio is checked, the interval control drives the calculation and the
            // point count is derived from it. Otherwise the point count input drives it and the
            // interval is derived.
            if (countModeRadio.Checked) {
                if (intervalControl.SelectedTemperatureInterval == null) {
                    resultsGrid.DataSource = null;
                    return;
                }

                if (intervalControl.SelectedTemperatureInterval.IsValueOpen) {
                    resultsGrid.DataSource = null;
                    return;
                }

                if (intervalControl.SelectedTemperatureInterval.Convert(TemperatureIntervalType.Celsius) <= 0) {
                    resultsGrid.DataSource = null;
                    return;
                }
                else {
                    // Example: a 100 °C span with a 7 °C interval gives Math.Round(14.29) = 14
                    // points. If that count is outside the input's limits, it is clamped and the
                    // interval becomes span / (count - 1), so the points still cover the range.
                    pointCount = (int)Math.Round(temperatureSpan / intervalControl.SelectedTemperatureInterval.Convert(TemperatureIntervalType.Celsius));

                    if (pointCount > pointCountInput.Maximum) {
                        pointCount = (int)pointCountInput.Maximum;
                        interval = temperatureSpan / (pointCount - 1);
                    }
                    else if (pointCount < pointCountInput.Minimum) {
                        pointCount = (int)pointCountInput.Minimum;
                        interval = temperatureSpan / (pointCount - 1);
                    }
                    else {
                        interval = intervalControl.SelectedTemperatureInterval.Convert(TemperatureIntervalType.Celsius);
                    }
                }
            }
            else {
                // Example: 11 points over a 100 °C span give a 10 °C step, counting both ends.
                interval = temperatureSpan / (pointCount - 1);
            }
            
            List<Measurements.Temperature> temperatures = new List<Measurements.Temperature>();
            Measurements.Temperature dewTemp = ((FluidProperties)fluid).GetDewTemperature();
            Measurements.Temperature bubTemp = ((FluidProperties)fluid).GetBubTemperature();
            double tempC = fluid.GetMinTemp().Convert(TemperatureType.Celsius);
            
            // Points run from the minimum up to, but not including, the maximum; the maximum
            // itself is appended after the loop.
            while (tempC < fluid.GetMaxTemp().Convert(TemperatureType.Celsius)) {
                Measurements.Temperature temp = new Measurements.Temperature(TemperatureType.Celsius, tempC);
                bool include = true;

                // Isothermal fluids drop points from the dew to the bubble temperature, inclusive.
                // Other fluids drop points below dew when the minimum vapor quality is above 0,
                // and points above bubble when the maximum is below 1.
                if (fluid.IsIsoThermal) {
                    if (temp >= dewTemp && temp <= bubTemp) {
                        include = false;
                    }
                }
                else {
                    if (temp < dewTemp && fluid.MinVaporQuality.Value > 0) {
                        include = false;
                    }
                    else if (temp > bubTemp && fluid.MaxVaporQuality.Value < 1) {
                        include = false;
                    }
                }

                if (include) {
                    temperatures.Add(temp);
                }

                tempC += interval;
            }
            
            temperatures.Add(fluid.GetMaxTemp().Clone());

            if (countModeRadio.Checked) {
                // The count written back includes the appended maximum but not the dew and bubble
                // points added later. It is kept within the input's Minimum and Maximum.
                pointCountInput.Value = (temperatures.Count > pointCountInput.Maximum) ? pointCountInput.Maximum : Math.Max(temperatures.Count, pointCountInput.Minimum);
            }
            else if (intervalModeRadio.Checked) {
                // The derived interval is written back in the user's selected interval unit,
                // rounded to two decimals.
                intervalControl.Value = Math.Round(Measurements.TemperatureInterval.Convert(Measurements.TemperatureIntervalType.Celsius, intervalControl.SelectedTemperatureIntervalType, interval), 2);
            }

            List<IxdeTec.FluidPropertyResult> results = new List<IxdeTec.FluidPropertyResult>();
            UnitSystem unitSystem = UnitSystem.CreateInstance(AppSettings2.UnitSystem);

            // Single-phase fluids get no extra points beyond the temperature list.
            if (!fluid.IsSinglePhase) {
                if (!fluid.IsIsoThermal) {
                    // Dew and bubble temperatures are added as their own rows unless the list
                    // already contains them, so the grid shows the phase boundaries.
                    if (!temperatures.Contains(dewTemp)) {
                        temperatures.Add(dewTemp.Clone());
                    }

                    if (!temperatures.Contains(bubTemp)) {
                        temperatures.Add(bubTemp.Clone());
                    }
                }
                else {
                    // Isothermal fluids are sampled by vapor quality instead: steps 0 through 20
                    // give 21 rows. Example: a minimum of 0 and a maximum of 1 molar give
                    // qualities 0, 0.05, ... 1.
                    double stepCount = 20;
                    double qualityStep = (fluid.MaxVaporQuality.Convert(VaporFractionType.Molar, fluid) - fluid.MinVaporQuality.Convert(VaporFractionType.Molar, fluid)) / stepCount;
                    int step = 0;

                    for (; step <= stepCount; step++) {
                        VaporFraction quality = new VaporFraction(VaporFractionType.Molar, fluid.MinVaporQuality.Convert(VaporFractionType.Molar, fluid) + (step * qualityStep));
                        Measurements.Temperature qualityTemp = fluid.GetTemperature(quality);
                        // Here a row is a boundary when its quality is exactly 0 or 1, not by the
                        // temperature test in the five-argument overload.
                        bool isBoundary = (quality.Value == 0 || quality.Value == 1) ? true : false;
                        IxdeTec.FluidPropertyResult result = GetFluidPropertyResult(fluid, unitSystem, qualityTemp, quality, isBoundary, decimalPlaces);
                        results.Add(result);
                    }

                }

            }

            foreach (Measurements.Temperature temp in temperatures) {
                // Every listed temperature, including the added dew and bubble points, gets its
                // quality from the fluid and its boundary flag from the five-argument overload.
                VaporFraction quality = fluid.GetVaporQuality(temp);
                IxdeTec.FluidPropertyResult result = GetFluidPropertyResult(fluid, unitSystem, temp, quality, decimalPlaces);
                results.Add(result);
            }
                      
            // Sorting by temperature, then by quality, merges the isothermal quality rows and the
            // temperature rows into one ordered table.
            var sorted = results.OrderBy(r => r.TempC).ThenBy(r => r.PhFrac);
            resultsGrid.DataSource = sorted.ToList();
        }
        catch {
            MessageBox.Show("Unable to calculate points for the given parameters.", "");
            resultsGrid.DataSource = null;
        }
        
    } 

    /// <summary>
    /// Flags a row as a boundary when its molar vapor fraction, rounded to two places, is 0 at the
    /// dew temperature or 1 at the bubble temperature; for example, 0.004 rounds to 0 and counts.
    /// It then passes the flag to the six-argument overload.
    /// </summary>
    private static IxdeTec.FluidPropertyResult GetFluidPropertyResult(Fluids.IMultiCompFluid fluid, Measurements.UnitSystems.UnitSystem unitSystem, Measurements.Temperature temp, Measurements.VaporFraction phFrac, int roundVaporQuality) {
        Measurements.Temperature dewTemp = ((FluidProperties)fluid).GetDewTemperature();
        Measurements.Temperature bubTemp = ((FluidProperties)fluid).GetBubTemperature();
        bool isBoundary = false;
        double molarFraction = Math.Round(phFrac.Convert(Measurements.VaporFractionType.Molar, fluid), 2);

        if (molarFraction == 0 && temp == dewTemp) {
            isBoundary = true;
        }
        else if (molarFraction == 1 && temp == bubTemp) {
            isBoundary = true;
        }

        return GetFluidPropertyResult(fluid, unitSystem, temp, phFrac, isBoundary, roundVaporQuality);
    }
}
