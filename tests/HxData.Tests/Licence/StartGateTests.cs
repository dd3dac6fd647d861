using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace HxData.Tests.Licence
{
    public class StartGateTests
    {
        // Answers each dialog the gate opens, in turn, and records which kind each was: the sign-in
        // prompt, a Retry/Cancel message or an OK message.
        private static List<string> Answer(Action run, Action<Form> answer)
        {
            var seen = new List<string>();
            var timer = new Timer { Interval = 150 };
            Form last = null;
            timer.Tick += (s, e) =>
            {
                Form form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.Modal);
                if (form == null || form == last)
                    return;
                last = form;
                seen.Add(form.Controls.OfType<TextBox>().Any() ? "login" : form.Controls.OfType<Button>().Count() > 1 ? "retry" : "ok");
                answer(form);
            };
            timer.Start();
            try { run(); }
            finally { timer.Dispose(); }
            return seen;
        }

        // The login at start (MainForm2.ValidateUser): a user this machine does not know is refused,
        // Retry prompts again, and the fourth refusal ends the sign-in as cancelled.
        [Fact]
        public void TheLoginRefusesAWrongUserFourTimesThenEndsCancelled()
        {
            string previousUser = CredentialStore.SharedInstance.UserName;
            LoginPromptBase loginPrompt = new CredentialValidator();
            bool cancelled = false;
            try
            {
                var seen = Answer(() => loginPrompt.PromptForLogin(null, out cancelled), form =>
                {
                    TextBox[] boxes = form.Controls.OfType<TextBox>().ToArray();
                    if (boxes.Length == 2)
                    {
                        boxes[0].Text = "nobody";
                        boxes[1].Text = "wrong";
                        form.AcceptButton.PerformClick();
                    }
                    else
                    {
                        form.DialogResult = form.Controls.OfType<Button>().Count() > 1 ? DialogResult.Retry : DialogResult.OK;
                    }
                });

                Assert.True(cancelled);
                Assert.Equal(new[] { "login", "retry", "login", "retry", "login", "retry", "login", "ok" }, seen);
            }
            finally
            {
                CredentialStore.SharedInstance.UserName = previousUser;
            }
        }

        // The start-up gate (MainForm2.CheckTrialPeriod) on a machine with no database sync on
        // record: the clock check passes, the sync runs and fails, and the 7-day check refuses the
        // start and closes the window. It runs in a domain of its own whose entry assembly is the
        // program (as at a real start), since the sync reports its failure under the program's version.
        [Fact]
        public void TheStartIsRefusedWhenNoSyncIsOnRecord()
        {
            AppDomain domain = AppDomain.CreateDomain("start", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                string program = typeof(MainForm2).Assembly.Location;
                // "/dir:" naming no folder ends Launcher.Main before the main window opens.
                Assert.ThrowsAny<System.IO.IOException>(() => domain.ExecuteAssembly(program, new[] { "/dir:" + Guid.NewGuid().ToString("N") }));
                var gate = (TrialGate)domain.CreateInstanceFromAndUnwrap(typeof(TrialGate).Assembly.Location, typeof(TrialGate).FullName);

                Assert.Equal("False [15038]", gate.Run());
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        public sealed class TrialGate : MarshalByRefObject
        {
            // Returns whether the check let the start on, and the caption of the message it showed.
            public string Run()
            {
                using (var form = new MainForm2())
                {
                    string caption = null;
                    var timer = new Timer { Interval = 150 };
                    timer.Tick += (s, e) =>
                    {
                        Form box = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.Modal);
                        if (box == null)
                            return;
                        timer.Stop();
                        caption = box.Text;
                        box.DialogResult = DialogResult.OK;
                    };
                    timer.Start();
                    bool passed = (bool)typeof(MainForm2).GetMethod("CheckTrialPeriod", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, null);
                    timer.Dispose();
                    return passed + " " + caption;
                }
            }
        }
    }
}
