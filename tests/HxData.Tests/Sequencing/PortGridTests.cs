using System;
using System.Drawing;
using System.Windows.Forms;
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

        // A port control the drag preview reaches through the control's own drag events.
        private sealed class Target : PortControl
        {
            public void Enter(DragEventArgs e) { OnDragEnter(e); }
            public void Leave() { OnDragLeave(EventArgs.Empty); }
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

        // A port no port was ever set on previews a dragged hot inlet, and shows its own empty
        // port again when the drag leaves it.
        [Fact]
        public void ADragLeavingAPortNeverSetShowsItsOwnPortAgain()
        {
            using (Target target = new Target())
            using (PortControl source = new PortControl())
            {
                ICopyable own = target.Port;
                source.Port = new FlowNozzle2<object> { Flow = NozzleFlow.HotInlet };
                target.Enter(new DragEventArgs(new DataObject(source), 1, 0, 0, DragDropEffects.Move | DragDropEffects.Copy, DragDropEffects.Move));
                Assert.Equal(NozzleFlow.HotInlet, target.Port.Flow);
                target.Leave();
                Assert.Same(own, target.Port);
                Assert.Equal(NozzleFlow.NotSet, target.Port.Flow);
            }
        }

        // A port with no size of its own previews a dragged port of 24 x 24, and fills its area
        // again when the drag leaves it.
        [Fact]
        public void ADragLeavingAPortWithNoSizeTakesBackItsSize()
        {
            using (Target target = new Target())
            using (PortControl source = new PortControl())
            {
                source.PortSize = new SizeF(24, 24);
                target.Enter(new DragEventArgs(new DataObject(source), 1, 0, 0, DragDropEffects.Move | DragDropEffects.Copy, DragDropEffects.Move));
                Assert.Equal(new SizeF(24, 24), target.PortSize);
                target.Leave();
                Assert.Equal(SizeF.Empty, target.PortSize);
            }
        }
    }
}
