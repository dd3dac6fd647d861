/*
 * Shows a drop-down of fluids that can begin with up to two text entries, "0 - Specific
 * Properties" and "1 - Multi Component", which open an editor dialog instead of picking a fluid.
 * LoadFluids and the two flag setters keep those entries at the top. Catalog fluids follow them,
 * and a custom single fluid or mixture returned by a dialog is appended and selected. Each
 * selection change passes through FluidIndexChanged, which stores a restore target in
 * lastselectedfluidindex: either an index or one of two negative markers. RestoreSelection uses
 * that target to bring back the prior choice after a cancelled dialog, a drop-down closed with no
 * selection, or Escape.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Fluids;

[System.ComponentModel.DefaultEvent("SelectedIndexChanged")]
public class FluidPicker : BindableComboBox
{
    #region "Public Fluid Declarations"
    /// <summary>
    /// Toggles the Multi Component entry; while AppFlags.IsDesignMode is set only the flag is
    /// stored. When on, the entry goes to index 1 if Specific Properties is enabled, so it sits
    /// beneath that entry, otherwise to index 0. The Contains checks stop repeated sets from adding
    /// it twice, and turning the flag off removes it.
    /// </summary>
    [System.ComponentModel.DefaultValue(false)]
    public bool MultiComponent
    {
        get { return _ShowImageForMultiComp; }
        set
        {
            _ShowImageForMultiComp = value;
            if (AppFlags.IsDesignMode)
            {
                return;
            }

            if (_ShowImageForMultiComp)
            {
                if (!Items.Contains(const_MultiComponent))
                {
                    if ((SpecificProperties))
                    {
                        Items.Insert(1, const_MultiComponent);
                    }
                    else
                    {
                        Items.Insert(0, const_MultiComponent);
                    }
                }

                return;
            }

            if (Items.Contains(const_MultiComponent))
            {
                Items.Remove(const_MultiComponent);
            }
        }
    }


    /// <summary>
    /// The entry always goes in at index 0 when added, so an existing Multi Component entry moves
    /// to index 1, giving the same order that MultiComponent produces.
    /// </summary>
    public bool SpecificProperties
    {
        get { return _ShowSpecificProperties; }
        set
        {
            _ShowSpecificProperties = value;
            if (AppFlags.IsDesignMode)
            {
                return;
            }

            if (_ShowSpecificProperties)
            {
                if (false == Items.Contains(const_SpecificProperties))
                {
                    Items.Insert(0, const_SpecificProperties);
                }
            }
            else
            {
                if (Items.Contains(const_SpecificProperties))
                {
                    Items.Remove(const_SpecificProperties);
                }
            }
        }
    }

    /// <summary>
    /// Only stored here; FluidIndexChanged passes it into the editor dialogs when they open.
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.DefaultValue(false)]
    public bool CanEditProperties
    {
        get { return _ShowCustomOption; }
        set { _ShowCustomOption = value; }
    }


    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.DefaultValue(false)]
    public bool CanEditMultiComponent
    {
        get { return _ShowRefOption; }
        set { _ShowRefOption = value; }
    }

    /// <summary>
    /// Null when nothing is selected or when a text entry is selected, since only Fluid items pass
    /// the type test.
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public Fluid SelectedFluid
    {
        get
        {
            if (SelectedIndex < Items.Count && SelectedItem is Fluid)
            {
                return SelectedItem as Fluid;
            }

            return null;
        }
    }

    /// <summary>
    /// Exposes the re-entry flag of FluidIndexChanged. While it is true, a selection change neither
    /// opens a dialog nor updates the restore target. The handler clears it again at the end of
    /// every event.
    /// </summary>
    public bool IsBusy
    {
        get { return SpecifyingFluid; }
        set { SpecifyingFluid = value; }
    }

    #endregion

    #region "Private Fluid Declarations"
    /// <summary>
    /// Compared by string equality in FluidIndexChanged, and the leading digit matches the text
    /// HandleKeyDown checks when Enter is pressed.
    /// </summary>
    private const string const_SpecificProperties = "0 - Specific Properties";
    private const string const_MultiComponent = "1 - Multi Component";

    /// <summary>
    /// Markers stored in lastselectedfluidindex instead of an index. -98 means reselect
    /// SpecificFluid and -99 means reselect RefMixture, because those items are appended and
    /// removed, so their index is not fixed.
    /// </summary>
    private const int const_CustomFluidChoice = -99;
    private const int const_RefFluidChoice = -98;
    private bool _ShowSpecificProperties;
    /// <summary>
    /// These stay referenced even while they are out of Items, so RestoreSelection can add them
    /// back.
    /// </summary>
    private Fluid SpecificFluid;
    private IMultiCompFluid RefMixture;
    private bool SpecifyingFluid;
    private bool _ShowImageForMultiComp;
    private System.ComponentModel.IContainer components;
    private bool _ShowCustomOption;
    private bool _ShowRefOption;
    /// <summary>
    /// Restore target for RestoreSelection: an item index, one of the markers above, or -1, which
    /// clears the selection.
    /// </summary>
    private int lastselectedfluidindex = -1;
    #endregion

    #region "Public Fluid Procedures"
    public FluidPicker()
    {
        // The handlers are wired before the flag setters below run; on a fresh control those
        // setters find no entries to remove.
        InitializeComponent();

        // The font is changed only when that file exists under the folder named by ProgramW6432;
        // otherwise the inherited font stays.
        if (System.IO.File.Exists(Environment.GetEnvironmentVariable("ProgramW6432") + "\\arial.ttf"))
        {
            Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f);
        }

        SpecificProperties = false;
        MultiComponent = false;
        CanEditProperties = false;
        CanEditMultiComponent = false;
    }

    /// <summary>
    /// Adds fluids after the text entries without clearing existing items. i is the slot for the
    /// Multi Component entry: 1 when Specific Properties holds index 0, else 0. AddFluid skips
    /// items already present, so loading the same list twice adds nothing new.
    /// </summary>
    public void LoadFluids(FluidList FluidChoices)
    {
        int i = 0;
        if (_ShowSpecificProperties)
        {
            i = 1;
            if (!Items.Contains(const_SpecificProperties))
            {
                Items.Insert(0, const_SpecificProperties);
            }
        }

        if (_ShowImageForMultiComp && !Items.Contains(const_MultiComponent))
        {
            Items.Insert(i, const_MultiComponent);
        }

        FluidChoices.ForEach(AddFluid);
    }

    private void AddFluid(Fluid Fluid)
    {
        if (Items.Contains(Fluid) == false)
        {
            Items.Add(Fluid);
        }
    }

    /// <summary>
    /// Adds the first fluid in FluidChoices that matches both number and package, without selecting
    /// it. Null entries are skipped, and nothing happens when there is no match.
    /// </summary>
    public void FindAndSelectFluid(int FluidNumber, Tier FluidPack, FluidList FluidChoices)
    {
        Fluid FluidToSet = null;
        foreach (Fluid tempLoopVar_Fluid in FluidChoices)
        {
            var Fluid = tempLoopVar_Fluid;
            if (Fluid != null)
            {
                if (Fluid.FluidNumber == FluidNumber & Fluid.Package == FluidPack)
                {
                    FluidToSet = Fluid;
                    break;
                }
            }
        }

        if (FluidToSet != null)
        {
            AddFluid(FluidToSet);
        }
    }

    public void ClearFluids()
    {
        Items.Clear();
    }

    /// <summary>
    /// The index is read after the removals, so it refers to the list without the custom and
    /// mixture items.
    /// </summary>
    public void ResetSelectionState()
    {
        DisableSpecificProperties();
        DisableMultiComp();
        SpecificFluid = null;
        RefMixture = null;
        lastselectedfluidindex = SelectedIndex;
    }

    /// <summary>
    /// Custom is tested first, so a fluid flagged as both custom and multi-component goes to
    /// SetSingleFluid. A plain fluid is selected only if a matching number and package is already
    /// in Items.
    /// </summary>
    public void ApplyFluid(Fluid Fluid)
    {
        if (Fluid == null)
        {
            return;
        }

        if (Fluid.IsCustomFluid)
        {
            SetSingleFluid(Fluid);
            return;
        }

        if (Fluid.IsMultiCompFluid)
        {
            SetMultiCompFluid(Fluid as IMultiCompFluid);
            return;
        }

        SelectFluidByNumber(Fluid.FluidNumber, Fluid.Package);
    }

    /// <summary>
    /// Removes any shown custom or mixture item, appends this fluid and selects it. It then stores
    /// -98 because its index depends on the rest of the list. RefMixture keeps its reference, so
    /// RestoreSelection may re-add it later. Setting SelectedItem raises SelectedIndexChanged; when
    /// called from FluidIndexChanged, the busy flag stops that nested event from opening a dialog.
    /// </summary>
    public void SetSingleFluid(Fluid Fluid)
    {
        DisableMultiComp();
        DisableSpecificProperties();
        SpecificFluid = Fluid;
        SpecificFluid.FluidAccessLevel = FluidAccessLevel.Run;
        Items.Add(SpecificFluid);
        SelectedItem = SpecificFluid;
        lastselectedfluidindex = const_RefFluidChoice;
    }

    /// <summary>
    /// Same steps as SetSingleFluid for a mixture, storing -99 so RestoreSelection reselects
    /// RefMixture by reference.
    /// </summary>
    public void SetMultiCompFluid(IMultiCompFluid Mixture)
    {
        DisableSpecificProperties();
        DisableMultiComp();
        RefMixture = Mixture;
        RefMixture.FluidAccessLevel = FluidAccessLevel.Run;
        Items.Add(RefMixture);
        SelectedItem = RefMixture;
        lastselectedfluidindex = const_CustomFluidChoice;
    }
    #endregion

    #region "DisableSpecificProperties Function"
    /// <summary>
    /// Only the list entry goes; SpecificFluid is kept so RestoreSelection can put it back.
    /// </summary>
    private void DisableSpecificProperties()
    {
        var tempLoopVar_item = SpecificFluid;
        if (!(tempLoopVar_item == null))
        {
            if (Items.Contains(SpecificFluid))
            {
                Items.Remove(SpecificFluid);
            }
        }
    }
    #endregion

    #region "DisableMultiComp Subroutine"
    private void DisableMultiComp()
    {
        var tempLoopVar_item = RefMixture;
        if (!(tempLoopVar_item == null))
        {
            if (Items.Contains(RefMixture))
            {
                Items.Remove(RefMixture);
            }
        }
    }
    #endregion

    #region "Public Sub SelectFluidByNumber"
    /// <summary>
    /// Takes the first Fluid in list order with the given package and number; text entries fail the
    /// as-cast and are skipped. With no match the selection is left unchanged.
    /// </summary>
    public void SelectFluidByNumber(int FluidNumber, Tier FluidPack)
    {
        Fluid FluidToSet = null;
        System.Collections.IEnumerator tempLoopVar_item = Items.GetEnumerator();
        try
        {
            while (tempLoopVar_item.MoveNext())
            {
                var item = tempLoopVar_item.Current;
                Fluid ItemFluid = item as Fluid;
                if (ItemFluid != null)
                {
                    if ((ItemFluid.Package == FluidPack & ItemFluid.FluidNumber == FluidNumber))
                    {
                        FluidToSet = ItemFluid;
                        break;
                    }
                }
            }
        }
        finally
        {
            IDisposable disposable = tempLoopVar_item as IDisposable;
            if (disposable != null)
            {
                disposable.Dispose();
            }
        }

        if (FluidToSet != null)
        {
            SelectedItem = FluidToSet;
        }
    }
    #endregion

    /// <summary>
    /// Names of listed fluids for the dialogs, leaving out text entries and the current custom and
    /// mixture items. The object casts compare references, so only those exact instances are left
    /// out.
    /// </summary>
    private List<string> FluidComponentList()
    {
        List<string> Names = new List<string>();
        foreach (object item in Items)
        {
            Fluid ItemFluid = item as Fluid;
            if (ItemFluid == null)
            {
                continue;
            }

            if ((object)ItemFluid == (object)SpecificFluid || (object)ItemFluid == (object)RefMixture)
            {
                continue;
            }

            Names.Add(ItemFluid.Name);
        }

        return Names;
    }

    /// <summary>
    /// Picking a text entry opens its dialog: OK installs the result through SetSingleFluid or
    /// SetMultiCompFluid, and Cancel calls RestoreSelection. Picking anything else only updates the
    /// restore target.
    /// </summary>
    private void FluidIndexChanged(object sender, System.EventArgs e)
    {
        if (SpecifyingFluid == false && SelectedItem != null)
        {
            SpecifyingFluid = true;
            if (this.SelectedItem.Equals(const_SpecificProperties))
            {
                FluidPropertyForm SpecProp = new FluidPropertyForm();
                // Prefilled with the previous custom fluid, which is null until one has been made.
                SpecProp.SelectedFluid = SpecificFluid;
                SpecProp.IsBulkMode = CanEditMultiComponent;
                SpecProp.HasExtraItem = CanEditProperties;
                SpecProp.PendingColumnNames = FluidComponentList();
                if ((SpecProp.ShowDialog() == DialogResult.OK))
                {
                    SetSingleFluid(SpecProp.SelectedFluid);
                }
                else
                {
                    RestoreSelection();
                }
            }
            else if ((this.SelectedItem.Equals(const_MultiComponent)))
            {
                FluidInputForm MixtureForm = new FluidInputForm();
                // Prefilled with the previous mixture, null until one has been made.
                MixtureForm.ActiveFluid = RefMixture;
                MixtureForm.SinglePhase = CanEditMultiComponent;
                MixtureForm.AllowEdit = CanEditProperties;
                MixtureForm.FluidNameList = FluidComponentList();
                if ((MixtureForm.ShowDialog() == DialogResult.OK))
                {
                    SetMultiCompFluid(MixtureForm.ActiveFluid);
                }
                else
                {
                    RestoreSelection();
                }
            }
            else if (!(SelectedIndex == -1))
            {
                if (SelectedFluid != null)
                {
                    // A custom or mixture item stores a marker instead of its index. For example,
                    // a catalog fluid at index 4 stores 4, while the appended custom fluid stores
                    // -98 whatever its position.
                    if (SelectedFluid.IsCustomFluid || SelectedFluid.IsMultiCompFluid)
                    {
                        if ((SelectedFluid.IsCustomFluid))
                        {
                            lastselectedfluidindex = const_RefFluidChoice;
                        }
                        else
                        {
                            lastselectedfluidindex = const_CustomFluidChoice;
                        }
                    }
                    else
                    {
                        lastselectedfluidindex = SelectedIndex;
                    }
                }
                else
                {
                    lastselectedfluidindex = SelectedIndex;
                }
            }
        }

        // Cleared after every event, including events skipped because the flag was already set.
        SpecifyingFluid = false;
    }

    /// <summary>
    /// Re-adds the custom and mixture items if they were removed, then reselects by marker or by
    /// index. For example, a target of 3 reselects the item at index 3, and -1 leaves nothing
    /// selected.
    /// </summary>
    private void RestoreSelection()
    {
        if (SpecificFluid != null && !Items.Contains(SpecificFluid))
        {
            Items.Add(SpecificFluid);
        }

        if (RefMixture != null && !Items.Contains(RefMixture))
        {
            Items.Add(RefMixture);
        }

        if (lastselectedfluidindex == const_RefFluidChoice)
        {
            SelectedItem = SpecificFluid;
            return;
        }

        if (lastselectedfluidindex == const_CustomFluidChoice)
        {
            SelectedItem = RefMixture;
            return;
        }

        SelectedIndex = lastselectedfluidindex;
    }

    #region "Fluid Index Handlers"

    /// <summary>
    /// Hides the custom and mixture items while the list is open, so the choices shown are text
    /// entries and catalog fluids. If that leaves nothing selected, HandleDropDownClosed brings the
    /// choice back.
    /// </summary>
    private void HandleDropDown(object sender, System.EventArgs e)
    {
        DisableSpecificProperties();
        DisableMultiComp();
    }

    /// <summary>
    /// An empty selection after closing means nothing was chosen, so the hidden items and the prior
    /// choice are restored.
    /// </summary>
    private void HandleDropDownClosed(object sender, System.EventArgs e)
    {
        if ((SelectedIndex == -1))
        {
            RestoreSelection();
        }
    }

    private void HandleKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
    {
        Keys KeyPressed = e.KeyCode;
        // Enter on a typed 0 or 1 selects the matching text entry when it is enabled, and
        // FluidIndexChanged then opens its dialog.
        if ((KeyPressed == Keys.Enter) && (Text == "0") && SpecificProperties)
        {
            SelectedIndex = FindItemIndex(const_SpecificProperties);
        }
        else if ((KeyPressed == Keys.Enter) && (Text == "1") && MultiComponent)
        {
            SelectedIndex = FindItemIndex(const_MultiComponent);
        }
        else if (e.KeyCode == Keys.Escape)
        {
            if ((SelectedIndex == -1))
            {
                RestoreSelection();
            }
        }
    }

    /// <summary>
    /// While a custom or mixture fluid is selected, keystrokes are swallowed unless the whole text
    /// is highlighted, so its shown name cannot be partly edited.
    /// </summary>
    private void HandleKeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
    {
        Fluid Fluid = this.SelectedFluid;
        if ((Fluid != null) && SelectionLength != Text.Length)
        {
            if ((SelectedFluid.IsCustomFluid || SelectedFluid.IsMultiCompFluid))
            {
                e.Handled = true;
            }
        }
    }
    #endregion

    protected override void Dispose(bool disposing)
    {
        if ((disposing))
        {
            if (components != null)
            {
                components.Dispose();
            }
        }

        base.Dispose(disposing);
    }

    /// <summary>
    /// Wires the selection, key and drop-down handlers that drive the flow above; the constructor
    /// runs this before anything else.
    /// </summary>
    private void InitializeComponent()
    {
        this.SuspendLayout();
        this.Name = "FluidCombobox";
        this.SelectedIndexChanged += new System.EventHandler(this.FluidIndexChanged);
        this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.HandleKeyPress);
        base.DropDownClosed += new System.EventHandler(this.HandleDropDownClosed);
        this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.HandleKeyDown);
        base.DropDown += new System.EventHandler(this.HandleDropDown);
        this.ResumeLayout(false);
    }
}
