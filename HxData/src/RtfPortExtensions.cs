using System.Collections.Generic;
using System.IO;
using System.Reflection;
using iTextSharp.text;
using iTextSharp.text.rtf.graphic;
using iTextSharp.text.rtf.headerfooter;
using iTextSharp.text.rtf.text;

/// <summary>
/// Members the report writers use on the iTextSharp classes that iTextSharp.LGPLv2.Core keeps
/// private or lacks: a tab group's tabs, a tab's position and alignment, the shape "filled" flag,
/// the header and footer distances, and an image made from a System.Drawing bitmap.
/// </summary>
public static class RtfPortExtensions
{
    private const BindingFlags Hidden = BindingFlags.Instance | BindingFlags.NonPublic;

    extension(RtfTabGroup tabGroup)
    {
        /// <summary>The tabs in the order they were added.</summary>
        public IList<RtfTab> Tabs => (IList<RtfTab>)typeof(RtfTabGroup).GetField("_tabs", Hidden).GetValue(tabGroup);
    }

    extension(RtfTab tab)
    {
        /// <summary>The tab stop in points.</summary>
        public float Position => System.Convert.ToSingle(typeof(RtfTab).GetField("_position", Hidden).GetValue(tab));

        /// <summary>One of RtfTab.TAB_*_ALIGN; 0 is left.</summary>
        public int TabAlignment => System.Convert.ToInt32(typeof(RtfTab).GetField("_type", Hidden).GetValue(tab));
    }

    extension(RtfShapeProperty)
    {
        /// <summary>The RTF shape property that turns the fill on.</summary>
        public static string PROPERTY_FILLED => "fFilled";
    }

    extension(RtfHeaderFooter headerFooter)
    {
        /// <summary>
        /// The port writes no header or footer distance: it places both inside the document's margins,
        /// which is where the callers put them, so the value is not carried.
        /// </summary>
        public float FooterBottom { set { } }

        /// <summary>See FooterBottom.</summary>
        public float HeaderTop { set { } }
    }

    extension(Image)
    {
        /// <summary>The picture encoded in the given format (the port reads only encoded bytes).</summary>
        public static Image GetInstance(System.Drawing.Image picture, System.Drawing.Imaging.ImageFormat format)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                picture.Save(stream, format);
                return Image.GetInstance(stream.ToArray());
            }
        }
    }
}

namespace iTextSharp.text
{
    /// <summary>The colours under the names the report writers use; iTextSharp.LGPLv2.Core names the class BaseColor.</summary>
    public static class Color
    {
        public static readonly BaseColor BLACK = BaseColor.Black;

        public static readonly BaseColor LIGHT_GRAY = BaseColor.LightGray;

        public static readonly BaseColor WHITE = BaseColor.White;
    }
}
