using System;
using System.IO;
using System.Linq;
using System.Text;
using HxData.Model;
using Measurements;
using Xunit;

namespace HxData.Tests.Reports
{
    /// <summary>
    /// The platecoil report as the main window writes it (MainForm2.OpenDocument): the platecoil
    /// form's request and chosen coil, through the report options dialog, to ReportWriter2.BuildReport.
    /// </summary>
    public class PlatecoilReportTests
    {
        private static Temperature C(double value)
        {
            return new Temperature(TemperatureType.Celsius, value);
        }

        private static Length In(double value)
        {
            return new Length(LengthType.Inch, value);
        }

        /// <summary>
        /// The report prints the program's version, the entry assembly's; the test host has none, so
        /// the test domain first runs an empty program of its own, which becomes its entry assembly.
        /// </summary>
        private static void EnsureEntryAssembly()
        {
            if (System.Reflection.Assembly.GetEntryAssembly() != null)
                return;
            string dir = Path.Combine(Path.GetTempPath(), "hxdata-entry");
            Directory.CreateDirectory(dir);
            var name = new System.Reflection.AssemblyName("ReportHost") { Version = new Version(1, 0) };
            var builder = AppDomain.CurrentDomain.DefineDynamicAssembly(name, System.Reflection.Emit.AssemblyBuilderAccess.Save, dir);
            var type = builder.DefineDynamicModule("ReportHost", "ReportHost.exe").DefineType("Program");
            var main = type.DefineMethod("Main", System.Reflection.MethodAttributes.Static | System.Reflection.MethodAttributes.Public, typeof(void), Type.EmptyTypes);
            main.GetILGenerator().Emit(System.Reflection.Emit.OpCodes.Ret);
            type.CreateType();
            builder.SetEntryPoint(main);
            builder.Save("ReportHost.exe");
            AppDomain.CurrentDomain.ExecuteAssembly(Path.Combine(dir, "ReportHost.exe"));
        }

        /// <summary>
        /// The report options dialog's settings: it offers its preview box when the one is on, and
        /// its header box when the other is; the label languages are the database's cultures.
        /// </summary>
        internal static void OfferOptions(Data.TestDatabase db, bool headerOffered)
        {
            db.Execute("INSERT INTO Setting (setting, value) VALUES (?, ?)", StringTable.GetText2(24243), StringTable.GetText2(4018));
            db.Execute("INSERT INTO Setting (setting, value) VALUES (?, ?)", StringTable.GetText2(56707), headerOffered ? StringTable.GetText2(4018) : "-");
            db.Execute("INSERT INTO Culture (lcid, englishName, encoding, isBase64, isAvailable) VALUES (?, 'English', 'Cp1252', 0, 1)", Localizer.CurrentLcid);
        }

        /// <summary>
        /// Opens the options dialog on a sized coil (with the stored report choices flags and the
        /// header box offered or not), and writes the report where the dialog's choices lead.
        /// </summary>
        private static string WriteReport(int flags, bool headerOffered, Fluids.Fluid coldFluid = null)
        {
            var euro = new Currency { description = "EUR", rate = 1 };
            // The form's tank shape is a round tank, so the drawing lays the coils out around it.
            var input = new CalculationInput
            {
                Geometry = new LabelledItem(EntryKind.Second, "Serpentine"),
                PlatecoilMatlCode = new MetalMatlCode { defaultLabel = "316L", label = "316L" },
                ProductionLocation = new ProductionLocation { productionLocationBit = 1 },
                RunNumber = 17,
                Customer = new CustomerDetails { CompanyName = "Northwind Dairy", ContactName = "A. Ruiz", Reference = "Q-117" },
                HotFluid = Thermal.HeatBalanceTests.Water(),
                ColdFluid = coldFluid ?? Thermal.HeatBalanceTests.Water(),
                HotTemperature = C(20), InletTemperature = C(60), TargetTemperature = C(90), ColdTemperature = C(70),
                Temperature = C(80), Velocity = new Velocity(VelocityType.FeetPerSec, 3), MassFlow = new MassFlow(MassFlowType.KiloGramsPerSec, 1),
                AltTemperature = C(65), Time = new Time(TimeType.Hour, 2), FourthLength = In(80), Count = 1,
                Mode = ConversionMode.Horizontal, Volume = new Volume(VolumeType.Liters, 5000), ConeHeight = In(12), Diameter = In(72),
                CylinderLength = In(96), CapHeight = In(40), Pressure = new Pressure(PressureType.BarGauge, 6), DefaultTemperature = C(150),
                Certification = "ASME VIII-1", Sides = CoilSides.Single,
            };
            var result = new CalculationResult
            {
                GaugeThickness = new Length(LengthType.MilliMeter, 1.5189), CoilLength = In(48), CoilWidth = In(24), PlateCount = 4,
                TotalArea = new Area(AreaType.FootSqrd, 32), Price = new Money(euro, 2500), Style = input.Geometry, PlateMatlCode = input.PlatecoilMatlCode,
                ShellSide = new SizingResult { UnitCount = 4, OuterCoefficient = new HeatCoefficient(HeatCoefficientType.BTU_H_FTF, 80), InnerCoefficient = new HeatCoefficient(HeatCoefficientType.BTU_H_FTF, 100) },
                PlateVolume = new Volume(VolumeType.Liters, 12), PlateMass = new Mass(MassType.KiloGrams, 40), TotalMass = new Mass(MassType.KiloGrams, 52),
            };
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".pdf");
            using (var db = new Data.TestDatabase())
            {
                OfferOptions(db, headerOffered);
                AppSetting.Settings.Clear();
                AppSetting.LoadSettings();
                CultureItem.ClearCache();
                Localizer.ClearCache();
                // The main window registers the user's company at its start; the supplier rows read it.
                IxdeTec.Data.Company.Companies[CompanyId.UserCompany] = new IxdeTec.Data.Company { companyName = "Contoso Heat", city = "Tulsa" };
                int storedFlags = AppSettings2.ReportFlags;
                AppSettings2.ReportFlags = flags;
                try
                {
                    using (var conversion = new ConversionForm())
                    using (var options = new ReportOptionsForm(input, result, conversion))
                    {
                        options.Show();
                        EnsureEntryAssembly();
                        ReportWriter2.BuildReport(file, options, options.Context, options.Environment);
                    }
                }
                finally
                {
                    AppSettings2.ReportFlags = storedFlags;
                    IxdeTec.Data.Company.Companies.Remove(CompanyId.UserCompany);
                    AppSetting.Settings.Clear();
                    Localizer.ClearCache();
                }
            }
            return file;
        }

        [Fact]
        public void TheChosenSectionsOfTheCoilAreWritten()
        {
            // Page numbers, header, preview and dimensions stored as chosen; the header box is offered.
            string file = WriteReport(1 | 2 | 4 | 8, true);
            try
            {
                int images;
                string text = PdfText(file, out images);
                Assert.Contains("Northwind Dairy", text);
                Assert.Contains("Q-117", text);
                // The run number, between the placeholder separators of its row.
                Assert.Contains("]17[", text);
                Assert.Contains("Serpentine", text);
                Assert.Contains("48in", text);
                Assert.Contains("24in", text);
                Assert.Contains("Contoso Heat", text);
                Assert.Contains("316L", text);
                // The drawing section's sketch draws its outline; its pictures and the product image
                // are the sketch resources, shipped as blank placeholders.
                Assert.True(images > 0);
            }
            finally
            {
                File.Delete(file);
            }
        }

        /// <summary>
        /// The text of a PDF report, page after page, and the count of its pictures that show
        /// anything (a pixel darker than mid-grey).
        /// </summary>
        internal static string PdfText(string file, out int images)
        {
            byte[] head = new byte[5];
            using (var stream = File.OpenRead(file))
                stream.Read(head, 0, 5);
            Assert.Equal("%PDF-", Encoding.ASCII.GetString(head));
            using (var pdf = UglyToad.PdfPig.PdfDocument.Open(file))
            {
                images = pdf.GetPages().Sum(page => page.GetImages().Count(Drawn));
                return string.Join("\n", pdf.GetPages().Select(page => page.Text));
            }
        }

        private static bool Drawn(UglyToad.PdfPig.Content.IPdfImage image)
        {
            byte[] png;
            byte[] data = image.TryGetPng(out png) ? png : image.RawMemory.ToArray();
            using (var bitmap = new System.Drawing.Bitmap(new MemoryStream(data)))
            {
                for (int y = 0; y < bitmap.Height; y++)
                    for (int x = 0; x < bitmap.Width; x++)
                        if (bitmap.GetPixel(x, y).GetBrightness() < 0.5f)
                            return true;
            }
            return false;
        }

        [Fact]
        public void AMetricUnitSystemWritesTheReportInItsOwnUnits()
        {
            // The options panel stores Metric, which no entry of the dialog's unit list matches.
            var storedUnits = AppSettings2.ActiveUnitSystem;
            AppSettings2.ActiveUnitSystem = Measurements.UnitSystems.UnitSystems.Metric;
            string file = null;
            try
            {
                file = WriteReport(1 | 2 | 4 | 8, true);
                int images;
                string text = PdfText(file, out images);
                // The coil's 48 in by 24 in, in millimetres.
                Assert.Contains("1219mm", text);
                Assert.Contains("610mm", text);
            }
            finally
            {
                AppSettings2.ActiveUnitSystem = storedUnits;
                if (file != null)
                    File.Delete(file);
            }
        }

        [Fact]
        public void ASteamCoilWritesItsPressureDropRows()
        {
            // The technical data alone; steam in the coil shows text 47284 in place of a pressure drop.
            string file = WriteReport(4, true, Fluids.RalriroFluid.GetFluids().Find(f => f.IsFluidHackSteam));
            try
            {
                int images;
                string text = PdfText(file, out images);
                // Each row: side, separator, its steam text, and no unit (cells split by 2301).
                Assert.Contains("[47200][2301][35093][2301][3506][2301][47284][2301][2301]", text);
                Assert.Contains("[47218][2301][35093][2301][3506][2301][47284][2301][2301]", text);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void NoFileIsWrittenWhenNoSectionIsChosen()
        {
            string file = WriteReport(0, false);
            Assert.False(File.Exists(file));
        }
    }
}
