using System.Linq;
using System.Windows.Forms;
using HxData.Model;
using Xunit;

namespace HxData.Tests.Data
{
    public class DuplicateModelFormTests
    {
        [Fact]
        public void TheFormListsTheFamiliesAndLoadsTheSourceModelFromTheDatabase()
        {
            using (var db = new TestDatabase())
            {
                ModelDataTests.AddModel(db);
                var source = new CurrencyCatalog().ModelCombs.Single();
                using (var form = new DuplicateModelForm { DuplicateFromModel = source })
                {
                    form.Show();
                    var families = (ComboBox)form.Controls.Find("familyComboBox", true).Single();
                    Assert.Equal(new[] { "GX", "UX" }, families.Items.Cast<FamilyCode>().Select(f => f.label));
                    Assert.Equal("GX", ((FamilyCode)families.SelectedItem).label);
                    Assert.Equal("GX-42", form.Controls.Find("nominalModelTextBox", true).Single().Text);
                    Assert.Equal("42", form.Controls.Find("modelTextBox", true).Single().Text);
                    Assert.Equal("300", form.Controls.Find("maxPlatesTextBox", true).Single().Text);
                    Assert.Single(((DataGridView)form.Controls.Find("plateConstantsGrid", true).Single()).Rows.Cast<DataGridViewRow>(), r => !r.IsNewRow);
                    Assert.Single(((DataGridView)form.Controls.Find("channelConstantsGrid", true).Single()).Rows.Cast<DataGridViewRow>(), r => !r.IsNewRow);
                }
            }
        }
    }
}
