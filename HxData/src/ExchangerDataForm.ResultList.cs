/*
 * Fills the results list view with one row per ModelOutput held in Editor and keeps the form's
 * tabs, columns and selection in step with it. RebuildItems reuses existing rows by position,
 * rewriting one only when its Tag's Id differs from the result now at that index, and builds new
 * rows when the list is shorter than Editor. Spiral and non-spiral results get different column
 * sets, so the order in which subitems are written or added must match the columns that remain
 * after the header removals. Each row's first cell is coloured from its messages, and a row is
 * then selected so the fitting details can refresh. SetEnabledRecursive, GetSelectedItem and
 * RefreshSelected are small helpers used around that list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;



public partial class ExchangerDataForm :
    CustomForms.PersistStateForm
{
    /// <summary>
    /// Rebuilds the list rows from Editor without clearing the list first, so unchanged rows keep
    /// their state. Tab visibility is decided from the first result only, and at the end a row is
    /// selected (or RefreshFittings is called) so that dependent views follow the list.
    /// </summary>
    void RebuildItems()
    {
        // Without the layout or the editor there is nothing to build against, so the method leaves
        // the list and tabs as they are.
        if (this.PrimaryLayout == null)
        {
            return;
        }
        if (this.Editor == null)
        {
            return;
        }

        // With no results, both the details and pricing tabs are removed. Otherwise the first
        // result alone decides: a non-spiral first result drops the details tab and a non-modular
        // one drops the pricing tab, whatever the later results are.
        if (this.Editor.Count == 0)
        {
            this.mainTabs.TabPages.Remove(detailsTab);
            this.mainTabs.TabPages.Remove(pricingTab);
        }
        else
        {
            ModelOutput firstResult = this.Editor[0];
            if (!firstResult.Specification.IsSpiral)
            {
                this.mainTabs.TabPages.Remove(detailsTab);
            }
            if (!firstResult.Specification.IsModular)
            {
                this.mainTabs.TabPages.Remove(pricingTab);
            }
        }
        // remove surplus items
        while (this.ItemList.Items.Count > this.Editor.Count)
        {
            // Rows are dropped from the end so that indices of the rows kept still line up with
            // Editor positions. For example, 5 rows and 3 results remove indices 4 and then 3.
            this.ItemList.Items.RemoveAt(this.ItemList.Items.Count - 1);
        }
        this.headerDate.Text = StringTable.GetText2(24103);
        string currency = AppSettings2.Currency;

        // Row i always shows Editor[i]: an existing row at that index is reused, and otherwise a
        // new row is built and appended, which keeps the list the same length as Editor.
        for (int index = 0; index < this.Editor.Count; index++)
        {
            ModelOutput chnlCombStruct = this.Editor[index];
            // These side indices pick the hot and cold entries from each result's Sides arrays and
            // from the channel constant names below.
            int hot = this.designInput.HotSideIndex;
            int cold = this.designInput.ComplementSideIndex;
            System.Windows.Forms.ListViewItem lvi;

            // Count >= index + 1 means a row already exists at this position and can be reused
            // instead of created.
            if (this.ItemList.Items.Count >= index + 1)
            {
                lvi = this.ItemList.Items[index];
                // A row is rewritten only when it holds a different result; if the Id matches, its
                // cells are left as they are and only the state colour below is reapplied.
                if (!(lvi.Tag as ModelOutput).Id.Equals(chnlCombStruct.Id))
                {
                    lvi.Tag = chnlCombStruct;
                    // Subitem 0 is the state cell coloured at the end of the loop, so data cells
                    // start at 1 and column is advanced once per written cell to stay aligned with
                    // the layout built in the new-row branch.
                    int column = 1;

                    //  Name
                    lvi.SubItems[column++].Text = chnlCombStruct.Name;

                    //  Size
                    lvi.SubItems[column++].Text = String.Format(StringTable.GetText2(24114),
                        chnlCombStruct.Performance.SizeName,
                        chnlCombStruct.Unit.GetLongDescription(
                            ReportWriter2.HeaderFooter == IxdeTec.OutputReport.HeaderFooterStyle.Dorrevia,
                            ReportWriter2.HeaderFooter == IxdeTec.OutputReport.HeaderFooterStyle.Cybera));

                    // Non-spiral rows have a plate count cell here, while spiral rows instead get
                    // width, length, thickness and dimensions A to D, in that order, matching the
                    // AddRange order used for new spiral rows.
                    if (!chnlCombStruct.Specification.IsSpiral)
                    {
                        lvi.SubItems[column++].Text = System.Convert.ToString(chnlCombStruct.Unit.PlateCount);
                    }
                    if (chnlCombStruct.Specification.IsSpiral)
                    {
                        lvi.SubItems[column++].Text = NumberFormat2.FormatNumber(
                            chnlCombStruct.Performance.Width.Convert(Measurements.LengthType.MilliMeter),
                            2, Measurements.Length.ToString(Measurements.LengthType.MilliMeter));
                        lvi.SubItems[column++].Text = NumberFormat2.FormatNumber(
                            chnlCombStruct.Performance.Length.Convert(Measurements.LengthType.Meter),
                            2, Measurements.Length.ToString(Measurements.LengthType.Meter));
                        lvi.SubItems[column++].Text = NumberFormat2.FormatNumber(
                            chnlCombStruct.Unit.PlateThickness.Thickness.Convert(Measurements.LengthType.MilliMeter),
                            2, Measurements.Length.ToString(Measurements.LengthType.MilliMeter));
                        lvi.SubItems[column++].Text = NumberFormat2.FormatNumber(
                            chnlCombStruct.Performance.DimensionA.Convert(Measurements.LengthType.MilliMeter),
                            2, Measurements.Length.ToString(Measurements.LengthType.MilliMeter));
                        lvi.SubItems[column++].Text = NumberFormat2.FormatNumber(
                            chnlCombStruct.Performance.DimensionB.Convert(Measurements.LengthType.MilliMeter),
                            2, Measurements.Length.ToString(Measurements.LengthType.MilliMeter));
                        lvi.SubItems[column++].Text = NumberFormat2.FormatNumber(
                            chnlCombStruct.Performance.DimensionC.Convert(Measurements.LengthType.MilliMeter),
                            2, Measurements.Length.ToString(Measurements.LengthType.MilliMeter));
                        lvi.SubItems[column++].Text = NumberFormat2.FormatNumber(
                            chnlCombStruct.Performance.DimensionD.Convert(Measurements.LengthType.MilliMeter),
                            2, Measurements.Length.ToString(Measurements.LengthType.MilliMeter));
                    }

                    //  Price
                    System.Windows.Forms.ListViewItem.ListViewSubItem subItemPrice = lvi.SubItems[column++];
                    // A price is shown only when the construction is not overridden and
                    // ShowListPrice accepts this family code and amount; in every other case the
                    // cell gets the fixed text 24136.
                    if (!this.designInput.OverrideConstruction &&
                        ShowListPrice(chnlCombStruct.Configuration.ModelComb.Model.FamilyCode.Code, chnlCombStruct.Unit.ListPrice.Amount))
                    {
                        subItemPrice.Text = String.Format(StringTable.GetText2(24124),
                            CurrencyItem.ConvertAmount(currency, chnlCombStruct.Unit.ListPrice.Amount, true), currency);
                    }
                    else
                    {
                        subItemPrice.Text = StringTable.GetText2(24136);
                    }

                    //  Area
                    lvi.SubItems[column++].Text = NumberFormat2.FormatNumber(
                        chnlCombStruct.Performance.Area.Convert(this.unitSystem.DefaultArea),
                        2, Measurements.Area.ToString(this.unitSystem.DefaultArea));

                    //  Pressure drops
                    System.Windows.Forms.ListViewItem.ListViewSubItem subItemPressureDrop = lvi.SubItems[column++];
                    // When the hot side's fluid is flagged as steam, the hot pressure drop cell
                    // gets formatted text with only the unit name instead of a converted number.
                    if (this.designInput.Sides[hot].Fluid.IsFluidHackSteam)
                    {
                        subItemPressureDrop.Text = String.Format(StringTable.GetText2(24153),
                            Measurements.Pressure.ToString(this.unitSystem.DefaultPressureDrops));
                    }
                    else
                    {
                        subItemPressureDrop.Text = NumberFormat2.FormatNumber(
                            chnlCombStruct.Performance.Sides[hot].PressureDrop.Convert(this.unitSystem.DefaultPressureDrops),
                            Measurements.Pressure.ToString(this.unitSystem.DefaultPressureDrops));
                    }
                    lvi.SubItems[column++].Text = NumberFormat2.FormatNumber(
                        chnlCombStruct.Performance.Sides[cold].PressureDrop.Convert(this.unitSystem.DefaultPressureDrops),
                        Measurements.Pressure.ToString(this.unitSystem.DefaultPressureDrops));

                    // Only non-spiral rows carry the hot and cold factor cells, each formatted
                    // from the first two Factors entries of that side.
                    if (!chnlCombStruct.Specification.IsSpiral)
                    {
                        lvi.SubItems[column++].Text = String.Format(StringTable.GetText2(24161),
                            chnlCombStruct.Performance.Sides[hot].Factors[0], chnlCombStruct.Performance.Sides[hot].Factors[1]);
                        lvi.SubItems[column++].Text = String.Format(StringTable.GetText2(24161),
                            chnlCombStruct.Performance.Sides[cold].Factors[0], chnlCombStruct.Performance.Sides[cold].Factors[1]);
                    }
                    if (!chnlCombStruct.Specification.IsSpiral)
                    {
                        // The format used for channel constants depends on whether the family code
                        // is Maxchanger (24169) or not (24185); both receive two constants and
                        // their two names per side.
                        int constantsTextId =
                            chnlCombStruct.Configuration.ModelComb.Model.FamilyCode.Code == HxData.Model.FamilyCodes.Maxchanger
                            ? 24169 : 24185;
                        lvi.SubItems[column++].Text = String.Format(StringTable.GetText2(constantsTextId), new object[] {
                            chnlCombStruct.Performance.Sides[hot].ChannelConstants[0],
                            chnlCombStruct.Performance.ChnlCombination.ChnlConstantNames[hot][0],
                            chnlCombStruct.Performance.Sides[hot].ChannelConstants[1],
                            chnlCombStruct.Performance.ChnlCombination.ChnlConstantNames[hot][1] });
                        lvi.SubItems[column++].Text = String.Format(StringTable.GetText2(constantsTextId), new object[] {
                            chnlCombStruct.Performance.Sides[cold].ChannelConstants[0],
                            chnlCombStruct.Performance.ChnlCombination.ChnlConstantNames[cold][0],
                            chnlCombStruct.Performance.Sides[cold].ChannelConstants[1],
                            chnlCombStruct.Performance.ChnlCombination.ChnlConstantNames[cold][1] });
                    }

                    //  Q/Qmax
                    lvi.SubItems[column++].Text = NumberFormat2.FormatNumber(chnlCombStruct.Performance.LoadRatio,
                        System.Globalization.CultureInfo.CurrentUICulture.NumberFormat.PercentDecimalDigits,
                        System.Globalization.CultureInfo.CurrentUICulture.NumberFormat.PercentSymbol);

                    // Spiral rows end with dimensions E and F after the load ratio cell.
                    if (chnlCombStruct.Specification.IsSpiral)
                    {
                        lvi.SubItems[column++].Text = chnlCombStruct.Performance.DimensionE.ToString();
                        lvi.SubItems[column++].Text = chnlCombStruct.Performance.DimensionF.ToString();
                    }
                }
            }
            else
            {
                // A new ListViewItem starts with one subitem (index 0), which becomes the state
                // cell; the data subitems are created against lvi and appended by AddRange further
                // down.
                lvi = new System.Windows.Forms.ListViewItem();
                // Needed so the BackColor set on subitem 0 below is drawn; with item style applied
                // to subitems, the per-cell colour would not show.
                lvi.UseItemStyleForSubItems = false;
                lvi.Tag = chnlCombStruct;

                // add subitems

                //  Name
                System.Windows.Forms.ListViewItem.ListViewSubItem subItemName = new
                    System.Windows.Forms.ListViewItem.ListViewSubItem(lvi, chnlCombStruct.Name);

                //  Size
                System.Windows.Forms.ListViewItem.ListViewSubItem subItemSize = new
                    System.Windows.Forms.ListViewItem.ListViewSubItem(lvi, String.Format(StringTable.GetText2(24114),
                        chnlCombStruct.Performance.SizeName,
                        chnlCombStruct.Unit.GetLongDescription(
                            ReportWriter2.HeaderFooter == IxdeTec.OutputReport.HeaderFooterStyle.Dorrevia,
                            ReportWriter2.HeaderFooter == IxdeTec.OutputReport.HeaderFooterStyle.Cybera)));

                // Stays null for spiral results; it is only put into the non-spiral AddRange,
                // where it is never null.
                System.Windows.Forms.ListViewItem.ListViewSubItem subItemPlates = null;
                if (!chnlCombStruct.Specification.IsSpiral)
                {
                    subItemPlates = new System.Windows.Forms.ListViewItem.ListViewSubItem(
                        lvi, System.Convert.ToString(chnlCombStruct.Unit.PlateCount));
                }

                //  Price
                System.Windows.Forms.ListViewItem.ListViewSubItem subItemPrice;
                // With the construction overridden, the fixed text 24136 is used; otherwise the
                // formatted price is built first and then replaced by 24136 if ShowListPrice
                // rejects it, which ends with the same text as the update branch.
                if (this.designInput.OverrideConstruction)
                {
                    subItemPrice = new System.Windows.Forms.ListViewItem.ListViewSubItem(lvi, StringTable.GetText2(24136));
                }
                else
                {
                    subItemPrice = new System.Windows.Forms.ListViewItem.ListViewSubItem(lvi, String.Format(
                        StringTable.GetText2(24124),
                        CurrencyItem.ConvertAmount(currency, chnlCombStruct.Unit.ListPrice.Amount, true), currency));
                    // ShowListPrice receives the family code and the unconverted list price
                    // amount, not the converted currency value shown in the cell.
                    if (!ShowListPrice(chnlCombStruct.Configuration.ModelComb.Model.FamilyCode.Code, chnlCombStruct.Unit.ListPrice.Amount))
                    {
                        subItemPrice.Text = StringTable.GetText2(24136);
                    }
                }

                //  Area
                System.Windows.Forms.ListViewItem.ListViewSubItem subItemArea = new
                    System.Windows.Forms.ListViewItem.ListViewSubItem(lvi, NumberFormat2.FormatNumber(
                        chnlCombStruct.Performance.Area.Convert(this.unitSystem.DefaultArea),
                        2, Measurements.Area.ToString(this.unitSystem.DefaultArea)));

                //  Pressure drops
                System.Windows.Forms.ListViewItem.ListViewSubItem subItemPressureDrop;
                // The steam check here reads the fluid from the result's own Specification sides,
                // using the same hot index as the update branch.
                if (chnlCombStruct.Specification.Sides[hot].Fluid.IsFluidHackSteam)
                {
                    subItemPressureDrop = new System.Windows.Forms.ListViewItem.ListViewSubItem(
                        lvi, String.Format(
                            StringTable.GetText2(24153), Measurements.Pressure.ToString(this.unitSystem.DefaultPressureDrops)));
                }
                else
                {
                    subItemPressureDrop = new System.Windows.Forms.ListViewItem.ListViewSubItem(
                        lvi, NumberFormat2.FormatNumber(chnlCombStruct.Performance.Sides[hot].PressureDrop.Convert(this.unitSystem.DefaultPressureDrops),
                        Measurements.Pressure.ToString(this.unitSystem.DefaultPressureDrops)));
                }

                // Built for every row but only added for non-spiral results, as are the constants
                // cells below.
                System.Windows.Forms.ListViewItem.ListViewSubItem subItemFactors = new
                    System.Windows.Forms.ListViewItem.ListViewSubItem(lvi, String.Format(StringTable.GetText2(24161),
                        chnlCombStruct.Performance.Sides[hot].Factors[0], chnlCombStruct.Performance.Sides[hot].Factors[1]));

                // Channel constants exist only for non-spiral results, so for spiral ones this
                // subitem stays null and is left out of the spiral AddRange.
                System.Windows.Forms.ListViewItem.ListViewSubItem subItemConstants = null;
                if (!chnlCombStruct.Specification.IsSpiral)
                {
                    int constantsTextId =
                        chnlCombStruct.Configuration.ModelComb.Model.FamilyCode.Code == HxData.Model.FamilyCodes.Maxchanger
                        ? 24169 : 24185;
                    subItemConstants = new System.Windows.Forms.ListViewItem.ListViewSubItem(lvi, String.Format(
                        StringTable.GetText2(constantsTextId), new object[] {
                            chnlCombStruct.Performance.Sides[hot].ChannelConstants[0],
                            chnlCombStruct.Performance.ChnlCombination.ChnlConstantNames[hot][0],
                            chnlCombStruct.Performance.Sides[hot].ChannelConstants[1],
                            chnlCombStruct.Performance.ChnlCombination.ChnlConstantNames[hot][1] }));
                }

                System.Windows.Forms.ListViewItem.ListViewSubItem subItemPressureDrop2 = new
                    System.Windows.Forms.ListViewItem.ListViewSubItem(
                        lvi, NumberFormat2.FormatNumber(chnlCombStruct.Performance.Sides[cold].PressureDrop.Convert(this.unitSystem.DefaultPressureDrops),
                        Measurements.Pressure.ToString(this.unitSystem.DefaultPressureDrops)));

                System.Windows.Forms.ListViewItem.ListViewSubItem subItemFactors2 = new
                    System.Windows.Forms.ListViewItem.ListViewSubItem(lvi, String.Format(StringTable.GetText2(24161),
                        chnlCombStruct.Performance.Sides[cold].Factors[0], chnlCombStruct.Performance.Sides[cold].Factors[1]));

                System.Windows.Forms.ListViewItem.ListViewSubItem subItemConstants2 = null;
                if (!chnlCombStruct.Specification.IsSpiral)
                {
                    int constantsTextId =
                        chnlCombStruct.Configuration.ModelComb.Model.FamilyCode.Code == HxData.Model.FamilyCodes.Maxchanger
                        ? 24169 : 24185;
                    subItemConstants2 = new System.Windows.Forms.ListViewItem.ListViewSubItem(lvi, String.Format(
                        StringTable.GetText2(constantsTextId), new object[] {
                            chnlCombStruct.Performance.Sides[cold].ChannelConstants[0],
                            chnlCombStruct.Performance.ChnlCombination.ChnlConstantNames[cold][0],
                            chnlCombStruct.Performance.Sides[cold].ChannelConstants[1],
                            chnlCombStruct.Performance.ChnlCombination.ChnlConstantNames[cold][1] }));
                }

                //  Q/Qmax
                System.Windows.Forms.ListViewItem.ListViewSubItem subItemQQmax = new
                    System.Windows.Forms.ListViewItem.ListViewSubItem(
                    lvi, NumberFormat2.FormatNumber(chnlCombStruct.Performance.LoadRatio,
                    System.Globalization.CultureInfo.CurrentUICulture.NumberFormat.PercentDecimalDigits,
                    System.Globalization.CultureInfo.CurrentUICulture.NumberFormat.PercentSymbol));

                // Each new row rewrites the column layout from its own spiral flag: spiral rows
                // drop the plate-oriented headers, reuse headerLimit and headerCheck with new text
                // and an 80-pixel width, and get dimension cells instead of factors and constants.
                if (chnlCombStruct.Specification.IsSpiral)
                {
                    this.ItemList.Columns.Remove(headerUnit);
                    this.ItemList.Columns.Remove(headerNote);
                    this.ItemList.Columns.Remove(flowColumn);
                    this.ItemList.Columns.Remove(headerTolerance);
                    this.ItemList.Columns.Remove(headerStatus);
                    this.headerLimit.Text = StringTable.GetText2(24199);
                    this.headerCheck.Text = StringTable.GetText2(24211);
                    this.headerLimit.Width = 80;
                    this.headerCheck.Width = 80;

                    // All spiral dimensions are converted to millimetres and shown with 2
                    // decimals, except length, which is converted to metres.
                    System.Windows.Forms.ListViewItem.ListViewSubItem subItemWidth = new
                        System.Windows.Forms.ListViewItem.ListViewSubItem(lvi, NumberFormat2.FormatNumber(
                            chnlCombStruct.Performance.Width.Convert(Measurements.LengthType.MilliMeter),
                            2, Measurements.Length.ToString(Measurements.LengthType.MilliMeter)));
                    System.Windows.Forms.ListViewItem.ListViewSubItem subItemLength = new
                        System.Windows.Forms.ListViewItem.ListViewSubItem(lvi, NumberFormat2.FormatNumber(
                            chnlCombStruct.Performance.Length.Convert(Measurements.LengthType.Meter),
                            2, Measurements.Length.ToString(Measurements.LengthType.Meter)));
                    System.Windows.Forms.ListViewItem.ListViewSubItem subItemDimensionA = new
                        System.Windows.Forms.ListViewItem.ListViewSubItem(lvi, NumberFormat2.FormatNumber(
                            chnlCombStruct.Performance.DimensionA.Convert(Measurements.LengthType.MilliMeter),
                            2, Measurements.Length.ToString(Measurements.LengthType.MilliMeter)));
                    System.Windows.Forms.ListViewItem.ListViewSubItem subItemDimensionB = new
                        System.Windows.Forms.ListViewItem.ListViewSubItem(lvi, NumberFormat2.FormatNumber(
                            chnlCombStruct.Performance.DimensionB.Convert(Measurements.LengthType.MilliMeter),
                            2, Measurements.Length.ToString(Measurements.LengthType.MilliMeter)));
                    System.Windows.Forms.ListViewItem.ListViewSubItem subItemDimensionC = new
                        System.Windows.Forms.ListViewItem.ListViewSubItem(lvi, NumberFormat2.FormatNumber(
                            chnlCombStruct.Performance.DimensionC.Convert(Measurements.LengthType.MilliMeter),
                            2, Measurements.Length.ToString(Measurements.LengthType.MilliMeter)));
                    System.Windows.Forms.ListViewItem.ListViewSubItem subItemDimensionD = new
                        System.Windows.Forms.ListViewItem.ListViewSubItem(lvi, NumberFormat2.FormatNumber(
                            chnlCombStruct.Performance.DimensionD.Convert(Measurements.LengthType.MilliMeter),
                            2, Measurements.Length.ToString(Measurements.LengthType.MilliMeter)));
                    System.Windows.Forms.ListViewItem.ListViewSubItem subItemThickness = new
                        System.Windows.Forms.ListViewItem.ListViewSubItem(lvi, NumberFormat2.FormatNumber(
                            chnlCombStruct.Unit.PlateThickness.Thickness.Convert(Measurements.LengthType.MilliMeter),
                            2, Measurements.Length.ToString(Measurements.LengthType.MilliMeter)));
                    System.Windows.Forms.ListViewItem.ListViewSubItem subItemDimensionE = new
                        System.Windows.Forms.ListViewItem.ListViewSubItem(lvi, NumberFormat2.FormatNumber(
                            chnlCombStruct.Performance.DimensionE.Convert(Measurements.LengthType.MilliMeter),
                            2, Measurements.Length.ToString(Measurements.LengthType.MilliMeter)));
                    System.Windows.Forms.ListViewItem.ListViewSubItem subItemDimensionF = new
                        System.Windows.Forms.ListViewItem.ListViewSubItem(lvi, NumberFormat2.FormatNumber(
                            chnlCombStruct.Performance.DimensionF.Convert(Measurements.LengthType.MilliMeter),
                            2, Measurements.Length.ToString(Measurements.LengthType.MilliMeter)));

                    // The AddRange order sets the cell order, which must match the order the
                    // update branch writes with its column counter: name, size, width, length,
                    // thickness, A to D, price, area, both pressure drops, load ratio, E and F.
                    lvi.SubItems.AddRange(new System.Windows.Forms.ListViewItem.ListViewSubItem[] {
                        subItemName, subItemSize, subItemWidth, subItemLength, subItemThickness,
                        subItemDimensionA, subItemDimensionB, subItemDimensionC, subItemDimensionD,
                        subItemPrice, subItemArea, subItemPressureDrop, subItemPressureDrop2, subItemQQmax,
                        subItemDimensionE, subItemDimensionF });
                }
                else
                {
                    // Non-spiral rows remove the spiral-only columns, and their cells follow the
                    // update branch order: name, size, plates, price, area, hot and cold pressure
                    // drop, hot and cold factors, hot and cold constants, load ratio.
                    this.ItemList.Columns.Remove(headerLimit);
                    this.ItemList.Columns.Remove(headerCheck);
                    this.ItemList.Columns.Remove(areaColumn);
                    this.ItemList.Columns.Remove(headerLimitType);
                    this.ItemList.Columns.Remove(headerLimitMin);
                    this.ItemList.Columns.Remove(headerLimitMax);
                    this.ItemList.Columns.Remove(flowColumnB);
                    this.ItemList.Columns.Remove(headerLimitStatus);
                    this.ItemList.Columns.Remove(headerLimitNote);

                    lvi.SubItems.AddRange(new System.Windows.Forms.ListViewItem.ListViewSubItem[] {
                        subItemName, subItemSize, subItemPlates, subItemPrice, subItemArea,
                        subItemPressureDrop, subItemPressureDrop2, subItemFactors, subItemFactors2,
                        subItemConstants, subItemConstants2, subItemQQmax });
                }
                // Appending at the end keeps the new row at index i, since all earlier positions
                // are already filled.
                this.ItemList.Items.Add(lvi);
            }

            // The state colour is recomputed on every pass, including reused rows whose data cells
            // were not rewritten.
            System.Windows.Forms.ListViewItem.ListViewSubItem subItemState = lvi.SubItems[0];
            // Red takes priority over yellow: a result with both a modular fitting message and a
            // pipe message is shown red, one with only pipe messages yellow, and one with neither
            // green.
            if (chnlCombStruct.Messages.Count(IsModularFittingMessage) > 0)
            {
                subItemState.BackColor = Color.Red;
            }
            else if (chnlCombStruct.Messages.Count(IsPipeMessage) > 0)
            {
                subItemState.BackColor = Color.Yellow;
            }
            else
            {
                subItemState.BackColor = Color.Green;
            }
        }

        // gridColumn is used as a row index to restore the selection. A value of 0, or one at or
        // past the row count, falls back to row 0; for example, gridColumn 3 with 2 rows selects
        // row 0.
        if (this.gridColumn != 0 && this.gridColumn < this.ItemList.Items.Count)
        {
            // If the target row is already selected, setting Selected again would not change
            // anything, so RefreshFittings is called directly; otherwise selecting the row is left
            // to the selection change handling.
            if (this.ItemList.Items[this.gridColumn].Selected)
            {
                this.RefreshFittings(null, EventArgs.Empty);
            }
            else
            {
                this.ItemList.Items[this.gridColumn].Selected = true;
            }
        }
        else if (this.ItemList.Items.Count > 0)
        {
            // Same rule for the first row: refresh directly when it is already selected, otherwise
            // select it. With an empty list neither branch runs and nothing is refreshed.
            if (this.ItemList.Items[0].Selected)
            {
                this.RefreshFittings(null, EventArgs.Empty);
            }
            else
            {
                this.ItemList.Items[0].Selected = true;
            }
        }
    }
    /// <summary>
    /// Walks a control tree and sets Enabled only on its leaves. Tab controls are entered page by
    /// page and other containers are entered through their children, but neither kind of container
    /// has its own Enabled changed.
    /// </summary>
    void SetEnabledRecursive(System.Windows.Forms.Control.ControlCollection ctrlCol, bool enabled)
    {
        foreach (System.Windows.Forms.Control ctrl in ctrlCol)
        {
            // For a TabControl, each page's controls are processed, and the TabControl and its
            // pages stay in their current enabled state.
            if (ctrl is System.Windows.Forms.TabControl)
            {
                foreach (System.Windows.Forms.TabPage page in (ctrl as System.Windows.Forms.TabControl).TabPages)
                {
                    this.SetEnabledRecursive(page.Controls, enabled);
                }
            }
            else if (ctrl.HasChildren && !(ctrl is ValidatedTextBox))
            {
                this.SetEnabledRecursive(ctrl.Controls, enabled);
            }
            else
            {
                ctrl.Enabled = enabled;
            }
        }
    }
    /// <summary>
    /// Returns the result stored in the Tag of the first selected row, or of row 0 when nothing is
    /// selected. With an empty list, indexing row 0 throws, and a Tag that is not a ModelOutput
    /// gives null.
    /// </summary>
    public ModelOutput GetSelectedItem()
    {
        if (this.ItemList.SelectedIndices.Count == 0)
        {
            return this.ItemList.Items[0].Tag as ModelOutput;
        }
        else
        {
            return this.ItemList.SelectedItems[0].Tag as ModelOutput;
        }
    }
    /// <summary>
    /// Forwards to the two-argument overload with true as the second argument.
    /// </summary>
    void RefreshSelected(ModelOutput ChnlViewResult)
    {
        this.RefreshSelected(ChnlViewResult, true);
    }
}
