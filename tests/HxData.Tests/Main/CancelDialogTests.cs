using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Wintellect.Threading.AsyncProgModel;
using Xunit;

namespace HxData.Tests.Main
{
    public class CancelDialogTests
    {
        // A step list like the fluid dialogs' save: it starts one remote call and waits for it; after
        // the wait it reports whether the run was canceled instead.
        private static IEnumerator<int> SaveSteps(AsyncEnumerator ae, List<bool> seen)
        {
            yield return 1;
            seen.Add(ae.IsCanceled());
        }

        // The cancel dialog the multi-component save shows (FluidInputForm): its Cancel button ends
        // the waiting save, which resumes seeing the cancel, and the dialog shows it is cancelling.
        [Fact]
        public void CancelEndsTheWaitingSave()
        {
            using (var dialog = new ProgressForm())
            {
                // The UI thread's context, where the save resumes (the test thread pumps it below).
                System.Threading.SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                var ae = new AsyncEnumerator();
                var seen = new List<bool>();
                IAsyncResult run = ae.BeginExecute(SaveSteps(ae, seen), null);
                dialog.AsyncEnumerator = ae;

                typeof(ProgressForm).GetMethod("CancelClicked", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(dialog, new object[] { null, EventArgs.Empty });

                // The save resumes on the dialog's UI thread, as in the program.
                DateTime end = DateTime.Now.AddSeconds(5);
                while (!run.IsCompleted && DateTime.Now < end)
                    Application.DoEvents();
                Assert.True(run.IsCompleted);
                Assert.Equal(new[] { true }, seen);
                var cancel = (Button)typeof(ProgressForm).GetField("cancelButton", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
                Assert.False(cancel.Enabled);
                Assert.Equal("Cancelling...", dialog.Text);
            }
        }
    }
}
