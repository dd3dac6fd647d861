public class HeatStreams {
    private Common.InOut<StreamState2>[] inOutStreams;
    private Measurements.HeatUnit heatUnit;
    /// <summary>
    /// Starts with a new HeatUnit, but InOutStreams stays null until code in the same assembly
    /// assigns it.
    /// </summary>
    public HeatStreams() {
        HeatUnit = new Measurements.HeatUnit();
    }
    public Common.InOut<StreamState2>[] InOutStreams {
        get {
            return inOutStreams;
        }
        // Callers outside the assembly cannot swap the array, though they can still change its
        // elements.
        internal set {
            inOutStreams = value;
        }
    }
    public Measurements.HeatUnit HeatUnit {
        get {
            return heatUnit;
        }
        internal set {
            heatUnit = value;
        }
    }
}
