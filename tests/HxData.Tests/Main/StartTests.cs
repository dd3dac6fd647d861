using System.Reflection;
using Xunit;

namespace HxData.Tests.Main
{
    public class StartTests
    {
        // The start's main window (DispatchBridge runs it): its constructor shows the splash, builds
        // the MDI window with its menus and puts the options component in the window manager's
        // group, which the window manager's button follows.
        [Fact]
        public void TheMainWindowBuildsWithItsWindowManagerFollowingTheOptions()
        {
            using (var form = new MainForm2())
            {
                const BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Instance;
                var windowManager = (GroupedMenuItem)typeof(MainForm2).GetField("windowManager", flags).GetValue(form);
                var options = (ObservableComponent)typeof(MainForm2).GetField("offlineOptions", flags).GetValue(form);

                Assert.True(form.IsMdiContainer);
                Assert.True(windowManager.Enabled);

                options.Enabled = false;
                windowManager.UpdateState();
                Assert.False(windowManager.Enabled);
            }
        }
    }
}
