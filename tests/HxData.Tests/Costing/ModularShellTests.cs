using System;
using System.Linq;
using System.Reflection;
using HxData.Model;
using HxData.Tests.Data;
using Xunit;

namespace HxData.Tests.Costing
{
    // The modular SPW construction (AreaCalculator2.GetModularSPWConstruction) sets the plate
    // pack's plate count on its answer, then matches the shell-length map on it and takes the
    // shortest shell that holds the plates. The construction itself stops earlier, at the plate
    // sequencer's hidden model text, so its map match is run as it sets it up, and so is its read
    // of the unit support's parts.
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

        // The construction takes the unit supports of its plate's diameter from the parts database
        // and reads each one's cross member (and the sketch its leg) by the ids the support holds.
        [Fact]
        public void AUnitSupportReadsItsLegCrossMemberAndFootById()
        {
            using (TestDatabase db = new TestDatabase())
            {
                db.Execute("INSERT INTO ModularUnitSupportLeg (ModularUnitSupportLegId, partNo, Length) VALUES (3, 'L3', 250), (4, 'L4', 300)");
                db.Execute("INSERT INTO ModularUnitSupportCrossMember (ModularUnitSupportCrossMemberId, partNo, Length) VALUES (5, 'C5', 450), (6, 'C6', 380)");
                db.Execute("INSERT INTO ModularUnitSupportFoot (ModularUnitSupportFootId, partNo, FootSize) VALUES (7, 'F7', 100), (8, 'F8', 120)");
                db.Execute("INSERT INTO ModularUnitSupport (UnitSupportId, partNo, plateDiameterId, modularUnitSupportLegId, modularUnitSupportCrossMemberId, modularUnitSupportFootId)"
                    + " VALUES (1, 'US-1', 1, 3, 5, 7), (2, 'US-2', 2, 4, 6, 8)");
                object modular = Nested("ModularContext");
                Type type = modular.GetType();
                type.GetField("modularPlate", Fields).SetValue(modular, new ModularPlate { plateDiameterId = 2 });
                Func<ModularUnitSupport, bool> matches = (Func<ModularUnitSupport, bool>)Delegate.CreateDelegate(
                    typeof(Func<ModularUnitSupport, bool>), modular, type.GetMethod("MatchesUnitSupport"));

                ModularUnitSupport support = new CurrencyRepository().ModularUnitSupport.Where(matches).Single();

                Assert.Equal("US-2", support.partNo);
                Assert.Equal("L4", support.ModularUnitSupportLeg.partNo);
                Assert.Equal(300, support.ModularUnitSupportLeg.Length);
                Assert.Equal("C6", support.ModularUnitSupportCrossMember.partNo);
                Assert.Equal(380, support.ModularUnitSupportCrossMember.Length);
                Assert.Equal("F8", support.ModularUnitSupportFootId.partNo);
                Assert.Equal(120, support.ModularUnitSupportFootId.FootSize);
            }
        }

        // The labour of sequence 230 is charged for each nozzle that gets a reinforcement pad; its
        // row is keyed, as the shell fitting's, by plate diameter, fitting size, shell material
        // and the id of the pad's thickness.
        [Fact]
        public void PadLabourIsMatchedOnThePadsThicknessId()
        {
            using (TestDatabase db = new TestDatabase())
            {
                db.Execute("INSERT INTO MetalMatlCode (codeId, code) VALUES (2, 2)");
                object modular = Nested("ModularContext");
                Type type = modular.GetType();
                type.GetField("modularPlate", Fields).SetValue(modular, new ModularPlate { plateDiameterId = 2 });
                type.GetField("nominalSizeId", Fields).SetValue(modular, 6);
                type.GetField("modularShell", Fields).SetValue(modular, new ModularShell { materialId = 2, shellThicknessId = 4 });
                // An 8 mm pad of the shell's thickness row 4.
                type.GetField("modularReinforcementPad", Fields).SetValue(modular, new ModularReinforcementPad { shellThicknessId = 4, rePadThickness = 8 });
                object filter = Nested("FilterState");
                filter.GetType().GetField("Context", Fields).SetValue(filter, modular);
                filter.GetType().GetField("Sequence", Fields).SetValue(filter, 230);
                Func<ModularSPWLaborTime, bool> matches = (Func<ModularSPWLaborTime, bool>)Delegate.CreateDelegate(
                    typeof(Func<ModularSPWLaborTime, bool>), filter, filter.GetType().GetMethod("MatchesReinforcementPadSequence"));

                ModularSPWLaborTime[] rows = new[] { 4, 8 }.Select(thicknessId => new ModularSPWLaborTime
                {
                    sequence = 230, plateDiameterId = 2, fittingSizeId = 6, materialId = 2, thicknessId = thicknessId
                }).ToArray();

                Assert.Equal(new[] { 4 }, rows.Where(matches).Select(r => r.thicknessId));
            }
        }
    }
}
