/*
 * Wraps a frame rating for display: the base class keeps the rating's data point, the model and
 * engineering standard come from the caller, and frame material and pressure class are read
 * through the rating's frame on every access.
 */
using HxData.Model;

public class FrameRatingItem : RatingItemBase
{
    private ModelInfo model;
    private EngineeringStandard engineeringStandard;
    private FrameRating frameRating;

    public FrameRatingItem(FrameRating frameRating, ModelInfo model, EngineeringStandard engineeringStandard) : base(frameRating.DataPoint)
    {
        this.frameRating = frameRating;
        this.model = model;
        this.engineeringStandard = engineeringStandard;
    }

    public ModelInfo Model
    {
        get { return model; }
    }

    public HxData.Model.MetalMatlCode FrameMaterial
    {
        get
        {
            return frameRating.Frame.MetalMatlCode;
        }
    }

    public PressureClassCode PressureClass
    {
        get
        {
            return frameRating.Frame.PressureClassCode;
        }
    }

    public EngineeringStandard EngineeringStandard
    {
        get
        {
            return engineeringStandard;
        }
    }

    public override string ToString()
    {
        return string.Format("{0} {1} {2}", PressureClass, EngineeringStandard, FrameMaterial);
    }

    public override int GetHashCode()
    {
        // Merges the four hash codes with bitwise OR, so items with equal model, pressure class,
        // standard and frame material hash alike.
        return Model.GetHashCode() | PressureClass.GetHashCode()
            | engineeringStandard.GetHashCode() | FrameMaterial.GetHashCode();
    }
}
