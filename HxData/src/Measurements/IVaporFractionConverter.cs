/*
 * Converts a vapor fraction between molar and mass bases, one method each way.
 */
namespace Measurements
{
    public interface IVaporFractionConverter
    {
        double CalculateMassVaporFraction(double molarVaporFraction);

        double CalculateMolarVaporFraction(double massVaporFraction);
    }
}
