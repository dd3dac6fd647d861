using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Measurements;

namespace Fluids
{
    /// <summary>
    /// A fluid the user describes by tables: liquid and vapour properties against temperature and,
    /// for a two-phase fluid, either one latent heat at one phase-change temperature or a table of
    /// enthalpy against vapour quality. It is saved to and read from XML files.
    /// </summary>
    [Serializable]
    public class CustomFluid : Fluid
    {
        public CustomFluid()
        {
            // The lists start empty, so the Count tests below need no null check on a new fluid.
            LiquidProperties = new List<CustomFluidProperty>();
            VaporProperties = new List<CustomFluidProperty>();
            BulkProperties = new List<CustomBulkFluidProperty>();
            LatentHeatOfVaporization = new LatentHeat();
            PhaseChangeTemperature = new Temperature();
            TotalDutyFromInletMassFlow = new MassFlow();
            PsuedoCriticalPressure = new Pressure();
            FluidAccessLevel = FluidAccessLevel.User;
            Comment = string.Empty;
        }

        public string Comment { get; set; }

        public Pressure PsuedoCriticalPressure { get; set; }

        public List<CustomFluidProperty> LiquidProperties { get; set; }

        public List<CustomFluidProperty> VaporProperties { get; set; }

        public List<CustomBulkFluidProperty> BulkProperties { get; set; }

        /// <summary>
        /// Set only for the ConstantInlet kind: the bulk heat loads are the duty of this inlet flow.
        /// </summary>
        public MassFlow TotalDutyFromInletMassFlow { get; set; }

        public LatentHeat LatentHeatOfVaporization { get; set; }

        public Temperature PhaseChangeTemperature { get; set; }

        public HeatReleaseKind GetHeatReleaseType()
        {
            // With no bulk table the fluid uses the single latent heat. This holds even if that
            // latent heat is not given. With a table, a given inlet mass flow selects
            // ConstantInlet.
            if (BulkProperties.Count == 0)
                return HeatReleaseKind.PhaseChange;
            if (TotalDutyFromInletMassFlow != null && !TotalDutyFromInletMassFlow.IsValueOpen)
                return HeatReleaseKind.ConstantInlet;
            return HeatReleaseKind.ConstantAverage;
        }

        /// <summary>Its two-phase table gives a molar vapour quality on every row (-1 marks one not given).</summary>
        public override bool HasMolarVaporQuality
        {
            // The Count test is needed because All is true on an empty table. One row at -1 makes
            // the whole table count as having no molar quality.
            get { return BulkProperties.Count > 0 && BulkProperties.All(p => p.MolarVaporQuality >= 0); }
        }

        private bool HasPhaseChange
        {
            get
            {
                // Any bulk row counts as a phase change. Without rows, both the temperature and
                // the latent heat must be given.
                return BulkProperties.Count > 0
                    || (PhaseChangeTemperature != null && !PhaseChangeTemperature.IsValueOpen && LatentHeatOfVaporization != null && !LatentHeatOfVaporization.IsValueOpen);
            }
        }

        /// <summary>
        /// IsGas is derived from the tables, so the setter drops values and XmlIgnore keeps it out
        /// of files. A fluid with both tables, or neither, is not a gas.
        /// </summary>
        [XmlIgnore]
        public override bool IsGas
        {
            get { return LiquidProperties.Count == 0 && VaporProperties.Count > 0; }
            set { }
        }

        public override Tier Package
        {
            get { return Tier.Standard; }
        }

        public override Pressure CritialPressure
        {
            // Never returns null, even after PsuedoCriticalPressure is set to null.
            get { return PsuedoCriticalPressure == null ? new Pressure() : PsuedoCriticalPressure; }
        }

        public override Fluid Clone()
        {
            // MemberwiseClone is shallow. The three lists are copied so adding or removing rows
            // does not touch the original. The rows themselves and the other measures stay shared.
            CustomFluid clone = (CustomFluid)MemberwiseClone();
            clone.LiquidProperties = new List<CustomFluidProperty>(LiquidProperties);
            clone.VaporProperties = new List<CustomFluidProperty>(VaporProperties);
            clone.BulkProperties = new List<CustomBulkFluidProperty>(BulkProperties);
            return clone;
        }

        private IEnumerable<Temperature> TableTemperatures
        {
            get
            {
                // Null and open temperatures are skipped. An empty result gives an empty
                // Temperature rather than throwing in Min or Max.
                return LiquidProperties.Concat(VaporProperties).Select(p => p.Temperature)
                    .Concat(BulkProperties.Select(p => p.Temperature))
                    .Where(t => t != null && !t.IsValueOpen);
            }
        }

        public override Temperature GetMinTemp()
        {
            Temperature[] temps = TableTemperatures.ToArray();
            return temps.Length == 0 ? new Temperature() : temps.Min().Clone();
        }

        public override Temperature GetMaxTemp()
        {
            Temperature[] temps = TableTemperatures.ToArray();
            return temps.Length == 0 ? new Temperature() : temps.Max().Clone();
        }

        /// <summary>The temperatures of one state's table: liquid, vapour, or else the bulk (two-phase) points.</summary>
        private Temperature[] StateTemperatures(FluidPhase state)
        {
            // Any state other than Liquid or Vapor reads the bulk (two-phase) table.
            IEnumerable<Temperature> temps = state == FluidPhase.Liquid ? LiquidProperties.Select(p => p.Temperature)
                : state == FluidPhase.Vapor ? VaporProperties.Select(p => p.Temperature)
                : BulkProperties.Select(p => p.Temperature);
            return temps.Where(t => t != null && !t.IsValueOpen).ToArray();
        }

        public override Temperature GetMinTemp(FluidPhase state)
        {
            Temperature[] temps = StateTemperatures(state);
            return temps.Length == 0 ? new Temperature() : temps.Min().Clone();
        }

        public override Temperature GetMaxTemp(FluidPhase state)
        {
            Temperature[] temps = StateTemperatures(state);
            return temps.Length == 0 ? new Temperature() : temps.Max().Clone();
        }

        #region Phase change

        private CustomBulkFluidProperty[] BulkByQuality
        {
            // Sorted ascending because InterpolateRows brackets an ascending key. OrderBy is
            // stable, so rows with equal quality keep their table order.
            get { return BulkProperties.OrderBy(p => p.MassVaporQuality).ToArray(); }
        }

        public override Temperature MinPhaseChangeTemp
        {
            get
            {
                if (BulkProperties.Count > 0)
                    return BulkProperties.Select(p => p.Temperature).Min().Clone();
                // Without a table both ends of the range are the single phase-change temperature.
                return HasPhaseChange ? PhaseChangeTemperature.Clone() : new Temperature();
            }
        }

        public override Temperature MaxPhaseChangeTemp
        {
            get
            {
                if (BulkProperties.Count > 0)
                    return BulkProperties.Select(p => p.Temperature).Max().Clone();
                return HasPhaseChange ? PhaseChangeTemperature.Clone() : new Temperature();
            }
        }

        public override Temperature GetTemperature(VaporFraction vaporQuality)
        {
            // A table needs two rows to interpolate. With fewer, even one row, the base fluid's
            // calculation is used.
            if (BulkProperties.Count < 2)
                return base.GetTemperature(vaporQuality);
            // The table is keyed by mass quality, so a molar quality is converted first.
            double x = vaporQuality.Convert(VaporFractionType.Mass, this);
            CustomBulkFluidProperty[] rows = BulkByQuality;
            double t = InterpolateRows(rows, x, r => r.MassVaporQuality, r => r.Temperature.Convert(TemperatureType.Celsius));
            return new Temperature(TemperatureType.Celsius, t);
        }

        public override VaporFraction GetVaporQuality(Temperature temp)
        {
            if (BulkProperties.Count < 2)
                return base.GetVaporQuality(temp);
            // Here the key is temperature, so the rows are sorted by temperature instead of
            // quality.
            CustomBulkFluidProperty[] rows = BulkProperties.OrderBy(p => p.Temperature.Convert(TemperatureType.Celsius)).ToArray();
            double t = temp.Convert(TemperatureType.Celsius);
            double x = InterpolateRows(rows, t, r => r.Temperature.Convert(TemperatureType.Celsius), r => r.MassVaporQuality);
            // Keeps the quality within 0 to 1 whatever the interpolation returns for a temperature
            // outside the table.
            return new VaporFraction(VaporFractionType.Mass, Math.Max(0d, Math.Min(1d, x)));
        }

        /// <summary>
        /// The single latent heat, or for a table the enthalpy change across it taken to the whole
        /// quality range from 0 to 1.
        /// </summary>
        public override LatentHeat GetLatentHeat(Temperature temp)
        {
            if (BulkProperties.Count >= 2)
            {
                CustomBulkFluidProperty[] rows = BulkByQuality;
                CustomBulkFluidProperty first = rows[0], last = rows[rows.Length - 1];
                // The enthalpy change is scaled to a full quality range. Rows at quality 0.2 and
                // 0.8 with 100 and 400 kJ/kg give 300 / 0.6 = 500 kJ/kg. Abs makes a falling
                // enthalpy give the same result. With all rows at one quality the difference is
                // returned unscaled.
                double span = last.MassVaporQuality - first.MassVaporQuality;
                double delta = Math.Abs(last.Enthalpy.Convert(LatentHeatType.KJ_KG) - first.Enthalpy.Convert(LatentHeatType.KJ_KG));
                return new LatentHeat(LatentHeatType.KJ_KG, span > 0d ? delta / span : delta);
            }
            if (LatentHeatOfVaporization != null && !LatentHeatOfVaporization.IsValueOpen)
                return LatentHeatOfVaporization.Clone();
            return base.GetLatentHeat(temp);
        }

        public override bool HasEnthalpy
        {
            get { return BulkProperties.Count >= 2; }
        }

        public override LatentHeatProfile GetEnthalpy(Temperature temp, VaporFraction phFrac)
        {
            if (BulkProperties.Count < 2)
                return base.GetEnthalpy(temp, phFrac);
            CustomBulkFluidProperty[] rows = BulkByQuality;
            // When no quality is given, it is taken from the temperature through GetVaporQuality.
            double x = phFrac == null || phFrac.IsValueOpen ? GetVaporQuality(temp).Convert(VaporFractionType.Mass, this) : phFrac.Convert(VaporFractionType.Mass, this);
            double h = InterpolateRows(rows, x, r => r.MassVaporQuality, r => r.Enthalpy.Convert(LatentHeatType.KJ_KG));
            return new LatentHeatProfile(rows[0].Enthalpy.Clone(), rows[rows.Length - 1].Enthalpy.Clone(), new LatentHeat(LatentHeatType.KJ_KG, h));
        }

        /// <summary>
        /// Rows must be ascending by key. The returned index is the upper row of the bracket, and
        /// index 0 uses the first two rows. An exact hit, or a single row, returns that row's
        /// value.
        /// </summary>
        private static double InterpolateRows<T>(T[] rows, double key, Func<T, double> keySelector, Func<T, double> valueSelector)
        {
            Quality quality;
            int index = FluidTableInterpolator.FindBracketIndexAscending(rows, key, keySelector, out quality);
            if (quality == Quality.Exact || rows.Length == 1)
                return valueSelector(rows[index]);
            int lower = index == 0 ? 0 : index - 1;
            int upper = index == 0 ? 1 : index;
            return Interpolator.Interpolate(valueSelector(rows[lower]), valueSelector(rows[upper]), keySelector(rows[lower]), keySelector(rows[upper]), key);
        }

        #endregion

        #region Properties

        /// <summary>
        /// A property from a table against temperature, through the three nearest rows; null when
        /// the table is empty.
        /// </summary>
        private static double? Interpolate(List<CustomFluidProperty> table, Temperature temp, YFluidProperty property)
        {
            // Returning null lets Lookup fall back to the other phase's table.
            if (table.Count == 0)
                return null;
            // Viscosity is keyed in Rankine and the rest in Celsius. Sorting by Celsius gives the
            // same order for both because the two scales rise together.
            double key = property == YFluidProperty.Viscosity ? temp.Convert(TemperatureType.Rankine) : temp.Convert(TemperatureType.Celsius);
            CustomFluidProperty[] rows = table.OrderBy(p => p.Temperature.Convert(TemperatureType.Celsius)).ToArray();
            CustomFluidProperty[] nearest = FluidTableInterpolator.SelectNearestPoints(key, rows, Axis.X, property);
            return FluidTableInterpolator.InterpolateProperty(key,
                p => ((IFluidPropertyCalculator)p).CalculatePropertyAtState(Axis.X, property),
                p => ((IFluidPropertyCalculator)p).CalculateProperty(property), nearest);
        }

        private void Lookup(Temperature temp, YFluidProperty property, out double? liquid, out double? vapor)
        {
            liquid = Interpolate(LiquidProperties, temp, property);
            vapor = Interpolate(VaporProperties, temp, property);
            // A table given for one phase only stands for both.
            if (liquid == null)
                liquid = vapor;
            // When both tables are empty both values stay null, and the Get methods below return
            // null measures.
            if (vapor == null)
                vapor = liquid;
        }

        internal override void GetDensity(Temperature temp, VaporFraction vaporQual, out Density liquid, out Density vapor)
        {
            double? l, v;
            Lookup(temp, YFluidProperty.Density, out l, out v);
            // Each interpolated number is taken to be in a fixed unit: kg/m³ here, then kJ/kg·K,
            // W/m·K and cP below.
            liquid = l == null ? null : new Density(DensityType.KG_MT3, l.Value);
            vapor = v == null ? null : new Density(DensityType.KG_MT3, v.Value);
        }

        internal override void GetSpecificHeat(Temperature temp, VaporFraction vaporQual, out IHeat liquid, out IHeat vapor)
        {
            double? l, v;
            Lookup(temp, YFluidProperty.SpecificHeat, out l, out v);
            liquid = l == null ? null : new SpecificHeat(SpecificHeatType.KJ_KGK, l.Value);
            vapor = v == null ? null : new SpecificHeat(SpecificHeatType.KJ_KGK, v.Value);
        }

        internal override void GetThermalConductivity(Temperature temp, VaporFraction vaporQual, out ThermalConductivity liquid, out ThermalConductivity vapor)
        {
            double? l, v;
            Lookup(temp, YFluidProperty.ThermalConductivity, out l, out v);
            liquid = l == null ? null : new ThermalConductivity(ThermalConductivityType.W_MK, l.Value);
            vapor = v == null ? null : new ThermalConductivity(ThermalConductivityType.W_MK, v.Value);
        }

        internal override void GetViscosity(Temperature temp, VaporFraction vaporQual, out Viscosity liquid, out Viscosity vapor)
        {
            double? l, v;
            Lookup(temp, YFluidProperty.Viscosity, out l, out v);
            liquid = l == null ? null : new Viscosity(ViscosityType.CPS, l.Value);
            vapor = v == null ? null : new Viscosity(ViscosityType.CPS, v.Value);
        }

        #endregion

        /// <summary>
        /// A custom fluid holding the given fluid's properties in one phase at points evenly
        /// spaced from minimum to maximum (at least two).
        /// </summary>
        public static CustomFluid CreateLike(Fluid like, FluidPhase phase, Temperature minimum, Temperature maximum, int points)
        {
            CustomFluid fluid = new CustomFluid();
            fluid.Name = like.Name;
            fluid.CeFluidGroup = like.CeFluidGroup;
            fluid.OperatingPressure = like.OperatingPressure == null ? null : like.OperatingPressure.Clone();
            fluid.Concentration = like.Concentration;
            // At least two points, so points - 1 below is never zero.
            points = Math.Max(2, points);
            bool vapor = phase == FluidPhase.Vapor;
            // Quality 1 for vapour and 0 for liquid. The matching Secondary (vapour) or Primary
            // (liquid) value of each pair is kept.
            VaporFraction quality = new VaporFraction(VaporFractionType.Mass, vapor ? 1d : 0d);
            double minC = minimum.Convert(TemperatureType.Celsius);
            double maxC = maximum.Convert(TemperatureType.Celsius);
            for (int i = 0; i < points; i++)
            {
                // Evenly spaced in Celsius with both ends included. 0 to 100 °C with 5 points
                // gives 0, 25, 50, 75 and 100.
                Temperature t = new Temperature(TemperatureType.Celsius, minC + i * (maxC - minC) / (points - 1));
                // The row takes a SpecificHeat, so the IHeat is converted to kJ/kg·K.
                IHeat heat = vapor ? like.GetSpecificHeat(t, quality).Secondary : like.GetSpecificHeat(t, quality).Primary;
                CustomFluidProperty row = new CustomFluidProperty(t,
                    vapor ? like.GetDensity(t, quality).Secondary : like.GetDensity(t, quality).Primary,
                    new SpecificHeat(SpecificHeatType.KJ_KGK, heat.Convert(SpecificHeatType.KJ_KGK)),
                    vapor ? like.GetThermalConductivity(t, quality).Secondary : like.GetThermalConductivity(t, quality).Primary,
                    vapor ? like.GetViscosity(t, quality).Secondary : like.GetViscosity(t, quality).Primary);
                (vapor ? fluid.VaporProperties : fluid.LiquidProperties).Add(row);
            }
            return fluid;
        }

        public static CustomFluid CreateLike(Fluid like, FluidPhase phase, int points)
        {
            return CreateLike(like, phase, like.GetMinTemp(), like.GetMaxTemp(), points);
        }
    }
}
