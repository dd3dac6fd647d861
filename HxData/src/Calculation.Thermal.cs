using Measurements;

/// <summary>
/// The member of Calculation that takes the thermal solver's exchanger.
/// </summary>
public partial class Calculation
{
    /// <summary>
    /// True when no side's channel velocity exceeds its limit.
    /// </summary>
    internal bool ChannelVelocitiesWithin(HeatExchanger exchanger, HeatExchangerModel model, Velocity[] limits)
    {
        for (int side = 0; side < limits.Length; side++)
        {
            if (ChannelVelocities[side] > limits[side])
            {
                return false;
            }
        }
        return true;
    }
}
