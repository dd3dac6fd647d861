using System.Drawing;

namespace CustomCommon.Properties
{
    /// <summary>
    /// The close-button picture of the drop-down title bars (CloseIconControl draws CloseIcon,
    /// TitleBarDropDown DropDownCloseIcon). Resources.resx holds no such picture: each is a plain
    /// cross, made anew on each call as a resource lookup does.
    /// </summary>
    internal sealed partial class Resources
    {
        internal static Bitmap CloseIcon { get { return CloseCross(); } }
        internal static Bitmap DropDownCloseIcon { get { return CloseCross(); } }

        private static Bitmap CloseCross()
        {
            Bitmap picture = new Bitmap(16, 16);
            using (Graphics g = Graphics.FromImage(picture))
            using (Pen pen = new Pen(Color.Black, 2f))
            {
                g.DrawLine(pen, 3, 3, 12, 12);
                g.DrawLine(pen, 12, 3, 3, 12);
            }
            return picture;
        }
    }
}
