namespace HxData.Model
{
    /// <summary>The surface-type codes of the SurfaceTypeCode table; no value is named in code.</summary>
    public enum SurfaceTypeCodes
    {
        None = 0,
    }
}
