/*
 * Defines a serializable data contract for one phase: an Error text plus a set of Property fits.
 * These cover the base physical properties, their liquid-mix and vapor-mix counterparts, phase
 * fractions and temperatures. The class only holds data and has no behavior.
 */
using System;
using System.Runtime.Serialization;

namespace HxRemoting.Input
{
    [Serializable]
    [DataContract]
    public class Phase
    {
        /// <summary>
        /// Error is the only member with no initializer, so it starts as null.
        /// </summary>
        [DataMember] public string Error { get; set; }
        /// <summary>
        /// Each Property member gets its own new instance, so a freshly constructed Phase has no
        /// null properties. DataContractSerializer does not run these initializers when
        /// deserializing, so members missing from the data stay null.
        /// </summary>
        [DataMember] public Property Viscosity { get; set; } = new Property();
        [DataMember] public Property Density { get; set; } = new Property();
        [DataMember] public Property SpecificHeat { get; set; } = new Property();
        [DataMember] public Property ThermalConductivity { get; set; } = new Property();
        [DataMember] public Property Enthalpy { get; set; } = new Property();
        /// <summary>
        /// IsRequired = false and a Name equal to the property name are both data-contract
        /// defaults, so this member serializes like the others.
        /// </summary>
        [DataMember(IsRequired = false, Name = "SurfaceTension")] public Property SurfaceTension { get; set; } = new Property();
        /// <summary>
        /// The MixLiq and MixVap groups repeat the base Viscosity, Density, SpecificHeat,
        /// ThermalConductivity and Enthalpy members but have no SurfaceTension entry.
        /// </summary>
        [DataMember] public Property MixLiqViscosity { get; set; } = new Property();
        [DataMember] public Property MixLiqDensity { get; set; } = new Property();
        [DataMember] public Property MixLiqSpecificHeat { get; set; } = new Property();
        [DataMember] public Property MixLiqThermalConductivity { get; set; } = new Property();
        [DataMember] public Property MixLiqEnthalpy { get; set; } = new Property();
        [DataMember] public Property MixVapViscosity { get; set; } = new Property();
        [DataMember] public Property MixVapDensity { get; set; } = new Property();
        [DataMember] public Property MixVapSpecificHeat { get; set; } = new Property();
        [DataMember] public Property MixVapThermalConductivity { get; set; } = new Property();
        [DataMember] public Property MixVapEnthalpy { get; set; } = new Property();
        [DataMember] public Property PhFracs { get; set; } = new Property();
        [DataMember] public Property Temperatures { get; set; } = new Property();
    }
}
