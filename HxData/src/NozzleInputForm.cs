/*
 * Dialog that edits a FlangeSpec in place. The caller must set NozzleData and CodeCatalog before
 * the form loads, and may set NozzleSize and Units. The constructor binds empty lists to the combo
 * boxes. On load, those lists are filled from the catalog, the spec's current values are selected,
 * the title gets a suffix based on NozzleSize, and validation runs. OK checks each selection in
 * turn, writes it back into the spec and closes the form; Cancel only closes it.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Common;
using CustomForms;
using HxData.Model;
using Measurements.UnitSystems;

public partial class NozzleInputForm : CustomInputForm
{
    #region Private Member Variables
    private EngineeringStandards engineeringStandard;
    /// <summary>
    /// Backing field for NozzleSize, which Load reads only to choose the title suffix.
    /// </summary>
    private int nozzleCount;
    private UnitSystem unitSystem;
    /// <summary>
    /// The spec is edited by reference: Load reads it and OK writes into the same object.
    /// </summary>
    private FlangeSpec nozzleWizardInput;
    private DataContext nozzles;
    /// <summary>
    /// Holds wrapped materials so each one displays its label for the form's standard.
    /// </summary>
    private BindingList<MaterialItem> metalMatlCodeItemsBindingList;
    private BindingList<ConnectionCode> connectionCodesBindingList;
    private BindingList<RatingCode> ratingCodesBindingList;
    private BindingList<NominalSize> nominalSizesBindingList;
    #endregion

    #region Constructor
    public NozzleInputForm(EngineeringStandards std)
    {
        // US units by default; a caller can assign Units before Load, because Load reads
        // Units.DefaultLength.
        unitSystem = UnitSystem.CreateInstance(UnitSystems.US);
        metalMatlCodeItemsBindingList = new BindingList<MaterialItem>();
        connectionCodesBindingList = new BindingList<ConnectionCode>();
        ratingCodesBindingList = new BindingList<RatingCode>();
        nominalSizesBindingList = new BindingList<NominalSize>();

        InitializeComponent();

        EngineeringStandard = std;

        UseEnterKeyAsTab = AppSettings2.UseEnterKeyAsTab;
        // Only these five controls are registered, so the material combo is checked in the OK
        // handler instead.
        this.okActiveButton.AddValidatedControl(comboBoxEditFlow);
        this.okActiveButton.AddValidatedControl(comboBoxEditNominalSize);
        this.okActiveButton.AddValidatedControl(lengthUserControlAttachmentDistance);
        this.okActiveButton.AddValidatedControl(comboBoxEditConnectionCode);
        this.okActiveButton.AddValidatedControl(comboBoxEditRatingCode);

        // The lists are attached while still empty; Load adds to these same instances rather than
        // replacing them.
        comboBoxEditNominalSize.BoundDataSource = nominalSizesBindingList;
        comboBoxEditConnectionCode.BoundDataSource = connectionCodesBindingList;
        comboBoxEditRatingCode.BoundDataSource = ratingCodesBindingList;
        comboBoxEditMetalMatlCode.BoundDataSource = metalMatlCodeItemsBindingList;
    }
    #endregion

    #region Properties
    public EngineeringStandards EngineeringStandard
    {
        get { return engineeringStandard; }
        private set { engineeringStandard = value; }
    }

    public int NozzleSize
    {
        get { return nozzleCount; }
        set { nozzleCount = value; }
    }

    public UnitSystem Units
    {
        get { return unitSystem; }
        set { unitSystem = value; }
    }

    public FlangeSpec NozzleData
    {
        get { return nozzleWizardInput; }
        set { nozzleWizardInput = value; }
    }

    public DataContext CodeCatalog
    {
        get { return nozzles; }
        set { nozzles = value; }
    }
    #endregion

    #region Form Events
    private void NozzleInputForm_Load(object sender, EventArgs e)
    {
        // The flow combo lists every NozzleFlow value; they are copied into an object array to
        // suit AddRange.
        var flows = System.Enum.GetValues(typeof(NozzleFlow));
        object[] obj = new object[flows.Length];
        flows.CopyTo(obj, 0);
        comboBoxEditFlow.ItemCollection.AddRange(obj);
        comboBoxEditFlow.SelectedEntry = nozzleWizardInput.Flow;

        foreach (var nom_size in CodeCatalog.NominalSizes)
        {
            nominalSizesBindingList.Add(nom_size);
        }

        foreach (var connectionCode in CodeCatalog.ConnectionCodes)
        {
            connectionCodesBindingList.Add(connectionCode);
        }

        foreach (var ratingCode in CodeCatalog.RatingCodes)
        {
            ratingCodesBindingList.Add(ratingCode);
        }

        // Only materials in the nozzle metal group are offered.
        foreach (var metalMatlCode in CodeCatalog.MetalMatlCodes.Where(mc => mc.HasMetalGroup(MetalGroups.Nozzle)))
        {
            var nozzleMetalMatlCodeItem = new MaterialItem(metalMatlCode, EngineeringStandard);
            metalMatlCodeItemsBindingList.Add(nozzleMetalMatlCodeItem);
        }

        lengthUserControlAttachmentDistance.SelectedLengthType = Units.DefaultLength;
        // The projection is converted into the default length unit so the value matches the unit
        // selected on the line above.
        lengthUserControlAttachmentDistance.Value = nozzleWizardInput.Payload.Projection.Convert(Units.DefaultLength);

        comboBoxEditNominalSize.SelectedEntry = nozzleWizardInput.Payload.NominalSize;
        comboBoxEditConnectionCode.SelectedEntry = nozzleWizardInput.Payload.ConnectionCode;
        comboBoxEditRatingCode.SelectedEntry = nozzleWizardInput.Payload.RatingCode;
        // Payload.MatlCode is a bare MetalMatlCode while the list holds MaterialItems;
        // MaterialItem.Equals accepts a bare code.
        comboBoxEditMetalMatlCode.SelectedEntry = nozzleWizardInput.Payload.MatlCode;
        checkEditInsertShell.Checked = nozzleWizardInput.Payload.IsElbow;

        // NozzleSize 1–4 appends " - Reference n", and 5–8 appends " - Attachment n-4" (for
        // example, 6 gives "Attachment 2"); 0, negatives and values above 8 leave the title
        // unchanged.
        if (IsSmallNozzleSize(NozzleSize))
        {
            this.Text = this.Text + " - Reference " + NozzleSize.ToString();
        }
        else if (IsValidNozzleSize(NozzleSize))
        {
            this.Text = this.Text + " - Attachment " + (NozzleSize - 4).ToString();
        }

        // Runs the Validating handlers, so empty required fields are marked as soon as the form
        // opens.
        this.ValidateChildren();
    }

    /// <summary>
    /// True for 5 through 8 inclusive: 4 returns false and 8 returns true.
    /// </summary>
    public bool IsValidNozzleSize(int count)
    {
        if (count > 4 && count <= 8)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Validates if the value falls in the Reference Inputs range.
    /// </summary>
    /// <param name="count"></param>
    /// <returns>Boolean if a value falls in the Reference Inputs range.</returns>
    public bool IsSmallNozzleSize(int count)
    {
        // True for 1 through 4 inclusive: 0 returns false.
        if (count > 0 && count <= 4)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    #endregion

    #region Control Events

    private void ComboBoxEdit_Validating(object sender, CancelEventArgs e)
    {
        // Shared by the flow, nominal size, connection and rating combos; e.Cancel is never set,
        // so an empty field gets a "Required" mark but focus can still leave it.
        ComboBoxHost comboBox = sender as ComboBoxHost;
        if (comboBox == null)
        {
            return;
        }
        if (comboBox.Text.Length == 0)
        {
            comboBox.SetError("Required");
        }
        else
        {
            comboBox.RemoveError("Required");
        }
    }

    private void LengthUserControlAttachmentDistance_Validating(object sender, CancelEventArgs e)
    {
        // Applies the same empty-text rule to the length control.
        if (lengthUserControlAttachmentDistance.Text.Length == 0)
        {
            lengthUserControlAttachmentDistance.SetError("Required");
        }
        else
        {
            lengthUserControlAttachmentDistance.RemoveError("Required");
        }
    }

    private void OkActiveButton_Click(object sender, EventArgs e)
    {
        // Each failed check shows a message, focuses the control and returns with the dialog still
        // open; values written before that check stay in the spec.
        var nozzleWizardInput = this.nozzleWizardInput;

        if (comboBoxEditNominalSize.Text.Length == 0)
        {
            MessageBox.Show(StringTable.GetText2(23845), "Validation");
            comboBoxEditNominalSize.Focus();
            return;
        }
        // Diameter is derived from the nominal size text, and it is stored before the flow check
        // runs.
        nozzleWizardInput.Diameter = ReportHelpers.NozzleSize(comboBoxEditNominalSize.Text);

        // Validate the data
        if (this.comboBoxEditFlow.SelectedEntry == null)
        {
            MessageBox.Show("Flow must be entered before proceeding.", "Validation");
            comboBoxEditFlow.Focus();
            return;
        }
        else
        {
            // Flow is written to both the spec and its payload so the two stay equal.
            nozzleWizardInput.Flow = (NozzleFlow)comboBoxEditFlow.SelectedEntry;
            nozzleWizardInput.Payload.Flow = nozzleWizardInput.Flow;
        }

        nozzleWizardInput.Payload.NominalSize = (NominalSize)comboBoxEditNominalSize.SelectedEntry;

        // The unit is stored with the value, so the projection keeps whatever unit the user chose
        // rather than being converted back.
        nozzleWizardInput.Payload.Projection.MeasurementUOM = lengthUserControlAttachmentDistance.SelectedLengthType;
        nozzleWizardInput.Payload.Projection.Value = lengthUserControlAttachmentDistance.Value;

        if (comboBoxEditConnectionCode.SelectedEntry == null)
        {
            MessageBox.Show("Connection code must be selected before proceeding.", "Validation");
            comboBoxEditConnectionCode.Focus();
            return;
        }
        nozzleWizardInput.Payload.ConnectionCode = (ConnectionCode)comboBoxEditConnectionCode.SelectedEntry;

        if (comboBoxEditRatingCode.SelectedEntry == null)
        {
            MessageBox.Show("Rating code must be selected before proceeding.", "Validation");
            comboBoxEditRatingCode.Focus();
            return;
        }
        nozzleWizardInput.Payload.RatingCode = (RatingCode)comboBoxEditRatingCode.SelectedEntry;


        if (comboBoxEditMetalMatlCode.SelectedEntry == null)
        {
            MessageBox.Show("Metal material must be selected before proceeding.", "Validation");
            comboBoxEditMetalMatlCode.Focus();
            return;
        }
        // Unwraps the MaterialItem so that only the bare code is stored.
        nozzleWizardInput.Payload.MatlCode = ((MaterialItem)comboBoxEditMetalMatlCode.SelectedEntry).MetalMatlCode;

        nozzleWizardInput.Payload.IsElbow = checkEditInsertShell.Checked;

        // Reached only after every field has been written.
        this.Close();
    }

    private void CancelActiveButton_Click(object sender, EventArgs e)
    {
        // Closes without writing anything into the spec.
        this.Close();
    }

    #endregion


}
