using Measurements;

/// <summary>
/// The side's lower end temperature, which the plate-exchanger report's minimum design temperature
/// takes.
/// </summary>
public partial class AnswerSideModel
{
    /// <summary>The lower of the inlet and outlet temperatures.</summary>
    public Temperature MinimumTemperature
    {
        get { return Inlet < Outlet ? Inlet : Outlet; }
    }
}
