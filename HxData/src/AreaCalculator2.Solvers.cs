/*
 * Static numeric helpers for sizing calculations. Two Newton-Raphson solvers find the thickness at
 * which ComputeCriticalRatio or ComputeMaxCapacity reaches a target value, estimating the slope
 * from a 0.001 finite difference. A third Newton loop solves for an angle using the same terms as
 * ComputeBoundaryTerm. The remaining members round values onto size ladders, evaluate fixed
 * polynomials, and map nominal sizes to pipe dimensions. Failure paths return -999 rather than
 * throwing, so callers must check for it.
 */
using System;
using System.Linq;
using System.Text;
using Measurements;
using HxData;
using HxData.Model;

public partial class AreaCalculator2 : CalculatorBase<ExchangerSpecification, CalculationResult3>
{
    /// <summary>
    /// Starts at thickness 100 and applies Newton steps thickness -= (f - target) / f', where f' is
    /// taken from f(t + 0.001). It stops once a step is no larger than 0.001 in magnitude, and
    /// returns -999 if that has not happened by the 100th pass.
    /// </summary>
    public static double SolveNewtonRaphson(double radius, double length, double target, double corrosion, double tolerance, double modulus, double poisson)
    {
        double thickness = 100;
        double step = 0.1;
        int iterations = 0;
        while (Math.Abs(step) > 0.001)
        {
            iterations++;
            if (iterations > 100)
                return -999;
            double value = ComputeCriticalRatio(radius, length, thickness, corrosion, tolerance, modulus, poisson);
            double difference = value - target;
            double shifted = ComputeCriticalRatio(radius, length, thickness + 0.001, corrosion, tolerance, modulus, poisson);
            double slope = (shifted - value) / 0.001;
            step = difference / slope;
            thickness -= step;
        }
        return thickness;
    }

    /// <summary>
    /// Computes the value for the starting lobe count, then raises the count one at a time while
    /// the value keeps falling. It returns the last value before the first rise, which is the
    /// minimum along that walk.
    /// </summary>
    public static double ComputeCriticalRatio(double radius, double length, double thickness, double corrosion, double tolerance, double modulus, double poisson)
    {
        double result = 0;
        // Only the thickness left after subtracting corrosion and tolerance enters the ratio, so
        // that allowance is excluded from the calculation.
        double effective = thickness - corrosion - tolerance;
        double ratio = effective / radius;
        bool found = false;
        double z = 1.570796325 * radius / length;
        // The search starts at floor(z)+1 lobes but never below 2. For example, z = 2.7 gives 3
        // lobes, and z = 0.5 gives 1, which is raised to 2.
        int lobes = Math.Max(FloorToInt(z) + 1, 2);
        double m = 20 * ratio / ((lobes * lobes - 1) * Math.Pow(1 + Math.Pow(lobes / z, 2), 2));
        // p and s do not depend on the lobe count, so recomputing them inside the loop gives the
        // same values.
        double p = 80 / (12 * (1 - poisson * poisson));
        double r = lobes * lobes - 1 + (2 * lobes * lobes - 1 - poisson) / (1 + Math.Pow(lobes / z, 2));
        double s = ratio * ratio * ratio;
        double minimum = modulus / 3 * (m + p * r * s);
        while (!found)
        {
            lobes++;
            m = 20 * ratio / ((lobes * lobes - 1) * Math.Pow(1 + Math.Pow(lobes / z, 2), 2));
            p = 80 / (12 * (1 - poisson * poisson));
            r = lobes * lobes - 1 + (2 * lobes * lobes - 1 - poisson) / (1 + Math.Pow(lobes / z, 2));
            s = ratio * ratio * ratio;
            double current = modulus / 3 * (m + p * r * s);
            if (current > minimum)
            {
                result = minimum;
                found = true;
            }
            else
            {
                minimum = current;
            }
            // The loop gives up with -999 once the lobe count is more than 100 above this
            // estimate. This bounds the loop when the value never rises.
            int minimumLobes = FloorToInt(1.63 * Math.Pow(Math.Pow(radius, 3) / (length * length * effective), 0.25));
            if (lobes - minimumLobes > 100)
                return -999;
        }
        return result;
    }

    /// <summary>
    /// Rounds to the nearest integer, then steps down one if the input lies below that integer. For
    /// example, 2.7 rounds to 3, the difference is -0.3, and the result is 2. For -1.2, it rounds
    /// to -1 and returns -2.
    /// </summary>
    public static int FloorToInt(double a)
    {
        int b = (int)Math.Round(a);
        double c = a - b;
        if (c < 0)
            return b - 1;
        return b;
    }

    /// <summary>
    /// Mirror of FloorToInt. For example, 2.2 rounds to 2, the difference is +0.2, and the result
    /// is 3. An exact 2.0 stays 2.
    /// </summary>
    public static int CeilingToInt(double a)
    {
        int b = (int)Math.Round(a);
        double c = a - b;
        if (c <= 0)
            return b;
        return b + 1;
    }

    /// <summary>
    /// Same Newton scheme as SolveNewtonRaphson, but it starts at thickness 5 and solves against
    /// ComputeMaxCapacity. The convergence test, the 100-pass cap and the -999 result are the same.
    /// </summary>
    public static double SolveNewtonVariant(double width, double length, double target, double corrosion, double tolerance, double factor, double stress)
    {
        double thickness = 5;
        double step = 0.1;
        int iterations = 0;
        while (Math.Abs(step) > 0.001)
        {
            iterations++;
            if (iterations > 100)
                return -999;
            double value = ComputeMaxCapacity(width, length, thickness, corrosion, tolerance, factor, stress);
            double difference = value - target;
            double shifted = ComputeMaxCapacity(width, length, thickness + 0.001, corrosion, tolerance, factor, stress);
            double slope = (shifted - value) / 0.001;
            step = difference / slope;
            thickness -= step;
        }
        return thickness;
    }

    /// <summary>
    /// Works with the thickness net of corrosion and tolerance throughout. The width/length aspect
    /// selects one of two formulas.
    /// </summary>
    public static double ComputeMaxCapacity(double width, double length, double thickness, double corrosion, double tolerance, double factor, double stress)
    {
        double ratio = (thickness - corrosion - tolerance) / width;
        double aspect = width / length;
        double first;
        double second;
        if (aspect <= 5)
        {
            first = 20 * stress * ratio / 1.6;
            second = 1.5 * factor * (1 - 0.2 * width / length) * width;
            double limit = 100 * (thickness - corrosion - tolerance);
            // For aspects up to 5, the first term is reduced by the divisor 1 + second/limit,
            // where limit scales with the net thickness.
            return first / (1 + second / limit);
        }
        first = 20 * stress / 1.6 * ratio;
        second = 30 * stress / 1.6 * Math.Pow((thickness - corrosion - tolerance) / length, 2);
        // For aspects above 5, the larger of a linear term and a squared term in the net thickness
        // is returned.
        return Math.Max(first, second);
    }

    /// <summary>
    /// Combines the same derived quantities that SolveIterativeRoot builds (half, total, net,
    /// pitch) into a single closed-form ratio.
    /// </summary>
    public static double ComputeBoundaryTerm(double outerSize, double spacing, double innerSize, int count, double clearance, double allowance, double span)
    {
        double half = (outerSize + clearance + allowance) / 2;
        double total = count * (innerSize + clearance + allowance);
        double net = innerSize - clearance - allowance;
        // For example, span 2 with spacing 5 gives a pitch of 2 * 2 - 0.5 = 3.5.
        double pitch = span * (10 / spacing) - 0.5;
        return (-count * net * pitch - total) / (half - net * pitch);
    }

    /// <summary>
    /// Newton iteration on an angle in radians, starting at 1. Math.Cos works in radians, so the
    /// result is in radians too. It drives the expression (which has pitch subtracted) to zero and
    /// returns -999 if the step has not shrunk to 0.001 or less by the 20th pass.
    /// </summary>
    public static double SolveIterativeRoot(double outerSize, double spacing, double innerSize, double count, double clearance, double allowance, double span, double load)
    {
        int iterations = 0;
        double half = (outerSize + clearance + allowance) / 2;
        double total = count * (innerSize + clearance + allowance);
        double net = innerSize - clearance - allowance;
        double pitch = span * (10 / spacing) - 0.5;
        double angle = 1;
        double step = 0.1;
        while (Math.Abs(step) > 0.001)
        {
            iterations++;
            if (iterations > 20)
                return -999;
            // side grows as cos(angle) shrinks. It is recomputed at angle + 0.001 below so that
            // the finite difference reflects both uses of the angle.
            double side = load / (2 * Math.Cos(angle));
            double value = (half * side * (1 + Math.Pow(Math.Cos(angle), 2)) / 2 + total) / ((side - count) * net) - pitch;
            side = load / (2 * Math.Cos(angle + 0.001));
            double shifted = (half * side * (1 + Math.Pow(Math.Cos(angle + 0.001), 2)) / 2 + total) / ((side - count) * net) - pitch;
            double slope = (shifted - value) / 0.001;
            step = value / slope;
            angle -= step;
        }
        return angle;
    }

    /// <summary>
    /// Subtracts step and step-1 alternately from remaining, starting with the full step, and
    /// counts the subtractions until remaining is no longer positive. For example, step 5 with
    /// remaining 12 gives 12→7→3→-2, which returns 3.
    /// </summary>
    public static int CountStepsUntilLimit(int step, int remaining)
    {
        int iterations = 1;
        int count = 0;
        while (remaining > 0)
        {
            iterations++;
            // IEEERemainder of an even count by 2 is 0, and for an odd count it is ±1. This
            // selects the full step on even counts.
            if (Math.IEEERemainder(count, 2) != 0)
                remaining -= step - 1;
            else
                remaining -= step;
            count++;
            // iterations starts at 1 and is checked after each subtraction, so the 20th pass
            // returns -999 even if remaining has just reached zero.
            if (iterations > 20)
                return -999;
        }
        return count;
    }

    /// <summary>
    /// Returns the first size in the ladder whose threshold exceeds the value. Each threshold sits
    /// just below the size it leads to, so 1.95 returns 2.5, not 2. Values of 149 or more return
    /// -999, and any value below 1.89, including negatives, returns 2.
    /// </summary>
    public static double RoundUpToNominalSize(double value)
    {
        if (value < 1.89)
            return 2;

        if (value < 2.39)
            return 2.5;

        if (value < 2.88)
            return 3;

        if (value < 3.86)
            return 4;

        if (value < 4.6)
            return 5;

        if (value < 5.6)
            return 6;

        if (value < 7.6)
            return 8;

        if (value < 9.5)
            return 10;

        if (value < 11.5)
            return 12;

        if (value < 14.5)
            return 15;

        if (value < 19.4)
            return 20;

        if (value < 24.4)
            return 25;

        if (value < 29.2)
            return 30;

        if (value < 39.2)
            return 40;

        if (value < 49)
            return 50;

        if (value < 59)
            return 60;

        if (value < 69)
            return 70;

        if (value < 79)
            return 80;

        if (value < 89)
            return 90;

        if (value < 99)
            return 100;

        if (value < 109)
            return 110;

        if (value < 119)
            return 120;

        if (value < 129)
            return 130;

        if (value < 139)
            return 140;

        if (value < 149)
            return 150;

        return -999;
    }

    /// <summary>
    /// Values below 2 return 2, and values in [2, 2.5) return 2.5. Anything from 2.5 up to 210 is
    /// rounded up to a whole number, so 2.5 gives 3 and 7.01 gives 8. Values of 210 or more return
    /// -999.
    /// </summary>
    public static double ClampAndCeilToSize(double value)
    {
        if (value < 2)
            return 2;
        if (value < 2.5)
            return 2.5;
        if (value < 210)
            return Math.Ceiling(value);
        return -999;
    }

    /// <summary>
    /// Cubic polynomial in x = value/reference built from coefficients[1..4]. Element 0 is never
    /// read. For x = 1 the sum is the coefficient total, about 0.99983. Ratios below 0.43 return
    /// -999.
    /// </summary>
    public static double EvaluateLowSeries(double value, double reference)
    {
        double[] coefficients = { 0, 1.489146, -0.2393499, -0.3351798, 0.08521176 };
        double sum = 0;
        if (value / reference < 0.43)
            return -999;
        for (int index = 1; index <= 4; index++)
            sum += coefficients[index] * Math.Pow(value / reference, index - 1);
        return sum;
    }

    public static double ComputeSimpleProduct(double factor1, double factor2, double factor3, double numerator, double divisor, double multiplier, double offset1, double offset2)
    {
        // A product of three factors and a square root, plus two additive offsets. The divisor is
        // scaled by 10 inside the root.
        return factor1 * factor2 * factor3 * Math.Sqrt(numerator * multiplier / (10 * divisor)) + offset1 + offset2;
    }

    /// <summary>
    /// Polynomial of degree five in x = value/reference built from coefficients[1..6]. At x = 0 it
    /// returns 1.00100344. Ratios above 0.8 return 0 rather than a series value.
    /// </summary>
    public static double EvaluateHighSeries(double value, double reference)
    {
        double[] coefficients = { 0, 1.00100344, 0.94428468, -4.312102, 8.389435, -9.20628384, 3.69494196 };
        double sum = 0;
        if (value / reference > 0.8)
            return 0;

        for (int index = 1; index <= 6; index++)
            sum += coefficients[index] * Math.Pow(value / reference, index - 1);
        return sum;
    }

    public static double CoverDeflection(double p, double dD, double F, ModelPlate endCoverMatl, Temperature designTemp)
    {
        // Takes the cover material's elastic modulus at the design temperature, converted to
        // megapascals gauge.
        double modulus = endCoverMatl.MetalMatlCode.MatlElasticModulus.GetPressure(designTemp).Convert(PressureType.MegapascalsGauge);
        // The outer power 0.3333333 takes an approximate cube root. The pressure is divided by 10
        // and the diameter is halved before being raised to the fourth power.
        return Math.Pow(0.695625 * (p / 10) * Math.Pow(dD / 2, 4) / (modulus * F), 0.3333333);
    }

    /// <summary>
    /// Converts the nominal size to millimetres and matches it with exact equality against the
    /// listed sizes. Both out values are assigned on every path.
    /// </summary>
    public static void GetNozzlePipeDim(NominalSize size, out Length thicknes, out Length outsideDiameter)
    {
        // Because the comparison is exact, a converted size that is not exactly one of the listed
        // numbers falls through to the zero result.
        double d = size.Size.Convert(LengthType.MilliMeter);

        if (d == 25)
        {
            thicknes = new Length(LengthType.MilliMeter, 3.2);
            outsideDiameter = new Length(LengthType.MilliMeter, 33.7);
            return;
        }

        if (d == 32)
        {
            thicknes = new Length(LengthType.MilliMeter, 3.6);
            outsideDiameter = new Length(LengthType.MilliMeter, 42.4);
            return;
        }

        if (d == 40)
        {
            thicknes = new Length(LengthType.MilliMeter, 3.6);
            outsideDiameter = new Length(LengthType.MilliMeter, 48.3);
            return;
        }

        if (d == 50)
        {
            thicknes = new Length(LengthType.MilliMeter, 3.6);
            outsideDiameter = new Length(LengthType.MilliMeter, 60.3);
            return;
        }

        if (d == 65)
        {
            thicknes = new Length(LengthType.MilliMeter, 4);
            outsideDiameter = new Length(LengthType.MilliMeter, 76.1);
            return;
        }

        if (d == 80)
        {
            thicknes = new Length(LengthType.MilliMeter, 4);
            outsideDiameter = new Length(LengthType.MilliMeter, 88.9);
            return;
        }

        if (d == 100)
        {
            thicknes = new Length(LengthType.MilliMeter, 4.5);
            outsideDiameter = new Length(LengthType.MilliMeter, 114.3);
            return;
        }

        if (d == 125)
        {
            thicknes = new Length(LengthType.MilliMeter, 5);
            outsideDiameter = new Length(LengthType.MilliMeter, 139.7);
            return;
        }

        if (d == 150)
        {
            thicknes = new Length(LengthType.MilliMeter, 5);
            outsideDiameter = new Length(LengthType.MilliMeter, 168.3);
            return;
        }

        if (d == 200)
        {
            thicknes = new Length(LengthType.MilliMeter, 8);
            outsideDiameter = new Length(LengthType.MilliMeter, 219.1);
            return;
        }

        if (d == 250)
        {
            thicknes = new Length(LengthType.MilliMeter, 8);
            outsideDiameter = new Length(LengthType.MilliMeter, 273);
            return;
        }

        if (d == 300)
        {
            thicknes = new Length(LengthType.MilliMeter, 8);
            outsideDiameter = new Length(LengthType.MilliMeter, 323.9);
            return;
        }

        if (d == 350)
        {
            thicknes = new Length(LengthType.MilliMeter, 10);
            outsideDiameter = new Length(LengthType.MilliMeter, 355.6);
            return;
        }

        if (d == 400)
        {
            thicknes = new Length(LengthType.MilliMeter, 10);
            outsideDiameter = new Length(LengthType.MilliMeter, 406.4);
            return;
        }

        if (d == 500)
        {
            thicknes = new Length(LengthType.MilliMeter, 10);
            outsideDiameter = new Length(LengthType.MilliMeter, 508);
            return;
        }

        // Any size not in the list yields zero for both thickness and outside diameter, so callers
        // must treat zero as "not found".
        thicknes = new Length(LengthType.MilliMeter, 0);
        outsideDiameter = new Length(LengthType.MilliMeter, 0);
    }
}
