using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

public class ResultsGridForm : Form
{
	private IContainer components;
	private DataGridView resultsGrid;
	private int selectedColumnIndex;

	public ResultsGridForm()
	{
		InitializeComponent();
	}

	static ResultsGridForm()
	{
		Bootstrapper.Initialize();
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		resultsGrid = new DataGridView();
		((ISupportInitialize)resultsGrid).BeginInit();
		SuspendLayout();
		resultsGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
		resultsGrid.Location = new Point(3, 3);
		resultsGrid.Name = StringTable.GetText2(99599);
		resultsGrid.ReadOnly = true;
		resultsGrid.RowHeadersWidth = 120;
		resultsGrid.Size = new Size(620, 173);
		resultsGrid.TabIndex = 0;
		resultsGrid.CellDoubleClick += OnCellDoubleClick;
		AutoScaleDimensions = new SizeF(6f, 13f);
		AutoScaleMode = AutoScaleMode.Font;
		ClientSize = new Size(605, 147);
		Controls.Add(resultsGrid);
		FormBorderStyle = FormBorderStyle.FixedSingle;
		Name = StringTable.GetText2(99619);
		StartPosition = FormStartPosition.CenterParent;
		Text = StringTable.GetText2(99638);
		((ISupportInitialize)resultsGrid).EndInit();
		ResumeLayout(false);
	}

	public int SelectedColumnIndex
	{
		get
		{
			return selectedColumnIndex;
		}
	}

	public void SetRowHeaders()
	{
		resultsGrid.Rows.Add(5);
		resultsGrid.Rows[0].HeaderCell.Value = StringTable.GetText2(6073);
		resultsGrid.Rows[1].HeaderCell.Value = StringTable.GetText2(33869);
		resultsGrid.Rows[2].HeaderCell.Value = StringTable.GetText2(33880);
		resultsGrid.Rows[3].HeaderCell.Value = StringTable.GetText2(33892);
		resultsGrid.Rows[4].HeaderCell.Value = StringTable.GetText2(33905);
	}

	public void AddColumn(int columnIndex, string row0, string row1Left, string row1Right, string row2Left, string row2Right, string row3Left, string row3Right, string row4Left, string row4Right, string row3LeftSuffix, string row3RightSuffix, string row4LeftSuffix, string row4RightSuffix, string headerText)
	{
		resultsGrid.Columns.Add(StringTable.GetText2(18544) + columnIndex, headerText);
		if (columnIndex == 0)
		{
			SetRowHeaders();
		}
		resultsGrid[resultsGrid.Columns.Count - 1, 0].Value = row0;
		resultsGrid[resultsGrid.Columns.Count - 1, 1].Value = row1Left + StringTable.GetText2(13274) + row1Right;
		resultsGrid[resultsGrid.Columns.Count - 1, 2].Value = row2Left + StringTable.GetText2(13274) + row2Right;
		resultsGrid[resultsGrid.Columns.Count - 1, 3].Value = row3Left + row3LeftSuffix + StringTable.GetText2(13274) + row3Right + row3RightSuffix;
		resultsGrid[resultsGrid.Columns.Count - 1, 4].Value = row4Left + row4LeftSuffix + StringTable.GetText2(13274) + row4Right + row4RightSuffix;
		resultsGrid.Columns[columnIndex].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
	}

	public void OnCellDoubleClick(object sender, DataGridViewCellEventArgs e)
	{
		int columnIndex = e.ColumnIndex;
		if (columnIndex >= 0)
		{
			selectedColumnIndex = e.ColumnIndex;
			Close();
		}
	}

	protected override void OnLoad(EventArgs e)
	{
		base.OnLoad(e);
		MinimizeBox = false;
		MaximizeBox = false;
		MaximumSize = Size;
		MinimumSize = Size;
		SizeGripStyle = SizeGripStyle.Hide;
	}
}
