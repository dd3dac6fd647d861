/*
 * Bundles one run's stage, measurement settings, output tank, location, sequence and mode; nothing
 * is initialized here.
 */
using Measurements;

public class RunSettings
{
    public HeatExchangerSection Stage { get; set; }

    public MeasurementSettings Measurement { get; set; }

    public Tank Output { get; set; }

    public HxData.Model.ProductionLocation ProductionLocation { get; set; }

    public int Sequence { get; set; }

    public Common.RunType RunMode { get; set; }
}
