/// <summary>
/// A base class for an item that shows a data point.
/// </summary>
public class RatingItemBase
{
    private HxData.Model.DataPoint dataPoint;

    /// <summary>
    /// The data point is set only here and cannot change after construction.
    /// </summary>
    public RatingItemBase(HxData.Model.DataPoint dataPoint)
    {
        this.DataPoint = dataPoint;
    }

    /// <summary>
    /// Gets the data point.
    /// </summary>
    public HxData.Model.DataPoint DataPoint
    {
        get { return this.dataPoint; }
        private set { this.dataPoint = value; }
    }

}
