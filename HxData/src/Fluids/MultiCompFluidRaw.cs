using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Measurements;
using HxRemoting.Input;

namespace Fluids
{
    /// <summary>
    /// A multi-component fluid read from the server's raw tables (MultiComponentResultRaw) rather
    /// than from fitted curves: liquid rows below the two-phase band, bulk rows across it and vapour
    /// rows above it, each row at one temperature in degrees Celsius. Properties are interpolated in
    /// the tables through FluidTableInterpolator, in the units of the fitted fluid: kg/m³, kJ/(kg·K),
    /// W/(m·K), Pa·s and kJ/kg. Like MultiCompFluid, the lower edge of the band is its dew
    /// temperature and the upper edge its bubble temperature.
    /// </summary>
    [DataContract]
    public class MultiCompFluidRaw : MultiCompFluid, IMultiCompFluid
    {
        private MultiComponentResultRaw rawResult;
        private Temperature dewTemperature;
        private Temperature bubTemperature;

        protected MultiCompFluidRaw()
        {
            LiquidProperties = new List<RawFluidPoint>();
            BulkProperties = new List<RawFluidPoint>();
            VaporProperties = new List<RawFluidPoint>();
        }

        /// <summary>The rows are made from the raw result, so a saved input carries only the result.</summary>
        [XmlIgnore]
        public List<RawFluidPoint> LiquidProperties { get; private set; }

        /// <summary>The two-phase rows, in ascending temperature.</summary>
        [XmlIgnore]
        public List<RawFluidPoint> BulkProperties { get; private set; }

        [XmlIgnore]
        public List<RawFluidPoint> VaporProperties { get; private set; }

        [DataMember]
        public MultiComponentResultRaw MultiComponentResultRaw
        {
            get { return rawResult; }
            set
            {
                rawResult = value;
                if (rawResult != null) { Initialize(rawResult); }
            }
        }

        public static MultiCompFluidRaw CreateFluid(MultiComponentResultRaw result, string fluidName, Pressure operatingPressure, Temperature minTemp,
            Temperature maxTemp, List<Component> components, double totalComposition, bool isMolar,
            string packageNameLiq, string packageNameVap, bool isSinglePhase, CeFluidGroup ceFluidGroup)
        {
            MultiCompFluidRaw fluid = new MultiCompFluidRaw();

            fluid.rawResult = result;
            fluid.Name = fluidName;
            fluid.MinimumTemperature = minTemp.Clone();
            fluid.MaximumTemperature = maxTemp.Clone();
            fluid.OperatingPressure = operatingPressure.Clone();
            fluid.Components = components;
            fluid.ComponentSpecs = GetComponentSpecs(result.Components, components, totalComposition, isMolar);
            fluid.TotalComposition = totalComposition;
            fluid.IsSinglePhase = isSinglePhase;
            fluid.LiquidPackageName = packageNameLiq;
            fluid.VaporPackageName = packageNameVap;
            fluid.CeFluidGroup = ceFluidGroup;
            fluid.IsMolar = isMolar;
            fluid.Initialize(result);
            fluid.IsTwoPhase = !isSinglePhase && fluid.BulkProperties.Count > 0;

            return fluid;
        }

        /// <summary>
        /// Fills the three tables from the result. The result names the band's edges physically (the
        /// bubble point is the lower one), so the edges are taken as the lower and the higher of the two.
        /// </summary>
        private void Initialize(MultiComponentResultRaw result)
        {
            Dictionary<string, double> weights = (result.Components ?? new List<ComponentResult>())
                .GroupBy(c => c.FluidName ?? string.Empty).ToDictionary(g => g.Key, g => g.First().MolecularWeight);

            LiquidProperties = ToPoints(result.LiquidProperties, weights);
            BulkProperties = ToPoints(result.BulkProperties == null ? null : result.BulkProperties.Cast<RawProperty>(), weights);
            VaporProperties = ToPoints(result.VaporProperties, weights);

            dewTemperature = new Temperature(TemperatureType.Celsius, Math.Min(result.DewTemp, result.BubTemp));
            bubTemperature = new Temperature(TemperatureType.Celsius, Math.Max(result.DewTemp, result.BubTemp));
        }

        private static List<RawFluidPoint> ToPoints(IEnumerable<RawProperty> rows, Dictionary<string, double> weights)
        {
            if (rows == null) { return new List<RawFluidPoint>(); }
            return rows.Select(r => new RawFluidPoint(r, weights)).OrderBy(p => p.TempC).ThenBy(p => p.YBulk).ToList();
        }

        /// <summary>
        /// Re-implements the interface's member so that the file written for this fluid carries its
        /// raw tables.
        /// </summary>
        public new MultiComponentFluid2 GetSerializableFluid()
        {
            MultiComponentFluid2 fluid = base.GetSerializableFluid();
            fluid.MultiComponentResult = null;
            fluid.MultiComponentResultRaw = rawResult;
            return fluid;
        }

        public override Fluid Clone()
        {
            return CreateFluid(rawResult, BaseFluidName, OperatingPressure, MinimumTemperature, MaximumTemperature,
                Components, TotalComposition, IsMolar, LiquidPackageName, VaporPackageName, IsSinglePhase, CeFluidGroup);
        }

        public override int NumComponents
        {
            get { return rawResult.NumComponent; }
        }

        public override bool IsLiquidPropsValid
        {
            get { return LiquidProperties.Count > 0; }
        }

        public override bool IsVaporPropsValid
        {
            get { return VaporProperties.Count > 0; }
        }

        public override bool IsIsoThermal
        {
            get { return Math.Abs((dewTemperature - bubTemperature).Convert(TemperatureIntervalType.Celsius)) < 1; }
        }

        #region Band and vapour quality

        public override VaporFraction MinVaporQuality
        {
            get { return new VaporFraction(VaporFractionType.Molar, rawResult.MinVaporQuality); }
        }

        public override VaporFraction MaxVaporQuality
        {
            get { return new VaporFraction(VaporFractionType.Molar, rawResult.MaxVaporQuality); }
        }

        public override Temperature MinPhaseChangeTemp
        {
            get { return dewTemperature.Clone(); }
        }

        public override Temperature MaxPhaseChangeTemp
        {
            get { return bubTemperature.Clone(); }
        }

        public override Temperature GetDewTemperature(Pressure pressure)
        {
            return dewTemperature.Clone();
        }

        public override Temperature GetBubTemperature(Pressure pressure)
        {
            return bubTemperature.Clone();
        }

        public override Pressure CritialPressure
        {
            get { return new Pressure(PressureType.KilopascalsAbsolute, rawResult.CriticalPressure); }
        }

        public override Temperature CriticalTemperature
        {
            get { return new Temperature(TemperatureType.Kelvin, rawResult.CriticalTemperature); }
        }

        public override LatentHeat GetLatentHeat(Temperature temp)
        {
            return new LatentHeat(LatentHeatType.KJ_KG, rawResult.EnthaplyVaporization / rawResult.MolecularWeight);
        }

        /// <summary>
        /// The molar vapour quality of the bulk rows at the temperature; the minimum quality at or
        /// below the band and the maximum at or above it.
        /// </summary>
        public override VaporFraction GetVaporQuality(Temperature temp)
        {
            if (IsSinglePhase || BulkProperties.Count == 0) { return MinVaporQuality; }

            double tempC = temp.Convert(TemperatureType.Celsius);
            if (tempC <= dewTemperature.Convert(TemperatureType.Celsius)) { return MinVaporQuality; }
            if (tempC >= bubTemperature.Convert(TemperatureType.Celsius)) { return MaxVaporQuality; }

            return new VaporFraction(VaporFractionType.Molar, Lookup(BulkProperties, Axis.X, tempC, YFluidProperty.MolarVaporQuality));
        }

        public override Temperature GetTemperature(VaporFraction vaporQuality)
        {
            if (vaporQuality.Value <= 0 || BulkProperties.Count == 0) { return dewTemperature.Clone(); }
            if (vaporQuality.Value >= 1) { return bubTemperature.Clone(); }

            double molar = vaporQuality.Convert(VaporFractionType.Molar, this);
            return new Temperature(TemperatureType.Celsius, Lookup(ByQuality, Axis.Y, molar, YFluidProperty.Temperature));
        }

        public override bool HasMolarVaporQuality
        {
            get { return BulkProperties.Count > 1; }
        }

        public override double CalculateMassVaporFraction(double molarVaporFraction)
        {
            if (BulkProperties.Count < 2 || molarVaporFraction <= 0 || molarVaporFraction >= 1) { return molarVaporFraction; }
            return Lookup(ByQuality, Axis.Y, molarVaporFraction, YFluidProperty.MassVaporQuality);
        }

        public override double CalculateMolarVaporFraction(double massVaporFraction)
        {
            if (BulkProperties.Count < 2 || massVaporFraction <= 0 || massVaporFraction >= 1) { return massVaporFraction; }
            RawFluidPoint[] rows = BulkProperties.OrderBy(p => p.MassVaporQuality).ToArray();
            Quality quality;
            int index = FluidTableInterpolator.FindBracketIndexAscending(rows, massVaporFraction, p => p.MassVaporQuality, out quality);
            if (quality == Quality.Exact) { return rows[index].YBulk; }
            int lower = index == 0 ? 0 : index - 1;
            int upper = index == 0 ? 1 : index;
            return Interpolator.Interpolate(rows[lower].YBulk, rows[upper].YBulk, rows[lower].MassVaporQuality, rows[upper].MassVaporQuality, massVaporFraction);
        }

        private RawFluidPoint[] ByQuality
        {
            get { return BulkProperties.OrderBy(p => p.YBulk).ToArray(); }
        }

        #endregion

        #region Table lookup

        /// <summary>
        /// The value of a property in a table, through the nearest rows on the axis (X temperature,
        /// Y molar vapour quality); the rows must be ordered on that axis.
        /// </summary>
        private static double Lookup(IList<RawFluidPoint> table, Axis axis, double key, YFluidProperty property)
        {
            RawFluidPoint[] rows = table as RawFluidPoint[] ?? table.ToArray();
            RawFluidPoint[] nearest = FluidTableInterpolator.SelectNearestPoints(key, rows, axis, property);
            return FluidTableInterpolator.InterpolateProperty(key,
                p => ((IFluidPropertyCalculator)p).CalculatePropertyAtState(axis, property),
                p => ((IFluidPropertyCalculator)p).CalculateProperty(property), nearest,
                property == YFluidProperty.MixVapEnthalpy);
        }

        /// <summary>
        /// The table for a temperature: the bulk rows inside the band, the liquid rows below it and
        /// the vapour rows above it, the bulk rows again where that table is empty. A single-phase
        /// fluid has its liquid table, else its vapour table.
        /// </summary>
        private List<RawFluidPoint> TableAt(double tempC)
        {
            if (IsSinglePhase || BulkProperties.Count == 0)
            {
                return LiquidProperties.Count > 0 ? LiquidProperties : VaporProperties;
            }
            if (MathHelper.IsNearlyBelowOrEqual(tempC, dewTemperature.Convert(TemperatureType.Celsius), bubTemperature.Convert(TemperatureType.Celsius), 0.0001, false))
            {
                return BulkProperties;
            }
            if (tempC < dewTemperature.Convert(TemperatureType.Celsius))
            {
                return LiquidProperties.Count > 0 ? LiquidProperties : BulkProperties;
            }
            return VaporProperties.Count > 0 ? VaporProperties : BulkProperties;
        }

        /// <summary>
        /// A property at a state. Across the band of an isothermal fluid the rows share a
        /// temperature, so they are read against the molar vapour quality instead.
        /// </summary>
        private double GetValue(List<RawFluidPoint> table, Temperature temp, VaporFraction phFrac, YFluidProperty property)
        {
            double tempC = temp.Convert(TemperatureType.Celsius);
            if (table == BulkProperties && IsIsoThermal && phFrac != null && !phFrac.IsValueOpen)
            {
                return Lookup(ByQuality, Axis.Y, phFrac.Convert(VaporFractionType.Molar, this), property);
            }
            return Lookup(table, Axis.X, tempC, property);
        }

        private double GetValue(Temperature temp, VaporFraction phFrac, YFluidProperty property)
        {
            return GetValue(TableAt(temp.Convert(TemperatureType.Celsius)), temp, phFrac, property);
        }

        #endregion

        #region Properties

        public override bool HasSurfaceTension
        {
            get { return LiquidProperties.Concat(BulkProperties).Any(p => p.SurfaceTension > 0); }
        }

        public override double GetSurfaceTension(Temperature temp, VaporFraction phFrac)
        {
            return HasSurfaceTension ? GetValue(temp, phFrac, YFluidProperty.SurfaceTension) : 0.0;
        }

        public override LatentHeatProfile GetEnthalpy(Temperature temp, VaporFraction phFrac)
        {
            Func<LatentHeat> getLiquid = () => new LatentHeat(LatentHeatType.KJ_KG, GetValue(BulkProperties.Count > 0 ? BulkProperties : TableAt(temp.Convert(TemperatureType.Celsius)), temp, phFrac,
                BulkProperties.Count > 0 ? YFluidProperty.MixLiqEnthalpy : YFluidProperty.Enthalpy));
            Func<LatentHeat> getVapor = () => new LatentHeat(LatentHeatType.KJ_KG, GetValue(BulkProperties.Count > 0 ? BulkProperties : TableAt(temp.Convert(TemperatureType.Celsius)), temp, phFrac,
                BulkProperties.Count > 0 ? YFluidProperty.MixVapEnthalpy : YFluidProperty.Enthalpy));
            Func<LatentHeat> getBulk = () => new LatentHeat(LatentHeatType.KJ_KG, GetValue(temp, phFrac, YFluidProperty.Enthalpy));

            return new LatentHeatSources(getLiquid, getVapor, getBulk);
        }

        /// <summary>
        /// Outside the band one value, to the liquid or the vapour slot by the vapour quality there;
        /// inside it the liquid and vapour parts of the bulk rows. Values in the table's units, scaled
        /// by factor (Pa·s to cP).
        /// </summary>
        private void GetPair(Temperature temp, VaporFraction vaporQual, YFluidProperty bulk, YFluidProperty liquidPart, YFluidProperty vaporPart,
            double factor, out double? liquid, out double? vapor)
        {
            if (!IsBulkRegion(temp))
            {
                bool isGas = GetVaporQuality(temp).Value >= 1.0;
                double value = GetValue(temp, vaporQual, bulk) * factor;
                liquid = isGas ? (double?)null : value;
                vapor = isGas ? value : (double?)null;
            }
            else
            {
                liquid = GetValue(BulkProperties, temp, vaporQual, liquidPart) * factor;
                vapor = GetValue(BulkProperties, temp, vaporQual, vaporPart) * factor;
            }
        }

        internal override void GetDensity(Temperature temp, VaporFraction vaporQual, out Density liquid, out Density vapor)
        {
            double? l, v;
            GetPair(temp, vaporQual, YFluidProperty.Density, YFluidProperty.MixLiqDensity, YFluidProperty.MixVapDensity, 1.0, out l, out v);
            liquid = l == null ? new Density() : new Density(DensityType.KG_MT3, l.Value);
            vapor = v == null ? new Density() : new Density(DensityType.KG_MT3, v.Value);
        }

        internal override void GetSpecificHeat(Temperature temp, VaporFraction vaporQual, out IHeat liquid, out IHeat vapor)
        {
            double? l, v;
            GetPair(temp, vaporQual, YFluidProperty.SpecificHeat, YFluidProperty.MixLiqSpecificHeat, YFluidProperty.MixVapSpecificHeat, 1.0, out l, out v);
            liquid = l == null ? new SpecificHeat() : new SpecificHeat(SpecificHeatType.KJ_KGK, l.Value);
            vapor = v == null ? new SpecificHeat() : new SpecificHeat(SpecificHeatType.KJ_KGK, v.Value);
        }

        internal override void GetThermalConductivity(Temperature temp, VaporFraction vaporQual, out ThermalConductivity liquid, out ThermalConductivity vapor)
        {
            double? l, v;
            GetPair(temp, vaporQual, YFluidProperty.ThermalConductivity, YFluidProperty.MixLiqThermalConductivity, YFluidProperty.MixVapThermalConductivity, 1.0, out l, out v);
            liquid = l == null ? new ThermalConductivity() : new ThermalConductivity(ThermalConductivityType.W_MK, l.Value);
            vapor = v == null ? new ThermalConductivity() : new ThermalConductivity(ThermalConductivityType.W_MK, v.Value);
        }

        internal override void GetViscosity(Temperature temp, VaporFraction vaporQual, out Viscosity liquid, out Viscosity vapor)
        {
            double? l, v;
            GetPair(temp, vaporQual, YFluidProperty.Viscosity, YFluidProperty.MixLiqViscosity, YFluidProperty.MixVapViscosity, 1000.0, out l, out v);
            liquid = l == null ? new Viscosity() : new Viscosity(ViscosityType.CPS, l.Value);
            vapor = v == null ? new Viscosity() : new Viscosity(ViscosityType.CPS, v.Value);
        }

        #endregion
    }

    /// <summary>
    /// One row of a raw fluid's table: the state (temperature in degrees Celsius, molar vapour
    /// quality YBulk, mass vapour quality) and the values the server computed there. The mass
    /// quality comes from the phase compositions when the row has them (the mass share of the
    /// vapour, y·Mv / (y·Mv + (1 − y)·Ml)), else from the row's own mass quality.
    /// </summary>
    public sealed class RawFluidPoint : IFluidPropertyCalculator
    {
        private readonly RawProperty row;
        private readonly BulkRawProperty bulk;

        internal RawFluidPoint(RawProperty row, Dictionary<string, double> molecularWeights)
        {
            this.row = row;
            this.bulk = row as BulkRawProperty;
            MassVaporQuality = bulk == null ? row.VaporQuality : bulk.MassVaporQuality;

            if (bulk != null && bulk.ComponentComposition != null && bulk.ComponentComposition.Count > 0
                && bulk.ComponentComposition.All(c => c.ComponentName != null && molecularWeights.ContainsKey(c.ComponentName)))
            {
                double liquidWeight = bulk.ComponentComposition.Sum(c => c.LiquidComposition * molecularWeights[c.ComponentName]);
                double vaporWeight = bulk.ComponentComposition.Sum(c => c.VaporComposition * molecularWeights[c.ComponentName]);
                double y = row.VaporQuality;
                double total = y * vaporWeight + (1 - y) * liquidWeight;
                if (total > 0) { MassVaporQuality = y * vaporWeight / total; }
            }
        }

        public double TempC
        {
            get { return row.Temperature; }
        }

        /// <summary>The molar vapour quality of the row.</summary>
        public double YBulk
        {
            get { return row.VaporQuality; }
        }

        public double MassVaporQuality { get; private set; }

        public double SurfaceTension
        {
            get { return row.SurfaceTension; }
        }

        double IFluidPropertyCalculator.CalculatePropertyAtState(Axis axis, YFluidProperty property)
        {
            return axis == Axis.X ? TempC : YBulk;
        }

        double IFluidPropertyCalculator.CalculateProperty(YFluidProperty property)
        {
            switch (property)
            {
                case YFluidProperty.Temperature: return row.Temperature;
                case YFluidProperty.MassVaporQuality: return MassVaporQuality;
                case YFluidProperty.MolarVaporQuality: return row.VaporQuality;
                case YFluidProperty.Enthalpy: return row.Enthalpy;
                case YFluidProperty.Density: return row.Density;
                case YFluidProperty.SpecificHeat: return row.SpecificHeat;
                case YFluidProperty.ThermalConductivity: return row.ThermalConductivity;
                case YFluidProperty.Viscosity: return row.Viscosity;
                case YFluidProperty.SurfaceTension: return row.SurfaceTension;
            }
            // The liquid and vapour parts exist on the bulk rows only; a plain row stands for both.
            if (bulk == null)
            {
                switch (property)
                {
                    case YFluidProperty.MixLiqEnthalpy:
                    case YFluidProperty.MixVapEnthalpy: return row.Enthalpy;
                    case YFluidProperty.MixLiqDensity:
                    case YFluidProperty.MixVapDensity: return row.Density;
                    case YFluidProperty.MixLiqViscosity:
                    case YFluidProperty.MixVapViscosity: return row.Viscosity;
                    case YFluidProperty.MixLiqThermalConductivity:
                    case YFluidProperty.MixVapThermalConductivity: return row.ThermalConductivity;
                    case YFluidProperty.MixLiqSpecificHeat:
                    case YFluidProperty.MixVapSpecificHeat: return row.SpecificHeat;
                }
                throw new ArgumentOutOfRangeException("property");
            }
            switch (property)
            {
                case YFluidProperty.MixLiqEnthalpy: return bulk.MixLiqEnthalpy;
                case YFluidProperty.MixLiqDensity: return bulk.MixLiqDensity;
                case YFluidProperty.MixLiqViscosity: return bulk.MixLiqViscosity;
                case YFluidProperty.MixLiqThermalConductivity: return bulk.MixLiqThermalConductivity;
                case YFluidProperty.MixLiqSpecificHeat: return bulk.MixLiqSpecificHeat;
                case YFluidProperty.MixVapEnthalpy: return bulk.MixVapEnthalpy;
                case YFluidProperty.MixVapDensity: return bulk.MixVapDensity;
                case YFluidProperty.MixVapViscosity: return bulk.MixVapViscosity;
                case YFluidProperty.MixVapThermalConductivity: return bulk.MixVapThermalConductivity;
                case YFluidProperty.MixVapSpecificHeat: return bulk.MixVapSpecificHeat;
            }
            throw new ArgumentOutOfRangeException("property");
        }
    }
}
