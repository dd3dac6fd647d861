/*
 * Narrows the heat-exchanger form's nozzle and plate option lists to what the currently selected
 * models allow, and sets the flow-direction button. SetAvailableNozzles and SetAvailablePlates
 * take one of two paths. When IncludeHeaderCheck is checked, they collect candidate values
 * straight from dataProvider. Otherwise they collect them from each selected model's flanges or
 * plates at ProductionLocation, narrowed further for certain family/model pairs when
 * PressureFilterCheck is checked. Those candidate sets are then passed to SyncItems, which edits
 * the bound lists in place rather than replacing them, so paired lists (design/connection, side
 * 1/side 2) get identical changes.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using CustomForms;
using Common;
using System.Collections.Generic;
using Measurements;
using HxData.Model;

public partial class HeatExchangerForm : PersistStateForm, IConversionView
{
    /// <summary>
    /// An empty selection clears all six lists. Otherwise a placeholder entry is ensured in each
    /// list before syncing, and the placeholder then survives the sync only if the source contains
    /// it or IsNullGeneric accepts it. Validation of the input boxes runs at the end on both paths.
    /// </summary>
    private void SetAvailableNozzles(IList<HxData.Model.Model> selectedModels)
    {
        if(selectedModels.Count == 0)
        {
            designItems.Clear();
            connectionItems.Clear();
            side1ConnectionCodeBindingList.Clear();
            side2ConnectionCodeBindingList.Clear();
            side1NominalSizeBindingList.Clear();
            side2NominalSizeBindingList.Clear();
        }
        else
        {            
            //add metal mat code, if needed
            if (designItems.Count(IsNlEmpty) == 0)
            {
                // Only designItems is checked, but the default goes into both lists, so
                // connectionItems is assumed to mirror designItems.
                designItems.Add((GuiMetalMatlCode)new MetalMaterialDefault());
                connectionItems.Add((GuiMetalMatlCode)new MetalMaterialDefault());
            }
            // As above, side 1 decides whether both sides receive a default nominal size.
            if (side1NominalSizeBindingList.Count(IsNominalSizeNull) == 0)
            {
                //'add nominal size'
                side1NominalSizeBindingList.Add(new NominalSizeDefault());
                side2NominalSizeBindingList.Add(new NominalSizeDefault());
            }
            // Side 1 alone decides whether both sides receive a default connection code entry.
            if (side1ConnectionCodeBindingList.Count(m => DefaultChecks.IsDefaultCode(m)) == 0)
            {
                //'add connection code'
                side1ConnectionCodeBindingList.Add(new ConnectionCodeEntry());
                side2ConnectionCodeBindingList.Add(new ConnectionCodeEntry());
            }

            HashSet<NominalSize> nomSizes = new HashSet<NominalSize>();
            HashSet<GuiMetalMatlCode> metalMats = new HashSet<GuiMetalMatlCode>();
            HashSet<ConnectionCode> codes = new HashSet<ConnectionCode>();
            // In header mode the selected models are ignored. The default material and default
            // connection code are put into the sets so the sync keeps them, and nominal sizes come
            // from every schedule nominal size available at ProductionLocation.
            if (IncludeHeaderCheck.Checked)
            {
                metalMats.Add((GuiMetalMatlCode)new MetalMaterialDefault());
                codes.Add(new ConnectionCodeEntry());
                foreach (var scdSize in from sn in dataProvider.ScheduleNominalSizes where sn.HasProductionLocation(ProductionLocation) select sn)
                {
                    if (!nomSizes.Contains(scdSize.NominalSize)) nomSizes.Add(scdSize.NominalSize);
                }
            }
            else
            {

                // The result is the union over all selected models. A model with no model control
                // at ProductionLocation, or no schedule for the current Certification, contributes
                // nothing.
                foreach (HxData.Model.Model pm in selectedModels)
                {
                    var mc = pm.GetModelControl(ProductionLocation);
                    if (mc != null)
                    {
                        var certSchedule = mc.GetSchedule(Certification);
                        if (certSchedule != null)
                        {
                            // The query is deferred, so the Where clauses added below compose onto
                            // it and nothing runs until the foreach. A flange is kept only if its
                            // nominal size is listed under the certification's schedule.
                            var flanges =
                                (from mf in pm.ModelFlanges
                                    where
                                        mf.HasProductionLocation(ProductionLocation) &&
                                        mf.Flange.NominalSize.ScheduleNominalSizes.Any(
                                            s => s.scheduleId == certSchedule.scheduleId)
                                    select new
                                    {
                                        mf.Flange.NominalSize,
                                        mf.Flange.ConnectionCode,
                                        mf.Flange.MatlCode
                                    });
                           

                            // Special case UX5, GL13, GC16 nozzle restriction
                            if (PressureFilterCheck.Checked)
                            {
                                // The three pressure restrictions are independent checks. A model
                                // matching none of them keeps all its flanges, and a matching
                                // model keeps only flanges with one string-table nominal size and
                                // the listed connection codes.
                                if ((pm.FamilyCode.Code == FamilyCodes.UX && pm.model == 5) 
                                    || (pm.FamilyCode.Code == FamilyCodes.GL && pm.model == 13) 
                                    || (pm.FamilyCode.Code == FamilyCodes.GC && pm.model == 16))
                                    flanges = flanges.Where(f => f.NominalSize.nominalSize == StringTable.GetText2(10093) && (ConnectionCodes)f.ConnectionCode == ConnectionCodes.ThreadedPipe);

                                // GL 26, GC 26 and GL 42 keep only studded ports, with or without
                                // split liner, of the size given by text 72160.
                                if ((pm.FamilyCode.Code == FamilyCodes.GL && pm.model == 26) 
                                    || (pm.FamilyCode.Code == FamilyCodes.GC && pm.model == 26) 
                                    || (pm.FamilyCode.Code == FamilyCodes.GL && pm.model == 42)) 

                                    flanges = flanges.Where(f => f.NominalSize.nominalSize == StringTable.GetText2(72160) && 
                                        ((ConnectionCodes)f.ConnectionCode == ConnectionCodes.StuddedPort_NoLiner ||
                                         (ConnectionCodes)f.ConnectionCode == ConnectionCodes.StuddedPort_SplitLiner));
                                    
                                // GL 51, GC 51 and GC 54 get the same studded-port restriction
                                // with the size from text 72163.
                                if ((pm.FamilyCode.Code == FamilyCodes.GL && pm.model == 51) || 
                                    (pm.FamilyCode.Code == FamilyCodes.GC && pm.model == 51) ||
                                    (pm.FamilyCode.Code == FamilyCodes.GC && pm.model == 54))
                                    flanges = flanges.Where(f => f.NominalSize.nominalSize == StringTable.GetText2(72163) &&
                                                                 ((ConnectionCodes)f.ConnectionCode == ConnectionCodes.StuddedPort_NoLiner ||
                                                                  (ConnectionCodes)f.ConnectionCode ==
                                                                  ConnectionCodes.StuddedPort_SplitLiner));
                            }

                            // Each surviving flange adds its material (cast to GuiMetalMatlCode),
                            // its connection code and its nominal size; the sets drop repeats
                            // across models.
                            foreach (var flange in flanges)
                            {
                                if (!metalMats.Contains((GuiMetalMatlCode)flange.MatlCode)) metalMats.Add((GuiMetalMatlCode)flange.MatlCode);
                                if (!codes.Contains(flange.ConnectionCode)) codes.Add(flange.ConnectionCode);
                                if (!nomSizes.Contains(flange.NominalSize)) nomSizes.Add(flange.NominalSize);
                            }
                        }
                    }
                }
            }

            // Each call receives both lists of a pair, so both get the same removals and
            // additions.
            SyncItems(metalMats, designItems, connectionItems);
            SyncItems(codes, side1ConnectionCodeBindingList, side2ConnectionCodeBindingList);
            SyncItems(nomSizes, side1NominalSizeBindingList, side2NominalSizeBindingList);
        }

        // Re-runs validation on these boxes after the option lists have changed.
        BaffleCutBox.ValidateChildren();
        HeadThicknessBox.ValidateChildren();
        TubeDiameterBox.ValidateChildren();
        HeadDiameterBox.ValidateChildren();
        BaffleSpacingBox.ValidateChildren();
        TubeCountBox.ValidateChildren();
    }

    /// <summary>
    /// Plate materials and thicknesses follow the same two-path scheme as nozzles, but with no
    /// certification schedule check. The material list is cleared and re-seeded whenever it already
    /// holds a default, so previously shown materials are rebuilt by the sync.
    /// </summary>
    private void SetAvailablePlates(IList<HxData.Model.Model> selectedModels)
    {
        // True when at least one selected model passes IsNotAllWelded. This picks
        // MetalMaterialDefault(true) over the parameterless default; on an empty selection it is
        // false and unused.
        bool IsCertifiedPl = selectedModels.Count(IsNotAllWelded) > 0;

        if (selectedModels.Count == 0)
        {
            this.modelItems.Clear();
            plateThicknessBindingList.Clear();
        }
        else
        {
            //'add metal mat code, if needed
            if (this.modelItems.Count(IsNlDefault) == 0)
            {
                // There is no default yet, so the one matching IsCertifiedPl is added and the
                // existing items are kept.
                if (IsCertifiedPl)
                {
                    this.modelItems.Add((GuiMetalMatlCode)new MetalMaterialDefault(true));
                }
                else
                {
                    this.modelItems.Add((GuiMetalMatlCode)new MetalMaterialDefault());
                }
            }
            else
            {
                // A default already exists, so the list is emptied and re-seeded. The certified
                // default is used only when IsCertifiedPl holds and some item passes
                // IsNlEmptyCheck; every other case gets the plain default.
                if (IsCertifiedPl && modelItems.Count(IsNlEmptyCheck) != 0)
                {
                    modelItems.Clear();
                    this.modelItems.Add((GuiMetalMatlCode)new MetalMaterialDefault(true));
                }
                else
                {
                    modelItems.Clear();
                    this.modelItems.Add((GuiMetalMatlCode)new MetalMaterialDefault());
                }
            }
            // The placeholder thickness is added once and kept across calls by the check on the
            // previous line.
            if (this.plateThicknessBindingList.Count(m => DefaultChecks.IsDefaultCode(m)) == 0)
            {
                //'add plate thickness'
                this.plateThicknessBindingList.Add(new PlateThicknessDefault());
            }

            HashSet<GuiMetalMatlCode> metalMats = new HashSet<GuiMetalMatlCode>();
            HashSet<PlateThickness> plateThicknesses = new HashSet<PlateThickness>();
            // Header mode offers every material code in the Plate metal group and every plate
            // thickness, regardless of which models are selected.
            if (this.IncludeHeaderCheck.Checked)
            {

                var plateAvailableMatMats = dataProvider.MetalMatlCodes.Where(mc => mc.HasMetalGroup(MetalGroups.Plate));

                foreach (var plateMatlMat in plateAvailableMatMats)
                {
                    if (!metalMats.Contains((GuiMetalMatlCode)plateMatlMat)) metalMats.Add((GuiMetalMatlCode)plateMatlMat);
                }
                foreach (var plateThickness in dataProvider.PlateThicknesses)
                {
                    if (!plateThicknesses.Contains(plateThickness)) plateThicknesses.Add(plateThickness);
                }
            }
            else
            {
                // The union is taken over selected models, using each model's plates that have
                // ProductionLocation.
                foreach (HxData.Model.Model pm in selectedModels)
                {
                    var plates =
                            (from mp in pm.ModelPlates
                                where
                                    mp.HasProductionLocation(ProductionLocation)
                                select new
                                {
                                    mp.MetalMatlCode,
                                    mp.PlateThickness
                                });

                    // With the pressure filter on, only 316 or 304 stainless plates remain, and
                    // the thickness filters below apply per model. Example: a UX 5 model keeps
                    // only 316 SS plates of 0.6 mm, and a GC 54 model keeps 304 or 316 SS plates
                    // of 0.4 mm.
                    if (this.PressureFilterCheck.Checked)
                    {
                        plates = plates.Where(p => (p.MetalMatlCode.Code == MetalMatlCodes.m316_SS || p.MetalMatlCode.Code == MetalMatlCodes.m304_SS));
                        // Any() runs the deferred query. The 316-only narrowing is applied only if
                        // some stainless plate is left.
                        if (plates.Any())
                        {
                            if ((pm.FamilyCode.Code == FamilyCodes.UX && pm.model == 5) || (pm.FamilyCode.Code == FamilyCodes.GC && pm.model == 26) || (pm.FamilyCode.Code == FamilyCodes.GL && pm.model == 13) || (pm.FamilyCode.Code == FamilyCodes.GC && pm.model == 16))
                            {
                                plates = plates.Where(p => p.MetalMatlCode.Code == MetalMatlCodes.m316_SS);
                            }
                        }
                        // These models, like those on the next check, keep only 0.5 mm plates. GC
                        // 26 is covered both here by thickness and above by material.
                        if ((pm.FamilyCode.Code == FamilyCodes.GL && pm.model == 13) || (pm.FamilyCode.Code == FamilyCodes.GC && pm.model == 16) || (pm.FamilyCode.Code == FamilyCodes.GL && pm.model == 26) || (pm.FamilyCode.Code == FamilyCodes.GL && pm.model == 42))
                        {
                            plates = plates.Where(p => p.PlateThickness.Thickness == new Length(LengthType.MilliMeter, 0.5));
                        }
                        if ((pm.FamilyCode.Code == FamilyCodes.GC && pm.model == 26) || (pm.FamilyCode.Code == FamilyCodes.GC && pm.model == 51) || (pm.FamilyCode.Code == FamilyCodes.GL && pm.model == 51))
                        {
                            plates = plates.Where(p => p.PlateThickness.Thickness == new Length(LengthType.MilliMeter, 0.5));
                        }
                        if (pm.FamilyCode.Code == FamilyCodes.GC && pm.model == 54)
                        {
                            plates = plates.Where(p => p.PlateThickness.Thickness == new Length(LengthType.MilliMeter, 0.4));
                        }
                        if (pm.FamilyCode.Code == FamilyCodes.UX && pm.model == 5)
                        {
                            plates = plates.Where(p => p.PlateThickness.Thickness == new Length(LengthType.MilliMeter, 0.6));
                        }

                    }

                    // Each remaining plate adds its material (cast to GuiMetalMatlCode) and its
                    // thickness to the sets.
                    foreach (var plate in plates)
                    {
                        if (!metalMats.Contains((GuiMetalMatlCode)plate.MetalMatlCode)) metalMats.Add((GuiMetalMatlCode)plate.MetalMatlCode);
                        if (!plateThicknesses.Contains(plate.PlateThickness)) plateThicknesses.Add(plate.PlateThickness);
                    }
                }
            }

            // Plate options have a single list each, so only lists[0] is touched.
            SyncItems(metalMats, modelItems);
            SyncItems(plateThicknesses, plateThicknessBindingList);
        }

        // Re-validates the shell boxes against the refreshed lists.
        ShellLengthBox.ValidateChildren();
        ShellDiameterBox.ValidateChildren();
    }

    /// <summary>
    /// Intersects a hashset of parameters with binding lists and modifies the lists to contain only the elements of the hashset.
    /// </summary>
    /// <typeparam name="T">Type of items being bound.</typeparam>
    /// <param name="source">The set to intersection with the binding lists.</param>
    /// <param name="lists">The binding lists to modify.</param>
    internal static void SyncItems<T>(IEnumerable<T> source, params IList<T>[] lists) where T : IComparable
    {
        // IsNullGeneric<T> is the keep predicate and CompareNullable<T> is the sort comparer.
        SyncItemsFiltered<T>(source, IsNullGeneric<T>, CompareNullable<T>, lists);
    }

    /// <summary>
    /// Intersects a hashset of parameters with binding lists and modifies the lists to contain only the elements of the hashset.
    /// </summary>
    /// <typeparam name="T">Type of items being bound.</typeparam>
    /// <param name="source">The set to intersect with the binding lists.</param>
    /// <param name="containsPredicate">The condition to evaluate for each item on the binding lists.</param>
    /// <param name="comparer">The method to use to sort the resulting binding list.</param>
    /// <param name="lists">The binding lists to modify.</param>
    internal static void SyncItemsFiltered<T>(IEnumerable<T> source, Func<T, bool> containsPredicate, Func<T, T, int> comparer, params IList<T>[] lists)
    {
        // An empty source clears the first list and, if given, the second. Only lists[0] and
        // lists[1] are ever changed; any further lists are ignored.
        if (source.Count() <= 0)
        {
            lists[0].Clear();
            if (lists.Count() > 1) lists[1].Clear();
        }
        else
        {
            //first remove those elements in the binding lists not in 'source'
            List<T> exceptList = lists[0].Except(source).ToList();
            // The difference is computed from lists[0] alone and the same items are removed from
            // lists[1], which assumes the two lists hold the same items. Items the predicate
            // accepts stay even when absent from source. Example: lists[0] = {A, B, P}, source =
            // {B, C}, predicate true for P gives A removed, P kept, C added.
            foreach(var item in exceptList)
            {
                if (!containsPredicate(item))
                {
                    lists[0].Remove(item);
                    if(lists.Count() > 1) lists[1].Remove(item);
                }
            }
            //then add elements in 'source' that are not in the binding lists
            foreach (var item in source)
            {
                // Membership is checked against lists[0] only. An item missing there is appended
                // to both lists.
                if (!lists[0].Contains(item))
                {
                    lists[0].Add(item);
                    if(lists.Count() > 1) lists[1].Add(item);
                }
            }
            //Then sort
            ListSorter<T>.Sort(lists[0], comparer);
            if (lists.Count() > 1)
                ListSorter<T>.Sort(lists[1], comparer);
        }
    }

    /// <summary>
    /// Tag records the chosen direction on the button, alongside an image and tooltip for that
    /// direction. CrossFlow and NotSet throw NotImplementedException, and any other value leaves
    /// the button unchanged.
    /// </summary>
    internal void SetFlowDirection(FlowDirectionFluid fdf)
    {
        switch (fdf)
        {
            case FlowDirectionFluid.CoCurrent:
                this.flowDirectionButton.Tag = FlowDirectionFluid.CoCurrent;
                this.flowDirectionButton.BackgroundImage = IxdeTec.Properties.Resources.BitmapResource11;
                this.hintTooltip.SetToolTip(this.flowDirectionButton, Labels.FlowDirection_Tooltip);
                break;
            case FlowDirectionFluid.CounterCurrent:
                this.flowDirectionButton.Tag = FlowDirectionFluid.CounterCurrent;
                this.flowDirectionButton.BackgroundImage = IxdeTec.Properties.Resources.BitmapResource13;
                this.hintTooltip.SetToolTip(this.flowDirectionButton, Labels.FlowDirection_Tooltip2);
                break;
            case FlowDirectionFluid.CrossFlow:
                throw new NotImplementedException("Cross Flow Orientation has not been implemented yet.");
            case FlowDirectionFluid.NotSet:
                throw new NotImplementedException("reaFlowDirection can't be 'NotSet'.");
            default:
                break;
        }


    }
}
