/*
 * Pairs a piece of text with the iTextSharp font it is drawn in; both stay null until set.
 */
using iTextSharp.text;

public class StyledText
{
    private string _text;
    private Font _runFont;

    public StyledText()
    {
    }

    public string Text
    {
        get { return _text; }
        set { _text = value; }
    }

    public Font RunFont
    {
        get { return _runFont; }
        set { _runFont = value; }
    }
}
