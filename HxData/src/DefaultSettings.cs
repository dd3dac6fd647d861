/// <summary>
/// Holds three text labels, each looked up in the string table by its numeric key, and three
/// dimensions that all start at zero inches; callers can replace any of them through the public
/// setters.
/// </summary>
public class DefaultSettings : SlotSet
{
    public DefaultSettings()
    {
        FirstLabel = StringTable.Get(12526);
        SecondLabel = StringTable.Get(111090);
        ThirdLabel = StringTable.Get(111101);
        FirstDimension = new Measurement2(0f, DimensionUnit.Inches);
        SecondDimension = new Measurement2(0f, DimensionUnit.Inches);
        ThirdDimension = new Measurement2(0f, DimensionUnit.Inches);
    }

    public string FirstLabel { get; set; }

    public string SecondLabel { get; set; }

    public string ThirdLabel { get; set; }

    public Measurement2 FirstDimension { get; set; }

    public Measurement2 SecondDimension { get; set; }

    public Measurement2 ThirdDimension { get; set; }
}
