/*
 * Static numeric helpers for a heat-exchanger calculator. SolveBySecant and SolveWithSearch each
 * find the value of their third argument at which a model function (ComputeWallFactor or
 * ComputeLimitValue) reaches a target, using Newton steps with a forward-difference slope.
 * SolveCoefficient and SolveAngleIteration solve related balances in closed form and by iteration.
 * The rest are polynomial fits, step-rounding tables, a cover deflection formula and a nozzle pipe
 * dimension table. No state is shared, and many methods return -999 to signal failure instead of
 * throwing.
 */
using System;

public partial class SpiralCostCalculator
{
    /// <summary>
    /// Newton iteration on the third argument of ComputeWallFactor, starting at 100, until that
    /// function equals c; c is the target and is never passed on. It stops once a step is no larger
    /// than .001 and returns -999 after 100 passes.
    /// </summary>
    public static double SolveBySecant(double a, double b, double c, double d, double e, double f, double g)
    {
        double tr1 = 100;
        double dxdf = .1;
        int j = 0;

        // dxdf starts at .1, so the loop always runs at least once.
        while (Math.Abs(dxdf) > .001)
        {
            j++;
            if (j > 100)
            {
                return -999;
            }
            double valL = ComputeWallFactor(a, b, tr1, d, e, f, g);
            double f1 = valL - c;
            double valL2 = ComputeWallFactor(a, b, tr1 + .001, d, e, f, g);
            // Forward-difference slope with step .001; it stands in for the derivative in the
            // Newton update below.
            double denit = (valL2 - valL) / .001;
            dxdf = f1 / denit;
            tr1 -= dxdf;
        }
        return tr1;

    }
    /// <summary>
    /// Starts from the integer k just above a/b scaled by 1.570796325 (never below 2, so k*k-1 is
    /// never zero) and raises k by one each pass. It returns the last series value before the first
    /// increase, which is a discrete minimum over k. For example, a=2 and b=1 give valS≈3.14 and a
    /// starting k of 4, while a=0.5 and b=1 give valS≈0.785, floor+1=1, and the start is raised to
    /// 2.
    /// </summary>
    public static double ComputeWallFactor(double a, double b, double c, double d, double e, double f, double g)
    {
        double result = 0;
        bool found = false;

        double L = c - d - e;
        double valRcw = L / a;
        double valS = 1.570796325 * a / b;
        int k = Math.Max(FloorToInt(valS) + 1, 2);

        double valM = 20 * valRcw / ((k * k - 1) * Math.Pow(1 + Math.Pow(k / valS, 2), 2));
        // Does not depend on k; g of 1 or -1 makes the denominator zero.
        double valN = 80 / (12 * (1 - g * g));
        double valP = k * k - 1 + (2 * k * k - 1 - g) / Math.Pow(1 + k / valS, 2);
        double valR = valRcw * valRcw * valRcw;
        double valW = f / 3 * (valM + valN * valP * valR);

        while (!found)
        {
            k++;
            valM = 20 * valRcw / ((k * k - 1) * Math.Pow(1 + Math.Pow(k / valS, 2), 2));
            valN = 80 / (12 * (1 - g * g));
            valP = k * k - 1 + (2 * k * k - 1 - g) / Math.Pow(1 + k / valS, 2);
            valR = valRcw * valRcw * valRcw;
            double valX = f / 3 * (valM + valN * valP * valR);
            // The search stops only on a strict increase; equal values keep it going.
            if (valX > valW)
            {
                result = valW;
                found = true;
            }
            else
            {
                valW = valX;
            }

            // The limit depends only on a, b and L, so it is the same on every pass; the search
            // gives up with -999 once k passes it by more than 100.
            int limit = FloorToInt(1.63 * Math.Pow(Math.Pow(a, 3) / (b * b * L), 0.25));
            if (k - limit > 100)
            {
                return -999;
            }
        }
        return result;

    }
    /// <summary>
    /// Rounds to the nearest integer and steps down one if rounding went up. 2.7 rounds to 3 with
    /// c=-0.3, so it returns 2; -1.2 rounds to -1 with c=-0.2, so it returns -2; 2.5 rounds to 2
    /// (the default to-even rounding) with c=0.5, so it returns 2.
    /// </summary>
    public static int FloorToInt(double a)
    {
        int b;
        double c;
        b = (int)Math.Round(a);
        c = a - b;
        if (c < 0.0)
        {
            return b - 1;
        }
        else
        {
            return b;
        }

    }
    /// <summary>
    /// Rounds, then steps up one if rounding went down. 2.3 gives 2 with c=0.3, so it returns 3;
    /// 2.7 gives 3 with c=-0.3, so it returns 3; 3.0 gives 3 with c=0.
    /// </summary>
    public static int CeilToInt(double a)
    {
        int b;
        double c;
        b = (int)Math.Round(a);
        c = a - b;
        if (c <= 0.0)
        {
            return b;
        }
        else
        {
            return b + 1;
        }

    }

    /// <summary>
    /// Same Newton scheme as SolveBySecant, but it starts at 5 and drives ComputeLimitValue to the
    /// target c, with the same .001 tolerance and 100-pass limit.
    /// </summary>
    public static double SolveWithSearch(double a, double b, double c, double d, double e, double f, double g)
    {
        double tr1 = 5;
        double dxdf = .1;
        int j = 0;

        while (Math.Abs(dxdf) > .001)
        {
            j++;
            if (j > 100)
            {
                return -999;
            }
            double valL = ComputeLimitValue(a, b, tr1, d, e, f, g);
            double f1 = valL - c;
            double valL2 = ComputeLimitValue(a, b, tr1 + .001, d, e, f, g);
            double denit = (valL2 - valL) / .001;
            dxdf = f1 / denit;
            tr1 = tr1 - dxdf;
        }
        return tr1;
    }

    /// <summary>
    /// The numerator 20*g*x/1.6 is the same in both branches. When a/b is at most 5 (5 itself
    /// included), it is reduced by the factor 1+m/n; above 5, the larger of it and a term quadratic
    /// in (c-d-e)/b is returned.
    /// </summary>
    public static double ComputeLimitValue(double a, double b, double c, double d, double e, double f, double g)
    {

        double m;
        double n;
        double x = (c - d - e) / a;
        double r = a / b;
        double i;
        if (r <= 5)
        {
            i = 20 * g * x / 1.6;
            m = 1.5 * f * (1 - 0.2 * a / b) * a;
            n = 100 * (c - d - e);
            return i / (1 + m / n);
        }

        i = 20 * g / 1.6 * x;
        double s = 30 * g / 1.6 * Math.Pow((c - d - e) / b, 2);
        return Math.Max(i, s);
    }

    /// <summary>
    /// Returns the k at which h*k + valM4 equals valKw*valRc*(k - d). This is the balance that
    /// SolveAngleIteration drives to zero, with its cosine factor (1+cos²)/2 taken as 1. The result
    /// comes from moving the k terms to one side.
    /// </summary>
    public static double SolveCoefficient(double a, double b, double c, int d, double e, double f, double g)
    {
        double h = (a + e + f) / 2;
        double valM4 = d * (c + e + f);
        double valRc = c - e - f;
        double valKw = (g * (10 / b)) - 0.5;
        return ((-d * valRc * valKw) - valM4) / (h - valRc * valKw);
    }
    /// <summary>
    /// Newton iteration on the angle valBS3 (radians, as Math.Cos takes), starting at 1. Each pass
    /// derives k = i/(2cos θ) and the residual w, then repeats at θ+.001 for a forward-difference
    /// slope. It returns -999 after 20 passes without a step of .001 or less.
    /// </summary>
    public static double SolveAngleIteration(double a, double b, double c, double d, double e, double f, double g, double i)
    {
        double w;
        double x;
        double y;
        int j = 0;

        double h = (a + e + f) / 2;
        double valM = d * (c + e + f);
        double valRc = c - e - f;
        double valKw = g * (10 / b) - 0.5;
        double valBS3 = 1;
        double valK1 = 0.1;
        double k;

        while (Math.Abs(valK1) > .001)
        {
            j++;
            if (j > 20)
            {
                return -999;
            }
            k = i / (2 * Math.Cos(valBS3));
            w = (h * k * (1 + Math.Pow(Math.Cos(valBS3), 2)) / 2 + valM) / ((k - d) * valRc) - valKw;
            k = i / (2 * Math.Cos(valBS3 + .001));
            y = (h * k * (1 + Math.Pow(Math.Cos(valBS3 + .001), 2)) / 2 + valM) / ((k - d) * valRc) - valKw;
            x = (y - w) / .001;
            valK1 = w / x;
            valBS3 = valBS3 - valK1;
        }
        return valBS3;
    }
    /// <summary>
    /// Subtracts a from b on even-numbered steps and a-1 on odd ones, and returns how many steps
    /// bring b to zero or below. For a=5 and b=12: 12→7, 7→3, 3→-2, which returns 3. If b starts at
    /// zero or below, it returns 0. c reaches 21 on the 20th pass, so that pass returns -999 even
    /// if b has just reached zero.
    /// </summary>
    public static int CountSubtractions(int a, int b)
    {
        int i = 1;

        int c = i;
        int d = 0;

        while (b > 0)
        {
            c++;
            // IEEERemainder(d, 2) is 0 exactly when d is even; for odd d it is ±1.
            b = Math.IEEERemainder(d, 2) == 0 ? b - a : b - (a - 1);
            d++;

            if (c > 20)
            {
                return -999;
            }
        }

        return d;



    }
    /// <summary>
    /// Maps a value to the next size in a fixed ladder from 2 to 150. Each cut-off lies a little
    /// below its size, so a value just under one size moves up a step: 2.95 is not below 2.88 but
    /// is below 3.86, so it gives 4.0; 3.9 gives 5.0. Any value under 1.89, negatives included,
    /// gives 2. Values of 149 or more, and NaN (every comparison is false), give -999.
    /// </summary>
    public static double RoundToStandardSize(double a)
    {
        double result;

        double b = a;

        double c = 1.89;

        if (b < c)
            return 2;

        double d = a;

        double e = 2.39;

        if (d < e)
            return 2.5;

        double f = a;
        double g = 2.88;

        if (f < g)
            return 3;

        if(a < 3.86)
        {
            result = 4.0;
        }
        else if(a < 4.6)
        {
            result = 5.0;
        }
        else if(a < 5.6)
        {
            result = 6.0;
        }
        else if(a < 7.6)
        {
            result = 8.0;
        }
        else if(a < 9.5)
        {
            result = 10.0;
        }
        else if(a < 11.5)
        {
            result = 12.0;
        }
        else if(a < 14.5)
        {
            result = 15.0;
        }
        else if(a < 19.4)
        {
            result = 20.0;
        }
        else if(a < 24.4)
        {
            result = 25.0;
        }
        else if(a < 29.2)
        {
            result = 30.0;
        }
        else if(a < 39.2)
        {
            result = 40.0;
        }
        else if(a < 49.0)
        {
            result = 50.0;
        }
        else if(a < 59.0)
        {
            result = 60.0;
        }
        else if(a < 69.0)
        {
            result = 70.0;
        }
        else if(a < 79.0)
        {
            result = 80.0;
        }
        else if(a < 89.0)
        {
            result = 90.0;
        }
        else if(a < 99.0)
        {
            result = 100.0;
        }
        else if(a < 109.0)
        {
            result = 110.0;
        }
        else if(a < 119.0)
        {
            result = 120.0;
        }
        else if(a < 129.0)
        {
            result = 130.0;
        }
        else if(a < 139.0)
        {
            result = 140.0;
        }
        else if(a < 149.0)
        {
            result = 150.0;
        }
        else
        {
            result = -999;
        }
        return result;
    }
    /// <summary>
    /// Below 2 it gives 2, [2, 2.5) gives 2.5, and [2.5, 210) rounds up to a whole number (7.2
    /// gives 8, 7.0 stays 7); 210 or more gives -999.
    /// </summary>
    public static double ClampToRange(double a)
    {
        double result;

        double b = a;

        double c = 2.0;

        if (b < c)
            return 2;

        if(a < 2.5)
        {
            result = 2.5;
        }
        else if(a < 210)
        {
            result = Math.Ceiling(a);
        }
        else
        {
            result = -999;
        }
        return result;
    }
    public static double EvaluateSeriesRatio(double a, double b)
    {
        // Index 0 is never read; the loop pairs entry e with the ratio raised to e-1, which makes
        // a cubic in a/b.
        double[] g = { 0, 1.489146, -.2393499, -.3351798, .08521176 };
        double[] c = g;


        double i = a / b;
        // Ratios under .43 are refused with -999; at a ratio of 1 the cubic sums to about 0.99983.
        if(i < .43)
            return -999;


        double d = 0.0;

        double[] array = c;

        for(int e = 1; e < array.Length; e++)
        {
            d = d + array[e] * Math.Pow(a / b, e - 1);
        }


        return d;
    }
    /// <summary>
    /// Math.Sqrt returns NaN when d*f/(10*e) is negative, and that NaN passes through to the
    /// result.
    /// </summary>
    public static double ComputeIntermediateValue(double a, double b, double c, double d, double e, double f, double g, double i)
    {
        return a * b * c * Math.Sqrt(d * f / (10 * e)) + g + i;
    }
    public static double EvaluateAltSeries(double a, double b)
    {
        // Entries 1 to 6 are the coefficients of a fifth-degree polynomial in a/b; at a ratio of 0
        // the result is the first one, 1.00100344.
        double[] g = { 0, 1.00100344, .94428468, -4.312102, 8.389435, -9.20628384, 3.69494196 };
        double[] c = g;

        double i = a / b;

        // Ratios above 0.8 give 0; a ratio of exactly 0.8 is still evaluated.
        if(i > 0.8)
            return 0;

        double d = 0.0;

        double[] array = c;

        for(int e = 1; e < array.Length; e++)
        {
            d = d + array[e] * Math.Pow(a / b, e - 1);
        }

        return d;
    }
    /// <summary>
    /// CoverDeflection
    /// </summary>
    /// <param name="p">设计压力</param>
    /// <param name="dD">r内衬直径</param>
    /// <param name="F">SVN公式11</param>
    /// <param name="endCoverMatl">封头/端盖的材料</param>
    /// <param name="designTemp">封头/端盖的设计温度</param>
    public static double CoverDeflection(double p, double dD, double F, HxData.Model.ModelPlate endCoverMatl, Measurements.Temperature designTemp)
    {
        double result;
        // Elastic modulus of the cover material at the design temperature, converted to
        // megapascals, so the deflection formula below works in that unit.
        double matlE = endCoverMatl.MetalMatlCode.MatlElasticModulus.GetPressure(designTemp).Convert(Measurements.PressureType.MegapascalsGauge);

        // The fourth power of half of dD, multiplied by p/10 and divided by matlE*F, raised to
        // 0.3333333, an approximate cube root.
        result = Math.Pow(0.695625 * (p / 10) * Math.Pow(dD / 2, 4) / (matlE * F), 0.3333333);

        return result;

    }
    /// <summary>
    /// 根据公称尺寸返回接管的壁厚和外径
    /// </summary>
    /// <param name="size">公称尺寸</param>
    /// <param name="thicknes">壁厚</param>
    /// <param name="outsideDiameter">外径</param>
    public static void GetNozzlePipeDim(HxData.Model.NominalSize size, out Measurements.Length thicknes, out Measurements.Length outsideDiameter)
    {
        // Matches the size in millimetres by exact floating-point equality against 15 listed
        // sizes. Any size not in the list, such as 450, sets both outputs to zero-length values,
        // which a caller can test for.
        double num = size.Size.Convert(Measurements.LengthType.MilliMeter);

        if(num == 25)
        {
            thicknes = new Measurements.Length(Measurements.LengthType.MilliMeter, 3.2);
            outsideDiameter = new Measurements.Length(Measurements.LengthType.MilliMeter, 33.7);
        }
        else if(size.Size.Convert(Measurements.LengthType.MilliMeter) == 32)
        {
            thicknes = new Measurements.Length(Measurements.LengthType.MilliMeter, 3.6);
            outsideDiameter = new Measurements.Length(Measurements.LengthType.MilliMeter, 42.4);
        }
        else if(size.Size.Convert(Measurements.LengthType.MilliMeter) == 40)
        {
            thicknes = new Measurements.Length(Measurements.LengthType.MilliMeter, 3.6);
            outsideDiameter = new Measurements.Length(Measurements.LengthType.MilliMeter, 48.3);
        }
        else if(size.Size.Convert(Measurements.LengthType.MilliMeter) == 50)
        {
            thicknes = new Measurements.Length(Measurements.LengthType.MilliMeter, 3.6);
            outsideDiameter = new Measurements.Length(Measurements.LengthType.MilliMeter, 60.3);
        }
        else if(size.Size.Convert(Measurements.LengthType.MilliMeter) == 65)
        {
            thicknes = new Measurements.Length(Measurements.LengthType.MilliMeter, 4);
            outsideDiameter = new Measurements.Length(Measurements.LengthType.MilliMeter, 76.1);
        }
        else if(size.Size.Convert(Measurements.LengthType.MilliMeter) == 80)
        {
            thicknes = new Measurements.Length(Measurements.LengthType.MilliMeter, 4);
            outsideDiameter = new Measurements.Length(Measurements.LengthType.MilliMeter, 88.9);

        }
        else if(size.Size.Convert(Measurements.LengthType.MilliMeter) == 100)
        {
            thicknes = new Measurements.Length(Measurements.LengthType.MilliMeter, 4.5);
            outsideDiameter = new Measurements.Length(Measurements.LengthType.MilliMeter, 114.3);
        }
        else if(size.Size.Convert(Measurements.LengthType.MilliMeter) == 125)
        {
            thicknes = new Measurements.Length(Measurements.LengthType.MilliMeter, 5);
            outsideDiameter = new Measurements.Length(Measurements.LengthType.MilliMeter, 139.7);

        }
        else if(size.Size.Convert(Measurements.LengthType.MilliMeter) == 150)
        {
            thicknes = new Measurements.Length(Measurements.LengthType.MilliMeter, 5);
            outsideDiameter = new Measurements.Length(Measurements.LengthType.MilliMeter, 168.3);

        }
        else if(size.Size.Convert(Measurements.LengthType.MilliMeter) == 200)
        {
            thicknes = new Measurements.Length(Measurements.LengthType.MilliMeter, 8);
            outsideDiameter = new Measurements.Length(Measurements.LengthType.MilliMeter, 219.1);

        }
        else if(size.Size.Convert(Measurements.LengthType.MilliMeter) == 250)
        {
            thicknes = new Measurements.Length(Measurements.LengthType.MilliMeter, 8);
            outsideDiameter = new Measurements.Length(Measurements.LengthType.MilliMeter, 273);

        }
        else if(size.Size.Convert(Measurements.LengthType.MilliMeter) == 300)
        {
            thicknes = new Measurements.Length(Measurements.LengthType.MilliMeter, 8);
            outsideDiameter = new Measurements.Length(Measurements.LengthType.MilliMeter, 323.9);

        }
        else if(size.Size.Convert(Measurements.LengthType.MilliMeter) == 350)
        {
            thicknes = new Measurements.Length(Measurements.LengthType.MilliMeter, 10);
            outsideDiameter = new Measurements.Length(Measurements.LengthType.MilliMeter, 355.6);
        }
        else if(size.Size.Convert(Measurements.LengthType.MilliMeter) == 400)
        {
            thicknes = new Measurements.Length(Measurements.LengthType.MilliMeter, 10);
            outsideDiameter = new Measurements.Length(Measurements.LengthType.MilliMeter, 406.4);

        }
        else if(size.Size.Convert(Measurements.LengthType.MilliMeter) == 500)
        {
            thicknes = new Measurements.Length(Measurements.LengthType.MilliMeter, 10);
            outsideDiameter = new Measurements.Length(Measurements.LengthType.MilliMeter, 508);

        }
        else
        {
            thicknes = new Measurements.Length(Measurements.LengthType.MilliMeter, 0);
            outsideDiameter = new Measurements.Length(Measurements.LengthType.MilliMeter, 0);

        }

    }
}
