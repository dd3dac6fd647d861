/*
 * Chooses pipe sizes and nozzle flanges for a model at a production location.
 * GetAvailableNominalSizes maps each usable ScheduleNominalSize to FlangeLocation flags.
 * GetScheduleNominalSizes takes that map and picks either a sorted list of sizes or one best size,
 * using a required flow area (which CalculateFlowArea can produce) and a port diameter. GetFlange
 * then picks the cheapest ModelFlange of a chosen size through a chain of filters, and GetPipe
 * picks a matching pipe. When an intermediate result is empty, the methods throw distinct
 * exception types, so a caller can tell which filter removed the last candidate.
 */
using HxData;
using HxData.Model;
using MelnoNia;
using Measurements;
using Microsoft.VisualBasic.FileIO;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Runtime;
using Microsoft.Win32;
using System.Linq;

/// <summary>
/// Holds no state: every method is static and works only on the arguments passed in.
/// </summary>
public class NozzleFlangeSelector
{
    /// <summary>
    /// Builds a map from each schedule nominal size at the location to the flange locations it may
    /// serve. An empty nominalSizes means no restriction; a non-empty one that matches nothing
    /// throws LicenseExpiredException.
    /// </summary>
    internal static Dictionary<ScheduleNominalSize, FlangeLocation> GetAvailableNominalSizes(Model model,
                                                                                             ProductionLocation
                                                                                                 productionLocation,
                                                                                             Schedule schedule,
                                                                                             IEnumerable
                                                                                                 <NominalSize>
                                                                                                 nominalSizes,
                                                                                             bool overrideConstruction)
    {
        var availableScheduleNominalSizes = new Dictionary<ScheduleNominalSize, FlangeLocation>();

        IEnumerable<KeyValuePair<FlangeLocation, ScheduleNominalSize>> availScheduleNominalSizesQry;

        // For duplicate models or an override, model flanges are ignored and every size at the
        // location is marked usable for all four locations.
        if (model.IsDuplicate || overrideConstruction)
        {
            var a = from sns in schedule.ScheduleNominalSizes
                    where sns.HasProductionLocation(productionLocation)
                    select
                        new KeyValuePair<FlangeLocation, ScheduleNominalSize>(
                            FlangeLocation.StationaryFrame | FlangeLocation.MoveableFrame | FlangeLocation.ShellSide |
                            FlangeLocation.PlateSide, sns);

            // Any() is called on the sequence itself, so an empty nominalSizes returns the
            // unfiltered query rather than an empty one.
            availScheduleNominalSizesQry = nominalSizes.Any() ? a.Where(mf => nominalSizes.Contains(mf.Value.NominalSize)) : a;

            if (nominalSizes.Any() && !availScheduleNominalSizesQry.Any())
                throw new LicenseExpiredException();

            foreach (var mf in availScheduleNominalSizesQry.Distinct())
            {
                // Dictionary.Add throws on a repeated key, so only the first pair enumerated for a
                // size is stored.
                if (availableScheduleNominalSizes.ContainsKey(mf.Value)) continue;
                availableScheduleNominalSizes.Add(mf.Value, mf.Key);
            }

            return availableScheduleNominalSizes;
        }

        #region overrideConstruction false

        // The join yields one row per model flange and matching size, so a size served by several
        // flanges appears several times.
        var qryPipesPerSchedule = from mf in model.ModelFlanges
                                  join sns in schedule.ScheduleNominalSizes on mf.Flange.nominalSizeId equals
                                      sns.nominalSizeId
                                  select new
                                             {
                                                 Mcx = mf,
                                                 Sns = sns
                                             };

        // Flanges at the Maxchanger location survive only for the Maxchanger family, and both the
        // flange and the size must exist at the location. Rows are ordered by ascending flange
        // base cost.
        qryPipesPerSchedule = from a in qryPipesPerSchedule
                              where (a.Mcx.FlangeLocation != FlangeLocation.Maxchanger ||
                                     model.FamilyCode.Code == FamilyCodes.Maxchanger) &&
                                    a.Mcx.HasProductionLocation(productionLocation) &&
                                    a.Sns.HasProductionLocation(productionLocation)
                              orderby a.Mcx.GetEffectiveBaseCost(productionLocation)
                              select a;

        // Here the key is the flange's own location rather than the four-flag combination used in
        // the duplicate branch.
        availScheduleNominalSizesQry = qryPipesPerSchedule.Select(a =>
                                                               new KeyValuePair<FlangeLocation, ScheduleNominalSize>(
                                                               a.Mcx.FlangeLocation, a.Sns));

        if (nominalSizes.Any())
        {
            // The query is deferred, so this Any() and the foreach below each rerun the join,
            // filter and sort.
            availScheduleNominalSizesQry = availScheduleNominalSizesQry.Where(mf => nominalSizes.Contains(mf.Value.NominalSize));

            if (!availScheduleNominalSizesQry.Any())
                throw new LicenseExpiredException();
        }

        // Distinct compares the location and the size together, so one size with two flange
        // locations still gives two pairs. The ContainsKey guard then keeps whichever pair comes
        // first. For example, a size with a StationaryFrame flange enumerated before a
        // MoveableFrame one maps to StationaryFrame only.
        foreach (var mf in availScheduleNominalSizesQry.Distinct())
        {
            if (!availableScheduleNominalSizes.ContainsKey(mf.Value))
                availableScheduleNominalSizes.Add(mf.Value, mf.Key);
        }

        #endregion

        return availableScheduleNominalSizes;
    }

    /// <summary>
    /// Returns either every suitable size sorted by inside diameter or a single best size,
    /// depending on the model kind. An empty input map throws LimitReachedException, naming the
    /// location description.
    /// </summary>
    internal static List<ScheduleNominalSize> GetScheduleNominalSizes(Model model,
                                                                      ProductionLocation productionLocation,
                                                                      string chnlName, Length portDiameter,
                                                                      Area requiredFlowArea,
                                                                      Dictionary<ScheduleNominalSize, FlangeLocation>
                                                                          scheduleNominalSizes,
                                                                      bool overrideConstruction)
    {
        var returnVal = new List<ScheduleNominalSize>();

        if (scheduleNominalSizes.Count == 0)
            throw new LimitReachedException(
                string.Format("No schedule nominal sizes available for the selected production location [{0}].",
                              productionLocation.descr));

        if (model.IsAllWelded)
        {
            if (model.IsPWOrSM)
            {
                // The side is decided by whether the channel name ends with the first plate-side
                // channel name.
                var isPlateSide = chnlName.EndsWith(ExcelDefaults.PlateSideChannelNames[0]);

                var flangeLocation = isPlateSide ? FlangeLocation.PlateSide : FlangeLocation.ShellSide;

                // Keeps sizes whose flags contain the side's bit. Sizes from the
                // duplicate/override branch of GetAvailableNominalSizes carry every bit, so they
                // always pass.
                var qry1 = (from s1 in scheduleNominalSizes
                            where (s1.Value & flangeLocation) == flangeLocation
                            orderby s1.Key.InsideDiameter
                            select s1.Key).ToList();

                // The plate side returns exactly one size. The shell side returns every match in
                // ascending inside diameter, with no exception when there is none.
                if (flangeLocation == FlangeLocation.PlateSide)
                {
                    //  re-order the collection 
                    if (model.IsDuplicate || overrideConstruction)
                        qry1 = qry1.OrderByDescending(s => Math.Abs(s.InsideDiameter / portDiameter - 1.0)).ToList();

                    if (qry1.Count == 0)
                        throw new NotificationException2();

                    // Without the reorder, the list is still in ascending inside diameter and
                    // Last() gives the largest diameter.
                    returnVal.Add(qry1.Last());
                }
                else
                    returnVal.AddRange(qry1);

                return returnVal;
            }

            // Other all-welded models ignore the flange-location flags and return every size by
            // ascending inside diameter.
            var allWeldedQry = (from s1 in scheduleNominalSizes
                                orderby s1.Key.InsideDiameter
                                select s1.Key).ToList();

            returnVal.AddRange(allWeldedQry);

            return returnVal;
        }

        // SpiralTypeA models also return every size by ascending inside diameter, with no
        // flow-area selection.
        if (model.FamilyCode.Code == FamilyCodes.SpiralTypeA)
        {
            var qry = (from s1 in scheduleNominalSizes
                       orderby s1.Key.InsideDiameter
                       select s1.Key).ToList();

            returnVal.AddRange(qry);

            return returnVal;
        }

        var nominalSizeOverride = model.GetBestFitPortDiameterOverride(productionLocation);

        // Groups sizes by the rounded-up ratio of required to available flow area and keeps the
        // group with the smallest ratio. For a required area of 0.010: a size of 0.004 gives 2.5 +
        // 0.005, rounded up to 3; a size of exactly 0.010 gives 1.005, rounded up to 2. A size
        // therefore needs a ratio of at most 0.995 to reach group 1. First() cannot fail because
        // an empty map was rejected above.
        var bestFlowAreaGroup = scheduleNominalSizes.Select(s => s.Key)
                                                    .GroupBy(s1 => Math.Ceiling(requiredFlowArea / s1.FlowArea + 0.005))
                                                    .OrderBy(grp => grp.Key)
                                                    .First();

        IEnumerable<ScheduleNominalSize> candidates;

        // The model's override size is used only when it is in the best group; otherwise the size
        // whose inside diameter is closest to the port diameter wins.
        if (!string.IsNullOrEmpty(nominalSizeOverride)
            && bestFlowAreaGroup.Any(c => c.NominalSize.nominalSize == nominalSizeOverride))
            candidates = bestFlowAreaGroup.Where(t1 => t1.NominalSize.nominalSize == nominalSizeOverride);
        else
            candidates = bestFlowAreaGroup.OrderBy(t1 => Math.Abs(1.0 - t1.InsideDiameter / portDiameter));

        // OrderBy is stable, so among equal mismatches the earlier size in the group is returned.
        returnVal.Add(candidates.First());

        return returnVal;
    }

    /// <summary>
    /// Computes area as mass flow divided by density and velocity, in SI units. For example, 2 kg/s
    /// at 1000 kg/m³ and 2 m/s gives 0.001 m².
    /// </summary>
    public static Area CalculateFlowArea(Density density, MassFlow massFlow, Velocity velocity)
    {
        double flowArea = massFlow.Convert(MassFlowType.KiloGramsPerSec) / density.Convert(DensityType.KG_MT3) /
                          velocity.Convert(VelocityType.MeterPerSec);

        return new Area(AreaType.MeterSqrd, flowArea);
    }

    /// <summary>
    /// Picks the cheapest flange of the given size whose nozzle rating accepts the design pressure
    /// and temperature, then narrows the list by standard, frame pressure, connection code 9
    /// handling, model-specific rules, frame location, connection codes, rating and material.
    /// </summary>
    internal static ModelFlange GetFlange(Pressure designPressure, Temperature designTemperature, bool overridePressure, 
                                          bool overrideTemperature, Model model, ProductionLocation productionLocation, ScheduleNominalSize scheduleNominalSize,
                                          bool isPlateSide, int nozzleLocation, IEnumerable<MetalMatlCode> nozzleMatls, IEnumerable<ConnectionCode> connectionCodes, ExchangerModel input,
                                          string[][] channelNames, FrameAssy selectedFrame, bool isModularModel)
    {
        // Set only for the plate side of a PW model. On that path the materials become a
        // preference rather than a requirement.
        var isPW = false;

        IEnumerable<MetalMatlCodes> reqdNozzleMatls = nozzleMatls.Select(nm => nm.Code);

        if (isPlateSide && model.IsPW)
        {
            // Uses side input 1 when the first channel name ends with the string-table entry, and
            // side input 0 otherwise.
            var channelIndex = channelNames[0][0].EndsWith(StringTable.tne(10208)) ? 1 : 0;

            var inletMatl = input.SideInputs[channelIndex].NozzleMatlCodeInlet.FirstOrDefault();

            if (inletMatl != null)
            {
                // An inlet material of 316L or 316Ti is required as given; any other inlet
                // material is replaced by 321Ti.
                if (inletMatl.Code == MetalMatlCodes.m316L_SS)
                    reqdNozzleMatls = new[] { MetalMatlCodes.m316L_SS };
                else if (inletMatl.Code == MetalMatlCodes.m316Ti)
                    reqdNozzleMatls = new[] { MetalMatlCodes.m316Ti };
                else
                    reqdNozzleMatls = new[] { MetalMatlCodes.m321Ti };
            }
            else if (productionLocation.Location == ProductionLocations.Vanersborg && (!input.woz || !isModularModel))
                reqdNozzleMatls = new[] { MetalMatlCodes.m321Ti };
            else
                reqdNozzleMatls = new[] { MetalMatlCodes.m316L_SS };

            isPW = true;
        }

        // Deferred query ordered by ascending base cost. Each Any or Count below reruns it along
        // with every filter stacked on it.
        IEnumerable<ModelFlange> flanges =
                from f in model.ModelFlanges
                where f.HasProductionLocation(productionLocation)
                      && f.Flange.nominalSizeId == scheduleNominalSize.nominalSizeId
                      && f.Flange.NozzleRating.DataPoint.IsBelowLine(designPressure, designTemperature,
                                                                     overridePressure, overrideTemperature)
                orderby f.GetEffectiveBaseCost(productionLocation)
                select f;

        // Flanges at Beijing are limited by the engineering-standard description prefix. Standards
        // other than the two listed are left unfiltered.
        if (productionLocation.Location == ProductionLocations.Beijing && flanges.Count() > 0)
        {
            if (input.EngineeringStandard.Standard == EngineeringStandards.NBT47004)
                flanges = flanges.Where(mf => mf.Flange.NozzleRating.EngineeringStandard.description.StartsWith(StringTable.tne(86556)));
            else if (input.EngineeringStandard.Standard == EngineeringStandards.PED)
                flanges = flanges.Where(mf => mf.Flange.NozzleRating.EngineeringStandard.description.StartsWith(StringTable.tne(86561)));
        }

        // Returns the largest x over the first frame rating's data points. Starting at 0 means an
        // empty or all-negative set gives 0.
        Func<FrameAssy, double> getMaxFramePressure = fr =>
        {
            var maxPressure = 0d;
            foreach (var point in fr.Frame.FrameRatings.FirstOrDefault().DataPoint.DataPointDetails)
            {
                if (point.x > maxPressure)
                    maxPressure = point.x;
            }
            return maxPressure;
        };

        // Same maximum as above, taken over a nozzle rating's data points.
        Func<NozzleRating, double> getMaxFlangePressure = fl =>
        {
            var maxPressure = 0d;
            foreach (var point in fl.DataPoint.DataPointDetails)
            {
                if (point.x > maxPressure)
                    maxPressure = point.x;
            }
            return maxPressure;
        };

        if (!model.IsAllWelded && productionLocation.Location == ProductionLocations.Vanersborg)
        {
            // Connection codes 8 to 12 inclusive stay only if the flange's maximum pressure,
            // truncated to an integer, reaches the frame's. A flange at 16.7 against a frame at
            // 16.2 compares 16 with 16 and stays.
            flanges = flanges.Where(f => f.Flange.ConnectionCode.code < 8 || f.Flange.ConnectionCode.code > 12
                                         || (int)getMaxFlangePressure(f.Flange.NozzleRating) >= (int)getMaxFramePressure(selectedFrame))
                             .OrderBy(f => f.GetEffectiveBaseCost(productionLocation))
                             .ThenBy(f => getMaxFlangePressure(f.Flange.NozzleRating));
        }

        var connCode9Flanges = flanges.Where(f => f.Flange.ConnectionCode.code == 9);

        if (connCode9Flanges.Any())
        {
            flanges = flanges.Except(connCode9Flanges);

            // Code 9 flanges in the frame's material replace the whole list only when the required
            // materials include the frame material or are empty, no connection codes are requested
            // and the path is not PW. Otherwise every code 9 flange is merged back.
            var frameMatlFlanges = connCode9Flanges.Where(f => f.Flange.MatlCode == selectedFrame.Frame.MetalMatlCode);

            if (frameMatlFlanges.Any()
                && (reqdNozzleMatls.Contains(selectedFrame.Frame.MetalMatlCode.Code) || reqdNozzleMatls.Count() == 0)
                && !connectionCodes.Any() && !isPW)
                flanges = frameMatlFlanges;
            else
                flanges = flanges.Union(connCode9Flanges);
        }

        // Except and Union leave the code 9 flanges after the others, so cost order is restored
        // here, with ties going to the lower maximum pressure.
        flanges = flanges.OrderBy(f => f.GetEffectiveBaseCost(productionLocation))
                         .ThenBy(f => getMaxFlangePressure(f.Flange.NozzleRating));

        // Thrown when nothing survives the rating, location, standard and frame filters.
        if (!flanges.Any())
            throw new DataCorruptionException();

        if (input.woy)
        {
            // For the listed family and model pairs, only one nominal size with specific
            // connection codes is allowed. There is no emptiness check here, so the next check
            // that runs reports it.
            if ((model.FamilyCode.Code == FamilyCodes.UX && model.model == 5)
                || (model.FamilyCode.Code == FamilyCodes.GL && model.model == 13)
                || (model.FamilyCode.Code == FamilyCodes.GC && model.model == 16))
                flanges = flanges.Where(f => f.Flange.NominalSize.nominalSize == StringTable.tne(10093)
                                             && (ConnectionCodes)f.Flange.ConnectionCode == ConnectionCodes.ThreadedPipe);

            if ((model.FamilyCode.Code == FamilyCodes.GX && model.model == 26)
                || (model.FamilyCode.Code == FamilyCodes.GC && model.model == 26)
                || (model.FamilyCode.Code == FamilyCodes.GX && model.model == 42))
                flanges = flanges.Where(f => f.Flange.NominalSize.nominalSize == StringTable.tne(73375)
                                             && ((ConnectionCodes)f.Flange.ConnectionCode == ConnectionCodes.StuddedPort_NoLiner
                                                 || (ConnectionCodes)f.Flange.ConnectionCode == ConnectionCodes.StuddedPort_SplitLiner));

            if ((model.FamilyCode.Code == FamilyCodes.GX && model.model == 51)
                || (model.FamilyCode.Code == FamilyCodes.GC && model.model == 51)
                || (model.FamilyCode.Code == FamilyCodes.GC && model.model == 54))
                flanges = flanges.Where(f => f.Flange.NominalSize.nominalSize == StringTable.tne(73378)
                                             && ((ConnectionCodes)f.Flange.ConnectionCode == ConnectionCodes.StuddedPort_NoLiner
                                                 || (ConnectionCodes)f.Flange.ConnectionCode == ConnectionCodes.StuddedPort_SplitLiner));
        }

        // Default message parameter, replaced below by a frame-specific string.
        string exceptionMessageParam = ExcelDefaults.ConnectionCodeTypes[0];

        if ((FamilyCodes)model.FamilyCode != FamilyCodes.SpiralTypeA && !model.IsAllWelded)
        {
            // Nozzle locations 1 to 4 need the stationary-frame bit. Any other value, including 0
            // or negatives, needs the moveable-frame bit. Each side throws its own exception when
            // nothing is left.
            if (nozzleLocation >= 1 && nozzleLocation <= 4)
            {
                flanges = flanges.Where(mf => (mf.FlangeLocation & FlangeLocation.StationaryFrame) == FlangeLocation.StationaryFrame);

                exceptionMessageParam = StringTable.tne(86440);

                if (!flanges.Any())
                    throw new TimeoutExpiredException();
            }
            else
            {
                flanges = flanges.Where(mf => (mf.FlangeLocation & FlangeLocation.MoveableFrame) == FlangeLocation.MoveableFrame);

                exceptionMessageParam = StringTable.tne(86499);

                if (!flanges.Any())
                    throw new ProtocolViolationException();
            }
        }

        if (connectionCodes.Any())
        {
            // Keeps only the requested connection codes. The exception carries the frame-specific
            // parameter when one was set.
            flanges = flanges.Where(f => connectionCodes.Contains(f.Flange.ConnectionCode));

            if (!flanges.Any())
                throw new ServiceUnavailableException(exceptionMessageParam);
        }

        if (isPW)
        {
            ModelFlange nozzleMetalMatl;

            // Under this flag combination at Vanersborg, the preferred flange must also have an EN
            // PN16, PN25, PN40 or PN63 rating.
            if (input.woz && isModularModel && productionLocation.Location == ProductionLocations.Vanersborg)
                nozzleMetalMatl =
                    flanges.FirstOrDefault(mf => reqdNozzleMatls.Contains(mf.Flange.MatlCode.Code)
                                                 && ((RatingCodes)mf.Flange.NozzleRating.RatingCode == RatingCodes.ENFlangePN16
                                                     || (RatingCodes)mf.Flange.NozzleRating.RatingCode == RatingCodes.ENFlangePN25
                                                     || (RatingCodes)mf.Flange.NozzleRating.RatingCode == RatingCodes.ENFlangePN40
                                                     || (RatingCodes)mf.Flange.NozzleRating.RatingCode == RatingCodes.ENFlangePN63));
            else
                nozzleMetalMatl = flanges.FirstOrDefault(mf => reqdNozzleMatls.Contains(mf.Flange.MatlCode.Code));

            // Falls back to the cheapest remaining flange, skipping the later rating and material
            // filters. Null results only if the list is empty here.
            if (nozzleMetalMatl == null)
                nozzleMetalMatl = flanges.FirstOrDefault();

            return nozzleMetalMatl;
        }

        if (input.woz && isModularModel && productionLocation.Location == ProductionLocations.Vanersborg)
        {
            // Same EN rating restriction, without its own emptiness check; an empty result reaches
            // the material check or yields null.
            flanges = flanges.Where(mf => (RatingCodes)mf.Flange.NozzleRating.RatingCode == RatingCodes.ENFlangePN16
                                          || (RatingCodes)mf.Flange.NozzleRating.RatingCode == RatingCodes.ENFlangePN25
                                          || (RatingCodes)mf.Flange.NozzleRating.RatingCode == RatingCodes.ENFlangePN40
                                          || (RatingCodes)mf.Flange.NozzleRating.RatingCode == RatingCodes.ENFlangePN63);
        }

        // filter for metal combo (may return an empty list)
        if (reqdNozzleMatls.Any())
        {
            // Thrown when the cost-ordered list holds no flange in a required material.
            flanges = flanges.Where(mf => reqdNozzleMatls.Contains(mf.Flange.MatlCode.Code));

            if (!flanges.Any())
                throw new ConnectionLostException();
        }

        // Cheapest remaining flange, or null if an unchecked filter emptied the list.
        return flanges.FirstOrDefault();
    }

    /// <summary>
    /// Shorter selection that orders by the spiral flange cost type. It applies only the location,
    /// rating, standard, connection-code and material filters, with no frame, woy or PW handling.
    /// </summary>
    internal static ModelFlange GetFlange(Pressure designPressure, Temperature designTemperature, bool overridePressure,
                                          bool overrideTemperature, Model model, ProductionLocation productionLocation, ScheduleNominalSize scheduleNominalSize,
                                          bool isPlateSide, int nozzleLocation, IEnumerable<MetalMatlCode> nozzleMatls, IEnumerable<ConnectionCode> connectionCodes, ExchangerModel input)
    {
        IEnumerable<MetalMatlCodes> reqdNozzleMatls = nozzleMatls.Select(nm => nm.Code);

        IEnumerable<ModelFlange> flanges =
                from f in model.ModelFlanges
                where
                    f.HasProductionLocation(productionLocation)
                    && f.Flange.nominalSizeId == scheduleNominalSize.nominalSizeId 
                    && f.Flange.NozzleRating.DataPoint.IsBelowLine(designPressure, designTemperature,
                                                                   overridePressure, overrideTemperature)
                orderby f.GetEffectiveCost(productionLocation, CostTypes.SpiralFlangeCost, null, false)
                select f;

        // Same Beijing engineering-standard prefix filter as in the longer overload.
        if (productionLocation.Location == ProductionLocations.Beijing && flanges.Count() > 0)
        {
            if (input.EngineeringStandard.Standard == EngineeringStandards.NBT47004)
                flanges = flanges.Where(mf => mf.Flange.NozzleRating.EngineeringStandard.description.StartsWith(StringTable.tne(86556)));
            else if (input.EngineeringStandard.Standard == EngineeringStandards.PED)
                flanges = flanges.Where(mf => mf.Flange.NozzleRating.EngineeringStandard.description.StartsWith(StringTable.tne(86561)));
        }

        // Thrown when no flange passes the location, size, rating and standard filters.
        if (!flanges.Any())
            throw new DataCorruptionException();

        string exceptionMessageParam = ExcelDefaults.ConnectionCodeTypes[0];

        if (connectionCodes.Any())
        {
            // Keeps only requested connection codes. The message parameter here is always the
            // default first connection code type.
            flanges = flanges.Where(f => connectionCodes.Contains(f.Flange.ConnectionCode));

            if (!flanges.Any())
                throw new ServiceUnavailableException(exceptionMessageParam);
        }

        // filter for metal combo (may return an empty list)
        if (reqdNozzleMatls.Any())
        {
            // An empty material list leaves the flanges unfiltered; a non-empty one that matches
            // nothing throws.
            flanges = flanges.Where(mf => reqdNozzleMatls.Contains(mf.Flange.MatlCode.Code));

            if (!flanges.Any())
                throw new ConnectionLostException();
        }

        // Returns the cheapest flange by spiral flange cost.
        return flanges.FirstOrDefault();
    }

    /// <summary>
    /// Returns the first pipe whose material, schedule size and elbow flag all match, or null when
    /// none does.
    /// </summary>
    internal static Pipe GetPipe(IEnumerable<Pipe> pipes, MetalMatlCode matlCode, ScheduleNominalSize scheduleNominalSize, bool isElbow, Model model, RatingCode nozzleRatingCode)
    {
        return pipes.Where(p => p.MatlCode == matlCode 
                               && p.ScheduleNominalSize == scheduleNominalSize
                               && p.IsElbow == isElbow).FirstOrDefault();
    }
}
