using System;
using System.Drawing;
using System.Windows.Forms;
using Measurements;
using Measurements.UnitSystems;

/// <summary>
/// Editor of a unit system: one unit list per quantity. LoadUnitSystem shows the units of a unit
/// system (a preset or a saved one); Save writes the chosen units into a custom unit system and
/// stores it, in its own file or in the file given.
/// </summary>
public class CustomUnitSystemUserControl : UserControl
{
    protected Panel customUOMPanel;
    protected Label label1;
    protected CheckBox isDefaultFlowMassFlowCheckBox;
    protected Label batchHeatLoadLabel, densityLabel, energyLabel, massFlowLabel, volumeFlowLabel,
        foulingFactorLabel, heatLoadLabel, defaultSpecificHeatLabel, temperatureLabel,
        thermalConductivityLabel, timeLabel, viscosityLabel, volumeLabel, velocityLabel, areaLabel,
        heatCoefficientLabel, lengthLabel, massLabel, pressureAbsoluteLabel, pressureGuageLabel;
    protected ComboBoxHost batchHeatLoads, densities, energies, massFlows, volumeFlows, foulingFactors,
        heatLoads, specificHeats, temperatures, thermalConductivities, times, viscosities, volumes,
        velocities, areas, heatCoefficients, lengths, masses, absolutePressures, gaugePressures;
    private bool filled;
    /// <summary>
    /// Grid row the next control goes on. Each row is 29 pixels high, so a row's top is row * 29.
    /// </summary>
    private int row;

    public CustomUnitSystemUserControl()
    {
        customUOMPanel = new Panel();
        customUOMPanel.Dock = DockStyle.Fill;
        customUOMPanel.AutoScroll = true;
        // Rows are stacked in call order, so the order of these calls sets the on-screen order.
        batchHeatLoads = AddRow("Batch heat load:", out batchHeatLoadLabel);
        densities = AddRow("Density:", out densityLabel);
        energies = AddRow("Energy:", out energyLabel);
        // The flow-by-mass check box takes a row of its own between Energy and Mass flow. The
        // row++ below it keeps the following rows from overlapping it.
        label1 = new Label { Text = "Flow by mass:", AutoSize = true, Location = new Point(9, row * 29 + 6) };
        isDefaultFlowMassFlowCheckBox = new CheckBox { AutoSize = true, Location = new Point(151, row * 29 + 4) };
        customUOMPanel.Controls.Add(label1);
        customUOMPanel.Controls.Add(isDefaultFlowMassFlowCheckBox);
        row++;
        massFlows = AddRow("Mass flow:", out massFlowLabel);
        volumeFlows = AddRow("Volume flow:", out volumeFlowLabel);
        foulingFactors = AddRow("Fouling factor:", out foulingFactorLabel);
        heatLoads = AddRow("Heat load:", out heatLoadLabel);
        specificHeats = AddRow("Specific heat:", out defaultSpecificHeatLabel);
        temperatures = AddRow("Temperature:", out temperatureLabel);
        thermalConductivities = AddRow("Thermal conductivity:", out thermalConductivityLabel);
        times = AddRow("Time:", out timeLabel);
        viscosities = AddRow("Viscosity:", out viscosityLabel);
        volumes = AddRow("Volume:", out volumeLabel);
        velocities = AddRow("Velocity:", out velocityLabel);
        areas = AddRow("Area:", out areaLabel);
        heatCoefficients = AddRow("Heat coefficient:", out heatCoefficientLabel);
        lengths = AddRow("Length:", out lengthLabel);
        masses = AddRow("Mass:", out massLabel);
        absolutePressures = AddRow("Pressure (absolute):", out pressureAbsoluteLabel);
        gaugePressures = AddRow("Pressure (gauge):", out pressureGuageLabel);
        Controls.Add(customUOMPanel);
        // Height comes from the final row count, so this must follow the last row. There are 20
        // lists plus the check box row: 21 * 29 + 10 = 619.
        Size = new Size(347, row * 29 + 10);
        Load += OnPanelLoad;
    }

    private ComboBoxHost AddRow(string caption, out Label label)
    {
        label = new Label { Text = caption, AutoSize = true, Location = new Point(9, row * 29 + 6) };
        // DropDownList style lets the user pick only a listed unit, never typed text.
        ComboBoxHost box = new ComboBoxHost { Location = new Point(151, row * 29), Size = new Size(150, 25), DropDownMode = ComboBoxStyle.DropDownList };
        customUOMPanel.Controls.Add(label);
        customUOMPanel.Controls.Add(box);
        row++;
        return box;
    }

    private void OnPanelLoad(object sender, EventArgs e)
    {
        EnsureFilled();
    }

    /// <summary>Fills the unit lists once, on load or on the first unit system shown.</summary>
    private void EnsureFilled()
    {
        // LoadUnitSystem and SetUnits can run before the Load event. Without this flag a later
        // Load would add every unit a second time.
        if (filled)
            return;
        // The flag is set before filling, so a fill that throws is not retried.
        filled = true;
        CustomInputPanel_Load(this, EventArgs.Empty);
    }

    /// <summary>Fills the unit lists; a subclass adds its own after calling this.</summary>
    protected virtual void CustomInputPanel_Load(object sender, EventArgs e)
    {
        // Each list's enum type must match the one LoadUnitSystem and SetUnits use for it.
        // Otherwise the stored unit falls back to default. Batch heat load reuses EnergyType, and
        // both pressures use PressureType.
        Fill<EnergyType>(batchHeatLoads);
        Fill<DensityType>(densities);
        Fill<EnergyType>(energies);
        Fill<MassFlowType>(massFlows);
        Fill<VolumeFlowType>(volumeFlows);
        Fill<HxResistanceType>(foulingFactors);
        Fill<HeatUnitType>(heatLoads);
        Fill<SpecificHeatType>(specificHeats);
        Fill<TemperatureType>(temperatures);
        Fill<ThermalConductivityType>(thermalConductivities);
        Fill<TimeType>(times);
        Fill<ViscosityType>(viscosities);
        Fill<VolumeType>(volumes);
        Fill<VelocityType>(velocities);
        Fill<AreaType>(areas);
        Fill<HeatCoefficientType>(heatCoefficients);
        Fill<LengthType>(lengths);
        Fill<MassType>(masses);
        Fill<PressureType>(absolutePressures);
        Fill<PressureType>(gaugePressures);
    }

    /// <summary>Shows the units of this unit system.</summary>
    public virtual void LoadUnitSystem(UnitSystem unitSystem)
    {
        // Fill first, or nothing can be selected.
        EnsureFilled();
        // Entries are matched by display text. This works because Fill labels each entry with the
        // same Measurement<E>.ToString call.
        SelectItem(batchHeatLoads, Measurement<EnergyType>.ToString(unitSystem.DefaultBatchHeatLoad));
        SelectItem(densities, Measurement<DensityType>.ToString(unitSystem.DefaultDensity));
        SelectItem(energies, Measurement<EnergyType>.ToString(unitSystem.DefaultEnergy));
        isDefaultFlowMassFlowCheckBox.Checked = unitSystem.IsMassFlowDefaultFlow;
        SelectItem(massFlows, Measurement<MassFlowType>.ToString(unitSystem.DefaultMassFlow));
        SelectItem(volumeFlows, Measurement<VolumeFlowType>.ToString(unitSystem.DefaultVolumeFlow));
        SelectItem(foulingFactors, Measurement<HxResistanceType>.ToString(unitSystem.DefaultFoulingResistance));
        SelectItem(heatLoads, Measurement<HeatUnitType>.ToString(unitSystem.DefaultHeatUnit));
        SelectItem(specificHeats, Measurement<SpecificHeatType>.ToString(unitSystem.DefaultSpecificHeat));
        SelectItem(temperatures, Measurement<TemperatureType>.ToString(unitSystem.DefaultTemperature));
        SelectItem(thermalConductivities, Measurement<ThermalConductivityType>.ToString(unitSystem.DefaultThermalConductivity));
        SelectItem(times, Measurement<TimeType>.ToString(unitSystem.DefaultTime));
        SelectItem(viscosities, Measurement<ViscosityType>.ToString(unitSystem.DefaultViscosity));
        SelectItem(volumes, Measurement<VolumeType>.ToString(unitSystem.DefaultVolume));
        SelectItem(velocities, Measurement<VelocityType>.ToString(unitSystem.DefaultVelocity));
        SelectItem(areas, Measurement<AreaType>.ToString(unitSystem.DefaultArea));
        SelectItem(heatCoefficients, Measurement<HeatCoefficientType>.ToString(unitSystem.DefaultHeatCoefficient));
        SelectItem(lengths, Measurement<LengthType>.ToString(unitSystem.DefaultLength));
        SelectItem(masses, Measurement<MassType>.ToString(unitSystem.DefaultMass));
        SelectItem(absolutePressures, Measurement<PressureType>.ToString(unitSystem.DefaultPressureAbsolute));
        SelectItem(gaugePressures, Measurement<PressureType>.ToString(unitSystem.DefaultPressureGauge));
    }

    /// <summary>Writes the chosen units into this custom unit system and stores it in its file.</summary>
    public void Save(CustomUnitSystem customUnitSystem)
    {
        SetUnits(customUnitSystem);
        // The instance Serialize writes to the unit system's own file. The static overload below
        // takes the file name instead.
        customUnitSystem.Serialize();
    }

    /// <summary>Stores the chosen units as a custom unit system in this file.</summary>
    public void Save(string fileName)
    {
        CustomUnitSystem customUnitSystem = new CustomUnitSystem();
        SetUnits(customUnitSystem);
        CustomUnitSystem.Serialize(customUnitSystem, fileName);
    }

    /// <summary>Writes the chosen units into the custom unit system.</summary>
    protected virtual void SetUnits(CustomUnitSystem customUnitSystem)
    {
        // Saving before the control is shown still sees filled lists. Otherwise every unit would
        // be the enum default.
        EnsureFilled();
        customUnitSystem.DefaultBatchHeatLoad = GetSelectedEnum<EnergyType>(batchHeatLoads);
        customUnitSystem.DefaultDensity = GetSelectedEnum<DensityType>(densities);
        customUnitSystem.DefaultEnergy = GetSelectedEnum<EnergyType>(energies);
        customUnitSystem.IsMassFlowDefaultFlow = isDefaultFlowMassFlowCheckBox.Checked;
        customUnitSystem.DefaultMassFlow = GetSelectedEnum<MassFlowType>(massFlows);
        customUnitSystem.DefaultVolumeFlow = GetSelectedEnum<VolumeFlowType>(volumeFlows);
        customUnitSystem.DefaultFoulingResistance = GetSelectedEnum<HxResistanceType>(foulingFactors);
        customUnitSystem.DefaultHeatUnit = GetSelectedEnum<HeatUnitType>(heatLoads);
        customUnitSystem.DefaultSpecificHeat = GetSelectedEnum<SpecificHeatType>(specificHeats);
        customUnitSystem.DefaultTemperature = GetSelectedEnum<TemperatureType>(temperatures);
        customUnitSystem.DefaultThermalConductivity = GetSelectedEnum<ThermalConductivityType>(thermalConductivities);
        customUnitSystem.DefaultTime = GetSelectedEnum<TimeType>(times);
        customUnitSystem.DefaultViscosity = GetSelectedEnum<ViscosityType>(viscosities);
        customUnitSystem.DefaultVolume = GetSelectedEnum<VolumeType>(volumes);
        customUnitSystem.DefaultVelocity = GetSelectedEnum<VelocityType>(velocities);
        customUnitSystem.DefaultArea = GetSelectedEnum<AreaType>(areas);
        customUnitSystem.DefaultHeatCoefficient = GetSelectedEnum<HeatCoefficientType>(heatCoefficients);
        customUnitSystem.DefaultLength = GetSelectedEnum<LengthType>(lengths);
        customUnitSystem.DefaultMass = GetSelectedEnum<MassType>(masses);
        customUnitSystem.DefaultPressureAbsolute = GetSelectedEnum<PressureType>(absolutePressures);
        customUnitSystem.DefaultPressureGauge = GetSelectedEnum<PressureType>(gaugePressures);
    }

    /// <summary>A list entry for the unit of this measure, shown by its symbol.</summary>
    protected static object GetHelperInstance<T>(T measure) where T : IMeasurement
    {
        // The entry is labelled with the measure's "UOM" format. SelectItem can find it only if
        // that text equals the label Fill gave the same unit.
        return new UnitItem(measure.MeasurementUOM, measure.ToString("UOM"));
    }

    /// <summary>Selects the entry shown with this text; the selection stays when none is.</summary>
    protected static void SelectItem(ComboBoxHost box, string text)
    {
        // The first entry with matching text wins. With no match the previous selection stays, so
        // a unit missing from a list keeps whatever was shown before.
        foreach (object item in box.ItemCollection)
        {
            if (item.ToString() == text)
            {
                box.SelectedEntry = item;
                return;
            }
        }
    }

    /// <summary>The unit of the selected entry; the enum's default when nothing is selected.</summary>
    protected static E GetSelectedEnum<E>(ComboBoxHost box)
    {
        UnitItem item = box.SelectedEntry as UnitItem;
        // An empty selection, or an entry holding another enum type, gives default(E). That is the
        // enum's zero value, which is stored as a real unit.
        return item != null && item.Unit is E ? (E)item.Unit : default(E);
    }

    /// <summary>
    /// The constraints only approximate an enum. Enum.GetValues throws ArgumentException when E is
    /// not one. Entries appear in the order GetValues returns them.
    /// </summary>
    private static void Fill<E>(ComboBoxHost box) where E : struct, IComparable, IConvertible, IFormattable
    {
        foreach (E unit in Enum.GetValues(typeof(E)))
            box.ItemCollection.Add(new UnitItem(unit, Measurement<E>.ToString(unit)));
    }

    /// <summary>
    /// The combo box shows, and SelectItem compares, the ToString text, which is the symbol. Unit
    /// holds the boxed enum value that GetSelectedEnum unboxes.
    /// </summary>
    private sealed class UnitItem
    {
        public readonly object Unit;
        private readonly string symbol;

        public UnitItem(object unit, string symbol)
        {
            Unit = unit;
            this.symbol = symbol;
        }

        public override string ToString()
        {
            return symbol;
        }
    }
}

/// <summary>The same unit system editor under the name some forms use.</summary>
public class UnitSystemEditor : CustomUnitSystemUserControl
{
}
