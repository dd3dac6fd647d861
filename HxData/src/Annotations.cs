/// <summary>
/// The plate pack of a frame sketch: its plate count and the guide bar it hangs on, whose height
/// is the plate length.
/// </summary>
public class Annotations
{
    /// <summary>
    /// The guide bar of the plate pack.
    /// </summary>
    public class Bar
    {
        private readonly Measurement2 height;

        public Bar(Measurement2 height)
        {
            this.height = height;
        }

        public Measurement2 Height
        {
            get { return height; }
        }
    }

    private readonly int plateCount;

    private readonly Bar guideBar;

    public Annotations(int plateCount, Measurement2 plateLength)
    {
        this.plateCount = plateCount;
        guideBar = new Bar(plateLength);
    }

    public int PlateCount
    {
        get { return plateCount; }
    }

    public Bar GuideBar
    {
        get { return guideBar; }
    }
}
