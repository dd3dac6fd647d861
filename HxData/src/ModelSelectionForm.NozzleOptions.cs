/*
 * Rebuilds the option lists shown for gasket and flange materials, connection codes and nominal
 * sizes from the models the user has selected. Each kind of option feeds a pair of binding lists
 * (gasket and flange, or side 1 and side 2), and both lists in a pair get the same values.
 * Distinct values are gathered into sets, either from every scheduled nominal size at the
 * production location or from each selected model's flanges under the current certification
 * schedule, with optional per-model filters. The sets are then passed to
 * HeatExchangerForm.SyncItems, and the item selectors are validated at the end.
 */
using System.Collections.Generic;
using System.Linq;
using CustomForms;
using HxData.Model;
using MetalMaterial = GuiMetalMatlCode;

public partial class ModelSelectionForm : PersistStateForm, IModelSelectionView
{
	#region methods

	/// <summary>
	/// selectedModels must not be null, because Count is read before anything else; an empty list
	/// clears all six binding lists instead of rebuilding them.
	/// </summary>
	private void SetAvailableNozzles(IList<Model> selectedModels)
	{
		if (selectedModels.Count > 0)
		{
			do
			{
				// Only the gasket list is checked, yet the placeholder goes into both the gasket
				// and flange lists, so this relies on the two lists being kept in step.
				if (GasketItemsBindingList.Count(IsPlateAltSpecial) == 0)
				{
					GasketItemsBindingList.Add((MetalMaterial)(MetalMatlCode)new UnknownMetalMaterial());
					FlangeItemsBindingList.Add((MetalMaterial)(MetalMatlCode)new UnknownMetalMaterial());
				}

				// The same placeholder rule applies to nominal sizes, decided from the side 1 list
				// alone.
				if (side1NominalSizeBindingList.Count(IsNominalSizeSpecial) == 0)
				{
					side1NominalSizeBindingList.Add(new UnknownNominalSize());
					side2NominalSizeBindingList.Add(new UnknownNominalSize());
				}

				// Both connection code lists get an unknown placeholder when side 1 holds no item
				// that ValidityHelper.IsValidItem accepts.
				if (side1ConnectionCodeBindingList.Count(m => ValidityHelper.IsValidItem(m)) == 0)
				{
					side1ConnectionCodeBindingList.Add(new UnknownConnectionCode());
					side2ConnectionCodeBindingList.Add(new UnknownConnectionCode());
				}

				// These sets hold each value once, so a size, material or code shared by several
				// models or flanges reaches SyncItems only one time.
				HashSet<NominalSize> addedNominalSizes = new HashSet<NominalSize>();

				HashSet<MetalMaterial> addedMetalCodes = new HashSet<MetalMaterial>();

				HashSet<ConnectionCode> addedConnectionCodes = new HashSet<ConnectionCode>();

				// With all frames checked, every nominal size scheduled at the current production
				// location is offered, while material and connection codes offer only the unknown
				// placeholder.
				if (AllFramesCheckBox.Checked)
				{
					addedMetalCodes.Add((MetalMaterial)(MetalMatlCode)new UnknownMetalMaterial());

					addedConnectionCodes.Add(new UnknownConnectionCode());

					IEnumerable<ScheduleNominalSize> sizes = ProcessStateInstance.ScheduleNominalSizes.Where(sn => sn.HasProductionLocation(ProductionLocation));
					foreach (ScheduleNominalSize size in sizes)
					{
						if (!addedNominalSizes.Contains(size.NominalSize))
						{
							addedNominalSizes.Add(size.NominalSize);
						}
					}
				}
				else
				{
					// A model with no control for the production location, or whose control has no
					// schedule for Certification, adds nothing.
					foreach (Model selectedModel in selectedModels)
					{
						ModelControl modelControl = selectedModel.GetModelControl(ProductionLocation);
						if (modelControl != null)
						{
							Schedule certSchedule = modelControl.GetSchedule(Certification);
							if (certSchedule != null)
							{
                                // The query is deferred, so the Where filters below build on it
                                // before the foreach runs it once. It keeps flanges at the
                                // production location whose nominal size appears in the
                                // certification schedule, as (size, connection code, material).
                                var flanges = selectedModel.ModelFlanges.Where(mf => mf.HasProductionLocation(ProductionLocation) && mf.Flange.NominalSize.ScheduleNominalSizes.Any(s => s.scheduleId == certSchedule.scheduleId)).Select(mf => new FlangeSelection<NominalSize, ConnectionCode, MetalMatlCode>(mf.Flange.NominalSize, mf.Flange.ConnectionCode, mf.Flange.MatlCode));
                                // Only the family and model pairs listed below pass this filter;
                                // any other selected model is skipped through continue.
                                if (filterByModelCheckBox.Checked)
                                {
                                    var list = selectedModels.Where(qs =>
                                        (qs.FamilyCode.Code == FamilyCodes.GC &&
                                         (qs.model == 16 ||
                                          qs.model == 26 ||
                                          qs.model == 52 ||
                                          qs.model == 54)) ||
                                        (qs.FamilyCode.Code == FamilyCodes.GL &&
                                         qs.model == 13) ||
                                        (qs.FamilyCode.Code == FamilyCodes.UX &&
                                         qs.model == 5) ||
                                        (qs.FamilyCode.Code == FamilyCodes.GX &&
                                         (qs.model == 26 ||
                                          qs.model == 42 ||
                                          qs.model == 51))).ToList();
                                    if (!list.Contains(selectedModel))
                                    {
                                        continue;
                                    }

                                    // The three condition groups below share no pair, and together
                                    // they cover exactly the list above, so each model that gets
                                    // past continue is narrowed by exactly one of them.
                                    if ((selectedModel.FamilyCode.Code == FamilyCodes.UX &&
                                         selectedModel.model == 5) ||
                                        (selectedModel.FamilyCode.Code == FamilyCodes.GL &&
                                         selectedModel.model == 13) ||
                                        (selectedModel.FamilyCode.Code == FamilyCodes.GC &&
                                         selectedModel.model == 16))
                                    {
                                        // For these models, only flanges with this nominal size
                                        // string and a threaded pipe connection are kept.
                                        flanges = flanges.Where(f => f.Item1.nominalSize == StringTable.GetString(10093) && (ConnectionCodes)f.Item2 == ConnectionCodes.ThreadedPipe);
                                    }

                                    if ((selectedModel.FamilyCode.Code == FamilyCodes.GX &&
                                         selectedModel.model == 26) ||
                                        (selectedModel.FamilyCode.Code == FamilyCodes.GC &&
                                         selectedModel.model == 26) ||
                                        (selectedModel.FamilyCode.Code == FamilyCodes.GX &&
                                         selectedModel.model == 42))
                                    {
                                        // For these models, only flanges of this size with a
                                        // studded port, either without a liner or with a split
                                        // liner, are kept.
                                        flanges =
                                            flanges.Where(f => f.Item1.nominalSize == StringTable.GetString(73375) &&
                                                               ((ConnectionCodes)f.Item2 ==
                                                                ConnectionCodes.StuddedPort_NoLiner ||
                                                                (ConnectionCodes)f.Item2 ==
                                                                ConnectionCodes.StuddedPort_SplitLiner));
                                    }

                                    if ((selectedModel.FamilyCode.Code == FamilyCodes.GX &&
                                         selectedModel.model == 51) ||
                                        (selectedModel.FamilyCode.Code == FamilyCodes.GC &&
                                         selectedModel.model == 52) ||
                                        (selectedModel.FamilyCode.Code == FamilyCodes.GC &&
                                         selectedModel.model == 54))
                                    {
                                        // This group uses the same connection rule as the previous
                                        // one but a different nominal size string.
                                        flanges =
                                            flanges.Where(f => f.Item1.nominalSize == StringTable.GetString(73378) &&
                                                               ((ConnectionCodes)f.Item2 ==
                                                                ConnectionCodes.StuddedPort_NoLiner ||
                                                                (ConnectionCodes)f.Item2 ==
                                                                ConnectionCodes.StuddedPort_SplitLiner));
                                    }
                                }
                                else
                                {
                                    // When filtering by model is off, the material choice narrows
                                    // to 316 or 316L stainless only if the default option is
                                    // checked and the form is dirty.
                                    if (defaultOptionCheck.Checked == true && IsDirty == true)
                                    {
                                        flanges = flanges.Where(f => f.Item3.Code == MetalMatlCodes.m316_SS || f.Item3.Code == MetalMatlCodes.m316L_SS);
                                    }
                                }

                                // Material and size are added for every flange that is kept, but a
                                // connection code is added only if its ShowOnGui flag is set, so
                                // hidden codes never become options.
                                foreach (var flange in flanges)
                                {
                                    if (!addedMetalCodes.Contains((MetalMaterial)flange.Item3))
                                    {
                                        addedMetalCodes.Add((MetalMaterial)flange.Item3);
                                    }

                                    if (!addedConnectionCodes.Contains(flange.Item2) && flange.Item2.ShowOnGui)
                                    {
                                        addedConnectionCodes.Add(flange.Item2);
                                    }

                                    if (!addedNominalSizes.Contains(flange.Item1))
                                    {
                                        addedNominalSizes.Add(flange.Item1);
                                    }
                                }
                            }
						}
					}
				}

				// Each set is synced into both lists of its pair, so gasket and flange always
				// offer the same materials, and side 1 and side 2 the same codes and sizes.
				HeatExchangerForm.SyncItems(addedMetalCodes, GasketItemsBindingList, FlangeItemsBindingList);
				HeatExchangerForm.SyncItems(addedConnectionCodes, side1ConnectionCodeBindingList, side2ConnectionCodeBindingList);
				HeatExchangerForm.SyncItems(addedNominalSizes, side1NominalSizeBindingList, side2NominalSizeBindingList);
			} while (false);
		}
		else
		{
			// Clearing also removes the unknown placeholders, so they are added again the next
			// time models are selected.
			GasketItemsBindingList.Clear();
			FlangeItemsBindingList.Clear();

			side1ConnectionCodeBindingList.Clear();
			side2ConnectionCodeBindingList.Clear();

			side1NominalSizeBindingList.Clear();
			side2NominalSizeBindingList.Clear();
		}

		// The selectors are validated on both paths, after their lists have been rebuilt or
		// cleared.
		ItemSelectorEleven.ValidateChildren();
		ItemSelectorSix.ValidateChildren();
		ItemSelectorNine.ValidateChildren();
		ItemSelectorFive.ValidateChildren();
		ItemSelectorTen.ValidateChildren();
		ItemSelectorSeven.ValidateChildren();
	}
	#endregion methods
}
