using System;
using System.Collections.Generic;

/// <summary>
/// The sizing-window view as the platecoil form fills it: the run number and its owner are the
/// display code and unit code, the lock is the editable flag, the selectables are the controls
/// RegisterControls hands over. A platecoil input builds no exchanger model and has no side
/// presenter.
/// </summary>
public partial class PlatecoilForm
{
    private List<HxData.Model.DuplicateModelComb> duplicateModels;

    public event EventHandler ValueChanged;

    bool IModelSelectionView.IsLocked2
    {
        get { return IsEditable; }
    }

    bool IModelSelectionView.IsReadOnly2
    {
        get { return isSuspended; }
        set { isSuspended = value; }
    }

    int IModelSelectionView.SequenceValue
    {
        get { return DisplayCode; }
        set { DisplayCode = value; }
    }

    string IModelSelectionView.SequenceOwner
    {
        get { return unitCode; }
    }

    int IModelSelectionView.SequenceIndex
    {
        get { return selectionMode; }
    }

    List<HxData.Model.DuplicateModelComb> IModelSelectionView.DuplicateModels
    {
        get { return duplicateModels; }
        set { duplicateModels = value; }
    }

    ExchangerModel IModelSelectionView.Calculation
    {
        get { return null; }
    }

    Measurements.UnitSystems.UnitSystem IModelSelectionView.UnitSystemSetting
    {
        get { return CurrentUnitSystem; }
        set { CurrentUnitSystem = value; }
    }

    HeatExchangerPanel IModelSelectionView.Presenter
    {
        get { return null; }
    }

    void IModelSelectionView.AttachSelectables(ComponentGroup group)
    {
        RegisterControls(group);
    }

    void IModelSelectionView.DetachSelectables(ComponentGroup group)
    {
        ResetControls(group);
    }
}
