/*
 * Declares two serializable data contracts. Property holds an EqNo, a coefficient list and R2.
 * RawProperty holds one set of scalar property values.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace HxRemoting.Input
{
    /// <summary>
    /// Class to package physical property information/data for an HxSizing process property.
    /// </summary>
    [Serializable]
    [DataContract]
    public class Property
    {
        [DataMember] public short EqNo { get; set; }
        /// <summary>
        /// Coefs starts as an empty list rather than null, and nothing here ties its length to
        /// EqNo.
        /// </summary>
        [DataMember] public List<double> Coefs { get; set; } = new List<double>();
        [DataMember] public double R2 { get; set; }
    }

    /// <summary>
    /// RawProperty stores plain doubles rather than Property fits, so every field defaults to zero.
    /// </summary>
    [Serializable]
    [DataContract]
    public class RawProperty
    {
        [DataMember] public double Temperature { get; set; }
        [DataMember] public double Enthalpy { get; set; }
        [DataMember] public double Density { get; set; }
        [DataMember] public double Viscosity { get; set; }
        [DataMember] public double ThermalConductivity { get; set; }
        [DataMember] public double SpecificHeat { get; set; }
        [DataMember] public double SurfaceTension { get; set; }
        [DataMember] public double VaporQuality { get; set; }
    }
}
