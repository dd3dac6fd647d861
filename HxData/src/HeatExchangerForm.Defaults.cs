/*
 * Builds a text report of flagged validated text boxes and resets the form to its defaults, plus
 * helpers for model selection trees. BuildReportText walks each tab page, then the two side panel
 * calculators, then the batch state in batch runs, counting flagged boxes with
 * CountFlaggedControls and passing each section's counts to a ReportBuffer through a delegate. A
 * pending cancellation or a disposed form empties the report, so the caller gets an empty string.
 * ResetForm unhooks events and sets IsLoading while it writes defaults, fills ValueCache through
 * RegisterSetting, and rewires events at the end.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using CustomForms;
using HxData;
using HxData.Model;
using Application = System.Windows.Forms.Application;

/// <summary>
/// Represents the main form for Crossroads Sizing
/// </summary>
public partial class HeatExchangerForm : PersistStateForm, IConversionView
{
  #region Item Check Methods

  private string BuildReportText(Control control, BackgroundWorker worker)
  {
    // Returns empty when the form is already disposed or the control is not a TabControl, so only
    // a tab control's pages are checked.
    if (IsDisposed)
      return string.Empty;

    if (!(control is TabControl))
      return string.Empty;

    string result;

    try
    {
      var buffer = new ReportBuffer();
      var tabControl = control as TabControl;

      // A new StringBuilder is also put in place on cancellation, which throws away partial
      // results so the length check further down returns an empty string.
      buffer.report = new StringBuilder();

      // Create a delegate which appends the message of each checked page
      var progressDelegate = new Action<string, int, int>(buffer.AppendRangeMessage);

      foreach (TabPage current in tabControl.TabPages)
      {
        // The counters start at zero for each page, so each message covers only that page's boxes.
        int progress = 0, total = 0;

        CountFlaggedControls(current, worker, ref progress, ref total);

        // Report the progress using the delegate method
        progressDelegate(current.Text, progress, total);

        // Determine if the operation is cancelled
        if (worker.CancellationPending || IsDisposed)
        {
          buffer.report = new StringBuilder();
          break;
        }
      }

      #region First Side Checks

      // Side 1's calculator is counted only when no cancellation is pending and the panel's
      // ValidateAll returns true; side 2 below follows the same rule.
      if ((!worker.CancellationPending) && Inputs.side1Panel.ValidateAll())
      {
        int firstProgress = 0, firstTotal = 0;

        CountFlaggedControls(Inputs.side1Panel.calculator, worker, ref firstProgress, ref firstTotal);

        progressDelegate(StringTable.GetText2(71645), firstProgress, firstTotal);

        if ((worker.CancellationPending) || IsDisposed)
        {
          buffer.report = new StringBuilder();
        }
      }

      #endregion

      #region Second Side Checks

      if ((!worker.CancellationPending) && Inputs.side2Panel.ValidateAll())
      {
        int secondProgress = 0, secondTotal = 0;

        CountFlaggedControls(Inputs.side2Panel.calculator, worker, ref secondProgress, ref secondTotal);

        progressDelegate(StringTable.GetText2(71661), secondProgress, secondTotal);

        if ((worker.CancellationPending) || IsDisposed)
        {
          buffer.report = new StringBuilder();
        }
      }

      #endregion

      #region Batch Warning Checks

      // Batch state boxes are checked only when the run type is Batch.
      if ((!worker.CancellationPending) && (ThreadSafeRunType == Common.RunType.Batch))
      {
        int batchProgress = 0, batchTotal = 0;

        CountFlaggedControls(Inputs.batchState, worker, ref batchProgress, ref batchTotal);

        progressDelegate(StringTable.GetText2(71677), batchProgress, batchTotal);

        if ((worker.CancellationPending) || IsDisposed)
        {
          buffer.report = new StringBuilder();
        }
      }

      #endregion

      // An empty builder means nothing was appended or the report was cleared by cancellation, so
      // the two-character trim below is skipped.
      if (buffer.report.Length <= 0)
      {
        return string.Empty;
      }

      // Remove the trailing separator
      buffer.report.Remove(buffer.report.Length - 2, 2);

      result = buffer.report.ToString();
    }

    catch
    {
      // Any exception while building gives an empty string rather than a partial report.
      return string.Empty;
    }
    return result;
  }

  /// <summary>
  /// Counts the flagged controls of the specified control and its children
  /// </summary>
  private void CountFlaggedControls(Control control, BackgroundWorker worker, ref int progressCount, ref int progressTotal)
  {
    // Total counts each ValidatedTextBox whose ValidationState is true, and count counts those
    // that are also not IsValid. For example, a panel with three such boxes, one invalid, adds 1
    // to count and 3 to total. Children of a box whose ValidationState is false are not searched,
    // while plain containers are always searched.
    foreach (Control current in control.Controls)
    {
      var collection = current as ValidatedTextBox;

      if (collection != null)
      {
        if (collection.ValidationState)
        {
          if (!collection.IsValid)
            progressCount++;

          if (collection.ValidationState)
            progressTotal++;

          if (current.HasChildren)
            CountFlaggedControls(current, worker, ref progressCount, ref progressTotal);
        }
      }
      else if (current.HasChildren)
      {
        CountFlaggedControls(current, worker, ref progressCount, ref progressTotal);
      }

      // Determine if the operation is cancelled
      if (worker.CancellationPending)
        break;

      if (IsDisposed)
        return;
    }
  }

  /// <summary>
  /// Applies the enabled state on the user interface thread
  /// </summary>
  internal void PostUiRefresh(bool enabled)
  {
    // The flag and the owning form go into an EnabledSetter so its ApplyEnabled can be passed to
    // UIContext.Send with no state argument.
    var setter = new EnabledSetter();
    setter.Enabled = enabled;
    setter.Owner = this;

    UIContext.Send(setter.ApplyEnabled, null);
  }

  #endregion

  /// <summary>
  /// Resets all the input controls to their default values
  /// </summary>
  public void ResetForm()
  {
    try
    {
      // Present a wait cursor while processing the appkication defaults
      Application.UseWaitCursor = true;
      // DoEvents lets the wait cursor show before the long reset starts.
      Application.DoEvents();

      // Events are unhooked and IsLoading is set so that writing defaults into controls does not
      // run their change handlers; both are undone near the end.
      UnhookEvents();
      IsLoading = true;

      #region General Settings

      productionLocationBox.SelectedValue = AppSetting.ConfiguredIntValue;
      engineeringStandardInput.SelectedItemValue = (EngineeringStandards)AppSetting.Settings[StringTable.GetText2(70583)].AsInt();
      currentFileName = string.Empty;
      descendingRadio.Checked = true;
      helpLink.Text = StringTable.GetText2(21637);
      formState.ResetForm();

      // Clear the results and the cached control values
      calculationResults.Clear();
      // The cache is cleared before the eleven RegisterSetting calls, so it holds only those
      // names, each paired with an Optimization request, when ApplyControlValues reads it below.
      ValueCache.Clear();

      RegisterSetting(ShellThicknessBox.Name);
      RegisterSetting(ShellLengthBox.Name);
      RegisterSetting(ShellDiameterBox.Name);
      RegisterSetting(PassCountBox.Name);
      RegisterSetting(TubeLengthBox.Name);
      RegisterSetting(BaffleCutBox.Name);
      RegisterSetting(HeadThicknessBox.Name);
      RegisterSetting(BaffleSpacingBox.Name);
      RegisterSetting(TubeCountBox.Name);
      RegisterSetting(TubeDiameterBox.Name);
      RegisterSetting(HeadDiameterBox.Name);

      #endregion

      #region Default Selections

      ShellThicknessBox.SelectedEntry = new FrameTypeDefault();
      ShellLengthBox.SelectedEntry = new MetalMaterialDefault();
      ShellDiameterBox.SelectedEntry = new PlateThicknessDefault();
      PassCountBox.SelectedEntry = GasketMatlCodes.NBR;
      TubeLengthBox.SelectedEntry = GasketMatlCodes.NBR;
      BaffleCutBox.SelectedEntry = new MetalMaterialDefault();
      HeadThicknessBox.SelectedEntry = new MetalMaterialDefault();
      BaffleSpacingBox.SelectedEntry = new NominalSizeDefault();
      TubeCountBox.SelectedEntry = new NominalSizeDefault();
      TubeDiameterBox.SelectedEntry = new ConnectionCodeEntry();
      HeadDiameterBox.SelectedEntry = new ConnectionCodeEntry();

      DisplayedNumber = 0;
      MinimumValueInput.Value = (decimal)AppSettings2.DefaultMinimum;

      PrintCheck.Checked = false;
      UseDefaultsCheck.Checked = false;
      ExportHeaderCheck.Checked = false;
      LockRatioCheck.Checked = false;
      ImperialRadio.Checked = true;
      XmlRadio.Checked = true;

      PrimaryResultView.ClearResult();
      OutletResultView.ClearResult();

      PlateAreaInput.Value = 0;
      BaseValue.Value = 0;
      NozzleUnitCombo.Value = 0;
      TubeUnitCombo.Value = 0;
      FlangeUnitCombo.Value = 0;
      PlateUnitCombo.Value = 0;
      ShellUnitCombo.Value = 0;
      HeadUnitCombo.Value = 0;

      CheckBoxLogging.Checked = false;
      CheckBoxVisible.Checked = false;
      CheckBoxEnabled.Checked = false;
      IncludeHeaderCheck.Checked = false;

      #endregion

      #region Flow Direction

      // Set the flow direction from the application settings
      var flowType = AppSettings2.DefaultFlowType;

      if (flowType == Common.ModelFlowType.Optimum)
      {
        thirdModeRadio.Checked = true;
      }
      else if (flowType == Common.ModelFlowType.Diagonal)
      {
        dualModeRadio.Checked = true;
      }
      else if (flowType == Common.ModelFlowType.Parallel)
      {
        firstModeRadio.Checked = true;
      }

      // Set the default flow direction of the fluids
      SetFlowDirection(Common.FlowDirectionFluid.CounterCurrent);

      #endregion

      #region Setting Tested Inputs

      InletFlowControl.Text = string.Empty;
      OutletFlowControl.Text = string.Empty;
      OutletTempControl.Text = string.Empty;
      InletTempControl.Text = string.Empty;
      FoulingTempControl.Text = string.Empty;
      WallTempControl.Text = string.Empty;
      HeatUnitControl.Text = string.Empty;

      // Reset the run mode to optimization
      ModeSelector.SelectedItemValue = Common.RunType.Optimization;

      // If assigning Optimization leaves nothing selected, the first item is chosen instead.
      if (ModeSelector.SelectedItemValue == null)
        ModeSelector.SelectedItemIndex = 0;

      if (CurrentRunType == Common.RunType.Optimization)
      {
        // The cached values are applied only when the current run type is Optimization.
        ApplyControlValues(ValueCache);
      }

      // Called by hand because the mode selector's events are unhooked at this point.
      WhenRunningModeChanged(null, EventArgs.Empty);

      #endregion

      #region Unit System

      ApplyFormState(false);
      ApplyUnitSystem(unitSystem);

      // Fixed amounts in feet per second are converted into the selected unit system's default
      // velocity unit. The same instance is assigned to the three controls below, and the lower
      // amount to the three after it.
      var highVelocity = new Measurements.Velocity(SelectedUnitSystem.DefaultVelocity,
        Measurements.Measurement<Measurements.VelocityType, Measurements.Velocity>.Convert(Measurements.VelocityType.FeetPerSec, SelectedUnitSystem.DefaultVelocity, 328d));

      BaffleVelocityControl.SelectedItem = highVelocity;
      ShellVelocityControl.SelectedItem = highVelocity;
      TubeVelocityControl.SelectedItem = highVelocity;

      var lowVelocity = new Measurements.Velocity(SelectedUnitSystem.DefaultVelocity,
        Measurements.Measurement<Measurements.VelocityType, Measurements.Velocity>.Convert(Measurements.VelocityType.FeetPerSec, SelectedUnitSystem.DefaultVelocity, 28d));

      NozzleVelocityControl.SelectedItem = lowVelocity;
      OutletVelocityControl.SelectedItem = lowVelocity;
      InletVelocityControl.SelectedItem = lowVelocity;

      // Rounds the chosen engineering standard's test pressure factor to two decimals, for example
      // 1.4286 becomes 1.43.
      cachedTestPressureFactor = Math.Round((engineeringStandardInput.SelectedEntry as EngineeringStandard).testPressureFactor, 2);

      SyncPressureValueOne(null, EventArgs.Empty);
      SyncPressureValueThree(null, EventArgs.Empty);
      SyncPressureValueFour(null, EventArgs.Empty);

      PrimaryResultView.SetFluid(1, Tier.Standard);
      OutletResultView.SetFluid(1, Tier.Standard);

      ConversionState.ApplyUnitSystem(SelectedUnitSystem);
      ConversionState.ShowTemperatureWarnings(false);
      ConversionState.side1Panel.ResetInputs();
      ConversionState.side2Panel.ResetInputs();

      printSettings.Remarks = new PlatecoilRemark();

      #endregion

      // OnUnitChanged is detached so that setting the composition below does not fire it; it is
      // reattached whether or not hasChanges is set.
      compositionCombo.SelectedIndexChanged -= OnUnitChanged;

      if (hasChanges)
      {
        try
        {
          compositionCombo.SelectedValue = performanceFactorInput.SelectedItemValue;

          // Falls back to the first item when the performance factor value matches no item, and
          // the catch does the same if the assignment throws; an empty list is left alone.
          if (compositionCombo.SelectedValue == null && compositionCombo.Items.Count > 0)
            compositionCombo.SelectedIndex = 0;
        }
        catch
        {
          if (compositionCombo.Items.Count > 0)
            compositionCombo.SelectedIndex = 0;
        }
      }

      compositionCombo.SelectedIndexChanged += OnUnitChanged;

      applicationTypeInput.SelectedItemIndex = applicationTypeInput.FindExactItem(StringTable.GetText2(12355));

      // Input states are updated while IsLoading is still true, then values are announced and
      // events rewired before the title is marked.
      UpdateInputStates();
      IsLoading = false;

      OnValuesApplied();
      WireEvents();
      UpdateDirtyTitle(true);
    }
    finally
    {
      // Present a default wait cursor after processing the appkication defaults
      Application.UseWaitCursor = false;
      // Runs even when a step above throws, so the wait cursor is always cleared.
      Application.DoEvents();
    }
  }

  /// <summary>
  /// Registers the named control with an optimization run request
  /// </summary>
  private void RegisterSetting(string name)
  {
    // Each name is paired with an Optimization run request whose second argument is null.
    var request = new RunRequest(Common.RunType.Optimization, null);
    ValueCache.Add(new KeyValuePair<string, RunRequest>(name, request));
  }

  public void OnFlagChanged(object sender, EventArgs e)
  {
    // The sender, not the event arguments, is cast to FlagChangedEventArgs; the title is updated
    // only when IsSet is true, so this handler never clears the dirty mark.
    if ((sender as FlagChangedEventArgs).IsSet)
      UpdateDirtyTitle((sender as FlagChangedEventArgs).IsSet);
  }

  #region Model Selection

  internal bool IsOneNodeSemiWeldedSelected()
  {
    // Returns false when there are no results; otherwise each result is mapped to its model, and
    // the result is true if any model is in the GW family, false for an empty list.
    if (calculationResults != null)
      return isOneNodeSemiWelded(calculationResults.Select(GetModelFromWrapper));

    return false;
  }

  internal static bool isOneNodeSemiWelded(IEnumerable<HxData.Model.Model> selectedModels)
  {
    return selectedModels.Any(IsGwFamily);
  }

  private static void SetNodeFlags(TreeNodeCollection nodes, bool refresh)
  {
    // Recurses down to the leaves; only leaf nodes have RefreshCheckState called, and only when
    // refresh is true.
    foreach (TreeNode item in nodes)
    {
      var node = item as ThreeStateTreeNode;

      if (node.Nodes.Count == 0)
      {
        if (refresh)
          node.RefreshCheckState();
      }
      else
      {
        SetNodeFlags(node.Nodes, refresh);
      }
    }
  }

  private static void CollectNodeNames(TreeNodeCollection nodes, bool selected, List<string> names)
  {
  }

  private static bool HasRequiredFlags(int flags, bool checkFlags)
  {
    // When checkFlags is false every flags value passes; otherwise all bits of DefaultGridSize
    // must be set, for example flags 7 passes and flags 5 fails if DefaultGridSize is 6.
    if (!checkFlags)
      return true;

    return (flags & DefaultGridSize) == DefaultGridSize;
  }

  /// <summary>
  /// Collects the checked calculation cases which match the specified flow type
  /// </summary>
  private static IList<CalculationCase> CollectModels(TreeNodeCollection nodes, Common.ModelFlowType flowType)
  {
    var models = new List<CalculationCase>();

    // Walks the tree depth first in node order, so the returned list follows the tree's order.
    for (int index = 0; index < nodes.Count; index++)
    {
      var node = nodes[index] as ThreeStateTreeNode;

      // Nodes without the 2 bit set in CheckState are skipped along with their whole subtree.
      if (((int)node.CheckState & 2) != 2)
        continue;

      if (node.Nodes.Count > 0)
      {
        // A parent node adds only its children's matches; its own payload is never considered.
        models.AddRange(CollectModels(node.Nodes, flowType));
        continue;
      }

      if (!(node.Payload is CalculationCase) || !node.IsChecked || !node.IsUnchecked)
        continue;

      var calculationCase = node.Payload as CalculationCase;
      var gasketFlowCode = calculationCase.ModelComb.GasketFlowCode;

      // The flow filter applies only when both the flow type and the gasket code are non-default:
      // Diagonal drops Parallel gaskets, Parallel drops Diagonal gaskets, and any other flow type
      // keeps every case.
      if (flowType != default(Common.ModelFlowType) && gasketFlowCode.Code != default(GasketFlowDirection))
      {
        if (flowType == Common.ModelFlowType.Diagonal)
        {
          if (gasketFlowCode.Code == GasketFlowDirection.Parallel)
            continue;
        }
        else if (flowType == Common.ModelFlowType.Parallel && gasketFlowCode.Code == GasketFlowDirection.Diagonal)
        {
          continue;
        }
      }

      models.Add(calculationCase);
    }

    return models;
  }

  private static void CheckWarning(ValidatedTextBox customUserControl, ref IList<ModelComb> collection)
  {
  }

  private static bool HasSlashSeparator(string text)
  {
    // A slash at index 0 does not count, so "/a" gives false and "a/b" gives true.
    return text.IndexOf('/') > 0;
  }

  internal bool HasSuperChangerSelection()
  {
    // Maps each result to its model with GetModelOfComb and lets IsSuperChangerSelected decide.
    return IsSuperChangerSelected(calculationResults.Select(GetModelOfComb));
  }

  #endregion
}
