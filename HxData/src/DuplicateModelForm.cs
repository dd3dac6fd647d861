/*
 * Builds a new model combination from an existing one: the user picks a family, enters a model
 * number, a nominal model and a maximum plate count, and can edit the copied plate and channel
 * constants. The caller sets DuplicateFromModel or DuplicatedModel before showing the form. OnLoad
 * fills the family list and loads whichever of the two is set, preferring DuplicatedModel. OK
 * checks the inputs, turns the grid rows back into PlateConstant and ChnlConstant objects, checks
 * the family and model pair through CopyHelper, and stores the result in DuplicatedModel; Cancel
 * sets that property to null. Both grids share a Ctrl+V handler that pastes tab-separated
 * clipboard text and grows the bound list when it allows new items.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CustomForms;
using HxData.Model;
using IxdeTec.LiteWeight;

/// <summary>
/// Read DuplicatedModel after the form closes: Cancel sets it to null and a successful OK replaces
/// it with a newly built DuplicateModelComb. Closing the window any other way leaves it as it was
/// before the form was shown.
/// </summary>
public class DuplicateModelForm : CustomInputForm
{
    /// <summary>
    /// Supplies the family codes for the combo box and the flow diverters. The flow diverter names
    /// are offered in the channel grid, and OkButton_Click uses them again to turn a chosen name
    /// back into an id.
    /// </summary>
    private IHxModelSource modelSource;
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.ComboBox familyComboBox;
    private NumericTextBox modelTextBox;
    private NumericTextBox nominalModelTextBox;
    private System.Windows.Forms.Label familyLabel;
    private System.Windows.Forms.Label modelLabel;
    private System.Windows.Forms.Label nominalModelLabel;
    private System.Windows.Forms.DataGridView plateConstantsGrid;
    private System.Windows.Forms.DataGridView channelConstantsGrid;
    private System.Windows.Forms.Label plateConstantsLabel;
    private System.Windows.Forms.Label channelConstantsLabel;
    private NumericTextBox maxPlatesTextBox;
    private System.Windows.Forms.Label maxPlatesLabel;

    /// <summary>
    /// Columns are added here, before OnLoad binds any data source. Their count sets how far a
    /// pasted line can reach, because Grid_KeyDown and CanPasteLine stop at grid.ColumnCount.
    /// </summary>
    public DuplicateModelForm()
    {
        InitializeComponent();

        modelSource = new CurrencyCatalog();

        plateConstantsGrid.Columns.Add(GridHelpers.CreateTextColumn(StringTable.tne(8003), StringTable.tne(10231), true, string.Empty, false));
        plateConstantsGrid.Columns.Add(GridHelpers.CreateTextColumn(StringTable.tne(37127), StringTable.tne(37132), true, string.Empty, false));
        plateConstantsGrid.Columns.Add(GridHelpers.CreateTextColumn(StringTable.tne(37135), StringTable.tne(37147), true, string.Empty, false));
        plateConstantsGrid.Columns.Add(GridHelpers.CreateTextColumn(StringTable.tne(37151), StringTable.tne(37169), true, string.Empty, false));
        plateConstantsGrid.Columns.Add(GridHelpers.CreateTextColumn(StringTable.tne(37172), StringTable.tne(37188), true, string.Empty, false));
        plateConstantsGrid.Columns.Add(GridHelpers.CreateTextColumn(StringTable.tne(26056), StringTable.tne(37191), true, string.Empty, false));
        plateConstantsGrid.Columns.Add(GridHelpers.CreateTextColumn(StringTable.tne(37193), StringTable.tne(37208), true, string.Empty, false));
        plateConstantsGrid.Columns.Add(GridHelpers.CreateTextColumn(StringTable.tne(37223), StringTable.tne(37244), true, string.Empty, false));
        plateConstantsGrid.Columns.Add(GridHelpers.CreateTextColumn(StringTable.tne(37267), StringTable.tne(37291), true, string.Empty, false));
        plateConstantsGrid.Columns.Add(GridHelpers.CreateTextColumn(StringTable.tne(37319), StringTable.tne(37319), true, string.Empty, false));
        plateConstantsGrid.Columns.Add(GridHelpers.CreateTextColumn(StringTable.tne(37326), StringTable.tne(37326), true, string.Empty, false));
        plateConstantsGrid.Columns.Add(GridHelpers.CreateTextColumn(StringTable.tne(37333), StringTable.tne(37333), true, string.Empty, false));
        plateConstantsGrid.Columns.Add(GridHelpers.CreateTextColumn(StringTable.tne(37340), StringTable.tne(37340), true, string.Empty, false));

        // The names taken here become the combo options. OkButton_Click reads FlowDiverters again
        // and matches by exact string equality, so both reads must return the same names.
        var flowDiverters = modelSource.FlowDiverters;

        // Create array list of potential overrides and present them to the user as available options
        List<string> flowDiverterOptions = flowDiverters.Select(f => f.flowDiverter).ToList();

        // Since the user can choose nothing for the FD option, we add an empty selection for nothing selected by a user
        flowDiverterOptions.Insert(0, string.Empty);

        // Mono's grid sizes the new-row cells before adding them, so it sizes columns only once they are all added and bound.
        channelConstantsGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
        // The second channel column is the flow diverter combo. The empty first option lets a row
        // have no diverter, which OkButton_Click stores as a null flowDiverterId.
        channelConstantsGrid.Columns.Add(GridHelpers.CreateTextColumn(StringTable.tne(37347), StringTable.tne(37359), true, string.Empty, false));
        channelConstantsGrid.Columns.Add(GridHelpers.CreateComboColumn(StringTable.tne(37372), StringTable.tne(37385), null, null, flowDiverterOptions));
        channelConstantsGrid.Columns.Add(GridHelpers.CreateTextColumn(StringTable.tne(37399), StringTable.tne(37412), true, string.Empty, false));
        channelConstantsGrid.Columns.Add(GridHelpers.CreateTextColumn(StringTable.tne(37426), StringTable.tne(37442), true, string.Empty, false));
        channelConstantsGrid.Columns.Add(GridHelpers.CreateTextColumn(StringTable.tne(37461), StringTable.tne(37476), true, string.Empty, false));
        channelConstantsGrid.Columns.Add(GridHelpers.CreateTextColumn(StringTable.tne(37492), StringTable.tne(37499), true, string.Empty, false));
        channelConstantsGrid.Columns.Add(GridHelpers.CreateTextColumn(StringTable.tne(37505), StringTable.tne(37511), true, string.Empty, false));
        channelConstantsGrid.Columns.Add(GridHelpers.CreateTextColumn(StringTable.tne(37516), StringTable.tne(37526), true, string.Empty, false));
        channelConstantsGrid.Columns.Add(GridHelpers.CreateTextColumn(StringTable.tne(37534), StringTable.tne(37544), true, string.Empty, false));
        channelConstantsGrid.Columns.Add(GridHelpers.CreateTextColumn(StringTable.tne(37552), StringTable.tne(37562), true, string.Empty, false));
        channelConstantsGrid.Columns.Add(GridHelpers.CreateTextColumn(StringTable.tne(37570), StringTable.tne(37580), true, string.Empty, false));
        channelConstantsGrid.Columns.Add(GridHelpers.CreateTextColumn(StringTable.tne(37588), StringTable.tne(37597), true, string.Empty, false));
        channelConstantsGrid.Columns.Add(GridHelpers.CreateTextColumn(StringTable.tne(37604), StringTable.tne(37613), true, string.Empty, false));
        channelConstantsGrid.Columns.Add(GridHelpers.CreateTextColumn(StringTable.tne(37620), StringTable.tne(37629), true, string.Empty, false));
        channelConstantsGrid.Columns.Add(GridHelpers.CreateTextColumn(StringTable.tne(37636), StringTable.tne(37645), true, string.Empty, false));
        channelConstantsGrid.Columns.Add(GridHelpers.CreateTextColumn(StringTable.tne(37652), StringTable.tne(37661), true, string.Empty, false));
        channelConstantsGrid.Columns.Add(GridHelpers.CreateTextColumn(StringTable.tne(37668), StringTable.tne(37673), true, string.Empty, false));
        channelConstantsGrid.Columns.Add(GridHelpers.CreateTextColumn(StringTable.tne(37679), StringTable.tne(37683), true, string.Empty, false));
        channelConstantsGrid.Columns.Add(GridHelpers.CreateTextColumn(StringTable.tne(37688), StringTable.tne(37696), true, string.Empty, false));
        channelConstantsGrid.Columns.Add(GridHelpers.CreateTextColumn(StringTable.tne(37704), StringTable.tne(37712), true, string.Empty, false));
        channelConstantsGrid.Columns.Add(GridHelpers.CreateTextColumn(StringTable.tne(37720), StringTable.tne(37728), true, string.Empty, false));
        channelConstantsGrid.Columns.Add(GridHelpers.CreateTextColumn(StringTable.tne(37736), StringTable.tne(37744), true, string.Empty, false));
        channelConstantsGrid.Columns.Add(GridHelpers.CreateTextColumn(StringTable.tne(37752), StringTable.tne(37759), true, string.Empty, false));
        channelConstantsGrid.Columns.Add(GridHelpers.CreateTextColumn(StringTable.tne(37766), StringTable.tne(37773), true, string.Empty, false));
        channelConstantsGrid.Columns.Add(GridHelpers.CreateTextColumn(StringTable.tne(37780), StringTable.tne(37787), true, string.Empty, false));
        channelConstantsGrid.Columns.Add(GridHelpers.CreateTextColumn(StringTable.tne(37794), StringTable.tne(37801), true, string.Empty, false));
        channelConstantsGrid.Columns.Add(GridHelpers.CreateTextColumn(StringTable.tne(37808), StringTable.tne(37815), true, string.Empty, false));
        channelConstantsGrid.Columns.Add(GridHelpers.CreateTextColumn(StringTable.tne(37822), StringTable.tne(37822), true, string.Empty, false));
        channelConstantsGrid.Columns.Add(GridHelpers.CreateTextColumn(StringTable.tne(37829), StringTable.tne(37842), true, string.Empty, false));
    }

    public ModelComb DuplicateFromModel { get; set; }
    public DuplicateModelComb DuplicatedModel { get; set; }

    protected override void OnLoad(EventArgs e)
    {
        // Items are added before LoadModel so that setting familyComboBox.SelectedItem can match
        // one of them. If neither model property is set, the form opens with empty fields and
        // unbound grids.
        this.familyComboBox.Items.AddRange(modelSource.FamilyCodes.ToArray());

        // DuplicatedModel takes precedence over DuplicateFromModel, and OkButton_Click uses the
        // same precedence when it picks its source.
        if (DuplicatedModel != null)
        {
            LoadModel(DuplicatedModel);
        }
        else if (DuplicateFromModel != null)
        {
            LoadModel(DuplicateFromModel);
        }

        base.OnLoad(e);
    }

    /// <summary>
    /// Also called with DuplicatedModel, which the compiler accepts as a ModelComb. It fills the
    /// text boxes, selects the family and binds both grids.
    /// </summary>
    private void LoadModel(ModelComb duplicateFromModel)
    {
        // Appends to the existing caption, so each call adds another suffix. OnLoad calls it at
        // most once.
        Text += ": " + duplicateFromModel.nominalModel;

        nominalModelTextBox.Text = duplicateFromModel.nominalModel;

        modelTextBox.Text = duplicateFromModel.Model.model.ToString();

        List<ChnlConstant> chnlConstants = duplicateFromModel.GetChnlConstants().ToList();

        BindingList<ChnlConstantDisplay> cc = new BindingList<ChnlConstantDisplay>();
        ChnlConstantDisplay gc;

        int i = 0;

        // Each channel constant is wrapped for display. A wrapper is skipped when
        // BindingList.Contains, which uses ChnlConstantDisplay's Equals, finds an equal one
        // already in the list.
        for (; i < chnlConstants.Count; i++)
        {
            ChnlConstant chnlConstant = chnlConstants[i];
            gc = new ChnlConstantDisplay(chnlConstant);
            if (!cc.Contains(gc))
            {
                cc.Add(gc);
            }
        }

        familyComboBox.SelectedItem = duplicateFromModel.Model.FamilyCode;

        // The data source is bound first and auto-sizing is switched back on afterwards, in line
        // with the constructor's note about sizing columns only once they are bound.
        channelConstantsGrid.DataSource = cc;
        channelConstantsGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;

        // Reads the source's maximum plate count for the same production location that
        // OkButton_Click later writes to on the duplicate.
        maxPlatesTextBox.Text = duplicateFromModel.Model.GetModelControl(ProductionLocations.WichitaFalls).maxNoPlates.ToString();

        // First() throws InvalidOperationException if the source has no plate constants. Only the
        // first one is shown, and the list is locked against adds and removes so it keeps exactly
        // the one row OkButton_Click reads at index 0.
        PlateConstant plateConstant = duplicateFromModel.PlateConstants.First();
        BindingList<PlateConstantDisplay> pc = new BindingList<PlateConstantDisplay>();
        pc.Add(new PlateConstantDisplay(plateConstant));
        pc.AllowNew = false;
        pc.AllowRemove = false;

        plateConstantsGrid.DataSource = pc;
    }

    /// <summary>
    /// Attaching a handler stops the DataGridView from showing its default error dialog. This
    /// handler only writes the error context to the console.
    /// </summary>
    private void Grid_DataError(object sender, DataGridViewDataErrorEventArgs e)
    {
        Console.WriteLine(e.Context);
    }

    /// <summary>
    /// Pastes the clipboard from the current cell rightward and downward. Each clipboard line fills
    /// one row and each tab-separated field fills one cell, so "1\t2" pasted at column 3 sets
    /// columns 3 and 4.
    /// </summary>
    private void Grid_KeyDown(object sender, KeyEventArgs e)
    {
        if (!e.Control || e.KeyCode != Keys.V)
        {
            return;
        }

        DataGridView grid = sender as DataGridView;

        string clipboardText = Clipboard.GetText();

        // Empty entries are dropped, so blank lines in the clipboard do not use up rows.
        string[] lines = clipboardText.Split(new string[] { StringTable.tne(20667) }, StringSplitOptions.RemoveEmptyEntries);

        int columnIndex = grid.CurrentCell.ColumnIndex;
        int rowIndex = grid.CurrentCell.RowIndex;

        IBindingList list = grid.DataSource as IBindingList;

        // Only lists that allow new items are grown. The plate list has AllowNew false, so a paste
        // there can only overwrite its existing row.
        if (list.AllowNew)
        {
            int count = 0;

            foreach (string line in lines)
            {
                // Lines are checked against row 0 only to count how many of them can be pasted.
                // The real check against the target row happens in the loop further down.
                if (!CanPasteLine(line, 0, columnIndex, grid))
                {
                    continue;
                }

                count++;
            }

            // This is the number of items needed beyond the list's current count. For example, 3
            // pasteable lines at row index 4 of a 5-item list add 3 + 4 - 5 = 2 items.
            count = count + rowIndex - list.Count;

            // The grid is unbound while AddNew runs and rebound afterwards, so the new rows appear
            // in a single rebind.
            if (count > 0)
            {
                grid.DataSource = null;

                for (int added = 0; added < count; added++)
                {
                    list.AddNew();
                }

                grid.DataSource = list;
            }
        }

        for (int lineIndex = 0; lineIndex < lines.Length; lineIndex++)
        {
            string line = lines[lineIndex];
            // One leading character is dropped when the line starts with this prefix. CanPasteLine
            // does the same, so its trial conversion matches what is actually written.
            if (line.StartsWith(StringTable.tne(2301)))
            {
                line = line.Remove(0, 1);
            }

            // A rejected line is skipped without advancing rowIndex, so the next acceptable line
            // goes into the same row.
            if (!CanPasteLine(line, rowIndex, columnIndex, grid))
            {
                continue;
            }

            try
            {
                string[] cells = line.Split('\t');

                for (int cell = 0; cell < cells.Length; cell++)
                {
                    // Fields beyond the last column are ignored.
                    if (columnIndex + cell >= grid.ColumnCount)
                    {
                        break;
                    }

                    // Each field is converted to the cell's ValueType. Only FormatException is
                    // caught below; other exceptions from Convert.ChangeType, such as
                    // OverflowException or InvalidCastException, leave the handler.
                    grid[columnIndex + cell, rowIndex].Value = Convert.ChangeType(cells[cell], grid[columnIndex + cell, rowIndex].ValueType);
                }

                rowIndex++;
            }
            catch (FormatException)
            {
                grid.CancelEdit();
            }
        }
    }

    /// <summary>
    /// Returns true when every field that fits within the grid converts to the matching column's
    /// ValueType at rowIndex. It returns false if any conversion throws, if rowIndex is not below
    /// RowCount, or if the line is empty; for example, "" never enters the inner loop.
    /// </summary>
    private bool CanPasteLine(string line, int rowIndex, int columnIndex, DataGridView grid)
    {
        try
        {
            int row = rowIndex;
            int rowCount = grid.RowCount;

            for (; row < rowCount; row++)
            {
                int length = line.Length;
                int minLength = 0;

                while (length > minLength)
                {
                    // The leading character is removed here the same way the paste loop removes
                    // it.
                    bool hasPrefix = line.StartsWith(StringTable.tne(2301));

                    if (hasPrefix)
                    {
                        line = line.Remove(0, 1);
                    }

                    string[] cells = line.Split(new char[] { '\t' });

                    int cell = 0;

                    while (cell < cells.GetLength(0))
                    {
                        if (columnIndex + cell >= grid.ColumnCount)
                        {
                            break;
                        }

                        Convert.ChangeType(cells[cell], grid[columnIndex + cell, rowIndex].ValueType);

                        cell++;
                    }

                    return true;
                }
            }
        }
        catch { }

        return false;
    }

    /// <summary>
    /// Clearing the property tells the caller that nothing was produced, even when a
    /// DuplicatedModel was passed in.
    /// </summary>
    private void CancelButton_Click(object sender, EventArgs e)
    {
        DuplicatedModel = null;
        Close();
    }

    /// <summary>
    /// The checks run in order, and each failure focuses its field and returns, leaving the form
    /// open and DuplicatedModel unchanged.
    /// </summary>
    private void OkButton_Click(object sender, EventArgs e)
    {
        if (nominalModelTextBox.TextLength == 0)
        {
            DialogResult result = MessageBox.Show(StringTable.tne(37856), StringTable.tne(37890));

            nominalModelTextBox.Focus();

            return;
        }

        if (modelTextBox.TextLength == 0)
        {
            MessageBox.Show(StringTable.tne(37904), StringTable.tne(37933));
            modelTextBox.Focus();
            return;
        }

        // The `is` test also rejects a null SelectedItem, which is the state when the source's
        // family was not found among the items.
        if (!(familyComboBox.SelectedItem is FamilyCode))
        {
            MessageBox.Show(StringTable.tne(37942), StringTable.tne(37966));
            familyComboBox.Focus();
            return;
        }

        FamilyCode familyCode = familyComboBox.SelectedItem as FamilyCode;

        int model = Convert.ToInt32(modelTextBox.Text);

        ModelComb source;

        // The same source that OnLoad displayed: DuplicatedModel if set, otherwise
        // DuplicateFromModel.
        if (DuplicatedModel == null)
        {
            source = DuplicateFromModel;
        }
        else
        {
            source = DuplicatedModel;
        }

        // Maximum passes and the substitute theta code are copied from the source's model control.
        // The maximum plate count passed here is replaced by the text box value further down.
        ModelControl modelControl = source.Model.GetModelControl(ProductionLocations.WichitaFalls);

        DuplicateModel duplicateModel = new DuplicateModel(familyCode, model, modelControl.maxNoPlates, modelControl.maxPasses, modelControl.SubstituteThetaCode);

        DuplicateModelComb duplicate = new DuplicateModelComb(duplicateModel, nominalModelTextBox.Text);

        // When an earlier duplicate is being edited again, its modelCombId is kept so the result
        // stands for the same combination.
        if (DuplicatedModel != null)
        {
            duplicate.modelCombId = DuplicatedModel.modelCombId;
        }

        // Index 0 is safe only because LoadModel binds a one-item list that forbids removal.
        PlateConstantDisplay plateDisplay = (plateConstantsGrid.DataSource as BindingList<PlateConstantDisplay>)[0];

        duplicate.PlateConstants.Clear();

        // Fields are copied by this explicit list rather than by name; for example AlphaCorrection
        // goes to AreaCoefficient and HydraulicDiameter goes to DepthHeight. effectiveDate is set
        // to DateTime.MinValue rather than copied.
        duplicate.PlateConstants.Add(new PlateConstant
        {
            AreaCoefficient = plateDisplay.AlphaCorrection,
            AllowablePressure = plateDisplay.Area,
            depth1 = plateDisplay.Depth1,
            depth2 = plateDisplay.Depth2,
            EnlargedLength = plateDisplay.Enlargement,
            DepthHeight = plateDisplay.HydraulicDiameter,
            Length = plateDisplay.Length,
            portPressureConstant = plateDisplay.PortPressureConstant,
            portPressureConstantAlt = plateDisplay.PortPressureConstantAlt,
            portPressure = plateDisplay.PortPressureId,
            split1 = plateDisplay.Split1,
            split2 = plateDisplay.Split2,
            Width = plateDisplay.Width,
            effectiveDate = DateTime.MinValue
        });

        BindingList<ChnlConstantDisplay> channelDisplays = channelConstantsGrid.DataSource as BindingList<ChnlConstantDisplay>;

        duplicate.ChnlConstants.Clear();

        // Every row in the bound list becomes a ChnlConstant, including rows added by a paste. For
        // flowDiverterId, a null or empty name gives null, and any other name takes the id of the
        // first diverter with that exact name; First() throws if no name matches.
        for (int index = 0; index < channelDisplays.Count; index++)
        {
            ChnlConstantDisplay channelDisplay = channelDisplays[index];
            duplicate.ChnlConstants.Add(new ChnlConstant
            {
                cFp = channelDisplay.CFp,
                chamWidth = channelDisplay.ChamberWidth,
                chnlName = channelDisplay.ChannelName,
                cNu = channelDisplay.CNuPr,
                crFp1 = channelDisplay.CritFp1,
                crFp2 = channelDisplay.CritFp2,
                crFp3 = channelDisplay.CritFp3,
                crFp4 = channelDisplay.CritFp4,
                xFp0 = channelDisplay.ExpFp0,
                xFp1 = channelDisplay.ExpFp1,
                xFp2 = channelDisplay.ExpFp2,
                xFp3 = channelDisplay.ExpFp3,
                xFp4 = channelDisplay.ExpFp4,

                crNu1 = channelDisplay.CritNuPr1,
                crNu2 = channelDisplay.CritNuPr2,
                crNu3 = channelDisplay.CritNuPr3,
                crNu4 = channelDisplay.CritNuPr4,
                xNu0 = channelDisplay.ExpNuPr0,
                xNu1 = channelDisplay.ExpNuPr1,
                xNu2 = channelDisplay.ExpNuPr2,
                xNu3 = channelDisplay.ExpNuPr3,
                xNu4 = channelDisplay.ExpNuPr4,
                noFp = channelDisplay.NoFp,
                noNu = channelDisplay.NoNuPr,
                portDiameter = channelDisplay.PortDiameter,
                portDiameterAlt = channelDisplay.PortDiameterAlt,
                slitResistance = channelDisplay.SlitResistance,
                volume = channelDisplay.Volume,
                effectiveDate = DateTime.MinValue,

                flowDiverterId = !string.IsNullOrEmpty(channelDisplay.FlowDiverter) ?
                    modelSource.FlowDiverters.First(f => f.flowDiverter == channelDisplay.FlowDiverter).flowDiverterId :
                    (int?)null
            });
        }

        // This check runs after the duplicate is built. On failure it returns before
        // DuplicatedModel is assigned, so the built object is discarded.
        if (maxPlatesTextBox.TextLength <= 0)
        {
            MessageBox.Show(StringTable.tne(37973));
            maxPlatesTextBox.Focus();
            return;
        }

        // Writes to the model control for the same production location that was read when the form
        // loaded.
        duplicate.Model.GetModelControl(ProductionLocations.WichitaFalls).maxNoPlates = Convert.ToInt32(maxPlatesTextBox.Text);

        try
        {
            // Used only as a check, and the return value is ignored. Any exception counts as an
            // invalid family and model pair: the message is shown and the form stays open.
            CopyHelper.GetModelType(duplicate.Model.FamilyCode.Code, duplicate.Model.model, false);
        }
        catch
        {
            MessageBox.Show(StringTable.tne(38004), StringTable.tne(38063));
            return;
        }

        // This is the only place that sets a non-null result.
        DuplicatedModel = duplicate;

        Close();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// buttonPanel and the OK, Cancel and Apply buttons come from CustomInputForm. The OK and
    /// Cancel click handlers are wired here, and both grids share the DataError and KeyDown
    /// handlers. Layout and grid initialization are suspended while properties are set and resumed
    /// at the end.
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DuplicateModelForm));
        this.familyComboBox = new System.Windows.Forms.ComboBox();
        this.modelTextBox = new NumericTextBox();
        this.nominalModelTextBox = new NumericTextBox();
        this.familyLabel = new System.Windows.Forms.Label();
        this.modelLabel = new System.Windows.Forms.Label();
        this.nominalModelLabel = new System.Windows.Forms.Label();
        this.plateConstantsGrid = new System.Windows.Forms.DataGridView();
        this.channelConstantsGrid = new System.Windows.Forms.DataGridView();
        this.plateConstantsLabel = new System.Windows.Forms.Label();
        this.channelConstantsLabel = new System.Windows.Forms.Label();
        this.maxPlatesTextBox = new NumericTextBox();
        this.maxPlatesLabel = new System.Windows.Forms.Label();
        this.buttonPanel.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.plateConstantsGrid)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.channelConstantsGrid)).BeginInit();
        this.SuspendLayout();
        // 
        // cancelActiveButton
        // 
        this.cancelActiveButton.Location = new System.Drawing.Point(545, 3);
        this.cancelActiveButton.Click += new System.EventHandler(this.CancelButton_Click);
        // 
        // okActiveButton
        // 
        this.okActiveButton.Location = new System.Drawing.Point(467, 3);
        this.okActiveButton.Click += new System.EventHandler(this.OkButton_Click);
        // 
        // applyActiveButton
        // 
        this.applyActiveButton.Location = new System.Drawing.Point(1953, 3);
        // 
        // buttonPanel
        // 
        this.buttonPanel.Location = new System.Drawing.Point(0, 415);
        this.buttonPanel.Size = new System.Drawing.Size(623, 30);
        // 
        // familyComboBox
        // 
        this.familyComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.familyComboBox.FormattingEnabled = true;
        this.familyComboBox.Location = new System.Drawing.Point(120, 11);
        this.familyComboBox.Name = "familyComboBox";
        this.familyComboBox.Size = new System.Drawing.Size(121, 21);
        this.familyComboBox.TabIndex = 0;
        // 
        // modelTextBox
        // 
        this.modelTextBox.DecimalPlaces = 0;
        this.modelTextBox.Location = new System.Drawing.Point(120, 38);
        this.modelTextBox.Name = "modelTextBox";
        this.modelTextBox.Size = new System.Drawing.Size(121, 20);
        this.modelTextBox.InputMode = ColumnKind.Any;
        this.modelTextBox.TabIndex = 1;
        // 
        // nominalModelTextBox
        // 
        this.nominalModelTextBox.Location = new System.Drawing.Point(120, 64);
        this.nominalModelTextBox.Name = "nominalModelTextBox";
        this.nominalModelTextBox.Size = new System.Drawing.Size(121, 20);
        this.nominalModelTextBox.TabIndex = 1;
        // 
        // familyLabel
        // 
        this.familyLabel.AutoSize = true;
        this.familyLabel.Location = new System.Drawing.Point(78, 14);
        this.familyLabel.Name = "familyLabel";
        this.familyLabel.Size = new System.Drawing.Size(36, 13);
        this.familyLabel.TabIndex = 2;
        this.familyLabel.Text = "Family";
        // 
        // modelLabel
        // 
        this.modelLabel.AutoSize = true;
        this.modelLabel.Location = new System.Drawing.Point(61, 41);
        this.modelLabel.Name = "modelLabel";
        this.modelLabel.Size = new System.Drawing.Size(53, 13);
        this.modelLabel.TabIndex = 2;
        this.modelLabel.Text = "Model (No)";
        // 
        // nominalModelLabel
        // 
        this.nominalModelLabel.AutoSize = true;
        this.nominalModelLabel.Location = new System.Drawing.Point(37, 67);
        this.nominalModelLabel.Name = "nominalModelLabel";
        this.nominalModelLabel.Size = new System.Drawing.Size(77, 13);
        this.nominalModelLabel.TabIndex = 2;
        this.nominalModelLabel.Text = "Family (Spec)";
        // 
        // plateConstantsGrid
        // 
        this.plateConstantsGrid.AllowUserToAddRows = false;
        this.plateConstantsGrid.AllowUserToDeleteRows = false;
        this.plateConstantsGrid.AllowUserToResizeRows = false;
        this.plateConstantsGrid.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right)));
        this.plateConstantsGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
        this.plateConstantsGrid.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.EnableAlwaysIncludeHeaderText;
        this.plateConstantsGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        this.plateConstantsGrid.Location = new System.Drawing.Point(27, 138);
        this.plateConstantsGrid.Name = "plateConstantsGrid";
        this.plateConstantsGrid.Size = new System.Drawing.Size(568, 85);
        this.plateConstantsGrid.TabIndex = 3;
        this.plateConstantsGrid.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.Grid_DataError);
        this.plateConstantsGrid.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Grid_KeyDown);
        // 
        // channelConstantsGrid
        // 
        this.channelConstantsGrid.AllowUserToResizeRows = false;
        this.channelConstantsGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                    | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right)));
        this.channelConstantsGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
        this.channelConstantsGrid.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.EnableAlwaysIncludeHeaderText;
        this.channelConstantsGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        this.channelConstantsGrid.Location = new System.Drawing.Point(27, 242);
        this.channelConstantsGrid.Name = "channelConstantsGrid";
        this.channelConstantsGrid.Size = new System.Drawing.Size(568, 160);
        this.channelConstantsGrid.TabIndex = 4;
        this.channelConstantsGrid.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.Grid_DataError);
        this.channelConstantsGrid.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Grid_KeyDown);
        // 
        // plateConstantsLabel
        // 
        this.plateConstantsLabel.AutoSize = true;
        this.plateConstantsLabel.Location = new System.Drawing.Point(24, 122);
        this.plateConstantsLabel.Name = "plateConstantsLabel";
        this.plateConstantsLabel.Size = new System.Drawing.Size(76, 13);
        this.plateConstantsLabel.TabIndex = 2;
        this.plateConstantsLabel.Text = "Chnl Constants";
        // 
        // channelConstantsLabel
        // 
        this.channelConstantsLabel.AutoSize = true;
        this.channelConstantsLabel.Location = new System.Drawing.Point(24, 226);
        this.channelConstantsLabel.Name = "channelConstantsLabel";
        this.channelConstantsLabel.Size = new System.Drawing.Size(91, 13);
        this.channelConstantsLabel.TabIndex = 2;
        this.channelConstantsLabel.Text = "Current Constants";
        // 
        // maxPlatesTextBox
        // 
        this.maxPlatesTextBox.DecimalPlaces = 0;
        this.maxPlatesTextBox.Location = new System.Drawing.Point(120, 90);
        this.maxPlatesTextBox.Name = "maxPlatesTextBox";
        this.maxPlatesTextBox.Size = new System.Drawing.Size(121, 20);
        this.maxPlatesTextBox.InputMode = ColumnKind.Any;
        this.maxPlatesTextBox.TabIndex = 1;
        // 
        // maxPlatesLabel
        // 
        this.maxPlatesLabel.AutoSize = true;
        this.maxPlatesLabel.Location = new System.Drawing.Point(24, 93);
        this.maxPlatesLabel.Name = "maxPlatesLabel";
        this.maxPlatesLabel.Size = new System.Drawing.Size(90, 13);
        this.maxPlatesLabel.TabIndex = 2;
        this.maxPlatesLabel.Text = "Plate Constants";
        // 
        // DuplicateModelForm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(623, 445);
        this.Controls.Add(this.channelConstantsGrid);
        this.Controls.Add(this.plateConstantsGrid);
        this.Controls.Add(this.channelConstantsLabel);
        this.Controls.Add(this.plateConstantsLabel);
        this.Controls.Add(this.maxPlatesLabel);
        this.Controls.Add(this.nominalModelLabel);
        this.Controls.Add(this.modelLabel);
        this.Controls.Add(this.familyComboBox);
        this.Controls.Add(this.familyLabel);
        this.Controls.Add(this.nominalModelTextBox);
        this.Controls.Add(this.maxPlatesTextBox);
        this.Controls.Add(this.modelTextBox);
        this.Icon = ((System.Drawing.Icon)(resources.GetObject(StringTable.tne(8944))));
        this.Name = StringTable.tne(38302);
        this.ShowApply = false;
        this.Text = StringTable.tne(38321);
        this.Controls.SetChildIndex(this.modelTextBox, 0);
        this.Controls.SetChildIndex(this.maxPlatesTextBox, 0);
        this.Controls.SetChildIndex(this.nominalModelTextBox, 0);
        this.Controls.SetChildIndex(this.familyLabel, 0);
        this.Controls.SetChildIndex(this.familyComboBox, 0);
        this.Controls.SetChildIndex(this.modelLabel, 0);
        this.Controls.SetChildIndex(this.nominalModelLabel, 0);
        this.Controls.SetChildIndex(this.maxPlatesLabel, 0);
        this.Controls.SetChildIndex(this.plateConstantsLabel, 0);
        this.Controls.SetChildIndex(this.channelConstantsLabel, 0);
        this.Controls.SetChildIndex(this.plateConstantsGrid, 0);
        this.Controls.SetChildIndex(this.channelConstantsGrid, 0);
        this.Controls.SetChildIndex(this.buttonPanel, 0);
        this.buttonPanel.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.plateConstantsGrid)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.channelConstantsGrid)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
