/// <summary>
/// The flange's box in a sketch's nozzle table (TableRenderer draws one box a slot): the title
/// and the labelled type, size, rating and material lines, as the sketch builder fills them.
/// </summary>
public partial class FlangeSpec
{
    public string Title { get; set; }
    public string TypeLabel { get; set; }
    public string TypeText { get; set; }
    public string SizeLabel { get; set; }
    public string SizeText { get; set; }
    public string RatingLabel { get; set; }
    public string RatingText { get; set; }
    public string MaterialLabel { get; set; }
    public string MaterialText { get; set; }

    /// <summary>
    /// The box's lines, top to bottom; a value not set shows as its label alone.
    /// </summary>
    public string[] GetLiteral()
    {
        return new[]
        {
            Title ?? string.Empty,
            string.Concat(TypeLabel, " ", TypeText).Trim(),
            string.Concat(SizeLabel, " ", SizeText).Trim(),
            string.Concat(RatingLabel, " ", RatingText).Trim(),
            string.Concat(MaterialLabel, " ", MaterialText).Trim()
        };
    }
}
