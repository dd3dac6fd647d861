/// <summary>
/// The bolts of a frame sketch that measures with <see cref="Dimension"/>, as
/// <see cref="TileSpan"/> holds them for the <see cref="Measurement2"/> sketches: the bolt size
/// with two widths, and the bolt rows and columns.
/// </summary>
public class DualPanel
{
    /// <summary>
    /// The bolt size with one of the two widths.
    /// </summary>
    public class Segment
    {
        private readonly Dimension size;

        private readonly Dimension width;

        public Segment(Dimension size, Dimension width)
        {
            this.size = size;
            this.width = width;
        }

        public Dimension Size { get { return size; } }

        public Dimension Width { get { return width; } }

        public Dimension Depth { get { return width; } }
    }

    private readonly Segment first;

    private readonly Segment second;

    private readonly int firstSize;

    private readonly int secondSize;

    public DualPanel(Dimension boltSize, Dimension firstWidth, Dimension secondWidth, int firstSize, int secondSize)
    {
        // Both segments share the bolt size and differ only in the width.
        first = new Segment(boltSize, firstWidth);
        second = new Segment(boltSize, secondWidth);
        this.firstSize = firstSize;
        this.secondSize = secondSize;
    }

    public Segment First { get { return first; } }

    public Segment Second { get { return second; } }

    public int FirstSize { get { return firstSize; } }


    /// <summary>
    /// Half of each count, summed; like <see cref="TileSpan.HalfExtentSum"/>.
    /// </summary>
    public int HalfSum { get { return firstSize / 2 + secondSize / 2; } }
}
