using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CustomForms.Options;
using HxData.Tests.Data;
using IxdeTec.Data;
using Measurements.UnitSystems;
using Xunit;

namespace HxData.Tests.Ui
{
    public class OptionsTests
    {
        /// <summary>
        /// Reads a private instance field by name. A renamed field gives a null FieldInfo, which
        /// throws here.
        /// </summary>
        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        private static AppOptionsForm Opened()
        {
            // The start (MainForm2) puts the user's company in before any options are shown.
            Company.Companies[CompanyId.UserCompany] = new Company { companyName = "Heat Works", initials = "HW" };
            var form = new AppOptionsForm();
            form.Show();
            Application.DoEvents();
            return form;
        }

        [Fact]
        public void TheDialogOpensWithItsPagesAndSavesWhatWasChanged()
        {
            // US is set first, so checking SI below is a change.
            AppSettings2.UnitSystem = UnitSystems.US;
            AppSettings2.AutoExportFileName = "old";
            using (AppOptionsForm form = Opened())
            {
                Assert.Equal(new[] { typeof(CompanyOptionsPanel), typeof(UnitSystemOptionsPanel), typeof(UnitSystemOptionsPanel2),
                    typeof(NetworkPanel), typeof(DropDownOptionsPanel), typeof(FolderPathOptionsPanel) },
                    form.Panels.Select(p => p.GetType()));
                Assert.IsType<CompanyOptionsPanel>(form.SelectedPanel);

                var units = form.Panels.OfType<UnitSystemOptionsPanel>().Single();
                // A page is selected and shown before its fields are set: a page never shown saves
                // nothing.
                form.SelectPanel(units);
                Application.DoEvents();
                Field<RadioButton>(units, "siRadioButton").Checked = true;

                var folder = form.Panels.OfType<FolderPathOptionsPanel>().Single();
                form.SelectPanel(folder);
                Application.DoEvents();
                Field<CaptionLabel>(folder, "fileNameBox").Text = "Quote_{0}";

                Field<ActionButton>(form, "okActiveButton").PerformClick();
            }
            Assert.Equal(UnitSystems.SI, IxdeTec.Properties.Settings.Instance.UnitSystem);
            Assert.Equal("Quote_{0}", IxdeTec.Properties.Settings.Instance.AutoExportFileName);
        }

        [Fact]
        public void APageNeverShownSavesNothing()
        {
            AppSettings2.AutoExportFileName = "kept";
            using (AppOptionsForm form = Opened())
            {
                Field<ActionButton>(form, "okActiveButton").PerformClick();
            }
            Assert.Equal("kept", AppSettings2.AutoExportFileName);
        }

        [Fact]
        public void TheCompanyPageKeepsTheUsersCompany()
        {
            using (AppOptionsForm form = Opened())
            {
                // The company page is the one selected on opening, so it has been shown.
                var company = (CompanyOptionsPanel)form.SelectedPanel;
                Field<CaptionLabel>(company, "tbCity").Text = "Lund";
                Field<ActionButton>(form, "okActiveButton").PerformClick();
            }
            Assert.Equal("Lund", Company.Companies[CompanyId.UserCompany].city);
            var saved = (Company)new System.Xml.Serialization.XmlSerializer(typeof(Company))
                .Deserialize(System.IO.File.OpenRead(CompanyOptionsPanel.CompanyDataPath));
            Assert.Equal("Lund", saved.city);
            Assert.Equal("Heat Works", saved.companyName);
        }

        [Fact]
        public void AnExportNameWithAFolderKeepsOkInactive()
        {
            using (AppOptionsForm form = Opened())
            {
                var folder = form.Panels.OfType<FolderPathOptionsPanel>().Single();
                form.SelectPanel(folder);
                Application.DoEvents();
                var name = Field<CaptionLabel>(folder, "fileNameBox");
                var ok = Field<ActionButton>(form, "okActiveButton");

                // An export name with a folder marks the box in error and keeps OK inactive until
                // it is a plain name.
                name.Text = "exports/quote.pdf";
                Assert.True(name.HasError());
                Assert.False(ok.IsActive);

                name.Text = "quote.pdf";
                Assert.False(name.HasError());
                Assert.True(ok.IsActive);
            }
        }

        [Fact]
        public void TheLanguagePageOfHxSettingsFormSavesTheChosenCulture()
        {
            using (var db = new TestDatabase())
            {
                db.Execute("INSERT INTO Culture (cultureId, lcid, englishName, isBase64, isAvailable) VALUES (1, 9, 'English', 0, 1), (2, 1031, 'German', 0, 1)");
                // The cache is cleared so the cultures just inserted are read.
                CultureItem.ClearCache();
                AppSettings.Lcid = 9;
                // The start puts the user's company in before any options are shown.
                Company.Companies[CompanyId.UserCompany] = new Company { companyName = "Heat Works", initials = "HW" };
                using (var form = new HxSettingsForm())
                {
                    form.Show();
                    Application.DoEvents();
                    Assert.Equal(new[] { typeof(CompanyOptionsPanel), typeof(UnitSystemOptionsPanel), typeof(UnitSystemOptionsPanel2),
                        typeof(AdvancedPanel), typeof(AutoCompleteOptionsPanel), typeof(FolderPathOptionsPanel) },
                        form.Panels.Select(p => p.GetType()));
                    var page = form.Panels.OfType<AutoCompleteOptionsPanel>().Single();
                    form.SelectPanel(page);
                    Application.DoEvents();
                    var combo = Field<BindableComboBox>(page, "customComboText1");
                    Assert.Equal(9, ((CultureItem)combo.SelectedItem).Lcid);
                    combo.SelectedItem = CultureItem.GetCultureById(1031);
                    Field<ActionButton>(form, "okActiveButton").PerformClick();
                }
                Assert.Equal(1031, IxdeTec.Properties.Settings.Instance.Lcid);
                Assert.Equal(1031, Localizer.CurrentLcid);
                // Restores culture 9 and clears the cache so later tests do not see this
                // database's cultures.
                Localizer.CurrentLcid = 9;
                CultureItem.ClearCache();
            }
        }
    }
}
