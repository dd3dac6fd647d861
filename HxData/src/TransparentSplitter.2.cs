/*
 * Splitter that allows a transparent BackColor to be assigned.
 */
using System.Windows.Forms;

internal sealed class TransparentSplitter : Splitter
{
    public TransparentSplitter()
    {
        this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
    }
}
