/*
 * Picks a plate material, a plate thickness and two gasket materials for an exchanger model from
 * its plate assembly ratings. GetPlateAssy builds a deferred LINQ query of ratings that pass the
 * pressure and temperature check at the production location, ordered so the cheapest comes first.
 * It then narrows the query step by step by the requested materials and thicknesses and by
 * model-specific rules, throwing whenever a checked step leaves nothing. A local function picks
 * one rating for a gasket list; it runs once for the first list and, after the candidates are cut
 * to that pick's plate, once more for the second. Results leave through out parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HxData.Model;

/// <summary>
/// Holds no state; its only method is static and returns everything through out parameters.
/// </summary>
public class PlateAssemblyCalculator
{

	#region Constructors

	#endregion Constructors

	#region Methods

	/// <summary>
	/// An empty plateMatlCode or plateThickness list puts no limit on that choice. Each exception
	/// means the step before it left no rating, and the caller then gets no outputs.
	/// </summary>
	internal static void GetPlateAssy(Measurements.Pressure designPressure, Measurements.Temperature designTemperature, bool overridePressure, bool overrideTemperature, HxData.Model.Model model, HxData.Model.EngineeringStandard engineeringStandard, HxData.Model.ProductionLocation productionLocation, IEnumerable<HxData.Model.MetalMatlCode> plateMatlCode, IEnumerable<HxData.Model.PlateThickness> plateThickness, IEnumerable<HxData.Model.GasketMatlCode> gasketMatlCode1, IEnumerable<HxData.Model.GasketMatlCode> gasketMatlCode2, out HxData.Model.MetalMatlCode rPlateMatlCode, out HxData.Model.PlateThickness rPlateThickness, out HxData.Model.GasketMatlCode rGasketMatlCode1, out HxData.Model.GasketMatlCode rGasketMatlCode2, ExchangerModel input, HxData.Model.ModelComb modelComb)
	{
		// plateAssys stays a deferred query throughout, so each Any or FirstOrDefault below
		// re-runs the whole chain of joins and filters against the model data.
		IEnumerable<HxData.Model.PlateAssemblyRating> plateAssys = default(IEnumerable<HxData.Model.PlateAssemblyRating>);
		HxData.Model.PlateAssemblyRating plateAssyRating1 = default(HxData.Model.PlateAssemblyRating);

		// Gasketed models other than SpiralTypeA are costed with their gaskets and checked with
		// IsPlateAssemblyBelowLine, which takes the standard and location. All-welded models and
		// SpiralTypeA take the other branch.
		if ((!model.IsAllWelded) && (HxData.Model.FamilyCodes)model.FamilyCode != HxData.Model.FamilyCodes.SpiralTypeA)
		{
			// Ratings are matched to model plates on the pair of material id and thickness id,
			// then ordered by plate base cost and, for equal cost, by thickness.
			plateAssys = model.PlateAssemblyRatings.Join(model.ModelPlates, pa => new { PlateMatlCodeId = pa.plateMatlCodeId, PlateThicknessId = pa.plateThicknessId }, mp => new { PlateMatlCodeId = mp.matlCodeId, PlateThicknessId = mp.plateThicknessId }, (pa, mp) => new { PlateAssys = pa, ModelPlate = mp }).Where(a => a.PlateAssys.HasProductionLocation(productionLocation) && a.ModelPlate.HasProductionLocation(productionLocation) && a.PlateAssys.DataPoint.IsPlateAssemblyBelowLine(designPressure, designTemperature, overridePressure, overrideTemperature, engineeringStandard, productionLocation)).OrderBy(a => a.ModelPlate.GetEffectiveBaseCost(productionLocation)).ThenBy(a => a.PlateAssys.PlateThickness.thickness).Select(a => a.PlateAssys);
			// OrderBy is a stable sort, so ordering by gasket cost here keeps the
			// plate-cost-then-thickness order among equal gasket costs. The first element is
			// therefore cheapest by gasket, then by plate, then thinnest. Ratings whose gasket has
			// no ModelGaskets entry at this location drop out.
			plateAssys = plateAssys.Join(model.ModelGaskets, pa => pa.gasketMatlCodeId, mg => mg.matlCodeId, (pa, mg) => new { PlateAssys = pa, ModelGasket = mg }).Where(a => a.ModelGasket.HasProductionLocation(productionLocation)).OrderBy(a => a.ModelGasket.GetEffectiveBaseCost(productionLocation)).Select(a => a.PlateAssys);
		}

		else
		{
			// With no gasket join, the order is plate cost then thickness only. The engineering
			// standard is checked on the rating itself, and IsBelowLine takes neither standard nor
			// location.
			plateAssys = model.PlateAssemblyRatings.Join(model.ModelPlates, pa => new { PlateMatlCodeId = pa.plateMatlCodeId, PlateThicknessId = pa.plateThicknessId }, mp => new { PlateMatlCodeId = mp.matlCodeId, PlateThicknessId = mp.plateThicknessId }, (pa, mp) => new { PlateAssys = pa, ModelPlate = mp }).Where(a => a.PlateAssys.HasEngineeringStandard(engineeringStandard) && a.PlateAssys.HasProductionLocation(productionLocation) && a.ModelPlate.HasProductionLocation(productionLocation) && a.PlateAssys.DataPoint.IsBelowLine(designPressure, designTemperature, overridePressure, overrideTemperature)).OrderBy(a => a.ModelPlate.GetEffectiveBaseCost(productionLocation)).ThenBy(a => a.PlateAssys.PlateThickness.thickness).Select(a => a.PlateAssys);
		}
		if (!plateAssys.Any())
		{
			throw new StorageFullException();
		}

        // When code 10 is among the requested plate materials for UX 5, GC 8, or GC 26 at
        // WichitaFalls, the cached material with code 20 is also allowed. Unlike the branch below,
        // an empty result here is caught only by the final check after the custom rules.
        if (plateMatlCode.Where(pm => pm.code == 10).Count() > 0 &&
            ((model.FamilyCode.Code == HxData.Model.FamilyCodes.UX && model.model == 5) ||
            (model.FamilyCode.Code == HxData.Model.FamilyCodes.GC && model.model == 8) ||
            (model.FamilyCode.Code == HxData.Model.FamilyCodes.GC && model.model == 26 && productionLocation.Location == HxData.Model.ProductionLocations.WichitaFalls)))
        {
            var newPlateMatlCode = new List<HxData.Model.MetalMatlCode>(plateMatlCode);
			// If no cached material has code 20, the allowed list is just the requested materials.
			var loadableSuperiorMetalMatlCode = HxData.Model.MetalMatlCode.CachedMetalMatlCode
                .Where(pm => pm.code == 20).FirstOrDefault();
            if (loadableSuperiorMetalMatlCode != null)
            {
                newPlateMatlCode.Add(loadableSuperiorMetalMatlCode);
            }
            plateAssys = plateAssys.Where(p => newPlateMatlCode.Contains(p.PlateMatlCode));
        }
        else if (plateMatlCode.Any())
		{
			plateAssys = plateAssys.Where(p => plateMatlCode.Contains(p.PlateMatlCode));
			if (!plateAssys.Any())
			{
				throw new SyncFailureException();
			}
		}

		if (plateThickness.Any())
		{
			plateAssys = plateAssys.Where(p => plateThickness.Contains(p.PlateThickness));
			if (!plateAssys.Any())
			{
				throw new ShutdownException();
			}
		}

		// For the nominal model given by this table entry, 316L plates of exactly 0.6 mm are
		// removed; every other material and thickness passes.
		if (modelComb.nominalModel == StringTable.tne(86565))
		{
			plateAssys = plateAssys.Where(p => (HxData.Model.MetalMatlCodes)p.PlateMatlCode != HxData.Model.MetalMatlCodes.m316L_SS || p.PlateThickness.Thickness.Convert(Measurements.LengthType.MilliMeter) != 0.6);
			if (!plateAssys.Any())
			{
				throw new ShutdownException();
			}
		}

		#region Custom Functionality

		if (input.woy)
		{ // Limit selections to SS 316 and 304.
			// The test compares the cast material code, so any material other than 316 and 304
			// drops out, including 316L.
			plateAssys = plateAssys.Where(p => ((HxData.Model.MetalMatlCodes)p.PlateMatlCode == HxData.Model.MetalMatlCodes.m316_SS || (HxData.Model.MetalMatlCodes)p.PlateMatlCode == HxData.Model.MetalMatlCodes.m304_SS));
			if (plateAssys.Any())
			{
				// For these six model pairs 304 is removed too, leaving 316 only. The thickness
				// rules below then act on what remains and do not throw when they empty it.
				if ((model.FamilyCode.Code == HxData.Model.FamilyCodes.UX && model.model == 5) ||
				(model.FamilyCode.Code == HxData.Model.FamilyCodes.GC && model.model == 26) ||
				(model.FamilyCode.Code == HxData.Model.FamilyCodes.GL && model.model == 13) ||
				(model.FamilyCode.Code == HxData.Model.FamilyCodes.GC && model.model == 16) ||
				(model.FamilyCode.Code == HxData.Model.FamilyCodes.UFD && model.model == 26) ||
				(model.FamilyCode.Code == HxData.Model.FamilyCodes.GC && model.model == 54))
				{

					plateAssys = plateAssys.Where(p => (HxData.Model.MetalMatlCodes)p.PlateMatlCode == HxData.Model.MetalMatlCodes.m316_SS);

				}
			}
			else
			{

				throw new SyncFailureException();
			}

			// Limit selections to 0.5 mm thickness for GL13 and GC16
			if ((model.FamilyCode.Code == HxData.Model.FamilyCodes.GL && model.model == 13) || (model.FamilyCode.Code == HxData.Model.FamilyCodes.GC && model.model == 16) || (model.FamilyCode.Code == HxData.Model.FamilyCodes.UFD && model.model == 26))
			{
				plateAssys = plateAssys.Where(p => p.PlateThickness.Thickness == new Measurements.Length(Measurements.LengthType.MilliMeter, 0.5));
			}

			// Limit GC26 selections to .5 or 0.6 mm thickness when SS
			if (model.FamilyCode.Code == HxData.Model.FamilyCodes.GC && model.model == 26)
			{
				plateAssys = plateAssys.Where(p => p.PlateThickness.Thickness == new Measurements.Length(Measurements.LengthType.MilliMeter, 0.5) || p.PlateThickness.Thickness == new Measurements.Length(Measurements.LengthType.MilliMeter, 0.6)); // Applicable only for GC26
			}

			if (model.FamilyCode.Code == HxData.Model.FamilyCodes.UFD && model.model == 51)
			{
				// The first candidate is the cheapest in the order built above, so its material
				// picks the rule even if both 316 and 304 remain: 304 first keeps only 0.5 mm,
				// otherwise 0.5 or 0.6 mm.
				if (plateAssys.FirstOrDefault().PlateMatlCode.Code == HxData.Model.MetalMatlCodes.m304_SS)
				{
					plateAssys = plateAssys.Where(p => p.PlateThickness.Thickness == new Measurements.Length(Measurements.LengthType.MilliMeter, 0.5));
				}
				else
				{
					plateAssys = plateAssys.Where(p => p.PlateThickness.Thickness == new Measurements.Length(Measurements.LengthType.MilliMeter, 0.5) || p.PlateThickness.Thickness == new Measurements.Length(Measurements.LengthType.MilliMeter, 0.6));
				}
			}

			// Limit GC54 SS selections to .4 mm thickness
			if (model.FamilyCode.Code == HxData.Model.FamilyCodes.GC && model.model == 54)
			{
				plateAssys = plateAssys.Where(p => p.PlateThickness.Thickness == new Measurements.Length(Measurements.LengthType.MilliMeter, 0.4)); // Applicable only for GC54
			}

			// Limit GC52 SS selections to .5 mm thickness
			if (model.FamilyCode.Code == HxData.Model.FamilyCodes.GC && model.model == 52)
			{
				plateAssys = plateAssys.Where(p => p.PlateThickness.Thickness == new Measurements.Length(Measurements.LengthType.MilliMeter, 0.5)); // Applicable only for GC52
			}

			// Limit UXSS selections to .6 mm thickness
			if (model.FamilyCode.Code == HxData.Model.FamilyCodes.UX && model.model == 5)
			{
				plateAssys = plateAssys.Where(p => p.PlateThickness.Thickness == new Measurements.Length(Measurements.LengthType.MilliMeter, 0.6)); // Applicable only for UX5
			}


			// Limit UFD SS selections to .5 or .4 mm thickness
			if (model.FamilyCode.Code == HxData.Model.FamilyCodes.UFD && model.model == 42)
			{
				// As for UFD 51, the cheapest candidate's material picks the rule: 304 first keeps
				// 0.4 or 0.5 mm, otherwise only 0.5 mm.
				if (plateAssys.FirstOrDefault().PlateMatlCode.Code == HxData.Model.MetalMatlCodes.m304_SS)
				{
					plateAssys = plateAssys.Where(p => p.PlateThickness.Thickness == new Measurements.Length(Measurements.LengthType.MilliMeter, 0.4) || p.PlateThickness.Thickness == new Measurements.Length(Measurements.LengthType.MilliMeter, 0.5));
				}
				else
				{
					plateAssys = plateAssys.Where(p => p.PlateThickness.Thickness == new Measurements.Length(Measurements.LengthType.MilliMeter, 0.5)); // Applicable only for UFD42
				}
			}
		}

		if (input.woz)
		{ // Limit selections to SS 316L for these plate types
			// Only modular combinations are cut to 316L. With woy also set, the 316/304 limit
			// above and this one together leave nothing, which the check below turns into an
			// exception.
			if (modelComb.IsModularModel)
			{
				plateAssys = plateAssys.Where(p => (HxData.Model.MetalMatlCodes)p.PlateMatlCode == HxData.Model.MetalMatlCodes.m316L_SS);
			}
		}

		#endregion Custom Functionality

		if (!plateAssys.Any())
		{
			throw new ShutdownException();
		}

		// The local function captures the plateAssys variable, not its current value, so
		// reassigning plateAssys after the first call narrows what the second call sees.
		Func<IEnumerable<HxData.Model.GasketMatlCode>, HxData.Model.PlateAssemblyRating> minBaseCostPlateAssys = gaskets =>
		{

			var gasketPlateAssys = plateAssys.Select(pa => pa);

			if (gaskets.Any())
			{
                //only allow plate assys with standard gasket material if that's all there were to begin with.
                if (!model.IsAllWelded)
                {
                    // Only the first entry of the gasket list is examined. Asking for NBR or EPDM
                    // also accepts its LP variant, and any other code must match exactly.
                    // All-welded models skip gasket filtering.
                    if (gaskets.FirstOrDefault().Equals(HxData.Model.GasketMatlCodes.NBR))
                    {
                        gasketPlateAssys = gasketPlateAssys.Where(p => p.GasketMatlCode.Equals(HxData.Model.GasketMatlCodes.NBR_LP) || (HxData.Model.GasketMatlCodes)p.GasketMatlCode == HxData.Model.GasketMatlCodes.NBR);
                        if (!gasketPlateAssys.Any())
                        {
                            // Very Rary case
                            throw new CriticalFailureException();
                        }
                    }
                    else if (gaskets.FirstOrDefault().Equals(HxData.Model.GasketMatlCodes.EPDM))
                    {
                        gasketPlateAssys = gasketPlateAssys.Where(p => p.GasketMatlCode.Equals(HxData.Model.GasketMatlCodes.EPDM_LP) || (HxData.Model.GasketMatlCodes)p.GasketMatlCode == HxData.Model.GasketMatlCodes.EPDM);
                        if (!gasketPlateAssys.Any())
                        {
                            // Very Rary case
                            throw new CriticalFailureException();
                        }
                    }
                    else
                    {
                        gasketPlateAssys = gasketPlateAssys.Where(p => p.GasketMatlCode.Equals(gaskets.FirstOrDefault()));
                        if (!gasketPlateAssys.Any())
                        {
                            // Very Rary case
                            throw new CriticalFailureException();
                        }
                    }
                }
			}

			//but make sure to include either the "LP" or standard gasket materials for perfect plates.
			if (gasketPlateAssys.Any(gq => gq.GasketMatlCode.Code == HxData.Model.GasketMatlCodes.EPDM_LP) && gasketPlateAssys.Any(gq => gq.GasketMatlCode.Code == HxData.Model.GasketMatlCodes.EPDM) ||
				gasketPlateAssys.Any(gq => gq.GasketMatlCode.Code == HxData.Model.GasketMatlCodes.NBR_LP) && gasketPlateAssys.Any(gq => gq.GasketMatlCode.Code == HxData.Model.GasketMatlCodes.NBR))
			{
				// When an LP and a standard variant of the same gasket family both remain, the
				// thinnest plate wins instead of the cheapest. This return also skips the PW
				// thickness floors and the woy gasket rule below. Because OrderBy is stable, equal
				// thicknesses keep their cost order.
				return gasketPlateAssys.OrderBy(gq => gq.PlateThickness).Select(pa => pa).FirstOrDefault();
			}

			// For example, a maximum side temperature of 240 °C is over 230, so overTempCond is
			// true and a PW model gets the 0.8 mm floor.
			bool overTempCond = input.MaxSideTemperature > new Measurements.Temperature(Measurements.TemperatureType.Celsius, 230);
			// Reads SideInputs[0] and SideInputs[1], so input needs at least two entries. For example, 20 °C and
			// 180 °C differ by 160, which is over 150, so the 0.8 mm floor applies.
			bool difTempCond = Math.Abs(input.SideInputs[0].Inlet.Convert(Measurements.TemperatureType.Celsius) - input.SideInputs[1].Inlet.Convert(Measurements.TemperatureType.Celsius)) > 150;
			// At 100 bar g or above none of the three branches matches, so no floor applies.
			if (model.IsPW)
			{
				// Below 40 bar g, with no high temperature and no large temperature difference,
				// plates must be at least 0.6 mm. From 40 up to 65 bar g, or with either
				// temperature condition, at least 0.8 mm. From 65 up to 100 bar g, at least 1 mm.
				if ((designPressure < new Measurements.Pressure(Measurements.PressureType.BarGauge, 40)) && !overTempCond && !difTempCond)
				{
					// Each floor is skipped only when both overrideTemperature and
					// overridePressure are true.
					if (!overrideTemperature || !overridePressure)
					{
						gasketPlateAssys = gasketPlateAssys.Where(p => p.PlateThickness.Thickness >= new Measurements.Length(Measurements.LengthType.MilliMeter, 0.6));
					}
				}

				else if ((!(designPressure < new Measurements.Pressure(Measurements.PressureType.BarGauge, 40)) && designPressure < new Measurements.Pressure(Measurements.PressureType.BarGauge, 65)) || (overTempCond || difTempCond))
				{
					// For example, 50 bar g with neither temperature condition fails the first
					// test and is below 65, so only plates of 0.8 mm or more remain.
					if (!overrideTemperature || !overridePressure)
					{
						gasketPlateAssys = gasketPlateAssys.Where(p => p.PlateThickness.Thickness >= new Measurements.Length(Measurements.LengthType.MilliMeter, 0.8));
					}
				}

				else if ((!(designPressure < new Measurements.Pressure(Measurements.PressureType.BarGauge, 65)) && designPressure < new Measurements.Pressure(Measurements.PressureType.BarGauge, 100)))
				{
					if (!overrideTemperature || !overridePressure)
					{
						gasketPlateAssys = gasketPlateAssys.Where(p => p.PlateThickness.Thickness >= new Measurements.Length(Measurements.LengthType.MilliMeter, 1));
					}
				}

				if (!gasketPlateAssys.Any())
				{
					throw new ShutdownException();
				}
			}

			if (input.woy)
			{
				if(model.FamilyCode.Code == HxData.Model.FamilyCodes.GC)
                {
					if(model.model == 54)
                    {
						// For GC 54 only ratings whose gasket is exactly NBR are kept, so NBR_LP
						// drops out here.
						gasketPlateAssys = gasketPlateAssys.Where(p => (p.GasketMatlCode.Code == HxData.Model.GasketMatlCodes.NBR));
					}
				}
				if (!gasketPlateAssys.Any())
				{
					throw new CriticalFailureException();
				}

				return gasketPlateAssys.FirstOrDefault();
			}

			// This is the cheapest survivor in the order set when plateAssys was built. It is null
			// only when the sequence is empty, which on the second call can follow the narrowing.
			return gasketPlateAssys.FirstOrDefault();
		};

		// Out parameters must be assigned before any return, so all four start null and stay null
		// on the early return.
		rPlateThickness = null;
		rPlateMatlCode = null;
		rGasketMatlCode1 = null;
		rGasketMatlCode2 = null;
		plateAssyRating1 = minBaseCostPlateAssys(gasketMatlCode1);
		if (plateAssyRating1 == null)
		{
			return;
		}

		rPlateThickness = plateAssyRating1.PlateThickness;
		rPlateMatlCode = plateAssyRating1.PlateMatlCode;
		rGasketMatlCode1 = plateAssyRating1.GasketMatlCode;

		// SequenceEqual compares element by element in order. Two identical lists, or two empty
		// ones, reuse the first gasket without a second search.
		if (gasketMatlCode1.SequenceEqual(gasketMatlCode2))
		{
			rGasketMatlCode2 = rGasketMatlCode1;
			return;
		}

		if (!model.IsAllWelded)
		{
			// Keeps only ratings with the first pick's plate thickness and material, so the second
			// gasket is chosen for the same plate. For SpiralTypeA ratings this is the first time
			// IsPlateAssemblyBelowLine is applied, since they were filtered with IsBelowLine.
			plateAssys = plateAssys.Where(pa => pa.plateThicknessId == plateAssyRating1.plateThicknessId && pa.plateMatlCodeId == plateAssyRating1.plateMatlCodeId && pa.DataPoint.IsPlateAssemblyBelowLine(designPressure, designTemperature, overridePressure, overrideTemperature, engineeringStandard, productionLocation));
		}

		else
		{
			plateAssys = plateAssys.Where(pa => pa.plateThicknessId == plateAssyRating1.plateThicknessId && pa.plateMatlCodeId == plateAssyRating1.plateMatlCodeId);
		}

		// Check to see if the any plate assembly is using the second GasketMatlCode
		var plateAssyRating2 = minBaseCostPlateAssys(gasketMatlCode2);
		// A null result means the narrowed set was empty on a path that does not throw.
		// rGasketMatlCode2 then stays null while the plate outputs and the first gasket are kept.
		if (plateAssyRating2 != null)
		{
			rGasketMatlCode2 = plateAssyRating2.GasketMatlCode;
			return;
		}

		rGasketMatlCode2 = null;
		return;
	}

	#endregion Methods
}
