using System;
using System.Linq;
using System.Reflection;
using HxData.Model;
using Xunit;

namespace HxData.Tests.Costing
{
    // The modular SPW construction (AreaCalculator2.GetModularSPWConstruction) sets the plate
    // pack's plate count on its answer, then matches the shell-length map on it and takes the
    // shortest shell that holds the plates. The construction itself stops earlier, at the plate
    // sequencer's hidden model text, so its map match is run as it sets it up.
    public class ModularShellTests
    {
        private const BindingFlags Fields = BindingFlags.Public | BindingFlags.Instance;

        private static object Nested(string name)
        {
            return Activator.CreateInstance(typeof(AreaCalculator2).GetNestedType(name, BindingFlags.NonPublic), true);
        }

        [Fact]
        public void TheShellLengthMapHoldsAtLeastThePlates()
        {
            // 30 plates in the pack, as SetPlateOutput's count lands in the answer.
            ModularSpwModel construction = new ModularSpwModel { MaxLength = 30 };
            object build = Nested("BuildContext");
            build.GetType().GetField("plateLimits", Fields).SetValue(build, construction);
            object modular = Nested("ModularContext");
            Type type = modular.GetType();
            type.GetField("context", Fields).SetValue(modular, build);
            type.GetField("pressureClassCode", Fields).SetValue(modular, new[] { new PressureClassCode { codeId = 5 } });
            type.GetField("modularPlate", Fields).SetValue(modular, new ModularPlate { plateDiameterId = 2, plateThicknessId = 3 });
            type.GetField("plateTheta", Fields).SetValue(modular, "H");
            Func<ModularShellLengthPlateMap, bool> matches = (Func<ModularShellLengthPlateMap, bool>)Delegate.CreateDelegate(
                typeof(Func<ModularShellLengthPlateMap, bool>), modular, type.GetMethod("MatchesShellLengthPlateMap"));

            ModularShellLengthPlateMap[] maps = new[] { 20, 30, 60 }.Select(plates => new ModularShellLengthPlateMap
            {
                pressureClassId = 5, plateDiameterId = 2, plateThicknessId = 3, plateTheta = "H", numOfPlates = plates
            }).ToArray();

            // A shell of 20 plates is too short; the shortest that fits holds 30.
            Assert.Equal(new[] { 30, 60 }, maps.Where(matches).Select(m => m.numOfPlates));
            // The plate count the model's long name reports.
            Assert.Equal(30, construction.NoOfPlates);
        }
    }
}
