using System;
using System.Collections.Generic;
using System.Linq;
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
    }
}
