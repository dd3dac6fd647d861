/*
 * Single-argument bool methods shaped for use as filters. They test message entries by raw warning
 * level, currencies against the currency in AppSettings2, and editable fields by the flow of their
 * nozzle. Pricing entries are tested by how their text starts and ends, or by equality with the
 * selection in one of two combo boxes. NozzleMatchScope holds a part so its own methods can
 * compare fittings against it.
 */
using System.Collections.Generic;
using Common;
using HxData.Model;

public partial class FittingFilterForm : CustomForms.PersistStateForm
{
    #region Predicates
    private static bool IsCodeTen(OutputMessageEntry entry)
    {
        // Compares with raw numeric WarningLevel values cast directly, not with named members.
        return ( entry.WarningLevel == (WarningLevel) 10);
    }

    private static bool IsCodeFive(OutputMessageEntry entry)
    {
        return (entry.WarningLevel == (WarningLevel)5);
    }

    private static bool IsDefaultCurrency(Currency currency)
    {
        return currency.description == AppSettings2.Currency;
    }

    private static bool IsHotInlet(EditableField field)
    {
        // The null check short-circuits before the cast. A Nozzle that is not a
        // FlowNozzle2<NozzleInfo> throws InvalidCastException.
        return (field.Nozzle != null) && (((FlowNozzle2<NozzleInfo>)field.Nozzle).Flow == NozzleFlow.HotInlet);
    }

    private static bool IsHotOutlet(EditableField field)
    {
        return (field.Nozzle != null) && (((FlowNozzle2<NozzleInfo>)field.Nozzle).Flow == NozzleFlow.HotOutlet);
    }

    private static bool IsColdInlet(EditableField field)
    {
        return (field.Nozzle != null) && (((FlowNozzle2<NozzleInfo>)field.Nozzle).Flow == NozzleFlow.ColdInlet);
    }

    private static bool IsColdOutlet(EditableField field)
    {
        return (field.Nozzle != null) && (((FlowNozzle2<NozzleInfo>)field.Nozzle).Flow == NozzleFlow.ColdOutlet);
    }

    private static bool IsPrefixedEntry(KeyValuePair<Pricing2, string> entry)
    {
        return entry.Value.StartsWith(StringTable.tne(34059));
    }

    private static bool IsBracketedEntry(KeyValuePair<Pricing2, string> entry)
    {
        // Shares its starting test with IsSuffixedEntry; only the required ending differs.
        return entry.Value.StartsWith(StringTable.tne(35420)) && entry.Value.EndsWith(StringTable.tne(10202));
    }

    private static bool IsSuffixedEntry(KeyValuePair<Pricing2, string> entry)
    {
        return entry.Value.StartsWith(StringTable.tne(35420)) && entry.Value.EndsWith(StringTable.tne(10208));
    }

    private bool MatchesFirstSelection(KeyValuePair<Pricing2, string> entry)
    {
        // Both sides are trimmed, so surrounding spaces never prevent a match. A null
        // SelectedValue would throw here.
        return entry.Value.Trim() == choiceComboW.SelectedValue.ToString().Trim();
    }

    private bool MatchesSecondSelection(KeyValuePair<Pricing2, string> entry)
    {
        return entry.Value.Trim() == choiceComboX.SelectedValue.ToString().Trim();
    }
    #endregion Predicates

    /// <summary>
    /// part must be set before either method is called. Otherwise reading ReducerPartNo throws.
    /// </summary>
    private sealed class NozzleMatchScope
    {
        public NozzleInfo part;

        public bool IsSamePartNo(ModularFittings mft)
        {
            // A fitting matches when its partNo equals the stored part's ReducerPartNo.
            return mft.partNo == part.ReducerPartNo;
        }

        public bool IsSamePartNoAlt(ModularFittings mft)
        {
            return mft.partNo == part.ReducerPartNo;
        }
    }
}
