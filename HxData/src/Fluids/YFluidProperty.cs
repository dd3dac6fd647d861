namespace Fluids
{
    /// <summary>
    /// This enumeration pertains to fluid properties.
    /// </summary>
    internal enum YFluidProperty
    {
        /// <summary>
        /// Temperature of a given fluid
        /// </summary>
        Temperature,
        /// <summary>
        /// Represents the mass quality of vapor within a given fluid.
        /// </summary>
        MassVaporQuality,
        /// <summary>
        /// Represents the molar quality of vapor within a given fluid.
        /// </summary>
        MolarVaporQuality,
        /// <summary>
        /// Represents the enthalpy of a given fluid.
        /// </summary>
        Enthalpy,
        /// <summary>
        /// Represents the heat load  or duty of a given fluid.
        /// </summary>
        HeatLoad,
        /// <summary>
        /// Represents the density of a given fluid.
        /// </summary>
        Density,
        /// <summary>
        /// Represents the specific heat of a given fluid.
        /// </summary>
        SpecificHeat,
        /// <summary>
        /// Represents the thermal conductivity of a given fluid.
        /// </summary>
        ThermalConductivity,
        /// <summary>
        /// Represents the viscosity of a given fluid.
        /// </summary>
        Viscosity,
        /// <summary>
        /// Members are numbered implicitly: Viscosity is 8, so MixLiqEnthalpy is 9 and
        /// SurfaceTension 19. Inserting or reordering above here shifts every later value.
        /// </summary>
        MixLiqEnthalpy,
        MixLiqDensity,
        MixLiqViscosity,
        MixLiqThermalConductivity,
        MixLiqSpecificHeat,
        MixVapEnthalpy,
        MixVapDensity,
        MixVapViscosity,
        MixVapThermalConductivity,
        MixVapSpecificHeat,
        /// <summary>
        /// Append new properties after this one to keep earlier numbers stable.
        /// </summary>
        SurfaceTension
    }
}
