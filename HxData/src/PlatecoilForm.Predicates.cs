/*
 * Static predicates, selectors and small state-holding classes that the rest of the partial form
 * uses for filtering and callbacks. They cover metal-code and plate-thickness tests, a
 * concentration check that reports through the fluid picker's error, and routing of a fluid into a
 * picker by its access level. The nested classes keep an owner form, flags or a target list in
 * fields so that a single instance method can serve as the delegate. Closing any of the three
 * child forms calls RecalculateInputs(false, false).
 */
using System;
using System.Windows.Forms;
using Fluids;
using CustomForms;

public partial class PlatecoilForm : CustomForms.PersistStateForm, IModelSelectionView {
    private static bool IsHackSteamFluid(Fluid fluid) => fluid.IsFluidHackSteam;
    private void OnPrimaryFormClosing(object sender, System.ComponentModel.CancelEventArgs e) => this.RecalculateInputs(false, false);
    private void OnSecondaryFormClosing(object sender, System.ComponentModel.CancelEventArgs e) => this.RecalculateInputs(false, false);
    private void OnTertiaryFormClosing(object sender, System.ComponentModel.CancelEventArgs e) => this.RecalculateInputs(false, false);
    private static bool IsMetalCode11(HxData.Model.MetalMatlCode m) => m.code == 11;
    private static bool IsMetalCode70(HxData.Model.MetalMatlCode m) => m.code == 70;
    private static bool IsMetalCode21(HxData.Model.MetalMatlCode m) => m.code == 21;
    private static bool IsStandardVisible(HxData.Model.EngineeringStandard es) => es.ShowOnGUI;
    private static bool IsMetalCode11Variant(HxData.Model.MetalMatlCode m) => m.code == 11;
    private static bool IsMetalCode21Variant(HxData.Model.MetalMatlCode m) => m.code == 21;
    private static bool IsMetalCode70Variant(HxData.Model.MetalMatlCode m) => m.code == 70;
    private static bool IsMetalCode11Alternate(HxData.Model.MetalMatlCode m) => m.code == 11;
    private static bool IsMetalCode21Alternate(HxData.Model.MetalMatlCode m) => m.code == 21;
    private static bool IsMetalCode70Alternate(HxData.Model.MetalMatlCode m) => m.code == 70;
    /// <summary>
    /// The checks run in order: a fluid is selected, the text parses, the value is not above the
    /// maximum, and it is not below the minimum. The first failure sets the picker's error and
    /// returns, so Concentration is written only when every check passes.
    /// </summary>
    private static void ValidateConcentrationInput(FluidPicker picker, CustomTextBox textBox) {
        // Clearing first means that a valid entry removes the message left by an earlier bad one.
        picker.ClearError();
        if (picker.SelectedFluid == null) {
            picker.SetError(StringTable.tne(50783));
            return;
        }
        double concentration;
        // An empty string is rejected by the length test before TryParse runs.
        if (textBox.Text.Length == 0 || !double.TryParse(textBox.Text, out concentration)) {
            picker.SetError(StringTable.tne(56177));
            return;
        }
        // Both bounds are inclusive. With a maximum of 50, an entry of 50 passes and 60 gives an
        // error that shows 50 between two table strings.
        if (concentration > picker.SelectedFluid.GetMaxConc()) {
            picker.SetError(StringTable.tne(56203) + picker.SelectedFluid.GetMaxConc() + StringTable.tne(22334));
            return;
        }
        if (concentration < picker.SelectedFluid.GetMinConc()) {
            picker.SetError(StringTable.tne(56225) + picker.SelectedFluid.GetMinConc() + StringTable.tne(22334));
            return;
        }
        picker.SelectedFluid.Concentration = concentration;
    }
    /// <summary>
    /// Matches on the description text against the currency held in application settings.
    /// </summary>
    private static bool IsDefaultCurrency(HxData.Model.Currency c) => c.description == AppSettings2.Currency;
    private static int PlateThicknessIdOf(HxData.Model.PlateThickness row) => row.plateThicknessId;
    private static HxData.Model.DataPoint GetDataPoint(HxData.Model.PlatecoilRating rating) => rating.DataPoint;
    /// <summary>
    /// A multi-component fluid goes to SetMultiCompFluid. A fluid with Run access is set directly.
    /// Any other fluid is looked up by its number and package, so the picker selects its own
    /// matching entry.
    /// </summary>
    private static void ApplyFluidAccess(Fluid fluid, FluidPicker picker) { if(fluid.IsMultiCompFluid)
{ picker.SetMultiCompFluid(fluid as IMultiCompFluid); return;
 }
else { if(fluid.FluidAccessLevel == FluidAccessLevel.Run) {
picker.SetSingleFluid(fluid); return;
 }
else { picker.SelectFluidByNumber(fluid.FluidNumber, fluid.Package);
 }
 }
 }
    /// <summary>
    /// Routes a fluid the same way as ApplyFluidAccess, using early returns instead of nested else
    /// blocks.
    /// </summary>
    private static void ApplyFluidAccessAlt(Fluids.Fluid fluid, FluidPicker picker) { if(fluid.IsMultiCompFluid)
{ picker.SetMultiCompFluid(fluid as Fluids.IMultiCompFluid); return;
 }
if(fluid.FluidAccessLevel == Fluids.FluidAccessLevel.Run) {
picker.SetSingleFluid(fluid); return;
 }
picker.SelectFluidByNumber(fluid.FluidNumber, fluid.Package);
 }
    private static bool IsInchThickness(HxData.Model.PlateThickness pt) => !pt.IsMM;
    private static double GetThicknessValue(HxData.Model.PlateThickness pt) => pt.thickness;
    /// <summary>
    /// Owner must be set before the callback runs. The object argument of AssignVbgFlag is ignored,
    /// and IsVbgEnabled becomes the enabled state of customerInfoEditor.
    /// </summary>
    private sealed class VbgFlagHandler {
      public PlatecoilForm Owner;
      public bool IsVbgEnabled;
      public VbgFlagHandler() {
      } public void AssignVbgFlag(object state) => Owner.customerInfoEditor.Enabled = IsVbgEnabled;
    }
    /// <summary>
    /// When Record.Value.utg is set, the link shows the value's own text; otherwise it shows a
    /// fixed table string.
    /// </summary>
    private sealed class StatusTextUpdater {
      public PlatecoilForm Owner;
      public LengthValueEventArgs Record;
      public StatusTextUpdater() {
      } public void UpdateStatusText(object state) =>
Owner.helpLink.Text = Record.Value.utg ? Record.Value.ToString() : StringTable.tne(21901);
    }
    private sealed class PlatecoilRatingMatcher {
      public HxData.Model.MetalMatlCode PlatecoilMatlCode;
      public int IsDoubleEmbossedFlag;
      public int IsEconocoilFlag;
      public PlatecoilForm Owner;
      public string Description;
      public PlatecoilRatingMatcher() {
      } public bool MatchesDescription(HxData.Model.PlateThickness row) => row.description.Equals(Description);
      /// <summary>
      /// A rating matches only if its emboss flag, econocoil flag and material code id equal the
      /// captured values, and its location bitmask contains the owner's location bit. For example,
      /// with a mask of 0b0110, the bit 0b0100 gives 0b0100 and matches, while 0b0001 gives 0 and
      /// fails.
      /// </summary>
      public bool MatchesRating(HxData.Model.PlatecoilRating pl) =>
 pl.isDoubleEmbossed == IsDoubleEmbossedFlag
 && pl.metalMatlCodeId == PlatecoilMatlCode.codeId
 && (pl.productionLocationBitMask & Owner.ProductionLocation.productionLocationBit) == Owner.ProductionLocation.productionLocationBit
 && pl.isEconocoil == IsEconocoilFlag;
    }
    /// <summary>
    /// InputSide must be set before use. Each method compares the fluid's number with a different
    /// field of that input side.
    /// </summary>
    private sealed class FluidNumberMatcher {
      public HxRemoting.Input.PlatecoilInputSide InputSide;
      public FluidNumberMatcher() {
      } public bool MatchesRalriroFluidNumber(Fluid fluid) =>
fluid.FluidNumber == InputSide.ralriroFluidNumber.Value;
      public bool MatchesFluidId(Fluid fluid) =>
fluid.FluidNumber == InputSide.fluidId.Value;
    }
    /// <summary>
    /// Target must be set before AddClone is used. Each call adds the result of fluid.Clone() to
    /// Target, not the fluid passed in.
    /// </summary>
    private sealed class ConversionState {
      public FluidList Target;
      public ConversionState() {
      } public void AddClone(Fluids.Fluid fluid) => Target.Add(fluid.Clone());
    }
}
