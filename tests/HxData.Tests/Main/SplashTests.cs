using System;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace HxData.Tests.Main
{
    public class SplashTests
    {
        // The start's splash (MainForm2.RunApplication runs it): its timer fills the bar one step a
        // tick and stops once the bar is full, so the bar never passes 100.
        [Fact]
        public void TheSplashBarFillsAndItsTimerStops()
        {
            using (var splash = new ProgressSplashForm())
            {
                const BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Instance;
                MethodInfo tick = typeof(ProgressSplashForm).GetMethod("OnProgressTimerTick", flags);
                var bar = (ProgressBar)typeof(ProgressSplashForm).GetField("progressBar", flags).GetValue(splash);
                var timer = (Timer)typeof(ProgressSplashForm).GetField("progressTimer", flags).GetValue(splash);

                for (int i = 0; i < 99; i++)
                    tick.Invoke(splash, new object[] { null, EventArgs.Empty });
                Assert.Equal(99, bar.Value);
                Assert.True(timer.Enabled);

                tick.Invoke(splash, new object[] { null, EventArgs.Empty });
                Assert.Equal(100, bar.Value);
                Assert.False(timer.Enabled);
            }
        }
    }
}
