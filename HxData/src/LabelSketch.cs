/*
 * Draws a printable scaffold sketch made of a picture, a centred three-row summary table and a
 * slot table. The constructor does all the calculation up front: it converts the bay width to
 * inches, works out the total scaffold height, converts the extra load into the chosen mass unit,
 * and picks the arrangement label and the picture from the tower counts, level count, board height
 * and load percentage. DrawSketch then places these on the page, and BuildTable runs twice: first
 * to measure the table, then to draw it centred.
 */
using System;
using System.Linq;
using System.Drawing;
using Sketch.Properties;
using Measurements;

public class LabelSketch : TableRenderer<SlotSet>
{
    /// <summary>
    /// Chosen once in the constructor and drawn as-is by DrawSketch.
    /// </summary>
    private Bitmap otterScaffoldImage;     //Image of straight scaffold
    private int numberOfTowersOnLastLevel;
    private int numberOfTowersOnFirstLevel;
    /// <summary>
    /// Levels times bay width, plus a deck allowance between levels, plus two ledgers, all in
    /// inches.
    /// </summary>
    private float totalHeightOfScaffoldInInches;
    /// <summary>
    /// Held in massType units, so it matches the unit label shown in the table's mass column.
    /// </summary>
    private float extraLoadWeight;          //Extra weight added to deck for extra load
    /// <summary>
    /// Either 24 or 12, in inches, since BuildTable converts it from inches for display.
    /// </summary>
    private float heightOfBoards;
    private int noOfLevels;
    private MassType massType;
    /// <summary>
    /// In inches, like the other heights converted by formatLength in BuildTable.
    /// </summary>
    private float heightMargin = 4.0f;
    private string standardLoadPercentPSF = "";
    private string arrangementLabel = "";

    /// <param name="heightOfScaffold">Height of the scaffold from base to top.</param>
    /// <param name="ledger">Size of the ledger to be used.</param>
    /// <param name="bayWidth">The width of the bay in millimetres</param>
    /// <param name="deckType">Type of the deck to be used.</param>
    /// <param name="towersOnLastLevel">Towers to be used on Last Level</param>
    /// <param name="towersOnFirstLevel">Towers to be used on First Level</param>
    /// <param name="levels">No of levels on the scaffold.</param>
    public LabelSketch(string heightOfScaffold, Length ledger, float bayWidth, string deckType,
                                 int towersOnLastLevel, int towersOnFirstLevel, int levels, float standardLoadInPercent,
                                 Mass massOfExtraLoad, MassType massType)
    {
        float deckAllowance;
        this.massType = massType;
        // Later lengths are added in inches, so the millimetre bay width is converted first; 25.4
        // mm becomes 1 inch.
        bayWidth = (float)(Measurement<LengthType, Length>.Convert(LengthType.MilliMeter, LengthType.Inch, bayWidth));
        noOfLevels = levels;
        numberOfTowersOnLastLevel = towersOnLastLevel;
        numberOfTowersOnFirstLevel = towersOnFirstLevel;
        // Looks up a format string by key and inserts the percentage into it, producing the first
        // cell of the value row.
        standardLoadPercentPSF = String.Format(StateFormatter.Instance.Items["StandardLoadPercentPSF"], standardLoadInPercent);
        if (deckType == StringTable.GetString(88638))
        {
            deckAllowance = 0.05f;
        }
        else
        {
            deckAllowance = 0.063f;
        }
        // heightOfScaffold must contain a '-', or temp[1] throws; the text after the first dash
        // picks the board height below.
        String[] temp = heightOfScaffold.Split('-');
        double ledgerInInches = ledger.Convert(LengthType.Inch);
        // Example: 3 levels, a 1-inch bay, a 0.05 deck allowance and a 2-inch ledger give 3*1 +
        // 2*0.05 + 2*2 = 7.1 inches.
        totalHeightOfScaffoldInInches = levels * bayWidth + (levels - 1) * deckAllowance + 2 * (float)ledgerInInches;
        if (temp[1] == Resources.ftSymbol)
        {
            heightOfBoards = 24;
        }
        else
        {
            heightOfBoards = 12;
        }
        // Converted here, once, to the same massType whose unit name BuildTable prints above the
        // value.
        extraLoadWeight = (float)massOfExtraLoad.Convert(massType);
        // The four parity branches cover every combination of odd and even tower counts, so
        // arrangementLabel is always replaced; each branch then splits at 28 levels.
        if (towersOnLastLevel % 2 != 0 && towersOnFirstLevel % 2 != 0)
        {
            if (levels <= 28)
            {
                arrangementLabel = StringTable.GetString(109862);
            }
            else
            {
                arrangementLabel = StringTable.GetString(109870);
            }
        }
        else if (towersOnLastLevel % 2 != 0 && towersOnFirstLevel % 2 == 0)
        {
            if (levels <= 28)
            {
                arrangementLabel = StringTable.GetString(109878);
            }
            else
            {
                arrangementLabel = StringTable.GetString(109886);
            }
        }
        else if (towersOnLastLevel % 2 == 0 && towersOnFirstLevel % 2 != 0)
        {
            if (levels <= 28)
            {
                arrangementLabel = StringTable.GetString(109894);
            }
            else
            {
                arrangementLabel = StringTable.GetString(109902);
            }
        }
        else if (towersOnLastLevel % 2 == 0 && towersOnFirstLevel % 2 == 0)
        {
            if (levels <= 28)
            {
                arrangementLabel = StringTable.GetString(109910);
            }
            else
            {
                arrangementLabel = StringTable.GetString(109918);
            }
        }
        // More than one tower on either level picks between two pictures by level count alone;
        // otherwise board height and load percentage decide.
        if (towersOnLastLevel > 1 || towersOnFirstLevel > 1)
        {
            if (levels > 28)
            {
                otterScaffoldImage = Resources.Scaffold_Picture_pages_____3;
            }
            else
            {
                otterScaffoldImage = Resources.Scaffold_Picture_pages_________13_;
            }
        }
        else
        {
            if (heightOfBoards == 12)
            {
                // An exact float comparison, so only a percentage of exactly 3 selects this
                // picture.
                if (standardLoadInPercent == 3)
                {
                    otterScaffoldImage = Resources.Scaffold_Picture_pages________14_;
                }
                else
                {
                    otterScaffoldImage = Resources.Scaffold_Picture_pages___12_222;
                }
            }
            else
            {
                if (heightOfBoards == 24)
                {
                    // Only exactly 6 selects the first picture; any other percentage with 24-inch
                    // boards gets the second.
                    if (standardLoadInPercent == 6)
                    {
                        otterScaffoldImage = Resources.Scaffold_Picture_pages_______12_108;
                    }
                    else
                    {
                        otterScaffoldImage = Resources.Scaffold_Picture_pages________11_;
                    }
                }
            }
        }
    }
    protected override void DrawSketch(Graphics g, Rectangle r)
    {
        //Calling functions to add static portions of the sketch
        int startXPosOfImage = 200;
        // Positions are fixed page coordinates; only the picture's position depends on the tower
        // counts below.
        int startYPosOfImage = 100;
        int startXPosOfSlotTable = 500;
        int startYPositionForTable = 800;
        int startYPosOfSlotTable = 1000;
        // Exactly one tower on both levels keeps x at 200, moving down to y 200 for 24-inch
        // boards; any other count shifts the picture right to x 350.
        if (numberOfTowersOnLastLevel == 1 && numberOfTowersOnFirstLevel == 1)
        {
            if (heightOfBoards == 24)
            {
                startYPosOfImage = 200;
            }
        }
        else
        {
            startXPosOfImage = 350;
        }
        g.DrawImage(otterScaffoldImage, startXPosOfImage, startYPosOfImage);
        //Measuring size of the table and calculating the left and right margin to position it at center
        Size localSize = SketchSize;
        float tableWidth;
        float tableHeight;

        //Calling to build the table
        BuildTable(g, new PointF(0, 0), false, out tableWidth, out tableHeight);
        // Example: a 2000-wide sketch and a 1200-wide table give a left edge of 400.
        float startXPositionForTable = (localSize.Width - tableWidth) / 2;
        //Calling to print the table
        BuildTable(g, new PointF(startXPositionForTable, startYPositionForTable), true, out tableWidth, out tableHeight);
        // The slot table always goes at the fixed point (500, 1000), whatever the size of the
        // summary table.
        DrawTable(new Point(startXPosOfSlotTable, startYPosOfSlotTable), g);
    }

    /// <summary>
    /// Function to print text inside the boxes
    /// </summary>
    private void BuildTable(Graphics aGraph, PointF startPos, bool isPrint, out float tableWidth, out float tableHeight)
    {
        // Every cell, whether label, unit or value, uses the same bold 14-point font.
        string fontName = ResolveFont(true).Name;
        Font headingFont = new Font(fontName, 14, FontStyle.Bold);
        string inchIdentifier = Measurement<LengthType, Length>.ToString(MeasurementUnit);
        string poundIdentifier = Measurement<MassType, Mass>.ToString(massType);
        Func<float, string> formatter = ConvertToPreferredUnit;
        // Heights are stored in inches, so each one is converted to MeasurementUnit before it is
        // rounded and formatted.
        Func<float, string> formatLength = value =>
            formatter((float)Measurement<LengthType, Length>.Convert(LengthType.Inch, MeasurementUnit, value));
        //isPrint = false means we only measure the table.
        //isPrint = true, means we draw the boxes and print text in them.

        // The label for each property in the first row.
        var tableArray = new string[3][];
        // The same single-tower test as DrawSketch: exactly one tower on both levels gives six
        // columns, and any other count adds a seventh for the arrangement label.
        if (numberOfTowersOnLastLevel == 1 && numberOfTowersOnFirstLevel == 1)
        {
            tableArray[0] = new string[6] { Resources.Width, Resources.AreaKeyWord, Resources.WeightKeyWord, StringTable.GetString(8003), StringTable.GetString(7996), StringTable.GetString(109939) };
            tableArray[1] = new string[6] { "", "", inchIdentifier, inchIdentifier, inchIdentifier, poundIdentifier };
            tableArray[2] = new string[6] { standardLoadPercentPSF, formatter(noOfLevels), formatLength(heightOfBoards), formatLength(heightMargin), formatLength(totalHeightOfScaffoldInInches), formatter(extraLoadWeight) };
        }
        else
        {
            tableArray[0] = new string[7] { Resources.Width, Resources.AreaKeyWord, Resources.WeightKeyWord, StringTable.GetString(8003), StringTable.GetString(7996), StringTable.GetString(109939), StringTable.GetString(109954) };
            tableArray[1] = new string[7] { "", "", inchIdentifier, inchIdentifier, inchIdentifier, poundIdentifier, "" };
            tableArray[2] = new string[7] { standardLoadPercentPSF, formatter(noOfLevels), formatLength(heightOfBoards), formatLength(heightMargin), formatLength(totalHeightOfScaffoldInInches), formatter(extraLoadWeight), arrangementLabel };
        }

        // All cells share one size, the largest height and width found across the rows, so the
        // columns line up.
        float maxheight = tableArray.Max(row => MeasureMaxHeight(row, aGraph, headingFont));
        float maxWidth = tableArray.Max(row => MeasureMaxWidth(row, aGraph, headingFont));
        // 10 units of padding so the widest text does not touch the cell borders.
        maxWidth += 10;

        // Both totals are set even in the measuring pass, which is how DrawSketch learns the width
        // before drawing.
        tableHeight = maxheight * tableArray.Length;
        tableWidth = maxWidth * tableArray[0].Length;

        if (isPrint)
        {
            var cellSize = new SizeF(maxWidth, maxheight);
            for (int j = 0; j < tableArray.Length; j++)
            {
                // The offset is added before each row is drawn, so the first row starts one cell
                // height below startPos.
                startPos = PointF.Add(startPos, new SizeF(0, maxheight));
                for (int i = 0; i < tableArray[j].Length; i++)
                {
                    RectangleF rectForTable = new RectangleF(PointF.Add(startPos, new SizeF(maxWidth * i, 0)), cellSize);
                    var tableRowCellStr = tableArray[j][i];

                    RectangleExtensions.DrawRectangleF(aGraph, Pens.Black, rectForTable);
                    SizeF textSize = aGraph.MeasureString(tableRowCellStr, headingFont);
                    // Centres the text horizontally; vertically it sits at the top of the cell.
                    float leftOffset = (rectForTable.Width - textSize.Width) / 2;
                    aGraph.DrawString(tableRowCellStr, headingFont, Brushes.Black, rectForTable.Left + leftOffset, rectForTable.Top);
                }
            }
        }
    }
    /// <summary>
    /// Rounds to NoOfDecimals using Math.Round's default midpoint-to-even rule, then formats with a
    /// format string from the string table; with 2 decimals, 7.1234 becomes 7.12 and 2.125 becomes
    /// 2.12.
    /// </summary>
    private string ConvertToPreferredUnit(float UnitDependant) => Math.Round((double)UnitDependant, NoOfDecimals).ToString(StringTable.GetString(109972));
}
