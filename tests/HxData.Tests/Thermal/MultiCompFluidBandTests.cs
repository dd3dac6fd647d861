using System.Collections.Generic;
using Fluids;
using HxRemoting.Input;
using Measurements;
using Xunit;

namespace HxData.Tests.Thermal
{
    // The fitted mixture a fluid file with a computed result loads (MultiCompFluid.CreateFluid):
    // each band's fit serves the temperatures of its band.
    public class MultiCompFluidBandTests
    {
        // A first-degree fit with no slope: the value at every temperature.
        private static Property Constant(double value)
        {
            return new Property { EqNo = 1, Coefs = new List<double> { 0, value }, R2 = 1 };
        }

        private static Phase Fits(double enthalpy, double density, double surfaceTension)
        {
            return new Phase
            {
                Enthalpy = Constant(enthalpy), Density = Constant(density), SurfaceTension = Constant(surfaceTension),
                SpecificHeat = Constant(2), ThermalConductivity = Constant(0.1), Viscosity = Constant(0.001)
            };
        }

        [Fact]
        public void EachBandsFitServesItsTemperatures()
        {
            // Two-phase from 60 (dew, the lower edge) to 80 °C (bubble), liquid from 20, vapour to
            // 120; enthalpy 100/500/900 kJ/kg, density 700/300/10 kg/m³, surface tension
            // 0.03/0.02/0.01 N/m in the liquid, bulk and vapour fits.
            MultiComponentResult result = new MultiComponentResult
            {
                MinLiqTemp = 20, DewTemp = 60, BubTemp = 80, MaxVapTemp = 120, MinVaporQuality = 0, MaxVaporQuality = 1, numComponent = 2,
                Liquid = Fits(100, 700, 0.03), Bulk = Fits(500, 300, 0.02), Vapor = Fits(900, 10, 0.01)
            };
            List<Component> components = new List<Component> { new Component { FluidName = "A", Composition = 0.5f }, new Component { FluidName = "B", Composition = 0.5f } };
            MultiCompFluid fluid = MultiCompFluid.CreateFluid(result, "Mix", new Pressure(PressureType.KilopascalsAbsolute, 500), new Temperature(TemperatureType.Celsius, 20),
                new Temperature(TemperatureType.Celsius, 120), components, 100, true, "Ideal", "Ideal", false, CeFluidGroup.NonDangerousMedia);

            // Below the band, at its edges (within 0.0001 °C), inside it and above it.
            double[] temperatures = { 50, 59.99995, 60, 60.5, 70, 80, 80.00005, 90 };
            double[] enthalpies = { 100, 500, 500, 500, 500, 500, 500, 900 };
            double[] surfaceTensions = { 0.03, 0.02, 0.02, 0.02, 0.02, 0.02, 0.02, 0.01 };
            for (int i = 0; i < temperatures.Length; i++)
            {
                Temperature t = new Temperature(TemperatureType.Celsius, temperatures[i]);
                VaporFraction quality = new VaporFraction(VaporFractionType.Molar, 0);
                Assert.Equal(enthalpies[i], fluid.GetEnthalpy(t, quality).FinalHeat.Convert(LatentHeatType.KJ_KG), 6);
                Assert.Equal(surfaceTensions[i], fluid.GetSurfaceTension(t, quality), 6);
            }
        }
    }
}
