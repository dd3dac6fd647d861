/*
 * Assigns a vessel a CE category from its fluid, volume and discharger pressure, and turns
 * categories and modules into display labels. The public classifiers convert volume to litres and
 * pressure to bar gauge, then form their product. An atmospheric flag sends that triple straight
 * to the gas rule table. Otherwise ClassifyByGroup chooses one of four rule tables from the back
 * pressure and the fluid's group. ClassifyFluidPair runs that selection once for the main fluid
 * and once for the thermal fluid, and keeps the higher category.
 */
using System;
using System.Windows.Forms;
using IxdeTec;
using Fluids;
using Measurements;
using System.Management;
using ICSharpCode.SharpZipLib.Zip;
using System.Runtime.CompilerServices;

public static class CeCategoryClassifier
{
    /// <summary>
    /// Returns a fixed label for each of the five numbered categories. Any other value, including
    /// SEP, falls back to the enum's own ToString text.
    /// </summary>
    public static string CategoryName(this CeCategory cat)
    {
        switch(cat)
        {
            case CeCategory.Category1:
                return "①";
            case CeCategory.Category2:
                return "②";
            case CeCategory.Category3:
                return "③";
            case CeCategory.Category4:
                return "④";
            case CeCategory.Category5:
                return "⑤";
            default:
                return cat.ToString();
        }
    }
    /// <summary>
    /// Maps each listed module to a short label, where underscores in the enum name become hyphens
    /// (B_F gives "B-F"). SEP gets its own fixed label, and values not listed use ToString.
    /// </summary>
    public static string ModuleName(this Module mod)
    {
        switch(mod)
        {
            case Module.A:
                return "A";
            case Module.A1:
                return "A1";
            case Module.E1:
                return "E1";
            case Module.D1:
                return "D1";
            case Module.G:
                return "G";
            case Module.B_F:
                return "B-F";
            case Module.H1:
                return "H1";
            case Module.B_D:
                return "B-D";
            case Module.B1_F:
                return "B1-F";
            case Module.B_C1:
                return "B-C1";
            case Module.B1_D:
                return "B1-D";
            case Module.B_E:
                return "B-E";
            case Module.H:
                return "H";
            case Module.SEP:
                return "无";
            default:
                return mod.ToString();
        }
    }
    /// <summary>
    /// Only Category1 and Category2 map to a real module (A and A1). Every other category,
    /// including 3 to 5 and SEP, yields Module.SEP.
    /// </summary>
    public static Module ToModule(CeCategory cat)
    {
        switch(cat)
        {
            case CeCategory.Category1:
                return Module.A;
            case CeCategory.Category2:
                return Module.A1;
            default:
                return Module.SEP;
        }
    }
    /// <summary>
    /// Both fluids share the same converted volume, pressure and product; only the fluid and its
    /// back pressure differ between the two lookups. For example, 10 L at 25 barg gives a product
    /// of 250 bar·L.
    /// </summary>
    public static CeCategory ClassifyFluidPair(Fluid Fluid, Pressure BackPressure, Fluid ThermalFluid, Pressure ThermalSettings, Volume Volume, Pressure DischargerPressure,bool IsAtmospheric)
    {
        double newVol = Volume.Convert(VolumeType.Liters);
        double newDischargerPress = DischargerPressure.Convert(PressureType.BarGauge);
        double newThermal = newDischargerPress * newVol;
        // In the atmospheric case both fluids and both back pressures are ignored, so the result
        // is a single gas-table lookup.
        if (IsAtmospheric)
        {
            return GasCategoryRules.Categorize(newVol, newDischargerPress, newThermal);
        }
        var safetyCat = ClassifyByGroup(Fluid,BackPressure,newVol,newDischargerPress,newThermal);

        var thermalCat = ClassifyByGroup(ThermalFluid, ThermalSettings, newVol, newDischargerPress, newThermal);

        // The higher of the two categories wins, compared by the enum's underlying order.
        return safetyCat > thermalCat ? safetyCat : thermalCat;
    }
    /// <summary>
    /// The cut-off is strict: a back pressure of exactly 0.5 bar absolute goes to the low-pressure
    /// tables. The three numeric arguments are expected in litres, bar gauge and their product, as
    /// the public callers pass them.
    /// </summary>
    public static CeCategory ClassifyByGroup(Fluid Fluid, Pressure BackPressure, double newVol, double newDischargerPress, double newThermal)
    {
        if (BackPressure.Convert(PressureType.BarAbsolute) > 0.5)
        {
            switch (Fluid.CeFluidGroup)
            {
                case CeFluidGroup.DangerousMedia:
                    return DangerousHighPressureRules.Categorize(newVol, newDischargerPress, newThermal);
                case CeFluidGroup.NonDangerousMedia:
                    return NonDangerousHighPressureRules.Categorize(newVol, newDischargerPress, newThermal);
            }
        }
        else
        {
            switch (Fluid.CeFluidGroup)
            {
                case CeFluidGroup.DangerousMedia:
                    return DangerousLowPressureRules.Categorize(newVol, newDischargerPress, newThermal);
                case CeFluidGroup.NonDangerousMedia:
                    return NonDangerousLowPressureRules.Categorize(newVol, newDischargerPress, newThermal);
            }
        }

        // Reached when the fluid group is neither of the two handled values, whichever pressure
        // branch was taken.
        return CeCategory.SEP;
    }
    /// <summary>
    /// Rules are checked top to bottom, so earlier thresholds take priority. For example, 10 L at
    /// 25 barg clears the 0.5 bar and 2 L floors, misses every Category4 test, and has a product of
    /// 250, which is at least 200, so it returns Category3.
    /// </summary>
    private sealed class GasCategoryRules
    {
        // Methods
        public static CeCategory Categorize(double Vol, double newDischargerPress, double newThermal)
        {
            if (newDischargerPress < 0.5)
            {
                return CeCategory.SEP;
            }
            else if (Vol < 2.0)
            {
                return CeCategory.SEP;
            }
            else if (newDischargerPress >= 32.0 || (newThermal >= 3000.0 || Vol >= 1000.0))
            {
                return CeCategory.Category4;
            }
            else if (newThermal >= 200.0)
            {
                return CeCategory.Category3;
            }
            else if (newThermal >= 50.0)
            {
                return CeCategory.Category2;
            }
            else
            {
                return CeCategory.Category1;
            }
        }
    }
    /// <summary>
    /// Volumes under 1 L are graded by pressure alone: 0.5 L at 300 barg gives Category3. Larger
    /// volumes are graded by the pressure-volume product, and a product under 25 gives SEP.
    /// </summary>
    private sealed class DangerousHighPressureRules
    {
        // Methods
        public static CeCategory Categorize(double Vol, double newDischargerPress, double newThermal)
        {
            if (newDischargerPress < 0.5)
            {
                return CeCategory.SEP;
            }
            else if (Vol < 1.0)
            {
                if (newDischargerPress >= 1000.0)
                {
                    return CeCategory.Category4;
                }
                else if (newDischargerPress >= 200.0)
                {
                    return CeCategory.Category3;
                }
                else
                {
                    return CeCategory.SEP;
                }
            }
            else if (newThermal >= 1000.0)
            {
                return CeCategory.Category4;
            }
            else if (newThermal >= 200.0)
            {
                return CeCategory.Category3;
            }
            else if (newThermal >= 50.0)
            {
                return CeCategory.Category2;
            }
            else if (newThermal >= 25.0)
            {
                return CeCategory.Category1;
            }
            else
            {
                return CeCategory.SEP;
            }
        }
    }
    /// <summary>
    /// Any volume of at least 1 L at 500 barg or more is Category3, before the product is checked.
    /// For example, 20 L at 15 barg gives a product of 300, which is at least 200, and the pressure
    /// is at least 10, so it returns Category2. A product under 200 gives SEP.
    /// </summary>
    private sealed class DangerousLowPressureRules
    {
        // Methods
        public static CeCategory Categorize(double Vol,double newDischargerPress, double newThermal)
        {
            if (newDischargerPress < 0.5)
            {
                return CeCategory.SEP;
            }
            else if (Vol < 1.0)
            {
                if (newDischargerPress >= 500.0)
                {
                    return CeCategory.Category2;
                }
                else
                {
                    return CeCategory.SEP;
                }
            }
			else if (newDischargerPress >= 500.0)
			{
				return CeCategory.Category3;
			}
			else if (newThermal >= 200.0)
			{
                if (newDischargerPress >= 10.0)
                {
                    return CeCategory.Category2;
                }
                else
                {
        			return CeCategory.Category1;
                }
			}
			else
			{
		        return CeCategory.SEP;
			}
        }
    }
    /// <summary>
    /// Single-fluid form of ClassifyFluidPair. It does the same unit conversion and atmospheric
    /// shortcut, then makes one group lookup with no second fluid to compare against.
    /// </summary>
    public static CeCategory ClassifyByFluidGroup(Fluid Fluid, Pressure BackPressure, Volume Volume, Pressure DischargerPressure, bool IsAtmospheric)
    {
        double newVol = Volume.Convert(VolumeType.Liters);
        double newDischargerPress = DischargerPressure.Convert(PressureType.BarGauge);
        double newThermal = newDischargerPress * newVol;
        if (IsAtmospheric)
        {
            return GasCategoryRules.Categorize(newVol, newDischargerPress, newThermal);
        }
        return ClassifyByGroup(Fluid, BackPressure, newVol, newDischargerPress, newThermal);
    }
    /// <summary>
    /// Category4 is reached either by a product of at least 3000, or by a volume of at least 1000 L
    /// at 4 barg or more. For example, 2 L at 30 barg gives a product of 60 and returns Category1.
    /// </summary>
    private sealed class NonDangerousHighPressureRules
    {
        // Methods
        public static CeCategory Categorize(double Vol, double newDischargerPress, double newThermal)
        {
            if (newDischargerPress < 0.5)
            {
                return CeCategory.SEP;
            }
            else if (Vol < 1.0)
            {
                if (newDischargerPress >= 3000.0)
                {
                    return CeCategory.Category4;
                }
                else if (newDischargerPress >= 1000.0)
                {
                    return CeCategory.Category3;
                }
                else
                {
                    return CeCategory.SEP;
                }
            }
            else if (newThermal >= 3000.0 || (Vol >= 1000.0 && newDischargerPress >= 4.0))
            {
                return CeCategory.Category4;
            }
            else if (newThermal >= 1000.0)
            {
                return CeCategory.Category3;
            }
            else if (newThermal >= 200.0)
            {
                return CeCategory.Category2;
            }
            else if (newThermal >= 50.0)
            {
                return CeCategory.Category1;
            }
            else
            {
                return CeCategory.SEP;
            }
        }
    }
    /// <summary>
    /// This table never goes above Category2. Volumes under 10 L need at least 1000 barg to reach
    /// Category1. Larger volumes need a product of at least 10000: for example, 10 L at 1000 barg
    /// gives Category2, while 100 L at 5 barg has a product of only 500 and gives SEP.
    /// </summary>
    private sealed class NonDangerousLowPressureRules
    {
        // Methods
        public static CeCategory Categorize(double Vol, double newDischargerPress, double newThermal)
        {
            if (newDischargerPress < 0.5)
            {
                return CeCategory.SEP;
            }
            else if (Vol < 10.0)
            {
                if (newDischargerPress >= 1000.0)
                {
                    return CeCategory.Category1;
                }
                else
                {
                    return CeCategory.SEP;
                }
            }
            else if (newThermal >= 10000.0)
            {
                // Within the high-product band, pressure picks the category, and pressures under
                // 10 barg still give SEP.
                if (newDischargerPress >= 500.0)
                {
                    return CeCategory.Category2;
                }
                else if (newDischargerPress >= 10.0)
                {
                    return CeCategory.Category1;
                }
                else
                {
                    return CeCategory.SEP;
                }
            }
            else
            {
                return CeCategory.SEP;
            }
        }
    }
}
