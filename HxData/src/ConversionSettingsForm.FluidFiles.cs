/*
 * Loads, imports and saves fluid definitions for the conversion settings form, and fills the form
 * from a fluid chosen in a selection dialog. OpenFluidFile asks for a file and sends it by
 * extension either to the CSV importer or to the XML loader, and both end by passing a CustomFluid
 * to DisplayFluid. The XML loader tests the document against the CustomFluid, InputFluid and
 * InputFluid2 serializers, rewinds the stream, then either reads a CustomFluid directly or maps
 * the older record shapes into one with unit conversion. SaveFluidFile writes the result of
 * BuildFluid as CustomFluid XML, and PickFluid copies a dialog choice into the form's controls
 * before calling ApplyFluid.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text;
using System.Xml.Serialization;
using System.IO;
using System.Xml.Schema;
using System.Xml;
using System.Xml.XPath;

using CustomForms;
using Fluids;
using Measurements;
using CustomCommon;

using HxRemoting.Input;

/// <summary>
/// Create a Fluid that the user enters to define the process media for the size
/// </summary>
public partial class ConversionSettingsForm : CustomInputForm
{

    #region GetImportFluidName

    /// <summary>
    /// Every path through the loop body returns, so the body runs once; a cancelled dialog leaves
    /// fn empty, and the method exits with nothing loaded.
    /// </summary>
    private void OpenFluidFile(object a, EventArgs b)
    {
        Boolean validFile = false;
        for (; !validFile; validFile = validFile)
        {
            string fn = String.Empty;
            using (OpenFileDialog ofd = new OpenFileDialog())
            {
                ofd.Filter = StringTable.GetString(19076);
                if (ofd.ShowDialog() == DialogResult.OK)
                {
                    fn = ofd.FileName;
                }
            }
            if (fn.Length == 0 || !File.Exists(fn))
            {
                return;
            }
            // Path.GetExtension returns the extension with its dot, and the comparison ignores
            // case; any other extension, or none, falls through to the XML loader.
            bool isCsv = Path.GetExtension(fn).Equals(StringTable.GetString(19138), StringComparison.InvariantCultureIgnoreCase);
            switch (isCsv)
            {
                case true:
                    this.ImportFluidCsv(fn);
                    return;
            }
            this.LoadFluidFile(fn);
            return;
        }
    }

    /// <summary>
    /// Serializers are tried in a fixed order: CustomFluid, then InputFluid, then InputFluid2. T
    /// keeps the first type whose CanDeserialize accepts the document, and all three tests use the
    /// same reader.
    /// </summary>
    private void LoadFluidFile(string fileName)
    {
        using (Stream s = File.OpenRead(fileName))
        {
            try
            {
                bool isValidXML = false;
                Type T = typeof(CustomFluid);

                // File.OpenRead sits outside the try, so a failure to open the file is not caught
                // here; failures in parsing or conversion are caught below.
                using (XmlReader xr = XmlReader.Create(s))
                {
                    XmlSerializer xs = new XmlSerializer(T);

                    isValidXML = xs.CanDeserialize(xr);
                    if (!isValidXML)
                    {
                        T = typeof(InputFluid);
                        xs = new XmlSerializer(T);
                        isValidXML = xs.CanDeserialize(xr);
                    }
                    if (!isValidXML)
                    {
                        T = typeof(InputFluid2);
                        xs = new XmlSerializer(T);
                        isValidXML = xs.CanDeserialize(xr);
                    }
                }

                if (isValidXML)
                {
                    // The tests above have moved the stream forward, so it is rewound to 0 so that
                    // the chosen serializer reads the document from its start.
                    s.Position = 0;
                    Fluids.CustomFluid fluid = null;
                    if (T == typeof(CustomFluid))
                    {
                        fluid = ConversionSettingsForm.ReadFluid(s);
                    }
                    else
                    {
                        fluid = ConversionSettingsForm.ReadFluidAs(s, T);
                    }
                    this.DisplayFluid(fluid, false);
                }
                else
                {
                    MessageBox.Show(StringTable.GetString(19143), StringTable.GetString(19189));
                    return;
                }
            }
            catch (Exception ex)
            {
                // Any exception while reading or converting, such as a missing required value in a
                // property record, is reported and then shown with the same message as a document
                // that matched no serializer.
                ErrorReporter.ReportExceptionWithSubject(ex, StringTable.GetString(19203));
                MessageBox.Show(StringTable.GetString(19143), StringTable.GetString(19189));
            }
        }
    }

    /// <summary>
    /// Deserializes from the stream's current position, so callers must rewind the stream first, as
    /// LoadFluidFile does.
    /// </summary>
    private static CustomFluid ReadFluid(Stream a)
    {
        XmlSerializer xs = new XmlSerializer(typeof(CustomFluid));
        CustomFluid fluid = (CustomFluid)xs.Deserialize(a);
        return fluid;
    }

    /// <summary>
    /// Brings both older record shapes to the InputFluid2 form first, then builds one CustomFluid
    /// from that form. Values stored in the database unit are converted into each record's own
    /// units.
    /// </summary>
    private static CustomFluid ReadFluidAs(Stream a, Type T)
    {
        InputFluid2 IF = null;

       XmlSerializer xs = new XmlSerializer(T);

        if (T == typeof(InputFluid2))
        {
            IF = (InputFluid2)xs.Deserialize(a);
        }
        else
        {
            InputFluid temp = (InputFluid)xs.Deserialize(a);
            IF = new InputFluid2();
            IF.comment = temp.comment;
            IF.fluidId = temp.fluidId;
            IF.minConcentration = temp.minConcentration;
            IF.maxConcentration = temp.maxConcentration;
            IF.isCustomFluid = temp.isCustomFluid;
            IF.isGas = temp.isGas;
            IF.properties = temp.properties;
            IF.fluidName = temp.fluidName;
            IF.fluidState = temp.fluidState;
            IF.fluidAccessLevel = temp.fluidAccessLevel;
            // ceFluidGroup is set to 0 rather than copied; the NotApplicable check further down
            // then applies to whatever group 0 casts to.
            IF.ceFluidGroup = 0;
            IF.userName = temp.userName;
            IF.isSinglePhaseFluid = temp.isSinglePhaseFluid;
         }
        CustomFluid Fluid = new CustomFluid();
        Fluid.Comment = IF.comment;
        // A missing fluidId gives FluidNumber -1.
        Fluid.FluidNumber = IF.fluidId.GetValueOrDefault(-1);
        // The flag is an integer: only 1 means gas, and null or any other value means not gas.
        Fluid.IsGas = IF.isGas.GetValueOrDefault() == 1;
        // IsSinglePhase is true only for 1 and IsTwoPhase only for exactly 0. A null flag, or a
        // value such as 2, leaves both false.
        Fluid.IsSinglePhase = IF.isSinglePhaseFluid.GetValueOrDefault() == 1;
        Fluid.IsTwoPhase = IF.isSinglePhaseFluid == 0;
        Fluid.Name = IF.fluidName;
        if(IF.ceFluidGroup.HasValue)
        {
            Fluid.CeFluidGroup = (CeFluidGroup)IF.ceFluidGroup.Value;
        }
        // NotApplicable, whether read from the file or left as the default, becomes
        // NonDangerousMedia, which PickFluid also does.
        if (Fluid.CeFluidGroup == CeFluidGroup.NotApplicable)
        {
            Fluid.CeFluidGroup = CeFluidGroup.NonDangerousMedia;
        }

        // Properties marked Deleted are skipped. For each remaining property, the temperature,
        // specific heat, conductivity and viscosity unit fields and values are read through
        // .Value, so a null there throws and ends in the catch of LoadFluidFile.
        foreach (InputFluidProperty IP in IF.properties)
        {
            if (IP.PropertyState != CustomFluidState.Deleted)
            {
                Density density = null;
                // With a recorded density unit, the stored database-unit value is converted into
                // that unit. Without one, the density stays in the database unit and goes through
                // specific gravity and back, so its final unit is whatever
                // ConvertFromSecificGravityToDensity returns.
                if (IP.densityEnumValue.HasValue)
                {
                    density = new Density((DensityType)IP.densityEnumValue.Value);
                    density.Value = Measurement<DensityType, Density>.Convert(Measurement<DensityType, Density>.GetDatabaseUOM(), (DensityType)IP.densityEnumValue.Value, IP.density.Value);
                }
                else
                {
                    density = new Density(Measurement<DensityType, Density>.GetDatabaseUOM(), IP.density.Value);
                    double sg = Density.ConvertFromDensityToSecificGravity(density);
                    density = Density.ConvertFromSecificGravityToDensity(sg);
                }
                Temperature temp = new Temperature((TemperatureType)IP.temperatureEnumValue.Value);
				SpecificHeat sh = new SpecificHeat((SpecificHeatType)IP.specificHeatEnumValue.Value);
                ThermalConductivity tc = new ThermalConductivity((ThermalConductivityType)IP.thermalConductivityEnumValue.Value);
                Viscosity visc = new Viscosity((ViscosityType)IP.viscosityEnumValue.Value);

                temp.Value = Temperature.Convert(Temperature.GetDatabaseUOM(), (TemperatureType)IP.temperatureEnumValue.Value, IP.temperature.Value);
                tc.Value = ThermalConductivity.Convert(ThermalConductivity.GetDatabaseUOM(), (ThermalConductivityType)IP.thermalConductivityEnumValue.Value, IP.thermalConductivity.Value);
                visc.Value = Viscosity.Convert(Viscosity.GetDatabaseUOM(), (ViscosityType)IP.viscosityEnumValue.Value, IP.viscosity.Value);
                sh.Value = SpecificHeat.Convert(SpecificHeat.GetDatabaseUOM(), (SpecificHeatType)IP.specificHeatEnumValue.Value, IP.specificHeat.Value);
                CustomFluidProperty prop = new CustomFluidProperty(temp, density, sh, tc, visc);
                // The gas flag is fixed for the whole fluid, so all of its properties go to the
                // vapor list or all go to the liquid list.
                if (Fluid.IsGas)
                {
                    Fluid.VaporProperties.Add(prop);
                }
                else
                {
                    Fluid.LiquidProperties.Add(prop);
                }

            }
        }
        // fluidAccessLevel is read through .Value, so a record without it throws after all
        // properties have been built.
        Fluid.FluidAccessLevel = (FluidAccessLevel)IF.fluidAccessLevel.Value;
        return Fluid;

    }

    private void ImportFluidCsv(string fileName)
    {
        string[] v1 = new string[3];
        string[] vis = new string[3];
        string[] spht = new string[3];
        string[] tc = new string[3];
        string matName = string.Empty;
        char delim = ',';
        string[] strs;
        string comment = string.Empty;
        string[] lines = File.ReadAllLines(fileName);
        if (lines.Length < 3)
        {
            MessageBox.Show(StringTable.GetString(19230), StringTable.GetString(19260), MessageBoxButtons.OK);
            return;
        }
        if (lines.Length > 4)
        {
            MessageBox.Show(StringTable.GetString(19277), StringTable.GetString(19260), MessageBoxButtons.OK);
            return;
        }
        try
        {
            string[] T = new string[3];
            // Split does not handle quoting, so a comma inside a field shifts the columns after
            // it. A line with too few fields throws IndexOutOfRangeException, and the catch shows
            // the same message as a file that is too short.
            strs = lines[0].Split(delim);
            T[0] = strs[0].Replace(StringTable.GetString(19332), "");
            T[1] = strs[1].Replace(StringTable.GetString(19332), "");
            T[2] = strs[2].Replace(StringTable.GetString(19332), "");
            vis[0] = strs[3].Replace(StringTable.GetString(19332), "");
            vis[1] = strs[4].Replace(StringTable.GetString(19332), "");
            vis[2] = strs[5].Replace(StringTable.GetString(19332), "");
            strs = lines[1].Split(delim);
            v1[0] = strs[0].Replace(StringTable.GetString(19332), "");
            v1[1] = strs[1].Replace(StringTable.GetString(19332), "");
            v1[2] = strs[2].Replace(StringTable.GetString(19332), "");
            spht[0] = strs[3].Replace(StringTable.GetString(19332), "");
            spht[1] = strs[4].Replace(StringTable.GetString(19332), "");
            spht[2] = strs[5].Replace(StringTable.GetString(19332), "");
            strs = lines[2].Split(delim);
            tc[0] = strs[0].Replace(StringTable.GetString(19332), "");
            tc[1] = strs[1].Replace(StringTable.GetString(19332), "");
            tc[2] = strs[2].Replace(StringTable.GetString(19332), "");
            matName = strs[3].Replace(StringTable.GetString(19332), "");
            if (lines.Length >= 4)
            {
                strs = lines[3].Split(delim);
                comment = strs[0].Replace(StringTable.GetString(19332), "");
            }

            CustomFluid IF = new CustomFluid();
            IF.Comment = comment;
            IF.CeFluidGroup = CeFluidGroup.NonDangerousMedia;
            IF.Name = matName;

            for (int ix = 0; ix < 3; ix++)
            {
                if (T[ix].Length > 0)
                {
                    CustomFluidProperty prop = new CustomFluidProperty();
                    // A blank value leaves that property unset. Values are parsed with the
                    // invariant culture in fixed units (DensityType.KG_MT3,
                    // SpecificHeatType.KJ_KGC, ThermalConductivityType.W_MC, ViscosityType.CPS),
                    // so "998.2" parses in any locale, and a bad number throws into the catch.
                    if (v1[ix].Length > 0)
                    {
                        prop.Density = new Density(DensityType.KG_MT3, Convert.ToDouble(v1[ix], EnvironmentInfo.InvariantCulture));
                    }
                    if (spht[ix].Length > 0)
                    {
                        prop.SpecificHeat = new SpecificHeat(SpecificHeatType.KJ_KGC, Convert.ToDouble(spht[ix], EnvironmentInfo.InvariantCulture));
                    }
                    if (tc[ix].Length > 0)
                    {
                        prop.ThermalConductivity = new ThermalConductivity(ThermalConductivityType.W_MC, Convert.ToDouble(tc[ix], EnvironmentInfo.InvariantCulture));
                    }
                    if (vis[ix].Length > 0)
                    {
                        prop.Viscosity = new Viscosity(ViscosityType.CPS, Convert.ToDouble(vis[ix], EnvironmentInfo.InvariantCulture));
                    }
                    prop.Temperature = new Temperature(TemperatureType.Celsius, Convert.ToDouble(T[ix], EnvironmentInfo.InvariantCulture));
                    // A CSV fluid has no gas flag, so every point goes to LiquidProperties, and
                    // the group is always NonDangerousMedia.
                    IF.LiquidProperties.Add(prop);
                }
            }
            this.DisplayFluid(IF, true);
        }
        catch
        {
            MessageBox.Show(StringTable.GetString(19230), StringTable.GetString(19260), MessageBoxButtons.OK);
        }

    }

    /// <summary>
    /// Needs a fluid name first; without one a message is shown and nothing is built or written.
    /// Cancelling the save dialog leaves filename empty and returns before BuildFluid runs.
    /// </summary>
    private void SaveFluidFile(object a, EventArgs b)
    {
        if (this.fluidNameBox.Text.Length <= 0)
        {
            MessageBox.Show(StringTable.GetString(19334), StringTable.GetString(19359));
            return;
        }
        string filename = string.Empty;
        using (SaveFileDialog fileDlg = new SaveFileDialog())
        {
            fileDlg.AddExtension = true;
            fileDlg.DefaultExt = StringTable.GetString(19383);
            fileDlg.Title = StringTable.GetString(19411);
            fileDlg.Filter = StringTable.GetString(19387);
            fileDlg.OverwritePrompt = true;
            if (fileDlg.ShowDialog() == DialogResult.OK)
            {
                filename = fileDlg.FileName;
            }
        }
        if (filename.Length <= 0)
        {
            return;
        }
        CustomFluid fluid = this.BuildFluid();
        // File.Create replaces an existing file, and OverwritePrompt has already asked the user
        // before one is replaced.
        using (Stream f = File.Create(filename))
        {
            try
            {
                XmlSerializer xs = new XmlSerializer(typeof(CustomFluid));
                xs.Serialize(f, fluid);
            }
            finally
            {
                if (f != null)
                {
                    f.Dispose();
                }
            }
        }
    }

    #endregion

    

    #region CustomGas
    /// <summary>
    /// The selection dialog gets the form's HasRemovableEntry and FluidState before it is shown,
    /// and a result other than OK leaves the form unchanged.
    /// </summary>
    private void PickFluid(object sender, EventArgs e)
    {
        FluidSelectionDialog custFluid = new FluidSelectionDialog();
        custFluid.HasRemovableEntry = HasRemovableEntry;
        custFluid.FluidState = this.FluidState;
        if (custFluid.ShowDialog() != DialogResult.OK)
        {
            return;
        }
        // The name box gets the fluid name plus the StringTable 19422 suffix, and a NotApplicable
        // group is shown as NonDangerousMedia.
        CustomFluid Fluid = custFluid.GetSelectedFluid();
        //text box info
        fluidNameBox.Text = Fluid.Name + StringTable.GetString(19422);
         //panel info
        fluidGroupBox.SelectedItem = Fluid.CeFluidGroup == CeFluidGroup.NotApplicable ? CeFluidGroup.NonDangerousMedia : Fluid.CeFluidGroup;
        // An operating pressure whose IsValueOpen is set is replaced by 0 KilopascalsGauge.
        // Otherwise the fluid's pressure is used as it is.
        inletPressureInput.SelectedPressure = Fluid.OperatingPressure.IsValueOpen ? new Pressure(PressureType.KilopascalsGauge, 0d) : Fluid.OperatingPressure;
        // The critical pressure is converted into the unit currently selected on the control, not
        // copied in the fluid's own unit.
        criticalPressureControl.Value = Fluid.CritialPressure.Convert(criticalPressureControl.SelectedPressureType);
        // ApplyFluid runs last, after the name, group and pressure controls above have been set
        // from the same fluid.
        this.ApplyFluid(Fluid, true);

    }

    #endregion
}
