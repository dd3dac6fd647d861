using iTextSharp.text;
using iTextSharp.text.pdf;

/// <summary>
/// The shared report settings the section writers read: the base font, the empty image and the
/// layout flag. ReportStyles is the same thing under the name the PlatecoilReport writers use.
/// </summary>
public partial class ReportContext
{
    public static BaseFont BaseFont = BaseFont.CreateFont(BaseFont.HELVETICA, BaseFont.CP1252, BaseFont.NOT_EMBEDDED);

    /// <summary>Stands where a report has no picture; a side image equal to it is left out.</summary>
    public static Image NoImage = Image.GetInstance(new byte[] { 0x47, 0x49, 0x46, 0x38, 0x39, 0x61, 1, 0, 1, 0, 0x80, 0, 0, 0xff, 0xff, 0xff, 0, 0, 0, 0x21, 0xf9, 4, 1, 0, 0, 0, 0, 0x2c, 0, 0, 0, 0, 1, 0, 1, 0, 0, 2, 2, 0x44, 1, 0, 0x3b });

    /// <summary>Set for the imperial page layout.</summary>
    public static bool IsImperialLayout;
}

public partial class ReportStyles : ReportContext
{
    public static BaseFont FontFamily { get { return BaseFont; } }

    public static Image EmptyImage { get { return NoImage; } }
}
