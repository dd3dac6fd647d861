/*
 * Refreshes the form from the currently selected design, builds an output sequencing record from
 * it, decides whether a list price may be shown, and exposes the selected design's prices and
 * costs converted to the output currency. RefreshFittings copies the selection into form fields
 * (changeTracker, selectedModel, baseUnits, displayUnits, productionLocation) before it calls
 * RefreshSelected. Most properties below call GetSelectedItem on each read instead of using those
 * fields, so they reflect the selection at the moment they are read. The three click handlers only
 * pass a layout index or a run type on to SaveSizingOutput.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using CustomForms;
using HxData.Model;
using HxRemoting.Output;
using Common;

public partial class ExchangerDataForm : PersistStateForm
{
    /// <summary>
    /// Stores the selected item in changeTracker and derives the model, price and location fields
    /// from it. Messages for the selection are shown only when this call also found an enabled
    /// ItemList with a selected index.
    /// </summary>
    private void RefreshFittings(object sender, EventArgs e)
    {
        changeTracker = GetSelectedItem();
        bool showMessages = false;
        // When ItemList is disabled or has no selection, gridColumn keeps its earlier value and no
        // message box is shown.
        if (ItemList.Enabled && ItemList.SelectedIndices.Count > 0)
        {
            gridColumn = ItemList.SelectedIndices[0];
            showMessages = true;
        }
        // With no selected item, none of the fields, labels or binding lists below are touched, so
        // they keep showing the previous selection.
        if (changeTracker != null)
        {
            selectedModel = changeTracker.Selection.ModelComb.Model;
            // baseUnits holds the design's total price, and displayUnits starts equal to it, so
            // the labels below show the full total.
            baseUnits = changeTracker.Design.TotalPrice;
            // Passes the same model to AreaCalculator2 so that it works on the current selection
            // too.
            AreaCalculator2.selectedModel = selectedModel;
            displayUnits = baseUnits;
            // The five limit check boxes are cleared on every refresh of a selected item, whatever
            // their earlier state.
            limitVisibleCheck.Checked = false;
            limitLockCheck.Checked = false;
            limitAlarmCheck.Checked = false;
            limitRequiredCheck.Checked = false;
            limitEnableCheck.Checked = false;
            if (ItemList.SelectedItems.Count == 0)
            {
                displayUnits = baseUnits;
            }
            // The modular branch reads its reducer lists through a cast of changeTracker.Design to
            // ModularConstruction, so the selected design is expected to be modular whenever
            // designInput.IsModular is set.
            if (designInput.IsModular)
            {
                optionalLabel.Visible = false;
                notesBox.Visible = false;
                gasketCheck.Checked = false;
                pressureLabel2.Visible = false;
                pressureBox.Visible = false;
                summaryApproveCheck.Checked = false;
                passCountUpDown.Visible = false;
                summaryStatusLabel.Visible = false;
                summaryCodeBox.Visible = false;
                drainCheck.Checked = false;
                summaryScaleUpDown.Visible = false;
                FirstFilterCombo.Visible = false;
                flowBox.Visible = false;
                bypassCheck.Checked = false;
                shellCountUpDown.Visible = false;
                SecondFilterCombo.Visible = false;
                densityBox.Visible = false;
                summaryPrintCheck.Checked = false;
                plateCountUpDown.Visible = false;
                // The ASME box is shown only when both conditions hold; a Vanersborg design under
                // another standard hides it.
                asmeCheck.Visible = designInput.ProductionLocation.Location==ProductionLocations.Vanersborg && designInput.EngineeringStandard.Standard==EngineeringStandards.ASME;
                ModularConstruction modular = changeTracker.Design as ModularConstruction;
                resultLabel2.Text = string.Format(StringTable.GetText2(24124), CurrencyItem.ConvertAmount(AppSettings2.OutputCurrency, displayUnits.Price, true), AppSettings2.OutputCurrency);
                // Both binding lists are cleared before they are refilled, so they mirror the
                // design's reducer lists and hold no entries left over from an earlier refresh.
                PlateReducerBindingList.Clear();
                ShellReducerBindingList.Clear();
                foreach (ModularFittings ITEM in modular.plateReducerList)
                {
                    PlateReducerBindingList.Add(ITEM);
                }
                foreach (ModularFittings ITEM in modular.ShellReducerList)
                {
                    ShellReducerBindingList.Add(ITEM);
                }
            }
            // This label uses the same format and converted amount as resultLabel2 in the modular
            // branch, so both show the total price in the output currency.
            limitLabel.Text = string.Format(StringTable.GetText2(24124), CurrencyItem.ConvertAmount(AppSettings2.OutputCurrency, displayUnits.Price, true), AppSettings2.OutputCurrency);
            productionLocation = changeTracker.Input.ProductionLocation;
            // Runs after all fields above are set, so RefreshSelected sees the new selection.
            RefreshSelected(changeTracker);
        }
        // Each message is followed by a blank line; with two messages the box shows message,
        // blank, message, blank.
        if (showMessages && changeTracker.Messages.Count() > 0)
        {
            var messages = new StringBuilder();
            for (int i = 0; i < changeTracker.Messages.Count; i++)
            {
                messages.AppendLine(changeTracker.Messages[i].ToString());
                messages.AppendLine("");
            }
            MessageBox.Show(messages.ToString(), StringTable.GetText2(24524));
        }
    }

    /// <summary>
    /// Saves the sizing output for the current LayoutIndex.
    /// </summary>
    private void ApplyCurrentSelection(object a, EventArgs b)
    {
        SaveSizingOutput(LayoutIndex);
    }

    /// <summary>
    /// Builds a new OutputSequencing from the selected item; a selection must exist, as its
    /// Selection, Performance and Design are read without checks.
    /// </summary>
    internal HxRemoting.Output.OutputSequencing BuildOutputSequencing()
    {
        HxData.Model.ModelComb default_modelcomb = default;
        var hccClass = new HxRemoting.Output.OutputSequencing();
        var selected = GetSelectedItem();
        // The hot and complement side indices come from designInput and select the channel, pass
        // and name entries below.
        var hot = designInput.HotSideIndex;
        var cold = designInput.ComplementSideIndex;
        hccClass.COLD_SIDE_STARTS = 0;
        hccClass.DESCRIPTION = String.Empty;
        default_modelcomb = selected.Selection.ModelComb;
        // DRARETRA models get a name built from the family label, a flow text and the model. The flow
        // text differs only for diagonal gasket flow.
        if (!default_modelcomb.IsDRARETRA)
        {
            hccClass.MODEL_NAME = default_modelcomb.nominalModel;
        }
        else if (default_modelcomb.GasketFlowCode.Code == GasketFlowDirection.Diagonal)
        {
            hccClass.MODEL_NAME = string.Format(StringTable.GetText2(24533), default_modelcomb.Model.FamilyCode.label, StringTable.GetText2(24548), default_modelcomb.Model.model);
        }
        else
        {
            hccClass.MODEL_NAME = string.Format(StringTable.GetText2(24533), default_modelcomb.Model.FamilyCode.label, StringTable.GetText2(10196), default_modelcomb.Model.model);
        }
        // Only the first two channel and pass entries per side are output, so NoOfChannels, NoOfPasses and
        // ChnlConstantNames need at least two entries for each side index.
        hccClass.HOT_CHNL_1 = selected.Performance.Sides[hot].NoOfChannels[0];
        hccClass.HOT_CHNL_2 = selected.Performance.Sides[hot].NoOfChannels[1];
        hccClass.HOT_PASS_1 = selected.Performance.Sides[hot].NoOfPasses[0];
        hccClass.HOT_PASS_2 = selected.Performance.Sides[hot].NoOfPasses[1];
        hccClass.HOT_CHNL_NAME_1 = selected.Performance.ChnlCombination.ChnlConstantNames[hot][0];
        hccClass.HOT_CHNL_NAME_2 = selected.Performance.ChnlCombination.ChnlConstantNames[hot][1];
        hccClass.CLD_CHNL_1 = selected.Performance.Sides[cold].NoOfChannels[0];
        hccClass.CLD_CHNL_2 = selected.Performance.Sides[cold].NoOfChannels[1];
        hccClass.CLD_PASS_1 = selected.Performance.Sides[cold].NoOfPasses[0];
        hccClass.CLD_PASS_2 = selected.Performance.Sides[cold].NoOfPasses[1];
        hccClass.CLD_CHNL_NAME_1 = selected.Performance.ChnlCombination.ChnlConstantNames[cold][0];
        hccClass.CLD_CHNL_NAME_2 = selected.Performance.ChnlCombination.ChnlConstantNames[cold][1];
        // Gasket labels are set only for a SuperchangerDesign, and they index by selected.Input
        // rather than designInput. For other designs HOT_GASKET and COLD_GASKET keep whatever the
        // new OutputSequencing holds.
        SuperchangerDesign superchanger = selected.Design as SuperchangerDesign;
        if (ReferenceEquals(superchanger, null) == false)
        {
            hccClass.HOT_GASKET = superchanger.Gasket[selected.Input.HotSideIndex].label;
            hccClass.COLD_GASKET = superchanger.Gasket[selected.Input.ComplementSideIndex].label;
        }

        // Controls are visited in list order, so when two nozzles share a location the later
        // control's flow is the one kept.
        for (int i = 0, loopTo = EditableControls.Count - 1; i <= loopTo; i++)
        {
            var nozzle = EditableControls[i].Nozzle;
            if ((int)nozzle.Payload.Flow != 0)
            {
                // Nozzle locations count from 1, so position 3 writes NZZL_FLOWS[2]. A zero
                // flow is skipped and leaves that slot as it was.
                hccClass.NZZL_FLOWS[(int)nozzle.Payload.Location - 1] = (int)nozzle.Payload.Flow;
            }
        }
        return hccClass;
    }

    /// <summary>
    /// Returns false while details are shown, true when the cap is negative, and otherwise whether
    /// the total is within the cap.
    /// </summary>
    public bool ShowListPrice(FamilyCodes familyCode, Money totalListPrice)
    {
        // Families from Maxchanger upward are capped by the second price and earlier ones by the
        // first. This relies on the declared order of FamilyCodes.
        var maxPrice = familyCode >= FamilyCodes.Maxchanger ? AppSetting.SecondPrice : AppSetting.FirstPrice;

        // While ReportWriter2.ShowDetails is set, list prices are never shown, whatever the cap.
        if (ReportWriter2.ShowDetails)
        {
            return false;
        }

        // A negative cap switches the limit off. Otherwise both amounts are compared in the
        // total's currency; with a cap of 1000, a total of 900 gives true and 1100 gives false.
        if (maxPrice.Value >= 0d)
        {
            return totalListPrice.Convert(totalListPrice.Currency) <= maxPrice.Convert(totalListPrice.Currency);
        }

        return true;
    }

    /// <summary>
    /// The rate properties return amounts from the selected design converted to the
    /// AppSettings2.OutputCurrency currency. Each one reads the current selection on every call.
    /// </summary>
    internal double HotSideFlowRate
    {
        get
        {
            // GetSidePricing(true) feeds the hot-side properties and GetSidePricing(false) the
            // cold-side ones.
            var selected = GetSelectedItem();
            double result = default;
            result = CurrencyExtensions.ConvertFromCurrency(selected.Design.GetSidePricing(true).Price, AppSettings2.OutputCurrency);
            return result;
        }
    }
    internal double ColdSideFlowRate
    {
        get
        {
            var selected = GetSelectedItem();
            double result = default;
            result = CurrencyExtensions.ConvertFromCurrency(selected.Design.GetSidePricing(false).Price, AppSettings2.OutputCurrency);
            return result;
        }
    }
    internal double ReferenceFlowRate
    {
        get
        {
            var selected = GetSelectedItem();
            double result = default;
            result = CurrencyExtensions.ConvertFromCurrency(selected.Design.PlatePricePerUnit.Price, AppSettings2.OutputCurrency);
            return result;
        }
    }
    /// <summary>
    /// Only a SuperchangerDesign has a frame price; any other design gives 0.
    /// </summary>
    internal double PlateInletRate
    {
        get
        {
            var selected = GetSelectedItem();
            double result = default;
            switch (selected.Design)
            {
                case SuperchangerDesign design:
                    {
                        result = CurrencyExtensions.ConvertFromCurrency(design.FramePrice.Price, AppSettings2.OutputCurrency);
                        break;
                    }

                default:
                    {
                        result = 0d;
                        break;
                    }
            }
            return result;
        }
    }
    internal double ScaledFlowRate
    {
        get
        {
            var selected = GetSelectedItem();
            double result = default;
            result = CurrencyExtensions.ConvertFromCurrency(selected.Design.PricePerUnit.Price, AppSettings2.OutputCurrency);
            // Scaled by TotalUnits, so a PricePerUnit of 200 with 3 units gives 600.
            result *= selected.Performance.TotalUnits;
            return result;
        }
    }
    internal double RawFlowRate
    {
        get
        {
            // Unlike ScaledFlowRate, this is the price for one unit, not multiplied by TotalUnits.
            var selected = GetSelectedItem();
            double result = default;
            result = CurrencyExtensions.ConvertFromCurrency(selected.Design.PricePerUnit.Price, AppSettings2.OutputCurrency);
            return result;
        }
    }
    /// <summary>
    /// Uses the shroud price of a SuperchangerDesign and gives 0 for any other design.
    /// </summary>
    internal double PlateOutletRate
    {
        get
        {
            var selected = GetSelectedItem();
            double result = default;
            switch (selected.Design)
            {
                case SuperchangerDesign design:
                    {
                        result = CurrencyExtensions.ConvertFromCurrency(design.ShroudPrice.Price, AppSettings2.OutputCurrency);
                        break;
                    }

                default:
                    {
                        result = 0d;
                        break;
                    }
            }
            return result;
        }
    }
    /// <summary>
    /// From here on the properties mirror the ones above but read Cost instead of Price.
    /// HotSideValue, ReferenceValue, PlateRowRate, ScaledRowRate, ShellRate and ShellOutletRate
    /// match HotSideFlowRate, ReferenceFlowRate, PlateInletRate, ScaledFlowRate, RawFlowRate and
    /// PlateOutletRate in that order.
    /// </summary>
    internal double HotSideValue
    {
        get
        {
            var selected = GetSelectedItem();
            double result = default;
            result = CurrencyExtensions.ConvertFromCurrency(selected.Design.GetSidePricing(true).Cost, AppSettings2.OutputCurrency);
            return result;
        }
    }
    internal double ColdSideValue
    {
        get
        {
            var selected = GetSelectedItem();
            double result = default;
            result = CurrencyExtensions.ConvertFromCurrency(selected.Design.GetSidePricing(false).Cost, AppSettings2.OutputCurrency);
            return result;
        }
    }
    internal double ReferenceValue
    {
        get
        {
            var selected = GetSelectedItem();
            double result = default;
            result = CurrencyExtensions.ConvertFromCurrency(selected.Design.PlatePricePerUnit.Cost, AppSettings2.OutputCurrency);
            return result;
        }
    }
    internal double PlateRowRate
    {
        get
        {
            var selected = GetSelectedItem();
            double result = default;
            switch (selected.Design)
            {
                case SuperchangerDesign design:
                    {
                        result = CurrencyExtensions.ConvertFromCurrency(design.FramePrice.Cost, AppSettings2.OutputCurrency);
                        break;
                    }

                default:
                    {
                        result = 0d;
                        break;
                    }
            }
            return result;
        }
    }
    internal double ScaledRowRate
    {
        get
        {
            var selected = GetSelectedItem();
            double result = default;
            result = CurrencyExtensions.ConvertFromCurrency(selected.Design.PricePerUnit.Cost, AppSettings2.OutputCurrency);
            // Scaled like ScaledFlowRate, so a unit cost of 50 with 4 units gives 200.
            result *= selected.Performance.TotalUnits;
            return result;
        }
    }
    internal double ShellRate
    {
        get
        {
            var selected = GetSelectedItem();
            double result = default;
            result = CurrencyExtensions.ConvertFromCurrency(selected.Design.PricePerUnit.Cost, AppSettings2.OutputCurrency);
            return result;
        }
    }
    internal double ShellOutletRate
    {
        get
        {
            var selected = GetSelectedItem();
            double result = default;
            switch (selected.Design)
            {
                case SuperchangerDesign design:
                    {
                        result = CurrencyExtensions.ConvertFromCurrency(design.ShroudPrice.Cost, AppSettings2.OutputCurrency);
                        break;
                    }

                default:
                    {
                        result = 0d;
                        break;
                    }
            }
            return result;
        }
    }
    /// <summary>
    /// Reads flowRates directly, with no currency conversion and no call to GetSelectedItem, unlike
    /// the properties above.
    /// </summary>
    internal double OverallHeatTransfer
    {
        get
        {
            return flowRates.TotalPrice;
        }
    }
    internal double ScaledOverallHeatTransfer
    {
        get
        {
            var selected = GetSelectedItem();
            // Divides by TotalUnits where the scaled prices multiply, so 600 with 3 units gives 200. A
            // TotalUnits of zero gives infinity or NaN rather than an exception.
            return OverallHeatTransfer / selected.Performance.TotalUnits;
        }
    }
    internal double InternalHeatTransfer
    {
        get
        {
            return flowRates.TotalSurface;
        }
    }
    /// <summary>
    /// Uses the same division by TotalUnits as ScaledOverallHeatTransfer, so a total surface of 90
    /// with 3 units gives 30.
    /// </summary>
    internal double ScaledInternalHeatTransfer
    {
        get
        {
            var selected = GetSelectedItem();
            return InternalHeatTransfer / selected.Performance.TotalUnits;
        }
    }

    /// <summary>
    /// Passes RunType.Rating to SaveSizingOutput, where ApplyCurrentSelection passes LayoutIndex.
    /// </summary>
    private void OnRunRatingClick(object a, EventArgs b)
    {
        SaveSizingOutput(RunType.Rating);
    }

    /// <summary>
    /// Passes RunType.BackCalculation to SaveSizingOutput.
    /// </summary>
    private void OnRunBackCalculationClick(object a, EventArgs b)
    {
        SaveSizingOutput(RunType.BackCalculation);
    }
}
