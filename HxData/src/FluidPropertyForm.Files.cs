/*
 * Loads, imports, saves and edits the custom fluid shown on this form. Opening a file goes two
 * ways: a file whose extension matches a string-table entry is parsed as a small comma-separated
 * table, and any other file is read as XML. XML is first probed against three serializable shapes
 * (CustomFluid, InputFluid, InputFluid2), and the older shapes are converted into a CustomFluid.
 * Saving writes the fluid from BuildFluid as CustomFluid XML. Editing opens FluidPropertiesForm
 * and copies its result back into this form's controls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using CustomForms;
using Fluids;
using HxRemoting.Input;
using Measurements;

public partial class FluidPropertyForm : CustomInputForm
{
    #region Control Event Handlers
    /// <summary>
    /// Runs when the open button is clicked. It picks a file, sends it to the CSV import or to the
    /// XML loader, and returns quietly if the dialog is cancelled or the file no longer exists.
    /// </summary>
    private void OpenFluidFileClicked(object sender, EventArgs e)
    {
        string fileToOpen = string.Empty;

        using (OpenFileDialog fileDialog = new OpenFileDialog()
        {
            Filter = "Hx Custom Fluids (*.hxfluid, *.xml)|*.hxfluid; *.xml",
        })
        {
            if (fileDialog.ShowDialog() == DialogResult.OK)
                fileToOpen = fileDialog.FileName;
        }

        // fileToOpen stays empty when the dialog is not confirmed, so this one test covers both a
        // cancelled dialog and a missing file.
        if (fileToOpen.Length == 0 || !File.Exists(fileToOpen))
            return;

        bool isCsv = false;

        // A comma-separated table is imported; any other file, .xml included, is read as XML.
        if (Path.GetExtension(fileToOpen).Equals(StringTable.GetString(19138), StringComparison.InvariantCultureIgnoreCase))
        {
             isCsv = true;
        }

        if (isCsv)
        {
            ImportFluidsFromCsv(fileToOpen);
            return;
        }

        LoadFluidFile(fileToOpen);
    }

    /// <summary>
    /// Finds which serializer type matches the root of the file, rewinds the stream, deserializes
    /// with that type and displays the result. Any exception thrown while probing, converting or
    /// displaying ends in the same invalid-format message, after the exception is logged.
    /// </summary>
    private void LoadFluidFile(string fileToOpen)
    {
        using (Stream stream = File.OpenRead(fileToOpen))
        {
            {
                try
                {
                    bool canLoadAsNew = false;
                    Type sType = typeof (CustomFluid);

                    // XmlReader.Create leaves CloseInput at false by default, so disposing the
                    // reader leaves the stream open for the second pass below.
                    using (XmlReader xmlReader = XmlReader.Create(stream))
                    {
                        XmlSerializer s = new XmlSerializer(sType);
                        // CanDeserialize only inspects the current element to see whether this
                        // type can read it. Each probe below uses a new serializer but the same
                        // reader, and the first type that matches is kept in sType.
                        canLoadAsNew = s.CanDeserialize(xmlReader);

                        //This else if logic is just to ensure that the correct type is used in the unlikely event
                        //that can deserialize fails
                        if (!canLoadAsNew)
                        {
                            sType = typeof(InputFluid);
                            s = new XmlSerializer(sType);
                            canLoadAsNew = s.CanDeserialize(xmlReader);
                        }

                        //More logic to just double make sure the file has been deserialized 
                        if (!canLoadAsNew)
                        {
                            sType = typeof (InputFluid2);
                            s = new XmlSerializer(sType);
                            canLoadAsNew = s.CanDeserialize(xmlReader);
                        }
                    }

                    if (canLoadAsNew)
                    {
                        //reset the position to the beginning
                        stream.Position = 0;

                        CustomFluid customFluid;

                        // The current format deserializes directly, while the two older formats go
                        // through ConvertInputFluid.
                        if (sType == typeof (CustomFluid))
                            customFluid = DeserializeFluid(stream);
                        else
                            customFluid = ConvertInputFluid(stream, sType);

                        // The XML path passes false to DisplayFluid, while the CSV import passes
                        // true.
                        DisplayFluid(customFluid, false);
                    }
                    else
                    {
                        MessageBox.Show(
                            "Hx failed to import the selected custom fluid.  The selected file has an invalid format.",
                            "Error occurred");
                    }
                }
                catch (Exception exc)
                {
                    ErrorReporter.WriteException(exc, "Failed to read the custom fluid");
                    MessageBox.Show(
                        "Hx failed to import the selected custom fluid.  The selected file has an invalid format.",
                        "Error occurred");
                }
            }
        }
    }

    /// <summary>
    /// Deserializes the stream, read from its current position, as the current CustomFluid format.
    /// </summary>
    private static CustomFluid DeserializeFluid(Stream xmlStream)
    {
        XmlSerializer s = new XmlSerializer(typeof(CustomFluid));
        return (CustomFluid) s.Deserialize(xmlStream);
    }

    /// <summary>
    /// Builds a CustomFluid from an InputFluid or InputFluid2 document. An InputFluid is first
    /// lifted field by field into an InputFluid2, with ceFluidGroup set to 0. The flags, group,
    /// property points and access level are then mapped. Its exceptions reach the catch in
    /// LoadFluidFile.
    /// </summary>
    private static CustomFluid ConvertInputFluid(Stream xmlStream, Type type)
    {
        InputFluid2 input2Fluid;
        XmlSerializer xmlSerializer = new XmlSerializer(type);

        if (type == typeof (InputFluid2))
        {
            input2Fluid = (InputFluid2) xmlSerializer.Deserialize(xmlStream);
        }
        else
        {
            //an earlier format exists use the old file
            var input1Fluid = (InputFluid) xmlSerializer.Deserialize(xmlStream);
            input2Fluid = new InputFluid2
            {
                maxConcentration = input1Fluid.maxConcentration,
                isCustomFluid = input1Fluid.isCustomFluid,
                fluidName = input1Fluid.fluidName,
                comment = input1Fluid.comment,
                fluidId = input1Fluid.fluidId,
                minConcentration = input1Fluid.minConcentration,
                ceFluidGroup = 0,
                isSinglePhaseFluid = input1Fluid.isSinglePhaseFluid,
                isGas = input1Fluid.isGas,
                fluidAccessLevel = input1Fluid.fluidAccessLevel,
                properties = input1Fluid.properties,
                fluidState = input1Fluid.fluidState,
                userName = input1Fluid.userName
            };
        }

        // A null fluidId gives FluidNumber -1. The phase flags count only an explicit value:
        // isSinglePhaseFluid 1 sets IsSinglePhase, 0 sets IsTwoPhase, and null leaves both false.
        var customFluid = new CustomFluid
        {
            FluidNumber = input2Fluid.fluidId.GetValueOrDefault(-1),
            Comment = input2Fluid.comment,
            IsGas = input2Fluid.isGas == 1 && input2Fluid.isGas != null,
            IsSinglePhase = input2Fluid.isSinglePhaseFluid == 1 && input2Fluid.isSinglePhaseFluid != null,
            IsTwoPhase = input2Fluid.isSinglePhaseFluid == 0 && input2Fluid.isSinglePhaseFluid != null,
            Name = input2Fluid.fluidName
        };


        // The stored number is cast straight to CeFluidGroup. If it equals NotSet, either because
        // it was stored that way or because it came from an InputFluid's 0, the next check
        // replaces it with NonDangerousMedia.
        if (input2Fluid.ceFluidGroup != null)
            customFluid.CeFluidGroup = (CeFluidGroup) input2Fluid.ceFluidGroup.Value;

        if (customFluid.CeFluidGroup == CeFluidGroup.NotSet)
            customFluid.CeFluidGroup = CeFluidGroup.NonDangerousMedia;

        // Each property point not marked Deleted becomes one CustomFluidProperty. A null
        // properties collection throws here and is reported as an invalid file.
        foreach (InputFluidProperty property in input2Fluid.properties)
        {
            if (property.PropertyState != CustomFluidState.Deleted)
            {
                Density density = null;

                // When the file records a density unit, the stored number is taken as being in the
                // database unit and re-expressed in the recorded unit. With no unit recorded, the
                // number is kept in the database unit and passed through specific gravity, so the
                // Density returned takes whatever unit that conversion gives.
                if (property.densityEnumValue != null)
                {
                    density = new Density((DensityType) property.densityEnumValue.Value);
                    density.Value = Measurement<DensityType, Density>.Convert(
                        Measurement<DensityType, Density>.GetDatabaseUOM(),
                        (DensityType) property.densityEnumValue.Value,
                        property.density.Value);
                }
                else
                {
                    density = new Density(Measurement<DensityType, Density>.GetDatabaseUOM(), property.density.Value);
                    double dF = Density.ConvertFromDensityToSecificGravity(density);
                    density = Density.ConvertFromSecificGravityToDensity(dF);
                }


                // Unlike density, specific heat, thermal conductivity, viscosity and temperature
                // all need both their unit and their value. Reading .Value on a null nullable
                // throws InvalidOperationException, which fails the whole load.
                SpecificHeat specificHeat = new SpecificHeat((SpecificHeatType) property.specificHeatEnumValue.Value)
                {
                    Value =
                        Measurement<SpecificHeatType, SpecificHeat>.Convert(
                            Measurement<SpecificHeatType, SpecificHeat>.GetDatabaseUOM(),
                            (SpecificHeatType) property.specificHeatEnumValue.Value, property.specificHeat.Value)
                };

                ThermalConductivity th =
                    new ThermalConductivity((ThermalConductivityType) property.thermalConductivityEnumValue.Value)
                    {
                        Value =
                            Measurement<ThermalConductivityType, ThermalConductivity>.Convert(
                                Measurement<ThermalConductivityType, ThermalConductivity>.GetDatabaseUOM(),
                                (ThermalConductivityType) property.thermalConductivityEnumValue.Value,
                                property.thermalConductivity.Value)
                    };

                Viscosity viscosity = new Viscosity((ViscosityType) property.viscosityEnumValue.Value)
                {
                    Value =
                        Measurement<ViscosityType, Viscosity>.Convert(
                            Measurement<ViscosityType, Viscosity>.GetDatabaseUOM(),
                            (ViscosityType) property.viscosityEnumValue.Value, property.viscosity.Value)
                };

                Temperature temperature = new Temperature((TemperatureType) property.temperatureEnumValue.Value)
                {
                    Value =
                        Measurement<TemperatureType, Temperature>.Convert(
                            Measurement<TemperatureType, Temperature>.GetDatabaseUOM(),
                            (TemperatureType) property.temperatureEnumValue.Value, property.temperature.Value)
                };

                CustomFluidProperty fluidProperty = new CustomFluidProperty(temperature, density,
                    specificHeat, th, viscosity);

                // A gas puts every point into VaporProperties, and a liquid puts them into
                // LiquidProperties. One fluid never fills both lists here.
                if (customFluid.IsGas)
                    customFluid.VaporProperties.Add(fluidProperty);
                else
                    customFluid.LiquidProperties.Add(fluidProperty);
            }
        }

        // A null fluidAccessLevel throws in the same way as a missing measurement.
        customFluid.FluidAccessLevel =
            (FluidAccessLevel) input2Fluid.fluidAccessLevel.Value;

        return customFluid;
    }

    /// <summary>
    /// Imports one liquid from a table with three or four lines and three data columns per
    /// quantity, using fixed units. A file with fewer than three lines or more than four gets a
    /// message and nothing else. A missing cell, which shows up as an index error, or a number that
    /// will not parse raises the general import-failure message through the catch.
    /// </summary>
    private void ImportFluidsFromCsv(string fileName)
    {
        string[] lines = File.ReadAllLines(fileName);

        if (lines.Length < 3)
        {
            MessageBox.Show(StringTable.GetText2(18966),
                StringTable.GetText2(18996), MessageBoxButtons.OK);
            return;
        }
        if (lines.Length > 4)
        {
            MessageBox.Show(StringTable.GetText2(19013),
                StringTable.GetText2(18996), MessageBoxButtons.OK);
            return;
        }

        try
        {
            string[] data;
            // Slots 0 to 2 of each array hold one temperature point, so column i of every quantity
            // belongs to the same point.
            string[] temps = new string[3];
            string[] viscosity = new string[3];
            string[] density = new string[3];
            string[] specificHeat = new string[3];
            string[] thermalConductivity = new string[3];
            String comment;
            String name = string.Empty;
            Char delim = ',';

            /*Temperatures and viscosities*/
            data = lines[0].Split(delim);
            temps[0] = data[0].Replace(StringTable.GetText2(19068), "");
            temps[1] = data[1].Replace(StringTable.GetText2(19068), "");
            temps[2] = data[2].Replace(StringTable.GetText2(19068), "");
            viscosity[0] = data[3].Replace(StringTable.GetText2(19068), "");
            viscosity[1] = data[4].Replace(StringTable.GetText2(19068), "");
            viscosity[2] = data[5].Replace(StringTable.GetText2(19068), "");

            /*Densities and specific heats*/
            data = lines[1].Split(delim);
            density[0] = data[0].Replace(StringTable.GetText2(19068), "");
            density[1] = data[1].Replace(StringTable.GetText2(19068), "");
            density[2] = data[2].Replace(StringTable.GetText2(19068), "");
            specificHeat[0] = data[3].Replace(StringTable.GetText2(19068), "");
            specificHeat[1] = data[4].Replace(StringTable.GetText2(19068), "");
            specificHeat[2] = data[5].Replace(StringTable.GetText2(19068), "");

            /*Thermal conductivities and name*/
            data = lines[2].Split(delim);
            thermalConductivity[0] = data[0].Replace(StringTable.GetText2(19068), "");
            thermalConductivity[1] = data[1].Replace(StringTable.GetText2(19068), "");
            thermalConductivity[2] = data[2].Replace(StringTable.GetText2(19068), "");
            name = data[3].Replace(StringTable.GetText2(19068), "");

            // Only the first cell of the optional fourth line is used, as the comment. Any commas
            // in the comment therefore cut it short.
            if (lines.Length >= 4)
            {
                data = lines[3].Split(delim);
                comment = data[0].Replace(StringTable.GetText2(19068), "");
            }
            else
                comment = string.Empty;


            CustomFluid cFluid = new CustomFluid();
            cFluid.Comment = comment;
            cFluid.CeFluidGroup = CeFluidGroup.NonDangerousMedia;
            cFluid.Name = name;
            // A point is added only when its temperature cell is not empty, and other empty cells
            // leave that property unset. For example, with temperatures "20,40," and viscosities
            // "1.2,,0.8", two points are made, and the 40-degree point has no viscosity.
            for (int index = 0; index < 3; index++)
            {
                if (temps[index].Length > 0)
                {
                    CustomFluidProperty fluidProperty = new CustomFluidProperty();
                    if (density[index].Length > 0)
                    {
                        // Values are read as DensityType.KG_MT3, SpecificHeatType.KJ_KGC,
                        // ThermalConductivityType.W_MC, ViscosityType.CPS and
                        // TemperatureType.Celsius, and are parsed with
                        // CredentialHelpers.DefaultCulture rather than the user's culture.
                        fluidProperty.Density = new Density(DensityType.KG_MT3,
                            Convert.ToDouble(density[index], CredentialHelpers.DefaultCulture));
                    }
                    if (specificHeat[index].Length > 0)
                    {
                        fluidProperty.SpecificHeat = new SpecificHeat(SpecificHeatType.KJ_KGC,
                            Convert.ToDouble(specificHeat[index], CredentialHelpers.DefaultCulture));
                    }
                    if (thermalConductivity[index].Length > 0)
                    {
                        fluidProperty.ThermalConductivity = new ThermalConductivity(ThermalConductivityType.W_MC,
                            Convert.ToDouble(thermalConductivity[index], CredentialHelpers.DefaultCulture));
                    }
                    if (viscosity[index].Length > 0)
                    {
                        fluidProperty.Viscosity = new Viscosity(ViscosityType.CPS,
                            Convert.ToDouble(viscosity[index], CredentialHelpers.DefaultCulture));
                    }
                    fluidProperty.Temperature = new Temperature(TemperatureType.Celsius,
                        Convert.ToDouble(temps[index], CredentialHelpers.DefaultCulture));
                    // CSV imports are always treated as liquids, and every point goes into
                    // LiquidProperties.
                    cFluid.LiquidProperties.Add(fluidProperty);
                }
            }
            DisplayFluid(cFluid, true);
        }
        catch
        {
            MessageBox.Show(StringTable.GetText2(18966),
                StringTable.GetText2(18996), MessageBoxButtons.OK);
        }
    }

    /// <summary>
    /// Saves the current fluid as CustomFluid XML, but only when the name box is not empty.
    /// </summary>
    private void SaveFluidFileClicked(object sender, EventArgs e)
    {
        int cnt = fluidNameBox.Text.Length;
        if (cnt == 0)
        {
            MessageBox.Show(StringTable.GetText2(19070),
                StringTable.GetText2(19095));
            return;
        }

        string fileToSave = string.Empty;

        using (var saveFileDialog = new SaveFileDialog())
        {
            saveFileDialog.AddExtension = true;
            // AddExtension and DefaultExt add .hxfluid when the user types a name without an
            // extension. OverwritePrompt asks before an existing file is replaced.
            saveFileDialog.DefaultExt = ".hxfluid";
            saveFileDialog.Filter = StringTable.GetText2(19123);
            saveFileDialog.Title = StringTable.GetText2(19147);
            saveFileDialog.OverwritePrompt = true;

            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                fileToSave = saveFileDialog.FileName;
            }
        }

        if (fileToSave.Length > 0)
        {
            // The fluid is built only after a path is chosen, so a cancelled dialog builds
            // nothing.
            CustomFluid fluid = BuildFluid();

            // File.Create truncates an existing file. Errors from creating the file or serializing
            // are not caught in this method.
            using (Stream s = File.Create(fileToSave))
            {
                XmlSerializer serializer = new XmlSerializer(typeof (CustomFluid));
                serializer.Serialize(s, fluid);
            }
        }
    }

    /// <summary>
    /// Opens the separate FluidPropertiesForm, seeded with this form's HasExtraItem and FluidState.
    /// If that dialog returns OK, its fluid is copied into this form's name, group and pressure
    /// controls and then applied.
    /// </summary>
    private void EditFluidClicked(object sender, EventArgs e)
    {
        FluidPropertiesForm form = new FluidPropertiesForm();

        //Initialize 
        form.CanApply = HasExtraItem;
        form.FluidState = FluidState;

        //Show Dialog
        if (form.ShowDialog() == DialogResult.OK)
        {
            var cust = form.BuildFluid();

            // The name box gets the fluid's name with " (Dialog)" added to the end.
            fluidNameBox.Text = cust.Name + " (Dialog)";

            if (cust.CeFluidGroup != CeFluidGroup.NotSet)
                fluidGroupSelector.SelectedEntry = cust.CeFluidGroup;
            else
                fluidGroupSelector.SelectedEntry = CeFluidGroup.NonDangerousMedia;

            // An open (unset) operating pressure is shown as 0 in KilopascalsGauge instead of
            // being left blank.
            if (cust.OperatingPressure.IsValueOpen)
            {
                operatingPressureInput.SelectedPressure = new Pressure(PressureType.KilopascalsGauge, 0);
            }
            else
            {
                operatingPressureInput.SelectedPressure = cust.OperatingPressure;
            }

            // The secondary input receives the fluid's critical pressure, converted to the unit
            // that input currently has selected.
            secondaryPressureInput.Value = cust.CritialPressure.Convert(secondaryPressureInput.SelectedPressureType);

            // ApplyFluid runs last, after every control has been set from the edited fluid.
            ApplyFluid(cust, true);
        }
    }

    #endregion
}
