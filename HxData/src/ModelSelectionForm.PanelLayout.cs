/*
 * Arranges the model-selection form's controls and refreshes captions, measurement defaults and
 * option visibility from the current selections. The layout method shows, hides, moves and resizes
 * controls, and moves several selectors into new parent panels. Once, while the unit system is
 * off, it also lifts three panels and then switches the unit system on. The measurement method
 * writes lengths into ValidationService from the material, location and standard, then pushes them
 * to the inputs. The label methods choose string-table captions by flow direction, active side and
 * run type. UIContext queues filtering onto the UI thread.
 */
using System;
using System.Linq;
using System.Drawing;
public partial class ModelSelectionForm: CustomForms.PersistStateForm, IModelSelectionView{
/// <summary>
/// Positions below are absolute pixel values, so they only line up with the designer layout they
/// were written against.
/// </summary>
private void ApplyPanelLayout(){
// These are only given values inside the unit-system branch, where they hold the top panel height
// and half of it.
int a=0,b=0;
filterByModelCheckBox.Visible = true;
helpLink.Visible = false;
areaPanel.Visible = false;
// areaPanel is hidden just above, so flowPanel takes over its row at x 192.
flowPanel.Location = new Point(192, areaPanel.Location.Y);
includeSealCheck.Visible = false;
includeSealCheck.Checked = false;
EleventhLabel.Visible = true;
rightPanel.Height = 172;
centerPanel.Height = 172;
bottomPanel.Height = 172;
leftSidePanel.Height = 141;
middlePanel.Height = 141;
toolbarPanel.Height = 141;
ItemSelectorEleven.Visible = true;
ItemSelectorSix.Visible = true;

shellSettingsGroupBox.Visible = false;
tubeSettingsGroupBox.Visible = false;
flangeSettingsGroupBox.Visible = false;
baffleSettingsGroupBox.Visible = false;
nozzleSettingsGroupBox.Visible = false;
passSettingsGroupBox.Visible = false;
SideTwoNominalSelector.Visible = false;
SideTwoExtraSelector.Visible = false;
SideOneNominalSelector.Visible = false;
SideOneExtraSelector.Visible = false;

// Controls.Add moves each control into the new panel, so the Location values set below are
// relative to that panel.
middlePanel.Controls.Add(ItemSelectorTen);
middlePanel.Controls.Add(SideTwoNominalSelector);
middlePanel.Controls.Add(SideOneNominalSelector);
toolbarPanel.Controls.Add(ItemSelectorSeven);
toolbarPanel.Controls.Add(SideTwoExtraSelector);
toolbarPanel.Controls.Add(SideOneExtraSelector);
ItemSelectorTen.Location = new Point(5, 33);
ItemSelectorSeven.Location = new Point(5, 33);
NinthLabel.Location = new Point(17, 69);
ItemSelectorNine.Location = new Point(5, 62);
ItemSelectorFive.Location = new Point(5, 62);
leftPanel.Location = new Point(leftPanel.Location.X, 257);
footerPanel.Location = new Point(footerPanel.Location.X, 257);
leftPanel.Height = 88;
footerPanel.Height = 88;

TwentySixthLabel.Text = StringTable.GetString(63673);
SideOneSelector.DataSource = gridBindingSource;
TwentyFifthLabel.Text = StringTable.GetString(63693);
TwentyFifthLabel.Location = new Point(152, 320);

furnaceChoice.Visible = true;
heatPumpChoice.Visible = true;
outletPressureBox.Visible = true;
inletPressureBox.Visible = true;
TwentyFourthLabel.Visible = true;
flowRateBox.Visible = true;
senaryChoice.Visible = true;
inletTemperatureBox.Visible = true;
outletTemperatureBox.Visible = true;
includeSupportCheck.Visible = false;
includeTieRodCheck.Visible = false;
inletPressureLabel.Location = new Point(84, inletPressureLabel.Location.Y);
inletTemperatureLabel.Location = new Point(76, inletTemperatureLabel.Location.Y);
foulingBox.Visible = false;
frameDepthBox.Visible = false;
TwentySixthLabel.Visible = true;
SideOneSelector.Visible = true;
SideOneSelector.IsCompact = true;
frameSelector.Visible = false;
TwentySixthLabel.Location = new Point(195, 207);
SideOneSelector.Location = new Point(352, 201);

DetailsGroup.Text = StringTable.GetString(63702);
DetailsGroup.Visible = true;
optionsGroupBox.Visible = true;
frameGroupBox.Visible = false;
ItemSelectorFour.DataSource = CoverItemsBindingList;
exportScaleBox.Visible = false;
exportMarginBox.Visible = false;
exportHeightBox.Visible = false;
exportWidthBox.Visible = false;
exportLabel.Visible = false;

outletPressureLabel.Text = StringTable.GetString(4018);
inletPressureLabel.Text = StringTable.GetString(4010);
outletTemperatureLabel.Text = StringTable.GetString(4018);
inletTemperatureLabel.Text = StringTable.GetString(4010);

printGroupBox.Visible = true;
listGroupBox.Visible = false;
foulingResistanceConverter.Visible = false;
// The label takes exportLabel's X even though exportLabel is hidden above, and it has to be placed
// before hxResistanceControl, which is positioned from it.
TwentySeventhLabel.Location = new Point(exportLabel.Location.X, 350);
frameDetailLabel.Visible = false;
ItemSelectorNine.Visible = true;
ItemSelectorFive.Visible = true;
frameDetailGroupBox.Visible = false;
// Places the control 40 px to the right of the label's right edge and 5 px higher. For example, a
// label at X 10 and width 100 gives X 150 and Y 345.
hxResistanceControl.Location = new Point(TwentySeventhLabel.Location.X + TwentySeventhLabel.Size.Width + 40, TwentySeventhLabel.Location.Y - 5);
frameHeightBox.Visible = false;
frameWidthBox.Visible = false;

// IsUnitSystemEnabled is set to true at the end of this block, so on later calls the panels are
// not shifted up a second time.
if (!IsUnitSystemEnabled){
statusValueLabel.Visible = false;
statusTitleLabel.Visible = false;
topPanel.Visible = true;
statusPanel.Visible = true;
rightSidePanel.Visible = true;
a = topPanel.Height;
// For example, a top panel 45 px high gives b = 22, so the bottom, right and center panels each
// move 22 px up.
b = Convert.ToInt32(Math.Truncate(a/2d)); //will round down
bottomPanel.Top = bottomPanel.Top - b;
rightPanel.Top = rightPanel.Top - b;
centerPanel.Top = centerPanel.Top - b;
IsUnitSystemEnabled = true;
ItemSelectorTwelve.IsCompact = true;
ItemSelectorEight.IsCompact = true;
}

noRangeRadio.Visible = true;
diagonalFlowRadio.Visible = true;
fullRangeRadio.Visible = true;
supportGroupBox.Visible = false;
exportGroupBox.Visible = true;
includeCoatingCheck.Visible = false;
includeInsulationCheck.Visible = false;
areaLabel.Visible = false;
lengthConverter.Visible = false;
lengthLabel.Visible = false;
areaConverter.Visible = false;
}
/// <summary>
/// Does nothing unless the form is in batch mode, the selection is not locked and the material
/// selector holds a valid choice.
/// </summary>
private void ApplyMeasurementDefaults(){
if (!IsBatchMode){
return;
}
if (isSelectionLocked){
return;
}
// A selected value of -1 counts as no material selected, as does a missing item or a selector
// error.
if (ItemSelectorFour.SelectedItem == null || ItemSelectorFour.HasError() || (int)ItemSelectorFour.SelectedValue == -1){
return;
}

// For the three listed steels, SecondLength is 1.6 mm for a non-code standard at any location or
// for the ASME pairing, and 1.3 mm for the PED pairing. Any other combination leaves SecondLength
// and ThirdLength unchanged.
if ((HxData.Model.MetalMatlCodes)ItemSelectorFour.SelectedValue == HxData.Model.MetalMatlCodes.Carbon_Steel || (HxData.Model.MetalMatlCodes)ItemSelectorFour.SelectedValue == HxData.Model.MetalMatlCodes.P265GH || (HxData.Model.MetalMatlCodes)ItemSelectorFour.SelectedValue == HxData.Model.MetalMatlCodes.SA_516_70){
if (((HxData.Model.ProductionLocations)ProductionLocationCombo.SelectedValue == HxData.Model.ProductionLocations.WichitaFalls && (HxData.Model.EngineeringStandards)ItemSelectorOne.SelectedValue == HxData.Model.EngineeringStandards.ASME) || (HxData.Model.EngineeringStandards)ItemSelectorOne.SelectedValue == HxData.Model.EngineeringStandards.NonCode){
ValidationService.SecondLength = new Measurements.Length(Measurements.LengthType.MilliMeter, 1.6d);
}

if ((HxData.Model.ProductionLocations)ProductionLocationCombo.SelectedValue == HxData.Model.ProductionLocations.Vanersborg && (HxData.Model.EngineeringStandards)ItemSelectorOne.SelectedValue == HxData.Model.EngineeringStandards.PED){
ValidationService.SecondLength = new Measurements.Length(Measurements.LengthType.MilliMeter, 1.3d);
}
}
else{
// For every other material, both lengths are reset to zero.
ValidationService.SecondLength = new Measurements.Length(Measurements.LengthType.MilliMeter, 0d);
ValidationService.ThirdLength = new Measurements.Length(Measurements.LengthType.MilliMeter, 0d);
}

// Runs on every path that gets past the early returns, including when neither length was changed
// above.
ValidationService.PushValuesToInputs();
}
private void UpdateFlowLabels(){
// viewModel.Tag must hold a FlowDirectionFluid value for this unboxing cast to succeed.
Common.FlowDirectionFluid flowDirection= (Common.FlowDirectionFluid) viewModel.Tag;
// When the flow is not counter-current, the captions do not depend on the active side.
if (flowDirection != Common.FlowDirectionFluid.CounterCurrent){
shellSettingsGroupBox.Text = StringTable.GetString(63717);
tubeSettingsGroupBox.Text = StringTable.GetString(63717);
flangeSettingsGroupBox.Text = StringTable.GetString(63731);
baffleSettingsGroupBox.Text = StringTable.GetString(63731);
nozzleSettingsGroupBox.Text = StringTable.GetString(63731);
passSettingsGroupBox.Text = StringTable.GetString(63731);
return;
}

Common.HeatExchangerSide side= PresenterInstance.ActiveSide;
// For Side2, the tube, baffle and pass boxes get the first pair of captions and the shell, flange
// and nozzle boxes get the second pair. Any other side swaps the two groups.
if (side != default(Common.HeatExchangerSide) && PresenterInstance.ActiveSide == Common.HeatExchangerSide.Side2)
{tubeSettingsGroupBox.Text = StringTable.GetString(63717);
baffleSettingsGroupBox.Text = StringTable.GetString(63731);
passSettingsGroupBox.Text = StringTable.GetString(63731);
shellSettingsGroupBox.Text = StringTable.GetString(63746);
flangeSettingsGroupBox.Text = StringTable.GetString(63761);
nozzleSettingsGroupBox.Text = StringTable.GetString(63761);
}else{shellSettingsGroupBox.Text = StringTable.GetString(63717);
flangeSettingsGroupBox.Text = StringTable.GetString(63731);
nozzleSettingsGroupBox.Text = StringTable.GetString(63731);
tubeSettingsGroupBox.Text = StringTable.GetString(63746);
baffleSettingsGroupBox.Text = StringTable.GetString(63761);
passSettingsGroupBox.Text = StringTable.GetString(63761);
}
}
private void Placeholder(){
}
/// <summary>
/// Decides whether the four extra option boxes and showWarnings are active. In batch mode they are
/// always off.
/// </summary>
internal void UpdateSuperOptionVisibility(){
Boolean isSuper= false;
if (!IsBatchMode){
// The boxes count as super when either check matches among the duplicate items: one check looks at
// their model combinations, the other at the models alone.
isSuper= IsSuperChangerSelected(DuplicateItems.Select(GetModelComb)) || IsSuperMaxSelected(DuplicateItems.Select(mc => mc.ModelComb.Model));
}

// The boxes are cleared whenever they are about to be hidden, before showWarnings
// is replaced below.
if (!isSuper){
fahrenheitOptionCheckBox.Checked = false;
includeFlangeCheck.Checked = false;
celsiusOptionCheckBox.Checked = false;
includeBoltCheck.Checked = false;
}

// showWarnings always follows the visibility of the four boxes.
showWarnings=isSuper;

fahrenheitOptionCheckBox.Visible = isSuper;includeFlangeCheck.Visible = isSuper;celsiusOptionCheckBox.Visible = isSuper;includeBoltCheck.Visible = isSuper;

// Captions are only refreshed when the boxes will be visible.
if (isSuper){
UpdateRunTypeLabels();
}
}
/// <summary>
/// Back-calculation and rating share one pair of captions, and optimization and batch share
/// another. Any other run type leaves the captions as they were.
/// </summary>
private void UpdateRunTypeLabels(){
Common.RunType runType= CurrentRunType;
switch(runType)
{case Common.RunType.BackCalculation:
case Common.RunType.Rating:

fahrenheitOptionCheckBox.Text = StringTable.GetString(63775);
includeFlangeCheck.Text = StringTable.GetString(63797);
celsiusOptionCheckBox.Text = StringTable.GetString(63775);
includeBoltCheck.Text = StringTable.GetString(63797);
return;
case Common.RunType.Optimization:
case Common.RunType.Batch:

fahrenheitOptionCheckBox.Text = StringTable.GetString(63820);
includeFlangeCheck.Text = StringTable.GetString(63843);
celsiusOptionCheckBox.Text = StringTable.GetString(63820);
includeBoltCheck.Text = StringTable.GetString(63843);
return;
default:
return;}
}
private void RefreshOnUiThread(){
// Post queues ApplyFilters on UIContext's thread with a null state and returns without waiting for
// it to run.
UIContext.Post(ApplyFilters, null);
}
}
