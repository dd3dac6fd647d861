namespace CustomCommon.Conversion
{
    /// <summary>
    /// ValueOpen is 0, so an unassigned field of this type starts as ValueOpen, with no default
    /// units installed.
    /// </summary>
    public enum MeasurementState
    {
        /// <summary>
        /// Allows access to any or all of the fields or properties 
        /// of a measurement, but the measurement will not initially 
        /// install default values for primary units, and many properties
        /// will likely return zero until a primary and optionally a 
        /// secondary unit are specified in the constructor.
        /// </summary>
        ValueOpen = 0,
        /// <summary>
        /// Constructing the measurement with default values 
        /// initializes the measurement with sufficient data 
        /// to allow both conversions between units and the 
        /// retrieval of unit specific information. If this 
        /// is specified values returned are guaranteed not to 
        /// cause errors.
        /// </summary>
        ValueDefined = 1
    }

    /// <summary>
    /// Absolute is 0, so an unassigned value lists only absolute units. Both is a separate choice,
    /// not a bitwise combination of the other two.
    /// </summary>
    public enum PressureGroups
    {
        /// <summary>
        /// Only those units which are defined as absolute will 
        /// participant in the listing of pressure units summary methods.
        /// </summary>
        Absolute = 0,
        /// <summary>
        /// Only those units which are defined as gauge will participate 
        /// in the listing of pressure units summary methods.
        /// </summary>
        Gauge = 1,
        /// <summary>
        /// All units will participate in the listing of pressure units 
        /// summary methods.
        /// </summary>
        Both = 2
    }
}
