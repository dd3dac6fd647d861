using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

public class MainForm : Form
{
    private int selectedColumn;
    private IContainer components;
    private DataGridView dataGridView;

    static MainForm()
    {
        CachedAssemblyResolver.RegisterResolver();
    }

    public MainForm()
    {
        InitializeComponent();
    }

    public int SelectedColumn
    {
        get { return selectedColumn; }
    }

    public void PopulateRowHeaders()
    {
        dataGridView.Rows.Add(5);
        dataGridView.Rows[0].HeaderCell.Value = StringTable.tne(5963);
        dataGridView.Rows[1].HeaderCell.Value = StringTable.tne(34242);
        dataGridView.Rows[2].HeaderCell.Value = StringTable.tne(34253);
        dataGridView.Rows[3].HeaderCell.Value = StringTable.tne(34265);
        dataGridView.Rows[4].HeaderCell.Value = StringTable.tne(34278);
    }

    public void AddColumn(int index, string row0, string row1Left, string row1Right, string row2Left, string row2Right,
        string row3Left, string row3Right, string row4Left, string row4Right, string row3LeftSuffix, string row3RightSuffix,
        string row4LeftSuffix, string row4RightSuffix, string headerText)
    {
        dataGridView.Columns.Add(StringTable.tne(18808) + index, headerText);
        if (index == 0)
        {
            PopulateRowHeaders();
        }

        int lastColumn = dataGridView.Columns.Count - 1;
        dataGridView[lastColumn, 0].Value = row0;
        dataGridView[lastColumn, 1].Value = row1Left + StringTable.tne(13253) + row1Right;
        dataGridView[lastColumn, 2].Value = row2Left + StringTable.tne(13253) + row2Right;
        dataGridView[lastColumn, 3].Value = row3Left + row3LeftSuffix + StringTable.tne(13253) + row3Right + row3RightSuffix;
        dataGridView[lastColumn, 4].Value = row4Left + row4LeftSuffix + StringTable.tne(13253) + row4Right + row4RightSuffix;
        dataGridView.Columns[index].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
    }

    public void GridCellDoubleClick(object sender, DataGridViewCellEventArgs e)
    {
        if (e.ColumnIndex < 0)
        {
            return;
        }

        selectedColumn = e.ColumnIndex;
        Close();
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
        dataGridView = new DataGridView();
        ((ISupportInitialize)dataGridView).BeginInit();
        SuspendLayout();
        // 
        // dataGridView
        // 
        dataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        dataGridView.Location = new Point(3, 3);
        dataGridView.Name = StringTable.tne(101056);
        dataGridView.ReadOnly = true;
        dataGridView.RowHeadersWidth = 120;
        dataGridView.Size = new Size(620, 173);
        dataGridView.TabIndex = 0;
        dataGridView.CellDoubleClick += new DataGridViewCellEventHandler(GridCellDoubleClick);
        // 
        // MainForm
        // 
        AutoScaleDimensions = new SizeF(6f, 13f);
        AutoScaleMode = AutoScaleMode.Font;
        ClientSize = new Size(605, 147);
        Controls.Add(dataGridView);
        FormBorderStyle = FormBorderStyle.FixedSingle;
        Name = StringTable.tne(101076);
        StartPosition = FormStartPosition.CenterParent;
        Text = StringTable.tne(101095);
        ((ISupportInitialize)dataGridView).EndInit();
        ResumeLayout(false);
    }
}
