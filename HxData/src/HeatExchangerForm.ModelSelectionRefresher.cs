/*
 * Rebuilds the heat exchanger form after the model selection changes. RefreshModelSelection
 * collects calculation cases from the model tree for the chosen flow type and derives the distinct
 * models and model combinations from them. These choose the metric, sizing-layout or standard
 * branch, then decide the summary text, the panel layout and the available nozzles, gaskets,
 * plates, frames and diverters, and finally the result mode. State is shared through Owner fields
 * such as calculationResults and isInitialized and through the static IsMetricMode and
 * CurrentProjectName. The small nested classes each carry a few fields and one predicate or
 * callback that forwards to the owning form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using HxData.Model;
using HxRemoting.Input;

public partial class HeatExchangerForm : CustomForms.PersistStateForm, IConversionView
{
    private sealed partial class ModelSelectionRefresher
    {
        /// <summary>
        /// The state argument is never read. Everything runs inside try, so any exception is
        /// reported instead of propagating, and finally always clears the wait cursor.
        /// </summary>
        public void RefreshModelSelection(object state)
        {
            // Both flags stay false unless CheckSelectedModels sets them in the standard branch,
            // which is the only place that reads them.
            bool indyHXModelSelected = false;
            bool furnacePlantHXModelSelected = false;

            try
            {
                Owner.UseWaitCursor = true;

                Common.ModelFlowType modelFlowType;
                // Radio mapping: firstModeRadio gives Parallel, dualModeRadio gives Diagonal, and
                // neither gives Optimum.
                if (Owner.firstModeRadio.Checked)
                {
                    modelFlowType = Common.ModelFlowType.Parallel;
                }
                else if (Owner.dualModeRadio.Checked)
                {
                    modelFlowType = Common.ModelFlowType.Diagonal;
                }
                else
                {
                    modelFlowType = Common.ModelFlowType.Optimum;
                }

                List<HxData.Model.Model> matchedModels;

                // The cases are stored on Owner because the removable-core pass at the end reads
                // Owner.calculationResults. Distinct collapses cases that share one model.
                Owner.calculationResults = HeatExchangerForm.CollectModels(Owner.modelTree.ModelNodes, modelFlowType);
                matchedModels = Owner.calculationResults.Select(ModelOfItem).Distinct().ToList();

                var combs = Owner.calculationResults.Select(ModelCombOfItem).Distinct().ToList();

                Owner.SyncUnitControls();

                Owner.RefreshVisibility();

                // IsMetricMode is static and is set from the combinations. It later decides
                // whether channel combos are filled and whether the final block applies None.
                HeatExchangerForm.IsMetricMode = HeatExchangerForm.IsSpiralSelected(combs);

                if (HeatExchangerForm.IsMetricMode)
                {
                    // None is applied here, which is why the no-removable-core case at the end
                    // skips it in metric mode.
                    Owner.ApplyResultMode(ResultMode.None);
                    Owner.InitializeNozzleBindingList();

                    // The collection is repeated after the nozzle binding list is reset, and the
                    // new cases replace the earlier list, models and combinations.
                    Owner.calculationResults = HeatExchangerForm.CollectModels(Owner.modelTree.ModelNodes, modelFlowType);
                    matchedModels = Owner.calculationResults.Select(ModelOfEntry).Distinct().ToList();
                    combs = Owner.calculationResults.Select(ModelCombOfEntry).Distinct().ToList();

                    if (HeatExchangerForm.IsMetricMode && !Owner.isLoaded)
                    {
                        // Diagonal flow is forced only while the form has not finished loading.
                        Owner.SelectDiagonalFlow();
                    }
                }
                else if (!HeatExchangerForm.IsSpiralSelected(combs) && HeatExchangerForm.CurrentProjectName.StartsWith(StringTable.GetText2(69795)))
                {
                    // This branch is taken when the project name begins with the table text. It
                    // clears the tree's data source and re-lays out for sizing, skipping the
                    // summary, panel and editability logic below.
                    Owner.modelTree.DataSource = null;
                    Owner.RefreshModelCombs();
                    Owner.ApplySizingLayout();
                }
                else
                {
                    // Summary text: SuperMax models that are only SuperMax or Pw give 72166,
                    // SuperMax mixed with others gives 72181, and no SuperMax gives 67055.
                    if (HeatExchangerForm.IsSuperMaxSelected(matchedModels))
                    {
                        if (HeatExchangerForm.IsOnlySuperMaxOrPwSelected(matchedModels))
                        {
                            HeatExchangerForm.IsOnlySuperMaxSelected(matchedModels);
                            Owner.GroupBoxSummary.Text = StringTable.GetText2(72166);
                        }
                        else
                        {
                            Owner.GroupBoxSummary.Text = StringTable.GetText2(72181);
                        }
                    }
                    else
                    {
                        Owner.GroupBoxSummary.Text = StringTable.GetText2(67055);
                    }

                    // CheckSelectedModels sets both flags through out parameters.
                    HeatExchangerForm.CheckSelectedModels(matchedModels, out indyHXModelSelected, out furnacePlantHXModelSelected);

                    // The collapsed layout applies when indyHXModelSelected is true and
                    // furnacePlantHXModelSelected is false, or when IncludeHeaderCheck is checked.
                    // Either way, both boxes become read-only.
                    if ((indyHXModelSelected && !furnacePlantHXModelSelected) || Owner.IncludeHeaderCheck.Checked)
                    {
                        // Guest users get hidden subtitle and boxes with the velocity labels
                        // shown, and no panel resizing.
                        if (MainForm2.IsGuestUser)
                        {
                            Owner.LabelSubtitle.Visible = false;
                            Owner.PassCountBox.Visible = false;
                            Owner.TubeLengthBox.Visible = false;
                            Owner.velocityUnitLabel.Visible = true;
                            Owner.velocityTitleLabel.Visible = true;
                        }
                        else
                        {
                            Owner.velocityUnitLabel.Visible = false;
                            Owner.velocityTitleLabel.Visible = false;

                            // isInitialized marks the expanded layout. Collapsing shrinks three
                            // panels by topLeftPanel's height and moves them down by half of it.
                            // For example, height 41 gives offset Truncate(20.5) = 20. The expand
                            // branch reverses exactly these amounts, so the two must stay in step.
                            if (Owner.isInitialized)
                            {
                                int height = Owner.topLeftPanel.Height;
                                int offset = Convert.ToInt32(Math.Truncate(height / 2d));
                                Owner.midLeftPanel.Height -= height;
                                Owner.panelFlangeHost.Height -= height;
                                Owner.bottomRightPanel.Height -= height;
                                Owner.bottomLeftPanel.Visible = false;
                                Owner.topLeftPanel.Visible = false;
                                Owner.footerRightPanel.Visible = false;
                                Owner.midLeftPanel.Top += offset;
                                Owner.panelFlangeHost.Top += offset;
                                Owner.bottomRightPanel.Top += offset;
                            }

                            // The flag is cleared even if it was already false, so later refreshes
                            // in this branch do not shrink the panels again.
                            Owner.isInitialized = false;
                        }

                        ((ValidatedTextBox)Owner.PassCountBox).IsEditable = false;
                        ((ValidatedTextBox)Owner.TubeLengthBox).IsEditable = false;
                    }
                    else if (!Owner.isInitialized)
                    {
                        // Expanding runs only while the layout is marked collapsed. It shows the
                        // three panels, grows the same three panels by the height, and moves them
                        // up by the offset (41 gives +41 and -20). It also makes both boxes
                        // editable again.
                        Owner.velocityUnitLabel.Visible = false;
                        Owner.velocityTitleLabel.Visible = false;
                        Owner.topLeftPanel.Visible = true;
                        Owner.footerRightPanel.Visible = true;
                        Owner.bottomLeftPanel.Visible = true;
                        int height = Owner.topLeftPanel.Height;
                        int offset = Convert.ToInt32(Math.Truncate(height / 2d));
                        Owner.panelFlangeHost.Height += height;
                        Owner.bottomRightPanel.Height += height;
                        Owner.midLeftPanel.Height += height;
                        Owner.midLeftPanel.Top -= offset;
                        Owner.panelFlangeHost.Top -= offset;
                        Owner.bottomRightPanel.Top -= offset;
                        Owner.isInitialized = true;
                        ((ValidatedTextBox)Owner.PassCountBox).IsEditable = true;
                        ((ValidatedTextBox)Owner.TubeLengthBox).IsEditable = true;
                    }
                }

                Owner.Enable_SolveButton_for_superchanger();
                Owner.UpdateNullCheckVisibility(null, EventArgs.Empty);

                // After the branches, the option lists are recomputed from the final
                // matchedModels.
                Owner.SetAvailableNozzles(matchedModels);
                Owner.SetAvailableGasketMatls(matchedModels);
                Owner.SetAvailablePlates(matchedModels);

                // For production location bit 2, both boxes preselect NBR when any side-1 gasket
                // material has code 11. ShellLengthBox takes the first model item with code 20.
                if (Owner.ProductionLocation.productionLocationBit == 2)
                {
                    if (Owner.side1GasketMatlsBindingList.Count > 0)
                    {
                        var selectGasket = Owner.side1GasketMatlsBindingList.Where(IsGasketCode11);

                        if (selectGasket.Count() > 0)
                        {
                            Owner.PassCountBox.SelectedEntry = GasketMatlCodes.NBR;
                            Owner.TubeLengthBox.SelectedEntry = GasketMatlCodes.NBR;
                        }
                    }

                    if (Owner.modelItems.Count > 0)
                    {
                        var selectTip = Owner.modelItems.Where(IsCode20Item);

                        if (selectTip.Count() > 0)
                        {
                            Owner.ShellLengthBox.SelectedEntry = selectTip.First();
                        }
                    }
                }

                Owner.SetAvailableFrames(matchedModels);

                Owner.SetAvailableFlowDiverters(combs);

                // Cached control values are applied only after every option list above has been
                // refilled.
                Owner.ApplyControlValues(Owner.ValueCache);

                if (!HeatExchangerForm.IsMetricMode)
                {
                    // Channel combos are filled only outside metric mode.
                    Owner.SetAvailableChnlCombos(combs);
                }

                if (!SkipRefresh)
                {
                    // Setting SkipRefresh suppresses the binding update actions.
                    Owner.PerformUpdateModelBindingActions(null, EventArgs.Empty);
                }

                if (Owner.ValidateOnExit)
                {
                    Owner.ConversionState.Calculate();
                    // DoEvents processes pending window messages after the calculation, before the
                    // result mode is set.
                    Application.DoEvents();
                }

                // The query is deferred. GetModelControl runs when hxsToShow is enumerated, once
                // by Any and again by the spring-loaded Any.
                var viableModelCombs = Owner.calculationResults.Select(CreateModelControlPair);

                var hxsToShow = viableModelCombs.Where(HasRemovableCore).Select(SelectItemOfPair);

                // If any case allows a removable core, the mode is Detailed (the spring-loaded check
                // too) when one of those also allows spring loading, and Simple otherwise. With
                // none, None is applied, except in metric mode where it was already applied above.
                if (hxsToShow.Any())
                {
                    var springLoaded = hxsToShow.Where(AllowsSpringLoaded);
                    var anySpringLoaded = springLoaded.Any();
                    if (anySpringLoaded)
                    {
                        Owner.ApplyResultMode(ResultMode.Detailed);
                    }
                    else
                    {
                        Owner.ApplyResultMode(ResultMode.Simple);
                    }
                }
                else
                {
                    if (!HeatExchangerForm.IsMetricMode)
                    {
                        Owner.ApplyResultMode(ResultMode.None);
                    }
                }
                // The project name is cleared only after a successful refresh, so the sizing
                // branch applies to a single refresh after the name is set.
                HeatExchangerForm.CurrentProjectName = "";
            }
            catch (Exception ex)
            {
                // Any failure is logged with a table message, and the form keeps whatever state
                // the refresh had reached.
                ErrorReporter.WriteError(ex, StringTable.GetText2(72202));
            }
            finally
            {
                Owner.UseWaitCursor = false;
            }
        }

        /// <summary>
        /// Projection selectors for the first collection. ModelOfEntry and ModelCombOfEntry have
        /// the same bodies and serve the metric-mode re-collection.
        /// </summary>
        private static HxData.Model.Model ModelOfItem(CalculationCase m)
        {
            return m.ModelComb.Model;
        }

        private static HxData.Model.ModelComb ModelCombOfItem(CalculationCase m)
        {
            return m.ModelComb;
        }

        private static HxData.Model.Model ModelOfEntry(CalculationCase m)
        {
            return m.ModelComb.Model;
        }

        private static HxData.Model.ModelComb ModelCombOfEntry(CalculationCase m)
        {
            return m.ModelComb;
        }

        /// <summary>
        /// Filter predicates compare raw codes: 11 for gasket materials and 20 for the
        /// ShellLengthBox items.
        /// </summary>
        private static bool IsGasketCode11(GasketMatlCode gasket)
        {
            return gasket.code == 11;
        }

        private static bool IsCode20Item(GuiMetalMatlCode item)
        {
            return item.code == 20;
        }

        /// <summary>
        /// This is an instance method because the ModelControl depends on Owner.ProductionLocation.
        /// </summary>
        private ValuePair<CalculationCase, ModelControl> CreateModelControlPair(CalculationCase m)
        {
            return new ValuePair<CalculationCase, ModelControl>(m, m.ModelComb.Model.GetModelControl(Owner.ProductionLocation));
        }

        /// <summary>
        /// A missing ModelControl counts as not allowing a removable core.
        /// </summary>
        private static bool HasRemovableCore(ValuePair<CalculationCase, ModelControl> pair)
        {
            return pair.Second != null && pair.Second.AllowRemovableCore;
        }

        private static CalculationCase SelectItemOfPair(ValuePair<CalculationCase, ModelControl> pair)
        {
            return pair.First;
        }

        private static bool AllowsSpringLoaded(CalculationCase m)
        {
            return m.ModelComb.AllowSpringLoaded;
        }
    }

    /// <summary>
    /// Target must be set before the predicate runs. Entries match when the dictionary key equals
    /// the target's Name exactly, case included.
    /// </summary>
    private sealed class ModelNameMatchContext
    {
        public ComboBoxHost Target;

        public bool KeyMatchesTarget(KeyValuePair<string, RunRequest> entry)
        {
            return entry.Key == Target.Name;
        }
    }

    /// <summary>
    /// Same key-to-Name match as above, but against a ComboBox that must be assigned first.
    /// </summary>
    private sealed class ComboBoxCapture
    {
        public ComboBox Combo;

        public bool KeyMatchesCombo(KeyValuePair<string, RunRequest> entry)
        {
            return entry.Key == Combo.Name;
        }
    }

    private sealed class DuplicateCombFilterContext
    {
        public IxdeTec.LiteWeight.Serialize.ModelComb SourceComb;

        /// <summary>
        /// Duplicates are matched to SourceComb by model combination id alone.
        /// </summary>
        public bool MatchesSourceComb(DuplicateModelComb dp)
        {
            return dp.modelCombId == SourceComb.ModelCombId;
        }
    }

    private sealed class VelocityLimits
    {
        public double FlowRate;
        public Measurements.Velocity MinVelocity;
        public Measurements.Velocity MaxVelocity;

        /// <summary>
        /// Velocity is FlowRate divided by the circular area π·d²/4, where d is pair.Second. For
        /// example, d = 0.1 gives an area of about 0.007854, and FlowRate 0.01 gives about 1.27.
        /// The bounds are in meters per second and are widened by 10% on each side, with both ends
        /// exclusive. A zero diameter gives infinity or NaN, which is rejected.
        /// </summary>
        public bool IsVelocityInRange(ValuePair<CalculationCase, double> pair)
        {
            double velocity = FlowRate / (Math.PI * Math.Pow(pair.Second, 2d) / 4d);
            return velocity > 0.9 * MinVelocity.Convert(Measurements.VelocityType.MeterPerSec)
                && velocity < 1.1 * MaxVelocity.Convert(Measurements.VelocityType.MeterPerSec);
        }
    }

    private sealed class ApplyInputHandler
    {
        public HeatExchangerForm Owner;
        public ExchangerSpecification Input;
        public InputInfo Info;

        /// <summary>
        /// A callback that forwards the captured input and info. Its state argument is ignored.
        /// </summary>
        public void ApplyInputInfo(object state)
        {
            Owner.SendInputUpdate(Input, Info);
        }
    }

    private sealed class RunBatchInputHandler
    {
        public HeatExchangerForm Owner;
        public ExchangerSpecification Input;
        public InputInfo Info;

        /// <summary>
        /// A callback that forwards the captured input and info to LoadRunInput. Its state argument
        /// is ignored.
        /// </summary>
        public void RunBatchInput(object state)
        {
            Owner.LoadRunInput(Input, Info);
        }
    }

    private sealed class CheckChangedHandler
    {
        public HeatExchangerForm Owner;
        public object Sender;
        public EventArgs EventData;

        /// <summary>
        /// The stored Sender and EventData are forwarded instead of this handler's own arguments.
        /// Unchecking auto size clears ShowNotesCheck before the auto-size state and binding are
        /// refreshed.
        /// </summary>
        public void HandleCheckChanged(object sender, EventArgs e)
        {
            if (!Owner.AutoSizeCheck.Checked && Owner.ShowNotesCheck.Checked)
            {
                Owner.ShowNotesCheck.Checked = false;
            }

            Owner.ApplyAutoSizeState();
            Owner.UpdateModelBinding(Sender, EventData);
        }
    }

    private sealed class ReportBuffer
    {
        public StringBuilder report;

        /// <summary>
        /// Both limits positive uses the range text, only the minimum positive uses the minimum
        /// text, and only the maximum positive uses the maximum text. When neither limit is
        /// positive, nothing is appended.
        /// </summary>
        public void AppendRangeMessage(string name, int minimum, int maximum)
        {
            if (minimum > 0 && maximum > 0)
            {
                report.AppendFormat(StringTable.GetText2(72235), name, minimum, maximum);
            }
            else if (minimum > 0)
            {
                report.AppendFormat(StringTable.GetText2(72267), name, minimum);
            }
            else if (maximum > 0)
            {
                report.AppendFormat(StringTable.GetText2(72285), name, minimum, maximum);
            }
        }
    }

    private sealed class EnabledSetter
    {
        public HeatExchangerForm Owner;
        public bool Enabled;

        /// <summary>
        /// A callback that sets formState.Enabled to the captured value and ignores its state
        /// argument.
        /// </summary>
        public void ApplyEnabled(object state)
        {
            Owner.formState.Enabled = Enabled;
        }
    }

    private sealed class StateTextUpdater
    {
        public HeatExchangerForm Owner;
        public CustomerDetailsEventArgs State;

        public void ShowStateText(object state)
        {
            // The customer is shown once its drop-down was closed; until then the looked-up text.
            if (State.Details.IsClosed)
            {
                Owner.helpLink.Text = State.Details.ToString();
                return;
            }

            Owner.helpLink.Text = StringTable.GetText2(21637);
        }
    }

    /// <summary>
    /// FrameHolder and ScheduleHolder only carry values, with no behavior of their own.
    /// </summary>
    private sealed class FrameHolder
    {
        public Frame frame;
    }

    private sealed class ScheduleHolder
    {
        public Schedule certSchedule;
        public HeatExchangerForm Owner;
    }
}
