/*
 * Draws a dimension sketch. It shows one of four bitmaps, chosen when the object is built, centred
 * near the top of the sketch area. Over the lower part of the image it lays a bordered table of
 * three rows and twelve columns, holding labels, unit names and derived lengths, and it can add
 * the parameter expressions along the bottom. DrawSketch drives everything and calls
 * DrawAuxiliaryText twice: first with drawing off to learn the table's width and height, then with
 * drawing on at a position centred from that width. All length arithmetic is done in meters, and
 * DoubleToString converts each result to the current display units before it reaches the table.
 */
using System;
using Measurements;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using Sketch.Properties;

public class DimensionTableSketch : ComponentBase<ComponentBase2>
{
   #region Private fields

   /// <summary>
   /// Bitmap picked by the constructor from the two flags; DrawSketch scales it to 98% of its size
   /// and centres it horizontally.
   /// </summary>
   private Bitmap Sketch;
   /// <summary>
   /// Input lengths are kept in whatever units they arrive in; DrawAuxiliaryText converts each one
   /// to meters before deriving the table values.
   /// </summary>
   private Length Projection;
   private Length Span;
   private Length Rise;
   private Length Width;
   private Length AddedWidth;
   private Length AddedHeight;
   private Length HorizSpacing;
   private Length VertSpacing;

   #endregion

   #region Constructors

   public DimensionTableSketch(Length Projection, Length Span, Length Rise, Length Width, Length AddedWidth, Length AddedHeight, Length HorizSpacing, Length VertSpacing, Boolean drawShade, Boolean drawCenteredWindow)
      : base()
   {
      // The two flags select one of four resource bitmaps, one per combination; the lengths play
      // no part in the choice.
      if (drawShade)
      {
         if (drawCenteredWindow)
         {
            Sketch = Resources.tsf;
         }
         else
         {
            Sketch = Resources.tsh;
         }
      }
      else if (drawCenteredWindow)
      {
         Sketch = Resources.tsg;
      }
      else
      {
         Sketch = Resources.tsi;
      }
      this.Projection = Projection;
      this.Span = Span;
      this.Rise = Rise;
      this.Width = Width;
      this.AddedWidth = AddedWidth;
      this.AddedHeight = AddedHeight;
      this.HorizSpacing = HorizSpacing;
      this.VertSpacing = VertSpacing;
   }

   #endregion

   #region Protected methods

   protected override void DrawSketch(Graphics g, Rectangle r)
   {
      float x = 0, y = 0;
      Size size;
      SizeF expressionSize = new SizeF();
      Rectangle sketchAreaRect;
      Rectangle sketchBounds;

      sketchAreaRect = r;

      // The expression block's height is taken off the area first, so the rectangle passed to
      // GetImageBounds excludes it.
      if (ShowParameters)
      {
         expressionSize = DrawExpressions(g);
         sketchAreaRect.Height -= (int)expressionSize.Height;
      }

      // Measuring pass: with draw false nothing is painted, and x and y receive the table's total
      // width and height.
      DrawAuxiliaryText(g, new PointF(0, 0), false, out x, out y);

      sketchBounds = GetImageBounds(sketchAreaRect.Width, sketchAreaRect.Height, Sketch);
      g.DrawImage(Sketch, sketchBounds);

      size = SketchSize;
      // Centres the table using the measured width now held in x; e.g. a 1200-wide sketch and an
      // 840-wide table give x = 180.
      x = (size.Width - x) / 2f;
      // The table is placed a fixed 270 units above the image's bottom edge, so it overlaps the
      // image; the drawing loop moves down one row height before painting the first row.
      y = sketchBounds.Bottom - 270;

      DrawAuxiliaryText(g, new PointF(x, y), true, out x, out y);

      if (ShowParameters)
      {
         size = SketchSize;

         // Centres the expressions horizontally and places them so the block ends at the bottom of
         // SketchSize.
         PointF s = new PointF((size.Width - expressionSize.Width) / 2, size.Height - expressionSize.Height);
         DrawExpressions(new Point((int)s.X, (int)s.Y), g);
      }
   }

   /// <summary>
   /// Returns the table's total size through w and h on every call, and paints the cells only when
   /// draw is true. Row 0 holds twelve labels from the string table, row 1 repeats the unit name,
   /// and row 2 holds the twelve derived lengths in the same column order.
   /// </summary>
   private void DrawAuxiliaryText(Graphics g, PointF origin, bool draw, out float w, out float h)
   {
      #region Declarations

      string _fontFamilyName = SketchBase.GetDefaultFont(true).Name;
      // Name of the current display unit, repeated under every column because every value is shown
      // in _units.
      string _base = Measurement<LengthType, Length>.ToString(_units); ;
      string[][] _result;
      Length _projection;
      Length _rise;
      Length _span;
      Length _hSpace;
      Length _vSpace;
      Length _widthEach;
      Length _addedWidth;
      Length _addedHeight;
      Length _fullAddedWidth;
      Length _offset;
      Length _midRise;
      Length _quarterRise;
      Func<double, string> FormatLength;

      Font _font;

      #endregion

      // Each derived value is computed in meters. With Rise 1.2, AddedWidth 1.0, HorizSpacing 0.1
      // and Span 2.0 (all meters), the results are midRise 0.72, addedHeight 1.44, quarterRise
      // 0.3, widthEach 0.4, addedWidth 0.8, offset 0.6, hSpace 0.2 and span 2.6.
      _vSpace = new Length(LengthType.Meter, VertSpacing.Convert(LengthType.Meter));
      _fullAddedWidth = new Length(LengthType.Meter, AddedWidth.Convert(LengthType.Meter));
      _offset = new Length(LengthType.Meter, AddedWidth.Convert(LengthType.Meter) / 2 + HorizSpacing.Convert(LengthType.Meter));
      // _addedWidth is 80% of AddedWidth; _hSpace below reads it, so this assignment must stay
      // ahead of that one.
      _addedWidth = new Length(LengthType.Meter, AddedWidth.Convert(LengthType.Meter) - 0.2 * AddedWidth.Convert(LengthType.Meter));
      _span = new Length(LengthType.Meter, Rise.Convert(LengthType.Meter) / 2 + Span.Convert(LengthType.Meter));
      _widthEach = new Length(LengthType.Meter, Rise.Convert(LengthType.Meter) / 3);
      _midRise = new Length(LengthType.Meter, Rise.Convert(LengthType.Meter) / 2 + 0.1 * Rise.Convert(LengthType.Meter));
      _addedHeight = new Length(LengthType.Meter, Rise.Convert(LengthType.Meter) + 0.2 * Rise.Convert(LengthType.Meter));
      _hSpace = new Length(LengthType.Meter, (AddedWidth.Convert(LengthType.Meter) - _addedWidth.Convert(LengthType.Meter)) / 2 + HorizSpacing.Convert(LengthType.Meter));
      _rise = new Length(LengthType.Meter, Rise.Convert(LengthType.Meter));
      _projection = new Length(LengthType.Meter, Projection.Convert(LengthType.Meter));
      _quarterRise = new Length(LengthType.Meter, Rise.Convert(LengthType.Meter) / 4);
      // Every value in row 2 passes through DoubleToString, which converts meters to _units and
      // rounds.
      FormatLength = DoubleToString;

      // All three rows have twelve entries; the total width uses row 0's count for every row, so
      // the rows must stay the same length.
      _result = new String[3][]
      {
         new String[] 
            {
               StringTable.GetText2(12520), StringTable.GetText2(94314), StringTable.GetText2(81960), StringTable.GetText2(24548),
               StringTable.GetText2(2015), StringTable.GetText2(10221), StringTable.GetText2(12531), StringTable.GetText2(10219),
               StringTable.GetText2(108520), StringTable.GetText2(99951), StringTable.GetText2(36780), StringTable.GetText2(9854)
            },
            new String[12] { _base, _base, _base, _base, _base, _base, _base, _base, _base, _base, _base, _base },
            new String[12] 
            {
               FormatLength(_vSpace.Convert(LengthType.Meter)),
                  FormatLength(_fullAddedWidth.Convert(LengthType.Meter)),
                  FormatLength(_offset.Convert(LengthType.Meter)),
                  FormatLength(_addedWidth.Convert(LengthType.Meter)),
                  FormatLength(_span.Convert(LengthType.Meter)),
                  FormatLength(_widthEach.Convert(LengthType.Meter)),
                  FormatLength(_midRise.Convert(LengthType.Meter)),
                  FormatLength(_addedHeight.Convert(LengthType.Meter)),
                  FormatLength(_hSpace.Convert(LengthType.Meter)),
                  FormatLength(_rise.Convert(LengthType.Meter)),
                  FormatLength(_projection.Convert(LengthType.Meter)),
                  FormatLength(_quarterRise.Convert(LengthType.Meter))
            }
      };

      // The same bold 14-point font is used for measuring and drawing, so both passes agree on the
      // size.
      _font = new Font(_fontFamilyName, 14, FontStyle.Bold);

      // Row height is the tallest text found in any row.
      Func<String[], float> FnHeight = (items) => MeasureMaxHeight(items, g, _font);

      // Column width is the widest text found in any row.
      Func<String[], float> FnWidth = (items) => MeasureMaxWidth(items, g, _font);

      float maxHeight = _result.Max(FnHeight);

      float maxWidth = _result.Max(FnWidth);
      // Adds 10 units of padding per column. For example, widest text 70 gives 80-wide columns and
      // a 960-wide table, and a row height of 20 gives a 60-high table.
      maxWidth += 10;

      // Total height is the row height times the number of rows.
      h = maxHeight * _result.Length;

      // Total width is the column width times the number of columns.
      w = maxWidth * _result[0].Length;

      if (draw)
      {
         #region Draw Text

         // All cells share one size: the widest text in the whole table by the tallest.
         SizeF rectSize = new SizeF(maxWidth, maxHeight);

         for (int rowNo = 0; rowNo < _result.Length; rowNo++)
         {
            // x is always varying for same row as column number varies from 0 to maximum
            // no of columns in a row but y (origin.y) is same in terms of particular row
            origin = PointF.Add(origin, new SizeF(0, maxHeight));

            for (int colNo = 0; colNo < _result[rowNo].Length; colNo++)
            {
               // Column n starts n column widths to the right of the row origin.
               RectangleF colRect = new RectangleF(PointF.Add(origin, new SizeF(maxWidth * colNo, 0)), rectSize);

               // Draw Rectangle around text
               GraphicsExtensions.DrawRectangleF(g, Pens.Black, colRect);

               // Write text
               // *** Align text horiz center ***
               SizeF strWidth = g.MeasureString(
                  _result[rowNo][colNo], _font);

               // Adjust horizontal position till string center lies in the center
               // of container rectangle
               float horizPos = (colRect.Width - strWidth.Width) / 2;

               // Vertical position same for all
               int vertPos = 0;

               // Apply decimal separator settings
               _result[rowNo][colNo] = ReportFormatting.NormalizeDecimalSeparators(
                    _result[rowNo][colNo]);

               // Text is centred horizontally in its cell and drawn from the cell's top edge.
               g.DrawString(_result[rowNo][colNo], _font, Brushes.Black,
                  colRect.Left + horizPos, colRect.Top + vertPos);
            }
         }

         #endregion
      }
   }

   /// <summary>
   /// Scales the image to 98% of its pixel size, centres it horizontally within SketchSize and
   /// places it 10 units from the top; e.g. a 500×400 image in a 600-wide sketch gives (55, 10,
   /// 490, 392).
   /// </summary>
   private Rectangle GetImageBounds(double areaWidth, double areaHeight, Bitmap image)
   {
      int y;
      Size actualSize = image.Size;
      double imageWidth;
      double imageHeight;
      double x;
      Size containerSize;

      y = 10;
      imageHeight = actualSize.Height * 0.98;
      imageWidth = actualSize.Width * 0.98;

      // Calculate x to position image in center
      containerSize = SketchSize;
      x = (containerSize.Width - imageWidth) / 2;

      return new Rectangle((int)x, y, (int)imageWidth, (int)imageHeight);
   }

   /// <summary>
   /// Rounds to NoOfDecimals and formats with a string-table format; unlike DoubleToString it does
   /// no unit conversion.
   /// </summary>
   private string FloatToString(float value)
   {
      double _flagValue;

      _flagValue = Math.Round((double)value, NoOfDecimals);

      return _flagValue.ToString(StringTable.GetText2(108515));
   }

   /// <summary>
   /// Expects a value in meters: it converts it to _units, rounds to NoOfDecimals and formats it.
   /// For example, 2.6 m in a unit with 100 per meter becomes 260 before formatting.
   /// </summary>
   private string DoubleToString(double value)
   {
      double _flagDecimalValue;

      _flagDecimalValue = Math.Round(Measurement<LengthType, Length>.Convert(LengthType.Meter, _units, value),
         NoOfDecimals);

      return _flagDecimalValue.ToString(StringTable.GetText2(108522));
   }

   #endregion
}
