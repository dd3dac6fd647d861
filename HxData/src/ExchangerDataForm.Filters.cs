/*
 * Predicates that each test one field of a value: a validation message's category, the flow
 * direction of a control's nozzle, or the text paired with a pricing entry. The text tests compare
 * the entry's text with a fixed prefix and suffix, or with the value currently selected in one of
 * two filter combo boxes.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using Common;

public partial class ExchangerDataForm : CustomForms.PersistStateForm
{
    #region Nozzle Pressure Drop & Dimensions Methods for Inlet/Outlet

    private static bool IsModularFittingMessage(ValidationMessage a) { return a.Type == MessageCategory.ModularFitting; }
    private static bool IsPipeMessage(ValidationMessage a) { return a.Type == MessageCategory.Pipe; }
    // Returns true if the control's nozzle is connected to the hot inlet
    private static bool IsHotInletNozzle(EditableControl a) { return a.Nozzle?.NozzleFlow == NozzleFlow.HotInlet; }
    /// <summary>
    /// A control with no nozzle gives a null flow, which never equals a flow value, so the test
    /// returns false instead of throwing.
    /// </summary>
    private static bool IsHotOutletNozzle(EditableControl a) { return a.Nozzle?.NozzleFlow == NozzleFlow.HotOutlet; }
    private static bool IsColdInletNozzle(EditableControl a) { return a.Nozzle?.NozzleFlow == NozzleFlow.ColdInlet; }
    private static bool IsColdOutletNozzle(EditableControl a) { return a.Nozzle?.NozzleFlow == NozzleFlow.ColdOutlet; }

    /// <summary>
    /// The prefix test is case-sensitive, so lower-case text never matches.
    /// </summary>
    private static bool IsFileStartingWithPrefix(KeyValuePair<Pricing, string> a) { return a.Value.StartsWith("IN"); }
    /// <summary>
    /// The A and B variants add a "(Hot)" or "(Cold)" suffix to the same prefix test.
    /// </summary>
    private static bool IsStartingAndEndingA(KeyValuePair<Pricing, string> a) { return a.Value.StartsWith("IN") && a.Value.EndsWith("(Hot)"); }
    private static bool IsStartingAndEndingB(KeyValuePair<Pricing, string> a) { return a.Value.StartsWith("IN") && a.Value.EndsWith("(Cold)"); }

    /// <summary>
    /// Both sides are trimmed, so surrounding spaces do not affect the match. A selected value must
    /// exist when this runs.
    /// </summary>
    private bool MatchesFirstFilter(KeyValuePair<Pricing, string> a) { return a.Value.Trim() == FirstFilterCombo.SelectedValue.ToString().Trim(); }
    private bool MatchesSecondFilter(KeyValuePair<Pricing, string> a) { return a.Value.Trim() == SecondFilterCombo.SelectedValue.ToString().Trim(); }

    #endregion
}

#pragma warning restore 1591
