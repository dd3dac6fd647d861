/*
 * Two SketchRenderer subclasses that draw fixed bitmap pictures onto a Graphics surface at a
 * top-left point of 100,100. LayoutSketch keeps tube and coil sizes from its constructor. When
 * drawn, it works out how many tubes fit in one row, splits the tube count into rows, and picks a
 * layout picture from the fullest row. It draws that picture with a border rectangle placed below
 * the connection bitmap's height. ModelImageSketch picks one image in its constructor from style,
 * product kind and production location, and draws a 1700 by 1200 copy of it.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

/// <summary>
/// Holds coil and tube sizes plus the chosen connection bitmaps; only DrawSketch reads them, and no
/// shown code changes them after construction.
/// </summary>
public class LayoutSketch : SketchRenderer
{
    private double tubeHeight;
    private double tubeWidth;
    private double coilHeight;
    private double coilWidth;
    private double exteriorBend;
    private int tubeCount;
    private bool returnBends;
    private Bitmap ecoRight;
    private Bitmap ecoLeft;
    private Bitmap dim;
    private bool drawSketch;
    /// <summary>
    /// Stores the sizes as given. leftEndConnection alone picks the dim bitmap, and style 1 to 5
    /// picks the left and right bitmap pair. The right bitmap for a style is the same on both
    /// sides, and only the left one changes with the connection end. Any other style leaves both
    /// null, while dim is still set.
    /// </summary>
    public LayoutSketch(double tubeHeight, double tubeWidth, double coilHeight, double coilWidth,
        double extbend, int tubeCount, bool returnBends, bool leftEndConnection, int style)
    {
        this.tubeHeight = tubeHeight;
        this.tubeWidth = tubeWidth;
        this.coilWidth = coilWidth;
        this.coilHeight = coilHeight;
        this.exteriorBend = extbend;
        this.tubeCount = tubeCount;
        this.returnBends = returnBends;
        if (leftEndConnection)
        {
            dim = Sketch.Properties.Resources.ecoconnleft;
            switch (style)
            {
                case 1:
                    ecoLeft = Sketch.Properties.Resources.ecoLeftConn1;
                    ecoRight = Sketch.Properties.Resources.ecoRight1;
                    break;
                case 2:
                    ecoLeft = Sketch.Properties.Resources.ecoLeftConn2;
                    ecoRight = Sketch.Properties.Resources.ecoRight2;
                    break;
                case 3:
                    ecoLeft = Sketch.Properties.Resources.ecoLeftConn3;
                    ecoRight = Sketch.Properties.Resources.ecoRight3;
                    break;
                case 4:
                    ecoLeft = Sketch.Properties.Resources.ecoLeftConn4;
                    ecoRight = Sketch.Properties.Resources.ecoRight4;
                    break;
                case 5:
                    ecoLeft = Sketch.Properties.Resources.ecoLeftConn5;
                    ecoRight = Sketch.Properties.Resources.ecoRight5;
                    break;
            }
        }
        else
        {
            dim = Sketch.Properties.Resources.ecoconn;
            switch (style)
            {
                case 1:
                    ecoLeft = Sketch.Properties.Resources.ecoLeft1;
                    ecoRight = Sketch.Properties.Resources.ecoRight1;
                    break;
                case 2:
                    ecoLeft = Sketch.Properties.Resources.ecoLeft2;
                    ecoRight = Sketch.Properties.Resources.ecoRight2;
                    break;
                case 3:
                    ecoLeft = Sketch.Properties.Resources.ecoLeft3;
                    ecoRight = Sketch.Properties.Resources.ecoRight3;
                    break;
                case 4:
                    ecoLeft = Sketch.Properties.Resources.ecoLeft4;
                    ecoRight = Sketch.Properties.Resources.ecoRight4;
                    break;
                case 5:
                    ecoLeft = Sketch.Properties.Resources.ecoLeft5;
                    ecoRight = Sketch.Properties.Resources.ecoRight5;
                    break;
            }
        }
    }
    /// <summary>
    /// Picks the same bitmaps as the other constructor, but returnBends is always set to true here,
    /// so DrawSketch always goes on to draw. drawSketch true later forces the four-per-row picture.
    /// </summary>
    public LayoutSketch(double tubeHeight, double tubeWidth, double coilHeight, double coilWidth,
        double extbend, int tubeCount, bool returnBends, bool leftEndConnection, 
        int style, bool drawSketch)
    {
        this.tubeHeight = tubeHeight;
        this.tubeWidth = tubeWidth;
        this.coilWidth = coilWidth;
        this.coilHeight = coilHeight;
        this.exteriorBend = extbend;
        this.tubeCount = tubeCount;
        this.returnBends = true;
        this.drawSketch = drawSketch;
        if (leftEndConnection)
        {
            dim = Sketch.Properties.Resources.ecoconnleft;
            switch (style)
            {
                case 1:
                    ecoLeft = Sketch.Properties.Resources.ecoLeftConn1;
                    ecoRight = Sketch.Properties.Resources.ecoRight1;
                    break;
                case 2:
                    ecoLeft = Sketch.Properties.Resources.ecoLeftConn2;
                    ecoRight = Sketch.Properties.Resources.ecoRight2;
                    break;
                case 3:
                    ecoLeft = Sketch.Properties.Resources.ecoLeftConn3;
                    ecoRight = Sketch.Properties.Resources.ecoRight3;
                    break;
                case 4:
                    ecoLeft = Sketch.Properties.Resources.ecoLeftConn4;
                    ecoRight = Sketch.Properties.Resources.ecoRight4;
                    break;
                case 5:
                    ecoLeft = Sketch.Properties.Resources.ecoLeftConn5;
                    ecoRight = Sketch.Properties.Resources.ecoRight5;
                    break;
            }
        }
        else
        {
            dim = Sketch.Properties.Resources.ecoconn;
            switch (style)
            {
                case 1:
                    ecoLeft = Sketch.Properties.Resources.ecoLeft1;
                    ecoRight = Sketch.Properties.Resources.ecoRight1;
                    break;
                case 2:
                    ecoLeft = Sketch.Properties.Resources.ecoLeft2;
                    ecoRight = Sketch.Properties.Resources.ecoRight2;
                    break;
                case 3:
                    ecoLeft = Sketch.Properties.Resources.ecoLeft3;
                    ecoRight = Sketch.Properties.Resources.ecoRight3;
                    break;
                case 4:
                    ecoLeft = Sketch.Properties.Resources.ecoLeft4;
                    ecoRight = Sketch.Properties.Resources.ecoRight4;
                    break;
                case 5:
                    ecoLeft = Sketch.Properties.Resources.ecoLeft5;
                    ecoRight = Sketch.Properties.Resources.ecoRight5;
                    break;
            }
        }
    }
    /// <summary>
    /// The area starts at x 100, 20 pixels below y 100 plus dim's height, and is 180 narrower than
    /// r. Example: r 1000 by 800 with dim 200 high gives area (100, 320, 820, 420). With
    /// returnBends false, nothing at all is drawn.
    /// </summary>
    protected override void DrawSketch(Graphics g, Rectangle r)
    {
        int x = 100;
        int y = 100;
        Rectangle area = new Rectangle(x, y + dim.Height + 20, r.Width - 180, r.Height - y - dim.Height - 80);
        if (!returnBends)
            return;
        DrawSketch35(g, x, area);
    }
    /// <summary>
    /// Draws the border around area, then a layout picture chosen by tubes per row, sized 1700 by
    /// 1200 at (x, 100); the picture is not fitted into area.
    /// </summary>
    private void DrawSketch35(Graphics g, int x, Rectangle area)
    {
        Bitmap ecoBit = null;
        // π times tubeHeight is the width budget for one row. Example: tubeHeight 10 gives about
        // 31.42.
        double pi = Math.PI * tubeHeight;
        double scale;
        int y;
        double spacing;              //gap between tubes
        double rowWidthLimit = 0;    //tubes that fit in one row
        int tube;                    //counter for number of tubes in row
        double rows;                 //number of rows of tubes in coil
        int[,] matrix;
        int row;                     //counter for tube rows
        int row1Tubes;               //tubes still to place
        int tempTubes;               //room left in current row
        double maxCount = -1;
        int maxTubes = 0;            //max tubes per row
        int tubesPerRow = 0;         //tubes per row used to pick the picture

        // For any nonzero tubeHeight this is always 1/π, since pi already contains tubeHeight.
        scale = tubeHeight / pi;
        y = 100;
        Measurements.Measurement<Measurements.LengthType, Measurements.Length>.Convert(Measurements.LengthType.Inch, Measurements.LengthType.Foot, tubeHeight);
        spacing = 1.5;
        g.DrawRectangle(Pens.Black, area);
        Convert.ToInt32(area.Width * scale);
        // Finds the first tube count whose widths plus a 1.5 gap per tube exceed pi; one fewer,
        // but at least one, fits in a row. Example: tubeHeight 10 gives pi ≈ 31.42, and coilWidth
        // 6 gives 7.5 per tube, so 5 tubes need 37.5 and rowWidthLimit is 4. It stays 0 if no
        // count up to 1000 exceeds pi.
        for (tube = 1; tube <= 1000; tube++)
        {
            if (tube * coilWidth + spacing * tube > pi)
            {
                rowWidthLimit = Math.Max(1, tube - 1);
                break;
            }
        }

        rows = 0.0;
        // rowWidthLimit is a double, so the division is not integer division. Example: 9 tubes
        // with limit 4 gives 2.25, so 3 rows. When the limit equals tubeCount, the else branch
        // gives exactly 1 row.
        if (rowWidthLimit > tubeCount)
        {
            rows = 1.0;
        }
        else
        {
            rows = Math.Ceiling((double)Convert.ToSingle(tubeCount / rowWidthLimit));
        }
        // One column per row, holding the number of tubes placed in that row, all starting at
        // zero.
        matrix = new int[(int)rows, 1];
        // Fills rows in order, each up to rowWidthLimit tubes, until none are left. Example: 9
        // tubes with limit 4 fills 4, 4, 1. The do-while puts at least one tube in every row it
        // visits.
        row1Tubes = tubeCount;
        for (row = 0; row < rows; row++)
        {
            tempTubes = (int)rowWidthLimit;
            do
            {
                matrix[row, 0] = matrix[row, 0] + 1;
                tempTubes--;
                row1Tubes--;
            } while (row1Tubes != 0 && (matrix[row, 0] < rowWidthLimit && tempTubes > 0));
            if (row1Tubes == 0)
            {
                break;
            }
        }
        // tubesPerRow takes the running maximum only at the start of the next pass, so the last
        // row never raises it. Because the fill leaves the last row no fuller than earlier ones,
        // it still ends at the largest count. Example 4, 4, 1: pass 0 sets maxTubes 4, and pass 1
        // copies it to tubesPerRow.
        for (int i = 0; i < rows; i++)
        {
            if (maxTubes > 0 && maxTubes > tubesPerRow)
                tubesPerRow = maxTubes;
            for (int j = 0; j < 1; j++)
                if (matrix[i, j] > maxCount)
                {
                    maxCount = matrix[i, j];
                    maxTubes = (int)maxCount;
                }
        }
        // With a single row the loop above never copies maxTubes, so it is copied here instead.
        if (rows == 1.0 && maxTubes > 0)
            tubesPerRow = maxTubes;
        // drawSketch overrides whatever the rows gave, so the four-per-row picture is always used.
        if (drawSketch)
            tubesPerRow = 4;
        // Counts 1 and 2 share one picture, and 3 to 7 each have their own. Zero or anything above
        // 7 leaves ecoBit null, which selects the general picture below.
        switch (tubesPerRow)
        {
            case 1:
            case 2:
                ecoBit = new Bitmap(Sketch.Properties.Resources.dxf1, 1700, 1200);
                break;
            case 3:
                ecoBit = new Bitmap(Sketch.Properties.Resources.dxf3, 1700, 1200);
                break;
            case 4:
                ecoBit = new Bitmap(Sketch.Properties.Resources.dxf4, 1700, 1200);
                break;
            case 5:
                ecoBit = new Bitmap(Sketch.Properties.Resources.dxf5, 1700, 1200);
                break;
            case 6:
                ecoBit = new Bitmap(Sketch.Properties.Resources.dxf6, 1700, 1200);
                break;
            case 7:
                ecoBit = new Bitmap(Sketch.Properties.Resources.dxf7, 1700, 1200);
                break;
        }
        if (ecoBit == null)
        {
            ecoBit = new Bitmap(Sketch.Properties.Resources.dxf, 1700, 1200);
        }
        // A new scaled bitmap is made on every call and disposed right after drawing.
        g.DrawImage(ecoBit, x, y);
        ecoBit.Dispose();
    }
}
/// <summary>
/// Draws one dimension image chosen once at construction; it keeps no sizes and does no layout
/// work.
/// </summary>
public class ModelImageSketch : SketchRenderer
{
    private Bitmap dim;
    /// <summary>
    /// Econocoil products pick from one of two image sets, split by whether the production location
    /// equals WichitaFalls; other products use a third set. Style 1 to 5 picks within the set, and
    /// any other style leaves dim null.
    /// </summary>
    public ModelImageSketch(int style, bool isEconocoil, HxData.Model.ProductionLocation productionLocation)
    {
        if (isEconocoil)
        {
            if (productionLocation.Location.Equals(HxData.Model.ProductionLocations.WichitaFalls))
            {
                switch (style)
                {
                    case 1:
                        dim = (Sketch.Properties.Resources.wldin1);
                        break;
                    case 2:
                        dim = (Sketch.Properties.Resources.wldin2);
                        break;
                    case 3:
                        dim = (Sketch.Properties.Resources.wldin3);
                        break;
                    case 4:
                        dim = (Sketch.Properties.Resources.wldin4);
                        break;
                    case 5:
                        dim = (Sketch.Properties.Resources.wldin5);
                        break;
                }
            }
            else
            {
                switch (style)
                {
                    case 1:
                        dim = (Sketch.Properties.Resources.whdin1);
                        break;
                    case 2:
                        dim = (Sketch.Properties.Resources.whdin2);
                        break;
                    case 3:
                        dim = (Sketch.Properties.Resources.whdin3);
                        break;
                    case 4:
                        dim = (Sketch.Properties.Resources.whdin4);
                        break;
                    case 5:
                        dim = (Sketch.Properties.Resources.whdin5);
                        break;
                }
            }
        }
        else
        {
            switch (style)
            {
                case 1:
                    dim = (Sketch.Properties.Resources.din1);
                    break;
                case 2:
                    dim = (Sketch.Properties.Resources.din2);
                    break;
                case 3:
                    dim = (Sketch.Properties.Resources.din3);
                    break;
                case 4:
                    dim = (Sketch.Properties.Resources.din4);
                    break;
                case 5:
                    dim = (Sketch.Properties.Resources.din5);
                    break;
            }
        }
    }
    /// <summary>
    /// r is not used. The image is always scaled to 1700 by 1200 at 100,100, and the using block
    /// disposes the scaled copy but not dim.
    /// </summary>
    protected override void DrawSketch(Graphics g, Rectangle r)
    {
        int left = 100;
        int j = 100;
        using (Bitmap image = new Bitmap(dim, 1700, 1200))
        {
            g.DrawImage(image, left, j);
        }
    }
}
