using System.Linq;
using HxData.Tests.Data;
using Xunit;

namespace HxData.Tests.Thermal
{
    public class FluidRepositoryTests
    {
        // The fluid lists the sizing form offers: the catalogue's fluids that the stored fluid list
        // knows by name and package, split by phase.
        [Fact]
        public void TheCatalogueFluidsTheStoredListKnowsAreListedByPhase()
        {
            using (TestDatabase db = new TestDatabase())
            {
                // Water is stored under its own package; steam only under another one.
                db.Execute("INSERT INTO Fluid (fluidId, fluidName, fluidPackage, isSinglePhaseFluid, isActive) VALUES (1, 'Water', ?, 1, 1), (2, 'Steam', ?, 0, 1)",
                    (int)Tier.Ralriro, (int)Tier.Standard);
                // A fresh repository on this database, as the start makes one.
                FluidRepository.UseDatabase = true;
                FluidRepository.UseDatabase = false;

                Assert.Equal(new[] { "Water" }, FluidRepository.FetchSinglePhaseFluids(true).Cast<Fluids.Fluid>().Select(f => f.Name));
                Assert.Empty(FluidRepository.GetTwoPhaseFluids());
            }
        }
    }
}
