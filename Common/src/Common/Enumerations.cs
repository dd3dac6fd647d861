/*
 * Groups the shared enumerations; members without explicit values count up from zero, so the first
 * listed member is the value of an unset field.
 */
namespace Common
{
    public enum UpDown
    {
        NotSet,
        Up,
        Down,
        Level
    }
    public enum RightLeft
    {
        NotSet,
        Right,
        Left
    }
    public enum ModelFlowType
    {
        Optimum,
        Diagonal,
        Parallel
    }
    /// <summary>
    /// NoSet is last, with value 2, so an unset AnswerType reads as MultiPass.
    /// </summary>
    public enum AnswerType
    {
        MultiPass,
        SerialUnit,
        NoSet
    }
    public enum NozzleFlow
    {
        NotSet,
        HotInlet,
        HotOutlet,
        ColdInlet,
        ColdOutlet,
        Other
    }
    public enum HeatExchangerSide
    {
        Side1,
        Side2,
        Indeterminate
    }
    public enum FlowDirectionFluid
    {
        NotSet,
        CounterCurrent,
        CoCurrent,
        CrossFlow
    }
    public enum Regions
    {
        US,
        EU,
        IN,
        CN
    }
    /// <summary>
    /// Numbering starts at 1, so the default value 0 matches no named member, as with
    /// NozzleLocation and RunType.
    /// </summary>
    public enum TwoPhaseRunType
    {
        Condenser = 1,
        Evaporator = 2
    }
    //Heating and Cooling don't need to be differentiated from each other
    //anymore, but they have been kept to ensure legacy compatibility
    public enum IntendedUse
    {
        Heating,
        Cooling
    }
    public enum NozzleLocation
    {
        S1 = 1,
        S2 = 2,
        S3 = 3,
        S4 = 4,
        M1 = 5,
        M2 = 6,
        M3 = 7,
        M4 = 8,
        /// <summary>
        /// Side names alias the S and M values: PlateSideTopLeft equals S4, so both are 4.
        /// </summary>
        PlateSideTopLeft = S4,
        PlateSideTopRight = S1,
        PlateSideBottomLeft = S3,
        PlateSideBottomRight = S2,
        ShellSideTopLeft = M1,
        ShellSideTopRight = M4,
        ShellSideBottomLeft = M2,
        ShellSideBottomRight = M3
    }

    public enum RunType
    {
        BackCalculation = 1,
        Batch = 2,
        Optimization = 3,
        Rating = 4
    }
}
