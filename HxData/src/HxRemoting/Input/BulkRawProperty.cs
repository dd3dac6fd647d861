/*
 * Carries a bulk mixture's liquid and vapor properties (enthalpy, density, viscosity, thermal
 * conductivity, specific heat) and a per-component list of vapor and liquid compositions, on top
 * of what RawProperty holds. Every property is a plain pass-through to its field, with no unit
 * conversion or range check. MassVaporQuality has no DataMember attribute, so data contract
 * serialization drops it while binary serialization keeps it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace HxRemoting.Input
{
    /// <summary>
    /// With both attributes, binary serialization writes every field, whereas
    /// DataContractSerializer writes only the members marked DataMember.
    /// </summary>
    [Serializable, DataContract]
    public class BulkRawProperty : RawProperty
    {
        /// <summary>
        /// Backs MassVaporQuality, the one value left out of the data contract.
        /// </summary>
        private double massVaporQuality;
        private double mixLiqEnthalpy;
        private double mixLiqDensity;
        private double mixLiqViscosity;
        private double mixLiqThermalConductivity;
        private double mixLiqSpecificHeat;
        private double mixVapEnthalpy;
        private double mixVapDensity;
        private double mixVapViscosity;
        private double mixVapThermalConductivity;
        private double mixVapSpecificHeat;
        /// <summary>
        /// This class never creates the list; it is null until a caller assigns one.
        /// </summary>
        private List<ComponentComposition> componentComposition;

        /// <summary>
        /// The liquid and vapor groups below mirror each other one for one, so a change to one
        /// phase usually needs the matching change in the other.
        /// </summary>
        [DataMember]
        public double MixLiqEnthalpy
        {
            get { return mixLiqEnthalpy; }
            set { mixLiqEnthalpy = value; }
        }

        [DataMember]
        public double MixLiqDensity
        {
            get { return mixLiqDensity; }
            set { mixLiqDensity = value; }
        }

        [DataMember]
        public double MixLiqViscosity
        {
            get { return mixLiqViscosity; }
            set { mixLiqViscosity = value; }
        }

        [DataMember]
        public double MixLiqThermalConductivity
        {
            get { return mixLiqThermalConductivity; }
            set { mixLiqThermalConductivity = value; }
        }

        [DataMember]
        public double MixLiqSpecificHeat
        {
            get { return mixLiqSpecificHeat; }
            set { mixLiqSpecificHeat = value; }
        }

        [DataMember]
        public double MixVapEnthalpy
        {
            get { return mixVapEnthalpy; }
            set { mixVapEnthalpy = value; }
        }

        [DataMember]
        public double MixVapDensity
        {
            get { return mixVapDensity; }
            set { mixVapDensity = value; }
        }

        [DataMember]
        public double MixVapViscosity
        {
            get { return mixVapViscosity; }
            set { mixVapViscosity = value; }
        }

        [DataMember]
        public double MixVapThermalConductivity
        {
            get { return mixVapThermalConductivity; }
            set { mixVapThermalConductivity = value; }
        }

        [DataMember]
        public double MixVapSpecificHeat
        {
            get { return mixVapSpecificHeat; }
            set { mixVapSpecificHeat = value; }
        }

        /// <summary>
        /// The setter stores the caller's list reference as it is.
        /// </summary>
        [DataMember]
        public List<ComponentComposition> ComponentComposition
        {
            get { return componentComposition; }
            set { componentComposition = value; }
        }

        /// <summary>
        /// Without DataMember, a receiver using the data contract gets 0 here whatever the sender
        /// set.
        /// </summary>
        public double MassVaporQuality
        {
            get { return massVaporQuality; }
            set { massVaporQuality = value; }
        }
    }
}
