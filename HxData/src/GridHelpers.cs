/*
 * Grid and data-table helpers for unit handling and WinForms grids. They forward nozzle sizes to a
 * millimetre conversion, reorder a DataTable's rows, and turn serialized text into one of three
 * custom unit-system types. They also build bound grid columns and give display names for recall
 * versions.
 */
using System.Data;
using Measurements;
using IxdeTec;
using Measurements.UnitSystems;

public static class GridHelpers
{

	public static float GetNozzleSize(string nozzleSize)
	{
		return Length.GetNozzleSizeInMM(nozzleSize);
	}

	/// <summary>
	/// Despite the name, no rows are dropped, because the filter passed to Select is null. The rows
	/// are copied in sortExpression order into an empty clone. Then the original's rows are cleared
	/// and the copies merged back, so the same table object ends up reordered.
	/// </summary>
	public static void FilterRows(DataTable table, string sortExpression)
	{
		DataTable sortedTable = table.Clone();
		int count = table.Rows.Count;
		DataRow[] rows = table.Select(null, sortExpression);
		for (int i = 0; i < rows.Length; i++)
		{
			object[] rowData = new object[table.Columns.Count];
			for (int j = 0; j < table.Columns.Count; j++)
			{
				rowData[j] = rows[i][j];
			}
			DataRow new_row = sortedTable.NewRow();
			new_row.ItemArray = rowData;
			sortedTable.Rows.Add(new_row);
		}
		table.Rows.Clear();
		table.Merge(sortedTable);
	}

	/// <summary>
	/// Each type is tried in turn and the first whose check accepts the data wins, so this order
	/// decides which type is built. When none match, null is returned.
	/// </summary>
	public static UnitSystem DeserializeUnitSystem(string serializedData)
	{
		if (CustomUnitSystem.CanDeserialize<CustomUnitSystem>(serializedData))
			return CustomUnitSystem.Deserialize<CustomUnitSystem>(serializedData);
		if (CustomUnitSystem.CanDeserialize<CustomInputUnitSystem>(serializedData))
			return CustomUnitSystem.Deserialize<CustomInputUnitSystem>(serializedData);
		if (CustomUnitSystem.CanDeserialize<CustomOutputUnitSystem>(serializedData))
			return CustomUnitSystem.Deserialize<CustomOutputUnitSystem>(serializedData);
		return null;
	}

	#region DataGridView Helpers

	public static System.Windows.Forms.DataGridViewTextBoxColumn CreateTextColumn(string name, string headerText, bool isVisible, string format)
	{
		return CreateTextColumn(name, headerText, isVisible, format, true);
	}

	/// <summary>
	/// The column's Name gets the ".Id" suffix while DataPropertyName binds to the bare name.
	/// Skipping format when it is null or empty keeps the default cell format.
	/// </summary>
	public static System.Windows.Forms.DataGridViewTextBoxColumn CreateTextColumn(string name, string headerText, bool isVisible, string format, bool readOnly)
	{
		System.Windows.Forms.DataGridViewTextBoxColumn textBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
		textBoxColumn.Name = WithSuffix(name);
		textBoxColumn.HeaderText = headerText;
		textBoxColumn.Visible = isVisible;
		textBoxColumn.ReadOnly = readOnly;
		textBoxColumn.DataPropertyName = name;
		if (!string.IsNullOrEmpty(format))
			textBoxColumn.DefaultCellStyle.Format = format;
		return textBoxColumn;
	}

	public static System.Windows.Forms.DataGridViewComboBoxColumn CreateComboColumn(string name, string headerText, string displayMember, string valueMember, object dataSource)
	{
		System.Windows.Forms.DataGridViewComboBoxColumn comboBoxColumn = new System.Windows.Forms.DataGridViewComboBoxColumn();
		comboBoxColumn.DataPropertyName = name;
		comboBoxColumn.HeaderText = headerText;
		comboBoxColumn.DisplayMember = displayMember;
		comboBoxColumn.ValueMember = valueMember;
		comboBoxColumn.DataSource = dataSource;
		return comboBoxColumn;
	}

	public static string WithSuffix(string name)
	{
		return name + ".Id";
	}

	#endregion

	/// <summary>
	/// Only the two Conductor values get friendly labels; any other value falls back to its enum
	/// name.
	/// </summary>
	internal static string VersionName(this RecallVersion v)
	{
		switch (v)
		{
			case RecallVersion.ConductorII: return "Recall II";
			case RecallVersion.ConductorIII: return "Recall III";
			default: return v.ToString();
		}
	}

}
