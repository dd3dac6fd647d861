/*
 * Builds a printable sketch of a tube panel: an image chosen from bundled resources plus a
 * three-row table of its dimensions, weight and, for multi-panel layouts, a layout code. The
 * constructor derives every size, the table text and the image once, storing sizes in inches.
 * DrawSketch later places the image and calls DrawTable twice: once only to measure the table,
 * then again to draw it centred. FormatNumber rounds and formats each numeric cell.
 */
using System;
using System.Linq;
using System.Drawing;

/// <summary>
/// Sizes are kept in inches and converted to the display unit only when the table is built.
/// </summary>
public class PanelSketch : ComponentBase<ComponentBase2> {
	private System.Drawing.Bitmap panelImage;
	private System.Drawing.Bitmap tableImage;
	private Dimension dimension1;
	private Dimension dimension2;
	private Dimension dimension3;
	private Dimension dimension4;
	private int panelColumns;
	private int panelRows;
	private bool initialized;
	private float totalWidth;
	private float panelWeight;
	/// <summary>
	/// Fixed depth in inches, shown as-is in the table after unit conversion.
	/// </summary>
	private float depth = 4f;
	private float panelHeight;
	private string title = "";
	private int tubeCount;
	private string combination = "";
	private Measurements.MassType massType;
	
	public PanelSketch(string model, Measurements.Length edge, float pitch, string side, int columns, int rows, int tubes, float rating, Measurements.Mass mass, Measurements.MassType massUnit) {
		float gap = default(float);
		initialized = true;
		gap = 0F;
		this.massType = massUnit;
		// Pitch arrives in millimetres and is converted so it adds up with the inch gap and edge
		// values below.
		pitch = (float)Measurements.Measurement<Measurements.LengthType, Measurements.Length>.Convert(Measurements.LengthType.MilliMeter, Measurements.LengthType.Inch, pitch);
		this.tubeCount = tubes;
		this.panelColumns = columns;
		this.panelRows = rows;
		title = string.Format(StringTable.GetText2(108391), rating);
		if (side == StringTable.GetText2(87397)) {
			gap = 0.05F;
		}
		else {
			gap = 0.063F;
		}
		string[] parts = model.Split('-');
		// Width is tubes times pitch, plus the gaps between adjacent tubes, plus an edge on each
		// side. For example, 10 tubes at 25.4 mm (1 in) pitch, a 0.05 gap and a 1 in edge give 10
		// + 9×0.05 + 2 = 12.45 in.
		this.totalWidth = tubes * pitch + (tubes - 1) * gap + 2F * (float)edge.Convert(Measurements.LengthType.Inch);
		// The model string must contain at least one '-', or parts[1] throws.
		if (parts[1] == StringTable.GetText2(108401)) {
			this.panelHeight = 24F;
		}
		else {
			this.panelHeight = 12F;
		}
		
		this.panelWeight = (float)mass.Convert(massUnit);
		// Picks one of eight codes: columns odd or even, times rows odd or even, times at most 28
		// tubes or more. Exactly one branch matches, because the four parity tests cover every
		// case.
		if (columns % 2 != 0 & rows % 2 != 0) {
			//1,1
			if (tubes <= 28) {
				combination = StringTable.GetText2(108405);
			}
			else {
				combination = StringTable.GetText2(108413);
			}
		}
		else if (columns % 2 != 0 & rows % 2 == 0) {
			//1,2
			if (tubes <= 28) {
				combination = StringTable.GetText2(108421);
			}
			else {
				combination = StringTable.GetText2(108429);
			}
		}
		else if (columns % 2 == 0 & rows % 2 != 0) {
			//2,1
			if (tubes <= 28) {
				combination = StringTable.GetText2(108437);
			}
			else {
				combination = StringTable.GetText2(108445);
			}
		}
		else if (columns % 2 == 0 & rows % 2 == 0) {
			//2,2
			if (tubes <= 28) {
				combination = StringTable.GetText2(108453);
			}
			else {
				combination = StringTable.GetText2(108461);
			}
		}
		
		// Layouts with more than one column or row pick their image by tube count alone. A single
		// panel's image depends on its height and on an exact float comparison of rating.
		if (columns > 1 | rows > 1) {
			if (tubes > 28) {
				this.panelImage = Sketch.Properties.Resources.tsj;
			} else {
				this.panelImage = Sketch.Properties.Resources.tsk;
			}
		}
		else {
			// panelHeight is only ever 12 or 24, so one of these branches is always taken for a
			// single panel.
			if (this.panelHeight == 12) {
				if (rating == 3) {
					this.panelImage = Sketch.Properties.Resources.tsm;
				}
				else {
					this.panelImage = Sketch.Properties.Resources.tsl;
				}
				
			} else if (this.panelHeight == 24) {
				if (rating == 6) {
					this.panelImage = Sketch.Properties.Resources.tso;
				}
				else {
					this.panelImage = Sketch.Properties.Resources.tsn;
				}
				
			}
			
		}
	}
	
	/// <summary>
	/// Positions are fixed canvas pixels. A 1×1 panel at 24 in height is drawn lower to make room
	/// for the taller image.
	/// </summary>
	protected override void DrawSketch(Graphics g, Rectangle r) {
		int imageTop = 100;
		int imageLeft = 200;
		int noteX = 500;
		int tableTop = 800;
		int noteY = 1000;
		
		if (this.panelColumns == 1 && this.panelRows == 1) {
			imageLeft = 200;
			if (this.panelHeight == 24F) {
				imageTop = 200;
			}
		}
		else {
			imageLeft = 350;
		}
		
		g.DrawImage(this.panelImage, imageLeft, imageTop);
		
		float w = default(float);
		float h = default(float);
		
		// This first pass has draw set to false, so it only measures the table. The width it
		// returns centres the table horizontally on the canvas.
		this.DrawTable(g, new PointF(0, 0), false, out w, out h);
		
		float x = (this.CanvasSize.Width - w) / 2;
		
		this.DrawTable(g, new PointF(x, tableTop), true, out w, out h);
		this.DrawFooter(new Point(noteX, noteY), g);
	}
	
	private void DrawTable(Graphics g, PointF origin, bool draw, out float width, out float height) {
		// With draw set to false, nothing is painted. Only width and height are set, so callers
		// can lay out the table before drawing it.
		Font font = new Font(SketchBase.ResolveFont(true).Name, 14, FontStyle.Bold);
		string lengthUnit = Measurements.Measurement<Measurements.LengthType, Measurements.Length>.ToString(Units);
		string massUnit = Measurements.Measurement<Measurements.MassType, Measurements.Mass>.ToString(this.massType);
		// Row 0 holds headers, row 1 holds unit labels and row 2 holds values. Inch values pass
		// through convert into the current display unit.
		string[][] cells = new string[3][];
		
		Func<float, string> format = this.FormatNumber;
		Func<float, string> convert = delegate(float value) {
			return format((float)Measurements.Measurement<Measurements.LengthType, Measurements.Length>.Convert(Measurements.LengthType.Inch, Units, value));
		};
		Func<string[], float> measureWidth = delegate(string[] row) { return this.MeasureMaxWidth(row, g, font); };
		Func<string[], float> measureHeight = delegate(string[] row) { return this.MeasureMaxHeight(row, g, font); };
		
		if (this.panelColumns == 1 & this.panelRows == 1) {
			cells[0] = new string[] { StringTable.GetText2(108469), StringTable.GetText2(33743), StringTable.GetText2(25683), StringTable.GetText2(8039), StringTable.GetText2(8032), StringTable.GetText2(108482) };
			cells[1] = new string[] { "", "", lengthUnit, lengthUnit, lengthUnit, massUnit };
			cells[2] = new string[] { this.title, format(this.tubeCount), convert(this.panelHeight), convert(this.depth), convert(this.totalWidth), format(this.panelWeight) };
		} else {
			cells[0] = new string[] { StringTable.GetText2(108469), StringTable.GetText2(33743), StringTable.GetText2(25683), StringTable.GetText2(8039), StringTable.GetText2(8032), StringTable.GetText2(108482), StringTable.GetText2(108497) };
			cells[1] = new string[] { "", "", lengthUnit, lengthUnit, lengthUnit, massUnit, "" };
			cells[2] = new string[] { this.title, format(this.tubeCount), convert(this.panelHeight), convert(this.depth), convert(this.totalWidth), format(this.panelWeight), this.combination };
		}
		
		// Every cell gets the widest and tallest size found in any row, so all columns are equal.
		// The extra 10 adds horizontal padding.
		float cellHeight = cells.Max(measureHeight);
		float cellWidth = cells.Max(measureWidth);
		cellWidth += 10;
		// These sizes cover the cell grid starting one cell height below origin.
		height = cellHeight * cells.Length;
		width = cellWidth * cells[0].Length;
		
		if (draw) {
			SizeF cellSize = new SizeF(cellWidth, cellHeight);
			for (int row = 0; row < cells.Length; row++) {
				// Origin moves down before each row, so the first row starts one cell height below
				// the given origin.
				origin = PointF.Add(origin, new SizeF(0, cellHeight));
				for (int col = 0; col < cells[row].Length; col++) {
					RectangleF cell = new RectangleF(PointF.Add(origin, new SizeF(cellWidth * col, 0)), cellSize);
					GraphicsExtensions.DrawRectangleF(g, Pens.Black, cell);
					SizeF textSize = g.MeasureString(cells[row][col], font);
					// Text is centred horizontally in its cell and aligned to the cell's top edge.
					float offsetX = (cell.Width - textSize.Width) / 2;
					float offsetY = 0;
					g.DrawString(cells[row][col], font, Brushes.Black, cell.Left + offsetX, cell.Top + offsetY);
				}
			}
		}
	}
	
	private string FormatNumber(float value) {
		double rounded = default(double);
		
		// Rounds to the configured number of decimals before formatting, so the format string
		// never sees extra digits.
		rounded = System.Math.Round(value, NoOfDecimals);
		
		return rounded.ToString(StringTable.GetText2(108515));
	}
}
