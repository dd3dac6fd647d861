using System.Linq;
using System;
using System.Collections.Generic;
using HxData.Model;

/// <summary>
/// Wrapper around model and code collection. To allow for multiple data types per row 
/// in the data grid. 
/// </summary>
public class PlateAssemblyItem : RatingItemBase
{
    private PlateAssemblyRating _rating;
    private ModelOptions _dbModel;
    EngineeringStandard _engineeringStandard;

    /// <summary>
    /// rating.DataPoint is read before the body runs, so a null rating throws before any field is
    /// set. Each item builds its own ModelOptions from rating.Model.
    /// </summary>
    public PlateAssemblyItem(PlateAssemblyRating rating, HxData.Model.EngineeringStandard engineeringStandard)
        : base (rating.DataPoint)
    {
        this._rating = rating;
        _dbModel = new ModelOptions( rating.Model );
        this.EngineeringStandard = engineeringStandard;
    }

    public ModelOptions ModelOptions
    {
        get
        {
            return _dbModel;
        }
    }

    public MetalMatlCode PlateMaterial
    {
        get
        {
            return _rating.PlateMatlCode;
        }
    }

    public PlateThickness PlateThickness
    {
        get
        {
            return _rating.PlateThickness;
        }
    }

    public GasketMatlCode GasketMaterial
    {
        get
        {
            return _rating.GasketMatlCode;
        }
    }

    public EngineeringStandard EngineeringStandard
    {
        get
        {
            return this._engineeringStandard;
        }

        private set
        {
            this._engineeringStandard = value;
        }
    }

    public override string ToString()
    {
        return String.Format("({0},{1},{2},{3})", GasketMaterial, PlateMaterial, PlateThickness, EngineeringStandard);
    }

    public override int GetHashCode()
    {
        // OR-combines the part hashes, so items whose parts are all equal get the same hash.
        return this.ModelOptions.GetHashCode() | GasketMaterial.GetHashCode() | PlateMaterial.GetHashCode() | PlateThickness.GetHashCode() | EngineeringStandard.GetHashCode();
    }
}

public class FrameRatingItem : RatingItemBase
{
    FrameRating _rating;
    ModelOptions _model;

    public FrameRatingItem(FrameRating frameRating, ModelOptions model, HxData.Model.EngineeringStandard engineeringStandard)
        : base (frameRating.DataPoint)
    {
        this._rating = frameRating;
        _model = model;
        this.engineeringStandard = engineeringStandard;
    }

    public ModelOptions Model
    {
        get
        {
            return _model;
        }
    }

    public MetalMatlCode FrameMaterial
    {
        get
        {
            // Reads through _rating.Frame, so a rating with a null Frame throws
            // NullReferenceException here.
            return _rating.Frame.MetalMatlCode;
        }
    }

    public PressureClassCode PressureClass
    {
        get
        {
            return _rating.Frame.PressureClassCode;
        }
    }
    EngineeringStandard engineeringStandard;
    public EngineeringStandard EngineeringStandard
    {
        get
        {
            return engineeringStandard;
        }
    }

    public override string ToString()
    {
        return String.Format("({0},{1},{2})", PressureClass, EngineeringStandard, FrameMaterial);
    }

    public override int GetHashCode()
    {
        return Model.GetHashCode() | PressureClass.GetHashCode() | EngineeringStandard.GetHashCode() | FrameMaterial.GetHashCode();
    }
}

/// <summary>
/// Represents the common information of a model: the materials, thicknesses, pressure classes
/// and engineering standards available for it. 
/// </summary>
public class ModelOptions
{
    List<MetalMatlCode> plateMaterials;
    List<GasketMatlCode> gasketMaterials;
    List<PlateThickness> plateThicknesses;

    List<MetalMatlCode> frameMaterials;
    List<PressureClassCode> pressureClasses;

    List<HxData.Model.EngineeringStandard> engineeringStandards;

    HxData.Model.Model dbModel;

    /// <summary>
    /// Collects the model's options from its rows: plate materials and thicknesses from its plates,
    /// gasket materials from its gaskets, frame materials and pressure classes from its frames, and
    /// engineering standards from its pressure-class mappings; each once, in the order first met.
    /// </summary>
    public ModelOptions(HxData.Model.Model model)
    {
        dbModel = model;
        plateMaterials = model.ModelPlates.Select(p => p.MetalMatlCode).Distinct().ToList();
        plateThicknesses = model.ModelPlates.Select(p => p.PlateThickness).Distinct().ToList();
        gasketMaterials = model.ModelGaskets.Select(g => g.MatlCode).Distinct().ToList();
        frameMaterials = model.ModelFrames.Select(f => f.Frame.MetalMatlCode).Distinct().ToList();
        pressureClasses = model.ModelFrames.Select(f => f.Frame.PressureClassCode).Distinct().ToList();
        engineeringStandards = model.PressureClassMappings.Select(m => m.EngineeringStandard).Distinct().ToList();
    }

    public int ModelId
    {
        get
        {
            return dbModel.modelId;
        }
    }

    public string ModelName
    {
        get
        {
            return dbModel.ToString();
        }
    }

    /// <summary>
    /// The lists are returned as stored, not copied, so changes made by callers change this model's
    /// options.
    /// </summary>
    public List<MetalMatlCode> PlateMaterials
    {
        get 
        {
            return plateMaterials;
        }
    }

    public List<PlateThickness> PlateThicknesses
    {
        get
        {
            return plateThicknesses;
        }
    }

    public List<GasketMatlCode> GasketMaterials
    {
        get
        {
            return gasketMaterials;
        }
    }

    public List<MetalMatlCode> FrameMaterials
    {
        get
        {
            return frameMaterials;
        }
    }

    public List<PressureClassCode> PressureClasses
    {
        get
        {
            return pressureClasses;
        }
    }

    public List<HxData.Model.EngineeringStandard> EngineeringStandards
    {
        get
        {
            return engineeringStandards;
        }
    }

    public override string ToString()
    {
        // The suffix is the only display difference between an all-welded model and a model of the
        // same name that is not all-welded.
        if(!dbModel.IsAllWelded)
            return ModelName;
        else
            return (ModelName + "(All welded)");
    }

    public override int GetHashCode()
    {
        // The hash depends only on ModelId, so options for the same model id hash alike whatever
        // their lists hold.
        return ModelId.GetHashCode();
    }
}

/// <summary>
/// A simple class to allow us to add a common field to both plate and frame rating objects. 
/// This allows us to bind to a single datagrid and removes several lines of code. 
/// </summary>
public class RatingItemBase
{
    private DataPoint _dataPoint;

    public RatingItemBase(DataPoint dataPoint)
    {
        // DataPoint is set only here. The private setter keeps it fixed for the item's life, even
        // in derived classes.
        this.DataPoint = dataPoint;
    }

    public DataPoint DataPoint
    {
        get
        {
            return _dataPoint;
        }

        private set
        {
            _dataPoint = value;
        }
    }
}
