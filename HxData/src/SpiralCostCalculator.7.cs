/*
 * Picks the gasket record used in costing a plate heat exchanger and fills a shared table of size
 * entries. The first GetModelGasket starts with a requested EPDM or NBR material. For one
 * production location, it may swap that material for its LP variant. It does this by joining the
 * model's plate assembly ratings with its plates, then asking UseLGasket, IsLGasketNeeded and
 * IsLGasketCheaper in that order whether the swap applies. Both overloads end in the
 * three-argument lookup, which returns the first gasket matching the final material and location.
 */
using Measurements;
using HxData.Model;
using System.Collections.Generic;
using System.Linq;

public partial class SpiralCostCalculator : CalculationBase<ExchangerModel, MessageCollection>
{
    private static ModelGasket GetModelGasket(GasketMatlCode gasketMatlCode, ExchangerModel input, Model model,
        ProductionLocation productionLocation, ExchangerRating hxCalcResult, int noOfPlates)
    {
        // The filter carries the configuration and location that MatchesAssemblyRating and
        // GetPlateCost read during the query below, so it must be set up before the query runs.
        var filter = new AssemblyRatingFilter();
        filter.Configuration = input;
        filter.productionLocation = productionLocation;

        // Only EPDM and NBR have an LP alternative here; any other material skips straight to the
        // plain lookup with the code unchanged.
        if (gasketMatlCode.Code == GasketMatlCodes.EPDM || gasketMatlCode.Code == GasketMatlCodes.NBR)
        {
            // The three selectors are shared static fields filled lazily on first use and reused
            // on every later call.
            if (ratingKeySelector == null)
            {
                ratingKeySelector = CreatePlateMaterialThicknessKeyA;
            }

            if (plateKeySelector == null)
            {
                plateKeySelector = CreatePlateMaterialThicknessKeyB;
            }

            if (joinResultSelector == null)
            {
                joinResultSelector = CreatePlateAssemblyPair;
            }

            // Pairs each rating with its plate, keeps the pairs the filter accepts, and sorts them
            // cheapest plate first, then thinnest, yielding the ratings. The query is deferred, so
            // it runs again on each enumeration below and inside UseLGasket.
            var plateAssys = model.PlateAssemblyRatings
                .Join(model.ModelPlates, ratingKeySelector, plateKeySelector, joinResultSelector)
                .Where(filter.MatchesAssemblyRating)
                .OrderBy(filter.GetPlateCost)
                .ThenBy(pair => pair.First.PlateThickness.thickness)
                .Select(pair => pair.First);

            // Outside this location the requested material is passed to the lookup as is.
            if(productionLocation.Location == ProductionLocations.WichitaFalls)
            {
                if (UseLGasket(plateAssys, gasketMatlCode, hxCalcResult, noOfPlates,productionLocation))
                {
                    if (gasketMatlCode.Code == GasketMatlCodes.EPDM)
                    {
                        // Takes the first rating in cost order whose thickness and plate material
                        // equal the rated result and whose gasket is EPDM_LP. If none matches, the
                        // EPDM code stays.
                        foreach (var pltAss in plateAssys)
                        {
                            if (hxCalcResult.PlateThickness == pltAss.PlateThickness
                                && hxCalcResult.PlateMatlCode == pltAss.PlateMatlCode
                                && pltAss.GasketMatlCode == GasketMatlCodes.EPDM_LP)
                            {
                                gasketMatlCode = pltAss.GasketMatlCode;
                                break;
                            }
                        }
                    }
                    else if(gasketMatlCode.Code == GasketMatlCodes.NBR)
                    {
                        // Same search as the EPDM branch, looking for NBR_LP instead.
                        foreach (var pltAss in plateAssys)
                        {
                            if (hxCalcResult.PlateThickness == pltAss.PlateThickness
                                && hxCalcResult.PlateMatlCode == pltAss.PlateMatlCode
                                && pltAss.GasketMatlCode == GasketMatlCodes.NBR_LP)
                            {
                                gasketMatlCode = pltAss.GasketMatlCode;
                                break;
                            }
                        }
                    }
                }  
            }
        }

        // At this point gasketMatlCode is either the caller's code or an LP code taken from a
        // matching rating.
        return GetModelGasket(gasketMatlCode, model, productionLocation);
    }

    private static ModelGasket GetModelGasket(GasketMatlCode gasketMatlCodes, Model model, ProductionLocation productionLocation)
    {
        var context = new GasketLookupContext();
        context.gasketMatlCodes = gasketMatlCodes;
        context.productionLocation = productionLocation;
        // First throws InvalidOperationException when no gasket matches the material and location,
        // so the model must hold at least one.
        return model.ModelGaskets.Where(context.MatchesGasketMaterial).First();
    }

    private static bool UseLGasket(IEnumerable<PlateAssemblyRating> plateAssys, GasketMatlCode gasketMatlCode, 
        ExchangerRating hxCalcResult, int noOfPlates, ProductionLocation productionLocation)
    {
        // Returns the verdict of IsLGasketNeeded for the first rating that matches the rated
        // thickness and plate material and carries the LP variant of the requested material. It
        // returns false when no rating matches or the material is neither EPDM nor NBR.
        foreach (var pltAss in plateAssys)
        {
            if (gasketMatlCode.Code == GasketMatlCodes.EPDM)
            {
                if (hxCalcResult.PlateThickness == pltAss.PlateThickness &&
                    hxCalcResult.PlateMatlCode == pltAss.PlateMatlCode
                    && pltAss.GasketMatlCode == GasketMatlCodes.EPDM_LP)
                {
                    return IsLGasketNeeded(plateAssys, gasketMatlCode, hxCalcResult, noOfPlates, productionLocation);
                }
            }
                
            if (gasketMatlCode.Code == GasketMatlCodes.NBR)
            {
                if (hxCalcResult.PlateThickness == pltAss.PlateThickness
                    && hxCalcResult.PlateMatlCode == pltAss.PlateMatlCode
                    && pltAss.GasketMatlCode == GasketMatlCodes.NBR_LP)
                {
                    return IsLGasketNeeded(plateAssys, gasketMatlCode, hxCalcResult, noOfPlates, productionLocation);
                }
            }
                
        }

        return false;
    }

    private static bool IsLGasketNeeded(IEnumerable<PlateAssemblyRating> plateAssys, GasketMatlCode gasketMatlCode, 
        ExchangerRating hxCalcResult, int noOfPlates, ProductionLocation productionLocation)
    {
        // Rules are tried in order and the first hit returns true; only when none applies does the
        // decision fall to the cost comparison. For example, 0.4 mm plates return true here
        // whatever the model or plate count.
        if (hxCalcResult.PlateThickness.Thickness == new Length(LengthType.MilliMeter, 0.4))
        {
            return true;
        }

        // 0.5 mm plates qualify outright only in either titanium material code; other 0.5 mm cases
        // continue to the model and plate-count rules.
        if (hxCalcResult.PlateThickness.Thickness == new Length(LengthType.MilliMeter, 0.5)
            && (hxCalcResult.PlateMatlCode.Code == MetalMatlCodes.Ti
                || hxCalcResult.PlateMatlCode.Code == MetalMatlCodes.Ti_Grade_17))
        {
            return true;
        }

        // The model rules need the family code, the model number and the thickness to match
        // together. A GL 265 at 0.5 mm misses this rule and is tested by the later ones.
        if (hxCalcResult.ModelComb.Model.FamilyCode.Code == FamilyCodes.GL
            && (hxCalcResult.ModelComb.Model.model == 265 || hxCalcResult.ModelComb.Model.model == 325)
            && hxCalcResult.PlateThickness.Thickness == new Length(LengthType.MilliMeter, 0.6))
        {
            return true;
        }

        if (hxCalcResult.ModelComb.Model.FamilyCode.Code == FamilyCodes.GL
            && (hxCalcResult.ModelComb.Model.model == 85 || hxCalcResult.ModelComb.Model.model == 205)
            && hxCalcResult.PlateThickness.Thickness == new Length(LengthType.MilliMeter, 0.5))
        {
            return true;
        }

        if (hxCalcResult.ModelComb.Model.FamilyCode.Code == FamilyCodes.GX)
        {
            if (hxCalcResult.ModelComb.Model.model == 85 || hxCalcResult.ModelComb.Model.model == 205
                || hxCalcResult.ModelComb.Model.model == 60
                || hxCalcResult.ModelComb.Model.model == 140
                || hxCalcResult.ModelComb.Model.model == 51)
            {
                if (hxCalcResult.PlateThickness.Thickness == new Length(LengthType.MilliMeter, 0.5))
                {
                    return true;
                }
            }
        }

        if (hxCalcResult.ModelComb.Model.FamilyCode.Code == FamilyCodes.GX)
        {
            if (hxCalcResult.ModelComb.Model.model == 42 || hxCalcResult.ModelComb.Model.model == 26)
            {
                if (hxCalcResult.PlateThickness.Thickness == new Length(LengthType.MilliMeter, 0.4))
                {
                    return true;
                }
            }
        }
            

        // The plate count matters only at 0.5 mm. For example, 300 plates returns true, while 299
        // plates falls through to IsLGasketCheaper.
        if (hxCalcResult.PlateThickness.Thickness == new Length(LengthType.MilliMeter, 0.5))
        {
            if (noOfPlates >= 300)
            {
                return true;
            }
        }

        return IsLGasketCheaper(plateAssys, gasketMatlCode, hxCalcResult, productionLocation);
    }

    private static bool IsLGasketCheaper(IEnumerable<PlateAssemblyRating> plateAssys, GasketMatlCode gasketMatlCode,
        ExchangerRating hxCalcResult, ProductionLocation productionLocation)
    {
        // Both costs start at the same sentinel. If neither gasket is found, 9999 < 9999 is false,
        // and the same holds when plateAssys is empty.
        double nonLGasketCost = 9999;
        double lGasketCost = 9999;

        foreach (var pltAss in plateAssys)
        {
            if (gasketMatlCode.Code == GasketMatlCodes.EPDM)
            {
                // Scans the gaskets of the rating's model. A later gasket with the same material
                // overwrites the cost set by an earlier one.
                foreach (var gasket in pltAss.Model.ModelGaskets)
                {
                    if (gasket.MatlCode == GasketMatlCodes.EPDM_LP)
                    {
                        // The cost of the LP gasket lands in nonLGasketCost and the plain
                        // material's cost in lGasketCost, so true means the LP variant is the
                        // cheaper one.
                        nonLGasketCost = gasket.GetEffectiveBaseCost(productionLocation).cost;
                    }
                    
                    if (gasket.MatlCode == GasketMatlCodes.EPDM)
                    {
                        lGasketCost = gasket.GetEffectiveBaseCost(productionLocation).cost;
                    }
                }
                    
            }
                
            if (gasketMatlCode.Code == GasketMatlCodes.NBR)
            {
                foreach (var gasket in pltAss.Model.ModelGaskets)
                {
                    if (gasket.MatlCode == GasketMatlCodes.NBR_LP)
                    {
                        nonLGasketCost = gasket.GetEffectiveBaseCost(productionLocation).cost;
                    }
                    
                    if (gasket.MatlCode == GasketMatlCodes.NBR)
                    {
                        lGasketCost = gasket.GetEffectiveBaseCost(productionLocation).cost;
                    }
                }
            }
            // Only the first rating in the sequence, the cheapest plate by the earlier ordering,
            // is inspected.
            break;
        }

        return nonLGasketCost < lGasketCost;
    }

    /// <summary>
    /// Each row is passed to AddSizeEntry with its nine values in the same column order as that
    /// method's parameters. In rows with zeros, the zeros sit in the CenTkn2, PlateTkn2, PlateTkn25
    /// and PlateTkn3 columns, the same spots across those rows.
    /// </summary>
    private static void PopulateSizeTable()
    {
        AddSizeEntry(79d, 1.2, 0.09, 0d, 0.12, 0d, 0d, 0d, 0.17d);
        AddSizeEntry(80d, 1.29, 0.12, 0d, 0.15, 0d, 0d, 0d, 0.2d);
        AddSizeEntry(42d, 1.315, 0.133, 0d, 0.179, 0d, 0d, 0d, 0.25);
        AddSizeEntry(44d, 1.9, 0.145, 0d, 0.2d, 0d, 0d, 0d, 0.281d);
        AddSizeEntry(45d, 2.1375, 0.1495, 0d, 0.209d, 0d, 0d, 0d, 0.3125);
        AddSizeEntry(48d, 2.375, 0.154, 0d, 0.218d, 0d, 0d, 0d, 0.344d);
        AddSizeEntry(51d, 3.5, 0.216d, 0d, 0.3d, 0d, 0d, 0d, 0.438d);
        AddSizeEntry(39d, 4.5, 0.237, 0d, 0.337d, 0d, 0.438, 0d, 0.531);
        AddSizeEntry(55d, 5.563d, 0.258, 0d, 0.375, 0d, 0.5, 0d, 0.625);
        AddSizeEntry(40d, 6.625, 0.28, 0d, 0.432, 0d, 0.562, 0d, 0.719);
        AddSizeEntry(41d, 8.625, 0.322, 0.406d, 0.5d, 0.594d, 0.719d, 0.812d, 0.906d);
        AddSizeEntry(56d, 10.75d, 0.365d, 0.5d, 0.594d, 0.719d, 0.844d, 1d, 1.125);
        AddSizeEntry(43d, 12.75, 0.406d, 0.5d, 0.688d, 0.844d, 1d, 1.125d, 1.312);
        AddSizeEntry(54d, 14d, 0.438d, 0.594d, 0.75, 0.938, 1.094, 1.25d, 1.406d);
        AddSizeEntry(46d, 16d, 0.5, 0.656, 0.844, 1.031, 1.219, 1.438, 1.594);
        AddSizeEntry(47d, 18d, 0.562, 0.75, 0.938, 1.156, 1.375, 1.562, 1.781);
        AddSizeEntry(49d, 20d, 0.594, 0.812d, 1.031, 1.281d, 1.5, 1.75d, 1.969d);
        AddSizeEntry(52d, 24d, 0.688, 0.969, 1.218, 1.531d, 1.812d, 2.062d, 2.344);
    }

    private static void AddSizeEntry(double model, double Conn, double ExtTknL, double CenTkn2, double PlateTkn15, double PlateTkn2,
        double PlateTkn25, double PlateTkn3, double PlateTkn4)
    {
        // Builds a DimensionSet from the arguments in their given order and appends it to the
        // static DimensionSets collection shared by all callers.
        DimensionSet.DimensionSets.Add(new DimensionSet(model, Conn, ExtTknL, CenTkn2, PlateTkn15, PlateTkn2,
        PlateTkn25, PlateTkn3, PlateTkn4));

    }
}
