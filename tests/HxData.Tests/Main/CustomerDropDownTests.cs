using System;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace HxData.Tests.Main
{
    public class CustomerDropDownTests
    {
        /// <summary>
        /// The boxes are private designer fields, so their names must match exactly. A renamed
        /// field makes GetField return null, and the test fails with a NullReferenceException.
        /// </summary>
        private static void Enter(RecordEditForm dropDown, string box, string text)
        {
            ((Control)typeof(RecordEditForm).GetField(box, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dropDown)).Text = text;
        }

        private static string Shown(RecordEditForm dropDown, string box)
        {
            return ((Control)typeof(RecordEditForm).GetField(box, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dropDown)).Text;
        }

        // The customer drop-down of the sizing and platecoil forms: closing it stores what was
        // typed into the customer details and hands them to the form (DataSubmitted); the
        // drop-down then starts empty again, keeping the details.
        [Fact]
        public void ClosingTheDropDownHandsOnTheTypedCustomer()
        {
            using (var dropDown = new RecordEditForm())
            {
                Enter(dropDown, "textBoxCustomerName", "ACME ");
                Enter(dropDown, "textBoxContractNO", "C-17");
                Enter(dropDown, "textBoxInformPerson", "Li");
                Enter(dropDown, "textBoxInformTel", "555");
                Enter(dropDown, "textBoxDundercontractQuantity", "R-9");

                CustomerDetails submitted = null;
                dropDown.DataSubmitted += (sender, e) => submitted = e.Details;
                // OnClosed is called directly, so the form never has to be shown.
                typeof(RecordEditForm).GetMethod("OnClosed", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(dropDown, new object[] { EventArgs.Empty });

                // The form receives the drop-down's own Model instance, not a copy.
                Assert.Same(dropDown.Model, submitted);
                // The trailing space is kept, so the typed name is not trimmed.
                Assert.Equal("ACME ", submitted.CompanyName);
                Assert.Equal("C-17", submitted.ContractNumber);
                // The inform person and telephone boxes become the two address lines, in that
                // order.
                Assert.Equal(new[] { "Li", "555" }, submitted.AddressLines);
                Assert.Equal("R-9", submitted.Reference);
                // The boxes are cleared after submitting, while the details stay in Model.
                Assert.Equal(string.Empty, Shown(dropDown, "textBoxCustomerName"));
            }
        }
    }
}
