/*
 * Named integer codes shared across the program for answer layout, flow direction, exchanger
 * sides, nozzles, regions and run modes. They hold no logic, and every member's number is set
 * explicitly, so stored values keep their meaning if members are reordered.
 */
namespace Common
{
    /// <summary>
    /// NoSet is 2, not 0, so a field of this type left at its default reads MultiPass rather than
    /// NoSet.
    /// </summary>
    public enum AnswerType
    {
        MultiPass = 0,
        SerialUnit = 1,
        NoSet = 2
    }

    public enum FlowDirectionFluid
    {
        NotSet = 0,
        CounterCurrent = 1,
        CoCurrent = 2,
        CrossFlow = 3
    }

    public enum HeatExchangerSide
    {
        Side1 = 0,
        Side2 = 1,
        Indeterminate = 2
    }

    public enum IntendedUse
    {
        Heating = 0,
        Cooling = 1
    }

    public enum ModelFlowType
    {
        Optimum = 0,
        Diagonal = 1,
        Parallel = 2
    }

    public enum NozzleFlow
    {
        NotSet = 0,
        HotInlet = 1,
        HotOutlet = 2,
        ColdInlet = 3,
        ColdOutlet = 4,
        Other = 5,
        // The side a priced nozzle serves, as the construction quotes sum them.
        Both = 6,
        Primary = 7,
        Secondary = 8,
        External = 9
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
        /// These names reuse the numbers of S1–S4 and M1–M4: PlateSideTopLeft and S4 are both 4, so
        /// they compare equal, and turning 4 back into a name may give either.
        /// </summary>
        PlateSideTopLeft = 4,
        PlateSideTopRight = 1,
        PlateSideBottomLeft = 3,
        PlateSideBottomRight = 2,
        ShellSideTopLeft = 5,
        ShellSideTopRight = 8,
        ShellSideBottomLeft = 6,
        ShellSideBottomRight = 7
    }

    public enum Regions
    {
        US = 0,
        EU = 1,
        IN = 2,
        CN = 3
    }

    public enum RightLeft
    {
        NotSet = 0,
        Right = 1,
        Left = 2
    }

    /// <summary>
    /// No member is 0, so default(RunType) is a value with no name; the same holds for
    /// TwoPhaseRunType.
    /// </summary>
    public enum RunType
    {
        BackCalculation = 1,
        Batch = 2,
        Optimization = 3,
        Rating = 4
    }

    public enum TwoPhaseRunType
    {
        Condenser = 1,
        Evaporator = 2
    }

    public enum UpDown
    {
        NotSet = 0,
        Up = 1,
        Down = 2,
        Level = 3
    }
}
