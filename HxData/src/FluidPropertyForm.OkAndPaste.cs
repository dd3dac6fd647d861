/*
 * Validates the fluid property form when OK is pressed and handles paste and cut keys in its data
 * grids. OkButtonClicked checks the liquid, vapor and bulk tables in turn, then checks by the
 * selected phase, and closes the form only when every check passes. It stops at the first failed
 * check, shows a message and often switches to the tab at fault. OnGridKeyDown pastes clipboard
 * lines at the selection origin from TryGetSelectionOrigin. It uses TryParsePasteLine once to
 * count the new rows it needs and again to filter each line before writing cells.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Fluids;
using Measurements;
using CustomForms;
using CustomCommon;

public partial class FluidPropertyForm : CustomInputForm
{
	#region Event Handlers

	/// <summary>
	/// Each failed check shows a message and returns, which leaves the form open. Order matters
	/// because later checks assume earlier ones passed. For example, the quality loop relies on the
	/// duplicate check before it, so each quality is unique.
	/// </summary>
	private void OkButtonClicked(object sender, EventArgs e)
	{
		if (PendingColumnNames.Contains(fluidNameBox.Text.Trim()))
		{
			MessageBox.Show(StringTable.GetText2(19161), StringTable.GetText2(4272), MessageBoxButtons.OK, MessageBoxIcon.Hand);
			fluidNameBox.Focus();
			return;
		}

		// Count != 0 && Count < 2 matches exactly one point, which is refused. A table with two
		// points reaches the next line and needs the user's confirmation.
		if (liquidProperties.Count != 0 && liquidProperties.Count < 2)
		{
			MessageBox.Show(StringTable.GetText2(19191), StringTable.GetText2(4272), MessageBoxButtons.OK, MessageBoxIcon.Hand);
			return;
		}
		if (liquidProperties.Count != 0 && liquidProperties.Count < 3 && !ConfirmFewPoints(liquidProperties.Count))
		{
			return;
		}

		if (vaporProperties.Count != 0 && vaporProperties.Count < 2)
		{
			MessageBox.Show(StringTable.GetText2(19262), StringTable.GetText2(4272), MessageBoxButtons.OK, MessageBoxIcon.Hand);
			return;
		}
		if (vaporProperties.Count != 0 && vaporProperties.Count < 3 && !ConfirmFewPoints(vaporProperties.Count))
		{
			return;
		}

		if (bulkProperties.Count != 0 && bulkProperties.Count < 2)
		{
			MessageBox.Show(StringTable.GetText2(19332), StringTable.GetText2(4272), MessageBoxButtons.OK, MessageBoxIcon.Hand);
			return;
		}
		if (bulkProperties.Count != 0 && bulkProperties.Count < 3 && !ConfirmFewPoints(bulkProperties.Count))
		{
			return;
		}

		// The checks below run on the table lists of the built fluid, not on the form's own lists.
		CustomFluid fluid = BuildFluid();

		if (FluidState == FluidPhase.Liquid)
		{
			// The GroupBy is deferred and is only counted in the else branch. There, fewer groups
			// than rows means two rows share a temperature.
			var liquidGroups = fluid.LiquidProperties.GroupBy(p => p.Temperature);
			if (fluid.LiquidProperties.Count == 0)
			{
				// An empty liquid table with a name is filled from the Seldalix fluid matched by
				// IsSeldalixFluidNamed. First requires such a fluid to exist.
				if (fluidNameBox.Text != "")
				{
					List<SeldalixFluid> seldalixFluids = SeldalixFluid.GetFluids();
					CustomFluid likeFluid = CustomFluid.CreateLike(seldalixFluids.First(IsSeldalixFluidNamed), FluidPhase.Liquid, 10);
					ApplyFluid(likeFluid, true);
				}
				else
				{
					MessageBox.Show(StringTable.GetText2(19401), StringTable.GetText2(4272), MessageBoxButtons.OK, MessageBoxIcon.Hand);
					return;
				}
			}
			else if (liquidGroups.Count() != fluid.LiquidProperties.Count)
			{
				MessageBox.Show(StringTable.GetText2(19446), StringTable.GetText2(4272), MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return;
			}
		}
		else if (FluidState == FluidPhase.Vapor)
		{
			var vaporGroups = fluid.VaporProperties.GroupBy(p => p.Temperature);
			if (fluid.VaporProperties.Count == 0)
			{
				MessageBox.Show(StringTable.GetText2(19476), StringTable.GetText2(4272), MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return;
			}
			if (vaporGroups.Count() != fluid.VaporProperties.Count)
			{
				MessageBox.Show(StringTable.GetText2(19446), StringTable.GetText2(4272), MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return;
			}
		}
		else
		{
			// In two-phase mode the secondary pressure must be above zero absolute pascals. The
			// check runs before any table check.
			if (secondaryPressureInput.SelectedPressure.Convert(PressureType.PascalsAbsolute) <= 0d)
			{
				MessageBox.Show(StringTable.GetText2(19522), StringTable.GetText2(4272), MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return;
			}

			var temperatureGroups = fluid.LiquidProperties.GroupBy(p => p.Temperature);
			if (fluid.LiquidProperties.Count == 0)
			{
				MessageBox.Show(StringTable.GetText2(19401), StringTable.GetText2(4272), MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return;
			}
			if (temperatureGroups.Count() != fluid.LiquidProperties.Count)
			{
				MessageBox.Show(StringTable.GetText2(19574), StringTable.GetText2(4272), MessageBoxButtons.OK, MessageBoxIcon.Hand);
				conversionTabs.SelectedTab = liquidTab;
				return;
			}

			temperatureGroups = fluid.VaporProperties.GroupBy(p => p.Temperature);
			if (fluid.VaporProperties.Count == 0)
			{
				MessageBox.Show(StringTable.GetText2(19611), StringTable.GetText2(4272), MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return;
			}
			if (temperatureGroups.Count() != fluid.VaporProperties.Count)
			{
				MessageBox.Show(StringTable.GetText2(19655), StringTable.GetText2(4272), MessageBoxButtons.OK, MessageBoxIcon.Hand);
				conversionTabs.SelectedTab = vaporTab;
				return;
			}

			// The checks in this branch depend on how heat is released. A phase change needs a
			// specific heat and temperature, and both tables need a row at the phase-change
			// temperature.
			HeatReleaseKind heatRelease = GetSelectedHeatReleaseKind();
			if (heatRelease == HeatReleaseKind.PhaseChange)
			{
				if (specificHeatInput.SelectedMeasure.IsValueOpen || temperatureInput.SelectedTemperature.IsValueOpen)
				{
					MessageBox.Show(StringTable.GetText2(19691), StringTable.GetText2(4272), MessageBoxButtons.OK, MessageBoxIcon.Hand);
					conversionTabs.SelectedTab = bulkTab;
					return;
				}
				if (fluid.LiquidProperties.Count(p => p.Temperature.EqualsWithTolerance(fluid.PhaseChangeTemperature)) == 0)
				{
					MessageBox.Show(StringTable.GetText2(19762), StringTable.GetText2(4272), MessageBoxButtons.OK, MessageBoxIcon.Hand);
					conversionTabs.SelectedTab = liquidTab;
					return;
				}
				if (fluid.VaporProperties.Count(p => p.Temperature.EqualsWithTolerance(fluid.PhaseChangeTemperature)) == 0)
				{
					MessageBox.Show(StringTable.GetText2(19825), StringTable.GetText2(4272), MessageBoxButtons.OK, MessageBoxIcon.Hand);
					conversionTabs.SelectedTab = vaporTab;
					return;
				}
			}
			else
			{
				// Any kind other than phase change checks the bulk table. A mass-flow kind also
				// needs a mass-flow value first.
				if (heatRelease == HeatReleaseKind.MassFlow && massFlowInput.SelectedMassFlow.IsValueOpen)
				{
					MessageBox.Show(StringTable.GetText2(19887), StringTable.GetText2(4272), MessageBoxButtons.OK, MessageBoxIcon.Hand);
					conversionTabs.SelectedTab = bulkTab;
					massFlowInput.Focus();
					return;
				}

				var qualityGroups = fluid.BulkProperties.GroupBy(p => p.MassVaporQuality);
				// At least two bulk rows are needed because the quality range below is taken from
				// the minimum and maximum of these rows.
				if (fluid.BulkProperties.Count < 2)
				{
					MessageBox.Show(StringTable.GetText2(19916), StringTable.GetText2(4272), MessageBoxButtons.OK, MessageBoxIcon.Hand);
					return;
				}
				if (qualityGroups.Count() != fluid.BulkProperties.Count)
				{
					MessageBox.Show(StringTable.GetText2(19959), StringTable.GetText2(4272), MessageBoxButtons.OK, MessageBoxIcon.Hand);
					conversionTabs.SelectedTab = bulkTab;
					return;
				}

				// Each bulk row needs matching phase rows at its temperature, within tolerance.
				// Quality <= 1 needs a liquid row and quality >= 0 needs a vapor row. For example,
				// 0.5 needs both, 1.2 only vapor, and -0.1 only liquid.
				foreach (CustomBulkFluidProperty bulkProp in fluid.BulkProperties)
				{
					CustomBulkFluidProperty current = bulkProp;
					if (current.MassVaporQuality <= 1d)
					{
						if (fluid.LiquidProperties.Count(p => p.Temperature.EqualsWithTolerance(current.Temperature)) == 0)
						{
							MessageBox.Show(string.Format(StringTable.GetText2(19992), current.Temperature), StringTable.GetText2(4272), MessageBoxButtons.OK, MessageBoxIcon.Hand);
							conversionTabs.SelectedTab = liquidTab;
							return;
						}
					}
					if (current.MassVaporQuality >= 0d)
					{
						if (fluid.VaporProperties.Count(p => p.Temperature.EqualsWithTolerance(current.Temperature)) == 0)
						{
							MessageBox.Show(string.Format(StringTable.GetText2(20060), current.Temperature), StringTable.GetText2(4272), MessageBoxButtons.OK, MessageBoxIcon.Hand);
							conversionTabs.SelectedTab = vaporTab;
							return;
						}
					}
				}
			}
		}

		// For a single phase, passing validation is enough to close the form.
		if (FluidState == FluidPhase.Liquid || FluidState == FluidPhase.Vapor)
		{
			Close();
			return;
		}

		Temperature minQualityTemperature = new Temperature();
		Temperature maxQualityTemperature = new Temperature();
		HeatReleaseKind selectedKind = GetSelectedHeatReleaseKind();
		if (selectedKind == HeatReleaseKind.PhaseChange)
		{
			Close();
			return;
		}

		// The quality duplicate check has already passed, so exactly one row holds the minimum and
		// one holds the maximum. The loop picks up their temperatures.
		double minQuality = fluid.BulkProperties.Min(i => i.MassVaporQuality);
		double maxQuality = fluid.BulkProperties.Max(i => i.MassVaporQuality);
		foreach (CustomBulkFluidProperty bulkProp in fluid.BulkProperties)
		{
			minQualityTemperature = bulkProp.MassVaporQuality == minQuality ? bulkProp.Temperature : minQualityTemperature;
			maxQualityTemperature = bulkProp.MassVaporQuality == maxQuality ? bulkProp.Temperature : maxQualityTemperature;
		}

		// The lowest vapor temperature should match the temperature at minimum quality, and the
		// highest liquid temperature the one at maximum quality. These use != on Temperature
		// rather than EqualsWithTolerance.
		bool vaporMismatch = fluid.VaporProperties.Min(i => i.Temperature) != minQualityTemperature;
		bool liquidMismatch = fluid.LiquidProperties.Max(i => i.Temperature) != maxQualityTemperature;

		if (vaporMismatch || liquidMismatch)
		{
			// The settings dialog is modal. Choosing its default option keeps this form open; any
			// other choice falls through to Close.
			SettingsForm settingsForm = new SettingsForm(vaporMismatch, liquidMismatch);
			settingsForm.ShowDialog();
			if (settingsForm.DefaultOptionSelected)
			{
				return;
			}
		}

		Close();
	}

	/// <summary>
	/// Returns true without asking for zero or three or more points. For one or two points it asks,
	/// and only OK returns true.
	/// </summary>
	private bool ConfirmFewPoints(int count)
	{
		if (count != 0 && count < 3)
		{
			return MessageBox.Show(StringTable.GetText2(20127), StringTable.GetText2(4284), MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) == DialogResult.OK;
		}
		return true;
	}

	private void CancelButtonClicked(object sender, EventArgs e)
	{
		Close();
	}

	/// <summary>
	/// Ctrl+V pastes clipboard lines starting at the selection origin, and Ctrl+X cuts the selected
	/// whole rows. Other keys are ignored.
	/// </summary>
	private void OnGridKeyDown(object sender, KeyEventArgs e)
	{
		DataGridView grid = sender as DataGridView;

		if (e.Control && e.KeyCode == Keys.V)
		{
			string clipboardText = Clipboard.GetText();
			// Empty entries are dropped, so blank lines never take up a row.
			string[] lines = clipboardText.Split(new string[] { StringTable.GetText2(20403), StringTable.GetText2(20405) }, StringSplitOptions.RemoveEmptyEntries);

			int startRow;
			int startColumn;
			if (!TryGetSelectionOrigin(grid, out startRow, out startColumn))
			{
				MessageBox.Show(StringTable.GetText2(20407), StringTable.GetText2(20454), MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return;
			}

			int rowIndex = startRow;
			int columnIndex = startColumn;
			IBindingList list = grid.DataSource as IBindingList;

			// The first pass only counts lines. It tests each against row 0, so cell types come
			// from the first row. An extra row is counted when the current cell is the new-row
			// placeholder.
			if (list.AllowNew)
			{
				int rowsNeeded = 0;
				if (grid.CurrentCell.OwningRow.IsNewRow)
				{
					rowsNeeded = 1;
				}
				for (int lineIndex = 0; lineIndex < lines.Length; lineIndex++)
				{
					string line = lines[lineIndex];
					if (TryParsePasteLine(ref line, 0, columnIndex, grid))
					{
						rowsNeeded++;
					}
				}
				// Example: with 5 list items, a paste at row 3 and 4 valid lines, 4 + 3 - 5 = 2
				// rows are added.
				rowsNeeded = rowsNeeded + rowIndex - list.Count;
				if (rowsNeeded > 0)
				{
					// The grid is unbound while AddNew appends items to the list, then bound
					// again.
					grid.DataSource = null;
					for (int added = 0; added < rowsNeeded; added++)
					{
						list.AddNew();
					}
					grid.DataSource = list;
				}
			}

			// Lines that fail to parse, or that throw a FormatException while being written, do
			// not advance rowIndex. The next line then goes into the same row.
			for (int lineIndex = 0; lineIndex < lines.Length; lineIndex++)
			{
				string line = lines[lineIndex];
				if (line.StartsWith(StringTable.GetText2(2301)))
				{
					line = line.Remove(0, 1);
				}
				if (TryParsePasteLine(ref line, rowIndex, columnIndex, grid))
				{
					try
					{
						// The line now holds the values as rewritten by TryParsePasteLine, with
						// empty cells replaced by the column's null value.
						string[] cells = line.Split(new char[] { '\t' });
						for (int cellIndex = 0; cellIndex < cells.Length; cellIndex++)
						{
							// Values past the last grid column are dropped rather than wrapped
							// onto another row.
							if (columnIndex + cellIndex >= grid.ColumnCount)
							{
								break;
							}
							grid[columnIndex + cellIndex, rowIndex].Value = Convert.ChangeType(cells[cellIndex], grid[columnIndex + cellIndex, rowIndex].ValueType);
						}
						ValidateRowCells(rowIndex, grid);
						rowIndex++;
					}
					catch (FormatException)
					{
						grid.CancelEdit();
					}
				}
			}

			// Afterwards only the origin cell stays selected.
			grid.CurrentCell.Selected = false;
			grid[startColumn, startRow].Selected = true;
			return;
		}

		if (e.Control && e.KeyCode == Keys.X)
		{
			// Only whole selected rows are removed; cells selected on their own are copied but
			// keep their values. The new-row placeholder is never removed.
			DataObject content = grid.GetClipboardContent();
			if (content != null)
			{
				Clipboard.SetDataObject(content);
				foreach (DataGridViewRow row in grid.SelectedRows)
				{
					if (!row.IsNewRow)
					{
						grid.Rows.Remove(row);
					}
				}
			}
		}
	}

	#endregion Event Handlers

	#region Paste Helpers

	/// <summary>
	/// Selected cells take priority, then selected columns, then selected rows. The row and column
	/// are minimized separately, so they can come from different cells. For example, cells at row
	/// 3, column 2 and row 1, column 4 give origin row 1, column 2. Column selection sets row 0 and
	/// row selection sets column 0. Returns false when nothing is selected.
	/// </summary>
	private static bool TryGetSelectionOrigin(DataGridView grid, out int row, out int column)
	{
		row = int.MaxValue;
		column = int.MaxValue;

		if (grid.SelectedCells.Count > 0)
		{
			foreach (DataGridViewCell cell in grid.SelectedCells)
			{
				if (cell.RowIndex < row)
				{
					row = cell.RowIndex;
				}
				if (cell.ColumnIndex < column)
				{
					column = cell.ColumnIndex;
				}
			}
			return true;
		}

		if (grid.SelectedColumns.Count > 0)
		{
			row = 0;
			foreach (DataGridViewColumn selectedColumn in grid.SelectedColumns)
			{
				if (selectedColumn.Index < column)
				{
					column = selectedColumn.Index;
				}
			}
			return true;
		}

		if (grid.SelectedRows.Count > 0)
		{
			column = 0;
			foreach (DataGridViewRow selectedRow in grid.SelectedRows)
			{
				if (selectedRow.Index < row)
				{
					row = selectedRow.Index;
				}
			}
			return true;
		}

		return false;
	}

	/// <summary>
	/// Returns false when rowIndex is beyond the grid's rows, when the line is empty, or when any
	/// exception is caught. Because line is passed by ref, a leading prefix may already be removed
	/// when it returns false.
	/// </summary>
	private bool TryParsePasteLine(ref string line, int rowIndex, int columnIndex, DataGridView grid)
	{
		try
		{
			if (rowIndex >= grid.RowCount)
			{
				return false;
			}
			if (line.Length <= 0)
			{
				return false;
			}

			List<string> values = new List<string>();
			if (line.StartsWith(StringTable.GetText2(2301)))
			{
				line = line.Remove(0, 1);
			}
			string[] cells = line.Split(new char[] { '\t' });

			for (int cellIndex = 0; cellIndex < cells.GetLength(0); cellIndex++)
			{
				// Cells past the last column are left out, so the rewritten line holds only the
				// values that fit.
				if (columnIndex + cellIndex >= grid.ColumnCount)
				{
					break;
				}
				string value = cells[cellIndex];
				if (string.IsNullOrEmpty(cells[cellIndex]))
				{
					// An empty cell takes the column's DataSourceNullValue as text, so the
					// conversion below checks that value instead.
					value = Convert.ToString(grid.Columns[columnIndex + cellIndex].DefaultCellStyle.DataSourceNullValue);
				}
				// The converted value is discarded. The call only tests whether the text converts
				// to the cell's ValueType and throws if it does not.
				Convert.ChangeType(value, grid[columnIndex + cellIndex, rowIndex].ValueType);
				values.Add(value);
			}

			line = string.Join(StringTable.GetText2(2301), values.ToArray());
			return true;
		}
		catch
		{
		}
		return false;
	}

	#endregion Paste Helpers
}
