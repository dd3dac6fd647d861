using Common;
using Xunit;

namespace HxData.Tests.Sequencing
{
    public class PortGridTests
    {
        // The grid raises PortsSwapped from a drop; this reaches the same handler.
        private sealed class Grid : PortGridControl
        {
            public void Drop(PortsSwappedEventArgs e) { OnPortsSwapped(e); }
        }

        [Fact]
        public void DroppingAPortOnAnotherSwapsTheirFlows()
        {
            using (Grid grid = new Grid())
            {
                grid.Ports[0].Flow = NozzleFlow.HotInlet;
                grid.Ports[3].Flow = NozzleFlow.ColdOutlet;
                grid.Drop(new PortsSwappedEventArgs(4, 1, false));
                Assert.Equal(NozzleFlow.ColdOutlet, grid.Ports[0].Flow);
                Assert.Equal(NozzleFlow.HotInlet, grid.Ports[3].Flow);
            }
        }

        // With Control held the source is copied; the copy is marked Other so it keeps the
        // default size, and the source keeps its flow.
        [Fact]
        public void DroppingWithControlCopiesThePortAsOther()
        {
            using (Grid grid = new Grid())
            {
                grid.Ports[1].Flow = NozzleFlow.HotOutlet;
                grid.Drop(new PortsSwappedEventArgs(6, 2, true));
                Assert.Equal(NozzleFlow.Other, grid.Ports[5].Flow);
                Assert.Equal(NozzleFlow.HotOutlet, grid.Ports[1].Flow);
            }
        }
    }
}
