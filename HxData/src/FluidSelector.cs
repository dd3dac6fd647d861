using System;
using System.ComponentModel;
using Fluids;

/// <summary>
/// The fluid drop-down of the sizing, platecoil and fluid-property forms: the ComboBoxHost
/// version of FluidPicker. It lists fluids, selects one by number and package, and holds at most
/// one entered fluid (a custom fluid or a mixture) beside the listed ones.
/// </summary>
[DefaultEvent("SelectedFluidChanged")]
public class FluidSelector : ComboBoxHost
{
    private Fluid enteredFluid;

    public FluidSelector()
    {
        DropDownMode = System.Windows.Forms.ComboBoxStyle.DropDownList;
        ChildValidating += (sender, e) => OnSelectedFluidChanged();
    }

    /// <summary>Raised whenever the selection changes, by the user or by code.</summary>
    public event EventHandler SelectedFluidChanged;
    public event EventHandler ValueChanged;

    [DefaultValue(false)] public bool SinglePhaseOnly { get; set; }
    [DefaultValue(false)] public bool ShowCustomFluids { get; set; }
    [DefaultValue(false)] public bool ShowMixtures { get; set; }
    [DefaultValue(false)] public bool ShowRecentFluids { get; set; }
    [DefaultValue(false)] public bool ShowGroups { get; set; }
    [DefaultValue(false)] public bool ShowEmptyItem { get; set; }

    /// <summary>Null while nothing or a non-fluid entry is selected.</summary>
    [Browsable(false)]
    public Fluid SelectedFluid { get { return SelectedEntry as Fluid; } }
    [Browsable(false)] public Fluid Fluid { get { return SelectedFluid; } }
    [Browsable(false)] public Fluid CheckedFluid { get { return SelectedFluid; } }
    [Browsable(false)] public Fluid WorkingFluid { get { return SelectedFluid; } }

    [Browsable(false)]
    public int SelectedIndex { get { return SelectedItemIndex; } set { SelectedItemIndex = value; } }

    [Browsable(false)]
    public object CurrentEntry { get { return SelectedEntry; } set { SelectedEntry = value; } }

    public void ClearFluids()
    {
        ItemCollection.Clear();
        enteredFluid = null;
    }

    /// <summary>Same as ClearFluids: the list and the selection are emptied.</summary>
    public void ClearResult() { ClearFluids(); }

    /// <summary>Drops the entered fluid from the list, as before an input is loaded; the listed fluids stay.</summary>
    public void ResetView()
    {
        if (enteredFluid != null && ItemCollection.Contains(enteredFluid))
            ItemCollection.Remove(enteredFluid);
        enteredFluid = null;
    }

    /// <summary>Fluids already listed are skipped, so adding twice gives no duplicates.</summary>
    public void AddFluids(FluidList fluids)
    {
        foreach (Fluid fluid in fluids)
        {
            if (fluid != null && !ItemCollection.Contains(fluid))
                ItemCollection.Add(fluid);
        }
    }

    /// <summary>The first listed fluid of that name, or null.</summary>
    public object FindEntry(string name)
    {
        foreach (object item in ItemCollection)
        {
            if (item is Fluid && (item as Fluid).Name == name)
                return item;
        }
        return null;
    }

    /// <summary>Selects the listed fluid of that number and package; without one the selection stays.</summary>
    public void SelectFluid(int fluidNumber, Tier package)
    {
        foreach (object item in ItemCollection)
        {
            Fluid fluid = item as Fluid;
            if (fluid != null && fluid.FluidNumber == fluidNumber && fluid.Package == package)
            {
                SelectedEntry = fluid;
                return;
            }
        }
    }

    public void SetFluid(int fluidNumber, Tier package) { SelectFluid(fluidNumber, package); }

    /// <summary>Lists an entered mixture in place of the entered fluid before it and selects it.</summary>
    public void SelectMixFluid(IMultiCompFluid mixture) { SelectEntered(mixture as Fluid); }

    /// <summary>Lists an entered custom fluid in place of the entered fluid before it and selects it.</summary>
    public void SelectCustomFluid(Fluid fluid) { SelectEntered(fluid); }

    /// <summary>Selects a fluid again after it was edited: entered ones are re-listed, listed ones found by number.</summary>
    public void ReselectFluid(Fluid fluid)
    {
        if (fluid == null)
            return;
        if (fluid.IsCustomFluid || fluid.IsMultiCompFluid)
            SelectEntered(fluid);
        else
            SelectFluid(fluid.FluidNumber, fluid.Package);
    }

    private void SelectEntered(Fluid fluid)
    {
        if (fluid == null)
            return;
        if (enteredFluid != null && ItemCollection.Contains(enteredFluid))
            ItemCollection.Remove(enteredFluid);
        enteredFluid = fluid;
        enteredFluid.FluidAccessLevel = FluidAccessLevel.Run;
        ItemCollection.Add(enteredFluid);
        SelectedEntry = enteredFluid;
    }

    private void OnSelectedFluidChanged()
    {
        EventHandler changed = SelectedFluidChanged;
        if (changed != null)
            changed(this, EventArgs.Empty);
        EventHandler valueChanged = ValueChanged;
        if (valueChanged != null)
            valueChanged(this, EventArgs.Empty);
    }
}
