using HxData.Model;
using HxData.Tests.Data;
using Measurements;
using Xunit;

namespace HxData.Tests.Costing
{
    // The spiral sizing reads the plate's allowable stress from SizeCatalog's material tables,
    // interpolated between the two table temperatures around the design temperature, and sizes
    // its shell and nozzle pipe walls from that stress.
    public class SpiralMaterialTests
    {
        private static double StressMPa(MetalMatlCodes material, double celsius)
        {
            var code = new MetalMatlCode { code = (int)material };
            return SizeCatalog.getSpiralMatlProperty(code, new Temperature(TemperatureType.Celsius, celsius)).Convert(PressureType.MegapascalsGauge);
        }

        [Fact]
        public void TheAllowableStressIsInterpolatedBetweenTableTemperatures()
        {
            using (new TestDatabase())
            {
                // 316: 211 MPa at 100 °C and 191 MPa at 150 °C, so 201 MPa at 125 °C.
                Assert.Equal(201, StressMPa(MetalMatlCodes.m316_SS, 125), 6);
                Assert.Equal(191, StressMPa(MetalMatlCodes.m316_SS, 150), 6);
                // Below 50 °C the 50 °C value holds; 304 has its own table.
                Assert.Equal(244, StressMPa(MetalMatlCodes.m316Ti, 20), 6);
                Assert.Equal(228, StressMPa(MetalMatlCodes.m304_SS, 40), 6);
            }
        }

        // Carbon steel's table has 150 MPa at 400 °C and no value (999) at 450 °C; no table goes
        // past 450 °C.
        [Fact]
        public void ATemperatureTheTableHoldsNoStressForIsRefused()
        {
            using (new TestDatabase())
            {
                Assert.Equal(150, StressMPa(MetalMatlCodes.Carbon_Steel, 400), 6);
                Assert.Throws<System.ArgumentOutOfRangeException>(() => StressMPa(MetalMatlCodes.Carbon_Steel, 425));
                Assert.Throws<System.ArgumentOutOfRangeException>(() => StressMPa(MetalMatlCodes.m316_SS, 500));
            }
        }

        // 10 bar, 150 MPa, 1 mm corrosion allowance and 0.5 mm under-milling, each allowance added
        // in the unit of the wall it is added to.
        [Fact]
        public void TheShellAndPipeWallsAreAFewMillimetres()
        {
            Pressure p = new Pressure(PressureType.BarGauge, 10), stress = new Pressure(PressureType.MegapascalsGauge, 150);
            Length width = new Length(LengthType.MilliMeter, 1000), shell = new Length(LengthType.Meter, 1), pipe = new Length(LengthType.MilliMeter, 100);
            Length ca = new Length(LengthType.MilliMeter, 1), ut = new Length(LengthType.MilliMeter, 0.5);
            System.Func<EngineeringStandards, double> shellMm = s => SpiralCostCalculator.CalculateRequiredThickness(null, p, width, shell, stress, s, ca, ut, 1).Convert(LengthType.MilliMeter);
            System.Func<EngineeringStandards, double> pipeMm = s => SpiralCostCalculator.CalculateRequiredPipeThickness(null, p, false, pipe, stress, s, ut, ca).Convert(LengthType.MilliMeter);
            // GOST shell: 1000·10/(20·150/1.5·0.85 − 10) = 10000/1690 = 5.9172, + 1 + 0.5.
            Assert.Equal(7.41716, shellMm(EngineeringStandards.GostR52857), 4);
            // GOST pipe: 100·10/(20·150·0.85/1.5 + 10) = 1000/1710 = 0.5848, + 1 + 0.5.
            Assert.Equal(2.08480, pipeMm(EngineeringStandards.GostR52857), 4);
            // Otherwise in Pa and m, at 10 + 1000/10000 = 10.1 bar: circumferential 1.01e6·1/2/(1.05e8 −
            // 0.606e6) = 4.8374 mm, + 1.5 = 6.3374 mm, over the longitudinal /(2.1e8 + 0.404e6) = 2.4001
            // + 1.5 mm (its smaller denominator always governs), ×1.25.
            Assert.Equal(7.92180, shellMm(EngineeringStandards.ASME), 4);
            // Pipe at 10 bar: 1e6·0.1/2/(1.05e8 − 0.6e6) = 0.47893 mm, + 1.5 mm, ×1.25.
            Assert.Equal(2.47366, pipeMm(EngineeringStandards.ASME), 4);
        }

        // A cover plate weighs its disc less its nozzles' openings, at its material's density.
        [Fact]
        public void ACoverPlatesNozzleOpeningsAreNotWeighed()
        {
            using (var db = new TestDatabase())
            {
                db.Execute("INSERT INTO MetalMatlCode (codeId, code, defaultLabel) VALUES (50, 1, 'AISI 316')");
                db.Execute("INSERT INTO MatlDensity (matlCodeId, density) VALUES (50, 8000)");
                var plate = new CoverPlate { matlCodeId = 50, thickness = 0.01 };
                // (π·1²/4 − 0.1) m² × 0.01 m × 8000 kg/m³ = 54.832 kg.
                Mass weight = plate.CalculateWeight(new Length(LengthType.Meter, 1), new Area(AreaType.MeterSqrd, 0.1));
                Assert.Equal(54.832, weight.Convert(MassType.KiloGrams), 3);
            }
        }
    }
}
