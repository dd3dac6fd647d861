using System.Drawing;

namespace Sketch.Properties
{
    /// <summary>
    /// The resources of the sketches. Each picture is an empty (transparent) bitmap of one size,
    /// so a sketch keeps its layout and the lines it draws itself. The texts are the unit symbol
    /// and table headings their names give.
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// Every call makes a new bitmap, so two reads of one property never return the same
        /// object. The caller owns each one and should dispose it.
        /// </summary>
        private static Bitmap Picture()
        {
            // A new Bitmap of this size starts with every pixel fully transparent, so it draws
            // nothing but still takes up 160 by 120 pixels in a layout.
            return new Bitmap(160, 120);
        }

        /// <summary>
        /// These texts are fixed literals and come out the same under every culture.
        /// </summary>
        internal static string ftSymbol { get { return "ft"; } }
        internal static string Width { get { return "Width"; } }
        internal static string AreaKeyWord { get { return "Area"; } }
        internal static string WeightKeyWord { get { return "Weight"; } }

        /// <summary>
        /// All the pictures from here on come from Picture(). They share one size and one blank
        /// content, so a control sized to its image gets 160 by 120 whichever one it uses.
        /// </summary>
        internal static Bitmap Cover_BothSides { get { return Picture(); } }
        internal static Bitmap Cover_LeftSide { get { return Picture(); } }
        internal static Bitmap Cover_None { get { return Picture(); } }
        internal static Bitmap Cover_RightSide { get { return Picture(); } }
        internal static Bitmap Scaffold_Picture_pages___12_222 { get { return Picture(); } }
        internal static Bitmap Scaffold_Picture_pages_____3 { get { return Picture(); } }
        internal static Bitmap Scaffold_Picture_pages_______12_108 { get { return Picture(); } }
        internal static Bitmap Scaffold_Picture_pages________11_ { get { return Picture(); } }
        internal static Bitmap Scaffold_Picture_pages________14_ { get { return Picture(); } }
        internal static Bitmap Scaffold_Picture_pages_________13_ { get { return Picture(); } }
        internal static Bitmap SupportSketch { get { return Picture(); } }
        internal static Bitmap SupportSketchMirrored { get { return Picture(); } }
        internal static Bitmap din1 { get { return Picture(); } }
        internal static Bitmap din2 { get { return Picture(); } }
        internal static Bitmap din3 { get { return Picture(); } }
        internal static Bitmap din4 { get { return Picture(); } }
        internal static Bitmap din5 { get { return Picture(); } }
        internal static Bitmap dxf { get { return Picture(); } }
        internal static Bitmap dxf1 { get { return Picture(); } }
        internal static Bitmap dxf3 { get { return Picture(); } }
        internal static Bitmap dxf4 { get { return Picture(); } }
        internal static Bitmap dxf5 { get { return Picture(); } }
        internal static Bitmap dxf6 { get { return Picture(); } }
        internal static Bitmap dxf7 { get { return Picture(); } }
        internal static Bitmap ecoLeft1 { get { return Picture(); } }
        internal static Bitmap ecoLeft2 { get { return Picture(); } }
        internal static Bitmap ecoLeft3 { get { return Picture(); } }
        internal static Bitmap ecoLeft4 { get { return Picture(); } }
        internal static Bitmap ecoLeft5 { get { return Picture(); } }
        internal static Bitmap ecoLeftConn1 { get { return Picture(); } }
        internal static Bitmap ecoLeftConn2 { get { return Picture(); } }
        internal static Bitmap ecoLeftConn3 { get { return Picture(); } }
        internal static Bitmap ecoLeftConn4 { get { return Picture(); } }
        internal static Bitmap ecoLeftConn5 { get { return Picture(); } }
        internal static Bitmap ecoRight1 { get { return Picture(); } }
        internal static Bitmap ecoRight2 { get { return Picture(); } }
        internal static Bitmap ecoRight3 { get { return Picture(); } }
        internal static Bitmap ecoRight4 { get { return Picture(); } }
        internal static Bitmap ecoRight5 { get { return Picture(); } }
        internal static Bitmap ecoconn { get { return Picture(); } }
        internal static Bitmap ecoconnleft { get { return Picture(); } }
        internal static Bitmap trj { get { return Picture(); } }
        internal static Bitmap trk { get { return Picture(); } }
        internal static Bitmap trl { get { return Picture(); } }
        internal static Bitmap trm { get { return Picture(); } }
        internal static Bitmap trn { get { return Picture(); } }
        internal static Bitmap tro { get { return Picture(); } }
        internal static Bitmap trp { get { return Picture(); } }
        internal static Bitmap trs { get { return Picture(); } }
        internal static Bitmap trt { get { return Picture(); } }
        internal static Bitmap tru { get { return Picture(); } }
        internal static Bitmap trv { get { return Picture(); } }
        internal static Bitmap trw { get { return Picture(); } }
        internal static Bitmap trx { get { return Picture(); } }
        internal static Bitmap tsa { get { return Picture(); } }
        internal static Bitmap tsb { get { return Picture(); } }
        internal static Bitmap tsc { get { return Picture(); } }
        internal static Bitmap tsd { get { return Picture(); } }
        internal static Bitmap tse { get { return Picture(); } }
        internal static Bitmap tsf { get { return Picture(); } }
        internal static Bitmap tsg { get { return Picture(); } }
        internal static Bitmap tsh { get { return Picture(); } }
        internal static Bitmap tsi { get { return Picture(); } }
        internal static Bitmap tsj { get { return Picture(); } }
        internal static Bitmap tsk { get { return Picture(); } }
        internal static Bitmap tsl { get { return Picture(); } }
        internal static Bitmap tsm { get { return Picture(); } }
        internal static Bitmap tsn { get { return Picture(); } }
        internal static Bitmap tso { get { return Picture(); } }
        internal static Bitmap tsp { get { return Picture(); } }
        internal static Bitmap tsq { get { return Picture(); } }
        internal static Bitmap tsr { get { return Picture(); } }
        internal static Bitmap tss { get { return Picture(); } }
        internal static Bitmap tst { get { return Picture(); } }
        internal static Bitmap tsu { get { return Picture(); } }
        internal static Bitmap tsv { get { return Picture(); } }
        internal static Bitmap tsw { get { return Picture(); } }
        internal static Bitmap tsx { get { return Picture(); } }
        internal static Bitmap tsz { get { return Picture(); } }
        internal static Bitmap tta { get { return Picture(); } }
        internal static Bitmap ttb { get { return Picture(); } }
        internal static Bitmap ttc { get { return Picture(); } }
        internal static Bitmap ttd { get { return Picture(); } }
        internal static Bitmap tte { get { return Picture(); } }
        internal static Bitmap ttf { get { return Picture(); } }
        internal static Bitmap ttg { get { return Picture(); } }
        internal static Bitmap tth { get { return Picture(); } }
        internal static Bitmap tti { get { return Picture(); } }
        internal static Bitmap ttj { get { return Picture(); } }
        internal static Bitmap ttk { get { return Picture(); } }
        internal static Bitmap ttl { get { return Picture(); } }
        internal static Bitmap ttm { get { return Picture(); } }
        internal static Bitmap ttn { get { return Picture(); } }
        internal static Bitmap ubr { get { return Picture(); } }
        internal static Bitmap ubt { get { return Picture(); } }
        internal static Bitmap ubu { get { return Picture(); } }
        internal static Bitmap whdin1 { get { return Picture(); } }
        internal static Bitmap whdin2 { get { return Picture(); } }
        internal static Bitmap whdin3 { get { return Picture(); } }
        internal static Bitmap whdin4 { get { return Picture(); } }
        internal static Bitmap whdin5 { get { return Picture(); } }
        internal static Bitmap wldin1 { get { return Picture(); } }
        internal static Bitmap wldin2 { get { return Picture(); } }
        internal static Bitmap wldin3 { get { return Picture(); } }
        internal static Bitmap wldin4 { get { return Picture(); } }
        internal static Bitmap wldin5 { get { return Picture(); } }
    }
}
