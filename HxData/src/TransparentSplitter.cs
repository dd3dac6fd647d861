/*
 * A Splitter that accepts a transparent BackColor by enabling SupportsTransparentBackColor.
 */
using System.Windows.Forms;


internal sealed class TransparentSplitter : Splitter
{

    public TransparentSplitter() : base()
    {
        SetStyle(ControlStyles.SupportsTransparentBackColor, true);
    }
}
