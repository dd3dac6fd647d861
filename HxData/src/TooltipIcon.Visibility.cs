internal sealed partial class TooltipIcon
{
    /// <summary>How the tip glyph is drawn: Visible in black, Hidden in white.</summary>
    public enum Visibility
    {
        Visible,
        Hidden
    }
}
