/*
 * Draws a sketch made of a bitmap diagram with a grid of measurements beneath it. When drawing is
 * suspended, a table is also drawn at the bottom. DrawSketch first calls drawSketch without
 * drawing, only to measure the grid. It then places the diagram near the top and calls drawSketch
 * again to draw the grid centred under the diagram. Every grid value is worked out in meters and
 * converted to the renderer's display unit only when it is formatted.
 */
using System;
using System.Drawing;
using System.Linq;

public class MeasurementTableSketch : TableRenderer<SlotSet>
{
    /// <summary>
    /// Bitmap picked once in the constructor from the ground-level flag and reused on every draw.
    /// </summary>
    Bitmap Diagram;

    Measurements.Length length, diameter, diameter0, height, circum, top, bot, burriedBot, burriedTop;
    bool atGroundLevel;

    public MeasurementTableSketch(string unit, Measurements.Length length, Measurements.Length D, Measurements.Length d0, Measurements.Length height, Measurements.Length circum, Measurements.Length top, Measurements.Length bot, Measurements.Length burriedBot, Measurements.Length burriedTop, bool atGroundLevel)
    {
        // The same flag later chooses which formulas drawSketch uses for the scaled height and
        // diameter, so the picture and the numbers stay matched.
        if (atGroundLevel)
            Diagram = Sketch.Properties.Resources.ubu;
        else
            Diagram = Sketch.Properties.Resources.ubt;

        this.length = length;
        this.diameter = D;
        this.diameter0 = d0;
        this.height = height;
        this.circum = circum;
        this.top = top;
        this.bot = bot;
        this.burriedBot = burriedBot;
        this.burriedTop = burriedTop;
        this.atGroundLevel = atGroundLevel;
    }

    /// <summary>
    /// Runs once, before the first instance is created or a static member is used, so the resolver
    /// is registered before any resources are loaded.
    /// </summary>
    static MeasurementTableSketch()
    {
        CachedAssemblyResolver.RegisterResolver();
    }

    protected override void DrawSketch(Graphics g, Rectangle r)
    {
        SizeF tableSize = new SizeF();
        Rectangle diagramArea = r;

        if (SketchRenderer.IsDrawingSuspended)
        {
            // The table's size is needed now so it can be pinned to the bottom edge once the
            // diagram and grid are drawn.
            tableSize = MeasureTable(g);
            diagramArea.Height -= (int)tableSize.Height;
        }

        float rowsWidth, rowsHeight;
        // Measuring pass: with drawRows false nothing is drawn and the start point is ignored, but
        // the grid width is returned so the grid can be centred.
        drawSketch(g, new PointF(0, 0), false, out rowsWidth, out rowsHeight);

        diagramArea = GetDiagramRectangle(diagramArea.Width, diagramArea.Height, Diagram);
        g.DrawImage(Diagram, diagramArea);

        Size sketchSize = SketchSize;
        // Centres the grid horizontally, e.g. sketch width 800 and grid width 620 give left = 90.
        float left = (sketchSize.Width - rowsWidth) / 2;
        int rowsTop = diagramArea.Bottom;
        drawSketch(g, new PointF(left, rowsTop), true, out rowsWidth, out rowsHeight);

        if (SketchRenderer.IsDrawingSuspended)
        {
            Size size = SketchSize;
            float tableLeft = (size.Width - tableSize.Width) / 2;
            float tableTop = size.Height - tableSize.Height;
            DrawTable(new Point((int)tableLeft, (int)tableTop), g);
        }
    }

    private void drawSketch(Graphics g, PointF startPoint, bool drawRows, out float rowsWidth, out float rowsHeight)
    {
        string entryFontStyle = SketchRenderer.ResolveFont(true).Name;
        Font entryFont = new Font(entryFontStyle, 14, FontStyle.Bold);
        string unitLabel = Measurements.Measurement<Measurements.LengthType, Measurements.Length>.ToString(SketchRenderer.MeasurementUnit);

        // Row 0 holds the nine labels, row 1 the unit name repeated, and row 2 the values, one
        // column per measurement.
        string[][] rows = new string[3][];
        rows[0] = new string[] { StringTable.tne(110892), StringTable.tne(110896), StringTable.tne(83175), StringTable.tne(10225), StringTable.tne(12526), StringTable.tne(12512), StringTable.tne(110898), StringTable.tne(110900), StringTable.tne(95771) };
        rows[1] = new string[] { unitLabel, unitLabel, unitLabel, unitLabel, unitLabel, unitLabel, unitLabel, unitLabel, unitLabel };
        rows[2] = new string[9];

        Measurements.Length scaledHeight, scaledDiameter;
        if (this.atGroundLevel)
        {
            // Ground level example: length 14 m gives a scaled height of 2 m; bot 1 m and height
            // 0.5 m give a scaled diameter of 1 + 2·0.5 = 2 m.
            scaledHeight = new Measurements.Length(Measurements.LengthType.Meter, length.Convert(Measurements.LengthType.Meter) / 7.0);
            scaledDiameter = new Measurements.Length(Measurements.LengthType.Meter, bot.Convert(Measurements.LengthType.Meter) + 2.0 * height.Convert(Measurements.LengthType.Meter));
        }
        else
        {
            scaledHeight = new Measurements.Length(Measurements.LengthType.Meter, length.Convert(Measurements.LengthType.Meter) / 3.0);
            // Non-ground example: length 9 m gives 3 m; bot 1 m and burriedBot 0.5 m give 1 +
            // 2·(0.8·0.5) = 1.8 m.
            scaledDiameter = new Measurements.Length(Measurements.LengthType.Meter, bot.Convert(Measurements.LengthType.Meter) + 2.0 * (0.8 * burriedBot.Convert(Measurements.LengthType.Meter)));
        }
        Measurements.Length totalHeight = new Measurements.Length(Measurements.LengthType.Meter, diameter.Convert(Measurements.LengthType.Meter) + burriedTop.Convert(Measurements.LengthType.Meter));
        // With a diameter of 0.8 m, topLength is 0.5 m and botLength (next line) is 0.88 m.
        Measurements.Length topLength = new Measurements.Length(Measurements.LengthType.Meter, 5.0 * diameter.Convert(Measurements.LengthType.Meter) / 8.0);
        Measurements.Length botLength = new Measurements.Length(Measurements.LengthType.Meter, 1.1 * diameter.Convert(Measurements.LengthType.Meter));
        Measurements.Length circumTotal = new Measurements.Length(Measurements.LengthType.Meter, circum.Convert(Measurements.LengthType.Meter) + burriedTop.Convert(Measurements.LengthType.Meter));
        // burriedTotal is twice circumTotal plus bot; circumTotal already includes burriedTop.
        Measurements.Length burriedTotal = new Measurements.Length(Measurements.LengthType.Meter, 2.0 * circumTotal.Convert(Measurements.LengthType.Meter) + bot.Convert(Measurements.LengthType.Meter));

        // Every value below is passed in meters; the formatter converts it to the display unit and
        // rounds it.
        Func<double, string> format = getStringLengthDouble;
        rows[2][0] = format(diameter.Convert(Measurements.LengthType.Meter));
        rows[2][1] = format(scaledHeight.Convert(Measurements.LengthType.Meter));
        rows[2][2] = format(totalHeight.Convert(Measurements.LengthType.Meter));
        rows[2][3] = format(topLength.Convert(Measurements.LengthType.Meter));
        rows[2][4] = format(botLength.Convert(Measurements.LengthType.Meter));
        rows[2][5] = format(bot.Convert(Measurements.LengthType.Meter));
        rows[2][6] = format(circumTotal.Convert(Measurements.LengthType.Meter));
        rows[2][7] = format(burriedTotal.Convert(Measurements.LengthType.Meter));
        rows[2][8] = format(scaledDiameter.Convert(Measurements.LengthType.Meter));

        Func<string[], float> heightOfRow = (strings) => MeasureMaxHeight(strings, g, entryFont);
        Func<string[], float> widthOfRow = (strings) => MeasureMaxWidth(strings, g, entryFont);

        // All cells share one size: the tallest and widest string in any row. The extra 10 is
        // horizontal padding.
        float rowHeight = rows.Max(heightOfRow);
        float columnWidth = rows.Max(widthOfRow);
        columnWidth += 10;

        // Both sizes come from measurement, so the measuring pass and the drawing pass report the
        // same values.
        rowsHeight = rowHeight * rows.Length;
        rowsWidth = columnWidth * rows[0].Length;

        if (drawRows)
        {
            SizeF box = new SizeF(columnWidth, rowHeight);
            PointF loc = startPoint;

            for (int line = 0; line < rows.Length; line++)
            {
                // The offset is added before each row is drawn, so the first row sits one row
                // height below startPoint, not at it.
                loc = PointF.Add(loc, new SizeF(0, rowHeight));

                for (int column = 0; column < rows[line].Length; column++)
                {
                    RectangleF cell = new RectangleF(PointF.Add(loc, new SizeF(columnWidth * column, 0)), box);
                    RectangleExtensions.DrawRectangleF(g, Pens.Black, cell);
                    // The width used for centring is measured before the text is normalised, so
                    // centring follows the raw string.
                    SizeF center = g.MeasureString(rows[line][column], entryFont);
                    float centerX = (cell.Width - center.Width) / 2;
                    // The normalised text overwrites the entry in the local rows array, which is
                    // rebuilt on every call.
                    rows[line][column] = NumberFormatter.NormalizeNumbers(rows[line][column]);
                    g.DrawString(rows[line][column], entryFont, Brushes.Black, cell.Left + centerX, cell.Top);
                }
            }
        }
    }

    private Rectangle GetDiagramRectangle(double maxWidth, double maxHeight, Bitmap diagram)
    {
        Size originalSize = diagram.Size;

        // The diagram is drawn at 90% of its pixel size whatever area is available.
        const double RATIO = .9;

        int topSpacing = 10;
        double newWidth = originalSize.Width * RATIO;
        double newHeight = originalSize.Height * RATIO;

        // Centred horizontally within the sketch width, 10 pixels below the top.
        double left = (SketchSize.Width - newWidth) / 2;

        return new Rectangle((int)left, topSpacing, (int)newWidth, (int)newHeight);
    }

    string getStringLengthDouble(double f)
    {
        // Converts meters to the renderer's unit, then rounds to NoOfDecimals before formatting.
        double fConverted = System.Math.Round(Measurements.Measurement<Measurements.LengthType, Measurements.Length>.Convert(Measurements.LengthType.Meter, SketchRenderer.MeasurementUnit, f), NoOfDecimals);

        return fConverted.ToString(StringTable.tne(109979));
    }
}
