using System.Windows.Forms;
using HxRemoting.Input.v2;
using Xunit;

namespace HxData.Tests.Sizing
{
    public class SizingInputsTests
    {
        private static Label PromptOf(ComboBoxHost box)
        {
            foreach (Control control in box.Controls)
            {
                if (control is Label)
                    return (Label)control;
            }
            return null;
        }

        // The sizing form's channel box: an empty box shows the prompt, one holding text only keeps
        // it, to show once the text is cleared.
        [Fact]
        public void TheChannelBoxShowsItsPromptOnlyWhileEmpty()
        {
            using (Form form = new Form())
            {
                ComboBoxHost box = new ComboBoxHost();
                TextBox other = new TextBox();
                form.Controls.Add(box);
                form.Controls.Add(other);
                form.Show();
                other.Focus();

                box.Text = "A1";
                box.SetPrompt("channel");
                Label prompt = PromptOf(box);
                Assert.False(prompt.Visible);

                box.Text = string.Empty;
                Assert.True(prompt.Visible);

                box.ShowPrompt("channel");
                Assert.True(prompt.Visible);
                box.Text = "B2";
                Assert.False(prompt.Visible);
            }
        }

        // A recalled run's customer fills the form's customer drop-down, and the next run takes it
        // back with the user's edits and the record's other fields.
        [Fact]
        public void ARecalledRunsCustomerGoesBackWithTheNextRun()
        {
            Customer recalled = new Customer { CompanyName = "Acme", FirstName = "Ann", LastName = "Lee", ReferenceNumber = "R-7", City = "Leeds" };
            recalled.AddressLines.Add("1 Mill Lane");

            CustomerDetails details = new CustomerDetails(recalled);
            details.LoadReference(recalled.ReferenceNumber, false);
            details.Phone = "0113";

            Assert.Equal("Acme", details.ToString());
            Assert.Equal("Ann Lee", details.ContactName);
            Customer next = details.Customer;
            Assert.Equal("0113", next.Phone);
            Assert.Equal("R-7", next.ReferenceNumber);
            Assert.Equal("Leeds", next.City);
            Assert.Equal("Ann", next.FirstName);
            Assert.Equal(new[] { "1 Mill Lane" }, next.AddressLines);
        }
    }
}
