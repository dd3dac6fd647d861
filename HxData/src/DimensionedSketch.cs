/*
 * Draws a round layout sketch: a constructor picks header, item and side bitmaps from
 * primaryImages and a style of 1 to 5 and stores the dimensions. DrawSketch derives a layout
 * rectangle from the header bitmap's height and, when drawLayout is set, passes it to
 * DrawRoundLayout. DrawRoundLayout fits items around a circle of diameter length, splits itemCount
 * into rows, and picks a background bitmap from the row counts.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

public class DimensionedSketch : SketchBase
{
	private double length;

	private double width;

	private double height;

	private double itemWidth;

	private double itemHeight;

	private int itemCount;

	private bool drawLayout;

	private Bitmap itemImage;

	private Bitmap headerImage;

	private Bitmap sideImage;

	private bool fixedLayout;

	public DimensionedSketch(double length, double width, double height, double itemWidth, double itemHeight, int itemCount, bool drawLayout, bool primaryImages, int style)
	{
		this.length = length;
		// Both branches share the item bitmaps and differ only in header and side bitmaps; a style
		// outside 1 to 5 leaves itemImage and sideImage null while headerImage is still set.
		if (primaryImages)
		{
			headerImage = Sketch.Properties.Resources.trx;
			switch (style)
			{
			case 1:
				itemImage = Sketch.Properties.Resources.tsp;
				sideImage = Sketch.Properties.Resources.tsa;
				break;
			case 2:
				itemImage = Sketch.Properties.Resources.tsq;
				sideImage = Sketch.Properties.Resources.tsb;
				break;
			case 3:
				itemImage = Sketch.Properties.Resources.tsr;
				sideImage = Sketch.Properties.Resources.tsc;
				break;
			case 4:
				itemImage = Sketch.Properties.Resources.tss;
				sideImage = Sketch.Properties.Resources.tsd;
				break;
			case 5:
				itemImage = Sketch.Properties.Resources.tst;
				sideImage = Sketch.Properties.Resources.tse;
				break;
			}
		}
		else
		{
			headerImage = Sketch.Properties.Resources.tsv;
			switch (style)
			{
			case 1:
				itemImage = Sketch.Properties.Resources.tsp;
				sideImage = Sketch.Properties.Resources.trs;
				break;
			case 2:
				itemImage = Sketch.Properties.Resources.tsq;
				sideImage = Sketch.Properties.Resources.trt;
				break;
			case 3:
				itemImage = Sketch.Properties.Resources.tsr;
				sideImage = Sketch.Properties.Resources.tru;
				break;
			case 4:
				itemImage = Sketch.Properties.Resources.tss;
				sideImage = Sketch.Properties.Resources.trv;
				break;
			case 5:
				itemImage = Sketch.Properties.Resources.tst;
				sideImage = Sketch.Properties.Resources.trw;
				break;
			}
		}
		this.width = width;
		this.drawLayout = drawLayout;
		this.height = height;
		this.itemCount = itemCount;
		this.itemHeight = itemHeight;
		this.itemWidth = itemWidth;
	}

	public DimensionedSketch(double length, double width, double height, double itemWidth, double itemHeight, int itemCount, bool drawLayout, bool primaryImages, int style, bool fixedLayout)
	{
		this.length = length;
		if (primaryImages)
		{
			headerImage = Sketch.Properties.Resources.trx;
			switch (style)
			{
			case 1:
				itemImage = Sketch.Properties.Resources.tsp;
				sideImage = Sketch.Properties.Resources.tsa;
				break;
			case 2:
				itemImage = Sketch.Properties.Resources.tsq;
				sideImage = Sketch.Properties.Resources.tsb;
				break;
			case 3:
				itemImage = Sketch.Properties.Resources.tsr;
				sideImage = Sketch.Properties.Resources.tsc;
				break;
			case 4:
				itemImage = Sketch.Properties.Resources.tss;
				sideImage = Sketch.Properties.Resources.tsd;
				break;
			case 5:
				itemImage = Sketch.Properties.Resources.tst;
				sideImage = Sketch.Properties.Resources.tse;
				break;
			}
		}
		else
		{
			headerImage = Sketch.Properties.Resources.tsv;
			switch (style)
			{
			case 1:
				itemImage = Sketch.Properties.Resources.tsp;
				sideImage = Sketch.Properties.Resources.trs;
				break;
			case 2:
				itemImage = Sketch.Properties.Resources.tsq;
				sideImage = Sketch.Properties.Resources.trt;
				break;
			case 3:
				itemImage = Sketch.Properties.Resources.tsr;
				sideImage = Sketch.Properties.Resources.tru;
				break;
			case 4:
				itemImage = Sketch.Properties.Resources.tss;
				sideImage = Sketch.Properties.Resources.trv;
				break;
			case 5:
				itemImage = Sketch.Properties.Resources.tst;
				sideImage = Sketch.Properties.Resources.trw;
				break;
			}
		}
		this.width = width;
		// This overload always draws the layout and keeps fixedLayout, which pins the background
		// to the tier-4 bitmap.
		this.drawLayout = true;
		this.height = height;
		this.fixedLayout = fixedLayout;
		this.itemCount = itemCount;
		this.itemHeight = itemHeight;
		this.itemWidth = itemWidth;
	}

	protected override void DrawSketch(Graphics g, Rectangle r)
	{
		int top = 100;
		// The layout area starts 20 pixels below the header height under a 100-pixel margin; e.g.
		// r of 1900x1400 with a 50-pixel header gives a rectangle at (100,170) sized 1720x1170.
		int y = top + headerImage.Height + 20;
		Rectangle bounds = new Rectangle(100, y, r.Width - 180, r.Height - top - headerImage.Height - 80);
		if (drawLayout)
		{
			DrawRoundLayout(g, 100, bounds);
		}
	}

	private void DrawRoundLayout(Graphics graphics, int left, Rectangle bounds)
	{
		int top = 100;
		double circumference = 3.141592653589793 * length;
		graphics.DrawRectangle(Pens.Black, bounds);
		double perRow = 0.0;
		double spacing = 1.5;
		// Finds the largest count whose widths plus 1.5 spacing each fit the circumference: length
		// 100 gives about 314.16, itemWidth 20 costs 21.5 per item, 14 need 301 and 15 need 322.5,
		// so perRow is 14; if nothing overflows by 1000, perRow stays 0.
		for (double count = 1.0; count <= 1000.0; count += 1.0)
		{
			if (count * itemWidth + spacing * count > circumference)
			{
				perRow = count - 1.0;
				break;
			}
		}
		double rows = 0.0;
		// With perRow 0, rows stays 0; a row holding more than itemCount means one row, otherwise
		// rows is itemCount over perRow rounded up, e.g. 30 items at 14 give 3.
		if (perRow > 0.0)
		{
			rows = ((!(perRow > itemCount)) ? Math.Ceiling(Convert.ToSingle((float)itemCount / perRow)) : 1.0);
		}
		int slots = (int)perRow;
		int[,] rowCounts = new int[(int)rows, 1];
		int remaining = itemCount;
		// Fills rows in order up to perRow each until remaining hits zero, so 30 items at 14 per
		// row yield 14, 14 and 2.
		for (int i = 0; i < rows; i++)
		{
			slots = (int)perRow;
			do
			{
				rowCounts[i, 0]++;
				remaining--;
				if (remaining == 0)
				{
					break;
				}
				slots--;
			}
			while (rowCounts[i, 0] < perRow && slots > 0);
			if (remaining == 0)
			{
				break;
			}
		}
		double maxCount = -1.0;
		int largestRow = 0;
		int tierSize = 0;
		// tierSize is raised at the top of each pass from rows already seen, so the last row never
		// feeds it: 14, 14, 2 ends at 14, and a single row leaves it 0 until the check below.
		for (int j = 0; j < rows; j++)
		{
			if (largestRow > 0 && largestRow > tierSize)
			{
				tierSize = largestRow;
			}
			for (int k = 0; k < 1; k++)
			{
				if (rowCounts[j, k] > maxCount)
				{
					maxCount = rowCounts[j, k];
					largestRow = (int)maxCount;
				}
			}
		}
		if (rows == 1.0 && largestRow > 0)
		{
			tierSize = largestRow;
		}
		Bitmap bitmap = null;
		if (fixedLayout)
		{
			tierSize = 4;
		}
		// Tiers 1 to 7 select background bitmaps, with 1 and 2 sharing one; 0 or above 7 falls
		// back to the default below.
		switch (tierSize)
		{
		case 1:
		case 2:
			bitmap = new Bitmap(Sketch.Properties.Resources.trj, 1700, 1200);
			break;
		case 3:
			bitmap = new Bitmap(Sketch.Properties.Resources.trk, 1700, 1200);
			break;
		case 4:
			bitmap = new Bitmap(Sketch.Properties.Resources.trl, 1700, 1200);
			break;
		case 5:
			bitmap = new Bitmap(Sketch.Properties.Resources.trm, 1700, 1200);
			break;
		case 6:
			bitmap = new Bitmap(Sketch.Properties.Resources.trn, 1700, 1200);
			break;
		case 7:
			bitmap = new Bitmap(Sketch.Properties.Resources.tro, 1700, 1200);
			break;
		}
		if (bitmap == null)
		{
			bitmap = new Bitmap(Sketch.Properties.Resources.trp, 1700, 1200);
		}
		// A new scaled copy is made on every draw, so it is disposed right after drawing.
		graphics.DrawImage(bitmap, left, top);
		bitmap.Dispose();
	}
}
