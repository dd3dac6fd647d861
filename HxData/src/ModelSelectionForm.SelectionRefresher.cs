/*
 * Nested helper classes of the model selection form, each capturing the form or a value in fields
 * so that one method can serve as a predicate or a callback. The main one,
 * SelectionRefresher.RefreshSelection, runs one full pass after the model tree's checks change. It
 * rebuilds the checked model list for the chosen flow type and derives selection flags from the
 * distinct combinations. It then resets the fluid selectors and the details caption and panel
 * layout, and reloads the available options in a fixed order. The other classes filter or match
 * model combinations, dictionary entries, velocities and frame data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CustomForms;
using HxData.Model;
using HxRemoting.Input;
using Measurements;

public partial class ModelSelectionForm : PersistStateForm, IModelSelectionView
{
	/// <summary>
	/// IsMatchingComb needs every bit of modelOptionType set in m.ModelOption, so options A|B|C
	/// match a filter of A|B but A alone does not; when modelOptionType is null the lifted AND
	/// gives null, null equals null, and only the production location decides.
	/// </summary>
	private sealed class ModelCombFilter2
	{
		public ModelSelectionForm owner;
		public ModelOptionType? modelOptionType;

		public bool IsMatchingComb(ModelComb m)
		{
			return (m.ModelOption & modelOptionType) == modelOptionType
				&& m.HasProductionLocation(owner.ProductionLocation);
		}
	}

	private sealed class SelectionRefresher
	{
		public ModelSelectionForm owner;
		/// <summary>
		/// When true, the closing GridClick call is skipped.
		/// </summary>
		public bool suppressSelectionEvent;

		/// <summary>
		/// The state argument is ignored.
		/// </summary>
		public void RefreshSelection(object state)
		{
			bool invalid_check;
			bool one_check;
			Common.ModelFlowType flowType;

			// Any exception is reported under the subject "RefreshSelection", and the finally
			// block clears the wait cursor even when a step fails.
			try
			{
				owner.UseWaitCursor = true;

				// Optimum is the fallback whenever neither the full range nor the diagonal radio
				// is checked.
				if (owner.fullRangeRadio.Checked)
				{
					flowType = Common.ModelFlowType.Parallel;
				}
				else if (owner.diagonalFlowRadio.Checked)
				{
					flowType = Common.ModelFlowType.Diagonal;
				}
				else
				{
					flowType = Common.ModelFlowType.Optimum;
				}

				// Both distinct lists built here feed the availability calls further down:
				// modelOptions holds models and modelCombs holds combinations.
				owner.DuplicateItems = GetCheckedModels(owner.modelTree.RootNodes, flowType);
				var modelOptions = owner.DuplicateItems.Select(m => m.ModelComb.Model).Distinct().ToList();
				var modelCombs = owner.DuplicateItems.Select(m => m.ModelComb).Distinct().ToList();

				owner.SyncFormFromState();
				owner.ShowOptionalControls();
				// These flags are set from the current combinations before UpdateInputStates and
				// the calls after it run.
				IsBatchMode = IsSpiralSelected(modelCombs);
				IsLoading = IsOnlySPWSelected(modelCombs);
				IsDirty = IsAnySPWSelected(modelCombs);
				IsValidated = owner.IsAnySuperchangerSelected(modelCombs);

				owner.UpdateInputStates();
				owner.UpdateLocationDependentControls();

				IsCalculated2 = owner.IsAnyDRARETRAModelSelected(modelCombs);
				owner.ValidateFlowLimits();

				// This branch does not clear IsExported, so the selectors are seeded again with
				// fluids 1 and 3 on every refresh until the other branch clears it.
				if (IsCalculated2 && IsExported)
				{
					owner.sideOneFluidSelector.ClearFluids();
					owner.sideTwoFluidSelector.ClearFluids();
					owner.sideOneFluidSelector.FindAndSelectFluid(1, Tier.Standard, owner.CurrentProductionLocation);
					owner.sideTwoFluidSelector.FindAndSelectFluid(1, Tier.Standard, owner.CurrentProductionLocation);
					owner.sideOneFluidSelector.FindAndSelectFluid(3, Tier.Standard, owner.CurrentProductionLocation);
					owner.sideTwoFluidSelector.FindAndSelectFluid(3, Tier.Standard, owner.CurrentProductionLocation);
					owner.sideOneFluidSelector.SelectFluidByNumber(1, Tier.Standard);
					owner.sideTwoFluidSelector.SelectFluidByNumber(1, Tier.Standard);
				}
				// Reloads the full fluid lists once and clears IsExported, so the reload does not
				// repeat on later refreshes.
				if (!IsCalculated2 && IsExported)
				{
					owner.sideOneFluidSelector.ClearFluids();
					owner.sideTwoFluidSelector.ClearFluids();
					owner.sideOneFluidSelector.LoadFluids(owner.CurrentProductionLocation);
					owner.sideTwoFluidSelector.LoadFluids(owner.CurrentProductionLocation);
					IsExported = false;
				}

				if (IsBatchMode)
				{
					owner.SetChoiceLayout(ResultMode.None);
					owner.kwr();
					// The checked models and both distinct lists are read again after kwr, so
					// later steps use the tree as it stands after that call.
					owner.DuplicateItems = GetCheckedModels(owner.modelTree.RootNodes, flowType);
					modelOptions = owner.DuplicateItems.Select(m => m.ModelComb.Model).Distinct().ToList();
					modelCombs = owner.DuplicateItems.Select(m => m.ModelComb).Distinct().ToList();
					if (IsBatchMode && !owner.isSelectionLocked)
					{
						owner.InitHxSpiralTypeChecked();
					}
				}
				else if (IsSpiralSelected(modelCombs) == false && ActiveFileName.StartsWith("SP"))
				{
					owner.modelTree.DataSource = null;
					owner.RebuildModelTree();
					owner.ApplyPanelLayout();
				}
				else
				{
					if (IsSuperMaxSelected(modelOptions))
					{
						if (IsOnlySuperMaxOrPwSelected(modelOptions))
						{
							IsOnlySuperMaxSelected(modelOptions);
							owner.DetailsGroup.Text = Common.GetMessage("MSG_SZ_040");
						}
						else
						{
							owner.DetailsGroup.Text = Common.GetMessage("MSG_SZ_026");
						}
					}
					else
					{
						owner.DetailsGroup.Text = Common.GetMessage("MSG_SZ_024");
					}

					// The panels collapse when the check reports invalid and not one, or whenever
					// the all-frames box is checked.
					CheckSelectedModels(modelOptions, out invalid_check, out one_check);
					if ((invalid_check && !one_check) || owner.AllFramesCheckBox.Checked)
					{
						// Guest users get hidden selectors and visible status labels, but panel
						// sizes and IsUnitSystemEnabled are left unchanged.
						if (MainForm2.IsGuestUser)
						{
							owner.TwelfthLabel.Visible = false;
							owner.ItemSelectorTwelve.Visible = false;
							owner.ItemSelectorEight.Visible = false;
							owner.statusValueLabel.Visible = true;
							owner.statusTitleLabel.Visible = true;
						}
						else
						{
							owner.statusValueLabel.Visible = false;
							owner.statusTitleLabel.Visible = false;
							// Collapsing gives the top panel's space to the three panels: with a
							// height of 75, each loses 75 in height and moves down 37 (the half is
							// truncated). Clearing the flag afterwards stops a repeat collapse
							// until the restore branch sets it again.
							if (owner.IsUnitSystemEnabled)
							{
								int invisibleGroupBoxHeight = owner.topPanel.Height;
								int halfHeight = Convert.ToInt32(Math.Truncate(invisibleGroupBoxHeight / 2d));

								owner.bottomPanel.Height -= invisibleGroupBoxHeight;
								owner.rightPanel.Height -= invisibleGroupBoxHeight;
								owner.centerPanel.Height -= invisibleGroupBoxHeight;
								owner.rightSidePanel.Visible = false;
								owner.topPanel.Visible = false;
								owner.statusPanel.Visible = false;
								owner.bottomPanel.Top += halfHeight;
								owner.rightPanel.Top += halfHeight;
								owner.centerPanel.Top += halfHeight;
							}
							owner.IsUnitSystemEnabled = false;
						}
						owner.ItemSelectorTwelve.IsEditable = false;
						owner.ItemSelectorEight.IsEditable = false;
					}
					else if (owner.IsUnitSystemEnabled == false)
					{
						owner.statusValueLabel.Visible = false;
						owner.statusTitleLabel.Visible = false;
						owner.topPanel.Visible = true;
						owner.statusPanel.Visible = true;
						owner.rightSidePanel.Visible = true;

						int invisibleGroupBoxHeight = owner.topPanel.Height;
						int halfHeight = Convert.ToInt32(Math.Truncate(invisibleGroupBoxHeight / 2d));

						owner.rightPanel.Height += invisibleGroupBoxHeight;
						owner.centerPanel.Height += invisibleGroupBoxHeight;
						owner.bottomPanel.Height += invisibleGroupBoxHeight;
						owner.bottomPanel.Top -= halfHeight;
						owner.rightPanel.Top -= halfHeight;
						owner.centerPanel.Top -= halfHeight;

						owner.IsUnitSystemEnabled = true;
						owner.ItemSelectorTwelve.IsEditable = true;
						owner.ItemSelectorEight.IsEditable = true;
					}
				}

				owner.UpdateSuperOptionVisibility();

				owner.ClassifyHxUiStyle();

				owner.SetAvailableNozzles(modelOptions);

				owner.SetAvailableGasketMatls(modelOptions);

				owner.SetAvailablePlates(modelOptions);

				// These checks run after the availability calls above, so they test the binding
				// lists as those calls left them.
				if (owner.ProductionLocation.productionLocationBit == 2)
				{
					if (owner.side1GasketMatlsBindingList.Count > 0)
					{
						var stainelssOnly = from gasket in owner.side1GasketMatlsBindingList
											where gasket.code == 11
											select gasket;
						if (stainelssOnly.Count() > 0)
						{
							owner.ItemSelectorTwelve.SelectedItem = GasketMatlCodes.NBR;
							owner.ItemSelectorEight.SelectedItem = GasketMatlCodes.NBR;
						}
					}
					if (owner.PrimaryItemsBindingList.Count > 0)
					{
						var chlOnly = from a in owner.PrimaryItemsBindingList
									  where a.code == 20
									  select a;
						if (chlOnly.Count() > 0)
						{
							owner.ItemSelectorThree.SelectedItem = chlOnly.First();
						}
					}
				}

				owner.SetAvailableFrames(modelOptions);

				owner.SetAvailableFlowDiverters(modelCombs);

				owner.ApplyFilters(owner.NamedControls);

				// Channel combos are loaded only outside batch mode.
				if (IsBatchMode == false)
				{
					owner.SetAvailableChnlCombos(modelCombs);
				}

				if (suppressSelectionEvent == false)
				{
					owner.GridClick(null, EventArgs.Empty);
				}

				// DoEvents processes pending window messages before the spring-loaded check
				// continues.
				if (owner.isResized == true)
				{
					owner.PresenterInstance.RaiseResultChanged();
					Application.DoEvents();
				}

				// This lazy query keeps models whose control exists for the location and allows a
				// removable core. It runs once for each Any call below.
				var availSpringLoadedModels = owner.DuplicateItems
					.Select(m => new Duo2<InputModelMapper, ModelControl>(m, m.ModelComb.Model.GetModelControl(owner.ProductionLocation)))
					.Where(cd => cd.Second != null && cd.Second.AllowRemovableCore)
					.Select(cd => cd.First);
				if (availSpringLoadedModels.Any())
				{
					var allowedSpringLoadedModels = availSpringLoadedModels.Where(m => m.ModelComb.AllowSpringLoaded);
					if (allowedSpringLoadedModels.Any())
					{
						owner.SetChoiceLayout(ResultMode.Detailed);
					}
					else
					{
						owner.SetChoiceLayout(ResultMode.Simple);
					}
				}
				else if (IsBatchMode == false)
				{
					owner.SetChoiceLayout(ResultMode.None);
				}

				// This is cleared only at the end of a pass that completes, so the "SP" rebuild
				// branch acts once for each file name set.
				ActiveFileName = "";
			}
			catch (Exception ex)
			{
				ErrorReporter.ReportExceptionWithSubject(ex, "RefreshSelection");
			}
			finally
			{
				owner.UseWaitCursor = false;
			}
		}
	}

	/// <summary>
	/// Both name matchers compare a RunInfo entry's key with the control's Name, for use as
	/// predicates over a keyed collection.
	/// </summary>
	private sealed class TargetGroupMatcher
	{
		public BindableComboBox targetGroup;

		public bool MatchesGroupName(KeyValuePair<string, RunInfo> pair)
		{
			return pair.Key == targetGroup.Name;
		}
	}

	private sealed class ComboNameMatcher
	{
		public ComboBox targetComboBox;

		public bool MatchesComboName(KeyValuePair<string, RunInfo> pair)
		{
			return pair.Key == targetComboBox.Name;
		}
	}

	/// <summary>
	/// Matches duplicate entries only by combination id.
	/// </summary>
	private sealed class ModelCombDuplicateMatcher
	{
		public IxdeTec.LiteWeight.Serialize.ModelComb modelComb;

		public bool IsSameModelComb(DuplicateModelComb dp)
		{
			return dp.modelCombId == modelComb.ModelCombId;
		}
	}

	private sealed class VelocityLimits
	{
		public double flowRate;
		public Velocity minVelocity;
		public Velocity maxVelocity;

		/// <summary>
		/// pair.Second is treated as a diameter, giving area πd²/4. For example, flowRate 0.01 with
		/// d 0.1 gives area 0.007854 and velocity 1.273, which lies strictly inside 0.9×1 and 1.1×2
		/// when the limits are 1 and 2 m/s. The comparison assumes flowRate and diameter units
		/// match metres per second.
		/// </summary>
		public bool IsVelocityInRange(ValuePair<InputModelMapper, double> pair)
		{
			return flowRate / (Math.PI * Math.Pow(pair.Second, 2d) / 4d) > 0.9 * minVelocity.Convert(VelocityType.MeterPerSec)
				&& flowRate / (Math.PI * Math.Pow(pair.Second, 2d) / 4d) < 1.1 * maxVelocity.Convert(VelocityType.MeterPerSec);
		}
	}

	/// <summary>
	/// Both closures capture the form and the arguments so a single-object-parameter callback can
	/// forward them later; state is ignored.
	/// </summary>
	private sealed class InputClosure
	{
		public ModelSelectionForm owner;
		public ExchangerModel input;
		public InputInfo inputInfo;

		public void Apply(object state)
		{
			owner.PostInputUpdateSync(input, inputInfo);
		}
	}

	private sealed class PageInfoApplier
	{
		public ModelSelectionForm owner;
		public ExchangerModel target;
		public InputInfo info;

		public void Apply(object state)
		{
			owner.LoadInput(target, info);
		}
	}

	private sealed class FrameHolder
	{
		public Frame frame;

		/// <summary>
		/// Builds a new frame type each call, with the pressure class from the captured frame and
		/// the support type from the assembly.
		/// </summary>
		public IxdeTec.FrameType MapFrameType(FrameAssy fa)
		{
			IxdeTec.FrameType frameType = new IxdeTec.FrameType();
			frameType.PressureClass = frame.PressureClassCode;
			frameType.SupportType = fa.SupportTypeCode;
			return frameType;
		}
	}

	private sealed class CertScheduleHolder
	{
		public Schedule certSchedule;
		public ModelSelectionForm owner;
	}
}
