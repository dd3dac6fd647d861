using System.Collections.Generic;
using System.Reflection;
using HxData.Tests.Sizing;
using IxdeTec.OutputReport;
using Xunit;

namespace HxData.Tests.Main
{
    public class StartTests
    {
        // The start's main window (DispatchBridge runs it): its constructor shows the splash, builds
        // the MDI window with its menus and puts the options component in the window manager's
        // group, which the window manager's button follows.
        [Fact]
        public void TheMainWindowBuildsWithItsWindowManagerFollowingTheOptions()
        {
            using (var form = new MainForm2())
            {
                const BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Instance;
                var windowManager = (GroupedMenuItem)typeof(MainForm2).GetField("windowManager", flags).GetValue(form);
                var options = (ObservableComponent)typeof(MainForm2).GetField("offlineOptions", flags).GetValue(form);

                Assert.True(form.IsMdiContainer);
                Assert.True(windowManager.Enabled);

                options.Enabled = false;
                windowManager.UpdateState();
                Assert.False(windowManager.Enabled);
            }
        }

        // The start's data load (LoadApplicationData, which the login runs behind the start-up
        // gate) for a user whose settings name no currency, on the sizing database (US dollars;
        // its sizing form is the window the load opens), with the currency setting [15454] and
        // the switches the load reads put in through the setup's own Setting: the program's
        // currency is the stored one, read before the load caches the settings.
        [Fact]
        public void TheLoadTakesTheStoredCurrency()
        {
            var companies = new Dictionary<CompanyId, IxdeTec.Data.Company>(IxdeTec.Data.Company.Companies);
            bool metricPrefixes = AppSettings2.UseMetricPrefixes;
            bool hideBrand = ReportWriter2.HideBrand;
            HeaderFooterStyle headerFooter = ReportWriter2.HeaderFooter;
            using (var setup = new SizingFormTests.SizingSetup())
            {
                setup.Setting(15454, "USD");
                setup.Setting(15554, ((int)headerFooter).ToString());
                foreach (int key in new[] { 15536, 15572, 15603, 15797 })
                    setup.Setting(key, "-");
                AppSettings2.Currency = "";
                try
                {
                    using (var main = new MainForm2())
                        main.LoadApplicationData();

                    Assert.Equal("USD", AppSettings2.Currency);
                }
                finally
                {
                    AppSettings2.UseMetricPrefixes = metricPrefixes;
                    ReportWriter2.HideBrand = hideBrand;
                    ReportWriter2.HeaderFooter = headerFooter;
                    IxdeTec.Data.Company.Companies.Clear();
                    foreach (var company in companies)
                        IxdeTec.Data.Company.Companies.Add(company.Key, company.Value);
                }
            }
            // The load saved the user settings: they are saved again as they were.
            AppSettings2.Save();
        }
    }
}
