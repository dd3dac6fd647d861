/*
 * Builds bordered PDF tables for a report with iTextSharp and draws the page footer on the
 * writer's direct content. Each table method builds a one-column outer table with a light-gray,
 * upper-case title table on top and a grid of localized labels and caller-supplied values below.
 * The finished table goes to the shared static Document, using the shared PrimaryFont and
 * FontSize. The footer helpers draw straight onto the PdfWriter: one writes the date and the entry
 * assembly's version, and the other draws a rule and an image only when ReportHeaderStyle is Logo.
 */
using System;
using IxdeTec.OutputReport;

public static partial class ReportBuilder {
    /// <summary>
    /// Lays the eleven values a through n out as label/value pairs in a 4-column, 6-row grid. That
    /// grid has room for twelve pairs, so the first pair of the last row is left as two empty
    /// cells.
    /// </summary>
    private static void AddUnitPropertiesTable(string a, string b, string c, string d, string e, string f, string g, string i, string l, string m, string n, Measurements.UnitSystems.UnitSystem p) {
        // The order of the labels in r must match the order of the values in s. The eighth label
        // carries the default mass unit of p in parentheses.
        string[] r = {
            Localizer.LocalizedText283.ToString(),
            Localizer.LocalizedText012.ToString(),
            Localizer.LocalizedText244.ToString(),
            Localizer.LocalizedText166.ToString(),
            Localizer.LocalizedText171.ToString(),
            Localizer.LocalizedText030.ToString(),
            Localizer.LocalizedText046.ToString(),
            string.Format("{0} ({1})", Localizer.LocalizedText364.ToString(), Measurements.Measurement<Measurements.MassType, Measurements.Mass>.ToString(p.DefaultMass)),
            Localizer.LocalizedText064.ToString(),
            Localizer.LocalizedText240.ToString(),
            Localizer.LocalizedText287.ToString()
        }, s = {
            a,
            b,
            c,
            d,
            e,
            f,
            g,
            i,
            l,
            m,
            n
        };
        iTextSharp.text.Font t = new iTextSharp.text.Font(PrimaryFont, FontSize);
        int w = 0, x = 0;
        iTextSharp.text.Cell y;
        // The outer table ac has one column and two rows: the title table ap goes in the first row
        // and the data grid ar in the second.
        iTextSharp.text.Table ac = new iTextSharp.text.Table(1, 2), ap = new iTextSharp.text.Table(1, 1);
        ap.Cellpadding = 5;
        iTextSharp.text.Table ar = new iTextSharp.text.Table(4, 6);
        y = new iTextSharp.text.Cell(new iTextSharp.text.Phrase(Localizer.LocalizedText058.ToUpper(), t));
        y.HorizontalAlignment = iTextSharp.text.Element.ALIGN_CENTER;
        y.BackgroundColor = iTextSharp.text.Color.LIGHT_GRAY;
        ap.AddCell(y);
        // Even columns (0 and 2) take a label with a colon, and odd columns (1 and 3) take the
        // matching value. Counters w and x step through r and s separately, so each reaches 11
        // after 24 cells minus the 2 blanks.
        for (int @as = 0; @as < 6; ++@as) {
            for (int by = 0; by < 4; ++by) {
                if (by % 2 == 0) {
                    // Row 5, columns 0 and 1, stay blank, so the eleventh pair (index 10) ends up
                    // on the right half of the last row.
                    if (@as == 5 && by == 0) {
                        y = new iTextSharp.text.Cell();
                    } else {
                        y = new iTextSharp.text.Cell(new iTextSharp.text.Phrase(r[w] + ":", t));
                        w++;
                    }
                } else {
                    if (@as == 5 && by == 1) {
                        y = new iTextSharp.text.Cell();
                    } else {
                        y = new iTextSharp.text.Cell(new iTextSharp.text.Phrase(s[x], t));
                        y.HorizontalAlignment = iTextSharp.text.Element.ALIGN_CENTER;
                        x++;
                    }
                }
                // NoWrap keeps each label and value on one line within its cell.
                y.NoWrap = true;
                ar.AddCell(y);
            }
        }
        // The order of insertion sets the row order, so the title must be inserted before the
        // grid.
        ac.InsertTable(ap);
        ac.InsertTable(ar);
        ac.Cellpadding = 1f;
        ac.Cellspacing = 1f;
        Document.Add(ac);
    }

    /// <summary>
    /// Same pattern as the unit properties table, but with nine values in a 4-column, 5-row grid.
    /// Here m holds the values and n the labels.
    /// </summary>
    private static void AddUnitDetailsTable(string a, string b, string c, string d, string e, string f, string g, string i, string l) {
        string[] m = {
            a,
            b,
            c,
            d,
            e,
            f,
            g,
            i,
            l
        }, n = {
            Localizer.LocalizedText226.ToString(),
            Localizer.LocalizedText239.ToString(),
            Localizer.LocalizedText281.ToString(),
            Localizer.LocalizedText286.ToString(),
            Localizer.LocalizedText282.ToString(),
            Localizer.LocalizedText310.ToString(),
            Localizer.LocalizedText271.ToString(),
            Localizer.LocalizedText026.ToString(),
            Localizer.LocalizedText284.ToString()
        };

        iTextSharp.text.Font p = new iTextSharp.text.Font(PrimaryFont, FontSize);
        int r = 0, s = 0;
        iTextSharp.text.Cell t;
        iTextSharp.text.Table w = new iTextSharp.text.Table(1, 2), x = new iTextSharp.text.Table(1, 1), y = new iTextSharp.text.Table(4, 5);
        y.Cellspacing = 1.5F;
        t = new iTextSharp.text.Cell(new iTextSharp.text.Phrase(Localizer.LocalizedText148.ToUpper(), p));
        t.HorizontalAlignment = iTextSharp.text.Element.ALIGN_CENTER;
        t.BackgroundColor = iTextSharp.text.Color.LIGHT_GRAY;
        x.AddCell(t);
        // The grid has room for ten pairs. The second pair of the last row, columns 2 and 3 of row
        // 4, is left empty, so the ninth pair (index 8) sits on its left half.
        for (int cp = 0; cp < 5; ++cp) {
            for (int ct = 0; ct < 4; ++ct) {
                if (ct % 2 == 0) {
                    if (!(cp == 4 && ct == 2)) {
                        t = new iTextSharp.text.Cell(new iTextSharp.text.Phrase(string.Format("{0}:", n[r++]), p));
                    } else
                        t = new iTextSharp.text.Cell();
                } else {
                    if (!(cp == 4 && ct == 3)) {
                        t = new iTextSharp.text.Cell(new iTextSharp.text.Phrase(m[s++], p));
                        t.HorizontalAlignment = iTextSharp.text.Element.ALIGN_CENTER;
                    } else
                        t = new iTextSharp.text.Cell();
                }
                t.NoWrap = true;
                y.AddCell(t);
            }
        }
        w.InsertTable(x);
        w.InsertTable(y);
        w.Cellpadding = 1f;
        w.Cellspacing = 1f;
        Document.Add(w);
    }

    /// <summary>
    /// Compares two sides over four measured rows. Both b and c need at least 12 entries: three per
    /// row, in row order.
    /// </summary>
    private static void AddSideComparisonTable(bool a, string[] b, string[] c) {
        // The flag a only swaps which localized side name goes under each column heading.
        string[] d = a ? new string[] {
            string.Format("{0} {1}", Localizer.LocalizedText124.ToUpper(), Localizer.LocalizedText226.ToString()),
            string.Format("{0} {1}", Localizer.LocalizedText051.ToUpper(), Localizer.LocalizedText281.ToString())
        } : new string[] {
            string.Format("{0} {1}", Localizer.LocalizedText124.ToUpper(), Localizer.LocalizedText281.ToString()),
            string.Format("{0} {1}", Localizer.LocalizedText051.ToString(), Localizer.LocalizedText226.ToString())
        };
        string[] e = {
            Localizer.LocalizedText264.ToString(),
            Localizer.LocalizedText296.ToString(),
            Localizer.LocalizedText268.ToString()
        };
        string[] f = {
            Localizer.LocalizedText127.ToString(),
            Localizer.LocalizedText200.ToString(),
            Localizer.LocalizedText355.ToString(),
            Localizer.LocalizedText078.ToString()
        };
        // The grid m has 3 columns. Its first row is a blank corner cell and two heading tables,
        // and each later row is a label, a b sub-table and a c sub-table.
        iTextSharp.text.Table i = new iTextSharp.text.Table(1, 2), l = new iTextSharp.text.Table(1, 1), m = new iTextSharp.text.Table(3, 5);
        // The blank cell fills the top-left corner above the row labels.
        m.AddCell(new iTextSharp.text.Cell());
        iTextSharp.text.Font n = new iTextSharp.text.Font(PrimaryFont, FontSize);
        iTextSharp.text.Cell g = new iTextSharp.text.Cell(new iTextSharp.text.Phrase(Localizer.LocalizedText177.ToUpper(), n));
        g.HorizontalAlignment = iTextSharp.text.Element.ALIGN_CENTER;
        g.BackgroundColor = iTextSharp.text.Color.LIGHT_GRAY;
        l.AddCell(g);
        for (int p = 0; p < 2; ++p) {
            // Each heading is its own nested table: the side name, then the three sub-headings
            // from e.
            iTextSharp.text.Table r = new iTextSharp.text.Table(1, 2), s = new iTextSharp.text.Table(1, 1), t = new iTextSharp.text.Table(3, 1);
            // The widths 1:1:3 are repeated in every data sub-table so that its columns line up
            // under these sub-headings.
            t.Widths = new float[] { 1f, 1f, 3f };
            g = new iTextSharp.text.Cell(new iTextSharp.text.Phrase(d[p], n));
            g.HorizontalAlignment = iTextSharp.text.Element.ALIGN_CENTER;
            s.AddCell(g);
            for (int x = 0; x < 3; ++x) {
                g = new iTextSharp.text.Cell(new iTextSharp.text.Phrase(e[x], n));
                g.HorizontalAlignment = iTextSharp.text.Element.ALIGN_CENTER;
                t.AddCell(g);
            }
            r.InsertTable(s);
            r.InsertTable(t);
            m.InsertTable(r);
        }
        for (int y = 0; y < 4; ++y) {
            g = new iTextSharp.text.Cell(new iTextSharp.text.Phrase(string.Format("{0}:", f[y]), n));
            m.AddCell(g);
            iTextSharp.text.Table ac = new iTextSharp.text.Table(3, 1);
            ac.Widths = new float[] { 1f, 1f, 3f };
            // Row y reads entries y*3 to y*3+2. For example, the third label (y = 2) shows b[6],
            // b[7], b[8] and then c[6], c[7], c[8].
            for (int ar = y * 3; ar < y * 3 + 3; ++ar) {
                g = new iTextSharp.text.Cell(new iTextSharp.text.Phrase(b[ar], n));
                g.HorizontalAlignment = iTextSharp.text.Element.ALIGN_CENTER;
                ac.AddCell(g);
            }
            m.InsertTable(ac);
            iTextSharp.text.Table @as = new iTextSharp.text.Table(3, 1);
            @as.Widths = new float[] { 1f, 1f, 3f };
            for (int ca = y * 3; ca < y * 3 + 3; ++ca) {
                g = new iTextSharp.text.Cell(new iTextSharp.text.Phrase(c[ca], n));
                g.HorizontalAlignment = iTextSharp.text.Element.ALIGN_CENTER;
                @as.AddCell(g);
            }
            m.InsertTable(@as);
        }
        i.InsertTable(l);
        i.InsertTable(m);
        i.Cellpadding = 1f;
        i.Cellspacing = 1f;
        Document.Add(i);
    }

    /// <summary>
    /// Returns false when no model is selected, instead of dereferencing a null output.
    /// </summary>
    public static bool IsDraretraModel(FittingFilterForm a) {
        ModelOutput b = a.GetSelectedModel();
        return (b != null ? b.Selection.ModelComb.IsDRARETRA : false);
    }

    /// <summary>
    /// ScaleToFit shrinks or enlarges the image to fit inside a 134 by 134 point box and keeps its
    /// aspect ratio.
    /// </summary>
    public static iTextSharp.text.Image GetLogoImage() {
        iTextSharp.text.Jpeg a = ConvertToJpeg(IxdeTec.Properties.Resources.ImageResource02);
        a.ScaleToFit(134, 134);
        return a;
    }

    //Add Footer.
    private static void AddFooterText(iTextSharp.text.pdf.PdfWriter a, FittingFilterForm b) {
        PerformanceFactorSet d;
        iTextSharp.text.pdf.PdfContentByte c = a.DirectContent;
        c.BeginText();
        c.SetFontAndSize(PrimaryFont, 7);
        d = b.Document.wld;
        string e, f;
        e = DateTime.Today.ToShortDateString();
        // When any of the three factors is nonzero, the first non-digit character of the short
        // date is taken as its separator. A slash is replaced with a dash, and any other separator
        // is replaced with a slash, so dd.MM.yyyy becomes dd/MM/yyyy.
        if (d.FactorA != 0 || d.FactorB != 0 || d.FactorC != 0) {
            f = "";
            for (int g = 0; g < e.Length; ++g) {
                if (!char.IsDigit(e[g])) {
                    f = e[g].ToString();
                    break;
                }
            }
            if (f == "/") e = e.Replace(f, "-");
            else e = e.Replace(f, "/");
        }

        // i is the 5-point inset from the left and right page edges; both strings sit 10 points
        // above the bottom.
        int i = 5;
        c.ShowTextAligned(iTextSharp.text.Element.ALIGN_LEFT, e, i, 10, 0);
        string l;
        l = System.Reflection.Assembly.GetEntryAssembly().GetName().Version.ToString();
        // Document.Right plus RightMargin is the page's right edge, so the right-aligned version
        // ends 5 points inside it.
        c.ShowTextAligned(iTextSharp.text.Element.ALIGN_RIGHT, l, Document.Right + Document.RightMargin - i, 10, 0);
        // EndText closes the text block opened by BeginText; the font must be set inside it before
        // ShowTextAligned.
        c.EndText();
    }

    //Add Separate Line On Footer.
    private static void AddFooterLine(iTextSharp.text.pdf.PdfWriter a) {
        if (ReportHeaderStyle == HeaderFooterStyle.Logo) {
            iTextSharp.text.pdf.PdfContentByte b = a.DirectContent;
            int c = 20;
            var d = ConvertToJpeg(IxdeTec.Properties.Resources.ImageResource22);
            d.ScalePercent(60);
            // The x position is half of the page width minus the image width plus 20, which is the
            // centered position moved right by 10. For example, a 612-point page and a 100-point
            // image give (612 - 100 + 20) / 2 = 266.
            d.SetAbsolutePosition((Document.Right + Document.RightMargin - d.ScaledWidth + c) / 2, Document.BottomMargin);
            // The rule runs from 20 points inside each page edge, 5 points above the top of the
            // image.
            b.MoveTo(c, d.AbsoluteY + d.ScaledHeight + 5);
            b.LineTo(Document.Right + Document.RightMargin - c, d.AbsoluteY + d.ScaledHeight + 5);
            // Stroke paints the path before the image is added.
            b.Stroke();
            b.AddImage(d);
        }
    }

    private static ModelType2 GetSelectedModelType(FittingFilterForm a) {
        // Unlike IsDraretraModel, this dereferences the output directly, so it needs a selected model.
        ModelOutput b = a.GetSelectedModel();
        // The family code of the selected model's combination is mapped to a model type by
        // GetModelType.
        return GetModelType(b.Selection.ModelComb.Model.FamilyCode.Code);
    }
}
