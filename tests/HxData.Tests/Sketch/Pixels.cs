using System.Drawing;

namespace HxData.Tests.Sketch
{
    /// <summary>What the sketch tests read off a drawn bitmap.</summary>
    internal static class Pixels
    {
        public static bool IsDark(Bitmap bitmap, int x, int y)
        {
            return bitmap.GetPixel(x, y).GetBrightness() < 0.5f;
        }

        public static Bitmap White(int width, int height, out Graphics graphics)
        {
            var bitmap = new Bitmap(width, height);
            graphics = Graphics.FromImage(bitmap);
            graphics.Clear(Color.White);
            return bitmap;
        }

        /// <summary>The sketch rendered as a report page renders it, into the whole bitmap.</summary>
        public static Bitmap Render(SketchRenderer sketch, int width, int height)
        {
            Graphics g;
            Bitmap bitmap = White(width, height, out g);
            using (g)
            {
                SketchRenderer.RenderSketch(sketch, g, new Rectangle(0, 0, width, height));
            }
            return bitmap;
        }

        /// <summary>The bounds of what was drawn between the rows top and bottom (all rows by
        /// default); empty where nothing was.</summary>
        public static Rectangle Drawn(Bitmap bitmap, int top = 0, int bottom = int.MaxValue)
        {
            bottom = System.Math.Min(bottom, bitmap.Height);
            int left = bitmap.Width, up = bottom, right = -1, down = -1;
            for (int x = 0; x < bitmap.Width; x++)
                for (int y = top; y < bottom; y++)
                    if (IsDark(bitmap, x, y))
                    {
                        left = System.Math.Min(left, x);
                        right = System.Math.Max(right, x);
                        up = System.Math.Min(up, y);
                        down = System.Math.Max(down, y);
                    }
            return right < 0 ? Rectangle.Empty : Rectangle.FromLTRB(left, up, right + 1, down + 1);
        }
    }
}
