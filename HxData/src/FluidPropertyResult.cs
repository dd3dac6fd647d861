namespace IxdeTec
{
    /// <summary>
    /// One row of a fluid's property report: the state (temperature and vapour fractions) and the
    /// bulk, liquid and vapour properties, each as text in the report's unit system. TempC, PhFrac
    /// and IsDewOrBub keep the state the row was computed at.
    /// </summary>
    public class FluidPropertyResult
    {
        public double TempC { get; set; }

        public double PhFrac { get; set; }

        public bool IsDewOrBub { get; set; }

        public string Temperature { get; set; }

        public string MolarVaporFraction { get; set; }

        public string MassVaporFraction { get; set; }

        public string Enthalpy { get; set; }

        public string LatentHeat { get; set; }

        public string SurfaceTension { get; set; }

        public string BulkDensity { get; set; }

        public string BulkHeatCapacity { get; set; }

        public string BulkThermalCond { get; set; }

        public string BulkViscosity { get; set; }

        public string LiqDensity { get; set; }

        public string LiqHeatCapacity { get; set; }

        public string LiqThermalCond { get; set; }

        public string LiqViscosity { get; set; }

        public string VapDensity { get; set; }

        public string VapHeatCapacity { get; set; }

        public string VapThermalCond { get; set; }

        public string VapViscosity { get; set; }
    }
}
