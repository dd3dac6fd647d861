/*
 * Picks one sketch bitmap at construction from the isEconocoil flag, the production location and a
 * style of 1 to 5; DrawSketch then draws a 1700x1200 scaled copy of it at (100,100).
 */
using System.Drawing;
using System.Windows.Forms;
using HxData.Model;
using Sketch.Properties;

public class LocationSketch : SketchBase
{
	private Bitmap sketchImage;

	public LocationSketch(int style, bool isEconocoil, ProductionLocation productionLocation)
	{
		if (isEconocoil)
		{
			// productionLocation is read only when isEconocoil is true; in every branch a style
			// outside 1 to 5 leaves sketchImage null.
			if (productionLocation.Location.Equals(ProductionLocations.WichitaFalls))
			{
				switch (style)
				{
				case 1:
					sketchImage = Resources.tta;
					break;
				case 2:
					sketchImage = Resources.ttd;
					break;
				case 3:
					sketchImage = Resources.ttg;
					break;
				case 4:
					sketchImage = Resources.ttj;
					break;
				case 5:
					sketchImage = Resources.ttm;
					break;
				}
			}
			else
			{
				switch (style)
				{
				case 1:
					sketchImage = Resources.tsz;
					break;
				case 2:
					sketchImage = Resources.ttc;
					break;
				case 3:
					sketchImage = Resources.ttf;
					break;
				case 4:
					sketchImage = Resources.tti;
					break;
				case 5:
					sketchImage = Resources.ttl;
					break;
				}
			}
			return;
		}
		switch (style)
		{
		case 1:
			sketchImage = Resources.ttb;
			break;
		case 2:
			sketchImage = Resources.tte;
			break;
		case 3:
			sketchImage = Resources.tth;
			break;
		case 4:
			sketchImage = Resources.ttk;
			break;
		case 5:
			sketchImage = Resources.ttn;
			break;
		}
	}

	protected override void DrawSketch(Graphics g, Rectangle r)
	{
		int x = 100;
		int y = 100;
		// The scaled copy is built per draw and released by the using block, while sketchImage
		// itself is kept for later draws.
		using (Bitmap image = new Bitmap(sketchImage, 1700, 1200))
		{
			g.DrawImage(image, x, y);
		}
	}
}
