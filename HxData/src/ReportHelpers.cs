/*
 * Static helpers for reports and grids: nozzle size strings to millimetres, reordering DataTable
 * rows in place, loading a unit system file as the first of three types that accepts it, building
 * DataGridView columns, and display names for RecallVersion. Text columns are named through
 * WithSuffix, so lookups by name must apply the same suffix.
 */
using System.Linq;
using System.Data;
using System.Windows.Forms;
using IxdeTec;
using Measurements.UnitSystems;

public static class ReportHelpers
{
    public static float NozzleSize(string size)
    {
        // Narrows the millimetre value from GetNozzleSizeInMM to float.
        return (float)Measurements.Length.GetNozzleSizeInMM(size);
    }

    public static void SortTable(DataTable dt, string sort)
    {
        // Clone copies only the schema, so new_dt starts empty with the same columns.
        DataTable new_dt = dt.Clone();
        // A null filter selects every row, ordered by the sort expression, e.g. "Name ASC".
        DataRow[] sorted_rows = dt.Select(null, sort);
        int rowCount = sorted_rows.Length;
        int rowIndex = 0;
        while (rowIndex < rowCount)
        {
            object[] rowValues = new object[dt.Columns.Count];
            for (int colIndex = 0; colIndex < dt.Columns.Count; colIndex++)
            {
                rowValues[colIndex] = sorted_rows[rowIndex][colIndex];
            }
            DataRow row = new_dt.NewRow();
            row.ItemArray = rowValues;
            new_dt.Rows.Add(row);
            rowIndex++;
        }
        // The original rows are cleared and the sorted copies merged back, so the caller's
        // DataTable object stays the same but holds its rows in sorted order.
        dt.Rows.Clear();
        dt.Merge(new_dt);
    }

    public static UnitSystem LoadUnitSystem(string path)
    {
        // Tried in order CustomUnitSystem, CustomInputUnitSystem, CustomOutputUnitSystem; the
        // first that can deserialize the file wins, and null is returned when none can.
        if (CustomUnitSystem.CanDeserialize<CustomUnitSystem>(path))
            return CustomUnitSystem.Deserialize<CustomUnitSystem>(path);
        else if (CustomUnitSystem.CanDeserialize<CustomInputUnitSystem>(path))
            return CustomUnitSystem.Deserialize<CustomInputUnitSystem>(path);
        else if (CustomUnitSystem.CanDeserialize<CustomOutputUnitSystem>(path))
            return CustomUnitSystem.Deserialize<CustomOutputUnitSystem>(path);
        else
            return null;
    }

    public static DataGridViewTextBoxColumn CreateTextColumn
        (string dataPropertyName, string headerText, bool visible, string format)
    {
        // Shorthand that makes the column read-only.
        return CreateTextColumn(dataPropertyName, headerText, visible, format, true);
    }

    public static DataGridViewTextBoxColumn CreateTextColumn
        (string dataPropertyName, string headerText, bool visible, string format, bool readOnly)
    {
        DataGridViewTextBoxColumn columnText = new DataGridViewTextBoxColumn();
        columnText.DataPropertyName = dataPropertyName;
        columnText.HeaderText = headerText;
        columnText.Name = WithSuffix(dataPropertyName);
        columnText.Visible = visible;
        columnText.ReadOnly = readOnly;
        // A null or empty format leaves the cell style's default formatting untouched.
        if (!string.IsNullOrEmpty(format)) columnText.DefaultCellStyle.Format = format;
        return columnText;
    }

    public static DataGridViewComboBoxColumn CreateComboColumn
        (string dataPropertyName, string headerText, string displayMember, string valueMember, object source)
    {
        DataGridViewComboBoxColumn column = new DataGridViewComboBoxColumn();
        column.DataPropertyName = dataPropertyName;
        column.HeaderText = headerText;
        column.ValueMember = valueMember;
        column.DisplayMember = displayMember;
        column.DataSource = source;
        return column;
    }

    public static string WithSuffix(string columnName)
    {
        return columnName + ".text";
    }

    internal static string ToDisplayName(this RecallVersion version)
    {
        // The two Conductor versions get text from the string table; any other value falls back to
        // its enum name.
        switch (version)
        {
            case RecallVersion.ConductorII:
                return StringTable.GetText2(62520);
            case RecallVersion.ConductorIII:
                return StringTable.GetText2(15290);
            default:
                return version.ToString();
        }
    }
}
