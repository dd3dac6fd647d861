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
        internal static Bitmap tln { get { return new Bitmap(16, 16); } }
        internal static Bitmap tlm { get { return new Bitmap(16, 16); } }
        internal static Bitmap tlq { get { return new Bitmap(16, 16); } }
        internal static Bitmap tlo { get { return new Bitmap(16, 16); } }
    }
}
