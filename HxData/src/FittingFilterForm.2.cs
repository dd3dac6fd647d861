/*
 * Fills a list view with one row per model output in the current session and keeps those rows in
 * step with it. Each row shows name, type, price, area, pressure drops and a percentage, plus
 * either pass and channel cells or size cells, chosen by the output's woc flag. RefreshModelList
 * reuses existing rows by index and rewrites them only when their output's weg changes. It then
 * appends rows for new outputs, trims surplus rows, colours each row's first cell from its wem
 * codes and selects a row. GetSelectedModel reads back the ModelOutput kept in a row's Tag, and
 * SetControlsEnabled walks nested controls to enable or disable them.
 */
using System.Linq;

public partial class FittingFilterForm : CustomForms.PersistStateForm {
	/// <summary>
	/// Returns the ModelOutput held in the Tag of the first selected row. When nothing is selected
	/// it falls back to row 0. The `as` cast yields null if a Tag holds some other type.
	/// </summary>
	public ModelOutput GetSelectedModel() {
		if (modelList.SelectedIndices.Count == 0) {
			return modelList.Items[0].Tag as ModelOutput;
		}
		return modelList.SelectedItems[0].Tag as ModelOutput;
	}
	/// <summary>
	/// Example: the list shows 5 rows and Session now holds 3 outputs. The trim loop drops rows 4
	/// and 5, and rows 1 to 3 are rewritten only where weg changed. With 7 outputs instead, rows 6
	/// and 7 are built and appended.
	/// </summary>
	private void RefreshModelList() {
		ExchangerModel currentModel = Document;
		// Without a Document or a Session this returns before any tab, column or row is touched.
		if (currentModel == null) {
			return;
		}
		MessageCollection outputs = Session;
		if (outputs == null) {
			return;
		}
		System.Windows.Forms.ListViewItem item;
		// Cells that are filled only inside conditional branches start as empty sub-items. C#
		// requires variables to be definitely assigned before the AddRange arrays below read them.
		System.Windows.Forms.ListViewItem.ListViewSubItem nameCell, typeCell, countCell = new System.Windows.Forms.ListViewItem.ListViewSubItem(), areaCell, hotDropCell, coldDropCell, hotValuesCell, coldValuesCell, hotChannelCell = new System.Windows.Forms.ListViewItem.ListViewSubItem(), coldChannelCell = new System.Windows.Forms.ListViewItem.ListViewSubItem(), percentCell, priceCell, sizeCell1 = new System.Windows.Forms.ListViewItem.ListViewSubItem(), sizeCell2 = new System.Windows.Forms.ListViewItem.ListViewSubItem(), sizeCell3 = new System.Windows.Forms.ListViewItem.ListViewSubItem(), sizeCell4 = new System.Windows.Forms.ListViewItem.ListViewSubItem(), sizeCell5 = new System.Windows.Forms.ListViewItem.ListViewSubItem(), sizeCell6 = new System.Windows.Forms.ListViewItem.ListViewSubItem(), plateThicknessCell = new System.Windows.Forms.ListViewItem.ListViewSubItem(), sizeCell7 = new System.Windows.Forms.ListViewItem.ListViewSubItem(), sizeCell8 = new System.Windows.Forms.ListViewItem.ListViewSubItem();
		var outputCount = Session.Count;
		// With no outputs, both the summary and options tabs are removed. Otherwise the first
		// output decides for the whole list: woc false removes summaryTab, and woz false removes
		// optionsTab. Nothing here adds a removed tab back.
		if (outputCount == 0) {
			mainTabs.TabPages.Remove(summaryTab);
			mainTabs.TabPages.Remove(optionsTab);
		} else {
			var firstOutput = Session[0];
			if (!firstOutput.Input.woc) {
				mainTabs.TabPages.Remove(summaryTab);
			}
			if (!firstOutput.Input.woz) {
				mainTabs.TabPages.Remove(optionsTab);
			}
		}
		// Rows are trimmed from the end, so each kept row's index still matches the Session index
		// the loop below uses.
		while (modelList.Items.Count > Session.Count) {
			modelList.Items.RemoveAt(modelList.Items.Count - 1);
		}
		listColumn12.Text = StringTable.tne(24367);
		// The currency is read once and applies to every price cell in this pass.
		var currency = AppSettings2.Currency;
		for (var index = 0; index < Session.Count; index++) {
			var output = Session[index];
			// A row already at this index is reused. Otherwise index equals the row count, and a
			// new row is appended, so rows stay in Session order.
			if (modelList.Items.Count >= index + 1) {
				item = modelList.Items[index];
				var existingId = (item.Tag as ModelOutput).weg;
				// Cell text is rewritten only when weg differs from that of the output stored in
				// the row. An unchanged row keeps its text, but its status colour is still reset
				// below.
				if (!existingId.Equals(output.weg)) {
					item.Tag = output;
					var textId = -28526;
					// Sub-item 0 is the status cell, so text cells start at 1, and column advances
					// once per cell written. The woc checks must skip exactly the cells the row
					// was built without, or later text lands in the wrong column.
					int column = 1;
					nameCell = item.SubItems[column++];
					nameCell.Text = output.Name;
					typeCell = item.SubItems[column++];
					textId += 52904;
					typeCell.Text = string.Format(StringTable.tne(textId), output.Performance.wab, output.Answer.__nd3bff2f46df9d97c71c9e1e2(ReportBuilder.ReportHeaderStyle == IxdeTec.OutputReport.HeaderFooterStyle.Dorrevia, ReportBuilder.ReportHeaderStyle == IxdeTec.OutputReport.HeaderFooterStyle.Cybera));
					// A count cell exists only in rows whose input has woc false.
					if (!output.Input.woc) {
						countCell = item.SubItems[column++];
						countCell.Text = System.Convert.ToString(output.Answer.vzb);
					}
					// Size cells exist only in woc rows. Here they take the position the pass and
					// channel cells hold in other rows.
					if (output.Input.woc) {
						sizeCell1 = item.SubItems[column++];
						sizeCell1.Text = NumberFormat2.FormatNumber(output.Performance.wac.Convert(Measurements.LengthType.MilliMeter), 2, Measurements.Measurement<Measurements.LengthType, Measurements.Length>.ToString(Measurements.LengthType.MilliMeter));
						sizeCell2 = item.SubItems[column++];
						sizeCell2.Text = NumberFormat2.FormatNumber(output.Performance.wad.Convert(Measurements.LengthType.Meter), 2, Measurements.Measurement<Measurements.LengthType, Measurements.Length>.ToString(Measurements.LengthType.Meter));
						plateThicknessCell = item.SubItems[column++];
						plateThicknessCell.Text = output.Answer.PlateThickness.Thickness.ToString();
						sizeCell3 = item.SubItems[column++];
						sizeCell3.Text = output.Performance.wag.ToString();
						sizeCell4 = item.SubItems[column++];
						sizeCell4.Text = output.Performance.wah.ToString();
						sizeCell5 = item.SubItems[column++];
						sizeCell5.Text = output.Performance.wai.ToString();
						sizeCell6 = item.SubItems[column++];
						sizeCell6.Text = output.Performance.waj.ToString();
					}
					priceCell = item.SubItems[column++];
					// The converted, rounded price is shown only when wlk is false and
					// ShowListPrice accepts the family code and price. In every other case, string
					// 24400 is shown instead.
					if (!document.wlk && ShowListPrice(output.Selection.ModelComb.Model.FamilyCode.Code, output.Answer.vze.vyz)) {
						priceCell.Text = string.Format(StringTable.tne(24388), CurrencyInfo.ConvertRoundedPriceTo(currency, output.Answer.vze.vyz, true), currency);
					} else {
						priceCell.Text = StringTable.tne(24400);
					}
					areaCell = item.SubItems[column++];
					areaCell.Text = NumberFormat2.FormatNumber(output.Performance.vzo.Convert(unitSystem.DefaultArea), 2, Measurements.Measurement<Measurements.AreaType, Measurements.Area>.ToString(unitSystem.DefaultArea));
					hotDropCell = item.SubItems[column++];
					// When the fluid on side wlr is flagged IsFluidHackSteam, the cell shows
					// string 24417 formatted with the pressure unit name instead of a converted
					// drop.
					if (document.SideInputs[document.wlr].Fluid.IsFluidHackSteam) {
						hotDropCell.Text = string.Format(StringTable.tne(24417), Measurements.Measurement<Measurements.PressureType, Measurements.Pressure>.ToString(unitSystem.DefaultPressureDrops));
					} else {
						hotDropCell.Text = NumberFormat2.FormatNumber(output.Performance.Sides[document.wlr].PressureDrop.Convert(unitSystem.DefaultPressureDrops), Measurements.Measurement<Measurements.PressureType, Measurements.Pressure>.ToString(unitSystem.DefaultPressureDrops));
					}
					coldDropCell = item.SubItems[column++];
					coldDropCell.Text = NumberFormat2.FormatNumber(output.Performance.Sides[document.wls].PressureDrop.Convert(unitSystem.DefaultPressureDrops), Measurements.Measurement<Measurements.PressureType, Measurements.Pressure>.ToString(unitSystem.DefaultPressureDrops));
					// Pass cells show the first two NoOfPasses entries of sides wlr and wls. They
					// are written only for non-woc rows.
					if (!output.Input.woc) {
						hotValuesCell = item.SubItems[column++];
						textId = -34705;
						textId += 59130;
						hotValuesCell.Text = string.Format(StringTable.tne(textId), output.Performance.Sides[document.wlr].NoOfPasses[0], output.Performance.Sides[document.wlr].NoOfPasses[1]);
						textId = -28688;
						coldValuesCell = item.SubItems[column++];
						textId += 53113;
						coldValuesCell.Text = string.Format(StringTable.tne(textId), output.Performance.Sides[document.wls].NoOfPasses[0], output.Performance.Sides[document.wls].NoOfPasses[1]);
					}
					if (!output.Input.woc) {
						// The Maxchanger family uses format 24433, and every other family uses
						// 24449. Both get the same four values: the side's two channel constants,
						// each followed by its name.
						if (output.Selection.ModelComb.Model.FamilyCode.Code == HxData.Model.FamilyCodes.Maxchanger) {
							hotChannelCell = item.SubItems[column++];
							hotChannelCell.Text = string.Format(StringTable.tne(24433), new object[] { output.Performance.Sides[document.wlr].ChannelConstants[0], output.Performance.ChnlCombination.ChnlConstantNames[document.wlr][0], output.Performance.Sides[document.wlr].ChannelConstants[1], output.Performance.ChnlCombination.ChnlConstantNames[document.wlr][1] });
							coldChannelCell = item.SubItems[column++];
							coldChannelCell.Text = string.Format(StringTable.tne(24433), new object[] { output.Performance.Sides[document.wls].ChannelConstants[0], output.Performance.ChnlCombination.ChnlConstantNames[document.wls][0], output.Performance.Sides[document.wls].ChannelConstants[1], output.Performance.ChnlCombination.ChnlConstantNames[document.wls][1] });
						} else {
							hotChannelCell = item.SubItems[column++];
							hotChannelCell.Text = string.Format(StringTable.tne(24449), new object[] { output.Performance.Sides[document.wlr].ChannelConstants[0], output.Performance.ChnlCombination.ChnlConstantNames[document.wlr][0], output.Performance.Sides[document.wlr].ChannelConstants[1], output.Performance.ChnlCombination.ChnlConstantNames[document.wlr][1] });
							coldChannelCell = item.SubItems[column++];
							coldChannelCell.Text = string.Format(StringTable.tne(24449), new object[] { output.Performance.Sides[document.wls].ChannelConstants[0], output.Performance.ChnlCombination.ChnlConstantNames[document.wls][0], output.Performance.Sides[document.wls].ChannelConstants[1], output.Performance.ChnlCombination.ChnlConstantNames[document.wls][1] });
						}
					}
					percentCell = item.SubItems[column++];
					// The percentage uses the current UI culture's percent decimal digits and
					// percent symbol.
					percentCell.Text = NumberFormat2.FormatNumber(output.Performance.vzu, System.Globalization.CultureInfo.CurrentUICulture.NumberFormat.PercentDecimalDigits, System.Globalization.CultureInfo.CurrentUICulture.NumberFormat.PercentSymbol);
					// These two size cells sit after the percent cell, matching the order of the
					// woc AddRange below.
					if (output.Input.woc) {
						sizeCell7 = item.SubItems[column++];
						sizeCell7.Text = output.Performance.wak.ToString();
						sizeCell8 = item.SubItems[column++];
						sizeCell8.Text = output.Performance.wal.ToString();
					}
				}
			} else {
				item = new System.Windows.Forms.ListViewItem();
				var textId = -34674;
				// This must be false for the BackColor set on sub-item 0 below to apply to that
				// cell alone. With true, the list view draws every cell in the item's own style.
				item.UseItemStyleForSubItems = false;
				item.Tag = output;
				// These constructors only create cells owned by the row. They are attached in a
				// fixed order by the AddRange below, after the auto-created sub-item 0.
				nameCell = new System.Windows.Forms.ListViewItem.ListViewSubItem(item, output.Name);
				textId += 59052;
				typeCell = new System.Windows.Forms.ListViewItem.ListViewSubItem(item, string.Format(StringTable.tne(textId), output.Performance.wab, output.Answer.__nd3bff2f46df9d97c71c9e1e2(ReportBuilder.ReportHeaderStyle == IxdeTec.OutputReport.HeaderFooterStyle.Dorrevia, ReportBuilder.ReportHeaderStyle == IxdeTec.OutputReport.HeaderFooterStyle.Cybera)));
				if (!output.Input.woc) {
					countCell = new System.Windows.Forms.ListViewItem.ListViewSubItem(item, System.Convert.ToString(output.Answer.vzb));
				}
				// The end result matches the update path. With wlk set, or when ShowListPrice
				// rejects the price, the cell shows string 24400.
				if (document.wlk) {
					priceCell = new System.Windows.Forms.ListViewItem.ListViewSubItem(item, StringTable.tne(24400));
				} else {
					priceCell = new System.Windows.Forms.ListViewItem.ListViewSubItem(item, string.Format(StringTable.tne(24388), CurrencyInfo.ConvertRoundedPriceTo(currency, output.Answer.vze.vyz, true), currency));
					if (!ShowListPrice(output.Selection.ModelComb.Model.FamilyCode.Code, output.Answer.vze.vyz)) {
						priceCell.Text = StringTable.tne(24400);
					}
				}
				areaCell = new System.Windows.Forms.ListViewItem.ListViewSubItem(item, NumberFormat2.FormatNumber(output.Performance.vzo.Convert(unitSystem.DefaultArea), 2, Measurements.Measurement<Measurements.AreaType, Measurements.Area>.ToString(unitSystem.DefaultArea)));
				// Unlike the update path, this reads the steam flag from the output's own Input
				// side inputs.
				if (output.Input.SideInputs[document.wlr].Fluid.IsFluidHackSteam) {
					hotDropCell = new System.Windows.Forms.ListViewItem.ListViewSubItem(item, string.Format(StringTable.tne(24417), Measurements.Measurement<Measurements.PressureType, Measurements.Pressure>.ToString(unitSystem.DefaultPressureDrops)));
				} else {
					hotDropCell = new System.Windows.Forms.ListViewItem.ListViewSubItem(item, NumberFormat2.FormatNumber(output.Performance.Sides[document.wlr].PressureDrop.Convert(unitSystem.DefaultPressureDrops), Measurements.Measurement<Measurements.PressureType, Measurements.Pressure>.ToString(unitSystem.DefaultPressureDrops)));
				}
				// The pass cells are built for every output, but they are added to the row only in
				// the non-woc layout.
				hotValuesCell = new System.Windows.Forms.ListViewItem.ListViewSubItem(item, string.Format(StringTable.tne(24425), output.Performance.Sides[document.wlr].NoOfPasses[0], output.Performance.Sides[document.wlr].NoOfPasses[1]));
				if (!output.Input.woc) {
					if (output.Selection.ModelComb.Model.FamilyCode.Code == HxData.Model.FamilyCodes.Maxchanger) {
						hotChannelCell = new System.Windows.Forms.ListViewItem.ListViewSubItem(item, string.Format(StringTable.tne(24433), new object[] { output.Performance.Sides[document.wlr].ChannelConstants[0], output.Performance.ChnlCombination.ChnlConstantNames[document.wlr][0], output.Performance.Sides[document.wlr].ChannelConstants[1], output.Performance.ChnlCombination.ChnlConstantNames[document.wlr][1] }));
					} else {
						hotChannelCell = new System.Windows.Forms.ListViewItem.ListViewSubItem(item, string.Format(StringTable.tne(24449), new object[] { output.Performance.Sides[document.wlr].ChannelConstants[0], output.Performance.ChnlCombination.ChnlConstantNames[document.wlr][0], output.Performance.Sides[document.wlr].ChannelConstants[1], output.Performance.ChnlCombination.ChnlConstantNames[document.wlr][1] }));
					}
				}
				coldDropCell = new System.Windows.Forms.ListViewItem.ListViewSubItem(item, NumberFormat2.FormatNumber(output.Performance.Sides[document.wls].PressureDrop.Convert(unitSystem.DefaultPressureDrops), Measurements.Measurement<Measurements.PressureType, Measurements.Pressure>.ToString(unitSystem.DefaultPressureDrops)));
				textId = -25313;
				textId += 49738;
				coldValuesCell = new System.Windows.Forms.ListViewItem.ListViewSubItem(item, string.Format(StringTable.tne(textId), output.Performance.Sides[document.wls].NoOfPasses[0], output.Performance.Sides[document.wls].NoOfPasses[1]));
				if (!output.Input.woc) {
					if (output.Selection.ModelComb.Model.FamilyCode.Code == HxData.Model.FamilyCodes.Maxchanger) {
						coldChannelCell = new System.Windows.Forms.ListViewItem.ListViewSubItem(item, string.Format(StringTable.tne(24433), new object[] { output.Performance.Sides[document.wls].ChannelConstants[0], output.Performance.ChnlCombination.ChnlConstantNames[document.wls][0], output.Performance.Sides[document.wls].ChannelConstants[1], output.Performance.ChnlCombination.ChnlConstantNames[document.wls][1] }));
					} else {
						coldChannelCell = new System.Windows.Forms.ListViewItem.ListViewSubItem(item, string.Format(StringTable.tne(24449), new object[] { output.Performance.Sides[document.wls].ChannelConstants[0], output.Performance.ChnlCombination.ChnlConstantNames[document.wls][0], output.Performance.Sides[document.wls].ChannelConstants[1], output.Performance.ChnlCombination.ChnlConstantNames[document.wls][1] }));
					}
				}
				percentCell = new System.Windows.Forms.ListViewItem.ListViewSubItem(item, NumberFormat2.FormatNumber(output.Performance.vzu, System.Globalization.CultureInfo.CurrentUICulture.NumberFormat.PercentDecimalDigits, System.Globalization.CultureInfo.CurrentUICulture.NumberFormat.PercentSymbol));
				// For a woc output, five columns are removed, and the flow and nozzle columns are
				// retitled and widened to 80 pixels. Eight sizes are formatted with two decimals:
				// seven in millimetres and the second one in metres.
				if (output.Input.woc) {
					modelList.Columns.Remove(listColumn3);
					modelList.Columns.Remove(heightColumn);
					modelList.Columns.Remove(depthColumn);
					modelList.Columns.Remove(listColumn7);
					modelList.Columns.Remove(lengthColumn);
					flowColumn.Text = StringTable.tne(24463);
					nozzleColumn2.Text = StringTable.tne(24475);
					flowColumn.Width = 80;
					nozzleColumn2.Width = 80;
					sizeCell1 = new System.Windows.Forms.ListViewItem.ListViewSubItem(item, NumberFormat2.FormatNumber(output.Performance.wac.Convert(Measurements.LengthType.MilliMeter), 2, Measurements.Measurement<Measurements.LengthType, Measurements.Length>.ToString(Measurements.LengthType.MilliMeter)));
					sizeCell2 = new System.Windows.Forms.ListViewItem.ListViewSubItem(item, NumberFormat2.FormatNumber(output.Performance.wad.Convert(Measurements.LengthType.Meter), 2, Measurements.Measurement<Measurements.LengthType, Measurements.Length>.ToString(Measurements.LengthType.Meter)));
					sizeCell3 = new System.Windows.Forms.ListViewItem.ListViewSubItem(item, NumberFormat2.FormatNumber(output.Performance.wag.Convert(Measurements.LengthType.MilliMeter), 2, Measurements.Measurement<Measurements.LengthType, Measurements.Length>.ToString(Measurements.LengthType.MilliMeter)));
					sizeCell4 = new System.Windows.Forms.ListViewItem.ListViewSubItem(item, NumberFormat2.FormatNumber(output.Performance.wah.Convert(Measurements.LengthType.MilliMeter), 2, Measurements.Measurement<Measurements.LengthType, Measurements.Length>.ToString(Measurements.LengthType.MilliMeter)));
					sizeCell5 = new System.Windows.Forms.ListViewItem.ListViewSubItem(item, NumberFormat2.FormatNumber(output.Performance.wai.Convert(Measurements.LengthType.MilliMeter), 2, Measurements.Measurement<Measurements.LengthType, Measurements.Length>.ToString(Measurements.LengthType.MilliMeter)));
					sizeCell6 = new System.Windows.Forms.ListViewItem.ListViewSubItem(item, NumberFormat2.FormatNumber(output.Performance.waj.Convert(Measurements.LengthType.MilliMeter), 2, Measurements.Measurement<Measurements.LengthType, Measurements.Length>.ToString(Measurements.LengthType.MilliMeter)));
					plateThicknessCell = new System.Windows.Forms.ListViewItem.ListViewSubItem(item, NumberFormat2.FormatNumber(output.Answer.PlateThickness.Thickness.Convert(Measurements.LengthType.MilliMeter), 2, Measurements.Measurement<Measurements.LengthType, Measurements.Length>.ToString(Measurements.LengthType.MilliMeter)));
					sizeCell7 = new System.Windows.Forms.ListViewItem.ListViewSubItem(item, NumberFormat2.FormatNumber(output.Performance.wak.Convert(Measurements.LengthType.MilliMeter), 2, Measurements.Measurement<Measurements.LengthType, Measurements.Length>.ToString(Measurements.LengthType.MilliMeter)));
					sizeCell8 = new System.Windows.Forms.ListViewItem.ListViewSubItem(item, NumberFormat2.FormatNumber(output.Performance.wal.Convert(Measurements.LengthType.MilliMeter), 2, Measurements.Measurement<Measurements.LengthType, Measurements.Length>.ToString(Measurements.LengthType.MilliMeter)));
					// This order defines the woc row layout: name, type, two sizes, plate
					// thickness, four sizes, price, area, both drops, percent, then two sizes. The
					// in-place update walks the same sequence.
					item.SubItems.AddRange(new System.Windows.Forms.ListViewItem.ListViewSubItem[] { nameCell, typeCell, sizeCell1, sizeCell2, plateThicknessCell, sizeCell3, sizeCell4, sizeCell5, sizeCell6, priceCell, areaCell, hotDropCell, coldDropCell, percentCell, sizeCell7, sizeCell8 });
				} else {
					// For a non-woc output, the nine columns used only by the other layout are
					// removed.
					modelList.Columns.Remove(flowColumn);
					modelList.Columns.Remove(nozzleColumn2);
					modelList.Columns.Remove(summaryColumn1);
					modelList.Columns.Remove(pressureColumn);
					modelList.Columns.Remove(humidityColumn);
					modelList.Columns.Remove(capacityColumn);
					modelList.Columns.Remove(outletColumn);
					modelList.Columns.Remove(inletColumn);
					modelList.Columns.Remove(notesColumn2);
					// This order defines the non-woc row layout: name, type, count, price, area,
					// both drops, both pass cells, both channel cells, then percent.
					item.SubItems.AddRange(new System.Windows.Forms.ListViewItem.ListViewSubItem[] { nameCell, typeCell, countCell, priceCell, areaCell, hotDropCell, coldDropCell, hotValuesCell, coldValuesCell, hotChannelCell, coldChannelCell, percentCell });
				}
				modelList.Items.Add(item);
			}
			// The status colour is set on every row, reused or new. Red wins if any wem entry
			// matches IsCodeTen, then yellow for any IsCodeFive match, else green. For example, a
			// wem holding one code-five and one code-ten entry gives red.
			var statusCell = item.SubItems[0];
			if (output.wem.Count(IsCodeTen) > 0) {
				statusCell.BackColor = System.Drawing.Color.Red;
			} else if (output.wem.Count(IsCodeFive) > 0) {
				statusCell.BackColor = System.Drawing.Color.Yellow;
			} else {
				statusCell.BackColor = System.Drawing.Color.Green;
			}
		}
		// Row hit is selected when it is nonzero and in range; otherwise row 0 is selected.
		// Setting Selected on an unselected row raises the list view's selection change. An
		// already selected row raises none, so RefreshView is called directly to update the view.
		// An empty list selects nothing.
		if (hit != 0 && hit < modelList.Items.Count) {
			if (!modelList.Items[hit].Selected) {
				modelList.Items[hit].Selected = true;
			} else {
				RefreshView(null, System.EventArgs.Empty);
			}
		} else {
			if (modelList.Items.Count > 0) {
				if (!modelList.Items[0].Selected) {
					modelList.Items[0].Selected = true;
				} else {
					RefreshView(null, System.EventArgs.Empty);
				}
			}
		}
		// The value read here from Document.woz is not used anywhere in the method.
		var optionsEnabled = Document.woz;
	}
	/// <summary>
	/// This recurses through nested controls. A tab control is entered page by page and never
	/// disabled itself. Any other control with children is entered unless it is a ControlBase,
	/// which is treated as a single leaf. Only leaves get Enabled set, so a container keeps its own
	/// Enabled value.
	/// </summary>
	private void SetControlsEnabled(System.Windows.Forms.Control.ControlCollection controls, bool enabled) {
		foreach (System.Windows.Forms.Control control in controls) {
			if (control is System.Windows.Forms.TabControl) {
				foreach (System.Windows.Forms.TabPage page in (control as System.Windows.Forms.TabControl).TabPages) {
					SetControlsEnabled(page.Controls, enabled);
				}
				// This skips the Enabled assignment for the tab control itself.
				continue;
			}
			if ((control.HasChildren) && (!(control is ControlBase))) {
				SetControlsEnabled(control.Controls, enabled);
				continue;
			}
			control.Enabled = enabled;
		}
	}
	/// <summary>
	/// This overload passes true as the second argument to the two-argument PopulateFromModel.
	/// </summary>
	private void PopulateFromModel(ModelOutput model) {
		PopulateFromModel(model, true);
	}
}
