using Measurements.Attributes;

namespace Measurements {
    /// <summary>
    /// Each factor is the count of that unit in one kilometre (Kilometer is 1d). With ft
    /// 3280.839895 and mm 1000000, 2 ft is 2 / 3280.839895 × 1000000 = 609.6 mm.
    /// </summary>
    [DatabaseUOM(4)]
    /// <summary>
    /// An enumeration of all known length measurements. The numeric value of the enum represents the
    /// database code and each enum is subsequently considered a unit of measure.
    /// </summary>
    public enum LengthType {
        /// <summary>
        /// {0} <value>mm</value>
        [Measurement("mm", 1000000d)]
        MilliMeter = 1,
        /// <summary>
        /// {0} <value>in</value>
        /// </summary>        
        [Measurement("in", 39370.07874)]
        Inch =2,
        /// <summary>
        /// {0} <value>ft</value>
        [Measurement("ft", 3280.839895)]
        Foot=3,
        /// <summary>
        /// {0} <value>m</value>
        /// </summary>        
        [Measurement("m", 1000d)] 
        Meter =4,
        /// <summary>
        /// {0} <value>km</value>
        /// </summary>
        [Measurement("km", 1d)]
        Kilometer=5,
        /// <summary>
        /// {0} <value>mi</value>
        [Measurement("mi", .6213711922)] 
        Mile=6
    }
}
