using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Measurements;

namespace Fluids
{
    /// <summary>
    /// Base of every fluid the heat balance and the solvers work with (the IFluid role). A subclass
    /// gives the liquid and vapour value of each property; this class turns them into the ValueSet
    /// the callers read: Primary liquid, Secondary vapour, Tertiary the value at the given vapour
    /// quality, Quaternary the liquid part and Quinary the vapour part. A saved input holds its
    /// fluids whole, each written under the name of its kind.
    /// </summary>
    [DataContract]
    [XmlInclude(typeof(RalriroFluid)), XmlInclude(typeof(SeldalixFluid)), XmlInclude(typeof(CustomFluid)), XmlInclude(typeof(MultiCompFluid)), XmlInclude(typeof(MultiCompFluidRaw))]
    public abstract class Fluid : IFluid, IVaporFractionConverter
    {
        private string baseFluidName;
        private bool isGas;
        private Pressure operatingPressure = new Pressure(PressureType.PoundPerSquareInchAbsolute, 14.696);

        /// <summary>
        /// Raised for a fluid whose name is translated; a handler puts the translated name in Note.
        /// </summary>
        public static event EventHandler<NameEventArgs> GetTranslatedFluidName;

        protected Fluid()
        {
            IsSinglePhase = true;
            FluidAccessLevel = FluidAccessLevel.Global;
        }

        #region Names and kinds

        [XmlIgnore]
        public virtual string BaseFluidName
        {
            get { return baseFluidName; }
            set { baseFluidName = value; }
        }

        [DataMember]
        [XmlAttribute]
        public virtual string Name
        {
            get
            {
                EventHandler<NameEventArgs> handler = GetTranslatedFluidName;
                if (TranslateFluidName && handler != null)
                {
                    NameEventArgs args = new NameEventArgs(baseFluidName);
                    handler(this, args);
                    if (!string.IsNullOrEmpty(args.Note))
                        return args.Note;
                }
                return baseFluidName;
            }
            set { baseFluidName = value; }
        }

        /// <summary>
        /// The name as listed, with the concentration of a mixture below 100 %.
        /// </summary>
        public virtual string Display
        {
            get
            {
                if (Concentration > 0d && Concentration < 100d)
                    return string.Format("{0} {1:0.##}%", Name, Concentration);
                return Name;
            }
        }

        [XmlAttribute]
        public FluidAccessLevel FluidAccessLevel { get; set; }

        [XmlIgnore]
        public bool TranslateFluidName { get; set; }

        [XmlAttribute]
        public int FluidNumber { get; set; }

        [DataMember]
        [XmlAttribute]
        public CeFluidGroup CeFluidGroup { get; set; }

        [XmlAttribute]
        public double Concentration { get; set; }

        public virtual bool IsCustomFluid
        {
            get { return this is CustomFluid; }
        }

        public virtual bool IsMultiCompFluid
        {
            get { return this is MultiCompFluid; }
        }

        /// <summary>
        /// Steam (the two-phase water of the built-in catalogue) condenses at one temperature, so the
        /// heat balance keeps its outlet at the inlet temperature.
        /// </summary>
        public virtual bool IsFluidHackSteam
        {
            get { return false; }
        }

        public virtual bool IsIsoThermal
        {
            get { return !MinPhaseChangeTemp.IsValueOpen && MinPhaseChangeTemp.EqualsWithTolerance(MaxPhaseChangeTemp); }
        }

        [XmlAttribute]
        public bool IsSinglePhase { get; set; }

        [XmlAttribute]
        public bool IsTwoPhase { get; set; }

        [XmlAttribute]
        public virtual bool IsGas
        {
            get { return isGas; }
            set { isGas = value; }
        }

        public abstract Tier Package { get; }

        public virtual int NumComponents
        {
            get { return 1; }
        }

        [DataMember]
        public Pressure OperatingPressure
        {
            get { return operatingPressure; }
            set { operatingPressure = value; }
        }

        #endregion

        #region Ranges

        public abstract Temperature GetMaxTemp();

        public abstract Temperature GetMinTemp();

        /// <summary>The range of one state's data; a fluid without data per state gives its whole range.</summary>
        public virtual Temperature GetMaxTemp(FluidPhase state)
        {
            return GetMaxTemp();
        }

        public virtual Temperature GetMinTemp(FluidPhase state)
        {
            return GetMinTemp();
        }

        public virtual double GetMaxConc()
        {
            return 100d;
        }

        public virtual double GetMinConc()
        {
            return 100d;
        }

        public abstract Fluid Clone();

        public virtual VaporFraction MinVaporQuality
        {
            get { return new VaporFraction(VaporFractionType.Mass, IsSinglePhase && IsGas ? 1d : 0d); }
        }

        public virtual VaporFraction MaxVaporQuality
        {
            get { return new VaporFraction(VaporFractionType.Mass, IsSinglePhase && !IsGas ? 0d : 1d); }
        }

        public virtual Temperature MaxPhaseChangeTemp
        {
            get { return new Temperature(); }
        }

        public virtual Temperature MinPhaseChangeTemp
        {
            get { return new Temperature(); }
        }

        public virtual Pressure MinOperatingPressure
        {
            get { return new Pressure(); }
        }

        public virtual Pressure MaxOperatingPressure
        {
            get { return new Pressure(); }
        }

        public virtual Pressure CritialPressure
        {
            get { return new Pressure(); }
        }

        public virtual Temperature CriticalTemperature
        {
            get { return new Temperature(); }
        }

        /// <summary>
        /// A temperature moved into the fluid's range: below the minimum gives the minimum, above the
        /// maximum the maximum.
        /// </summary>
        public static Temperature SetTemperatureInRange(Fluid fluid, Temperature temperature)
        {
            if (fluid == null || temperature == null)
                return temperature;
            Temperature min = fluid.GetMinTemp();
            Temperature max = fluid.GetMaxTemp();
            if (min != null && !min.IsValueOpen && temperature < min)
                return min.Clone();
            if (max != null && !max.IsValueOpen && temperature > max)
                return max.Clone();
            return temperature;
        }

        /// <summary>
        /// A mass vapour quality moved into the fluid's quality range.
        /// </summary>
        public static double SetMassVaporQualInRange(Fluid fluid, VaporFraction vaporQuality)
        {
            double value = vaporQuality.Convert(VaporFractionType.Mass, fluid);
            double min = fluid.MinVaporQuality.Convert(VaporFractionType.Mass, fluid);
            double max = fluid.MaxVaporQuality.Convert(VaporFractionType.Mass, fluid);
            return Math.Max(min, Math.Min(max, value));
        }

        #endregion

        #region Properties

        internal abstract void GetDensity(Temperature temp, VaporFraction vaporQual, out Density liquid, out Density vapor);

        internal abstract void GetSpecificHeat(Temperature temp, VaporFraction vaporQual, out IHeat liquid, out IHeat vapor);

        internal abstract void GetThermalConductivity(Temperature temp, VaporFraction vaporQual, out ThermalConductivity liquid, out ThermalConductivity vapor);

        internal abstract void GetViscosity(Temperature temp, VaporFraction vaporQual, out Viscosity liquid, out Viscosity vapor);

        public ValueSet<Density> GetDensity(Temperature temp, VaporFraction vaporQual)
        {
            Density liquid, vapor;
            GetDensity(temp, vaporQual, out liquid, out vapor);
            // The mixture density is the homogeneous one: 1 / (x / rhoV + (1 - x) / rhoL).
            return CreateValueSet(liquid, vapor, vaporQual, (l, v, x) =>
                new Density(DensityType.KG_MT3, 1d / (x / v.Convert(DensityType.KG_MT3) + (1d - x) / l.Convert(DensityType.KG_MT3))));
        }

        public ValueSet<double> GetSpecificGravity(Temperature temp, VaporFraction vaporQual)
        {
            ValueSet<Density> density = GetDensity(temp, vaporQual);
            Func<Density, double> gravity = d => d == null ? 0d : Density.ConvertFromDensityToSecificGravity(d);
            if (density.Phase == FluidPhase.TwoPhase)
                return new ValueSet<double>(gravity(density.Primary), gravity(density.Secondary), gravity(density.Tertiary), gravity(density.Quaternary), gravity(density.Quinary));
            return new ValueSet<double>(gravity(density.Primary), gravity(density.Secondary), density.Phase);
        }

        public ValueSet<IHeat> GetSpecificHeat(Temperature temp, VaporFraction vaporQual)
        {
            IHeat liquid, vapor;
            GetSpecificHeat(temp, vaporQual, out liquid, out vapor);
            return CreateValueSet(liquid, vapor, vaporQual, (l, v, x) =>
                new SpecificHeat(SpecificHeatType.KJ_KGK, Mix(l.Convert(SpecificHeatType.KJ_KGK), v.Convert(SpecificHeatType.KJ_KGK), x)));
        }

        public ValueSet<ThermalConductivity> GetThermalConductivity(Temperature temp, VaporFraction vaporQual)
        {
            ThermalConductivity liquid, vapor;
            GetThermalConductivity(temp, vaporQual, out liquid, out vapor);
            return CreateValueSet(liquid, vapor, vaporQual, (l, v, x) =>
                new ThermalConductivity(ThermalConductivityType.W_MK, Mix(l.Convert(ThermalConductivityType.W_MK), v.Convert(ThermalConductivityType.W_MK), x)));
        }

        public ValueSet<Viscosity> GetViscosity(Temperature temp, VaporFraction vaporQual)
        {
            Viscosity liquid, vapor;
            GetViscosity(temp, vaporQual, out liquid, out vapor);
            return CreateValueSet(liquid, vapor, vaporQual, (l, v, x) =>
                new Viscosity(ViscosityType.CPS, Mix(l.Convert(ViscosityType.CPS), v.Convert(ViscosityType.CPS), x)));
        }

        private static double Mix(double liquid, double vapor, double massQuality)
        {
            return (1d - massQuality) * liquid + massQuality * vapor;
        }

        /// <summary>
        /// The phase comes from the mass vapour quality: 0 or below is liquid, 1 or above vapour,
        /// between them two-phase. An open quality takes the phase of a single-phase fluid.
        /// </summary>
        internal FluidPhase GetPhase(VaporFraction vaporQual, out double massQuality)
        {
            if (vaporQual == null || vaporQual.IsValueOpen)
                massQuality = IsGas ? 1d : 0d;
            else
                massQuality = vaporQual.Convert(VaporFractionType.Mass, this);
            if (massQuality <= 0d)
                return FluidPhase.Liquid;
            if (massQuality >= 1d)
                return FluidPhase.Vapor;
            return FluidPhase.TwoPhase;
        }

        private ValueSet<T> CreateValueSet<T>(T liquid, T vapor, VaporFraction vaporQual, Func<T, T, double, T> mix)
        {
            double x;
            FluidPhase phase = GetPhase(vaporQual, out x);
            if (phase != FluidPhase.TwoPhase)
                return new ValueSet<T>(liquid, vapor, phase);
            return new ValueSet<T>(liquid, vapor, mix(liquid, vapor, x), liquid, vapor);
        }

        #endregion

        #region Phase change

        /// <summary>
        /// True for a two-phase fluid at a temperature inside its phase-change range.
        /// </summary>
        internal bool IsBulkRegion(Temperature temp)
        {
            Temperature min = MinPhaseChangeTemp;
            Temperature max = MaxPhaseChangeTemp;
            if (!IsTwoPhase || min.IsValueOpen || max.IsValueOpen)
                return false;
            return temp.GreaterThanOrEqual(min) && temp.LessThanOrEqual(max);
        }

        public virtual Temperature GetBubTemperature(Pressure pressure)
        {
            return MinPhaseChangeTemp;
        }

        public Temperature GetBubTemperature()
        {
            return GetBubTemperature(OperatingPressure);
        }

        public virtual Pressure GetDewPressure(Temperature temp)
        {
            return OperatingPressure == null ? new Pressure() : OperatingPressure.Clone();
        }

        public virtual Temperature GetDewTemperature(Pressure pressure)
        {
            return MaxPhaseChangeTemp;
        }

        public Temperature GetDewTemperature()
        {
            return GetDewTemperature(OperatingPressure);
        }

        public virtual LatentHeat GetLatentHeat(Temperature temp)
        {
            return new LatentHeat(LatentHeatType.KJ_KG, 0d);
        }

        public virtual bool HasSurfaceTension
        {
            get { return false; }
        }

        public virtual double GetSurfaceTension(Temperature temp, VaporFraction phFrac)
        {
            return 0d;
        }

        public virtual bool HasEnthalpy
        {
            get { return false; }
        }

        public virtual LatentHeatProfile GetEnthalpy(Temperature temp, VaporFraction phFrac)
        {
            LatentHeat latent = GetLatentHeat(temp);
            return new LatentHeatProfile(latent, latent, latent);
        }

        /// <summary>
        /// The temperature at a vapour quality, taken linearly across the phase-change range.
        /// </summary>
        public virtual Temperature GetTemperature(VaporFraction vaporQuality)
        {
            Temperature min = MinPhaseChangeTemp;
            Temperature max = MaxPhaseChangeTemp;
            if (min.IsValueOpen || max.IsValueOpen)
                return new Temperature();
            double x = Math.Max(0d, Math.Min(1d, vaporQuality.Convert(VaporFractionType.Mass, this)));
            double minC = min.Convert(TemperatureType.Celsius);
            return new Temperature(TemperatureType.Celsius, minC + x * (max.Convert(TemperatureType.Celsius) - minC));
        }

        /// <summary>
        /// The mass vapour quality at a temperature: liquid below the phase-change range, vapour
        /// above it, linear across it. A fluid that does not change phase stays in its phase.
        /// </summary>
        public virtual VaporFraction GetVaporQuality(Temperature temp)
        {
            Temperature min = MinPhaseChangeTemp;
            Temperature max = MaxPhaseChangeTemp;
            if (IsSinglePhase || min.IsValueOpen || max.IsValueOpen)
                return new VaporFraction(VaporFractionType.Mass, IsGas ? 1d : 0d);
            double t = temp.Convert(TemperatureType.Celsius);
            double minC = min.Convert(TemperatureType.Celsius);
            double maxC = max.Convert(TemperatureType.Celsius);
            if (t <= minC)
                return new VaporFraction(VaporFractionType.Mass, 0d);
            if (t >= maxC)
                return new VaporFraction(VaporFractionType.Mass, 1d);
            return new VaporFraction(VaporFractionType.Mass, (t - minC) / (maxC - minC));
        }

        /// <summary>
        /// A condensing (hot) side starts at the upper end of the phase change, an evaporating
        /// (cold) side at the lower end.
        /// </summary>
        public virtual Temperature GetInitialPhaseChangeTemperature(bool isHotSide)
        {
            return isHotSide ? MaxPhaseChangeTemp : MinPhaseChangeTemp;
        }

        public virtual Temperature GetEndingPhaseChangeTemperature(bool isHotSide)
        {
            return isHotSide ? MinPhaseChangeTemp : MaxPhaseChangeTemp;
        }

        #endregion

        #region IVaporFractionConverter

        /// <summary>Whether the fluid's vapour qualities can be given on the molar basis.</summary>
        public virtual bool HasMolarVaporQuality
        {
            get { return false; }
        }

        public virtual double CalculateMassVaporFraction(double molarVaporFraction)
        {
            return molarVaporFraction;
        }

        public virtual double CalculateMolarVaporFraction(double massVaporFraction)
        {
            return massVaporFraction;
        }

        #endregion

        public override string ToString()
        {
            return Display;
        }
    }
}
