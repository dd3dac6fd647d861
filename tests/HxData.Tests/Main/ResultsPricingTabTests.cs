using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace HxData.Tests.Main
{
    public class ResultsPricingTabTests
    {
        private const BindingFlags Flags = BindingFlags.NonPublic | BindingFlags.Instance;

        private static IAmountInput ShowSchemaTab(ExchangerDataForm form, PricingSchema schema)
        {
            return (IAmountInput)typeof(ExchangerDataForm).GetMethod("ShowSchemaTab", Flags).Invoke(form, new object[] { schema });
        }

        private static T Field<T>(ExchangerDataForm form, string name)
        {
            return (T)typeof(ExchangerDataForm).GetField(name, Flags).GetValue(form);
        }

        // The results window's pricing: each cost scheme loads its own tab into the notes split (the
        // same tab is kept when the scheme repeats), and a scheme without a tab drops the notes tab
        // until a scheme with one brings it back.
        [Fact]
        public void EachSchemeLoadsItsTabAndTheQuoteSchemeDropsTheNotesTab()
        {
            using (var form = new ExchangerDataForm())
            {
                var tabs = Field<TabControl>(form, "mainTabs");
                var notesTab = Field<TabPage>(form, "notesTab");
                var host = Field<SplitContainer>(form, "notesSplit").Panel1;

                IAmountInput tema = ShowSchemaTab(form, PricingSchema.TEMA_ByCost);
                Assert.IsType<RateCalculatorControl2>(tema);
                Assert.Same(tema, host.Controls[0]);
                Assert.Same(tema, ShowSchemaTab(form, PricingSchema.TEMA_ByCost));

                Assert.IsType<PriceCalculator>(ShowSchemaTab(form, PricingSchema.Shah_ByCost));
                Assert.Single(host.Controls.Cast<Control>());

                Assert.IsType<LayoutSettings>(ShowSchemaTab(form, PricingSchema.Quote));
                Assert.DoesNotContain(notesTab, tabs.TabPages.Cast<TabPage>());

                ShowSchemaTab(form, PricingSchema.ALTERNATIVE_ByCost);
                Assert.Contains(notesTab, tabs.TabPages.Cast<TabPage>());
            }
        }
    }
}
