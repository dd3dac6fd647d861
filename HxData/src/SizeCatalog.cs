/*
 * Provides fixed dropdown lists for sizes, angles, wall thicknesses and material names, filled
 * once by the static constructor. It also provides a lookup of a material's allowable stress at a
 * design temperature and a builder that turns the nominal sizes into LengthSize entries. The lists
 * are public mutable statics, so every caller shares the same instances. Plate thicknesses come
 * from the data service when the class is first used.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HxData.Model;
using HxMiddleLayer.Spiral;
using Measurements;

public static class SizeCatalog
{
    #region DROPDOWN VALUES

    public static List<double> NominalSizes = new List<double>();
    public static List<int> PrimaryAngles = new List<int>();
    public static List<int> SecondaryAngles = new List<int>();
    public static List<double> WallThicknesses = new List<double>();
    public static List<PlateThickness> PlateThickness = new List<PlateThickness>();

    public static List<string> MaterialNames = new List<string>();

    /// <summary>
    /// Static field initializers run before the static constructor body, so this repository exists
    /// by the time the loop below reads it.
    /// </summary>
    private static DataContext dataService = new CurrencyRepository();
    #endregion

    static SizeCatalog()
    {
        NominalSizes.AddRange(new double[]
        {
            50, 75, 100, 150, 200, 250, 300, 333, 375, 400, 450, 500,
            600, 624, 700, 750, 800, 900, 1000, 1250, 2000
        });

        PrimaryAngles.AddRange(new int[] { 35, 40, 45, 50 });
        SecondaryAngles.AddRange(new int[] { 35, 40, 45, 50, 55, 60, 65, 70, 75, 80, 85, 90, 95, 100 });

        WallThicknesses.AddRange(new double[] { 2, 2.5, 3, 4, 5, 6, 8 });

        MaterialNames.AddRange(new string[] { StringTable.GetText2(90018) });

        // One entry is added per wall thickness, so PlateThickness stays index-aligned with
        // WallThicknesses. A thickness with no matching record gets FirstOrDefault's default in
        // its slot.
        foreach (var thickness in WallThicknesses)
        {
            var Thicknesses = dataService.PlateThicknesses;
            var thiccness = Thicknesses.Where(t => t.thickness == thickness);

            PlateThickness.Add(thiccness.FirstOrDefault());
        }
    }

    static public ChannelClosure PassThroughClosure(ChannelClosure closure)
    {
        return closure;
    }

    #region Calculate spiral windings

    public static Pressure getSpiralMatlProperty(MetalMatlCode material, Temperature maxDesignTemp)
    {
        // Intermediate Values
        double interpolated_val;  // Property value from interpolation
        double[] temps = { 50, 100, 150, 200, 250, 300, 350, 400, 450 }; // Temps that corresponds with properties [C]
        double[] properties = new double[0]; // Allowable stresses for this material [Mpa]

        // The first matching branch wins, and some branches test PedLabel rather than Code. An
        // unmatched material leaves properties empty, so the indexing below throws
        // IndexOutOfRangeException.
        if (material.Code == MetalMatlCodes.m316Ti)
        {
            properties = new double[] { 244, 218, 206, 196, 186, 175, 169, 164, 160 };
        }
        else if (material.Code == MetalMatlCodes.m304_SS)
        {
            properties = new double[] { 228, 191, 172, 157, 145, 135, 129, 125, 122 };
        }
        else if (material.PedLabel == StringTable.GetText2(90028) || material.Code == MetalMatlCodes.m304L_SS)
        {
            properties = new double[] { 218, 181, 162, 147, 137, 127, 121, 116, 112 };
        }
        else if (material.Code == MetalMatlCodes.m316_SS)
        {
            properties = new double[] { 242, 211, 191, 177, 167, 156, 150, 144, 141 };
        }
        else if (material.Code == MetalMatlCodes.m316L_SS)
        {
            properties = new double[] { 237, 199, 181, 167, 157, 145, 139, 135, 130 };
        }
        else if (material.PedLabel == StringTable.GetText2(90035))
        {
            properties = new double[] { 314, 270, 245, 225, 215, 205, 190, 170, 160 };
        }
        else if (material.PedLabel == StringTable.GetText2(90042))
        {
            properties = new double[] { 251, 235, 220, 205, 190, 175, 165, 155, 145 };
        }
        else if (material.PedLabel == StringTable.GetText2(90049))
        {
            properties = new double[] { 410, 360, 335, 310, 295, 285, 999, 999, 999 };
        }
        else if (material.Code == MetalMatlCodes.Carbon_Steel)
        {
            properties = new double[] { 256, 241, 223, 205, 188, 173, 160, 150, 999 };
        }
        else if (material.Code == MetalMatlCodes.P265GH)
        {
            properties = new double[] { 256, 241, 223, 205, 188, 173, 160, 150, 999 };
        }
        else if (material.Code == MetalMatlCodes.m254_SMO)
        {
            properties = new double[] { 314, 270, 245, 225, 212, 200, 195, 190, 184 };
        }
        else if (material.PedLabel == StringTable.GetText2(87436))
        {
            properties = new double[] { 245, 195, 191, 145, 115, 105, 999, 999, 999 };
        }
        else if (material.Code == MetalMatlCodes.Hast_C_276)
        {
            properties = new double[] { 275, 275, 260, 245, 230, 215, 207.5, 200, 999 };
        }
        else if (material.PedLabel == StringTable.GetText2(90056))
        {
            properties = new double[] { 228, 208, 196, 186, 177, 167, 161, 156, 152 };
        }
        else if (material.PedLabel == StringTable.GetText2(90063))
        {
            properties = new double[] { 275, 275, 260, 245, 230, 215, 207.5, 200, 999 };
        }
        else if (material.PedLabel == StringTable.GetText2(90070))
        {
            properties = new double[] { 270, 265, 245, 225, 212.5, 200, 192.5, 185, 999 };
        }
        else if (material.PedLabel == StringTable.GetText2(90077))
        {
            properties = new double[] { 305, 305, 292.5, 280, 267.5, 255, 247.5, 240, 999 };
        }

        // Despite its name, this index selects the first table temperature above the design
        // temperature, which is the upper end of the interpolation bracket; 120 C gives index 2,
        // which is 150 C.
        int lowertempIndex = 0;
        if (maxDesignTemp.Convert(TemperatureType.Celsius) < 50)
        {
            // Temperatures under 50 C take index 0 and use the 50 C value without interpolation.
            lowertempIndex = 0;
        }
        else if (maxDesignTemp.Convert(TemperatureType.Celsius) < 100)
        {
            lowertempIndex = 1;
        }
        else if (maxDesignTemp.Convert(TemperatureType.Celsius) < 150)
        {
            lowertempIndex = 2;
        }
        else if (maxDesignTemp.Convert(TemperatureType.Celsius) < 200)
        {
            lowertempIndex = 3;
        }
        else if (maxDesignTemp.Convert(TemperatureType.Celsius) < 250)
        {
            lowertempIndex = 4;
        }
        else if (maxDesignTemp.Convert(TemperatureType.Celsius) < 300)
        {
            lowertempIndex = 5;
        }
        else if (maxDesignTemp.Convert(TemperatureType.Celsius) < 350)
        {
            lowertempIndex = 6;
        }
        else if (maxDesignTemp.Convert(TemperatureType.Celsius) < 400)
        {
            lowertempIndex = 7;
        }
        else if (maxDesignTemp.Convert(TemperatureType.Celsius) <= 450)
        {
            // Exactly 450 C is accepted and interpolates between 400 and 450 with the full span.
            lowertempIndex = 8;
        }
        else
        {
            // The tables end at 450 C.
            throw new ArgumentOutOfRangeException(nameof(maxDesignTemp));
        }

        if (lowertempIndex == 0)
        {
            interpolated_val = properties[lowertempIndex];
        }
        else
        {
            // 999 marks a temperature the material has no value for: only a design temperature at
            // the last real entry may be read beside it.
            if (properties[lowertempIndex - 1] == 999 || (properties[lowertempIndex] == 999 && maxDesignTemp.Convert(TemperatureType.Celsius) > temps[lowertempIndex - 1]))
            {
                throw new ArgumentOutOfRangeException(nameof(maxDesignTemp));
            }
            // This is linear interpolation between the bracketing entries. For m316Ti at 120 C it
            // gives 218 + (206 - 218) / 50 * 20 = 213.2 MPa. For Carbon_Steel at exactly 400 C the
            // weight is 0, so the 999 entry has no effect and the result is 150.
            interpolated_val = properties[lowertempIndex - 1] + ((properties[lowertempIndex] - properties[lowertempIndex - 1]) / (temps[lowertempIndex] - temps[lowertempIndex - 1])) * (maxDesignTemp.Convert(TemperatureType.Celsius) - temps[lowertempIndex - 1]);
        }

        // The interpolated stress is returned as a gauge pressure in megapascals.
        Pressure newPressure = new Pressure(PressureType.MegapascalsGauge, interpolated_val);
        return newPressure;
    }

    #endregion Calculate spiral windings

    #region Build Lists for Windings
    /// <summary>
    /// Builds one millimetre LengthSize per nominal size, in list order, then puts a placeholder
    /// first.
    /// </summary>
    public static List<LengthSize> BuildSizeList()
    {
        List<LengthSize> allThicknesses = new List<LengthSize>();
        LengthSize tm_calc;

        for (int windingNumber = 0; windingNumber < SizeCatalog.NominalSizes.Count(); windingNumber++)
        {
            // The multiplier is 2 raised to the position, so each size gets a distinct bit: 50 mm
            // gets 1, 75 mm gets 2, and the 21st size, 2000 mm, gets 1048576. That value still
            // fits in an int.
            tm_calc = new LengthSize(SizeCatalog.NominalSizes.ElementAt(windingNumber), (int)Math.Pow(2, windingNumber), LengthType.MilliMeter);
            allThicknesses.Add(tm_calc);
        }

        // The -1 entry goes to index 0, so the real sizes shift up by one. The placeholder's
        // non-positive value makes ToString return the string-table text instead of a number.
        allThicknesses.Insert(0, new LengthSize(-1, -1, LengthType.MilliMeter));
        return allThicknesses;
    }
    #endregion
}
