using System;

/// <summary>
/// A model the channel editor offers in its method list: an HxModels member (series letters and
/// model number). With the short code the list shows the name without its first letter, as
/// ModelIdentifier does.
/// </summary>
public class FlowPreset
{
    private readonly bool isShortCode;

    public FlowPreset(SEQ_GUI.HxModels model, bool isShortCode)
    {
        this.xpq = model;
        this.isShortCode = isShortCode;
    }

    /// <summary>The model.</summary>
    public SEQ_GUI.HxModels xpq { get; private set; }

    /// <summary>The model's name, as a run's model name gives it.</summary>
    public string rof
    {
        get { return xpq.ToString(); }
    }

    /// <summary>The model number.</summary>
    public int GetSize()
    {
        return Convert.ToInt32(xpq.ToString().Substring(2));
    }

    /// <summary>The two letters of the series.</summary>
    public string GetFamily()
    {
        return xpq.ToString().Substring(0, 2);
    }

    /// <summary>
    /// 1 when the series has a gasket for the flow asked (diagonal or parallel), 0 when it has
    /// not: the editor then starts the cold side.
    /// </summary>
    public int CheckLimits(bool diagonal)
    {
        return Enum.IsDefined(typeof(Sequencing.Model), GetFamily() + (diagonal ? "D" : "P")) ? 1 : 0;
    }

    public override string ToString()
    {
        return isShortCode ? xpq.ToString().Remove(0, 1) : xpq.ToString();
    }
}
