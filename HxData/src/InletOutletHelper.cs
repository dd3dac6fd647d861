/*
 * MoveToSingleEnd keeps the temperature and vapor fraction from one end and rebuilds both pairs
 * around that single value. When NotIp is true the outlet values move into the first constructor
 * slot with a default in the second; otherwise the inlet values go into the second slot with a
 * default in the first.
 */
using Measurements;

internal static class InletOutletHelper
{
    private static void MoveToSingleEnd(bool NotIp, ref Common.InOut<Temperature> Tin, ref Common.InOut<VaporFraction> VFin)
    {
        Temperature temp;
        VaporFraction vapor;
        if (NotIp)
        {
            temp = Tin.Outlet;
            vapor = VFin.Outlet;
        }
        else
        {
            temp = Tin.Inlet;
            vapor = VFin.Inlet;
        }

        if (NotIp)
        {
            Tin = new Common.InOut<Temperature>(temp, new Temperature());
            VFin = new Common.InOut<VaporFraction>(vapor, new VaporFraction());
        }
        else
        {
            Tin = new Common.InOut<Temperature>(new Temperature(), temp);
            VFin = new Common.InOut<VaporFraction>(new VaporFraction(), vapor);
        }
    }
}
