using System.Collections.Generic;
using iTextSharp.text;
using iTextSharp.text.rtf.text;

/// <summary>
/// PlatecoilDocument's specification section (SchematicReport): its title, the specification's rows
/// and the process rows, each kind in the order they were added, the notes and the remarks.
/// </summary>
public class ReportModel : DocumentWriterBase2
{
    public override void Render(ReportContext context, Document document, PlatecoilDocument data)
    {
        Font font;
        RtfTabGroup tabs;
        TechnicalData specification = data.Specification;
        Chapter chapter = SectionRows.Begin(specification.Title, out font, out tabs);
        SectionRows.Add(chapter, specification.ComponentOptions, font, tabs);
        SectionRows.Add(chapter, specification.ConnectionOptions, font, tabs);
        SectionRows.Add(chapter, specification.MaterialOptions, font, tabs);
        SectionRows.Add(chapter, specification.DrawingOptions, font, tabs);
        SectionRows.Add(chapter, specification.SurfaceOptions, font, tabs);
        SectionRows.Add(chapter, specification.FinishOptions, font, tabs);
        ProcessData process = data.Process;
        SectionRows.Add(chapter, process.ValveOptions, font, tabs);
        SectionRows.Add(chapter, process.FlowOptions, font, tabs);
        SectionRows.Add(chapter, process.MaterialOptions, font, tabs);
        SectionRows.Add(chapter, process.ProcessOptions, font, tabs);
        SectionRows.Add(chapter, process.ComponentOptions, font, tabs);
        SectionRows.Add(chapter, process.DrawingOptions, font, tabs);
        SectionRows.Add(chapter, process.ItemOptions, font, tabs);
        SectionRows.Add(chapter, process.TextOptions, font, tabs);
        if (!string.IsNullOrEmpty(process.Notes))
            chapter.Add(new Paragraph(process.Notes, font));
        foreach (string remark in specification.Remarks ?? new string[0])
            chapter.Add(new Paragraph(remark, font));
        document.Add(chapter);
    }
}

/// <summary>PlatecoilDocument's technical data rows (OutputReport), after the sheet.</summary>
public class ReportWriter : DocumentWriterBase2
{
    public override void Render(ReportContext context, Document document, PlatecoilDocument data)
    {
        Font font;
        RtfTabGroup tabs;
        Chapter chapter = SectionRows.Begin(string.Empty, out font, out tabs);
        SectionRows.Add(chapter, data.Frame.TechnicalInfoOptions, font, tabs);
        document.Add(chapter);
    }
}

/// <summary>The layout the four section writers above share.</summary>
internal static class SectionRows
{
    /// <summary>A chapter opened by the title in bold; rows are label, value and unit at two tabs.</summary>
    public static Chapter Begin(string title, out Font font, out RtfTabGroup tabs)
    {
        font = new Font(ReportContext.BaseFont, 9f);
        tabs = new RtfTabGroup();
        tabs.Add(new RtfTab(250f, RtfTab.TAB_LEFT_ALIGN));
        tabs.Add(new RtfTab(380f, RtfTab.TAB_LEFT_ALIGN));
        Chapter chapter = new Chapter(1);
        if (!string.IsNullOrEmpty(title))
            chapter.Add(new Paragraph(title, new Font(ReportContext.BaseFont, 10f, Font.BOLD)));
        return chapter;
    }

    /// <summary>One tabbed line per row, text 2301 before every value, in the order they were added.</summary>
    public static void Add<TKey>(Chapter chapter, Dictionary<TKey, string[]> rows, Font font, RtfTabGroup tabs)
    {
        foreach (TKey key in rows.Keys)
            chapter.Add(rows.ToParagraphWithLeading(key, StringTable.GetText2(2301), font, tabs, StringTable.GetText2(2301)));
    }
}
