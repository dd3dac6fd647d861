using HxData.Model;
using Measurements;

/// <summary>
/// This class is the equivalent of the remote CoverPlate but for use in Construction Module.
/// </summary>
public partial class CoverPlateModel
{
    #region Contructors

    /// <summary>
    /// Constructor for CoverPlateModel.
    /// </summary>
    public CoverPlateModel()
    {
    }

    /// <summary>
    /// cpinfo must be non-null. Only the material and the thickness are taken from it.
    /// </summary>
    public CoverPlateModel(HxRemoting.Output.v2.CoverPlate cpinfo)
    {
        MatlCode = cpinfo.MatlCode;
        Thickness = cpinfo.Thickness;
    }

    #endregion

    #region Properties

    /// <summary>
    /// Getter/Setter for type MetalMatlCode.
    /// </summary>
    public MetalMatlCode MatlCode { get; set; }

    /// <summary>
    /// Getter/Setter for type Length.
    /// </summary>
    public Length Thickness { get; set; }

    #endregion
    #region Cloner

    /// <summary>
    /// Builds a new remote CoverPlate carrying the same two values that the constructor reads.
    /// </summary>
    public HxRemoting.Output.v2.CoverPlate ToCoverPlate()
    {
        var cp = new HxRemoting.Output.v2.CoverPlate();

        cp.MatlCode = MatlCode;
        cp.Thickness = Thickness;
        return cp;
    }

    #endregion
}
