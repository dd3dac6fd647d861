/*
 * Presents a stored model record together with lists of the option codes offered for it: plate and
 * frame materials, gasket materials, plate thicknesses, pressure classes and engineering
 * standards. Id and name are read from the record on each access, and the record's all-welded flag
 * decides the display text.
 */
using System.Collections.Generic;
using HxData.Model;

public partial class ModelInfo
{
    private List<HxData.Model.MetalMatlCode> plateMaterials;
    private List<HxData.Model.GasketMatlCode> gasketMaterials;
    private List<HxData.Model.PlateThickness> plateThicknesses;
    private List<HxData.Model.MetalMatlCode> frameMaterials;
    private List<HxData.Model.PressureClassCode> pressureClasses;
    private List<HxData.Model.EngineeringStandard> engineeringStandards;
    private HxData.Model.Model dbModel;


    public int ModelId
    {
        get
        {
            return this.dbModel.modelId;
        }
    }

    /// <summary>
    /// Gets the model name.
    /// </summary>
    public string ModelName
    {
        get { return this.dbModel.ToString(); }
    }

    /// <summary>
    /// Gets a collection of the available plate materials for the model.
    /// </summary>
    public List<HxData.Model.MetalMatlCode> PlateMaterials
    {
        // Returns the stored list itself rather than a copy, so changes a caller makes to it are
        // seen by every other user of this object.
        get { return this.plateMaterials; }
    }

    public List<HxData.Model.PlateThickness> PlateThicknesses
    {
        get { return this.plateThicknesses; }
    }

    public List<HxData.Model.GasketMatlCode> GasketMaterials
    {
        get { return this.gasketMaterials; }
    }

    public List<HxData.Model.MetalMatlCode> FrameMaterials
    {
        get { return this.frameMaterials; }
    }

    public List<HxData.Model.PressureClassCode> PressureClasses
    {
        get { return this.pressureClasses; }
    }

    public List<HxData.Model.EngineeringStandard> EngineeringStandards
    {
        get { return engineeringStandards; }
    }

    public override string ToString()
    {
        if (this.dbModel.IsAllWelded == false)
        {
            return this.ModelName;
        }

        return this.ModelName + " (All Welded)";
    }

    public override int GetHashCode()
    {
        // Hashing only the id makes two wrappers of the same record hash alike even if their lists
        // differ.
        return ModelId.GetHashCode();
    }
}
