using iTextSharp.text;

/// <summary>Base of everything a report writer renders into the document.</summary>
public abstract class ContentBase
{
}

/// <summary>The PlatecoilDocument writers' base: each renders its part into the document.</summary>
public abstract class DocumentWriterBase2 : ContentBase
{
    public abstract void Render(ReportContext context, Document document, PlatecoilDocument data);
}

public abstract class DocumentWriter : DocumentWriterBase2
{
}

public abstract class ReportBase : ContentBase
{
}
