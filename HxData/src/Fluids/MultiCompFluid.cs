/*
 * Computes thermophysical properties of a multi-component fluid from curve fits held in a
 * MultiComponentResult. Initialize copies each fit's equation number and coefficients into three
 * Properties sets: a liquid range up to DewTemp, a bulk range from DewTemp to BubTemp, and a vapor
 * range above BubTemp. A property request converts temperature to Celsius and vapor fraction to
 * molar. GetProperty, or a bulk-only helper, picks the set, and GetValue passes its equation
 * number and coefficients to XCalcFunction, which evaluates the chosen formula. CreateFluid and
 * the MultiComponentResult setter are the routes that run Initialize, and the lookups read the
 * sets and boundary temperatures it fills. GetComponentSpecs and GetSerializableFluid turn
 * composition and settings into storable records.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using Measurements;
using HxRemoting.Input;

namespace Fluids
{
    /// <summary>
    /// Only members marked DataMember are serialized. The fitted property sets, boundary
    /// temperatures and critical data are private fields without that mark, so they exist only
    /// after the MultiComponentResult setter or CreateFluid has run Initialize.
    /// </summary>
    [DataContract]
    public class MultiCompFluid : Fluid, IMultiCompFluid, IVaporFractionConverter, IFluid
    {
        /// <summary>
        /// Leaves liquidProps, bulkProps, vapProps and the boundary temperatures null. Every lookup
        /// that reads them throws NullReferenceException until Initialize has run.
        /// </summary>
        protected MultiCompFluid() { }

        /// <summary>
        /// One fitted property set for a single temperature range. Each eq field names the formula
        /// XCalcFunction applies to the coefficient list of the same suffix. Lists start empty, so
        /// a fit that GetProperties skips leaves no coefficients.
        /// </summary>
        [DataContract]
        private sealed class Properties
        {
            /// <summary>
            /// Celsius lower bound of the range this set covers. Initialize sets it for all three
            /// sets, but GetProperty and GetVaporQuality compare only the bulk set's bounds against
            /// temperatures.
            /// </summary>
            [DataMember]
            public double TCmin;
            [DataMember]
            public double TCmax;
            /// <summary>
            /// IsValid and HasSurfaceTension treat an equation number of 0 or less as no usable
            /// fit. XCalcFunction, however, would read 0 as a one-term polynomial.
            /// </summary>
            [DataMember]
            public Int16 eqRHO;
            [DataMember]
            public Int16 eqCP;
            [DataMember]
            public Int16 eqLAM;
            [DataMember]
            public Int16 eqMU;
            [DataMember]
            public Int16 eqENT;
            /// <summary>
            /// The l-suffixed fits come from the phase's MixLiq properties. They are read only from
            /// bulkProps, by the bf helpers that give the liquid side inside the two-phase range.
            /// </summary>
            [DataMember]
            public Int16 eqRHOl;
            [DataMember]
            public Int16 eqCPl;
            [DataMember]
            public Int16 eqLAMl;
            [DataMember]
            public Int16 eqMUl;
            [DataMember]
            public Int16 eqENTl;
            /// <summary>
            /// The v-suffixed fits come from the MixVap properties. They are read only from
            /// bulkProps, by the bg helpers that give the vapor side inside the two-phase range.
            /// </summary>
            [DataMember]
            public Int16 eqRHOv;
            [DataMember]
            public Int16 eqCPv;
            [DataMember]
            public Int16 eqLAMv;
            [DataMember]
            public Int16 eqMUv;
            [DataMember]
            public Int16 eqENTv;
            /// <summary>
            /// Fit of phase fraction against Celsius temperature. GetVaporQuality evaluates it on
            /// bulkProps for temperatures strictly inside the bulk range.
            /// </summary>
            [DataMember]
            public Int16 eqPF;
            /// <summary>
            /// Fit of Celsius temperature against molar phase fraction. GetTemperature uses it when
            /// it is greater than 0 and otherwise falls back to bisection. It stays 0 when the
            /// phase has no Temperatures fit.
            /// </summary>
            [DataMember]
            public Int16 eqTemp;
            /// <summary>
            /// Optional fit. It stays 0, with an empty list, when the phase has no SurfaceTension
            /// data, and SurfaceTension then returns 0.0.
            /// </summary>
            [DataMember]
            public Int16 eqSurfaceTension;
            /// <summary>
            /// The empty initial list is what an optional fit keeps when GetProperties skips it.
            /// XCalcFunction returns -99999 for an empty list, and SurfaceTension checks Count
            /// before calling it.
            /// </summary>
            [DataMember]
            public List<double> cRHO = new List<double>();
            [DataMember]
            public List<double> cCP = new List<double>();
            [DataMember]
            public List<double> cLAM = new List<double>();
            [DataMember]
            public List<double> cMU = new List<double>();
            [DataMember]
            public List<double> cENT = new List<double>();
            [DataMember]
            public List<double> cRHOl = new List<double>();
            [DataMember]
            public List<double> cCPl = new List<double>();
            [DataMember]
            public List<double> cLAMl = new List<double>();
            [DataMember]
            public List<double> cMUl = new List<double>();
            [DataMember]
            public List<double> cENTl = new List<double>();
            [DataMember]
            public List<double> cRHOv = new List<double>();
            [DataMember]
            public List<double> cCPv = new List<double>();
            [DataMember]
            public List<double> cLAMv = new List<double>();
            [DataMember]
            public List<double> cMUv = new List<double>();
            [DataMember]
            public List<double> cENTv = new List<double>();
            [DataMember]
            public List<double> cPF = new List<double>();
            [DataMember]
            public List<double> cTemp = new List<double>();
            [DataMember]
            public List<double> cSurfaceTension = new List<double>();

            public Properties()
            {
                TCmin = 0;
                TCmax = 0;
            }

            /// <summary>
            /// MemberwiseClone copies the Int16 and double fields by value but would leave both
            /// objects sharing each List. Every list is therefore replaced by its own copy. A new
            /// list field needs its own line here, or the clone will share it with the original.
            /// </summary>
            public Properties Clone()
            {
                Properties other = (Properties)this.MemberwiseClone();
                other.cRHO = new List<double>(this.cRHO);
                other.cCP = new List<double>(this.cCP);
                other.cLAM = new List<double>(this.cLAM);
                other.cMU = new List<double>(this.cMU);
                other.cENT = new List<double>(this.cENT);
                other.cRHOl = new List<double>(this.cRHOl);
                other.cCPl = new List<double>(this.cCPl);
                other.cLAMl = new List<double>(this.cLAMl);
                other.cMUl = new List<double>(this.cMUl);
                other.cENTl = new List<double>(this.cENTl);
                other.cRHOv = new List<double>(this.cRHOv);
                other.cCPv = new List<double>(this.cCPv);
                other.cLAMv = new List<double>(this.cLAMv);
                other.cMUv = new List<double>(this.cMUv);
                other.cENTv = new List<double>(this.cENTv);
                other.cPF = new List<double>(this.cPF);
                other.cTemp = new List<double>(this.cTemp);
                other.cSurfaceTension = new List<double>(this.cSurfaceTension);

                return other;
            }

            /// <summary>
            /// A single-phase set needs density, specific heat, conductivity and viscosity fits. A
            /// two-phase set also needs enthalpy. For example, eqENT = 0 passes with isSinglePhase
            /// true and fails with false.
            /// </summary>
            public bool IsValid(bool isSinglePhase)
            {
                if (isSinglePhase)
                {
                    return eqRHO > 0 && eqCP > 0 && eqLAM > 0 && eqMU > 0;
                }
                else
                {
                    return eqRHO > 0 && eqCP > 0 && eqLAM > 0 && eqMU > 0 && eqENT > 0;
                }
            }
        }

        /// <summary>
        /// Filled only by Initialize. liquidProps covers MinLiqTemp to DewTemp, bulkProps DewTemp
        /// to BubTemp, and vapProps BubTemp to MaxVapTemp, all in Celsius.
        /// </summary>
        private Properties liquidProps;
        private Properties bulkProps;
        private Properties vapProps;
        /// <summary>
        /// Celsius Temperature objects made from DewTemp and BubTemp. dewTemperature is the lower
        /// edge of the bulk range and the temperature returned for a quality of 0 or less.
        /// bubTemperature is the upper edge, returned for 1 or more.
        /// </summary>
        private Temperature dewTemperature;
        private Temperature bubTemperature;
        private bool isMolar;
        /// <summary>
        /// Stored raw from the result. The getters further down read critTemp as Kelvin and
        /// critPress as kilopascals absolute.
        /// </summary>
        private double critTemp;
        private double critPress;
        /// <summary>
        /// Raw molar vapor qualities. GetVaporQuality returns them outside the bulk range, and in
        /// single-phase mode it always returns the minimum.
        /// </summary>
        private double minVaporQuality;
        private double maxVaporQuality;
        private int numComponent;
        private double enthalpyVaporization;
        private double molecularWeight;
        /// <summary>
        /// Starts at 1 and only ever decreases, because SetProperty lowers it to any smaller fit
        /// R2. Initialize never resets it, so running Initialize again keeps the lowest R2 from
        /// earlier results.
        /// </summary>
        private double minR2 = 1;
        public override int NumComponents
        {
            get { return numComponent; }
        }

        //Validness
        public virtual bool IsLiquidPropsValid
        {
            // Checked with the fluid's own IsSinglePhase flag, so the same liquid set can pass as
            // single-phase yet fail two-phase when it lacks an enthalpy fit.
            get { return liquidProps.IsValid(this.IsSinglePhase); }
        }

        public virtual bool IsVaporPropsValid
        {
            get { return vapProps.IsValid(this.IsSinglePhase); }
        }

        /// <summary>
        /// A single-phase fluid is valid when either the liquid or the vapor set is complete. A
        /// two-phase fluid needs a complete bulk set. It also needs the liquid set when
        /// MinimumTemperature lies below dewTemperature, and the vapor set when MaximumTemperature
        /// lies above bubTemperature.
        /// </summary>
        public bool IsValid
        {
            get
            {
                bool isValid = false;

                if (IsSinglePhase)
                {
                    isValid = IsLiquidPropsValid || IsVaporPropsValid;
                }
                else
                {
                    isValid = bulkProps.IsValid(IsSinglePhase);

                    // Example: the range is -10 to 80 and the bulk range is 20 to 40. Both
                    // conditions hold, so all three sets must be valid. With a range of 25 to 35,
                    // only the bulk set is checked.
                    if (MinimumTemperature < dewTemperature) { isValid &= IsLiquidPropsValid; }

                    if (MaximumTemperature > bubTemperature) { isValid &= IsVaporPropsValid; }
                }

                return isValid;
            }
        }

        public static string Location { get; set; }

        /// <summary>
        /// Backing field for the serialized result. CreateFluid writes it directly, which skips the
        /// setter, and then calls Initialize itself.
        /// </summary>
        private MultiComponentResult multiComponentResult;

        //Fluid Serialization
        [DataMember]
        public List<Component> Components { get; set; }
        [DataMember]
        public List<ComponentSpecs> ComponentSpecs { get; set; }
        [DataMember]
        public Temperature MinimumTemperature { get; set; }
        [DataMember]
        public Temperature MaximumTemperature { get; set; }
        [DataMember]
        [XmlAttribute]
        public double TotalComposition { get; set; }
        [DataMember]
        [XmlAttribute]
        public string LiquidPackageName { get; set; }
        [DataMember]
        [XmlAttribute]
        public string VaporPackageName { get; set; }
        [DataMember]
        [XmlAttribute]
        public bool IsMolar
        {
            get { return isMolar; }
            set { isMolar = value; }
        }
        /// <summary>
        /// Assigning a non-null result re-runs Initialize, which rebuilds all fitted sets and
        /// boundary temperatures from it. Data contract deserialization assigns data members
        /// through setters, so this is also how a restored fluid regains its private state.
        /// Assigning null keeps the previous sets.
        /// </summary>
        [DataMember]
        public MultiComponentResult MultiComponentResult
        {
            get { return multiComponentResult; }
            set
            {
                multiComponentResult = value;
                if (multiComponentResult != null) { this.Initialize(multiComponentResult); }
            }
        }
        /// <summary>
        /// Packs the fluid into a MultiComponentFluid2 record. Temperatures are converted to the
        /// database unit of measure, and pressure to the absolute database unit. The enum value of
        /// each original unit is stored beside it so the display unit can be restored. The
        /// Components list is copied into a new list, but its Component objects are shared.
        /// </summary>
        public MultiComponentFluid2 GetSerializableFluid()
        {
            // Reads MinimumTemperature, MaximumTemperature and OperatingPressure without null
            // checks, so all three must be set before this is called.
            MultiComponentFluid2 fluid = new MultiComponentFluid2();
            fluid.MultiComponent = new MultiComponent();
            fluid.MultiComponent.Components = new List<Component>(Components);
            fluid.MinTempEnumValue = (int)MinimumTemperature.MeasurementUOM;
            fluid.MultiComponent.MinTemp = MinimumTemperature.Convert(Measurement<TemperatureType, Temperature>.GetDatabaseUOM());
            fluid.MaxTempEnumValue = (int)MaximumTemperature.MeasurementUOM;
            fluid.MultiComponent.MaxTemp = MaximumTemperature.Convert(Measurement<TemperatureType, Temperature>.GetDatabaseUOM());
            fluid.MultiComponentResult = this.MultiComponentResult;
            fluid.CeFluidGroup = (int)CeFluidGroup;
            fluid.TotalComposition = TotalComposition;
            fluid.OperPressureEnumValue = (int)OperatingPressure.MeasurementUOM;
            fluid.MultiComponent.OperPressure = OperatingPressure.Convert(Pressure.DatabaseUOMAbsolute);
            fluid.MultiComponent.IsSinglePhase = IsSinglePhase;
            fluid.FluidName = BaseFluidName;
            fluid.MultiComponent.PackageNameLiq = LiquidPackageName;
            fluid.MultiComponent.PackageNameVap = VaporPackageName;
            fluid.MultiComponent.IsMolar = IsMolar;

            return fluid;
        }
        /// <summary>
        /// Builds and initializes a fluid in one step. The temperatures and pressure are cloned,
        /// while the components list and the result are stored as passed, so the caller and the
        /// fluid share them. result must be non-null, since both GetComponentSpecs and Initialize
        /// dereference it.
        /// </summary>
        public static MultiCompFluid CreateFluid(MultiComponentResult result, string fluidName, Pressure operatingPressure, Temperature minTemp,
            Temperature maxTemp, List<Component> components, double totalComposition, bool isMolar,
            string packageNameLiq, string packageNameVap, bool isSinglePhase, CeFluidGroup ceFluidGroup)
        {
            MultiCompFluid fluid = new MultiCompFluid();

            fluid.multiComponentResult = result;
            fluid.Name = fluidName;
            fluid.MinimumTemperature = minTemp.Clone();
            fluid.MaximumTemperature = maxTemp.Clone();
            fluid.OperatingPressure = operatingPressure.Clone();
            fluid.Components = components;
            // TotalComposition on the next line stores the caller's value. GetComponentSpecs
            // reassigns only its own parameter copy when it converts a molar total to mass.
            fluid.ComponentSpecs = GetComponentSpecs(result.Components, components, totalComposition, isMolar);
            fluid.TotalComposition = totalComposition;
            fluid.IsSinglePhase = isSinglePhase;
            fluid.LiquidPackageName = packageNameLiq;
            fluid.VaporPackageName = packageNameVap;
            fluid.CeFluidGroup = ceFluidGroup;
            fluid.IsMolar = isMolar;
            // Must run before IsTwoPhase is computed, because MinPhaseChangeTemp and
            // MaxPhaseChangeTemp clone dewTemperature and bubTemperature, which are null until
            // Initialize sets them.
            fluid.Initialize(result);
            // Two-phase only when the fluid is not single-phase and neither phase-change
            // temperature reports IsValueOpen.
            fluid.IsTwoPhase = !isSinglePhase && !fluid.MaxPhaseChangeTemp.IsValueOpen && !fluid.MinPhaseChangeTemp.IsValueOpen;

            return fluid;
        }

        /// <summary>
        /// Copies the three phase fits into Properties sets and fixes their Celsius ranges so that
        /// adjacent sets meet: liquid ends at DewTemp where bulk starts, and bulk ends at BubTemp
        /// where vapor starts. It then copies the scalar results. The same minR2 field is passed to
        /// every GetProperties call and accumulates the lowest R2 over all three phases.
        /// </summary>
        private void Initialize(MultiComponentResult result)
        {
            this.liquidProps = GetProperties(result.Liquid, ref minR2);
            this.liquidProps.TCmin = result.MinLiqTemp;
            this.liquidProps.TCmax = result.DewTemp;
            this.bulkProps = GetProperties(result.Bulk, ref minR2);
            this.bulkProps.TCmin = result.DewTemp;
            this.bulkProps.TCmax = result.BubTemp;
            this.vapProps = GetProperties(result.Vapor, ref minR2);
            this.vapProps.TCmin = result.BubTemp;
            this.vapProps.TCmax = result.MaxVapTemp;

            numComponent = result.numComponent;
            critTemp = result.CriticalTemperature;
            critPress = result.CriticalPressure;
            enthalpyVaporization = result.EnthaplyVaporization;
            minVaporQuality = result.MinVaporQuality;
            maxVaporQuality = result.MaxVaporQuality;
            molecularWeight = result.MolecularWeight;

            // Built in Celsius to match the TCmin and TCmax values above, which GetValue and
            // GetProperty compare against Celsius inputs.
            bubTemperature = new Temperature(TemperatureType.Celsius, result.BubTemp);
            dewTemperature = new Temperature(TemperatureType.Celsius, result.DewTemp);
        }

        /// <summary>
        /// Joins the user's components to the computed component results by FluidName and orders
        /// them by molecular weight. It then derives mass and mole figures from the given
        /// composition basis. It returns an empty list when resultComponents is null. A component
        /// without a matching result is left out, and duplicate names produce one entry per
        /// matching pair.
        /// </summary>
        protected static List<ComponentSpecs> GetComponentSpecs(List<ComponentResult> resultComponents, List<Component> components, double totalComposition, bool isMolar)
        {
            List<ComponentSpecs> compSpecs = new List<ComponentSpecs>();

            if (resultComponents != null)
            {
                // This is a deferred LINQ query. It is evaluated once by Sum and again by the
                // foreach below, so the join and sort run twice. Composition is a float that
                // widens to double in the arithmetic.
                IEnumerable<CompositionEntry<string, float, double>> groupedComps =
                    from b in components
                    from c in resultComponents
                    select new TwoSlotPair<Component, ComponentResult>(b, c) into sel
                    where (sel.Alpha.FluidName == sel.Beta.FluidName)
                    orderby sel.Beta.MolecularWeight
                    select new CompositionEntry<string, float, double>(sel.Alpha.FluidName, sel.Alpha.Composition, sel.Beta.MolecularWeight);
                double totalMoles = totalComposition;

                // In molar mode the given total is a number of moles, and totalComposition becomes
                // total mass as the sum of xᵢ·N·MWᵢ. Example: N = 1 with two components at 0.5
                // each, MW 16 and 44, gives a mass of 8 + 22 = 30.
                if (isMolar)
                {
                    totalMoles = totalComposition;
                    totalComposition = groupedComps.Sum(a => a.Composition * totalComposition * a.MolecularWeight);
                }
                else
                {
                    // In mass mode the given total is a mass, and total moles is the sum of
                    // wᵢ·M/MWᵢ. Example: M = 100 with 0.5 each, MW 16 and 44, gives 3.125 + 1.136
                    // = 4.261 moles.
                    totalMoles = groupedComps.Sum(a => a.Composition * totalComposition / a.MolecularWeight);
                }

                ComponentSpecs spec;
                foreach (CompositionEntry<string, float, double> tuple in groupedComps)
                {
                    spec = new ComponentSpecs();

                    spec.MolecularWeight = tuple.MolecularWeight;
                    spec.ComponentName = tuple.Name;

                    // Continuing the molar example, the first component gets 0.5 moles, a mass
                    // fraction of 0.5·16/30 = 0.267 and a mass of 8.
                    if (isMolar)
                    {
                        spec.MoleFraction = tuple.Composition;

                        spec.Moles = spec.MoleFraction * totalMoles;

                        spec.MassFraction = spec.Moles * tuple.MolecularWeight / totalComposition;
                        spec.Mass = spec.MassFraction * totalComposition;
                    }
                    else
                    {
                        // Continuing the mass example, the first component gets a mass of 50 and a
                        // mole fraction of 50/16/4.261 = 0.733, which multiplies back to 3.125
                        // moles. An empty join never reaches here, so the zero totals it would
                        // produce are never divided by.
                        spec.MassFraction = tuple.Composition;

                        spec.Mass = spec.MassFraction * totalComposition;

                        spec.MoleFraction = spec.Mass / spec.MolecularWeight / totalMoles;
                        spec.Moles = spec.MoleFraction * totalMoles;
                    }

                    compSpecs.Add(spec);
                }
            }

            return compSpecs;
        }

        /// <summary>
        /// Copies every fit of one phase into a new Properties. Density, specific heat,
        /// conductivity, viscosity, enthalpy, both mixture groups and phase fraction are read
        /// unconditionally, and a null one throws NullReferenceException inside SetProperty.
        /// SurfaceTension and Temperatures are optional.
        /// </summary>
        private static Properties GetProperties(Phase phase, ref double minR2)
        {
            Properties props = new Properties();

            SetProperty(phase.Density, ref minR2, out props.eqRHO, out props.cRHO);
            SetProperty(phase.SpecificHeat, ref minR2, out props.eqCP, out props.cCP);
            SetProperty(phase.ThermalConductivity, ref minR2, out props.eqLAM, out props.cLAM);
            SetProperty(phase.Viscosity, ref minR2, out props.eqMU, out props.cMU);
            SetProperty(phase.Enthalpy, ref minR2, out props.eqENT, out props.cENT);

            // When skipped, the set keeps eqSurfaceTension 0 and an empty list. HasSurfaceTension
            // and SurfaceTension rely on that.
            if (phase.SurfaceTension != null)
            {
                SetProperty(phase.SurfaceTension, ref minR2, out props.eqSurfaceTension, out props.cSurfaceTension);
            }

            SetProperty(phase.MixLiqDensity, ref minR2, out props.eqRHOl, out props.cRHOl);
            SetProperty(phase.MixLiqSpecificHeat, ref minR2, out props.eqCPl, out props.cCPl);
            SetProperty(phase.MixLiqThermalConductivity, ref minR2, out props.eqLAMl, out props.cLAMl);
            SetProperty(phase.MixLiqViscosity, ref minR2, out props.eqMUl, out props.cMUl);
            SetProperty(phase.MixLiqEnthalpy, ref minR2, out props.eqENTl, out props.cENTl);

            SetProperty(phase.MixVapDensity, ref minR2, out props.eqRHOv, out props.cRHOv);
            SetProperty(phase.MixVapSpecificHeat, ref minR2, out props.eqCPv, out props.cCPv);
            SetProperty(phase.MixVapThermalConductivity, ref minR2, out props.eqLAMv, out props.cLAMv);
            SetProperty(phase.MixVapViscosity, ref minR2, out props.eqMUv, out props.cMUv);
            SetProperty(phase.MixVapEnthalpy, ref minR2, out props.eqENTv, out props.cENTv);

            SetProperty(phase.PhFracs, ref minR2, out props.eqPF, out props.cPF);

            // When skipped, eqTemp stays 0, and GetTemperature then solves for temperature by
            // bisection instead of this fit.
            if (phase.Temperatures != null)
            {
                SetProperty(phase.Temperatures, ref minR2, out props.eqTemp, out props.cTemp);
            }

            return props;
        }

        /// <summary>
        /// Writes directly into the Properties fields through out parameters. The coefficients are
        /// copied into a new list, so later changes to property.Coefs do not reach the set.
        /// </summary>
        private static void SetProperty(Property property, ref double minR2, out Int16 eqNo, out List<double> coefs)
        {
            eqNo = property.EqNo;
            coefs = new List<double>(property.Coefs);

            if (property.R2 < minR2) { minR2 = property.R2; }
        }

        /// <summary>
        /// Rebuilds a fresh fluid through CreateFluid from the same inputs, so derived state is
        /// recomputed rather than copied. The result and the Components list are passed by
        /// reference and end up shared with the original. BaseFluidName becomes the clone's Name.
        /// </summary>
        public override Fluid Clone()
        {
            return MultiCompFluid.CreateFluid(this.MultiComponentResult, this.BaseFluidName, this.OperatingPressure, this.MinimumTemperature, this.MaximumTemperature,
                this.Components, this.TotalComposition, this.IsMolar, this.LiquidPackageName, this.VaporPackageName, this.IsSinglePhase, this.CeFluidGroup);
        }

        /// <summary>
        /// Nearly isothermal when the bulk range is narrower than 1 °C. For example, dew 50.0 and
        /// bub 50.4 differ by 0.4, which counts. GetValue then evaluates fits against phase
        /// fraction.
        /// </summary>
        public override bool IsIsoThermal
        {
            get
            {
                return Math.Abs((dewTemperature - bubTemperature).Convert(TemperatureIntervalType.Celsius)) < 1;
            }
        }

        public override Tier Package
        {
            get { return Tier.RefProp; }
        }

        /// <summary>
        /// In single-phase mode this reports gas only when the minimum vapor quality, converted to
        /// molar, equals exactly 1. The setter writes to the base value, which only the two-phase
        /// branch reads.
        /// </summary>
        [XmlAttribute]
        public override bool IsGas
        {
            get {
                if (IsSinglePhase)
                {
                    return MinVaporQuality.Convert(VaporFractionType.Molar, this) == 1;
                }
                else { return base.IsGas; }
            }
            set { base.IsGas = value; }
        }

        /// <summary>
        /// Hands out a Clone of the stored limit rather than the stored instance itself.
        /// </summary>
        public override Temperature GetMaxTemp()
        {
            return this.MaximumTemperature.Clone();
        }

        public override Temperature GetMinTemp()
        {
            return this.MinimumTemperature.Clone();
        }

        /// <summary>
        /// Both concentration limits return the constant 100, so the reported range is a single
        /// value.
        /// </summary>
        public override double GetMaxConc()
        {
            return 100;
        }

        public override double GetMinConc()
        {
            return 100;
        }

        /// <summary>
        /// Uses whichever set GetProperty picks for this temperature, so the result can come from
        /// the liquid, bulk or vapor fit. Enthalpy, Viscosity, SpecificHeat and Conductivity below
        /// follow the same route.
        /// </summary>
        private double Density(double TempC, double phFrac)
        {
            Properties prop = GetProperty(TempC);
            return GetValue(prop.eqRHO, prop.cRHO, TempC, phFrac);
        }
        private double Enthalpy(double tempC, double phFrac)
        {
            Properties prop = GetProperty(tempC);
            return GetValue(prop.eqENT, prop.cENT, tempC, phFrac);
        }
        private double Viscosity(double TempC, double phFrac)
        {
            Properties prop = GetProperty(TempC);
            return GetValue(prop.eqMU, prop.cMU, TempC, phFrac) * 1000;  //Convert Pa*S to cP
        }
        private double SpecificHeat(double TempC, double phFrac)
        {
            Properties prop = GetProperty(TempC);
            return GetValue(prop.eqCP, prop.cCP, TempC, phFrac);
        }
        private double Conductivity(double TempC, double phFrac)
        {
            Properties prop = GetProperty(TempC);
            return GetValue(prop.eqLAM, prop.cLAM, TempC, phFrac);
        }
        /// <summary>
        /// The bf helpers always read the liquid-mixture fits of bulkProps, whatever the
        /// temperature. Callers use them only when IsBulkRegion holds.
        /// </summary>
        private double Densitybf(double TempC, double phFrac)
        {
            Properties prop = this.bulkProps;
            return GetValue(prop.eqRHOl, prop.cRHOl, TempC, phFrac);
        }
        private double Enthalpybf(double TempC, double phFrac)
        {
            Properties prop = this.bulkProps;
            return GetValue(prop.eqENTl, prop.cENTl, TempC, phFrac);
        }
        private double Viscositybf(double TempC, double phFrac)
        {
            Properties prop = this.bulkProps;
            return GetValue(prop.eqMUl, prop.cMUl, TempC, phFrac) * 1000; //Convert Pa*S to cP
        }
        private double SpecificHeatbf(double TempC, double phFrac)
        {
            Properties prop = this.bulkProps;
            return GetValue(prop.eqCPl, prop.cCPl, TempC, phFrac);
        }
        private double Conductivitybf(double TempC, double phFrac)
        {
            Properties prop = this.bulkProps;
            return GetValue(prop.eqLAMl, prop.cLAMl, TempC, phFrac);
        }
        /// <summary>
        /// The bg helpers always read the vapor-mixture fits of bulkProps and pair with the bf
        /// helpers to give both phases inside the two-phase range.
        /// </summary>
        private double Densitybg(double TempC, double phFrac)
        {
            Properties prop = this.bulkProps;
            return GetValue(prop.eqRHOv, prop.cRHOv, TempC, phFrac);
        }
        private double Enthalpybg(double TempC, double phFrac)
        {
            Properties prop = this.bulkProps;
            return GetValue(prop.eqENTv, prop.cENTv, TempC, phFrac);
        }
        private double Viscositybg(double TempC, double phFrac)
        {
            Properties prop = this.bulkProps;
            return GetValue(prop.eqMUv, prop.cMUv, TempC, phFrac) * 1000; //Convert Pa*S to cP
        }
        private double SpecificHeatbg(double TempC, double phFrac)
        {
            Properties prop = this.bulkProps;
            return GetValue(prop.eqCPv, prop.cCPv, TempC, phFrac);
        }
        private double Conductivitybg(double TempC, double phFrac)
        {
            Properties prop = this.bulkProps;
            return GetValue(prop.eqLAMv, prop.cLAMv, TempC, phFrac);
        }
        /// <summary>
        /// Returns 0.0 instead of -99999 when the chosen set has no surface tension coefficients,
        /// which happens when the phase had no SurfaceTension fit.
        /// </summary>
        private double SurfaceTension(double TempC, double phFrac)
        {
            Properties prop = GetProperty(TempC);
            if (prop.cSurfaceTension.Count > 0)
            {
                return GetValue(prop.eqSurfaceTension, prop.cSurfaceTension, TempC, phFrac);
            }
            else
            {
                return 0.0;
            }
        }
        /// <summary>
        /// Chooses the independent variable for a fit. Normally this is the Celsius temperature.
        /// For a nearly isothermal fluid at a temperature within 0.0001 of the dew temperature, and
        /// no higher than the bub temperature, it is phFrac. Example: dew 50.0, bub 50.4, tempC
        /// 50.0 and phFrac 0.3 evaluate the fit at 0.3.
        /// </summary>
        private double GetValue(Int16 eqNo, List<double> coefs, double tempC, double phFrac)
        {
            // When a caller had no vapor fraction it passes -1.0 as phFrac, and that value is what
            // reaches the fit in this branch.
            if (IsIsoThermal && MathHelper.IsNearlyEqual(tempC, dewTemperature.Convert(TemperatureType.Celsius), 0.0001, false) && MathHelper.IsNearlyBelowOrEqual(tempC, bubTemperature.Convert(TemperatureType.Celsius), 0.0001, false)) { return XCalcFunction(eqNo, coefs, phFrac); }
            else { return XCalcFunction(eqNo, coefs, tempC); }
        }

        /// <summary>
        /// In single-phase mode this prefers the liquid set and otherwise uses vapor. In two-phase
        /// mode the bulk set covers TCmin to TCmax with a 0.0001 tolerance. Below that range the
        /// liquid set is used and above it the vapor set, each falling back to bulk when
        /// incomplete. Example: bulk 20 to 40 and TempC 15 give liquidProps when it is valid.
        /// </summary>
        private Properties GetProperty(double TempC)
        {
            if (IsSinglePhase)
            {
                if (IsLiquidPropsValid) { return this.liquidProps; }
                else { return this.vapProps; }
            }
            else
            {
                if (MathHelper.IsNearlyBelowOrEqual(bulkProps.TCmin, TempC, 0.0001, false) && MathHelper.IsNearlyBelowOrEqual(TempC, bulkProps.TCmax, 0.0001, false)) { return this.bulkProps; }
                else if (TempC < bulkProps.TCmin)
                {
                    if (IsLiquidPropsValid) { return liquidProps; }
                    else { return bulkProps; }
                }
                else
                {
                    if (IsVaporPropsValid) { return vapProps; }
                    else { return bulkProps; }
                }
            }
        }

        /// <summary>
        /// Ignores TempC and always returns the fixed operating pressure in pascals absolute.
        /// </summary>
        private double DewPressure(double TempC)
        {
            return this.OperatingPressure.Convert(PressureType.PascalsAbsolute);
        }

        /// <summary>
        /// Evaluates fit number eqNo at temp using coefs. Numbers 0 to 25 are series, and 26 to 298
        /// are single closed forms using up to three coefficients. Any other number returns the
        /// -99999 sentinel, as does an empty coefficient list. A list shorter than the chosen form
        /// indexes throws ArgumentOutOfRangeException. Forms with Math.Log give NaN or negative
        /// infinity when temp is 0 or less.
        /// </summary>
        private static double XCalcFunction(int eqNo, List<double> coefs, double temp)
        {
            int coefCount = coefs.Count;

            if (coefCount == 0) { return -99999; }

            double result = 0;

            // Polynomial of degree eqNo with the highest-power coefficient first. For example,
            // eqNo 1 with coefs [2, 5] at temp 10 gives 5 + 2·10 = 25. Degree eqNo needs eqNo + 1
            // coefficients.
            if (eqNo >= 0 && eqNo <= 10)
            {
                for (int n = 0; n <= Math.Abs(eqNo); n++)
                {
                    result = result + coefs[Math.Abs(eqNo) - n] * Math.Pow(temp, n);
                }
            }
            else if (eqNo >= 11 && eqNo <= 15)
            {
                // Numbers 11 to 15 sum coefs[n]·ln(temp)ⁿ for n up to eqNo − 10, lowest order
                // first. For example, eqNo 12 uses three coefficients.
                for (int n = 0; n <= eqNo - 10; n++)
                {
                    result = result + coefs[n] * Math.Pow(Math.Log(temp), n);
                }
            }
            else if (eqNo >= 16 && eqNo <= 20)
            {
                // Numbers 16 to 20 sum coefs[n]/tempⁿ. For example, eqNo 17 with [1, 20, 100] at
                // temp 10 gives 1 + 2 + 1 = 4.
                for (int n = 0; n <= eqNo - 15; n++)
                {
                    result = result + coefs[n] / Math.Pow(temp, n);
                }
            }
            else if (eqNo >= 21 && eqNo <= 25)
            {
                // Numbers 21 to 25 sum coefs[n]/ln(temp)ⁿ. The n = 0 term is coefs[0] alone, and
                // temp = 1 makes the higher terms divide by zero. The chain that follows maps each
                // number from 26 to 298 to one fixed formula.
                for (int n = 0; n <= eqNo - 20; n++)
                {
                    result = result + coefs[n] / Math.Pow(Math.Log(temp), n);
                }
            }
            else if (eqNo == 26) { result = Math.Log(temp - coefs[0]); }
            else if (eqNo == 27) { result = 1 / (1 + coefs[0] * temp); }
            else if (eqNo == 28) { result = Math.Exp(temp - coefs[0]); }
            else if (eqNo == 29) { result = Math.Pow(temp, coefs[0]); }
            else if (eqNo == 30) { result = Math.Pow(coefs[0], 1.0 / temp); }
            else if (eqNo == 31) { result = 1 / (temp + coefs[0]); }
            else if (eqNo == 32) { result = 1 - 1 / Math.Pow(temp, coefs[0]); }
            else if (eqNo == 33) { result = Math.Log(coefs[0] + coefs[1] * temp); }
            else if (eqNo == 34) { result = coefs[0] * Math.Pow(temp, coefs[1]); }
            else if (eqNo == 35) { result = coefs[0] * Math.Pow(coefs[1], temp); }
            else if (eqNo == 36) { result = coefs[0] * Math.Exp(coefs[1] * temp); }
            else if (eqNo == 37) { result = coefs[0] * Math.Exp(coefs[1] / temp); }
            else if (eqNo == 38) { result = Math.Exp(coefs[0] + coefs[1] * temp); }
            else if (eqNo == 39) { result = coefs[0] * coefs[1] * temp / (1.0 + coefs[1] * temp); }
            else if (eqNo == 40) { result = temp / (coefs[0] * temp + coefs[1]); }
            else if (eqNo == 41) { result = 1 / (coefs[0] + coefs[1] * temp); }
            else if (eqNo == 42) { result = coefs[0] / (1 + coefs[1] * temp); }
            else if (eqNo == 43) { result = coefs[0] / (temp - coefs[1]); }
            else if (eqNo == 44) { result = coefs[0] * Math.Pow(1 + temp, coefs[1]); }
            else if (eqNo == 45) { result = coefs[0] + coefs[1] * Math.Log(temp); }
            else if (eqNo == 46) { result = 1 / (coefs[0] + coefs[1] * Math.Log(temp)); }
            else if (eqNo == 47) { result = coefs[0] * Math.Pow(temp, coefs[1] * temp); }
            else if (eqNo == 48) { result = coefs[0] * Math.Pow(temp, coefs[1] / temp); }
            else if (eqNo == 49) { result = coefs[0] * temp / (coefs[1] + temp); }
            else if (eqNo == 50) { result = coefs[0] + coefs[1] / temp; }
            else if (eqNo == 51) { result = coefs[0] * Math.Pow(coefs[1], temp) * Math.Pow(temp, coefs[2]); }
            else if (eqNo == 52) { result = coefs[0] * Math.Pow(coefs[1], 1.0 / temp) * Math.Pow(temp, coefs[2]); }
            else if (eqNo == 53) { result = 1 / (coefs[0] + coefs[1] * temp + coefs[2] * Math.Pow(temp, 2)); }
            else if (eqNo == 54) { result = Math.Exp(coefs[0] + coefs[1] / temp + coefs[2] * Math.Log(temp)); }
            else if (eqNo == 55) { result = coefs[0] + coefs[1] * temp + coefs[2] / Math.Pow(temp, 2); }
            else if (eqNo == 56) { result = coefs[0] / (1 + coefs[1] * temp + coefs[2] * Math.Pow(temp, 2)); }
            else if (eqNo == 57) { result = Math.Cos(temp + coefs[0]); }
            else if (eqNo == 58) { result = Math.Sin(temp + coefs[0]); }
            else if (eqNo == 59) { result = 1 - Math.Exp(-coefs[0] * Math.Pow(temp, 2)); }
            else if (eqNo == 60) { result = Math.Exp(-coefs[0] * Math.Pow(temp, 2)); }
            else if (eqNo == 61) { result = coefs[0] * Math.Cos(temp) + coefs[1] * Math.Sin(temp); }
            else if (eqNo == 62) { result = temp / (coefs[0] + coefs[1] * temp - coefs[2] * Math.Pow(temp, 2)); }
            else if (eqNo == 63) { result = coefs[0] + coefs[1] * Math.Cos(temp) + coefs[2] * Math.Sin(temp); }
            else if (eqNo == 64) { result = Math.Exp(coefs[0] + coefs[1] * temp + coefs[2] * Math.Pow(temp, 2)); }
            else if (eqNo == 65) { result = temp / (coefs[0] + coefs[1] * temp + coefs[2] * Math.Sqrt(temp)); }
            else if (eqNo == 66) { result = coefs[0] * Math.Pow(temp, coefs[1]) * Math.Exp(-coefs[2] * temp); }
            else if (eqNo == 67) { result = Math.Pow(temp, coefs[0]) * Math.Exp(coefs[1] - coefs[2] * temp); }
            else if (eqNo == 68) { result = coefs[0] * Math.Pow(temp, coefs[1]) * Math.Pow(1 - temp, coefs[2]); }
            else if (eqNo == 69) { result = coefs[0] * Math.Exp(-Math.Pow(temp - coefs[1], 2) / (2 * Math.Pow(coefs[2], 2))); }
            else if (eqNo == 70) { result = 1 - Math.Exp(Math.Pow(-temp, coefs[0])); }
            else if (eqNo == 71) { result = Math.Exp(Math.Pow(-temp, coefs[0])); }
            else if (eqNo == 72) { result = 1 - Math.Exp(-coefs[0] * Math.Pow(temp, coefs[1])); }
            else if (eqNo == 73) { result = 1 - Math.Exp(-coefs[0] * Math.Pow(coefs[1], temp)); }
            else if (eqNo == 74) { result = Math.Exp(-Math.Exp(coefs[0] - coefs[1] * temp)); }
            else if (eqNo == 75) { result = coefs[0] + coefs[1] * temp * Math.Log(temp); }
            else if (eqNo == 76) { result = coefs[0] + coefs[1] * Math.Pow(temp, 1.5); }
            else if (eqNo == 77) { result = coefs[0] + coefs[1] * Math.Pow(temp, 2); }
            else if (eqNo == 78) { result = coefs[0] + coefs[1] * Math.Pow(temp, 2) * Math.Log(temp); }
            else if (eqNo == 79) { result = coefs[0] + coefs[1] * Math.Pow(temp, 2.5); }
            else if (eqNo == 80) { result = coefs[0] + coefs[1] * Math.Pow(temp, 3); }
            else if (eqNo == 81) { result = coefs[0] + coefs[1] * Math.Exp(temp); }
            else if (eqNo == 82) { result = coefs[0] + coefs[1] * Math.Pow(temp, 0.5) * Math.Log(temp); }
            else if (eqNo == 83) { result = coefs[0] + coefs[1] * Math.Pow(Math.Log(temp), 2); }
            else if (eqNo == 84) { result = coefs[0] + coefs[1] * temp / Math.Log(temp); }
            else if (eqNo == 85) { result = coefs[0] + coefs[1] * Math.Pow(temp, 0.5); }
            else if (eqNo == 86) { result = coefs[0] + coefs[1] / Math.Pow(temp, 0.5); }
            else if (eqNo == 87) { result = coefs[0] + coefs[1] * Math.Log(temp) / temp; }
            else if (eqNo == 88) { result = coefs[0] + coefs[1] / Math.Pow(temp, 1.5); }
            else if (eqNo == 89) { result = coefs[0] + coefs[1] * Math.Log(temp) / Math.Pow(temp, 2); }
            else if (eqNo == 90) { result = coefs[0] + coefs[1] / Math.Pow(temp, 2); }
            else if (eqNo == 91) { result = coefs[0] + coefs[1] * Math.Exp(-temp); }
            else if (eqNo == 92) { result = coefs[0] + coefs[1] * temp + coefs[2] * temp * Math.Log(temp); }
            else if (eqNo == 93) { result = coefs[0] + coefs[1] * temp + coefs[2] * Math.Pow(temp, 1.5); }
            else if (eqNo == 94) { result = coefs[0] + coefs[1] * temp + coefs[2] * Math.Pow(temp, 2) * Math.Log(temp); }
            else if (eqNo == 95) { result = coefs[0] + coefs[1] * temp + coefs[2] * Math.Pow(temp, 2.5); }
            else if (eqNo == 96) { result = coefs[0] + coefs[1] * temp + coefs[2] * Math.Pow(temp, 3); ; }
            else if (eqNo == 97) { result = coefs[0] + coefs[1] * temp + coefs[2] * Math.Exp(temp); }
            else if (eqNo == 98) { result = coefs[0] + coefs[1] * temp + coefs[2] * Math.Pow(temp, 0.5) * Math.Log(temp); }
            else if (eqNo == 99) { result = coefs[0] + coefs[1] * temp + coefs[2] * Math.Pow(Math.Log(temp), 2); }
            else if (eqNo == 100) { result = coefs[0] + coefs[1] * temp + coefs[2] * temp / Math.Log(temp); }
            else if (eqNo == 101) { result = coefs[0] + coefs[1] * temp + coefs[2] * Math.Pow(temp, 0.5); ; }
            else if (eqNo == 102) { result = coefs[0] + coefs[1] * temp + coefs[2] * Math.Log(temp); }
            else if (eqNo == 103) { result = coefs[0] + coefs[1] * temp + coefs[2] / Math.Log(temp); }
            else if (eqNo == 104) { result = coefs[0] + coefs[1] * temp + coefs[2] / Math.Pow(temp, 0.5); }
            else if (eqNo == 105) { result = coefs[0] + coefs[1] * temp + coefs[2] * Math.Log(temp) / temp; }
            else if (eqNo == 106) { result = coefs[0] + coefs[1] * temp + coefs[2] / temp; }
            else if (eqNo == 107) { result = coefs[0] + coefs[1] * temp + coefs[2] / Math.Pow(temp, 1.5); }
            else if (eqNo == 108) { result = coefs[0] + coefs[1] * temp + coefs[2] * Math.Log(temp) / Math.Pow(temp, 2); }
            else if (eqNo == 109) { result = coefs[0] + coefs[1] * temp + coefs[2] * Math.Exp(-temp); }
            else if (eqNo == 110) { result = coefs[0] + coefs[1] * temp * Math.Log(temp) + coefs[2] * Math.Pow(temp, 1.5); }
            else if (eqNo == 111) { result = coefs[0] + coefs[1] * temp * Math.Log(temp) + coefs[2] * Math.Pow(temp, 2); }
            else if (eqNo == 112) { result = coefs[0] + coefs[1] * temp * Math.Log(temp) + coefs[2] * Math.Pow(temp, 2) * Math.Log(temp); }
            else if (eqNo == 113) { result = coefs[0] + coefs[1] * temp * Math.Log(temp) + coefs[2] * Math.Pow(temp, 2.5); }
            else if (eqNo == 114) { result = coefs[0] + coefs[1] * temp * Math.Log(temp) + coefs[2] * Math.Pow(temp, 3); }
            else if (eqNo == 115) { result = coefs[0] + coefs[1] * temp * Math.Log(temp) + coefs[2] * Math.Exp(temp); }
            else if (eqNo == 116) { result = coefs[0] + coefs[1] * temp * Math.Log(temp) + coefs[2] * Math.Pow(temp, 0.5) * Math.Log(temp); }
            else if (eqNo == 117) { result = coefs[0] + coefs[1] * temp * Math.Log(temp) + coefs[2] * Math.Pow(Math.Log(temp), 2); }
            else if (eqNo == 118) { result = coefs[0] + coefs[1] * temp * Math.Log(temp) + coefs[2] * temp / Math.Log(temp); }
            else if (eqNo == 119) { result = coefs[0] + coefs[1] * temp * Math.Log(temp) + coefs[2] * Math.Pow(temp, 0.5); }
            else if (eqNo == 120) { result = coefs[0] + coefs[1] * temp * Math.Log(temp) + coefs[2] * Math.Log(temp); }
            else if (eqNo == 121) { result = coefs[0] + coefs[1] * temp * Math.Log(temp) + coefs[2] / Math.Log(temp); ; }
            else if (eqNo == 122) { result = coefs[0] + coefs[1] * temp * Math.Log(temp) + coefs[2] / Math.Pow(temp, 0.5); }
            else if (eqNo == 123) { result = coefs[0] + coefs[1] * temp * Math.Log(temp) + coefs[2] * Math.Log(temp) / temp; }
            else if (eqNo == 124) { result = coefs[0] + coefs[1] * temp * Math.Log(temp) + coefs[2] / temp; }
            else if (eqNo == 125) { result = coefs[0] + coefs[1] * temp * Math.Log(temp) + coefs[2] / Math.Pow(temp, 1.5); }
            else if (eqNo == 126) { result = coefs[0] + coefs[1] * temp * Math.Log(temp) + coefs[2] * Math.Log(temp) / Math.Pow(temp, 2); }
            else if (eqNo == 127) { result = coefs[0] + coefs[1] * temp * Math.Log(temp) + coefs[2] / Math.Pow(temp, 2); }
            else if (eqNo == 128) { result = coefs[0] + coefs[1] * temp * Math.Log(temp) + coefs[2] * Math.Exp(-temp); }
            else if (eqNo == 129) { result = coefs[0] + coefs[1] * Math.Pow(temp, 1.5) + coefs[2] * Math.Pow(temp, 2); }
            else if (eqNo == 130) { result = coefs[0] + coefs[1] * Math.Pow(temp, 1.5) + coefs[2] * Math.Pow(temp, 2) * Math.Log(temp); }
            else if (eqNo == 131) { result = coefs[0] + coefs[1] * Math.Pow(temp, 1.5) + coefs[2] * Math.Pow(temp, 2.5); }
            else if (eqNo == 132) { result = coefs[0] + coefs[1] * Math.Pow(temp, 1.5) + coefs[2] * Math.Pow(temp, 3); }
            else if (eqNo == 133) { result = coefs[0] + coefs[1] * Math.Pow(temp, 1.5) + coefs[2] * Math.Exp(temp); }
            else if (eqNo == 134) { result = coefs[0] + coefs[1] * Math.Pow(temp, 1.5) + coefs[2] * Math.Pow(temp, 0.5) * Math.Log(temp); }
            else if (eqNo == 135) { result = coefs[0] + coefs[1] * Math.Pow(temp, 1.5) + coefs[2] * Math.Pow(Math.Log(temp), 2); }
            else if (eqNo == 136) { result = coefs[0] + coefs[1] * Math.Pow(temp, 1.5) + coefs[2] * temp / Math.Log(temp); }
            else if (eqNo == 137) { result = coefs[0] + coefs[1] * Math.Pow(temp, 1.5) + coefs[2] * Math.Pow(temp, 0.5); }
            else if (eqNo == 138) { result = coefs[0] + coefs[1] * Math.Pow(temp, 1.5) + coefs[2] * Math.Log(temp); }
            else if (eqNo == 139) { result = coefs[0] + coefs[1] * Math.Pow(temp, 1.5) + coefs[2] / Math.Log(temp); }
            else if (eqNo == 140) { result = coefs[0] + coefs[1] * Math.Pow(temp, 1.5) + coefs[2] / Math.Pow(temp, 0.5); }
            else if (eqNo == 141) { result = coefs[0] + coefs[1] * Math.Pow(temp, 1.5) + coefs[2] * Math.Log(temp) / temp; }
            else if (eqNo == 142) { result = coefs[0] + coefs[1] * Math.Pow(temp, 1.5) + coefs[2] / temp; }
            else if (eqNo == 143) { result = coefs[0] + coefs[1] * Math.Pow(temp, 1.5) + coefs[2] / Math.Pow(temp, 1.5); }
            else if (eqNo == 144) { result = coefs[0] + coefs[1] * Math.Pow(temp, 1.5) + coefs[2] * Math.Log(temp) / Math.Pow(temp, 2); }
            else if (eqNo == 145) { result = coefs[0] + coefs[1] * Math.Pow(temp, 1.5) + coefs[2] / Math.Pow(temp, 2); }
            else if (eqNo == 146) { result = coefs[0] + coefs[1] * Math.Pow(temp, 1.5) + coefs[2] * Math.Exp(-temp); }
            else if (eqNo == 147) { result = coefs[0] + coefs[1] * Math.Pow(temp, 2) + coefs[2] * Math.Pow(temp, 2) * Math.Log(temp); }
            else if (eqNo == 148) { result = coefs[0] + coefs[1] * Math.Pow(temp, 2) + coefs[2] * Math.Pow(temp, 2.5); }
            else if (eqNo == 149) { result = coefs[0] + coefs[1] * Math.Pow(temp, 2) + coefs[2] * Math.Pow(temp, 3); }
            else if (eqNo == 150) { result = coefs[0] + coefs[1] * Math.Pow(temp, 2) + coefs[2] * Math.Exp(temp); }
            else if (eqNo == 151) { result = coefs[0] + coefs[1] * Math.Pow(temp, 2) + coefs[2] * Math.Pow(temp, 0.5) * Math.Log(temp); }
            else if (eqNo == 152) { result = coefs[0] + coefs[1] * Math.Pow(temp, 2) + coefs[2] * Math.Pow(Math.Log(temp), 2); }
            else if (eqNo == 153) { result = coefs[0] + coefs[1] * Math.Pow(temp, 2) + coefs[2] * temp / Math.Log(temp); }
            else if (eqNo == 154) { result = coefs[0] + coefs[1] * Math.Pow(temp, 2) + coefs[2] * Math.Pow(temp, 0.5); }
            else if (eqNo == 155) { result = coefs[0] + coefs[1] * Math.Pow(temp, 2) + coefs[2] * Math.Log(temp); }
            else if (eqNo == 156) { result = coefs[0] + coefs[1] * Math.Pow(temp, 2) + coefs[2] / Math.Log(temp); }
            else if (eqNo == 157) { result = coefs[0] + coefs[1] * Math.Pow(temp, 2) + coefs[2] / Math.Pow(temp, 0.5); }
            else if (eqNo == 158) { result = coefs[0] + coefs[1] * Math.Pow(temp, 2) + coefs[2] * Math.Log(temp) / temp; }
            else if (eqNo == 159) { result = coefs[0] + coefs[1] * Math.Pow(temp, 2) + coefs[2] / temp; }
            else if (eqNo == 160) { result = coefs[0] + coefs[1] * Math.Pow(temp, 2) + coefs[2] / Math.Pow(temp, 1.5); }
            else if (eqNo == 161) { result = coefs[0] + coefs[1] * Math.Pow(temp, 2) + coefs[2] * Math.Log(temp) / Math.Pow(temp, 2); }
            else if (eqNo == 162) { result = coefs[0] + coefs[1] * Math.Pow(temp, 2) + coefs[2] / Math.Pow(temp, 2); }
            else if (eqNo == 163) { result = coefs[0] + coefs[1] * Math.Pow(temp, 2) + coefs[2] * Math.Exp(-temp); }
            else if (eqNo == 164) { result = coefs[0] + coefs[1] * Math.Pow(temp, 2) * Math.Log(temp) + coefs[2] * Math.Pow(temp, 2.5); }
            else if (eqNo == 165) { result = coefs[0] + coefs[1] * Math.Pow(temp, 2) * Math.Log(temp) + coefs[2] * Math.Pow(temp, 3); }
            else if (eqNo == 166) { result = coefs[0] + coefs[1] * Math.Pow(temp, 2) * Math.Log(temp) + coefs[2] * Math.Exp(temp); }
            else if (eqNo == 167) { result = coefs[0] + coefs[1] * Math.Pow(temp, 2) * Math.Log(temp) + coefs[2] * Math.Pow(temp, 0.5) * Math.Log(temp); }
            else if (eqNo == 168) { result = coefs[0] + coefs[1] * Math.Pow(temp, 2) * Math.Log(temp) + coefs[2] * Math.Pow(Math.Log(temp), 2); }
            else if (eqNo == 169) { result = coefs[0] + coefs[1] * Math.Pow(temp, 2) * Math.Log(temp) + coefs[2] * temp / Math.Log(temp); }
            else if (eqNo == 170) { result = coefs[0] + coefs[1] * Math.Pow(temp, 2) * Math.Log(temp) + coefs[2] * Math.Pow(temp, 0.5); }
            else if (eqNo == 171) { result = coefs[0] + coefs[1] * Math.Pow(temp, 2) * Math.Log(temp) + coefs[2] * Math.Log(temp); }
            else if (eqNo == 172) { result = coefs[0] + coefs[1] * Math.Pow(temp, 2) * Math.Log(temp) + coefs[2] / Math.Log(temp); }
            else if (eqNo == 173) { result = coefs[0] + coefs[1] * Math.Pow(temp, 2) * Math.Log(temp) + coefs[2] / Math.Pow(temp, 0.5); }
            else if (eqNo == 174) { result = coefs[0] + coefs[1] * Math.Pow(temp, 2) * Math.Log(temp) + coefs[2] * Math.Log(temp) / temp; }
            else if (eqNo == 175) { result = coefs[0] + coefs[1] * Math.Pow(temp, 2) * Math.Log(temp) + coefs[2] / temp; }
            else if (eqNo == 176) { result = coefs[0] + coefs[1] * Math.Pow(temp, 2) * Math.Log(temp) + coefs[2] / Math.Pow(temp, 1.5); }
            else if (eqNo == 177) { result = coefs[0] + coefs[1] * Math.Pow(temp, 2) * Math.Log(temp) + coefs[2] * Math.Log(temp) / Math.Pow(temp, 2); }
            else if (eqNo == 178) { result = coefs[0] + coefs[1] * Math.Pow(temp, 2) * Math.Log(temp) + coefs[2] / Math.Pow(temp, 2); }
            else if (eqNo == 179) { result = coefs[0] + coefs[1] * Math.Pow(temp, 2) * Math.Log(temp) + coefs[2] * Math.Exp(-temp); }
            else if (eqNo == 180) { result = coefs[0] + coefs[1] * Math.Pow(temp, 2.5) + coefs[2] * Math.Pow(temp, 3); }
            else if (eqNo == 181) { result = coefs[0] + coefs[1] * Math.Pow(temp, 2.5) + coefs[2] * Math.Exp(temp); }
            else if (eqNo == 182) { result = coefs[0] + coefs[1] * Math.Pow(temp, 2.5) + coefs[2] * Math.Pow(temp, 0.5) * Math.Log(temp); }
            else if (eqNo == 183) { result = coefs[0] + coefs[1] * Math.Pow(temp, 2.5) + coefs[2] * Math.Pow(Math.Log(temp), 2); }
            else if (eqNo == 184) { result = coefs[0] + coefs[1] * Math.Pow(temp, 2.5) + coefs[2] * temp / Math.Log(temp); }
            else if (eqNo == 185) { result = coefs[0] + coefs[1] * Math.Pow(temp, 2.5) + coefs[2] * Math.Pow(temp, 0.5); }
            else if (eqNo == 186) { result = coefs[0] + coefs[1] * Math.Pow(temp, 2.5) + coefs[2] * Math.Log(temp); }
            else if (eqNo == 187) { result = coefs[0] + coefs[1] * Math.Pow(temp, 2.5) + coefs[2] / Math.Log(temp); }
            else if (eqNo == 188) { result = coefs[0] + coefs[1] * Math.Pow(temp, 2.5) + coefs[2] / Math.Pow(temp, 0.5); }
            else if (eqNo == 189) { result = coefs[0] + coefs[1] * Math.Pow(temp, 2.5) + coefs[2] * Math.Log(temp) / temp; }
            else if (eqNo == 190) { result = coefs[0] + coefs[1] * Math.Pow(temp, 2.5) + coefs[2] / temp; }
            else if (eqNo == 191) { result = coefs[0] + coefs[1] * Math.Pow(temp, 2.5) + coefs[2] / Math.Pow(temp, 1.5); }
            else if (eqNo == 192) { result = coefs[0] + coefs[1] * Math.Pow(temp, 2.5) + coefs[2] * Math.Log(temp) / Math.Pow(temp, 2); }
            else if (eqNo == 193) { result = coefs[0] + coefs[1] * Math.Pow(temp, 2.5) + coefs[2] / Math.Pow(temp, 2); }
            else if (eqNo == 194) { result = coefs[0] + coefs[1] * Math.Pow(temp, 2.5) + coefs[2] * Math.Exp(-temp); }
            else if (eqNo == 195) { result = coefs[0] + coefs[1] * Math.Pow(temp, 3) + coefs[2] * Math.Exp(temp); }
            else if (eqNo == 196) { result = coefs[0] + coefs[1] * Math.Pow(temp, 3) + coefs[2] * Math.Pow(temp, 0.5) * Math.Log(temp); }
            else if (eqNo == 197) { result = coefs[0] + coefs[1] * Math.Pow(temp, 3) + coefs[2] * Math.Pow(Math.Log(temp), 2); }
            else if (eqNo == 198) { result = coefs[0] + coefs[1] * Math.Pow(temp, 3) + coefs[2] * temp / Math.Log(temp); }
            else if (eqNo == 199) { result = coefs[0] + coefs[1] * Math.Pow(temp, 3) + coefs[2] * Math.Pow(temp, 0.5); }
            else if (eqNo == 200) { result = coefs[0] + coefs[1] * Math.Pow(temp, 3) + coefs[2] * Math.Log(temp); }
            else if (eqNo == 201) { result = coefs[0] + coefs[1] * Math.Pow(temp, 3) + coefs[2] / Math.Log(temp); }
            else if (eqNo == 202) { result = coefs[0] + coefs[1] * Math.Pow(temp, 3) + coefs[2] / Math.Pow(temp, 0.5); }
            else if (eqNo == 203) { result = coefs[0] + coefs[1] * Math.Pow(temp, 3) + coefs[2] * Math.Log(temp) / temp; }
            else if (eqNo == 204) { result = coefs[0] + coefs[1] * Math.Pow(temp, 3) + coefs[2] / temp; }
            else if (eqNo == 205) { result = coefs[0] + coefs[1] * Math.Pow(temp, 3) + coefs[2] / Math.Pow(temp, 1.5); }
            else if (eqNo == 206) { result = coefs[0] + coefs[1] * Math.Pow(temp, 3) + coefs[2] * Math.Log(temp) / Math.Pow(temp, 2); }
            else if (eqNo == 207) { result = coefs[0] + coefs[1] * Math.Pow(temp, 3) + coefs[2] / Math.Pow(temp, 2); }
            else if (eqNo == 208) { result = coefs[0] + coefs[1] * Math.Pow(temp, 3) + coefs[2] * Math.Exp(-temp); }
            else if (eqNo == 209) { result = coefs[0] + coefs[1] * Math.Exp(temp) + coefs[2] * Math.Pow(temp, 0.5) * Math.Log(temp); }
            else if (eqNo == 210) { result = coefs[0] + coefs[1] * Math.Exp(temp) + coefs[2] * Math.Pow(Math.Log(temp), 2); }
            else if (eqNo == 211) { result = coefs[0] + coefs[1] * Math.Exp(temp) + coefs[2] * temp / Math.Log(temp); }
            else if (eqNo == 212) { result = coefs[0] + coefs[1] * Math.Exp(temp) + coefs[2] * Math.Pow(temp, 0.5); ; }
            else if (eqNo == 213) { result = coefs[0] + coefs[1] * Math.Exp(temp) + coefs[2] * Math.Log(temp); }
            else if (eqNo == 214) { result = coefs[0] + coefs[1] * Math.Exp(temp) + coefs[2] / Math.Log(temp); ; }
            else if (eqNo == 215) { result = coefs[0] + coefs[1] * Math.Exp(temp) + coefs[2] / Math.Pow(temp, 0.5); }
            else if (eqNo == 216) { result = coefs[0] + coefs[1] * Math.Exp(temp) + coefs[2] * Math.Log(temp) / temp; }
            else if (eqNo == 217) { result = coefs[0] + coefs[1] * Math.Exp(temp) + coefs[2] / temp; }
            else if (eqNo == 218) { result = coefs[0] + coefs[1] * Math.Exp(temp) + coefs[2] / Math.Pow(temp, 1.5); }
            else if (eqNo == 219) { result = coefs[0] + coefs[1] * Math.Exp(temp) + coefs[2] * Math.Log(temp) / Math.Pow(temp, 2); }
            else if (eqNo == 220) { result = coefs[0] + coefs[1] * Math.Exp(temp) + coefs[2] / Math.Pow(temp, 2); }
            else if (eqNo == 221) { result = coefs[0] + coefs[1] * Math.Exp(temp) + coefs[2] * Math.Exp(-temp); }
            else if (eqNo == 222) { result = coefs[0] + coefs[1] * Math.Pow(temp, 0.5) * Math.Log(temp) + coefs[2] * Math.Pow(Math.Log(temp), 2); }
            else if (eqNo == 223) { result = coefs[0] + coefs[1] * Math.Pow(temp, 0.5) * Math.Log(temp) + coefs[2] * temp / Math.Log(temp); }
            else if (eqNo == 224) { result = coefs[0] + coefs[1] * Math.Pow(temp, 0.5) * Math.Log(temp) + coefs[2] * Math.Pow(temp, 0.5); }
            else if (eqNo == 225) { result = coefs[0] + coefs[1] * Math.Pow(temp, 0.5) * Math.Log(temp) + coefs[2] * Math.Log(temp); }
            else if (eqNo == 226) { result = coefs[0] + coefs[1] * Math.Pow(temp, 0.5) * Math.Log(temp) + coefs[2] / Math.Log(temp); }
            else if (eqNo == 227) { result = coefs[0] + coefs[1] * Math.Pow(temp, 0.5) * Math.Log(temp) + coefs[2] / Math.Pow(temp, 0.5); }
            else if (eqNo == 228) { result = coefs[0] + coefs[1] * Math.Pow(temp, 0.5) * Math.Log(temp) + coefs[2] * Math.Log(temp) / temp; }
            else if (eqNo == 229) { result = coefs[0] + coefs[1] * Math.Pow(temp, 0.5) * Math.Log(temp) + coefs[2] / temp; }
            else if (eqNo == 230) { result = coefs[0] + coefs[1] * Math.Pow(temp, 0.5) * Math.Log(temp) + coefs[2] / Math.Pow(temp, 1.5); }
            else if (eqNo == 231) { result = coefs[0] + coefs[1] * Math.Pow(temp, 0.5) * Math.Log(temp) + coefs[2] * Math.Log(temp) / Math.Pow(temp, 2); }
            else if (eqNo == 232) { result = coefs[0] + coefs[1] * Math.Pow(temp, 0.5) * Math.Log(temp) + coefs[2] / Math.Pow(temp, 2); }
            else if (eqNo == 233) { result = coefs[0] + coefs[1] * Math.Pow(temp, 0.5) * Math.Log(temp) + coefs[2] * Math.Exp(-temp); }
            else if (eqNo == 234) { result = coefs[0] + coefs[1] * Math.Pow(Math.Log(temp), 2) + coefs[2] * temp / Math.Log(temp); }
            else if (eqNo == 235) { result = coefs[0] + coefs[1] * Math.Pow(Math.Log(temp), 2) + coefs[2] * Math.Pow(temp, 0.5); }
            else if (eqNo == 236) { result = coefs[0] + coefs[1] * Math.Pow(Math.Log(temp), 2) + coefs[2] * Math.Log(temp); }
            else if (eqNo == 237) { result = coefs[0] + coefs[1] * Math.Pow(Math.Log(temp), 2) + coefs[2] / Math.Log(temp); }
            else if (eqNo == 238) { result = coefs[0] + coefs[1] * Math.Pow(Math.Log(temp), 2) + coefs[2] / Math.Pow(temp, 0.5); }
            else if (eqNo == 239) { result = coefs[0] + coefs[1] * Math.Pow(Math.Log(temp), 2) + coefs[2] * Math.Log(temp) / temp; }
            else if (eqNo == 240) { result = coefs[0] + coefs[1] * Math.Pow(Math.Log(temp), 2) + coefs[2] / temp; }
            else if (eqNo == 241) { result = coefs[0] + coefs[1] * Math.Pow(Math.Log(temp), 2) + coefs[2] / Math.Pow(temp, 1.5); }
            else if (eqNo == 242) { result = coefs[0] + coefs[1] * Math.Pow(Math.Log(temp), 2) + coefs[2] * Math.Log(temp) / Math.Pow(temp, 2); }
            else if (eqNo == 243) { result = coefs[0] + coefs[1] * Math.Pow(Math.Log(temp), 2) + coefs[2] / Math.Pow(temp, 2); }
            else if (eqNo == 244) { result = coefs[0] + coefs[1] * Math.Pow(Math.Log(temp), 2) + coefs[2] * Math.Exp(-temp); }
            else if (eqNo == 245) { result = coefs[0] + coefs[1] * temp / Math.Log(temp) + coefs[2] * Math.Pow(temp, 0.5); }
            else if (eqNo == 246) { result = coefs[0] + coefs[1] * temp / Math.Log(temp) + coefs[2] * Math.Log(temp); }
            else if (eqNo == 247) { result = coefs[0] + coefs[1] * temp / Math.Log(temp) + coefs[2] / Math.Log(temp); ; }
            else if (eqNo == 248) { result = coefs[0] + coefs[1] * temp / Math.Log(temp) + coefs[2] / Math.Pow(temp, 0.5); }
            else if (eqNo == 249) { result = coefs[0] + coefs[1] * temp / Math.Log(temp) + coefs[2] * Math.Log(temp) / temp; }
            else if (eqNo == 250) { result = coefs[0] + coefs[1] * temp / Math.Log(temp) + coefs[2] / temp; }
            else if (eqNo == 251) { result = coefs[0] + coefs[1] * temp / Math.Log(temp) + coefs[2] / Math.Pow(temp, 1.5); }
            else if (eqNo == 252) { result = coefs[0] + coefs[1] * temp / Math.Log(temp) + coefs[2] * Math.Log(temp) / Math.Pow(temp, 2); }
            else if (eqNo == 253) { result = coefs[0] + coefs[1] * temp / Math.Log(temp) + coefs[2] / Math.Pow(temp, 2); }
            else if (eqNo == 254) { result = coefs[0] + coefs[1] * temp / Math.Log(temp) + coefs[2] * Math.Exp(-temp); }
            else if (eqNo == 255) { result = coefs[0] + coefs[1] * Math.Pow(temp, 0.5) + coefs[2] * Math.Log(temp); }
            else if (eqNo == 256) { result = coefs[0] + coefs[1] * Math.Pow(temp, 0.5) + coefs[2] / Math.Log(temp); }
            else if (eqNo == 257) { result = coefs[0] + coefs[1] * Math.Pow(temp, 0.5) + coefs[2] / Math.Pow(temp, 0.5); ; }
            else if (eqNo == 258) { result = coefs[0] + coefs[1] * Math.Pow(temp, 0.5) + coefs[2] * Math.Log(temp) / temp; }
            else if (eqNo == 259) { result = coefs[0] + coefs[1] * Math.Pow(temp, 0.5) + coefs[2] / temp; }
            else if (eqNo == 260) { result = coefs[0] + coefs[1] * Math.Pow(temp, 0.5) + coefs[2] / Math.Pow(temp, 1.5); }
            else if (eqNo == 261) { result = coefs[0] + coefs[1] * Math.Pow(temp, 0.5) + coefs[2] * Math.Log(temp) / Math.Pow(temp, 2); }
            else if (eqNo == 262) { result = coefs[0] + coefs[1] * Math.Pow(temp, 0.5) + coefs[2] / Math.Pow(temp, 2); }
            else if (eqNo == 263) { result = coefs[0] + coefs[1] * Math.Pow(temp, 0.5) + coefs[2] * Math.Exp(-temp); }
            else if (eqNo == 264) { result = coefs[0] + coefs[1] * Math.Log(temp) + coefs[2] / Math.Log(temp); }
            else if (eqNo == 265) { result = coefs[0] + coefs[1] * Math.Log(temp) + coefs[2] / Math.Pow(temp, 0.5); }
            else if (eqNo == 266) { result = coefs[0] + coefs[1] * Math.Log(temp) + coefs[2] * Math.Log(temp) / temp; }
            else if (eqNo == 267) { result = coefs[0] + coefs[1] * Math.Log(temp) + coefs[2] / temp; }
            else if (eqNo == 268) { result = coefs[0] + coefs[1] * Math.Log(temp) + coefs[2] / Math.Pow(temp, 1.5); }
            else if (eqNo == 269) { result = coefs[0] + coefs[1] * Math.Log(temp) + coefs[2] * Math.Log(temp) / Math.Pow(temp, 2); }
            else if (eqNo == 270) { result = coefs[0] + coefs[1] * Math.Log(temp) + coefs[2] / Math.Pow(temp, 2); }
            else if (eqNo == 271) { result = coefs[0] + coefs[1] * Math.Log(temp) + coefs[2] * Math.Exp(-temp); }
            else if (eqNo == 272) { result = coefs[0] + coefs[1] / Math.Log(temp) + coefs[2] / Math.Pow(temp, 0.5); }
            else if (eqNo == 273) { result = coefs[0] + coefs[1] / Math.Log(temp) + coefs[2] * Math.Log(temp) / temp; }
            else if (eqNo == 274) { result = coefs[0] + coefs[1] / Math.Log(temp) + coefs[2] / temp; }
            else if (eqNo == 275) { result = coefs[0] + coefs[1] / Math.Log(temp) + coefs[2] / Math.Pow(temp, 1.5); }
            else if (eqNo == 276) { result = coefs[0] + coefs[1] / Math.Log(temp) + coefs[2] * Math.Log(temp) / Math.Pow(temp, 2); }
            else if (eqNo == 277) { result = coefs[0] + coefs[1] / Math.Log(temp) + coefs[2] / Math.Pow(temp, 2); }
            else if (eqNo == 278) { result = coefs[0] + coefs[1] / Math.Log(temp) + coefs[2] * Math.Exp(-temp); }
            else if (eqNo == 279) { result = coefs[0] + coefs[1] / Math.Pow(temp, 0.5) + coefs[2] * Math.Log(temp) / temp; }
            else if (eqNo == 280) { result = coefs[0] + coefs[1] / Math.Pow(temp, 0.5) + coefs[2] / temp; }
            else if (eqNo == 281) { result = coefs[0] + coefs[1] / Math.Pow(temp, 0.5) + coefs[2] / Math.Pow(temp, 1.5); }
            else if (eqNo == 282) { result = coefs[0] + coefs[1] / Math.Pow(temp, 0.5) + coefs[2] * Math.Log(temp) / Math.Pow(temp, 2); }
            else if (eqNo == 283) { result = coefs[0] + coefs[1] / Math.Pow(temp, 0.5) + coefs[2] / Math.Pow(temp, 2); }
            else if (eqNo == 284) { result = coefs[0] + coefs[1] / Math.Pow(temp, 0.5) + coefs[2] * Math.Exp(-temp); }
            else if (eqNo == 285) { result = coefs[0] + coefs[1] * Math.Log(temp) / temp + coefs[2] / temp; }
            else if (eqNo == 286) { result = coefs[0] + coefs[1] * Math.Log(temp) / temp + coefs[2] / Math.Pow(temp, 1.5); }
            else if (eqNo == 287) { result = coefs[0] + coefs[1] * Math.Log(temp) / temp + coefs[2] * Math.Log(temp) / Math.Pow(temp, 2); }
            else if (eqNo == 288) { result = coefs[0] + coefs[1] * Math.Log(temp) / temp + coefs[2] / Math.Pow(temp, 2); }
            else if (eqNo == 289) { result = coefs[0] + coefs[1] * Math.Log(temp) / temp + coefs[2] * Math.Exp(-temp); }
            else if (eqNo == 290) { result = coefs[0] + coefs[1] / temp + coefs[2] / Math.Pow(temp, 1.5); }
            else if (eqNo == 291) { result = coefs[0] + coefs[1] / temp + coefs[2] * Math.Log(temp) / Math.Pow(temp, 2); }
            else if (eqNo == 292) { result = coefs[0] + coefs[1] / temp + coefs[2] * Math.Exp(-temp); }
            else if (eqNo == 293) { result = coefs[0] + coefs[1] / Math.Pow(temp, 1.5) + coefs[2] * Math.Log(temp) / Math.Pow(temp, 2); }
            else if (eqNo == 294) { result = coefs[0] + coefs[1] / Math.Pow(temp, 1.5) + coefs[2] / Math.Pow(temp, 2); }
            else if (eqNo == 295) { result = coefs[0] + coefs[1] / Math.Pow(temp, 1.5) + coefs[2] * Math.Exp(-temp); }
            else if (eqNo == 296) { result = coefs[0] + coefs[1] * Math.Log(temp) / Math.Pow(temp, 2) + coefs[2] / Math.Pow(temp, 2); }
            else if (eqNo == 297) { result = coefs[0] + coefs[1] * Math.Log(temp) / Math.Pow(temp, 2) + coefs[2] * Math.Exp(-temp); }
            else if (eqNo == 298) { result = coefs[0] + coefs[1] / Math.Pow(temp, 2) + coefs[2] * Math.Exp(-temp); }
            else { result = -99999; }

            // Holds either the evaluated fit or -99999. That sentinel is a real number, so callers
            // receive it as a property value unless they check for it.
            return result;
        }

        /// <summary>
        /// Inverts the vapor quality curve over the bulk range. Qualities at or beyond the ends
        /// snap to the boundary temperatures. Otherwise it uses the bulk temperature fit if there
        /// is one, or bisects between the dew and bub temperatures using GetVaporQuality.
        /// </summary>
        public override Temperature GetTemperature(VaporFraction vaporQuality)
        {
            // These bounds test the raw Value of the argument before any conversion to molar.
            if (vaporQuality.Value <= 0) { return dewTemperature.Clone(); }
            if (vaporQuality.Value >= 1) { return bubTemperature.Clone(); }

            Properties fract = this.bulkProps;
            // The fit's Celsius result is wrapped directly, and the molar quality is its input.
            if (fract.eqTemp > 0) { return new Temperature(TemperatureType.Celsius, XCalcFunction(fract.eqTemp, fract.cTemp, vaporQuality.Convert(VaporFractionType.Molar, this))); }

            Temperature temp2 = this.dewTemperature;
            Temperature temp3 = this.bubTemperature;
            Temperature temp4 = null;
            VaporFraction fraction3 = null;

            // Bisection assumes quality rises with temperature across the bulk range. Example: dew
            // 20, bub 40 and a target of 0.5 give a first midpoint of 30. A quality of 0.4 there
            // is low, so the lower bound moves to 30, and the next midpoint is 35.
            while (true)
            {
                temp4 = (temp3 + temp2) / 2.0;
                fraction3 = this.GetVaporQuality(temp4);

                if (ReferenceEquals(fraction3, vaporQuality)) { break; }
                // The lower bound moves up when the midpoint quality is below the target, and the
                // upper bound moves down otherwise. Only the local variables are reassigned, so
                // the stored boundary temperatures are left untouched.
                if (fraction3.Convert(VaporFractionType.Molar, this) < vaporQuality.Convert(VaporFractionType.Molar, this)) { temp2 = temp4; }
                else { temp3 = temp4; }

                // Stops once the bracket is under 0.001 °C. A 20 °C bulk range takes 15 halvings,
                // since 20/2¹⁵ is about 0.0006. The last midpoint is returned.
                if (Math.Abs((temp2 - temp3).Convert(TemperatureIntervalType.Celsius)) < 0.001) { break; }
            }

            return temp4;
        }

        /// <summary>
        /// In single-phase mode this always returns the minimum quality. Otherwise it returns the
        /// minimum at or below the bulk start, the fitted molar fraction strictly inside the range,
        /// and the maximum at or above the bulk end. Example: bulk 20 to 40 gives the fit at 30 and
        /// MaxVaporQuality at 40.
        /// </summary>
        public override VaporFraction GetVaporQuality(Temperature temp)
        {
            double TempC = temp.Convert(TemperatureType.Celsius);

            if (IsSinglePhase) { return MinVaporQuality; }

            double tempC = TempC;

            if (tempC <= bulkProps.TCmin) { return MinVaporQuality; }
            if (tempC > bulkProps.TCmin && tempC < bulkProps.TCmax)
            {
                Properties prop = this.bulkProps;
                return new VaporFraction(VaporFractionType.Molar, XCalcFunction(prop.eqPF, prop.cPF, tempC));
            }

            return MaxVaporQuality;
        }

        /// <summary>
        /// Only the liquid and bulk sets are consulted. Each has an equation number above 0 only
        /// when its phase supplied a SurfaceTension fit.
        /// </summary>
        public override bool HasSurfaceTension
        {
            get
            {
                if (liquidProps.eqSurfaceTension > 0)
                {
                    return true;
                }
                else if (bulkProps.eqSurfaceTension > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Temperature goes to Celsius and fraction to molar, and then GetProperty selects the set.
        /// The result is 0.0 when that set has no surface tension fit.
        /// </summary>
        public override double GetSurfaceTension(Temperature temp, VaporFraction phFrac)
        {
            return SurfaceTension(temp.Convert(TemperatureType.Celsius), phFrac.Convert(VaporFractionType.Molar, this));
        }

        public override bool HasEnthalpy { get { return true; } }

        /// <summary>
        /// Wraps the bulk liquid-mixture, bulk vapor-mixture and range-selected enthalpies in
        /// delegates. These close over the converted temperature and molar fraction, so each value
        /// is computed only when its delegate is invoked.
        /// </summary>
        public override LatentHeatProfile GetEnthalpy(Temperature temp, VaporFraction phFrac)
        {
            double TempC = temp.Convert(TemperatureType.Celsius);
            double phF = phFrac.Convert(VaporFractionType.Molar, this);

            Func<LatentHeat> getLiquid = () => new LatentHeat(LatentHeatType.KJ_KG, Enthalpybf(TempC, phF));
            Func<LatentHeat> getVapor = () => new LatentHeat(LatentHeatType.KJ_KG, Enthalpybg(TempC, phF));
            Func<LatentHeat> getBulk = () => new LatentHeat(LatentHeatType.KJ_KG, Enthalpy(TempC, phF));

            return new LatentHeatSources(getLiquid, getVapor, getBulk);
        }

        #region VaporFractionConversion
        /// <summary>
        /// Returns the same flag as IsMolar, which records the composition basis given to
        /// CreateFluid.
        /// </summary>
        public bool IsMolarVaporQuality
        {
            get { return isMolar; }
        }

        /// <summary>
        /// Builds a new molar VaporFraction on each read. The maximum below does the same.
        /// </summary>
        public override VaporFraction MinVaporQuality
        {
            get { return new VaporFraction(VaporFractionType.Molar, minVaporQuality); }
        }

        public override VaporFraction MaxVaporQuality
        {
            get { return new VaporFraction(VaporFractionType.Molar, maxVaporQuality); }
        }

        /// <summary>
        /// The upper edge of the bulk range. The lower edge comes from dewTemperature. Both are
        /// cloned, and both are null before Initialize.
        /// </summary>
        public override Temperature MaxPhaseChangeTemp
        {
            get { return bubTemperature.Clone(); }
        }

        public override Temperature MinPhaseChangeTemp
        {
            get { return dewTemperature.Clone(); }
        }

        /// <summary>
        /// The fluid has one operating pressure, so the minimum and maximum both return clones of
        /// it.
        /// </summary>
        public override Pressure MinOperatingPressure
        {
            get { return OperatingPressure.Clone(); }
        }

        public override Pressure MaxOperatingPressure
        {
            get { return OperatingPressure.Clone(); }
        }

        /// <summary>
        /// Ignores pressure, because the boundary temperatures are fixed by the result for the
        /// operating pressure. GetDewPressure and GetDewTemperature likewise ignore their
        /// arguments.
        /// </summary>
        public override Temperature GetBubTemperature(Pressure pressure)
        {
            return bubTemperature.Clone();
        }

        public override Pressure GetDewPressure(Temperature temp)
        {
            return OperatingPressure.Clone();
        }

        public override Temperature GetDewTemperature(Pressure pressure)
        {
            return dewTemperature.Clone();
        }

        #endregion
        /// <summary>
        /// critPress is read as kilopascals absolute and critTemp below as Kelvin, unlike the
        /// Celsius boundaries used elsewhere.
        /// </summary>
        public override Pressure CritialPressure
        {
            get { return new Pressure(PressureType.KilopascalsAbsolute, critPress); }
        }

        public override Temperature CriticalTemperature
        {
            get { return new Temperature(TemperatureType.Kelvin, critTemp); }
        }


        /// <summary>
        /// Ignores temp and divides the stored vaporization enthalpy by molecular weight to get
        /// kJ/kg. For example, 30000 and 30 give 1000. A molecular weight of 0 yields infinity or
        /// NaN.
        /// </summary>
        public override LatentHeat GetLatentHeat(Temperature temp)
        {
            return new LatentHeat(LatentHeatType.KJ_KG, enthalpyVaporization / molecularWeight);
        }

        /// <summary>
        /// Outside the bulk region a single range-selected density goes to either the vapor or the
        /// liquid output, and the other output gets a default Density. Inside the bulk region both
        /// outputs come from the bulk liquid-mixture and vapor-mixture fits. The other Get methods
        /// below follow the same layout.
        /// </summary>
        internal override void GetDensity(Temperature temp, VaporFraction vaporQual, out Density liquid, out Density vapor)
        {
            // A null vapor fraction becomes -1.0, which GetValue passes on as the fit argument
            // only in its nearly isothermal branch.
            double vQual = (vaporQual == null) ? -1.0 : vaporQual.Convert(VaporFractionType.Molar, this);
            Density liq, vap;

            if (!this.IsBulkRegion(temp))
            {
                // A quality of 1 or more routes the value to the vapor output. In two-phase mode
                // that happens at or above the bulk end, and in single-phase mode only when the
                // minimum quality's raw value is 1 or more.
                bool isGas = this.GetVaporQuality(temp).Value >= 1.0;
                Density density = new Density();
                density.MeasurementUOM = DensityType.KG_MT3;
                density.Value = this.Density(temp.Convert(TemperatureType.Celsius), vQual);
                liquid = isGas ? new Density() : density;
                vapor = isGas ? density : new Density();
            }
            else
            {
                // Both phases are evaluated at the same temperature and fraction, so each output
                // carries its own mixture fit.
                liq = new Density();
                liq.MeasurementUOM = DensityType.KG_MT3;
                liq.Value = this.Densitybf(temp.Convert(TemperatureType.Celsius), vQual);
                liquid = liq;

                vap = new Density();
                vap.MeasurementUOM = DensityType.KG_MT3;
                vap.Value = this.Densitybg(temp.Convert(TemperatureType.Celsius), vQual);
                vapor = vap;
            }
        }

        /// <summary>
        /// Specific heat in kJ/(kg·K), with the same split as GetDensity. Outside the bulk region
        /// the quality decides which output gets the value. Inside it, the bulk liquid-mixture and
        /// vapor-mixture fits fill the two outputs.
        /// </summary>
        internal override void GetSpecificHeat(Temperature temp, VaporFraction vaporQual, out IHeat liquid, out IHeat vapor)
        {
            double vQual = (vaporQual == null) ? -1.0 : vaporQual.Convert(VaporFractionType.Molar, this);
            SpecificHeat liq, vap;

            if (!this.IsBulkRegion(temp))
            {
                bool isGas = this.GetVaporQuality(temp).Value >= 1.0;
                SpecificHeat heat = new SpecificHeat();
                heat.MeasurementUOM = SpecificHeatType.KJ_KGK;
                heat.Value = this.SpecificHeat(temp.Convert(TemperatureType.Celsius), vQual);
                liquid = isGas ? new SpecificHeat() : heat;
                vapor = isGas ? heat : new SpecificHeat();
            }
            else
            {
                liq = new SpecificHeat();
                liq.MeasurementUOM = SpecificHeatType.KJ_KGK;
                liq.Value = this.SpecificHeatbf(temp.Convert(TemperatureType.Celsius), vQual);
                liquid = liq;

                vap = new SpecificHeat();
                vap.MeasurementUOM = SpecificHeatType.KJ_KGK;
                vap.Value = this.SpecificHeatbg(temp.Convert(TemperatureType.Celsius), vQual);
                vapor = vap;
            }
        }

        /// <summary>
        /// Conductivity in W/(m·K), with the same split as GetDensity. Outside the bulk region one
        /// range-selected value goes to the liquid or vapor output. Inside it, both bulk mixture
        /// fits are used.
        /// </summary>
        internal override void GetThermalConductivity(Temperature temp, VaporFraction vaporQual, out ThermalConductivity liquid, out ThermalConductivity vapor)
        {
            double vQual = (vaporQual == null) ? -1.0 : vaporQual.Convert(VaporFractionType.Molar, this);
            ThermalConductivity lHeat, vHeat;

            if (!this.IsBulkRegion(temp))
            {
                bool isGas = this.GetVaporQuality(temp).Value >= 1.0;
                ThermalConductivity heat = new ThermalConductivity();
                heat.MeasurementUOM = ThermalConductivityType.W_MK;
                heat.Value = this.Conductivity(temp.Convert(TemperatureType.Celsius), vQual);
                liquid = isGas ? new ThermalConductivity() : heat;
                vapor = isGas ? heat : new ThermalConductivity();
            }
            else
            {
                lHeat = new ThermalConductivity();
                lHeat.MeasurementUOM = ThermalConductivityType.W_MK;
                lHeat.Value = this.Conductivitybf(temp.Convert(TemperatureType.Celsius), vQual);
                liquid = lHeat;

                vHeat = new ThermalConductivity();
                vHeat.MeasurementUOM = ThermalConductivityType.W_MK;
                vHeat.Value = this.Conductivitybg(temp.Convert(TemperatureType.Celsius), vQual);
                vapor = vHeat;
            }
        }

        /// <summary>
        /// Viscosity is reported in centipoise, because the Viscosity, Viscositybf and Viscositybg
        /// helpers scale the fitted value by 1000. Otherwise it follows the same output routing as
        /// GetDensity.
        /// </summary>
        internal override void GetViscosity(Temperature temp, VaporFraction vaporQual, out Viscosity liquid, out Viscosity vapor)
        {
            double vQual = (vaporQual == null) ? -1.0 : vaporQual.Convert(VaporFractionType.Molar, this);
            Viscosity liq, vap;

            if (!this.IsBulkRegion(temp))
            {
                bool isGas = this.GetVaporQuality(temp).Value >= 1.0;
                Viscosity viscosity = new Viscosity();
                viscosity.MeasurementUOM = ViscosityType.CPS;
                viscosity.Value = this.Viscosity(temp.Convert(TemperatureType.Celsius), vQual);
                liquid = isGas ? new Viscosity() : viscosity;
                vapor = isGas ? viscosity : new Viscosity();
            }
            else
            {
                liq = new Viscosity();
                liq.MeasurementUOM = ViscosityType.CPS;
                liq.Value = this.Viscositybf(temp.Convert(TemperatureType.Celsius), vQual);
                liquid = liq;

                vap = new Viscosity();
                vap.MeasurementUOM = ViscosityType.CPS;
                vap.Value = this.Viscositybg(temp.Convert(TemperatureType.Celsius), vQual);
                vapor = vap;
            }
        }
    }
}
