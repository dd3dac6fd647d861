/// <summary>
/// Tile span information
/// </summary>
public class TileSpan
{
    /// <summary>
    /// Pair of measurements.
    /// </summary>
    public class Segment
    {
        /// <summary>
        /// Held unchanged after construction and returned as First; the variable measurement below
        /// is returned as Second.
        /// </summary>
        private Measurement2 aonRadiusHorizonSize; 
        private Measurement2 aonRadiusVariableSize;

        /// <summary>コンストラクタ</summary>
        public Segment(Measurement2 aonHorizon, Measurement2 aonVariable)
        {
            aonRadiusVariableSize = aonVariable;
            aonRadiusHorizonSize = aonHorizon;
        }

        #region * アクセサ *
        /// <summary>First measurement</summary>
        public Measurement2 First { get { return aonRadiusHorizonSize; } }
        /// <summary>Second measurement</summary>
        public Measurement2 Second { get { return aonRadiusVariableSize; } }
        #endregion
    }

    private Segment
        aonRadiussize;
    private Segment
        aonSecondSize;

    /// <summary>
    /// Stored as given and returned as Width and Height. The half values use integer division, so a
    /// width of 7 gives a HalfWidth of 3 and, with a height of 5, a HalfExtentSum of 3 + 2 = 5.
    /// </summary>
    private int
        aiIntraDistance,
        aiPeriAtStepsize;

    /// <summary>コンストラクタ</summary>
    public TileSpan(Measurement2 aH, Measurement2 aR, Measurement2 aV, int avalD, int avalS)
    {
        // First pairs aH with aR and Second pairs aH with aV, so both segments hold the same aH
        // reference as their first measurement.
        aonRadiussize = new Segment(aH, aR);
        aonSecondSize = new Segment(aH, aV);
        aiIntraDistance = avalD;
        aiPeriAtStepsize = avalS;
    }

    #region * アクセサ *
    /// <summary>Segment</summary>
    public Segment First { get { return aonRadiussize; } }
    /// <summary>Segment</summary>
    public Segment Second { get { return aonSecondSize; } }
    /// <summary>int</summary>
    public int Width { get { return aiIntraDistance; } }
    /// <summary>int</summary>
    public int Height { get { return aiPeriAtStepsize; } }
    /// <summary>int</summary>
    public int HalfWidth { get { return aiIntraDistance / 2; } }
    /// <summary>int</summary>
    public int HalfHeight { get { return aiPeriAtStepsize / 2; } }
    /// <summary>int</summary>
    public int HalfExtentSum { get { return this.HalfWidth + this.HalfHeight; } }
    #endregion
}
