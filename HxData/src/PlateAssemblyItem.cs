/*
 * Wraps a plate assembly rating for display: the base class keeps the rating's data point, a new
 * model wrapper is built from the rating's model, and the engineering standard comes from the
 * caller. Plate material, thickness and gasket material are read from the rating on each access.
 */
using HxData.Model;

public class PlateAssemblyItem : RatingItemBase
{
    private HxData.Model.PlateAssemblyRating rating;
    private ModelInfo model;
    private HxData.Model.EngineeringStandard engineeringStandard;

    public PlateAssemblyItem(HxData.Model.PlateAssemblyRating rating, HxData.Model.EngineeringStandard engineeringStandard) : base(rating.DataPoint)
    {
        this.rating = rating;
        this.model = new ModelInfo(rating.Model);
        this.EngineeringStandard = engineeringStandard;
    }

    public ModelInfo Model
    {
        get { return model; }
    }

    public HxData.Model.MetalMatlCode PlateMaterial
    {
        get
        {
            return rating.PlateMatlCode;
        }
    }

    public HxData.Model.PlateThickness PlateThickness
    {
        get
        {
            return rating.PlateThickness;
        }
    }

    public HxData.Model.GasketMatlCode GasketMaterial
    {
        get
        {
            return rating.GasketMatlCode;
        }
    }

    public HxData.Model.EngineeringStandard EngineeringStandard
    {
        get
        {
            return engineeringStandard;
        }
        // Private setter, so the standard stays as the constructor assigned it.
        private set
        {
            engineeringStandard = value;
        }
    }

    public override string ToString()
    {
        return string.Format("{0} {1} {2} {3}", GasketMaterial, PlateMaterial, PlateThickness, EngineeringStandard);
    }

    public override int GetHashCode()
    {
        // Merges the five hash codes with bitwise OR; the model part hashes only its id.
        return model.GetHashCode() | GasketMaterial.GetHashCode()
            | PlateMaterial.GetHashCode() | PlateThickness.GetHashCode() | engineeringStandard.GetHashCode();
    }
}
