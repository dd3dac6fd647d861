using System;
using System.IO;
using iTextSharp.text;

/// <summary>
/// The helpers of the reports that both versions (ReportBuilder and ReportWriter2) call: moved here
/// from ReportBuilder.MeasurementsSection.cs and ReportBuilder.Sides.cs, in the build while the rest of ReportBuilder waits.
/// </summary>
public static partial class ReportBuilder
{
    /// <summary>
    /// A value of 10 or more is divided by ten once, using integer division. For example, 23
    /// becomes 2 and 150 becomes 15; values below 10 are returned unchanged.
    /// </summary>
    public static Measurements.PressureType ReducePressureType(Measurements.PressureType pressureType)
    {
        int typeValue = (int)pressureType;
        if (typeValue >= 10)
        {
            typeValue /= 10;
        }
        return (Measurements.PressureType)typeValue;
    }

    /// <summary>
    /// Encodes the bitmap as JPEG in memory and tags the bytes with the bitmap's pixel size. The
    /// stream is disposed even if Save throws; the bitmap is left to the caller.
    /// </summary>
    public static Jpeg ConvertToJpeg(System.Drawing.Bitmap bitmap)
    {
        Jpeg jpeg = default(Jpeg);
        MemoryStream stream = new MemoryStream();

        try
        {
            bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Jpeg);
            jpeg = new Jpeg(stream.ToArray(), bitmap.Width, bitmap.Height);
        }
        finally
        {
            if (System.Object.ReferenceEquals(stream, null) != true)
            {
                ((IDisposable)stream).Dispose();
            }
        }
        return jpeg;
    }

	/// <summary>
	/// Exact comparison with no tolerance: any difference, or a NaN, gives the first text. Equal
	/// values pick the second text only when both are exactly 1.0.
	/// </summary>
	internal static string CompareDescription(double a, double a1)
	{
		string result;
		if (a != a1)
		{
			result = StringTable.tne(48474);
		}
		else if (a == 1.0)
		{
			result = StringTable.tne(48489);
		}
		else
		{
			result = StringTable.tne(48495);
		}
		return result;
	}

	internal static double GetMolarVaporFraction(Measurements.Temperature a, Measurements.VaporFraction a1, Fluids.Fluid a2)
	{
		double result;
		// An open vapor fraction is replaced by the fluid's own vapor quality at the given
		// temperature. Either way the result is molar.
		if (a1.IsValueOpen)
		{
			result = a2.GetVaporQuality(a).Convert(Measurements.VaporFractionType.Molar, a2);
		}
		else
		{
			result = a1.Convert(Measurements.VaporFractionType.Molar, a2);
		}
		return result;
	}

	internal static string FormatValueOrZero(double a)
	{
		string result;
		// Only exact zero, including negative zero, gets the fixed text instead of the numeric
		// format.
		if (a == 0.0)
		{
			result = StringTable.tne(3506);
		}
		else
		{
			result = a.ToString(StringTable.tne(24497));
		}
		return result;
	}

	/// <summary>
	/// Both coefficients are taken in the database unit, so their entered units do not matter.
	/// Example: 550 against 500 gives 10. A zero second value gives Infinity or NaN, not an
	/// exception.
	/// </summary>
	internal static double GetRelativeDifferencePercent(Measurements.HeatCoefficient a, Measurements.HeatCoefficient a1)
	{
		return 100.0 * (a.Convert(Measurements.Measurement<Measurements.HeatCoefficientType, Measurements.HeatCoefficient>.GetDatabaseUOM()) - a1.Convert(Measurements.Measurement<Measurements.HeatCoefficientType, Measurements.HeatCoefficient>.GetDatabaseUOM())) / a1.Convert(Measurements.Measurement<Measurements.HeatCoefficientType, Measurements.HeatCoefficient>.GetDatabaseUOM());
	}
}
