using System.Drawing;

namespace CustomCommon.Properties
{
    /// <summary>
    /// The menu pictures of the port grid (cut, copy, paste, delete): each is an empty 16 by 16
    /// picture, so the menu keeps its layout.
    /// Each call gives a new picture, as a resource lookup does.
    /// </summary>
    internal sealed partial class Resources
    {
        internal static Bitmap CutIcon { get { return new Bitmap(16, 16); } }
        internal static Bitmap CopyIcon { get { return new Bitmap(16, 16); } }
        internal static Bitmap PasteIcon { get { return new Bitmap(16, 16); } }
        internal static Bitmap DeleteIcon { get { return new Bitmap(16, 16); } }
    }
}
