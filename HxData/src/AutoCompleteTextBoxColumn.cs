using System;
using System.Windows.Forms;

/// <summary>
/// A grid text column whose editing box can suggest completions (the composition grid of
/// FluidInputForm hands the box its suggestion list when editing starts).
/// </summary>
public class AutoCompleteTextBoxColumn : DataGridViewTextBoxColumn
{
    private int candidateIndex;

    public AutoCompleteTextBoxColumn()
    {
        CellTemplate = new AutoCompleteTextBoxCell();
    }

    /// <summary>How the editing box completes what is typed; None leaves it a plain box.</summary>
    public AutoCompleteMode CompletionMode { get; set; }

    /// <summary>Left or Right: the side the editing box aligns its text to.</summary>
    public Alignment2 TextBoxStyle { get; set; }

    /// <summary>
    /// The decimal places the column's numbers show when it has no format of its own.
    /// </summary>
    public int CandidateIndex
    {
        get { return candidateIndex; }
        set
        {
            candidateIndex = value;
            if (string.IsNullOrEmpty(DefaultCellStyle.Format))
                DefaultCellStyle.Format = "F" + value;
        }
    }

    public override object Clone()
    {
        AutoCompleteTextBoxColumn column = (AutoCompleteTextBoxColumn)base.Clone();
        column.CompletionMode = CompletionMode;
        column.TextBoxStyle = TextBoxStyle;
        column.candidateIndex = candidateIndex;
        return column;
    }

    private sealed class AutoCompleteTextBoxCell : DataGridViewTextBoxCell
    {
        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
            TextBox box = DataGridView.EditingControl as TextBox;
            AutoCompleteTextBoxColumn column = OwningColumn as AutoCompleteTextBoxColumn;
            if (box == null || column == null)
                return;
            box.AutoCompleteMode = column.CompletionMode;
            box.TextAlign = column.TextBoxStyle == Alignment2.Right ? HorizontalAlignment.Right : HorizontalAlignment.Left;
        }
    }
}
