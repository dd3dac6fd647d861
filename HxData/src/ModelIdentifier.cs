using System;

/// <summary>
/// Models an instrument
/// </summary>
internal sealed class ModelIdentifier
{
    /// <summary>
    /// The enum name is expected to be a two-character prefix followed by digits. GetNumber,
    /// GetPrefix, FormatLabel and ToString all parse that name.
    /// </summary>
    private SEQ_GUI.HxModels model;
    private bool isShortCode;
    /// <summary>
    /// Create a ModelIdentifier instance
    /// </summary>
    /// <param name="Model">Instrument this instance will model</param>
    /// <param name="IsShortCode">Short code flag of this instance</param>
    public ModelIdentifier(SEQ_GUI.HxModels Model, bool IsShortCode)
    {
        this.Model = Model;
        this.IsShortCode = IsShortCode;
    }

    #region Fields

    /// <summary>
    /// Instrument that this instance represents
    /// </summary>
    public SEQ_GUI.HxModels Model
    {
        get { return model; }
        private set { model = value; }
    }

    /// <summary>
    /// Short code flag
    /// </summary>
    public bool IsShortCode
    {
        get { return isShortCode; }
        private set { isShortCode = value; }
    }

    #endregion


    /// <summary>
    /// Instrument family
    /// </summary>
    /// <returns></returns>
    public int GetNumber() { return Convert.ToInt32(this.Model.ToString().Remove(0, 2)); }

    /// <summary>
    /// Two-character model prefix
    /// </summary>
    /// <returns></returns>
    public string GetPrefix() { return this.Model.ToString().Substring(0, 2); }

    /// <summary>
    /// Enumeration representing models in EPGD
    /// </summary>
    /// <param name="HiRes">high resolution?</param>
    /// <returns>enumumeration</returns>
    public Sequencing.Model GetSequencingModel(bool HiRes)
    {
        // Enum.Parse throws ArgumentException when there is no member named prefix plus "D" (the
        // diagonal gasket) or "P". For example, prefix "GX" with HiRes looks up "GXD".
        return (Sequencing.Model)Enum.Parse(
            typeof(Sequencing.Model),
            this.GetPrefix() + ((HiRes) ? "D" : "P")
            );
    }

    /// <summary>
    /// Assing user freindly string to this instance
    /// </summary>
    /// <param name="EPGD">Is it EPGD instrument?</param>
    /// <returns>String representation of this instance</returns>
    public string FormatLabel(bool EPGD)
    {
        // GetNumber drops leading zeros, so "XY007" yields "WsSeq7".
        var ilk = string.Format(@"EarlGreyLib.Workspaces.WsSeq{0}", GetNumber());
        // This is the second character of the prefix.
        var info = this.Model.ToString().Substring(1, 1);

        if (this.IsShortCode)
        {
            // Here EPGD only picks the bracketed text. In the other branch it selects HiRes when
            // true and LowRes when false.
            return string.Format(@"Hi-sequencer series {0}-{1} ({2})",
                                info, ilk, ((EPGD) ? "EPGD" : "Telveza"));
        }
        else
            return string.Format(@"Lo-sequencer series {0}-{1}",
                                GetSequencingModel(EPGD), ilk);
    }

    /// <summary>
    /// Non-pretty printing
    /// </summary>
    /// <returns>Raw string</returns>
    public override string ToString()
    {
        // Only the first character is dropped: "XY007" becomes "Y007".
        if (this.IsShortCode)
            return this.Model.ToString().Remove(0, 1);

        return this.Model.ToString();
    }


    /// <summary>
    ///  Just overrides Object.GetHashCode
    /// </summary>
    /// <returns></returns>
    public override int GetHashCode()
    {
        // Only Model is hashed, matching Equals. Instances that differ only in IsShortCode are
        // equal and collide as keys.
        return Model.GetHashCode();
    }

    /// <summary>
    /// Just overrides Object.Equals
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    public override bool Equals(object obj)
    {
        if (obj is ModelIdentifier)
        {
            return (obj as ModelIdentifier).Model == this.Model;
        }

        // Not a ModelIdentifier, fall back to the default comparison
        return base.Equals(obj);
    }
}
