/*
 * Builds a platecoil report document and writes it to a file. CreateReport resets shared static
 * flags and turns the options into Context bits that pick the sections. It then applies header and
 * footer artwork for the static ReportHeaderStyle, renders sketch bitmaps, fills the job, company,
 * measurement, technical and pricing blocks, and passes the report to a generic ReportStyles
 * writer. Each image helper sets the static SketchRenderer.MeasurementUnit and draws on a white
 * bitmap 1775 pixels wide. Its height depends on page orientation, and it returns a JPEG iText
 * image, or null after a message box if rendering throws. Settings reach the renderer and writers
 * through static members, so each one is assigned before the call that follows it.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using HxData.Model;
using IxdeTec.OutputReport;
using Measurements;

public static partial class ReportBuilder
{
    /// <summary>
    /// Turns the nozzle location enum into display text by its integer value, using one string
    /// template for values up to 4 and another for the rest, renumbered from 1.
    /// </summary>
    private static string FormatNozzleLocation(Common.NozzleLocation location)
    {
        // The enum's underlying value decides the template, so reordering or renumbering the enum
        // members changes the output.
        int num = (int) location;
        // Any value of 4 or less, including zero or a negative cast value, takes the first
        // template with the raw number: value 2 gives the first template filled with 2.
        if (num <= 4)
        {
            return string.Format(StringTable.GetString(47207), (object) num);
        }
        // Values above 4 restart the count: value 7 gives the second template filled with 7 - 4 =
        // 3.
        return string.Format(StringTable.GetString(47212), (object) (num - 4));
    }

    /// <summary>
    /// Renders the exchanger sketch built from the form's fitting choices into a bitmap and wraps
    /// it as a JPEG iText image. Returns null, after telling the user, when no sketch can be built
    /// or rendering throws.
    /// </summary>
    private static iTextSharp.text.Image CreateExchangerSketchImage(FittingFilterForm form, ModelOutput output, bool landscape)
    {
        // A null result means the form gave nothing to draw, and the caller must handle the null
        // image.
        SketchRenderer sketch = ExchangerBuilder.BuildExchanger(form);
        if (sketch == null)
        {
            MessageBox.Show(StringTable.GetString(47217), StringTable.GetString(47237), MessageBoxButtons.OK);
            return null;
        }
        // Landscape pages get a taller image: 1775 × 0.72 gives 1278 pixels high, while portrait
        // gives 1775 × 0.65 = 1153.75, cut to 1153 by the int cast.
        double scale = landscape ? 0.72 : 0.65;
        Bitmap img = new Bitmap(1775, (int) (1775.0 * scale));
        // MeasurementUnit is static on SketchRenderer, so it is set before each render to make
        // dimension labels follow the current default length unit.
        SketchRenderer.MeasurementUnit = ActiveUnitSystem.DefaultLength;
        using (Graphics graphics = Graphics.FromImage(img))
        {
            // Clearing to white first gives the JPEG a solid background instead of the bitmap's
            // transparent default.
            graphics.Clear(Color.White);
            graphics.SmoothingMode = SmoothingMode.AntiAlias;
            graphics.InterpolationMode = InterpolationMode.High;
            graphics.CompositingQuality = CompositingQuality.HighQuality;
            try
            {
                // ProdLocation is also static shared state, set from the design's production
                // location before RenderSketch reads the sketch.
                SketchRenderer.ProdLocation = output.Design.ProductionLocation.Location;
                if (output.Design.ProductionLocation.Location == ProductionLocations.WichitaFalls)
                {
                    SketchRenderer.ProdLocation = ProductionLocations.WichitaFalls;
                }
                // The target rectangle covers the whole bitmap, so the sketch is scaled to the
                // full image size computed above.
                SketchRenderer.RenderSketch(sketch, graphics, new Rectangle(new Point(0, 0), new Size(img.Width, img.Height)));
            }
            catch (Exception exception)
            {
                // Any exception during drawing becomes a message box and a null image, so a
                // rendering fault does not stop report creation; the caller sees only the null.
                MessageBox.Show(string.Format(StringTable.GetString(47244), exception.Message), StringTable.GetString(47237), MessageBoxButtons.OK);
                return null;
            }
        }
        // The bitmap is encoded as JPEG inside iText's image, after the Graphics object has been
        // disposed by the using block.
        return iTextSharp.text.Image.GetInstance(img, ImageFormat.Jpeg);
    }

    /// <summary>
    /// Styles not listed in the switch fall through to the standard header. Only Torlafen and
    /// Cybera also set section titles, and Cybera additionally changes font size, body font
    /// style and watermark.
    /// </summary>
    private static void ApplyHeaderFooterStyle(PlatecoilReport report, bool useCustomFooter, bool useStandardLogo)
    {
        switch (ReportHeaderStyle)
        {
            case HeaderFooterStyle.Torlafen:
                report.Section.Title = string.Format(StringTable.GetString(1944), Localizer.LocalizedText006, Localizer.LocalizedText220);
                report.DataBlock.Title = string.Format(StringTable.GetString(1944), Localizer.LocalizedText006, Localizer.LocalizedText220);
                report.HeaderImage = ConvertToJpeg(IxdeTec.Properties.Resources.ImageResource04);
                break;
            case HeaderFooterStyle.Cybera:
                report.Section.Title = StringTable.GetString(47269);
                report.DataBlock.Title = StringTable.GetString(47269);
                report.HeaderImage = ConvertToJpeg(IxdeTec.Properties.Resources.ImageResource24);
                report.WatermarkImage = ConvertToJpeg(IxdeTec.Properties.Resources.ImageResource22);
                report.FontSize = 14;
                report.BodyFont.SetStyle(iTextSharp.text.Font.BOLDITALIC);
                break;
            case HeaderFooterStyle.Gartatix:
                report.HeaderImage = ConvertToJpeg(IxdeTec.Properties.Resources.ImageResource28);
                break;
            case HeaderFooterStyle.Dorrevia:
                // For this style the caller's flag decides between the standard header and the
                // style's own image; CreateReport passes true, so it gets the standard header
                // there.
                if (useStandardLogo)
                {
                    ApplyStandardHeader(report);
                }
                else
                {
                    report.HeaderImage = ConvertToJpeg(IxdeTec.Properties.Resources.ImageResource15);
                }
                break;
            case HeaderFooterStyle.Magnum:
                report.HeaderImage = ConvertToJpeg(IxdeTec.Properties.Resources.ImageResource06);
                report.WatermarkImage = ConvertToJpeg(IxdeTec.Properties.Resources.ImageResource31);
                break;
            case HeaderFooterStyle.Cylevo:
                report.HeaderImage = ConvertToJpeg(IxdeTec.Properties.Resources.ImageResource57);
                break;
            case HeaderFooterStyle.Bravevan:
                report.HeaderImage = ConvertToJpeg(IxdeTec.Properties.Resources.ImageResource33);
                break;
            case HeaderFooterStyle.ETech:
                report.HeaderImage = ConvertToJpeg(IxdeTec.Properties.Resources.ImageResource17);
                break;
            case HeaderFooterStyle.Ellelin:
                report.HeaderImage = ConvertToJpeg(IxdeTec.Properties.Resources.ImageResource42);
                break;
            case HeaderFooterStyle.Solvotro:
                report.HeaderImage = ConvertToJpeg(IxdeTec.Properties.Resources.ImageResource41);
                break;
            case HeaderFooterStyle.CalnoLia:
                report.HeaderImage = ConvertToJpeg(IxdeTec.Properties.Resources.ImageResource46);
                break;
            case HeaderFooterStyle.DrateRio:
                report.HeaderImage = ConvertToJpeg(IxdeTec.Properties.Resources.ImageResource50);
                break;
            case HeaderFooterStyle.Ralverix:
                report.HeaderImage = ConvertToJpeg(IxdeTec.Properties.Resources.ImageResource44);
                break;
            case HeaderFooterStyle.Vellevo:
                report.HeaderImage = ConvertToJpeg(IxdeTec.Properties.Resources.ImageResource08);
                break;
            case HeaderFooterStyle.Ixnotor:
                report.HeaderImage = ConvertToJpeg(IxdeTec.Properties.Resources.ImageResource51);
                break;
            case HeaderFooterStyle.BranoFen:
                report.HeaderImage = ConvertToJpeg(IxdeTec.Properties.Resources.ImageResource05);
                break;
            case HeaderFooterStyle.Melranex:
                report.HeaderImage = ConvertToJpeg(IxdeTec.Properties.Resources.ImageResource60);
                break;
            case HeaderFooterStyle.Elravo:
                report.HeaderImage = ConvertToJpeg(IxdeTec.Properties.Resources.ImageResource56);
                break;
            case HeaderFooterStyle.LorleNia:
                report.HeaderImage = ConvertToJpeg(IxdeTec.Properties.Resources.ImageResource52);
                break;
            case HeaderFooterStyle.RalnoNix:
                report.HeaderImage = ConvertToJpeg(IxdeTec.Properties.Resources.ImageResource19);
                break;
            case HeaderFooterStyle.Evvavel:
                report.HeaderImage = ConvertToJpeg(IxdeTec.Properties.Resources.ImageResource58);
                break;
            case HeaderFooterStyle.DRANOTRA:
                report.HeaderImage = ConvertToJpeg(IxdeTec.Properties.Resources.ImageResource01);
                break;
            case HeaderFooterStyle.Consutant:
                report.HeaderImage = ConvertToJpeg(IxdeTec.Properties.Resources.ImageResource13);
                break;
            case HeaderFooterStyle.Reflex:
                report.HeaderImage = ConvertToJpeg(IxdeTec.Properties.Resources.ImageResource39);
                break;
            case HeaderFooterStyle.Evrenia:
                report.HeaderImage = ConvertToJpeg(IxdeTec.Properties.Resources.ImageResource16);
                break;
            case HeaderFooterStyle.Quademex:
                report.HeaderImage = ConvertToJpeg(IxdeTec.Properties.Resources.ImageResource59);
                break;
            case HeaderFooterStyle.PriteBex:
                report.HeaderImage = ConvertToJpeg(IxdeTec.Properties.Resources.ImageResource48);
                break;
            case HeaderFooterStyle.Caterpillar:
                report.HeaderImage = ConvertToJpeg(IxdeTec.Properties.Resources.ImageResource10);
                break;
            case HeaderFooterStyle.Renvovan:
                report.HeaderImage = ConvertToJpeg(IxdeTec.Properties.Resources.ImageResource27);
                break;
            // NoLogo sets a blank image instead of leaving HeaderImage unset, so the report still
            // has a header image object to place.
            case HeaderFooterStyle.NoLogo:
                report.HeaderImage = ReportStyles.EmptyImage;
                break;
            default:
                ApplyStandardHeader(report);
                break;
        }
        // Footer handling runs after the switch, so a custom footer replaces any FooterImage that
        // ApplyStandardHeader set for the matching styles. ShowFooter is a static flag and is only
        // turned on here.
        if (useCustomFooter)
        {
            HeaderFooterFactory.ShowFooter = true;
            report.FooterImage = CreateFooterImage();
        }
    }

    /// <summary>
    /// Sets the default logo, a WMF header from a binary resource and font size 14, then picks a
    /// footer image for a few specific styles; every other style leaves FooterImage as it was.
    /// </summary>
    private static void ApplyStandardHeader(PlatecoilReport report)
    {
        report.LogoImage = (iTextSharp.text.Image) ConvertToJpeg(IxdeTec.Properties.Resources.ImageResource21);
        // The header is built as an iText WMF image straight from the resource bytes rather than
        // through ConvertToJpeg, so it stays vector data.
        report.HeaderImage = new iTextSharp.text.ImgWmf(IxdeTec.Properties.Resources.BinaryResource55);
        report.FontSize = 14;
        // The first two tests read ReportHeaderStyle and the remaining three read currentStyle, so
        // those later footers follow whatever currentStyle holds at call time. The first matching
        // test wins.
        if (ReportHeaderStyle == HeaderFooterStyle.Dorterel)
        {
            report.FooterImage = ConvertToJpeg(IxdeTec.Properties.Resources.ImageResource29);
        }
        else if (ReportHeaderStyle == HeaderFooterStyle.Bridania)
        {
            report.FooterImage = ConvertToJpeg(IxdeTec.Properties.Resources.ImageResource40);
        }
        else if (currentStyle == HeaderFooterStyle.Obdavan)
        {
            report.FooterImage = ConvertToJpeg(IxdeTec.Properties.Resources.ImageResource09);
        }
        else if (currentStyle == HeaderFooterStyle.Fortes)
        {
            report.FooterImage = ConvertToJpeg(IxdeTec.Properties.Resources.ImageResource20);
        }
        else if (currentStyle == HeaderFooterStyle.Thema)
        {
            report.FooterImage = ConvertToJpeg(IxdeTec.Properties.Resources.ImageResource49);
        }
    }

    /// <summary>
    /// Builds the whole report. It reads customer data from the inputs, resets static render flags,
    /// turns the option switches into Context bits, adds images and sections, and then writes the
    /// file through a writer chosen by the input state.
    /// </summary>
    public static void CreateReport(string fileName, CalculationOptions options, ExchangerInputs inputs, PlatecoilCosting costing)
    {
        CustomerInfoViewModel customer;
        // Missing additional data falls back to an empty customer model, so the later writers
        // always receive a non-null customer; data of another type makes the cast throw
        // InvalidCastException.
        if (inputs.AdditionalData == null)
        {
            customer = new CustomerInfoViewModel();
        }
        else
        {
            customer = (CustomerInfoViewModel) inputs.AdditionalData;
        }
        // These static flags carry over from earlier reports, so they are reset before any sketch
        // or section is built.
        SketchRenderer.IsDrawingSuspended = false;
        FlagHolder.IncludeNozzleDetails = false;
        ReportStyles.IsCompactLayout = options.LayoutMode == ReportLayoutMode.Compact;
        OutputUnits = options.Units;
        PlatecoilReport report = new PlatecoilReport();
        // Landscape is on only for Letter paper; the same flag later sets every sketch's height
        // through the 0.72 or 0.65 ratio.
        report.IsLandscape = PageSizeSelection == OutputReportPageSize.Letter;
        // Each option adds one bit to Context, and later sections are written only when their bit
        // is set; with no option set Context stays 0.
        if (options.IncludeMeasurements)
        {
            report.Context |= DocumentContext.Measurements;
        }
        if (options.IncludeTechnicalInfo)
        {
            report.Context |= DocumentContext.TechnicalInfo;
        }
        if (options.IncludePricing)
        {
            report.Context |= DocumentContext.Pricing;
        }
        if (options.IncludeDrawings)
        {
            report.Context |= DocumentContext.Drawings;
        }
        // No custom footer is requested. Passing true makes the Dorrevia style use the standard
        // header rather than its own image.
        ApplyHeaderFooterStyle(report, false, true);
        // Image order differs by input state. For invalid inputs the layout sketch is made first,
        // and a null sketch clears the Drawings bit with XOR, since the bit is known to be set
        // here. For valid inputs the layout sketch is made after the model image, with no check.
        if ((report.Context & DocumentContext.Drawings) == DocumentContext.Drawings)
        {
            if (!inputs.IsValid)
            {
                report.SignatureBlock.SignatureImage = CreateLayoutSketchImage(inputs, costing, report.IsLandscape);
                if (report.SignatureBlock.SignatureImage == null)
                {
                    report.Context = report.Context ^ DocumentContext.Drawings;
                }
            }
            // The model image is created whenever this block runs, even if the layout sketch
            // failed just before and Drawings has been cleared; the stamp image may itself be null
            // if rendering threw.
            report.StampBlock.StampImage = CreateModelImage(inputs, costing, report.IsLandscape);
            if (inputs.IsValid)
            {
                report.SignatureBlock.SignatureImage = CreateLayoutSketchImage(inputs, costing, report.IsLandscape);
            }
        }
        // Job details and the company header are written for every report, before the check for an
        // empty Context below, so they run even when no file is written.
        WriteJobDetails(report, inputs, costing, customer);
        WriteCompanyHeader(report, inputs, costing, customer);
        // The measurement report depends on the Drawings bit, so a failed layout sketch for
        // invalid inputs also drops this section.
        if ((report.Context & DocumentContext.Drawings) == DocumentContext.Drawings)
        {
            WriteMeasurementReport(report, inputs, costing);
        }
        if ((report.Context & DocumentContext.Measurements) == DocumentContext.Measurements)
        {
            WriteMeasurements(report, inputs, costing, options);
        }
        if ((report.Context & DocumentContext.TechnicalInfo) == DocumentContext.TechnicalInfo)
        {
            AddPlatecoilTechnicalInfo(report, inputs, costing);
        }
        if ((report.Context & DocumentContext.Pricing) == DocumentContext.Pricing)
        {
            WritePricing(report, inputs, costing, options.Currency);
        }
        // With no section bits left, the method returns without writing anything to fileName.
        if (report.Context == 0)
        {
            return;
        }
        // The flag is true only when the current UI language ID equals the Simplified Chinese one,
        // and it is passed as the last argument to every writer call below.
        bool flag = Localizer.CurrentLcid == Localizer.SimplifiedChineseLcid;
        // The writer chosen depends only on IsLocked and IsDoublePipe, because both IsValid
        // branches pick the same one. Locked inputs use WriteReport with the double-pipe or
        // pricing builder, and unlocked inputs use WriteSectionedReport with PricingReport or
        // PricingReportBuilder.
        if (inputs.IsValid)
        {
            if (inputs.IsLocked)
            {
                if (inputs.IsDoublePipe)
                {
                    ReportStyles.WriteReport<ReportDocumentFactory, PricingReport, ReportPageBuilder, ReportTableFactory, ChapterWriter>(OutputDocumentKind.Quotation, report, fileName, flag);
                }
                else
                {
                    ReportStyles.WriteReport<ReportDocumentFactory, PricingReportBuilder, ReportPageBuilder, ReportTableFactory, ChapterWriter>(OutputDocumentKind.Quotation, report, fileName, flag);
                }
            }
            else if (inputs.IsDoublePipe)
            {
                ReportStyles.WriteSectionedReport<ReportDocumentFactory, PricingReport, RtfReportSection, ReportPageBuilder, ReportTableFactory, ChapterWriter>(OutputDocumentKind.Quotation, report, fileName, flag);
            }
            else
            {
                ReportStyles.WriteSectionedReport<ReportDocumentFactory, PricingReportBuilder, RtfReportSection, ReportPageBuilder, ReportTableFactory, ChapterWriter>(OutputDocumentKind.Quotation, report, fileName, flag);
            }
        }
        else if (inputs.IsLocked)
        {
            if (inputs.IsDoublePipe)
            {
                ReportStyles.WriteReport<ReportDocumentFactory, PricingReport, ReportPageBuilder, ReportTableFactory, ChapterWriter>(OutputDocumentKind.Quotation, report, fileName, flag);
            }
            else
            {
                ReportStyles.WriteReport<ReportDocumentFactory, PricingReportBuilder, ReportPageBuilder, ReportTableFactory, ChapterWriter>(OutputDocumentKind.Quotation, report, fileName, flag);
            }
        }
        else if (inputs.IsDoublePipe)
        {
            ReportStyles.WriteSectionedReport<ReportDocumentFactory, PricingReport, RtfReportSection, ReportPageBuilder, ReportTableFactory, ChapterWriter>(OutputDocumentKind.Quotation, report, fileName, flag);
        }
        else
        {
            ReportStyles.WriteSectionedReport<ReportDocumentFactory, PricingReportBuilder, RtfReportSection, ReportPageBuilder, ReportTableFactory, ChapterWriter>(OutputDocumentKind.Quotation, report, fileName, flag);
        }
    }

    /// <summary>
    /// Fills the pricing block. It adds an area line, a material line, a header row that depends on
    /// double-pipe mode, column headers and one data row, then notes built from the user company's
    /// contact fields.
    /// </summary>
    private static void WritePricing(PlatecoilReport report, ExchangerInputs inputs, PlatecoilCosting costing, string currency)
    {
        report.PricingBlock.Title = Localizer.LocalizedText265;
        // The description starts as the costing results' text and is replaced below for
        // double-pipe inputs.
        string description = costing.Results.ToString();
        int count = costing.PlatecoilCount;
        string quantity = count.ToString();
        // Unit price is the total platecoil value shared over the count, rounded to a whole number
        // with .NET's default banker's rounding: 1000 over 3 gives 333.33, rounded to 333, while
        // 2.5 would round to 2.
        double unitPrice = Math.Round(costing.Platecoil.Value / costing.PlatecoilCount);
        string unitPriceText = unitPrice.ToString();
        // The area is first converted to square feet and then to the active default area unit for
        // display, so the shown figure is in the user's unit.
        Measurements.Area area = new Measurements.Area(AreaType.FootSqrd, costing.Area.Convert(AreaType.FootSqrd));
        string plateMatlCode = costing.PlateMatlCode.label;
        string areaUnit = Measurements.Measurement<AreaType, Measurements.Area>.ToString(ActiveUnitSystem.DefaultArea);
        // The area number is formatted with 2 decimals and later joined to its unit label by a
        // separator string.
        string areaText = NumberFormat2.FormatNumber(area.Convert(ActiveUnitSystem.DefaultArea), 2);
        string part = "";
        // Only these six millimetre values, to four decimals, get a gauge label. Any other
        // thickness leaves part empty, so the material row shows just the separator and the
        // material code.
        if (Math.Round(costing.Thickness.Convert(LengthType.MilliMeter), 4) == 3.4163)
        {
            part = StringTable.GetString(47317);
        }
        else if (Math.Round(costing.Thickness.Convert(LengthType.MilliMeter), 4) == 2.6568)
        {
            part = StringTable.GetString(47326);
        }
        else if (Math.Round(costing.Thickness.Convert(LengthType.MilliMeter), 4) == 1.8974)
        {
            part = StringTable.GetString(47335);
        }
        else if (Math.Round(costing.Thickness.Convert(LengthType.MilliMeter), 4) == 1.5189)
        {
            part = StringTable.GetString(47344);
        }
        else if (Math.Round(costing.Thickness.Convert(LengthType.MilliMeter), 4) == 1.5)
        {
            part = StringTable.GetString(47353);
        }
        else if (Math.Round(costing.Thickness.Convert(LengthType.MilliMeter), 4) == 2.0)
        {
            part = StringTable.GetString(47360);
        }
        // Quantity on the block takes the production location's bit value, while the platecoil
        // count itself appears in the data row through quantity.
        report.PricingBlock.Quantity = inputs.ProductionLocation.productionLocationBit;
        // Each AddLine takes a label and a value pair; here the value is the formatted area, a
        // separator and the unit label.
        report.PricingBlock.AddLine(new string[] { StringTable.GetString(47367), areaText + StringTable.GetString(2013) + areaUnit });
        // An empty gauge part leaves the value as just the separator string followed by the
        // material code.
        report.PricingBlock.AddLine(new string[] { StringTable.GetString(47388), part + StringTable.GetString(47400) + plateMatlCode });
        // Double-pipe inputs use a prefixed description with one substring removed from the
        // results message and the edges trimmed, plus a different heading row; both headings embed
        // the currency code.
        if (inputs.IsDoublePipe)
        {
            description = StringTable.GetString(47404) + costing.Results.Message.Replace(StringTable.GetString(47421), string.Empty).Trim();
            report.PricingBlock.AddPricingRow(OutputReportWriter.Data.PricingRow.HeatExchangerPricing, new string[] { StringTable.GetString(47438) + currency + StringTable.GetString(24365) });
        }
        else
        {
            report.PricingBlock.AddPricingRow(OutputReportWriter.Data.PricingRow.HeatExchangerPricing, new string[] { StringTable.GetString(47460) + currency + StringTable.GetString(24365) });
        }
        // Four column headers are added, matching the four values of the data row that follows:
        // currency, description, unit price and quantity.
        report.PricingBlock.AddPricingRow(OutputReportWriter.Data.PricingRow.ColumnHeaders, new string[] { StringTable.GetString(46026), StringTable.GetString(46031), StringTable.GetString(46042), StringTable.GetString(47482) });
        report.PricingBlock.AddPricingRow(OutputReportWriter.Data.PricingRow.Row1Data, currency, description, unitPriceText, quantity);
        string address1 = null;
        string address2 = null;
        string address3 = null;
        // Notes come from the company stored under the user-company key, so changes to that record
        // alter every priced report.
        IxdeTec.Data.Company company = IxdeTec.Data.Company.Companies[CompanyId.UserCompany];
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
        // The company name is added unconditionally, even when empty, while every other contact
        // field is added only when non-empty.
        report.PricingBlock.Notes.Add(company.companyName);
        if (!string.IsNullOrEmpty(address1))
        {
            report.PricingBlock.Notes.Add(address1);
        }
        if (!string.IsNullOrEmpty(address2))
        {
            report.PricingBlock.Notes.Add(address2);
        }
        if (!string.IsNullOrEmpty(address3))
        {
            report.PricingBlock.Notes.Add(address3);
        }
        // The city line joins the non-empty parts of city, state and postal code with separator
        // strings and never starts with a separator: with no city, a state and a postal code, it
        // becomes the state, the separator and the postal code.
        string cityLine = string.Empty;
        if (!string.IsNullOrEmpty(company.city))
        {
            cityLine = company.city;
        }
        if (!string.IsNullOrEmpty(company.state))
        {
            cityLine = cityLine.Length > 0 ? cityLine + StringTable.GetString(9647) + company.state : company.state;
        }
        if (!string.IsNullOrEmpty(company.postalCode))
        {
            cityLine = cityLine.Length > 0 ? cityLine + StringTable.GetString(2013) + company.postalCode : company.postalCode;
        }
        // An all-empty city line is not added, so no blank note appears.
        if (cityLine.Length > 0)
        {
            report.PricingBlock.Notes.Add(cityLine);
        }
        if (!string.IsNullOrEmpty(company.country))
        {
            report.PricingBlock.Notes.Add(company.country);
        }
        if (!string.IsNullOrEmpty(company.phone))
        {
            report.PricingBlock.Notes.Add(company.phone);
        }
        // The fax number gets a suffix string appended, so it reads differently from the phone
        // line above it.
        if (!string.IsNullOrEmpty(company.fax))
        {
            report.PricingBlock.Notes.Add(company.fax + StringTable.GetString(46091));
        }
        if (!string.IsNullOrEmpty(company.email))
        {
            report.PricingBlock.Notes.Add(company.email);
        }
    }

    /// <summary>
    /// Renders the plate layout sketch for the signature block and returns it as a JPEG iText
    /// image, or null after a message box when rendering throws.
    /// </summary>
    private static iTextSharp.text.Image CreateLayoutSketchImage(ExchangerInputs inputs, PlatecoilCosting costing, bool landscape)
    {
        SketchRenderer sketch;
        if (inputs.IsValid)
        {
            // Valid inputs use fixed 10.0 values for the five dimensions, the platecoil count, the
            // lock state and the plate design, with a trailing true argument that the invalid
            // branch omits.
            sketch = new LayoutSketch(10.0, 10.0, 10.0, 10.0, 10.0, costing.PlatecoilCount, false, inputs.IsLocked, inputs.ThermalResults.PlateDesign, true);
        }
        else
        {
            // Invalid inputs pass real dimensions converted to the default length unit. For the
            // Inset configuration the third value has the tube wall thickness subtracted: a fin
            // height of 50 with a wall of 3 gives 47, while other configurations keep 50.
            sketch = new LayoutSketch(
                inputs.ShellThickness.Convert(ActiveUnitSystem.DefaultLength),
                inputs.TubeWallThickness.Convert(ActiveUnitSystem.DefaultLength),
                inputs.FinHeight.Convert(ActiveUnitSystem.DefaultLength) - (inputs.NozzleConfiguration == AreaCategory.Inset ? inputs.TubeWallThickness.Convert(ActiveUnitSystem.DefaultLength) : 0.0),
                costing.Height.Convert(ActiveUnitSystem.DefaultLength),
                costing.Width.Convert(ActiveUnitSystem.DefaultLength),
                costing.PlatecoilCount,
                Tank.IsClosedShape(inputs.NozzleConfiguration),
                inputs.IsLocked,
                inputs.ThermalResults.PlateDesign);
        }
        // Sizing matches the other image helpers: 1278 pixels high in landscape and 1153 in
        // portrait, on a 1775-pixel width.
        double scale = landscape ? 0.72 : 0.65;
        Bitmap img = new Bitmap(1775, (int) (1775.0 * scale));
        SketchRenderer.MeasurementUnit = ActiveUnitSystem.DefaultLength;
        using (Graphics graphics = Graphics.FromImage(img))
        {
            graphics.Clear(Color.White);
            graphics.SmoothingMode = SmoothingMode.AntiAlias;
            graphics.InterpolationMode = InterpolationMode.High;
            graphics.CompositingQuality = CompositingQuality.HighQuality;
            try
            {
                // Unlike the exchanger sketch, this method does not set
                // SketchRenderer.ProdLocation, so the static value left by any earlier call stays
                // in place.
                SketchRenderer.RenderSketch(sketch, graphics, new Rectangle(new Point(0, 0), new Size(img.Width, img.Height)));
            }
            catch (Exception exception)
            {
                MessageBox.Show(string.Format(StringTable.GetString(47244), exception.Message), StringTable.GetString(47237), MessageBoxButtons.OK);
                return null;
            }
        }
        return iTextSharp.text.Image.GetInstance(img, ImageFormat.Jpeg);
    }

    /// <summary>
    /// Renders the model image from the plate design, the double-pipe flag and the production
    /// location, using the same bitmap size, quality settings and error handling as the other
    /// sketch helpers.
    /// </summary>
    private static iTextSharp.text.Image CreateModelImage(ExchangerInputs inputs, PlatecoilCosting costing, bool landscape)
    {
        // The sketch is built directly with new, so it is never null here, unlike the exchanger
        // sketch built from the form.
        SketchRenderer sketch = new ModelImageSketch(inputs.ThermalResults.PlateDesign, inputs.IsDoublePipe, inputs.ProductionLocation);
        double scale = landscape ? 0.72 : 0.65;
        Bitmap img = new Bitmap(1775, (int) (1775.0 * scale));
        SketchRenderer.MeasurementUnit = ActiveUnitSystem.DefaultLength;
        using (Graphics graphics = Graphics.FromImage(img))
        {
            graphics.Clear(Color.White);
            graphics.SmoothingMode = SmoothingMode.AntiAlias;
            graphics.InterpolationMode = InterpolationMode.High;
            graphics.CompositingQuality = CompositingQuality.HighQuality;
            try
            {
                SketchRenderer.RenderSketch(sketch, graphics, new Rectangle(new Point(0, 0), new Size(img.Width, img.Height)));
            }
            catch (Exception exception)
            {
                MessageBox.Show(string.Format(StringTable.GetString(47244), exception.Message), StringTable.GetString(47237), MessageBoxButtons.OK);
                return null;
            }
        }
        // A null return is only possible through the catch above; CreateReport stores the result
        // in the stamp block without checking it.
        return iTextSharp.text.Image.GetInstance(img, ImageFormat.Jpeg);
    }
}
