using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace HxData.Tests.Main
{
    // The main window's menu commands, each run through MainForm2's own handler as its menu item
    // runs it, on a main window built as the start builds it (behind the start-up gate: the
    // user's company put in, the database registered).
    public class MainMenuTests
    {
        private const BindingFlags Flags = BindingFlags.NonPublic | BindingFlags.Instance;

        private static void Click(MainForm2 main, string handler)
        {
            typeof(MainForm2).GetMethod(handler, Flags, null, new[] { typeof(object), typeof(EventArgs) }, null)
                .Invoke(main, new object[] { null, EventArgs.Empty });
        }

        // Runs the handler; each dialog it opens is handed to answer (which closes it) and kept.
        private static List<Form> ClickAnswering(MainForm2 main, string handler, Action<Form> answer)
        {
            var opened = new List<Form>();
            var before = Application.OpenForms.Cast<Form>().ToList();
            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().Except(before).Except(opened).ToList())
                {
                    if (!form.Modal)
                        continue;
                    opened.Add(form);
                    answer(form);
                }
            };
            timer.Start();
            try
            {
                Click(main, handler);
            }
            finally
            {
                timer.Dispose();
            }
            return opened;
        }

        private static MainForm2 BehindTheGate()
        {
            IxdeTec.Data.Company.Companies[CompanyId.UserCompany] = new IxdeTec.Data.Company();
            return new MainForm2();
        }

        // Help > About: the dialog shows the version and the last licence sync, which the licence
        // server (refusing) never gave: the link time is the empty date.
        [Fact]
        public void AboutShowsNoLicenceSync()
        {
            typeof(HxData.Tests.Reports.PlatecoilReportTests).GetMethod("EnsureEntryAssembly", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
            using (var main = BehindTheGate())
            {
                string link = null;
                Form owner = null;
                var opened = ClickAnswering(main, "ShowSettingsDialog", form =>
                {
                    owner = form.Owner;
                    link = ((Label)form.GetType().GetField("labelBuild", Flags).GetValue(form)).Text;
                    form.Close();
                });

                Assert.IsType<AboutDialog>(Assert.Single(opened));
                Assert.Same(main, owner);
                Assert.Equal("Link Time: " + DateTime.MinValue.ToShortDateString(), link);
            }
        }

        // Tools > Options: with no sizing or results window open, both the settings and the extra
        // pages are offered.
        [Fact]
        public void OptionsOfferEveryPageWithNothingOpen()
        {
            using (var main = BehindTheGate())
            {
                bool settings = false, extra = false;
                var opened = ClickAnswering(main, "ShowAppOptionsDialog", form =>
                {
                    settings = ((AppOptionsForm)form).ShowSettingsPanel;
                    extra = ((AppOptionsForm)form).ShowExtraPanel;
                    form.Close();
                });

                Assert.IsType<AppOptionsForm>(Assert.Single(opened));
                Assert.True(settings);
                Assert.True(extra);
            }
        }

        // File > Recall: a run number is taken, but the service's address is a hidden string, so
        // the call fails; the failure is reported and the user told, and no window opens.
        [Fact]
        public void RecallByNumberTellsOfTheFailedCall()
        {
            using (var main = BehindTheGate())
            {
                var opened = ClickAnswering(main, "OpenRecallDialog", form =>
                {
                    if (form is RecallVersionForm)
                    {
                        ((Control)form.GetType().GetField("VesselNumberBox", Flags).GetValue(form)).Text = "12";
                        form.DialogResult = DialogResult.OK;
                    }
                    else
                        form.Close();
                });

                Assert.IsType<RecallVersionForm>(opened[0]);
                Assert.Equal(StringTable.GetText2(14091), opened[1].Text);
                Assert.Empty(main.MdiChildren);
            }
        }

        // File > Platecoil: the platecoil sizing form opens inside the main window, and the options
        // and new-sizing commands are off while it is open.
        [Fact]
        public void ThePlatecoilFormOpensInTheMainWindow()
        {
            using (new HxData.Tests.Data.TestDatabase())
            using (var main = BehindTheGate())
            {
                Click(main, "ActivateProjectWindow");

                Assert.IsType<ConversionForm>(Assert.Single(main.MdiChildren));
                Assert.False(((ToolStripMenuItem)typeof(MainForm2).GetField("fileMenuItem", Flags).GetValue(main)).Enabled);
                Assert.False(((ToolStripMenuItem)typeof(MainForm2).GetField("closeAllMenuItem", Flags).GetValue(main)).Enabled);
            }
        }

        // Tools > the temperature and pressure tool: it opens inside the main window in the settings'
        // unit system, and a second click brings the same window forward instead of a new one.
        [Fact]
        public void TheTemperaturePressureToolOpensOnce()
        {
            using (var main = BehindTheGate())
            {
                Click(main, "OpenMeasurementForm");
                var tool = Assert.IsType<ConversionInputForm>(Assert.Single(main.MdiChildren));
                Assert.IsType(Measurements.UnitSystems.UnitSystem.CreateInstance(AppSettings2.UnitSystemName).GetType(), tool.SelectedUnitSystem);

                Click(main, "OpenMeasurementForm");
                Assert.Same(tool, Assert.Single(main.MdiChildren));
            }
        }

        // File > Exit: the open dialogs the main window owns close, then the main window itself.
        [Fact]
        public void ExitClosesTheOwnedWindowsAndTheMainWindow()
        {
            using (var main = BehindTheGate())
            {
                IntPtr handle = main.Handle;
                bool closed = false;
                main.FormClosed += (s, e) => closed = true;
                var owned = new Form { Owner = main, ShowInTaskbar = false };
                owned.Show();

                Click(main, "CloseOwnedForms");

                Assert.True(owned.IsDisposed);
                Assert.True(closed);
            }
        }
    }
}
