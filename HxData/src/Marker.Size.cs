using System.Drawing;

public partial class Marker
{
    /// <summary>
    /// A marker of the given head diameter; its body is as wide and as high as the head.
    /// </summary>
    public Marker(Dimension size)
    {
        head = size;
        width = size;
        height = size;
    }

    public Dimension Diameter
    {
        get { return head; }
    }

    /// <summary>
    /// Draws the bolt end: a white disc with the nut on it.
    /// </summary>
    public void Draw(Point p, Graphics g)
    {
        DrawCircle(p, g);
    }

    public void DrawBolt(Point p, Graphics g)
    {
        DrawCircle(p, g);
    }
}
