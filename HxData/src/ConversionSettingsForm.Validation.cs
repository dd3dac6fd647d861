/*
 * Checks the custom-fluid entries on this form before it closes, and handles Ctrl+V and Ctrl+X in
 * its property grids. ValidateAndAccept runs its checks in a fixed order and stops at the first
 * failure with a message box, often switching to the tab that holds the bad rows. Only when every
 * check passes does it call Close. Row counts are checked first on the raw property lists, then on
 * a fluid rebuilt by BuildFluid, with the rules chosen by FluidState and, for two-phase fluids, by
 * the heat release kind. Pasting finds the selection origin, grows the bound list when rows run
 * past its end, and writes each clipboard row that TryParseClipboardRow accepts.
 */
using System;
using Corner = HeatReleaseKind;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using CustomForms;
using CustomCommon.Conversion;
using Fluids;
using Measurements;

public partial class ConversionSettingsForm: CustomInputForm {
/// <summary>
/// Each failed check returns early and leaves the form open, so the order of the checks decides
/// which message the user sees first.
/// </summary>
void ValidateAndAccept(object a, EventArgs b) {
// A name already in SelectedUnits, compared after trimming, is refused and focus goes back to the
// name box.
if(SelectedUnits.Contains(fluidNameBox.Text.Trim())){
System.Windows.Forms.DialogResult dr=System.Windows.Forms.MessageBox.Show(StringTable.tne(19425),StringTable.tne(4272),System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Hand);
fluidNameBox.Focus();
return;
}
// A table with one row is an error, and one with two rows needs confirmation. An empty table
// passes here and is judged later by phase; for example, a count of 2 passes the first test and
// reaches ConfirmFewProperties.
if(liquidProperties.Count != 0 && liquidProperties.Count<2) {
System.Windows.Forms.MessageBox.Show(StringTable.tne(19455),StringTable.tne(4272),MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Hand);
return;
} else if(liquidProperties.Count != 0 && liquidProperties.Count<3&&!ConfirmFewProperties(liquidProperties.Count))return;
if(vaporProperties.Count != 0 && vaporProperties.Count<2) {
System.Windows.Forms.MessageBox.Show(StringTable.tne(19526),StringTable.tne(4272),MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Hand);
return;
}
if(vaporProperties.Count != 0 && vaporProperties.Count<3&&!ConfirmFewProperties(vaporProperties.Count))return;
if(bulkProperties.Count != 0 && bulkProperties.Count<2) {
System.Windows.Forms.MessageBox.Show(StringTable.tne(19596),StringTable.tne(4272),MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Hand);
return;
} else if(bulkProperties.Count != 0 && bulkProperties.Count<3&&!ConfirmFewProperties(bulkProperties.Count))return;
// The checks below run on the fluid rebuilt from the form, not on the raw lists above.
var draft=new FluidDraft();
draft.Fluid=BuildFluid();
if(FluidState == FluidPhase.Liquid) {
// Grouping by temperature gives one group per distinct temperature, so fewer groups than rows
// means two rows share a temperature: rows at 20, 20 and 30 give two groups for three rows.
IEnumerable<IGrouping<Temperature, CustomFluidProperty>> c=draft.Fluid.LiquidProperties.GroupBy(p => p.Temperature)
.Select(grpTemp => grpTemp);
if(draft.Fluid.LiquidProperties.Count == 0) {
if(fluidNameBox.Text != "") {
List<SeldalixFluid> fluids=SeldalixFluid.GetFluids();

// With no liquid rows, the table is seeded from the fluid whose name matches. If none matches, the
// empty-table message is shown. The seeded fluid goes on to Close with no further checks.
if(!fluids.Any(MatchesFluidName)) {
System.Windows.Forms.MessageBox.Show(StringTable.tne(19665),StringTable.tne(4272),System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Hand);
return;
}
CustomFluid customFluid=CustomFluid.CreateLike(fluids.First(MatchesFluidName),FluidPhase.Liquid,10);
LoadFluid(customFluid,true);
} else {
System.Windows.Forms.MessageBox.Show(StringTable.tne(19665),StringTable.tne(4272),System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Hand);
return;
}
} else if(c.Count()!=draft.Fluid.LiquidProperties.Count) {
System.Windows.Forms.MessageBox.Show(StringTable.tne(19710),StringTable.tne(4272),MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Hand);
return;
}
} else if(FluidState == FluidPhase.Vapor) {
IEnumerable<IGrouping<Temperature, CustomFluidProperty>> c=draft.Fluid.VaporProperties.GroupBy(p => p.Temperature)
.Select(grpTemp => grpTemp);
if(draft.Fluid.VaporProperties.Count == 0) {
System.Windows.Forms.MessageBox.Show(StringTable.tne(19740),StringTable.tne(4272),System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Hand);
return;
} else if(c.Count()!=draft.Fluid.VaporProperties.Count) {
System.Windows.Forms.MessageBox.Show(StringTable.tne(19710),StringTable.tne(4272),MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Hand);
return;
}
} else {
// Two-phase fluids need a positive absolute critical pressure and both a liquid and a vapor table,
// each free of repeated temperatures.
if(criticalPressureControl.SelectedPressure.Convert(PressureType.PascalsAbsolute) <= 0) {
System.Windows.Forms.MessageBox.Show(StringTable.tne(19786),StringTable.tne(4272),System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Hand);
return;
}
IEnumerable<IGrouping<Temperature, CustomFluidProperty>> g;

g=draft.Fluid.LiquidProperties.GroupBy(p => p.Temperature)
.Select(grpTemp => grpTemp);
if(draft.Fluid.LiquidProperties.Count == 0) {
System.Windows.Forms.MessageBox.Show(StringTable.tne(19665),StringTable.tne(4272),System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Hand);
return;
} else if(g.Count()!=draft.Fluid.LiquidProperties.Count) {
System.Windows.Forms.MessageBox.Show(StringTable.tne(19838),StringTable.tne(4272),System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Hand);
mainTabControl.SelectedTab=liquidTab;
return;
}
g=draft.Fluid.VaporProperties.GroupBy(p => p.Temperature)
.Select(grpTemp => grpTemp);
if(draft.Fluid.VaporProperties.Count == 0) {
System.Windows.Forms.MessageBox.Show(StringTable.tne(19875),StringTable.tne(4272),System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Hand);
return;
} else if(g.Count()!=draft.Fluid.VaporProperties.Count) {
System.Windows.Forms.MessageBox.Show(StringTable.tne(19919),StringTable.tne(4272),System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Hand);
mainTabControl.SelectedTab = vaporTab;
return;
}

var mt = GetHeatReleaseKind();

// For the mass kind, specific heat and temperature must be filled in, and each table needs at
// least one row that passes the draft's phase-change tests.
if(mt == Corner.Mass) {
if(specificHeatInput.SelectedMeasure.IsValueOpen||temperatureInput.SelectedTemperature.IsValueOpen) {
System.Windows.Forms.MessageBox.Show(StringTable.tne(19955),StringTable.tne(4272),MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Hand);
mainTabControl.SelectedTab = bulkTab;
return;
}
if(draft.Fluid.LiquidProperties.Count(draft.MatchesPhaseChangeTemperature)==0) {
System.Windows.Forms.MessageBox.Show(StringTable.tne(20026),StringTable.tne(4272),System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Hand);
mainTabControl.SelectedTab = liquidTab;
return;
}
if(draft.Fluid.VaporProperties.Count(draft.MatchesPhaseChangeTemperatureFromProperty)==0) {
System.Windows.Forms.MessageBox.Show(StringTable.tne(20089),StringTable.tne(4272),System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Hand);
mainTabControl.SelectedTab = vaporTab;
return;
}
} else {
// Other kinds rely on the bulk table, which needs at least two rows with distinct vapor qualities;
// the bulk kind also needs a mass flow.
if(mt == Corner.Bulk&&massFlowInput.SelectedMassFlow.IsValueOpen) {
System.Windows.Forms.MessageBox.Show(StringTable.tne(20151),StringTable.tne(4272),MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Hand);
mainTabControl.SelectedTab=bulkTab;
massFlowInput.Focus();
return;
}
IEnumerable<IGrouping<double, CustomBulkFluidProperty>> qualityGroups=draft.Fluid.BulkProperties.GroupBy(p => p.MassVaporQuality)
.Select(grpQuals => grpQuals);
if(draft.Fluid.BulkProperties.Count < 2) {
System.Windows.Forms.MessageBox.Show(StringTable.tne(20180),StringTable.tne(4272),MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Hand);
return;
} else if(qualityGroups.Count()!=draft.Fluid.BulkProperties.Count) {
System.Windows.Forms.MessageBox.Show(StringTable.tne(20223),StringTable.tne(4272),MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Hand);
mainTabControl.SelectedTab=vaporTab;
return;
}
foreach(var bulkProp in draft.Fluid.BulkProperties) {
var check=new BulkRowCheck();
check.PhaseFilter=draft;
check.bulkProp=bulkProp;
if(!(check.bulkProp.MassVaporQuality > 1)&&draft.Fluid.LiquidProperties.Count(check.MatchesBulkTemperature)==0) {
System.Windows.Forms.MessageBox.Show(String.Format(StringTable.tne(20256),check.bulkProp.Temperature),StringTable.tne(4272),MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Hand);
mainTabControl.SelectedTab=liquidTab;
return;
}
if(check.bulkProp.MassVaporQuality >= 0&&draft.Fluid.VaporProperties.Count(check.MatchesBulkTemperatureFromProperty)==0) {
System.Windows.Forms.MessageBox.Show(String.Format(StringTable.tne(20324),check.bulkProp.Temperature),StringTable.tne(4272),MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Hand);
mainTabControl.SelectedTab=vaporTab;
return;
}
}
}
}
// For two-phase fluids of a non-mass kind, the temperatures at the lowest and highest bulk quality
// are compared with the lowest vapor and highest liquid temperature; when qualities tie, the last
// row wins. A mismatch opens ChoiceForm, and picking its first option keeps the form open.
if(FluidState != FluidPhase.Vapor
 &&FluidState != FluidPhase.Liquid) {
Temperature minBulkT=new Temperature(),maxBulkT=new Temperature();
if(GetHeatReleaseKind()!=Corner.Mass) {
double minQual=draft.Fluid.BulkProperties.Min(i => i.MassVaporQuality),
maxQual=draft.Fluid.BulkProperties.Max(i => i.MassVaporQuality);
foreach(var i in draft.Fluid.BulkProperties) {
minBulkT=i.MassVaporQuality == minQual ? i.Temperature : minBulkT;
maxBulkT=i.MassVaporQuality == maxQual ? i.Temperature : maxBulkT;
}
bool minT = draft.Fluid.VaporProperties.Min(i => i.Temperature) != minBulkT,
maxT = draft.Fluid.LiquidProperties.Max(i => i.Temperature) != maxBulkT;
if(minT || maxT) {
ChoiceForm w=new ChoiceForm(minT,maxT);
w.ShowDialog();
if(w.FirstSelected)return;
}
}
}
Close();
}
/// <summary>
/// Returns false only when the user dismisses the warning with anything but OK; counts of zero or
/// of 3 and up pass without asking.
/// </summary>
bool ConfirmFewProperties(int a) {
if(a != 0 && a < 3) {
if(System.Windows.Forms.MessageBox.Show(StringTable.tne(20391),StringTable.tne(4284),System.Windows.Forms.MessageBoxButtons.OKCancel,System.Windows.Forms.MessageBoxIcon.Exclamation) != System.Windows.Forms.DialogResult.OK)
return false;
}
return true;
}
/// <summary>
/// Closes without running any of the checks in ValidateAndAccept.
/// </summary>
void OnCancelClicked(object a, EventArgs b) {
Close();
}
void OnGridKeyDown(object a, KeyEventArgs b) {
DataGridView grid=a as DataGridView;
switch(b.KeyCode) {
case Keys.V: {
if(!b.Control)break;
String pasteText=Clipboard.GetText();

// Empty entries are dropped, so blank clipboard lines never become rows.
String[] rows=pasteText.Split(new string[] {StringTable.tne(20667),StringTable.tne(20669)},StringSplitOptions.RemoveEmptyEntries);
int minRow,minCol;
if(!TryGetSelectionOrigin(grid,out minRow,out minCol)) {
System.Windows.Forms.MessageBox.Show(StringTable.tne(20671),StringTable.tne(20718),MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Hand);
return;
}
int rowOffset=minRow;
int colOffset=minCol;
// if grid's datasource property isnt assigned you wont
// be able to dynamically add rows from paste
// so, this conditionally adds more rows to the grid if need be.
var newBS=grid.DataSource as IBindingList;
// Counts the rows that will parse, plus one when the cursor sits on the new row, then subtracts
// the rows already present below the origin. For example, 3 good rows pasted at row 4 into a list
// of 5 gives 3 + 4 - 5 = 2 items to add.
if(newBS.AllowNew) {
int newRows=0;
if(grid.CurrentCell.OwningRow.IsNewRow)
newRows=1;

// Parsing is tried against row 0 here, so this count depends only on whether values convert and
// fit the columns.
for(int i = 0; i < rows.Length; i++) {
var row=rows[i];
if(TryParseClipboardRow(ref row,0,colOffset,grid))
newRows++;
}
newRows=newRows+rowOffset-newBS.Count;
if(newRows > 0) {
// The grid is unbound while items are added and rebound once afterwards.
grid.DataSource=null;
for(int i = 0; i < newRows; i++) {
newBS.AddNew();
}
grid.DataSource=newBS;
}
}
for(int r = 0; r < rows.Length;r++) {
String row=rows[r];
if(row.StartsWith(StringTable.tne(2301))) {
row=row.Remove(0,1);
}
// A row that fails to parse is skipped without moving rowOffset, so the next good row lands in the
// same grid row.
if(!TryParseClipboardRow(ref row,rowOffset,colOffset,grid))
continue;
try {
//get values separated with tabs
String[] values=row.Split(new char[] {'\t'});
for(int i = 0; (i<values.Length); i++) {
if((colOffset+i)>=grid.ColumnCount)
break;

// Values past the last column are dropped, and each value is converted to the cell's type before
// it is stored.
grid[colOffset+i,rowOffset].Value=Convert.ChangeType(values[i],grid[colOffset+i,rowOffset].ValueType);
}
ValidateRow(rowOffset,grid);
rowOffset++;
} catch(FormatException) {
grid.CancelEdit();
continue;
}
}
// Selection goes back to the origin cell that was found before the paste.
grid.CurrentCell.Selected=false;
grid[minCol,minRow].Selected=true;
} break;
case Keys.X: {
// Cut copies the selected cells, then removes only the selected rows, skipping the new row; cells
// selected without their whole row are copied but stay in the grid.
if(!b.Control||b.KeyCode != Keys.X)break;
//convert to DataObject
DataObject upperDataObj=grid.GetClipboardContent();
if(upperDataObj == null)break;

Clipboard.SetDataObject(upperDataObj);
//exclude the new row
var rows=grid.SelectedRows;

foreach(DataGridViewRow item in rows) {
if(!item.IsNewRow)
grid.Rows.Remove(item);
}
} break;
}
}
/// <summary>
/// Finds the top-left corner of the selection, trying selected cells first, then selected columns
/// with row 0, then selected rows with column 0. Cells at row 2, column 3 and row 4, column 1 give
/// row 2, column 1. With nothing selected it returns false.
/// </summary>
static bool TryGetSelectionOrigin(DataGridView grid,out int minRow,out int minCol) {

minRow=int.MaxValue;
if(grid.SelectedCells.Count > 0) {
minCol=int.MaxValue;
foreach(DataGridViewCell cell in grid.SelectedCells) {
if(cell.RowIndex < minRow) {
minRow=cell.RowIndex;
}
if(cell.ColumnIndex < minCol) {
minCol=cell.ColumnIndex;
}
}
return true;
}
if(grid.SelectedColumns.Count > 0) {
minRow=0;
minCol=int.MaxValue;
foreach(DataGridViewColumn col in grid.SelectedColumns) {
if(col.Index < minCol) {
minCol=col.Index;
}
}
return true;
}
if(grid.SelectedRows.Count > 0) {
minCol=0;
foreach(DataGridViewRow row in grid.SelectedRows) {
if(row.Index < minRow) {
minRow=row.Index;
}
}
return true;
}
minCol=0;
return false;
}
/// <summary>
/// Checks that a clipboard row fits grid row i from column o onward and that each value converts to
/// its cell's type. It then rewrites buffer with only the values that fit inside the grid, joined
/// by the same string that is stripped from the front. Empty values take the column's
/// DataSourceNullValue. Any exception, including a failed conversion, gives false, and buffer may
/// already have lost its leading string by then.
/// </summary>
bool TryParseClipboardRow(ref String buffer,int i,int o,DataGridView grid) {
try {
if(i < grid.RowCount && buffer.Length > 0) {
var r=new List<string> {};
if(buffer.StartsWith(StringTable.tne(2301)))
buffer=buffer.Remove(0,1);

var arr=buffer.Split(new char[] {'\t'});
for(int e=0;e<arr.GetLength(0);e++) {
//ranges check
if(o+e>=grid.ColumnCount)
break;

var value=arr[e];
if(string.IsNullOrEmpty(arr[e]))
value=Convert.ToString(grid.Columns[o+e].DefaultCellStyle.DataSourceNullValue);
Convert.ChangeType(value,grid[o+e,i].ValueType);
r.Add(value);
}
buffer=string.Join(StringTable.tne(2301),r.ToArray());
return true;
}
} catch { }
return false;
}
}
