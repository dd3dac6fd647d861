/*
 * Handles the model the user has picked in the fitting list: it shows that model's price
 * breakdown, refreshes the tabs, options and price labels when the selection changes, and builds
 * an OutputSequencing record from its design. It also exposes a set of properties that read prices
 * and costs from the selected quote, converted to the application currency. Nearly every member
 * starts from GetSelectedModel. RefreshView stores the selection in ratingContext, selectedModel
 * and ModelSource/LocationSource for the rest of the form to use. BuildOutputSequence and the
 * properties use the selection without a null check, so they expect a model to be selected.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using HxData.Model;
using HxRemoting.Output;

public partial class FittingFilterForm : CustomForms.PersistStateForm
{
	/// <summary>
	/// Picks one way to show the breakdown, in this order: the cost-breakdown grid when the
	/// exchanger supports it and its list exists, then the modular grid, then the breakdown text,
	/// then a generic message. The breakdown text is built before these checks, even when a grid
	/// ends up being shown.
	/// </summary>
	private void OnBreakdownClick(object sender, EventArgs e)
	{
		ModelOutput output = this.GetSelectedModel();
		if (output == null)
		{
			return;
		}
		// Details are shown only when this setting matches one particular value; the same flag
		// goes to both the text builder and the grid forms.
		bool showDetails = AppSetting.Settings[StringTable.Get(24842)].MatchesValue(StringTable.Get(4018));
		// The text is priced in the database currency that matches the application currency
		// setting.
		string breakDown = output.Quote.GetBreakDownInfo(showDetails, CurrencyInfo.FindCurrency(AppSettings2.Currency).DbCurrency);
		if (output.Exchanger.ShowsCostBreakdown && HeatExchangerCostReport.BreakDownLists != null)
		{
			// Each grid opens modally with this form as owner, and the return stops the later
			// branches from also running.
			RecordGridForm form = new RecordGridForm(HeatExchangerCostReport.BreakDownLists, showDetails, false, true);
			form.ShowDialog(this);
			return;
		}
		// The modular grid needs all three: module support in the document, a modular model, and a
		// filled static BreakDownList.
		if (this.document.SupportsModules && output.Selection.ModelComb.IsModularModel && BreakDownReport.BreakDownList != null)
		{
			RecordGridForm summaryReport = new RecordGridForm(BreakDownReport.BreakDownList, showDetails, true, false);
			summaryReport.ShowDialog(this);
			return;
		}
		// Empty breakdown text falls through to the generic message below.
		if (!string.IsNullOrEmpty(breakDown.ToString()))
		{
			MessageBox.Show(breakDown.ToString(), string.Format(StringTable.Get(24855), AppSettings2.Currency));
			return;
		}
		MessageBox.Show(StringTable.Get(24873));
	}

	/// <summary>
	/// Stores the selected model in ratingContext and records the first selected list index in hit.
	/// The message popup at the end runs only when that index was actually read from an enabled
	/// list with a selection.
	/// </summary>
	private void RefreshView(object sender, EventArgs e)
	{
		this.ratingContext = this.GetSelectedModel();
		bool hasSelected = false;
		if (this.modelList.Enabled && this.modelList.SelectedIndices.Count > 0)
		{
			this.hit = this.modelList.SelectedIndices[0];
			hasSelected = true;
		}
		// With no selected model, the tabs, labels and cached model fields keep their previous
		// values.
		if (this.ratingContext != null)
		{
			ModelComb modelComb = this.ratingContext.Selection.ModelComb;
			// DRARETRA combinations disable these five tabs. The else branch turns them back on, so
			// picking a non-DRARETRA model after an DRARETRA one restores them.
			if (modelComb.IsDRARETRA)
			{
				this.tabFlow.Enabled = false;
				this.secondaryUnitTab.Enabled = false;
				this.heatTransferTab.Enabled = false;
				this.tabNozzles.Enabled = false;
				this.detailPageTab.Enabled = false;
			}
			else
			{
				this.tabFlow.Enabled = true;
				this.secondaryUnitTab.Enabled = true;
				this.heatTransferTab.Enabled = true;
				this.tabNozzles.Enabled = true;
				this.detailPageTab.Enabled = true;
			}
			// The model is also written to the static AreaCalculator2.selectedModel, so other code
			// reading that field sees this selection.
			this.selectedModel = this.ratingContext.Selection.ModelComb.Model;
			this.ModelSource = this.ratingContext.Quote.TotalPrice;
			AreaCalculator2.selectedModel = this.selectedModel;
			this.LocationSource = this.ModelSource;
			// Options D to H are cleared on every refresh, whatever kind of model is selected.
			this.optionCheckH.Checked = false;
			this.optionCheckG.Checked = false;
			this.optionCheckF.Checked = false;
			this.optionCheckE.Checked = false;
			this.optionCheckD.Checked = false;
			if (this.document.SupportsModules && modelComb.IsModularModel)
			{
				this.noteLabel.Visible = false;
				this.noteTextBox.Visible = false;
				this.optionCheckI.Checked = false;
				this.fieldLabelK.Visible = false;
				this.fieldTextBoxG.Visible = false;
				this.optionCheckP.Checked = false;
				this.optionsNumericInput4.Visible = false;
				this.fieldLabelL.Visible = false;
				this.fieldTextBoxH.Visible = false;
				this.optionCheckO.Checked = false;
				this.optionsNumericInput3.Visible = false;
				this.choiceComboW.Visible = false;
				this.fieldTextBoxI.Visible = false;
				this.optionCheckN.Checked = false;
				this.optionsNumericInput2.Visible = false;
				this.choiceComboX.Visible = false;
				this.fieldTextBoxJ.Visible = false;
				this.optionCheckM.Checked = false;
				this.optionsNumericInput1.Visible = false;
				// The ASME option appears only when both the production location and the
				// engineering standard match these specific values.
				this.asmeOptionCheck.Visible = this.document.ProductionLocation.Location == ProductionLocations.Vanersborg && this.document.EngineeringStandard.Standard == EngineeringStandards.ASME;
				this.optionsLabel3.Text = string.Format(StringTable.Get(24388), CurrencyInfo.ConvertRoundedPriceTo(AppSettings2.Currency, this.LocationSource.Price, true), AppSettings2.Currency);
				ModularSpwModel modularModel = this.ratingContext.Quote as ModularSpwModel;
				// The reducer lists are cleared and refilled so they match the quote. If the quote
				// is not a ModularSpwModel, they keep whatever they held before.
				if (modularModel != null)
				{
					this.PlateReducerBindingList.Clear();
					this.ShellReducerBindingList.Clear();
					foreach (ModularFittings item in modularModel.plateReducerList)
					{
						this.PlateReducerBindingList.Add(item);
					}
					foreach (ModularFittings item2 in modularModel.ShellReducerList)
					{
						this.ShellReducerBindingList.Add(item2);
					}
				}
			}
			// The price is converted to the application currency with rounding (true argument) and
			// formatted together with the currency code.
			this.priceLabel.Text = string.Format(StringTable.Get(24388), CurrencyInfo.ConvertRoundedPriceTo(AppSettings2.Currency, this.LocationSource.Price, true), AppSettings2.Currency);
			this.productionLocation = this.ratingContext.Exchanger.ProductionLocation;
			// Called last, after the cached model, price sources and production location are set.
			this.PopulateFromModel(this.ratingContext);
		}
		if (hasSelected && this.ratingContext != null && this.ratingContext.Messages.Count() > 0)
		{
			StringBuilder messages = new StringBuilder();
			for (int i = 0; i < this.ratingContext.Messages.Count; i++)
			{
				// Each message is followed by a blank line to separate the entries in the dialog.
				messages.AppendLine(this.ratingContext.Messages[i].ToString());
				messages.AppendLine("");
			}
			MessageBox.Show(messages.ToString(), StringTable.Get(24897));
		}
	}

	private void RecalculateWithDefault(object sender, EventArgs e)
	{
		// Recalculates the sizing output for the current row, passing false as the flag.
		this.SaveSizingOutput(this.CurrentRow, false);
	}

	/// <summary>
	/// Reads the hot and cold side indices from the document and uses them to pick entries in
	/// SideArrangements and ChnlConstantNames. Each side must have at least two channel, pass and
	/// name entries. COLD_SIDE_STARTS is always 0 and DESCRIPTION is always empty.
	/// </summary>
	internal OutputSequencing BuildOutputSequence()
	{
		OutputSequencing hxOutput = new OutputSequencing();
		ModelOutput output = this.GetSelectedModel();
		int hotSide = this.document.HotSideIndex;
		int coldSide = this.document.ColdSideIndex;
		hxOutput.COLD_SIDE_STARTS = new int?(0);
		hxOutput.DESCRIPTION = string.Empty;
		ModelComb combination = output.Selection.ModelComb;
		// For these combinations the name is formatted from the family label, one of two
		// string-table texts (chosen by whether gasket flow is diagonal) and the model. Otherwise
		// the nominal model name is used as is.
		if (combination.IsDRARETRA)
		{
			if (combination.GasketFlowCode.Code == GasketFlowDirection.Diagonal)
			{
				hxOutput.MODEL_NAME = string.Format(StringTable.Get(24906), combination.Model.FamilyCode.label, StringTable.Get(24921), combination.Model.model);
			}
			else
			{
				hxOutput.MODEL_NAME = string.Format(StringTable.Get(24906), combination.Model.FamilyCode.label, StringTable.Get(10202), combination.Model.model);
			}
		}
		else
		{
			hxOutput.MODEL_NAME = combination.nominalModel;
		}
		hxOutput.HOT_CHNL_1 = new int?(output.Design.SideArrangements[hotSide].Channels[0]);
		hxOutput.HOT_CHNL_2 = new int?(output.Design.SideArrangements[hotSide].Channels[1]);
		hxOutput.CLD_CHNL_1 = new int?(output.Design.SideArrangements[coldSide].Channels[0]);
		hxOutput.CLD_CHNL_2 = new int?(output.Design.SideArrangements[coldSide].Channels[1]);
		hxOutput.HOT_PASS_1 = new int?(output.Design.SideArrangements[hotSide].Passes[0]);
		hxOutput.HOT_PASS_2 = new int?(output.Design.SideArrangements[hotSide].Passes[1]);
		hxOutput.CLD_PASS_1 = new int?(output.Design.SideArrangements[coldSide].Passes[0]);
		hxOutput.CLD_PASS_2 = new int?(output.Design.SideArrangements[coldSide].Passes[1]);
		hxOutput.HOT_CHNL_NAME_1 = output.Design.ChnlCombination.ChnlConstantNames[hotSide][0];
		hxOutput.HOT_CHNL_NAME_2 = output.Design.ChnlCombination.ChnlConstantNames[hotSide][1];
		hxOutput.CLD_CHNL_NAME_1 = output.Design.ChnlCombination.ChnlConstantNames[coldSide][0];
		hxOutput.CLD_CHNL_NAME_2 = output.Design.ChnlCombination.ChnlConstantNames[coldSide][1];
		// Gasket labels are set only for SuperchangerDesign quotes, and they are indexed by the
		// exchanger's side indices, not the document's. For other quotes both gasket fields stay
		// unset.
		SuperchangerDesign superchanger = output.Quote as SuperchangerDesign;
		if (superchanger != null)
		{
			hxOutput.COLD_GASKET = superchanger.Gasket[output.Exchanger.ColdSideIndex].label;
			hxOutput.HOT_GASKET = superchanger.Gasket[output.Exchanger.HotSideIndex].label;
		}
		for (int i = 0; i < this.Fields.Count; i++)
		{
			// Every Nozzle in Fields must be a FlowNozzle2<NozzleInfo>, or this cast throws
			// InvalidCastException.
			FlowNozzle2<NozzleInfo> nozzle = (FlowNozzle2<NozzleInfo>)this.Fields[i].Nozzle;
			// Nozzles with a zero flow are skipped. Location is 1-based, so a nozzle at location 3
			// with flow 120.7 stores 120 at NZZL_FLOWS[2], because the int cast truncates.
			if ((int)nozzle.Payload.Flow != 0)
			{
				hxOutput.NZZL_FLOWS[(int)nozzle.Payload.Location - 1] = (int)nozzle.Payload.Flow;
			}
		}
		return hxOutput;
	}

	/// <summary>
	/// Family codes below 30 use FirstPrice as the limit and codes of 30 or more use SecondPrice.
	/// The Cybera report style always returns false, and a negative limit means there is no cap.
	/// Otherwise both amounts are converted to the list price's currency: with a limit of 5000, a
	/// price of 4800 returns true and 5200 returns false.
	/// </summary>
	public bool ShowListPrice(FamilyCodes familyCode, Money totalListPrice)
	{
		Money limit = AppSetting.FirstPrice;
		if ((int)familyCode >= 30)
		{
			limit = AppSetting.SecondPrice;
		}
		if (ReportBuilder.IsCyberaStyle)
		{
			return false;
		}
		if (limit.Value >= 0d)
		{
			return totalListPrice.Convert(totalListPrice.Currency) <= limit.Convert(totalListPrice.Currency);
		}
		return true;
	}

	/// <summary>
	/// Sum of nozzle prices with the true argument, translated to the application currency. The
	/// outlet property below passes false instead.
	/// </summary>
	internal double HotInletTemperature
	{
		get
		{
			return SourceExtensions.Translate(this.GetSelectedModel().Quote.SumNozzlePrices(true).Price, AppSettings2.Currency);
		}
	}

	internal double HotOutletTemperature
	{
		get
		{
			return SourceExtensions.Translate(this.GetSelectedModel().Quote.SumNozzlePrices(false).Price, AppSettings2.Currency);
		}
	}

	internal double ColdInletTemperature
	{
		get
		{
			return SourceExtensions.Translate(this.GetSelectedModel().Quote.PlatePricePerUnit.Price, AppSettings2.Currency);
		}
	}

	internal double ColdOutletTemperature
	{
		get
		{
			double result = 0.0;
			// Frame price exists only on SuperchangerDesign quotes; any other quote gives 0.0.
			SuperchangerDesign superchanger = this.GetSelectedModel().Quote as SuperchangerDesign;
			if (superchanger != null)
			{
				result = SourceExtensions.Translate(superchanger.FramePrice.Price, AppSettings2.Currency);
			}
			return result;
		}
	}

	internal double HotPressureDrop
	{
		get
		{
			ModelOutput output = this.GetSelectedModel();
			// Per-unit price times the design's unit count: 1200 per unit with 3 units gives 3600.
			// HotDuty returns the per-unit value alone.
			double result = SourceExtensions.Translate(output.Quote.PricePerUnit.Price, AppSettings2.Currency);
			result *= output.Design.UnitCount;
			return result;
		}
	}

	internal double HotDuty
	{
		get
		{
			return SourceExtensions.Translate(this.GetSelectedModel().Quote.PricePerUnit.Price, AppSettings2.Currency);
		}
	}

	internal double ColdPressureDrop
	{
		get
		{
			double result = 0.0;
			SuperchangerDesign superchanger = this.GetSelectedModel().Quote as SuperchangerDesign;
			if (superchanger != null)
			{
				result = SourceExtensions.Translate(superchanger.ShroudPrice.Price, AppSettings2.Currency);
			}
			return result;
		}
	}

	/// <summary>
	/// This group repeats the price-based properties above, reading Cost instead of Price from the
	/// same quote amounts.
	/// </summary>
	internal double HotInletEnthalpy
	{
		get
		{
			return SourceExtensions.Translate(this.GetSelectedModel().Quote.SumNozzlePrices(true).Cost, AppSettings2.Currency);
		}
	}

	internal double HotOutletEnthalpy
	{
		get
		{
			return SourceExtensions.Translate(this.GetSelectedModel().Quote.SumNozzlePrices(false).Cost, AppSettings2.Currency);
		}
	}

	internal double HotMassFlow
	{
		get
		{
			return SourceExtensions.Translate(this.GetSelectedModel().Quote.PlatePricePerUnit.Cost, AppSettings2.Currency);
		}
	}

	internal double ColdInletEnthalpy
	{
		get
		{
			double result = 0.0;
			SuperchangerDesign superchanger = this.GetSelectedModel().Quote as SuperchangerDesign;
			if (superchanger != null)
			{
				result = SourceExtensions.Translate(superchanger.FramePrice.Cost, AppSettings2.Currency);
			}
			return result;
		}
	}

	internal double ColdFlowRate
	{
		get
		{
			ModelOutput output = this.GetSelectedModel();
			double result = SourceExtensions.Translate(output.Quote.PricePerUnit.Cost, AppSettings2.Currency);
			result *= output.Design.UnitCount;
			return result;
		}
	}

	internal double ColdDuty
	{
		get
		{
			return SourceExtensions.Translate(this.GetSelectedModel().Quote.PricePerUnit.Cost, AppSettings2.Currency);
		}
	}

	internal double ColdOutletEnthalpy
	{
		get
		{
			double result = 0.0;
			SuperchangerDesign superchanger = this.GetSelectedModel().Quote as SuperchangerDesign;
			if (superchanger != null)
			{
				result = SourceExtensions.Translate(superchanger.ShroudPrice.Cost, AppSettings2.Currency);
			}
			return result;
		}
	}

	internal double ShellDesignArea
	{
		get
		{
			// Returned as stored in sizeRules, with no currency translation.
			return this.sizeRules.TotalPrice;
		}
	}

	internal double ShellDesignLength
	{
		get
		{
			// Divided per unit in floating point, so 900 over 3 units gives 300; a UnitCount of
			// zero yields infinity or NaN rather than throwing.
			return this.ShellDesignArea / this.GetSelectedModel().Design.UnitCount;
		}
	}

	internal double PlateDesignArea
	{
		get
		{
			return this.sizeRules.TotalSurface;
		}
	}

	internal double PlateDesignLength
	{
		get
		{
			return this.PlateDesignArea / this.GetSelectedModel().Design.UnitCount;
		}
	}

	private void OnRatingClick(object sender, EventArgs e)
	{
		// Both calculation buttons go through RunAlgo and differ only in the run type they pass.
		this.RunAlgo(Common.RunType.Rating);
	}

	private void OnBackCalculationClick(object sender, EventArgs e)
	{
		this.RunAlgo(Common.RunType.BackCalculation);
	}
}
