/*
 * Populates the model selection form when it loads and then keeps the performance-factor,
 * engineering-standard and model-tree controls in step as the user changes them. HandleFormLoad
 * fills the binding lists from ProcessStateInstance and restores saved selections. It invokes the
 * change handlers once by hand so that dependent controls start in a consistent state, and only
 * then subscribes those handlers to events. HandlePerformanceFactorChanged and
 * HandleEngineeringStandardChanged share DefaultRatio, IsCalculated and filterByModelCheckBox with
 * the load code. RebuildModelTree and AddFilteredModelNodes append grouped model nodes to
 * modelTree from the same ModelCombs source.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using Common;
using CustomForms;
using HxData.Model;
using IxdeTec;
using Measurements;
using Measurements.UnitSystems;
using MetalMaterial = GuiMetalMatlCode;

public partial class ModelSelectionForm : PersistStateForm, IModelSelectionView
{
	#region Event Handlers
	void HandleFormLoad(object isim, System.EventArgs sin)
	{
		try
		{
			// IsReady is true only for the duration of loading; the finally block clears it even
			// if a step throws.
			IsReadOnly2 = true;
			this.IsReady = true;
			this.materialHelpLink.Location = this.primaryLinkLabel.Location;
			// Only standards that pass IsShownOnGui reach the binding list that feeds the
			// selector.
			foreach (EngineeringStandard e in this.ProcessStateInstance.EngineeringStandards.Where(IsShownOnGui))
			{
				this.engineeringStandardsBindingList.Add(e);
			}
			foreach (ProductionLocation p in this.ProcessStateInstance.ProductionLocations)
			{
				this.productionLocationsBindingList.Add(p);
			}
			this.ProductionLocationCombo.SelectedValue = AppSetting.ConfiguredIntValue;
			if (AppSetting.ConfiguredIntValue == 1) this.filterByModelCheckBox.Visible = true;
			this.SideTwoSelector.SelectedValue = RunType.Optimization;
			// If the selector's items do not include Optimization, the assignment leaves nothing
			// matched, so the first item is used instead.
			if (!RunType.Optimization.Equals(this.SideTwoSelector.SelectedValue)) this.SideTwoSelector.SelectedIndex = 0;
			// Called directly because setting the selection above does not guarantee the handler
			// has run for the initial state.
			this.OnRunTypeChanged(null, System.EventArgs.Empty);
			switch (AppSettings2.DefaultFlowType)
			{
				case ModelFlowType.Optimum:
					this.noRangeRadio.Checked = true;
					break;
				case ModelFlowType.Diagonal:
					this.diagonalFlowRadio.Checked = true;
					break;
				case ModelFlowType.Parallel:
					this.fullRangeRadio.Checked = true;
					break;
			}
			// The flow-type panel appears only if at least one loaded model has a family code
			// below 30.
			this.flowTypePanel.Visible = this.ProcessStateInstance.Models.Any(m => m.FamilyCode.code < 30);
			this.SideOneFlowsControl.Text = String.Empty;
			this.SideTwoFlowsControl.Text = String.Empty;
			this.heatDutyConverter.Text = String.Empty;
			// The unit system is applied to the form before the presenter, and both side panels
			// are put into Design mode before their ValueChanged handlers are attached.
			this.ApplyFeatureVisibility(true);
			this.ApplyUnitSystem(this.unitSystem);
			this.PresenterInstance.SideOnePanel.SetCalculationMode(CalculationMode.Design);
			this.PresenterInstance.SideTwoPanel.SetCalculationMode(CalculationMode.Design);
			this.PresenterInstance.ApplyUnitSystem(UnitSystemSetting);
			this.PresenterInstance.SideOnePanel.ValueChanged += this.OnObsoleteFilterChanged;
			this.PresenterInstance.SideTwoPanel.ValueChanged += this.OnTestingFilterChanged;
			// The factor is rounded to two decimals, for example 1.4286 becomes 1.43;
			// HandleEngineeringStandardChanged compares against this rounded value.
			DefaultRatio = Math.Round((this.ItemSelectorOne.SelectedItem as EngineeringStandard).testPressureFactor, 2);
			// Run once so values derived from the pressures reflect the initial DefaultRatio.
			this.OnPrimaryPressureChanged(null, System.EventArgs.Empty);
			this.OnTertiaryPressureChanged(null, System.EventArgs.Empty);
			this.OnQuaternaryPressureChanged(null, System.EventArgs.Empty);
			this.ChangeTracker.Remarks = new PlatecoilRemark();
			if (this.ProcessStateInstance.PerformanceFactors.Count() == 0)
			{
				this.PerformanceSelector.IsEditable = false;
			}
			else
			{
				// Factors are added in bit order. A factor is kept only when its
				// productionLocationBitMask equals the user's location exactly, since this is an
				// equality test and not a bit test.
				foreach (PerformanceFactor performanceFactor in this.ProcessStateInstance.PerformanceFactors.OrderBy(pf => pf.bit))
				{
					if (performanceFactor.productionLocationBitMask == (int)AppSetting.UserProfileLocation)
					{
						this.performanceFactorsBindingList.Add(performanceFactor);
						// A factor with bit 0, or one that is customizable, goes into the
						// performance selector but not into the application-type combo.
						if (performanceFactor.bit != 0 && !performanceFactor.IsCustomizable) this.applicationTypesBindingList.Add(performanceFactor);
					}
				}
				this.PerformanceSelector.IsEditable = true;
				int performanceFactorId = AppSetting.Settings["dc"].AsInt();
				this.PerformanceSelector.SelectedValue = performanceFactorId;
				// If the saved id matches no item, SelectedIndex stays -1 and the selection falls
				// back to value 0.
				if (this.PerformanceSelector.SelectedIndex == -1) this.PerformanceSelector.SelectedValue = 0;
			}
			this.performanceFactorCombo.SelectedIndexChanged -= new System.EventHandler(this.SaveSelectedValue);
			this.performanceFactorCombo.DataSource = this.applicationTypesBindingList;
			this.performanceFactorCombo.DisplayMember = "name";
			this.performanceFactorCombo.ValueMember = "performanceFactorId";
			if (this.isReadOnly)
			{
				try
				{
					// If the value cannot be matched or assignment throws, the first item is
					// chosen when one exists.
					this.performanceFactorCombo.SelectedValue = this.PerformanceSelector.SelectedValue;
					if ((this.performanceFactorCombo.SelectedValue == null) && (this.performanceFactorCombo.Items.Count > 0))
					{
						this.performanceFactorCombo.SelectedIndex = 0;
					}
				}
				catch
				{
					if (this.performanceFactorCombo.Items.Count > 0) this.performanceFactorCombo.SelectedIndex = 0;
				}
			}
			this.performanceFactorCombo.SelectedIndexChanged += new System.EventHandler(this.SaveSelectedValue);
			// Applies the current factor once before subscribing, so the coefficient inputs match
			// the initial selection.
			this.HandlePerformanceFactorChanged(this.PerformanceSelector, System.EventArgs.Empty);
			this.PerformanceSelector.SelectedIndexChanged += this.HandlePerformanceFactorChanged;
			this.firstOptionCheck.CheckedChanged += (sym, ior) =>
			{
				this.SetFirstOption((sym as CheckBox).Checked);
			};
			this.defaultOptionCheck.CheckedChanged += (sym, ior) =>
			{
				this.SetDefaultOption((sym as CheckBox).Checked);
			};
			this.includeGasketCheck.CheckedChanged += this.SyncTestingFilter;
			this.modelTree.DataSource = null;
			// modelTree.DataSource is cleared first because RebuildModelTree only appends nodes.
			this.RebuildModelTree();
			this.ValidateChildren();
			// The interval is in milliseconds, so the timer ticks once per second.
			this.autoSaveTimer.Interval = 1000;
			this.autoSaveTimer.Start();
			this.IsReadOnly = false;
			this.AttachHandlers();
			this.ApplicationSelector.DataSource = this.frameTypesBindingList;
			this.Placeholder();
			this.frameTypeList.DataSource = PipeSizing.BuildNominalSizes();
			// Index 0 assumes BuildNominalSizes returned at least one entry.
			this.frameTypeList.SetItemChecked(0, true);
			foreach (string metal in PipeSizing.Labels)
			{
				this.TextItemsTwo.Add(metal);
				this.TextItemsThree.Add(metal);
			}
			this.NumberItemsOne.Add(2);
			this.NumberItemsOne.Add(4);
			this.NumberItemsTwo.Add(250);
			this.NumberItemsTwo.Add(300);
			this.NumberItemsTwo.Add(400);
			this.NumberItemsTwo.Add(450);
			this.NumberItemsTwo.Add(500);
			this.NumberItemsTwo.Add(550);
			this.NumberItemsTwo.Add(600);
			this.insulationSelector.DataSource = this.NumberItemsTwo;
			// Index 1 selects 300 from the list 250, 300, 400 and so on.
			this.insulationSelector.SelectedIndex = 1;
			this.connectionSizeCombo.DataSource = this.NumberItemsOne;
			bool HRSCPPP = AppSetting.Settings["HRSCPPPemporaryopy"].MatchesValue("HRSCPPP");
			if (HRSCPPP)
			{
				// The CheckedChanged handler is already attached, so this also calls
				// SetDefaultOption(true).
				this.defaultOptionCheck.Checked = true;
			}
			bool samemetals = AppSetting.Settings["HRSCPPP"].MatchesValue("HRSCPPP");
			if (samemetals) this.defaultOptionCheck.Visible = true;
		}
		catch (Exception exception)
		{
			// Any failure during loading is reported through ErrorReporter with its stack trace,
			// and the form stays open with whatever steps had completed.
			ErrorReporter.SendErrorEmail(VersionInformation.UpdateUrl, exception.StackTrace);
		}
		finally
		{
			this.IsReady = false;
		}
	}
	void HandlePerformanceFactorChanged(object isim, System.EventArgs sin)
	{
		// Returns early when nothing is selected, for example when the list is empty.
		PerformanceFactor performanceFactor = this.PerformanceSelector.SelectedItem as PerformanceFactor;
		if (performanceFactor == null) return;
		PerformanceFactor performanceFactor1 = this.PerformanceSelector.SelectedItem as PerformanceFactor;
		// The customizable flag decides both whether the three coefficient inputs are editable and
		// whether they and their labels are shown. Their values are loaded in either case.
		bool eliticBreaker = performanceFactor1.IsCustomizable;
		this.coefficientAInput.IsEditable = eliticBreaker;
		this.coefficientBInput.IsEditable = eliticBreaker;
		this.coefficientCInput.IsEditable = eliticBreaker;
		this.coefficientAInput.Value = Convert.ToDecimal(performanceFactor1.CoefficientA);
		this.coefficientBInput.Value = Convert.ToDecimal(performanceFactor1.CoefficientB);
		this.coefficientCInput.Value = Convert.ToDecimal(performanceFactor1.CoefficientC);
		this.printLabel.Visible = eliticBreaker;
		this.resultsUnitLabel.Visible = eliticBreaker;
		this.firstValueLabel.Visible = eliticBreaker;
		this.coefficientAInput.Visible = eliticBreaker;
		this.coefficientBInput.Visible = eliticBreaker;
		this.coefficientCInput.Visible = eliticBreaker;
		if (IsBatchMode == false)
		{
			// Outside batch mode, only this production location toggles IsCalculated from the
			// factor id. Leaving id 3 after it was selected captures the checked models, rebuilds
			// the tree and reselects those models.
			if (ProductionLocation.Location == ProductionLocations.WichitaFalls)
			{
				if (performanceFactor1.performanceFactorId == 3)
				{
					IsCalculated = true;
					filterByModelCheckBox.Visible = false;
				}
				else if (IsCalculated)
				{
					IsCalculated = false;
					filterByModelCheckBox.Visible = true;
					IList<InputModelMapper> nodes = this.GetSelectedModels(modelTree.Nodes, ModelFlowType.Optimum);
					modelTree.DataSource = null;
					RebuildModelTree();
					this.SelectModels(nodes.ToList());
				}
			}
		}
		else
		{
			// In batch mode the flag follows the factor id directly, and neither the tree nor the
			// checkbox is touched.
			IsCalculated = performanceFactor1.performanceFactorId == 3;
		}
		// Customizable factors get the taller group (200) so the coefficient inputs fit. Otherwise
		// the group shrinks to 75 and flow-rate editing is turned off.
		if (eliticBreaker)
		{
			flowRateTextBox.AllowEdit = isOptimizable;
			hxGroup.Height = 200;
		}
		else
		{
			flowRateTextBox.AllowEdit = false;
			hxGroup.Height = 75;
		}
	}
	void HandleEngineeringStandardChanged(object isim, System.EventArgs sin)
	{
		HxData.Model.EngineeringStandard engineeringStandard = this.ItemSelectorOne.SelectedItem as EngineeringStandard;
		// The shared standard is updated before the early returns, so it tracks the selection even
		// during loading or default application.
		MetalMaterial.EngineeringStandard = engineeringStandard;
		if (this.hasAppliedDefaults) return;
		if (IsReadOnly2) return;
		double testPressureFactor = Math.Round((this.ItemSelectorOne.SelectedItem as EngineeringStandard).testPressureFactor, 2);
		// Pressures are recalculated only when the rounded factor actually changes. For example,
		// 1.304 and 1.296 both round to 1.30 and trigger nothing.
		if (testPressureFactor != DefaultRatio)
		{
			DefaultRatio = testPressureFactor;
			this.OnPrimaryPressureChanged(isim, System.EventArgs.Empty);
			this.OnTertiaryPressureChanged(isim, System.EventArgs.Empty);
			this.OnQuaternaryPressureChanged(isim, System.EventArgs.Empty);
		}
		// The filter checkbox is shown only for the ASME and NonCode standards.
		if ((EngineeringStandards)this.ItemSelectorOne.SelectedValue == EngineeringStandards.ASME ||
			(EngineeringStandards)this.ItemSelectorOne.SelectedValue == EngineeringStandards.NonCode)
			this.filterByModelCheckBox.Visible = true;
		else
			this.filterByModelCheckBox.Visible = false;
		this.RefreshOnUiThread();
		this.ApplyMeasurementDefaults();
	}
	#endregion
	#region Methods
	private void RebuildModelTree()
	{
		this.modelTree.IsPopulated = false;
		TreeNode nodal;
		bool samemetals;
		samemetals = AppSetting.Settings["HRSCPP"].MatchesValue("HRSCPP");
		// Keeps combinations that have a model control and a production-location entry for the
		// current location, sorted by nominal model. The two subsets below split them with the
		// IsDraretraAlphaOnly and IsNonDraretraAlphaOnly predicates.
		IEnumerable<ModelComb> modelCombs = ProcessStateInstance.ModelCombs.Where(m => m.Model.GetModelControl(ProductionLocation) != null && m.HasProductionLocation(ProductionLocation)).OrderBy(GetNominalModel);
		IEnumerable<ModelComb> modelCombsWithWebPages = modelCombs.Where(IsDraretraAlphaOnly);
		IEnumerable<ModelComb> modelCombsWithoutWebPages = modelCombs.Where(IsNonDraretraAlphaOnly);
		// GetNodes returns true when it built a node, and only such nodes are added. Groups appear
		// in the order of these calls.
		if (this.GetNodes("phe.production.100", modelCombsWithWebPages, out nodal, ModelOptionType.Glued)) modelTree.Nodes.Add(nodal);
		if (this.GetNodes("phe.production.012", modelCombsWithWebPages, out nodal, ModelOptionType.MechanicallyAffixed)) modelTree.Nodes.Add(nodal);
		if (this.GetNodes("phe.development.008", modelCombsWithWebPages, out nodal, ModelOptionType.WeldedPHE)) modelTree.Nodes.Add(nodal);
		if (this.GetNodes("phe.production.103", modelCombsWithoutWebPages, out nodal, ModelOptionType.Glued)) modelTree.Nodes.Add(nodal);
		if (this.GetNodes("phe.production.102", modelCombsWithoutWebPages, out nodal, ModelOptionType.MechanicallyAffixed)) modelTree.Nodes.Add(nodal);
		// The obsolete, alpha and beta groups exclude each other in that order of precedence. The
		// duplicate group below has no such exclusion, so a duplicate can also appear in another
		// group.
		if (this.GetNodes("phe.development.004", modelCombs.Where(m => m.IsObsolete), out nodal)) modelTree.Nodes.Add(nodal);
		if (this.GetNodes("phe.development.005", modelCombs.Where(m => !m.IsObsolete && m.IsAlphaTesting), out nodal)) modelTree.Nodes.Add(nodal);
		if (this.GetNodes("phe.development.006", modelCombs.Where(m => !m.IsObsolete && !m.IsAlphaTesting && m.IsBetaTesting), out nodal)) modelTree.Nodes.Add(nodal);
		// The spiral group is built only when the setting matches.
		if (samemetals == true)
		{
			if (this.GetNodes("phe.production.010", modelCombsWithWebPages, out nodal, ModelOptionType.Spiral)) modelTree.Nodes.Add(nodal);
		}
		if (this.GetNodes("phe.development.007", modelCombs.Where(m => m.IsDuplicate), out nodal)) modelTree.Nodes.Add(nodal);

		// Every node in the rebuilt tree starts out checked.
		this.SetNodesChecked(modelTree.Nodes, true);
	}
	private void AddFilteredModelNodes()
	{
		TreeNode nodal;
		bool samemetals;
		this.modelTree.IsPopulated = false;
		this.modelTree.DataSource = null;
		// Unlike RebuildModelTree, this does not require HasProductionLocation, sorts by nominal
		// model name and uses the beta-visibility predicates. It adds only the glued, mechanically
		// affixed and optional spiral groups, leaves their nodes unchecked and appends to any
		// existing nodes.
		IEnumerable<ModelComb> modelCombs = ProcessStateInstance.ModelCombs.Where(m => m.Model.GetModelControl(ProductionLocation) != null).OrderBy(GetNominalModelName);
		IEnumerable<ModelComb> modelCombsWithWebPages = modelCombs.Where(IsDraretraBetaVisible);
		IEnumerable<ModelComb> modelCombsWithoutWebPages = modelCombs.Where(IsNonDraretraBetaVisible);
		samemetals = AppSetting.Settings["HRSCPP"].MatchesValue("HRSCPP");
		if (this.GetNodes("phe.production.103", modelCombsWithoutWebPages, out nodal, ModelOptionType.Glued)) modelTree.Nodes.Add(nodal);
		if (this.GetNodes("phe.production.102", modelCombsWithoutWebPages, out nodal, ModelOptionType.MechanicallyAffixed)) modelTree.Nodes.Add(nodal);
		if (samemetals == true)
		{
			if (this.GetNodes("phe.production.010", modelCombsWithWebPages, out nodal, ModelOptionType.Spiral)) modelTree.Nodes.Add(nodal);
		}
	}
	#endregion
}
