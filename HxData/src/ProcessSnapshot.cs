/*
 * Carries one set of readings as plain get/set properties: a single heat coefficient plus arrays
 * of coefficients, ratios, inlet and outlet temperatures and inlet and outlet viscosities. No
 * property checks or copies its value, so an assigned array is stored by reference and later
 * changes made through the caller's array show through the getter.
 */
using Measurements;

public class ProcessSnapshot
{
    private HeatCoefficient condenserCoefficient;
    private HeatCoefficient[] evaporatorCoefficients;
    private double[] evaporatorInternalFactors;
    private Temperature[] condIn;
    private Temperature[] condOut;
    private Viscosity[] evapViscosities;
    private Viscosity[] evapBulkViscosities;
    public HeatCoefficient Coefficient
    {
        get { return condenserCoefficient; }
        set { condenserCoefficient = value; }
    }
    public HeatCoefficient[] CoefficientPair
    {
        get { return evaporatorCoefficients; }
        set { evaporatorCoefficients = value; }
    }
    public double[] RatioPair
    {
        get { return evaporatorInternalFactors; }
        set { evaporatorInternalFactors = value; }
    }
    public Temperature[] InletTemperatures
    {
        get { return condIn; }
        set { condIn = value; }
    }
    public Temperature[] OutletTemperatures
    {
        get { return condOut; }
        set { condOut = value; }
    }
    public Viscosity[] InletViscosities
    {
        get { return evapViscosities; }
        set { evapViscosities = value; }
    }
    public Viscosity[] OutletViscosities
    {
        get { return evapBulkViscosities; }
        set { evapBulkViscosities = value; }
    }
}
