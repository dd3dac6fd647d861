/*
 * Carries bulk mixture properties for one input: enthalpy, density, viscosity, thermal
 * conductivity and specific heat, each for the liquid and the vapor phase. It also holds
 * per-component vapor and liquid compositions and a mass vapor quality. It extends RawProperty and
 * is marked both [Serializable] and [DataContract], so it works with binary and data-contract
 * serialization. Every property simply stores and returns its backing field, with no validation or
 * unit conversion. Only members marked [DataMember] travel under data-contract serialization.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace HxRemoting.Input
{
    [Serializable]
    [DataContract]
    public class BulkRawProperty : RawProperty
    {
        /// <summary>
        /// The five mixLiq fields hold the liquid-phase values and the five mixVap fields the
        /// matching vapor-phase values.
        /// </summary>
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
        /// No initializer, so this list stays null until a caller assigns one.
        /// </summary>
        private List<ComponentComposition> componentComposition;
        private double massVaporQuality;

        [DataMember]
        public double MixLiqEnthalpy
        {
            get { return this.mixLiqEnthalpy; }
            set { this.mixLiqEnthalpy = value; }
        }

        [DataMember]
        public double MixLiqDensity
        {
            get { return this.mixLiqDensity; }
            set { this.mixLiqDensity = value; }
        }

        [DataMember]
        public double MixLiqViscosity
        {
            get { return this.mixLiqViscosity; }
            set { this.mixLiqViscosity = value; }
        }

        [DataMember]
        public double MixLiqThermalConductivity
        {
            get { return this.mixLiqThermalConductivity; }
            set { this.mixLiqThermalConductivity = value; }
        }

        [DataMember]
        public double MixLiqSpecificHeat
        {
            get { return this.mixLiqSpecificHeat; }
            set { this.mixLiqSpecificHeat = value; }
        }

        [DataMember]
        public double MixVapEnthalpy
        {
            get { return this.mixVapEnthalpy; }
            set { this.mixVapEnthalpy = value; }
        }

        [DataMember]
        public double MixVapDensity
        {
            get { return this.mixVapDensity; }
            set { this.mixVapDensity = value; }
        }

        [DataMember]
        public double MixVapViscosity
        {
            get { return this.mixVapViscosity; }
            set { this.mixVapViscosity = value; }
        }

        [DataMember]
        public double MixVapThermalConductivity
        {
            get { return this.mixVapThermalConductivity; }
            set { this.mixVapThermalConductivity = value; }
        }

        [DataMember]
        public double MixVapSpecificHeat
        {
            get { return this.mixVapSpecificHeat; }
            set { this.mixVapSpecificHeat = value; }
        }

        /// <summary>
        /// This property and the class share the name ComponentComposition, so inside the class the
        /// bare name refers to this property.
        /// </summary>
        [DataMember]
        public List<ComponentComposition> ComponentComposition
        {
            get { return this.componentComposition; }
            set { this.componentComposition = value; }
        }

        /// <summary>
        /// Has no [DataMember], so data-contract serialization leaves it out, while binary
        /// serialization still includes the backing field.
        /// </summary>
        public double MassVaporQuality
        {
            get { return this.massVaporQuality; }
            set { this.massVaporQuality = value; }
        }
    }
}
