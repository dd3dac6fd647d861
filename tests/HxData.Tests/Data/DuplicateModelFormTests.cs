using System;
using System.Collections.Generic;
using System.Reflection;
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
                // Adds families GX and UX and one combination, GX-42, of model 42.
                ModelDataTests.AddModel(db);
                var source = new CurrencyCatalog().ModelCombs.Single();
                using (var form = new DuplicateModelForm { DuplicateFromModel = source })
                {
                    form.Show();
                    // Controls are found by name anywhere in the form. Single fails if a control
                    // is renamed or duplicated.
                    var families = (ComboBox)form.Controls.Find("familyComboBox", true).Single();
                    Assert.Equal(new[] { "GX", "UX" }, families.Items.Cast<FamilyCode>().Select(f => f.label));
                    Assert.Equal("GX", ((FamilyCode)families.SelectedItem).label);
                    Assert.Equal("GX-42", form.Controls.Find("nominalModelTextBox", true).Single().Text);
                    Assert.Equal("42", form.Controls.Find("modelTextBox", true).Single().Text);
                    Assert.Equal("300", form.Controls.Find("maxPlatesTextBox", true).Single().Text);
                    // Skips the grid's new-row placeholder. Only the one plate constant and one
                    // channel constant from AddModel remain.
                    Assert.Single(((DataGridView)form.Controls.Find("plateConstantsGrid", true).Single()).Rows.Cast<DataGridViewRow>(), r => !r.IsNewRow);
                    Assert.Single(((DataGridView)form.Controls.Find("channelConstantsGrid", true).Single()).Rows.Cast<DataGridViewRow>(), r => !r.IsNewRow);

                    // OK builds the duplicate, and the duplicates dialog lists it.
                    typeof(DuplicateModelForm).GetMethod("OkButton_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
                    Assert.Equal("GX-42", form.DuplicatedModel.nominalModel);
                    Assert.Equal(1.2, form.DuplicatedModel.PlateConstants.Single().Length);
                    Assert.Equal(500, form.DuplicatedModel.ChnlConstants.Single().crNu1);
                    using (var list = new DuplicateModelsForm { DuplicatedModels = new List<DuplicateModelComb> { form.DuplicatedModel } })
                    {
                        list.Show();
                        // The CheckedListBox is searched one level below the form's own controls.
                        var items = (CheckedListBox)list.Controls.OfType<Control>().SelectMany(c => c.Controls.OfType<CheckedListBox>()).Single();
                        Assert.Same(form.DuplicatedModel, items.Items.Cast<object>().Single());
                    }
                }
            }
        }
    }
}
