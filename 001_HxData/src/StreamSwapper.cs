using Common;
using Measurements;

internal static class StreamSwapper
{
    /// <summary>
    /// Keeps one end and clears the other. Outlet values go in the first constructor argument and
    /// inlet values in the second, with a default in the remaining slot.
    /// </summary>
    private static void SwapEnds(bool fromOutlet, ref InOut<Temperature> temperatures, ref InOut<VaporFraction> vaporFractions)
    {
        Temperature temp;
        VaporFraction vf;
        if (fromOutlet)
        {
            temp = temperatures.Outlet;
            vf = vaporFractions.Outlet;
        }
        else
        {
            temp = temperatures.Inlet;
            vf = vaporFractions.Inlet;
        }
        if (fromOutlet)
        {
            temperatures = new InOut<Temperature>(temp, new Temperature());
            vaporFractions = new InOut<VaporFraction>(vf, new VaporFraction());
        }
        else
        {
            temperatures = new InOut<Temperature>(new Temperature(), temp);
            vaporFractions = new InOut<VaporFraction>(new VaporFraction(), vf);
        }
    }
    private static HeatUnit GetDuty(Answer answer)
    {
        return answer.Input.Duty;
    }
}
