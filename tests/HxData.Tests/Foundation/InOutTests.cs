using Common;
using Xunit;

namespace HxData.Tests.Foundation
{
    public class InOutTests
    {
        [Fact]
        public void HoldsInletAndOutlet()
        {
            InOut<string> pair = new InOut<string>("in", "out");
            Assert.Equal("in", pair.Inlet);
            Assert.Equal("out", pair.Outlet);
        }

        [Fact]
        public void DeferredSidesAreComputedOnceWhenFirstRead()
        {
            int calls = 0;
            // Only the inlet factory counts calls. Reading Inlet twice must leave the count at 1.
            InOut<int> pair = new DeferredInOut<int>(() => ++calls, () => 10);
            Assert.Equal(0, calls);
            Assert.Equal(1, pair.Inlet);
            Assert.Equal(1, pair.Inlet);
            Assert.Equal(10, pair.Outlet);
            Assert.Equal(1, calls);
        }
    }
}
