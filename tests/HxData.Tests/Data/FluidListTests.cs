using System;
using System.Linq;
using HxData.Model;
using Xunit;

namespace HxData.Tests.Data
{
    public class FluidListTests
    {
        // The fluid lists as the start sets them up (MainForm2: UseDatabase = false), from the fluids
        // the database holds: the vendor's single-phase fluids only when asked for, the two-phase
        // ones in their own list.
        [Fact]
        public void TheStoredFluidsComeBackInTheirListsWithTheirProperties()
        {
            using (var db = new TestDatabase())
            {
                db.Execute("INSERT INTO Fluid (fluidId, fluidName, fluidPackage, isSinglePhaseFluid, isActive) VALUES (7, 'Water', ?, 1, 1), (8, 'Steam', ?, 0, 1)",
                    (int)Tier.Seldalix, (int)Tier.Ralriro);
                FluidRepository.UseDatabase = true;
                FluidRepository.UseDatabase = false;

                Fluid stored = new CurrencyRepository().Fluids.Single(f => f.fluidId == 8);
                Assert.Equal(new object[] { "Steam", (int)Tier.Ralriro, 0, 1 },
                    new object[] { stored.fluidName, stored.fluidPackage, stored.isSinglePhaseFluid, stored.isActive });

                Assert.Empty(FluidRepository.FetchSinglePhaseFluids(false));
                Fluids.Fluid water = FluidRepository.FetchSinglePhaseFluids(true).Single();
                Assert.Equal(Tier.Seldalix, water.Package);
                Assert.Equal(1555, water.FluidNumber);
                Fluids.Fluid steam = FluidRepository.GetTwoPhaseFluids().Single();
                Assert.Equal(new object[] { "Steam", Tier.Ralriro, true }, new object[] { steam.Name, steam.Package, steam.IsTwoPhase });
            }
        }

        // An entity with no table mark can't be queried; the failure repeats on every call, as
        // nothing is cached for it.
        [Fact]
        public void AnEntityWithoutATableMarkFailsOnEveryQuery()
        {
            using (var db = new TestDatabase())
            {
                var query = EntityMapper.CreateInstance();
                for (int i = 0; i < 2; i++)
                    Assert.Contains("CommandTable", Assert.Throws<NotImplementedException>(() => query.GetAll<Unmapped>()).Message);
            }
        }

        public class Unmapped : DbObject
        {
            [Column(isPrimaryKey = true)] public int unmappedId { get; set; }
        }
    }
}
