using Measurements.Attributes;

namespace Measurements
{
    /// <summary>
    /// An enumeration of all known density measurements. The numeric value of the enum represents the
    /// database code and each enum is subsequently considered a unit of measure. This property is not
    /// open. There is no minimum open value for densities, please do not set this to open.
    /// </summary>
    [DatabaseUOM(2)]
    public enum DensityType
    {
        /// <summary>
        /// {0} <value>g/cm³</value>
        /// </summary>
        [Measurement("g/cm³", 1d)]
        GR_CM3 = 1,

        /// <summary>
        /// {0} <value>kg/m³</value>
        /// </summary>
        [Measurement("kg/m³", 1000d)]
        KG_MT3 = 2,

        /// <summary>
        /// {0} <value>lb/gal</value>
        /// </summary>
        [Measurement("lb/gal", 8.345404452)]
        LB_GAL = 3,

        /// <summary>
        /// {0} <value>lb/ft³</value>
        /// </summary>
        [Measurement("lb/ft³", 62.42796058)]
        LB_FT3 = 4,
    }
}
