/*
 * Builds a PDF report for a coil calculation from a report options form, the calculation input and
 * its result. BuildReport sets shared static flags and the unit system, turns the chosen options
 * into HeaderBlock flags on a new PlatecoilDocument, and puts rendered images into it. It then
 * fills each section whose flag is still set and hands the document to one of four ReportContext
 * writers. The two renderers draw a sketch onto an off-screen bitmap sized by page size and return
 * it as a JPEG image, or null after a message box if drawing throws. WriteSheetContent and
 * WriteSpecificationRows fill the pricing, logo and summary sections from the result, the input
 * and a fixed company record.
 */
using System;
using System.Linq;
using System.Text;
using iTextSharp.text.pdf;
using iTextSharp.text;
using IxdeTec;
using IxdeTec.Data;
using System.Drawing;
using System.Windows.Forms;
using Measurements;

public static partial class ReportWriter2
{
    /// <summary>
    /// Entry point that writes the report to fileName. Sections are chosen by HeaderBlock flags,
    /// and each write helper runs only when its flag is set. If no flag is left set, the method
    /// returns without calling any writer, so no file is written.
    /// </summary>
    public static void BuildReport(string fileName, ReportOptionsForm options, CalculationInput input, CalculationResult result)
    {
        PlatecoilDocument document = null;
        CustomerDetails customer = null;
        // A missing customer becomes an empty CustomerDetails, so the helpers below never receive
        // null. A non-null customer of another type makes the cast throw InvalidCastException.
        if (input.Customer == null)
        {
            customer = new CustomerDetails();
        }
        else
        {
            customer = (CustomerDetails)input.Customer;
        }
        // These static settings persist after the method returns and are read by later sketch and
        // report code. The unit system must be set before any measurement is converted or rendered
        // below.
        SketchBase.ShowFooter = false;
        FlagHolder.IncludeNozzleDetails = false;
        global::ReportContext.IsImperialLayout = options.PageLayout == PageLayoutKind.IMPERIAL;
        OutputUnitSystem = options.UnitSystem;
        document = new PlatecoilDocument();
        // IsEnabled records whether the page size is Letter. It is passed to both renderers as
        // letterSize, where it selects the bitmap height.
        document.IsEnabled = PageSize == IxdeTec.OutputReport.OutputReportPageSize.Letter;
        // Each option adds one flag: ShowPageNumbers adds SchematicReport, ShowPreview adds
        // OutputReport, ShowDimensions adds ExceptionReport and HeaderCheckAvailable adds
        // SchematicDrawing. The flags are OR-ed, so any combination, including none, is possible.
        if (options.ShowPageNumbers)
        {
            document.Header |= HeaderBlock.SchematicReport;
        }
        if (options.ShowPreview)
        {
            document.Header |= HeaderBlock.OutputReport;
        }
        if (options.ShowDimensions)
        {
            document.Header |= HeaderBlock.ExceptionReport;
        }
        if (options.HeaderCheckAvailable)
        {
            document.Header |= HeaderBlock.SchematicDrawing;
        }
        // Called after all option flags are set and before any image or section is written into
        // the document.
        PrepareDocument(document, false, true);
        if ((document.Header & HeaderBlock.SchematicDrawing) == HeaderBlock.SchematicDrawing)
        {
            // When IsPreview is clear, a failed drawing removes the drawing section. The XOR is only
            // correct because the flag is known to be set inside this block.
            if (!input.IsPreview)
            {
                document.Logo.LogoImage = RenderDrawing(input, result, document.IsEnabled);
                if (document.Logo.LogoImage == null)
                {
                    document.Header ^= HeaderBlock.SchematicDrawing;
                }
            }
            // The product image is rendered whether or not IsPreview is set.
            document.Summary.MainImage = RenderProductImage(input, result, document.IsEnabled);
            // With IsPreview set, the drawing is the fixed-size preview sketch, drawn only here.
            if (input.IsPreview)
            {
                document.Logo.LogoImage = RenderDrawing(input, result, document.IsEnabled);
            }
        }
        // The job summary and company header are written whatever flags are set, so even an
        // empty-header document has them before the early return.
        WriteJobSummary(document, input, result, customer);
        WriteCompanyHeader(document, input, result, customer);
        if ((document.Header & HeaderBlock.SchematicDrawing) == HeaderBlock.SchematicDrawing)
        {
            WriteSpecificationRows(document, input, result);
        }
        if ((document.Header & HeaderBlock.SchematicReport) == HeaderBlock.SchematicReport)
        {
            WriteReportBody(document, input, result, options);
        }
        if ((document.Header & HeaderBlock.OutputReport) == HeaderBlock.OutputReport)
        {
            BuildTechnicalInfo(document, input, result);
        }
        if ((document.Header & HeaderBlock.ExceptionReport) == HeaderBlock.ExceptionReport)
        {
            WriteSheetContent(document, input, result, options.Title);
        }
        // Header reaches zero when no option was chosen, or when only SchematicDrawing was chosen
        // and was removed after a failed drawing.
        if (document.Header == 0)
        {
            return;
        }
        // The language check is made once and passed to whichever writer is chosen.
        bool isSimplifiedChinese = Labels.LanguageCode == Localizer.SimplifiedChineseLcid;
        // Writer choice: Immersion selects WriteReport, otherwise WriteReportWithDrawingPage.
        // IsEconocoil then selects the writer type passed in.
        if (input.IsPreview)
        {
            if (input.Immersion)
            {
                if (input.IsEconocoil)
                {
                    global::ReportContext.WriteReport<ReportModel, ChapterReportWriter, ReportStyle, ReportWriter, HeaderChapterWriter>(ReportTarget.Pdf, document, fileName, isSimplifiedChinese);
                    return;
                }
                global::ReportContext.WriteReport<ReportModel, PricingChapterBuilder, ReportStyle, ReportWriter, HeaderChapterWriter>(ReportTarget.Pdf, document, fileName, isSimplifiedChinese);
                return;
            }
            if (input.IsEconocoil)
            {
                global::ReportContext.WriteReportWithDrawingPage<ReportModel, PricingTableWriter, ReportPageWriter, ReportStyle, ReportWriter, HeaderChapterWriter>(ReportTarget.Pdf, document, fileName, isSimplifiedChinese);
                return;
            }
            global::ReportContext.WriteReportWithDrawingPage<ReportModel, PricingReportWriter, ReportPageWriter, ReportStyle, ReportWriter, HeaderChapterWriter>(ReportTarget.Pdf, document, fileName, isSimplifiedChinese);
            return;
        }
        // This branch makes the same four calls as the IsPreview branch above, so IsPreview does
        // not change which writer is used.
        if (input.Immersion)
        {
            if (input.IsEconocoil)
            {
                global::ReportContext.WriteReport<ReportModel, ChapterReportWriter, ReportStyle, ReportWriter, HeaderChapterWriter>(ReportTarget.Pdf, document, fileName, isSimplifiedChinese);
                return;
            }
            global::ReportContext.WriteReport<ReportModel, PricingChapterBuilder, ReportStyle, ReportWriter, HeaderChapterWriter>(ReportTarget.Pdf, document, fileName, isSimplifiedChinese);
            return;
        }
        if (input.IsEconocoil)
        {
            global::ReportContext.WriteReportWithDrawingPage<ReportModel, PricingTableWriter, ReportPageWriter, ReportStyle, ReportWriter, HeaderChapterWriter>(ReportTarget.Pdf, document, fileName, isSimplifiedChinese);
            return;
        }
        global::ReportContext.WriteReportWithDrawingPage<ReportModel, PricingReportWriter, ReportPageWriter, ReportStyle, ReportWriter, HeaderChapterWriter>(ReportTarget.Pdf, document, fileName, isSimplifiedChinese);
    }

    /// <summary>
    /// Fills the pricing section. It adds an area row, a gauge-and-material row, a heading built
    /// around title, column headers and one data row. The data row holds title, model, length per
    /// plate and plate count. The supplier company's name, address and contact lines then go into
    /// Pricing.Items.
    /// </summary>
    private static void WriteSheetContent(PlatecoilDocument document, CalculationInput input, CalculationResult result, string title)
    {
        document.Pricing.Label = Labels.viw;
        string model = result.Style.ToString();
        int plateCount = result.PlateCount;
        string plateCountText = plateCount.ToString();
        // Length per plate is the price value split evenly over the plates and rounded to a whole
        // number. For example, 1000 over 3 plates gives 333.33, shown as 333. Math.Round defaults
        // to round-half-to-even, so 332.5 would give 332.
        double lengthPerPlate = Math.Round(result.Price.Value / result.PlateCount);
        string lengthPerPlateText = lengthPerPlate.ToString();
        // The total area is first converted into square feet and then into the active unit
        // system's default area unit for display. The second conversion is what sets the shown
        // number.
        Area area = new Measurements.Area(AreaType.FootSqrd, result.TotalArea.Convert(AreaType.FootSqrd));
        string material = result.PlateMatlCode.label;
        string areaUnit = Measurement<Measurements.AreaType, Area>.ToString(ActiveUnitSystem.DefaultArea);
        // The area is formatted to two decimals, and its unit label comes from the same default
        // area unit, so number and unit always agree.
        string areaText = NumberFormat2.FormatNumber(area.Convert(ActiveUnitSystem.DefaultArea), 2);
        string gauge = "";
        // Thickness is matched in millimetres rounded to four decimals. Only these six values get
        // a gauge label; any other thickness leaves the gauge text empty.
        if (Math.Round(result.GaugeThickness.Convert(LengthType.MilliMeter), 4) == 3.4163)
        {
            gauge = StringTable.GetText2(46983);
        }
        else if (Math.Round(result.GaugeThickness.Convert(LengthType.MilliMeter), 4) == 2.6568)
        {
            gauge = StringTable.GetText2(46992);
        }
        else if (Math.Round(result.GaugeThickness.Convert(LengthType.MilliMeter), 4) == 1.8974)
        {
            gauge = StringTable.GetText2(47001);
        }
        else if (Math.Round(result.GaugeThickness.Convert(LengthType.MilliMeter), 4) == 1.5189)
        {
            gauge = StringTable.GetText2(47010);
        }
        else if (Math.Round(result.GaugeThickness.Convert(LengthType.MilliMeter), 4) == 1.5)
        {
            gauge = StringTable.GetText2(47019);
        }
        else if (Math.Round(result.GaugeThickness.Convert(LengthType.MilliMeter), 4) == 2)
        {
            gauge = StringTable.GetText2(47026);
        }
        // The pricing category comes from the production location's bit value, not from the
        // result.
        document.Pricing.CategoryCode = input.ProductionLocation.productionLocationBit;
        // Rows appear in the order they are added: area, then gauge with material, then the
        // heading, column headers and data row.
        document.Pricing.AddRow(new string[] { StringTable.GetText2(47033), string.Concat(areaText, StringTable.GetText2(2013), areaUnit) });
        document.Pricing.AddRow(new string[] { StringTable.GetText2(47054), string.Concat(gauge, StringTable.GetText2(47066), material) });
        // For an Econocoil the model name is built from Style.Label with one text removed and then
        // trimmed, not from ToString(). The heading text also differs.
        if (input.IsEconocoil)
        {
            model = string.Concat(StringTable.GetText2(47070), result.Style.Label.Replace(StringTable.GetText2(47087), string.Empty).Trim());
            document.Pricing.AddRow(OutputReportWriter.Data.PricingRow.HeatExchangerPricing, new string[] { string.Concat(StringTable.GetText2(47104), title, StringTable.GetText2(24101)) });
        }
        else
        {
            document.Pricing.AddRow(OutputReportWriter.Data.PricingRow.HeatExchangerPricing, new string[] { string.Concat(StringTable.GetText2(47126), title, StringTable.GetText2(24101)) });
        }
        document.Pricing.AddRow(OutputReportWriter.Data.PricingRow.ColumnHeaders, new string[] { StringTable.GetText2(45615), StringTable.GetText2(45620), StringTable.GetText2(45631), StringTable.GetText2(47148) });
        document.Pricing.AddRow(OutputReportWriter.Data.PricingRow.Row1Data, title, model, lengthPerPlateText, plateCountText);
        // The same company entry is used here and in WriteSpecificationRows.
        Company company = Company.Companies[CompanyId.PREMIER];
        string address1 = null;
        string address2 = null;
        string address3 = null;
        if (!string.IsNullOrEmpty(company.address1))
        {
            address1 = company.address1;
        }
        if (!string.IsNullOrEmpty(company.address2))
        {
            address2 = company.address2;
        }
        if (!string.IsNullOrEmpty(company.address3))
        {
            address3 = company.address3;
        }
        // The company name is always added. Each later line is added only when its text is
        // non-empty, so blank address fields leave no empty lines.
        document.Pricing.Items.Add(company.companyName);
        if (!string.IsNullOrEmpty(address1))
        {
            document.Pricing.Items.Add(address1);
        }
        if (!string.IsNullOrEmpty(address2))
        {
            document.Pricing.Items.Add(address2);
        }
        if (!string.IsNullOrEmpty(address3))
        {
            document.Pricing.Items.Add(address3);
        }
        // City, state and postal code are joined into one line with separator texts placed only
        // between parts that are present. With city empty and state set, the line starts with the
        // state alone. With no state, the postal code follows the city directly.
        string cityLine = string.Empty;
        if (!string.IsNullOrEmpty(company.city))
        {
            cityLine = company.city;
        }
        if (!string.IsNullOrEmpty(company.state))
        {
            cityLine = (cityLine.Length > 0 ? string.Concat(cityLine, StringTable.GetText2(9647), company.state) : company.state);
        }
        if (!string.IsNullOrEmpty(company.postalCode))
        {
            cityLine = (cityLine.Length > 0 ? string.Concat(cityLine, StringTable.GetText2(2013), company.postalCode) : company.postalCode);
        }
        if (cityLine.Length > 0)
        {
            document.Pricing.Items.Add(cityLine);
        }
        if (!string.IsNullOrEmpty(company.country))
        {
            document.Pricing.Items.Add(company.country);
        }
        if (!string.IsNullOrEmpty(company.phone))
        {
            document.Pricing.Items.Add(company.phone);
        }
        if (!string.IsNullOrEmpty(company.fax))
        {
            // The fax number gets a fixed text appended after it. The phone and email lines are
            // added unchanged.
            document.Pricing.Items.Add(string.Concat(company.fax, StringTable.GetText2(45677)));
        }
        if (!string.IsNullOrEmpty(company.email))
        {
            document.Pricing.Items.Add(company.email);
        }
    }

    /// <summary>
    /// Draws the dimensioned sketch into a white bitmap and returns it as an iTextSharp image. If
    /// rendering throws, it shows the error in a message box and returns null. BuildReport checks
    /// that null only when IsPreview is clear.
    /// </summary>
    private static iTextSharp.text.Image RenderDrawing(CalculationInput input, CalculationResult result, bool letterSize)
    {
        SketchBase sketch;
        if (input.IsPreview)
        {
            // With IsPreview set, the sketch gets fixed dimensions of 10 and only the plate count comes
            // from the result.
            sketch = new DimensionedSketch(10d, 10d, 10d, 10d, 10d, result.PlateCount, false, input.Immersion, input.StyleNumber, true);
        }
        else
        {
            // In Offset mode the third dimension is CapHeight minus CylinderLength: 40 and 5 give 35.
            sketch = new DimensionedSketch(
                input.Diameter.Convert(ActiveUnitSystem.DefaultLength),
                input.CylinderLength.Convert(ActiveUnitSystem.DefaultLength),
                input.CapHeight.Convert(ActiveUnitSystem.DefaultLength) - (input.Mode == ConversionMode.Offset ? input.CylinderLength.Convert(ActiveUnitSystem.DefaultLength) : 0d),
                result.CoilWidth.Convert(ActiveUnitSystem.DefaultLength),
                result.CoilLength.Convert(ActiveUnitSystem.DefaultLength),
                result.PlateCount,
                Tank.IsClosedShape(AreaCalculator.ToShape(input.Mode)),
                input.Immersion,
                input.StyleNumber);
        }
        // Width is fixed at 1775 pixels and height follows the page size. Letter gives 1775 × 0.72
        // = 1278 pixels, and any other size gives 1775 × 0.65 = 1153.75, cut to 1153 by the int
        // cast.
        double scale = letterSize ? 0.72 : 0.65;
        System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(1775, (int)(1775 * scale));
        // RenderSketch is static, so the unit it reads must be set before drawing.
        SketchBase.Units = ActiveUnitSystem.DefaultLength;
        using (System.Drawing.Graphics graphic = System.Drawing.Graphics.FromImage(bitmap))
        {
            graphic.Clear(System.Drawing.Color.White);
            graphic.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            graphic.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
            graphic.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
            try
            {
                SketchRenderer.RenderSketch(sketch, graphic, new System.Drawing.Rectangle(new System.Drawing.Point(0, 0), new System.Drawing.Size(bitmap.Width, bitmap.Height)));
            }
            catch (Exception exception)
            {
                // The exception is caught inside the Graphics using block, so the Graphics object
                // is still disposed on this return.
                MessageBox.Show(string.Format(StringTable.GetText2(46799), exception.Message), StringTable.GetText2(46792), MessageBoxButtons.OK);
                return null;
            }
        }
        // The bitmap is encoded as JPEG when the iTextSharp image is created.
        return iTextSharp.text.Image.GetInstance(bitmap, System.Drawing.Imaging.ImageFormat.Jpeg);
    }

    /// <summary>
    /// Renders the product image the same way as RenderDrawing, on the same canvas size and
    /// settings. The sketch is built only from the input's style number, IsEconocoil flag and
    /// production location. Like RenderDrawing, it returns null after a message box if rendering
    /// fails.
    /// </summary>
    private static iTextSharp.text.Image RenderProductImage(CalculationInput input, CalculationResult result, bool letterSize)
    {
        SketchBase sketch = new LocationSketch(input.StyleNumber, input.IsEconocoil, input.ProductionLocation);
        double scale = letterSize ? 0.72 : 0.65;
        System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(1775, (int)(1775 * scale));
        SketchBase.Units = ActiveUnitSystem.DefaultLength;
        using (System.Drawing.Graphics graphic = System.Drawing.Graphics.FromImage(bitmap))
        {
            graphic.Clear(System.Drawing.Color.White);
            graphic.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            graphic.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
            graphic.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
            try
            {
                SketchRenderer.RenderSketch(sketch, graphic, new System.Drawing.Rectangle(new System.Drawing.Point(0, 0), new System.Drawing.Size(bitmap.Width, bitmap.Height)));
            }
            catch (Exception exception)
            {
                MessageBox.Show(string.Format(StringTable.GetText2(46799), exception.Message), StringTable.GetText2(46792), MessageBoxButtons.OK);
                return null;
            }
        }
        return iTextSharp.text.Image.GetInstance(bitmap, System.Drawing.Imaging.ImageFormat.Jpeg);
    }

    /// <summary>
    /// Writes description, notes, reference and supplier entries to both the Logo options and the
    /// Summary fields. The model name is built from input.Geometry, while WriteSheetContent builds
    /// it from result.Style.
    /// </summary>
    private static void WriteSpecificationRows(PlatecoilDocument document, CalculationInput input, CalculationResult result)
    {
        string model;
        if (input.IsEconocoil)
        {
            model = string.Concat(StringTable.GetText2(47070), input.Geometry.Label.Replace(StringTable.GetText2(47087), string.Empty).Trim());
        }
        else
        {
            model = input.Geometry.ToString();
        }
        // The Logo description always uses inches, unrounded, through ToString, whatever unit
        // system is active. The second, empty string is part of the option's value array.
        document.Logo.AddOption(FieldKey.Description, new string[]
        {
            string.Concat(StringTable.GetText2(47160), model, StringTable.GetText2(2555), result.CoilLength.Convert(LengthType.Inch).ToString(), StringTable.GetText2(45586), result.CoilWidth.Convert(LengthType.Inch).ToString()),
            ""
        });
        document.Logo.AddOption(FieldKey.Notes, new string[] { Labels.vkc });
        document.Logo.AddOption(FieldKey.Reference, new string[] { string.Format(StringTable.GetText2(45857), input.RunNumber) });
        // The Summary description uses the active default length unit with its label and rounds
        // each size to whole units, so 47.6 shows as 48.
        document.Summary.AddField(FieldKey.Description, new string[]
        {
            string.Concat(new object[]
            {
                StringTable.GetText2(47182),
                model,
                StringTable.GetText2(2555),
                Math.Round(result.CoilLength.Convert(ActiveUnitSystem.DefaultLength), 0),
                Measurement<Measurements.LengthType, Length>.ToString(ActiveUnitSystem.DefaultLength),
                StringTable.GetText2(45586),
                Math.Round(result.CoilWidth.Convert(ActiveUnitSystem.DefaultLength), 0),
                Measurement<Measurements.LengthType, Length>.ToString(ActiveUnitSystem.DefaultLength)
            })
        });
        document.Summary.AddField(FieldKey.Notes, new string[] { Labels.vkc });
        document.Summary.AddField(FieldKey.Reference, new string[] { string.Format(StringTable.GetText2(45857), input.RunNumber) });
        // The supplier entry is built from the company name and written identically to Logo and
        // Summary.
        Company company = Company.Companies[CompanyId.PREMIER];
        document.Logo.AddOption(FieldKey.Supplier, new string[] { Labels.vkd, string.Format(Labels.vke, company.companyName) });
        document.Summary.AddField(FieldKey.Supplier, new string[] { Labels.vkd, string.Format(Labels.vke, company.companyName) });
    }
}
