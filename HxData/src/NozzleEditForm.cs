/*
 * Edits one nozzle's FlangeDescription in place through a dialog. The caller sets Nozzle and
 * Codes, and optionally Units and NominalBore, before the form loads. The constructor binds four
 * combo boxes to empty binding lists. The Load handler fills those lists from Codes, selects the
 * nozzle's current values and runs validation so empty fields show an error at once. The OK
 * handler checks each selection in turn and copies it back into Nozzle and its Payload, closing
 * only when every check passes. Cancel closes without writing anything.
 */
using System;
using Common;
using HxData.Model;
using System.Windows.Forms;
using CustomCommon.Forms;
using System.ComponentModel;
using System.Linq;
using Measurements.UnitSystems;
using CustomForms;
using MetalMaterial = GuiMetalMatlCode;

/// <summary>
/// Form used to edit the data of a single nozzle.
/// </summary>
public partial class NozzleEditForm : CustomInputForm
{

    /// <summary>
    /// The caller's object, not a copy: OK writes straight into it.
    /// </summary>
    private FlangeDescription nozzle;
    /// <summary>
    /// Starts as the US unit system; the Units setter can replace it before Load to change the
    /// length unit shown.
    /// </summary>
    private UnitSystem ddDefaultUnitSystem = Measurements.UnitSystems.UnitSystem.CreateInstance(Measurements.UnitSystems.UnitSystems.US);
    /// <summary>
    /// Holds wrapped materials so each entry displays a label for EngineeringStandard rather than
    /// the raw code.
    /// </summary>
    private BindingList<NozzleMaterialItem> ddMaterialsBindingList = new BindingList<NozzleMaterialItem>();
    private BindingList<ConnectionCode> connectionCodesBindingList = new BindingList<ConnectionCode>();
    private BindingList<RatingCode> ratingCodesBindingList = new BindingList<RatingCode>();
    private BindingList<NominalSize> nominalSizesBindingList = new BindingList<NominalSize>();

    public NozzleEditForm(EngineeringStandards std) {
        InitializeComponent();
        EngineeringStandard = std;
        UseEnterKeyAsTab = AppSettings2.UseEnterKeyAsTab;
        // The material combo is not registered here, so OK's validation covers only these five
        // controls; the material check is done inside btnOK_Click.
        okActiveButton.AddValidatedControl(nozzleServiceComboBox);
        okActiveButton.AddValidatedControl(nominalSizeComboBox);
        okActiveButton.AddValidatedControl(lengthUserControl1);
        okActiveButton.AddValidatedControl(connectionComboBox);
        okActiveButton.AddValidatedControl(ratingComboBox);
        // Lists are bound while still empty; Load adds the items later, and BindingList change
        // notifications refresh the combos.
        nominalSizeComboBox.DataSource = nominalSizesBindingList;
        connectionComboBox.DataSource = connectionCodesBindingList;
        ratingComboBox.DataSource = ratingCodesBindingList;
        nozzleMatlComboBox.DataSource = ddMaterialsBindingList;
    }

    public EngineeringStandards EngineeringStandard { get; private set; }

    public int NominalBore { get; set; }

    /// <summary>
    /// The unit system we are using
    /// </summary>
    public UnitSystem Units {
        get { return ddDefaultUnitSystem; }
        set { ddDefaultUnitSystem = value; }
    }

    /// <summary>
    /// The nozzle being edited
    /// </summary>
    public FlangeDescription Nozzle {
        get { return nozzle; }
        set { nozzle = value; }
    }

    /// <summary>
    /// The source of the sizes, connections, ratings and materials offered
    /// </summary>
    public IHxModelSource Codes { get; set; }

    /// <summary>
    /// Handle the Form's Load event
    /// </summary>
    /// <param name="sender">The sending object</param>
    /// <param name="e">The arguments</param>
    private void NozzleEditForm_Load(object sender, EventArgs e) {

        // Enum.GetValues returns an Array, which is copied to object[] because Items.AddRange
        // needs that type.
        var flowValues = Enum.GetValues(typeof(NozzleFlow));
        object[] flowValuesArray = new object[flowValues.Length];
        flowValues.CopyTo(flowValuesArray, 0);

        nozzleServiceComboBox.Items.AddRange(flowValuesArray);
        // Nozzle is read here without a null check, so it must be set before the form is shown.
        nozzleServiceComboBox.SelectedItem = Nozzle.Flow;

        foreach (var size in Codes.NominalSizes) {
            nominalSizesBindingList.Add(size);
        }
        foreach (var connection in Codes.ConnectionCodes) {
            connectionCodesBindingList.Add(connection);
        }
        foreach (var rating in Codes.RatingCodes) {
            ratingCodesBindingList.Add(rating);
        }
        // Only materials in the Nozzle metal group are offered; the nozzle's current material is
        // selected from this filtered list.
        foreach (var it in Codes.MetalMatlCodes.Where(mc => mc.HasMetalGroup(MetalGroups.Nozzle))) {
            ddMaterialsBindingList.Add(new NozzleMaterialItem(it, EngineeringStandard));
        }
        // The unit is set before the value, and the projection is converted into that same unit,
        // so the number and the unit shown agree.
        lengthUserControl1.SelectedLengthType = Units.DefaultLength;

        lengthUserControl1.Value = Nozzle.Payload.Projection.Convert(Units.DefaultLength);
        nominalSizeComboBox.SelectedItem = Nozzle.Payload.NominalSize;
        connectionComboBox.SelectedItem = Nozzle.Payload.ConnectionCode;
        ratingComboBox.SelectedItem = Nozzle.Payload.RatingCode;
        nozzleMatlComboBox.SelectedItem = Nozzle.Payload.MatlCode;
        useSizingCheckBox.Checked = Nozzle.Payload.IsElbow;

        // Bores 1 to 4 add the bore itself to the title. Bores 5 to 8 add the bore minus 4, so 6
        // gives " 2". Zero, negative values or values above 8 leave the title unchanged.
        if (IsSmallBore(NominalBore)) {
            Text = Text + " " + NominalBore;
        } else if (IsMediumBore(NominalBore)) {
            Text = Text + " " + (NominalBore - 4);
        }
        // Fires the Validating handlers now, so any combo left without a selection shows its error
        // as soon as the form opens.
        ValidateChildren();
    }

    /// <summary>
    /// True only for 5 through 8; the outer test for a positive value is already implied by the
    /// inner one.
    /// </summary>
    public bool IsMediumBore(int nominalBore) {
        if (nominalBore > 0) {
            if (nominalBore > 4) {
                return nominalBore <= 8;
            }
        }
        return false;

    }

    /// <summary>
    /// True only for 1 through 4 inclusive.
    /// </summary>
    public bool IsSmallBore(int nominalBore) {
        return nominalBore > 0 && nominalBore <= 4;
    }

    /// <summary>
    /// The OK button event handler
    /// </summary>
    /// <param name="sender">The sending object</param>
    /// <param name="e">The arguments.</param>
    private void btnOK_Click(object sender, EventArgs e) {
        // Each field is written as soon as its check passes, so if a later check fails, the
        // earlier fields of Nozzle have already changed.
        if (nominalSizeComboBox.Text.Length == 0) {
            MessageBox.Show("Please select a size for the nozzle.", strings.CapInputError);
            nominalSizeComboBox.Focus();
            return;
        }
        // Diameter is derived from the displayed text, while Payload.NominalSize below takes the
        // selected object itself.
        Nozzle.Diameter = GridHelpers.GetNozzleSize(nominalSizeComboBox.Text);

        if (nozzleServiceComboBox.SelectedItem == null) {
            MessageBox.Show(strings.PleaseSelectServiceForNozzle, strings.CapInputError);
            nozzleServiceComboBox.Focus();
            return;
        }
        Nozzle.Flow = (NozzleFlow)nozzleServiceComboBox.SelectedItem;

        Nozzle.Payload.NominalSize = (NominalSize)nominalSizeComboBox.SelectedItem;
        Nozzle.Payload.Flow = Nozzle.Flow;
        Nozzle.Payload.Projection.MeasurementUOM = lengthUserControl1.SelectedLengthType;
        Nozzle.Payload.Projection.Value = lengthUserControl1.Value;

        // Projection and NominalSize have already been stored by this point, even if this check
        // stops the save.
        if (connectionComboBox.SelectedItem == null) {
            MessageBox.Show("Please select a connection for the nozzle.", strings.CapInputError);
            connectionComboBox.Focus();
            return;
        }
        Nozzle.Payload.ConnectionCode = (ConnectionCode)connectionComboBox.SelectedItem;

        if (ratingComboBox.SelectedItem == null) {
            MessageBox.Show("Please select a rating for the nozzle.", strings.CapInputError);
            ratingComboBox.Focus();
            return;
        }
        Nozzle.Payload.RatingCode = (RatingCode)ratingComboBox.SelectedItem;

        if (nozzleMatlComboBox.SelectedItem == null) {
            MessageBox.Show(CommonStrings.PleaseSelectMaterialForNozzle, CommonStrings.CapInputError);
            nozzleMatlComboBox.Focus();
            return;
        }

        Nozzle.Payload.MatlCode = ((NozzleMaterialItem)nozzleMatlComboBox.SelectedItem).MetalMatlCode;

        Nozzle.Payload.IsElbow = useSizingCheckBox.Checked;

        // Reached only when every selection is present.
        Close();
    }

    private void CancelActiveButton_Click(object sender, EventArgs e) {
        // Closes without touching Nozzle, so the values written by a failed OK attempt remain in
        // place.
        Close();
    }

    /// <summary>
    /// Shared by four combos; they all show the same service message when empty. It never sets
    /// e.Cancel, so focus can still leave the control.
    /// </summary>
    void NozzleComboBox_Validating(object sender, CancelEventArgs e) {
        BindableComboBox combo = sender as BindableComboBox;
        if (combo == null) {
            return;
        }

        switch (combo.Text.Length) {
            case 0:
                combo.SetError(strings.PleaseSpecifyNozzleService);
                break;
            default:
                combo.HideError(strings.PleaseSpecifyNozzleService);
                break;
        }
    }

    private void NozzleLengthUserControlValidating(object sender, CancelEventArgs e) {
        // An error is shown only for empty text; the value itself is not range-checked here.
        if (0 == lengthUserControl1.Text.Length) {
            lengthUserControl1.SetError(strings.PleaseSpecifyNozzleLength);
        } else {
            lengthUserControl1.HideError(strings.PleaseSpecifyNozzleLength);
        }
    }

    /// <summary>
    /// A nozzle material shown with its label for the engineering standard.
    /// </summary>
    private sealed class NozzleMaterialItem
    {
        public NozzleMaterialItem(MetalMatlCode metalMatlCode, EngineeringStandards engineeringStandard) {
            MetalMatlCode = metalMatlCode;
            EngineeringStandard = engineeringStandard;
        }

        public MetalMatlCode MetalMatlCode { get; private set; }

        public EngineeringStandards EngineeringStandard { get; private set; }

        /// <summary>
        /// The combo shows this label, so the same material can read differently under another
        /// standard.
        /// </summary>
        public override string ToString() {
            return MetalMatlCode.GetLabel(EngineeringStandard);
        }

        /// <summary>
        /// Compares equal both to a GuiMetalMatlCode, using its inner code, and to a bare code,
        /// which lets a raw code such as Payload.MatlCode match a wrapped item.
        /// </summary>
        public override bool Equals(object obj) {
            if (obj is MetalMaterial) {
                return MetalMatlCode.Equals((obj as MetalMaterial).MetalMatlCode);
            }
            return MetalMatlCode.Equals(obj);
        }

        /// <summary>
        /// Hashes the wrapped code, consistent with Equals comparing only the code.
        /// </summary>
        public override int GetHashCode() {
            return MetalMatlCode.GetHashCode();
        }
    }
}
