using System;
using System.Collections.Generic;
using System.Windows.Forms;

public interface IModelSelectionView
{
    event EventHandler ValueChanged;

    bool IsLocked2 { get; }

    bool IsReadOnly2 { get; set; }

    /// <summary>
    /// The form returns 0 here when SequenceOwner is not the current user. SequenceIndex returns
    /// the stored number either way.
    /// </summary>
    int SequenceValue { get; set; }


    string SequenceOwner { get; }

    int SequenceIndex { get; }


    /// <summary>
    /// Get the duplicate models
    /// </summary>
    List<HxData.Model.DuplicateModelComb> DuplicateModels { get; set; }

    /// <summary>
    /// Gets the ProcessData objects that is used for the calculations and contains the data entered by the user.
    /// </summary>
    ExchangerModel Calculation { get; }

    /// <summary>
    /// Unit System used in Unit Conversions
    /// </summary>
    Measurements.UnitSystems.UnitSystem UnitSystemSetting { get; set; }

    HeatExchangerPanel Presenter { get; }

    /// <summary>Puts the form's selectable inputs in the group the status menu and toolbar follow.</summary>
    void AttachSelectables(ComponentGroup group);

    void DetachSelectables(ComponentGroup group);
}
