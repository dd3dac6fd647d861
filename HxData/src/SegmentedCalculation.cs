/*
 * Calculation result that holds an ordered list of process segments and adds a per-segment
 * coefficient-ratio check to the base validation.
 */
using System.Collections.Generic;

public class SegmentedCalculation : Calculation
{
    private List<ProcessSegment> mSegments;

    public SegmentedCalculation()
    {
        Segments = new List<ProcessSegment>();
    }

    public List<ProcessSegment> Segments
    {
        get
        {
            return mSegments;
        }
        set
        {
            mSegments = value;
        }
    }

    // a segmented result is rejected when any segment has a negative coefficient ratio
    internal override bool ValidateSegments(double aTolerance)
    {
        // The ratio check only runs when base validation passes and there are at least two
        // segments; otherwise the base result alone decides.
        if (base.ValidateSegments(aTolerance) && Segments.Count > 1)
        {
            for (int lIndx = 0; lIndx < Segments.Count; lIndx++)
            {
                if (Segments[lIndx].CoefficientRatio < 0d)
                {
                    return false;
                }
            }
        }
        return base.ValidateSegments(aTolerance);
    }
}
