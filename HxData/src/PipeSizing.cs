/*
 * Holds static sizing tables for pipes and plates, filled once by the static constructor, which
 * also looks up a plate thickness record for each wall thickness from a catalog source.
 * getSpiralMatlProperty picks a nine-value stress row by material and linearly interpolates it at
 * the design temperature in Celsius, returning megapascals gauge. BuildNominalSizes turns the
 * nominal diameters into millimetre LengthMeasure entries that each carry a power of two, with a
 * placeholder entry in front.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;

public static class PipeSizing
{
    public static List<double> NominalDiameters, WallThicknesses;
    public static List<int> PipeTemperatureSteps, PercentSteps;
    public static List<string> Labels;
    /// <summary>
    /// Has one entry per WallThicknesses value, in the same order; an entry is the default value
    /// when the source has no record with that exact thickness.
    /// </summary>
    public static List<HxData.Model.PlateThickness> PlateThickness;
    private static IHxModelSource pdefDB;

    /// <summary>
    /// Runs once before any member is first used; WallThicknesses must be assigned before the
    /// lookup loop reads it.
    /// </summary>
    static PipeSizing()
    {
        // There are 21 ascending diameters; BuildNominalSizes relies on this count to keep its
        // powers of two within int.
        NominalDiameters = new List<double> { 50, 75, 100, 150, 200, 250, 300, 333, 375, 400, 450, 500, 600, 624, 700, 750, 800, 900, 1000, 1250, 2000 };
        PipeTemperatureSteps = new List<int> { 35, 40, 45, 50 };
        PercentSteps = new List<int> { 35, 40, 45, 50, 55, 60, 65, 70, 75, 80, 85, 90, 95, 100 };
        WallThicknesses = new List<double> { 2, 2.5, 3, 4, 5, 6, 8 };
        Labels = new List<string> { StringTable.tne(91475) };
        pdefDB = new CurrencyCatalog();

        PlateThickness = new List<HxData.Model.PlateThickness>();
        foreach (double thickness in WallThicknesses)
        {
            // Matches by exact double equality, so a catalog value such as 2.49999 would not match
            // 2.5.
            IEnumerable<HxData.Model.PlateThickness> thicknesses = pdefDB.PlateThicknesses.Where(t => t.thickness == thickness);

            PlateThickness.Add(thicknesses.FirstOrDefault());
        }
    }

    /// <summary>
    /// Returns its argument unchanged.
    /// </summary>
    public static HxMiddleLayer.Spiral.ChannelClosure PassThrough(HxMiddleLayer.Spiral.ChannelClosure closure)
    {
        return closure;
    }

    /// <summary>
    /// Gets the maximum allowable stress.
    /// </summary>
    /// <param name="material">Material.</param>
    /// <param name="maxDesignTemp">Temperature.</param>
    /// <returns>Allowable stress interpolated at the design temperature.</returns>
    public static Measurements.Pressure getSpiralMatlProperty(HxData.Model.MetalMatlCode material, Measurements.Temperature maxDesignTemp)
    {
        // Each row has nine stress values, one per entry of Temps below, read as megapascals by
        // the return statement.
        double[] ss316Ti = new double[] { 244, 218, 206, 196, 186, 175, 169, 164, 160 };
        double[] ss304 = new double[] { 228, 191, 172, 157, 145, 135, 129, 125, 122 };

        double[] pertrunik304L = new double[] { 218, 181, 162, 147, 137, 127, 121, 116, 112 };
        double[] pertrunik316 = new double[] { 242, 211, 191, 177, 167, 156, 150, 144, 141 };
        double[] pertrunik316L = new double[] { 237, 199, 181, 167, 157, 145, 139, 135, 130 };

        double[] incolloy825 = new double[] { 314, 270, 245, 225, 215, 205, 190, 170, 160 };

        double[] _2507 = new double[] { 410, 360, 335, 310, 295, 285, 999, 999, 999 };


        double[] pertrunik316T = new double[] { 270, 265, 245, 225, 212.5, 200, 192.5, 185, 999 };

        double[] inconel625 = new double[] { 251, 235, 220, 205, 190, 175, 165, 155, 145 };

        double[] pertrunik317 = new double[] { 314, 270, 245, 225, 212, 200, 195, 190, 184 };

        double[] carbonSteel = new double[] { 256, 241, 223, 205, 188, 173, 160, 150, 999 };
        double[] pertrunik = new double[] { 245, 195, 191, 145, 115, 105, 999, 999, 999 };
        double[] HastelloyC276 = new double[] { 275, 275, 260, 245, 230, 215, 207.5, 200, 999 };
        double[] st37 = new double[] { 228, 208, 196, 186, 177, 167, 161, 156, 152 };
        double[] ss304h = new double[] { 275, 275, 260, 245, 230, 215, 207.5, 200, 999 };
        double[] highStressTable = new double[] { 305, 305, 292.5, 280, 267.5, 255, 247.5, 240, 999 };

        // Index k of every row belongs to Temps[k], which runs from 50 to 450 °C in steps of 50.
        double[] Temps = new double[] { 50, 100, 150, 200, 250, 300, 350, 400, 450 };

        int i = 0;

        // If no branch below matches, matl stays empty and the first index read throws
        // IndexOutOfRangeException.
        double[] matl = new double[] { };

        // The first matching test wins, so an earlier label test such as "EN 10255" takes
        // precedence over a later code test.
        if (material.Code == HxData.Model.MetalMatlCodes.m316Ti)
            matl = ss316Ti;
        else if (material.Code == HxData.Model.MetalMatlCodes.m304_SS)
            matl = ss304;
        else if (material.PedLabel == "EN 10255" || material.Code == HxData.Model.MetalMatlCodes.m304L_SS)
            matl = pertrunik304L;
        else if (material.Code == HxData.Model.MetalMatlCodes.m316_SS)
            matl = pertrunik316;
        else if (material.Code == HxData.Model.MetalMatlCodes.m316L_SS)
            matl = pertrunik316L;
        else if (material.PedLabel == "EN 10216-5")
            matl = incolloy825;
        else if (material.PedLabel == "SA-182")
            matl = inconel625;
        else if (material.PedLabel == "SA-240")
            matl = _2507;
        else if (material.Code == HxData.Model.MetalMatlCodes.Carbon_Steel)
            matl = carbonSteel;
        else if (material.Code == HxData.Model.MetalMatlCodes.P265GH)
            matl = carbonSteel;
        else if (material.Code == HxData.Model.MetalMatlCodes.m254_SMO)
            matl = pertrunik317;
        else if (material.PedLabel == StringTable.tne(88876))
            matl = pertrunik;
        else if (material.Code == HxData.Model.MetalMatlCodes.Hast_C_276)
            matl = HastelloyC276;
        else if (material.PedLabel == StringTable.tne(91513))
            matl = st37;
        else if (material.PedLabel == StringTable.tne(91520))
            matl = ss304h;
        else if (material.PedLabel == StringTable.tne(91527))
            matl = pertrunik316T;
        else if (material.PedLabel == StringTable.tne(91534))
            matl = highStressTable;


        // i is the upper column of the bracket holding the temperature. Below 50 °C i is 0. The
        // rows end at 450 °C.
        if (maxDesignTemp.Convert(Measurements.TemperatureType.Celsius) < 50) i = 0;
        else if (maxDesignTemp.Convert(Measurements.TemperatureType.Celsius) < 100) i = 1;
        else if (maxDesignTemp.Convert(Measurements.TemperatureType.Celsius) < 150) i = 2;
        else if (maxDesignTemp.Convert(Measurements.TemperatureType.Celsius) < 200) i = 3;
        else if (maxDesignTemp.Convert(Measurements.TemperatureType.Celsius) < 250) i = 4;
        else if (maxDesignTemp.Convert(Measurements.TemperatureType.Celsius) < 300) i = 5;
        else if (maxDesignTemp.Convert(Measurements.TemperatureType.Celsius) < 350) i = 6;
        else if (maxDesignTemp.Convert(Measurements.TemperatureType.Celsius) < 400) i = 7;
        else if (maxDesignTemp.Convert(Measurements.TemperatureType.Celsius) <= 450) i = 8;
        else throw new ArgumentOutOfRangeException(nameof(maxDesignTemp));

        // Example: 304 stainless at 125 °C gives i = 2, so Cs = 191 + (172 − 191) / 50 × (125 −
        // 100) = 181.5. For the 2507 row at exactly 300 °C, i = 6 and the 999 is not rejected
        // because 300 is not above Temps[5], so Cs = 285 + (999 − 285) / 50 × 0 = 285.
        double Cs = 0;
        // Below 50 °C the first value is returned as it is, with no extrapolation.
        if (i == 0)
            Cs = matl[i];
        // 999 marks a temperature the material has no value for: only a design temperature at the
        // last real entry may be read beside it.
        else if (matl[i - 1] == 999 || (matl[i] == 999 && maxDesignTemp.Convert(Measurements.TemperatureType.Celsius) > Temps[i - 1]))
            throw new ArgumentOutOfRangeException(nameof(maxDesignTemp));
        else
            Cs = matl[i - 1] + (matl[i] - matl[i - 1]) / (Temps[i] - Temps[i - 1]) * (maxDesignTemp.Convert(Measurements.TemperatureType.Celsius) - Temps[i - 1]);


        // Cs is wrapped as megapascals gauge, whatever units the caller's temperature was in.
        return new Measurements.Pressure(Measurements.PressureType.MegapascalsGauge, Cs);
    }

    /// <summary>
    /// Builds the list of nominal sizes, preceded by an empty entry.
    /// </summary>
    /// <returns>List of sizes</returns>
    public static List<LengthMeasure> BuildNominalSizes()
    {
        // currentBar is both the index into NominalDiameters and the exponent of the power of two.
        int currentBar = 0;
        List<LengthMeasure> temp = new List<LengthMeasure>();
        while (currentBar < PipeSizing.NominalDiameters.Count())
        {
            // Each diameter gets a distinct power of two: 50 gets 1, 75 gets 2, 100 gets 4, and
            // 2000 at index 20 gets 1048576.
            temp.Add(new LengthMeasure(PipeSizing.NominalDiameters.ElementAt(currentBar), (int)Math.Pow(2, currentBar), Measurements.LengthType.MilliMeter));
            currentBar++;
        }
        // The placeholder is inserted after the loop, so the list has one more entry than
        // NominalDiameters, and the diameter at index k ends up at position k + 1.
        temp.Insert(0, new LengthMeasure(-1, -1, Measurements.LengthType.MilliMeter));

        return temp;
    }
}
