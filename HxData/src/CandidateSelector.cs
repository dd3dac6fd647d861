/*
 * Keeps a ranked shortlist of ModelOutput proposals. Each AddCandidate call copies the current
 * shortlist, appends the new item and rebuilds the whole list through SelectCandidates under one
 * lock, replacing the stored list rather than editing it. SelectCandidates sorts with
 * ModelOutput's own ordering, then either truncates and renumbers the result or runs the
 * de-duplicating pass, setting each kept entry's Name as it goes. The two criterion flags are
 * recomputed on every rebuild. The offset counter belongs to the caller and is changed only by
 * AddCandidate.
 */
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// When enabled, this keeps the top MaxCandidates in sort order with no de-duplication. Otherwise
/// it keeps one proposal per modelCombId, plus up to two inserted entries that meet the single-unit or single-pass
/// checks.
/// </summary>
public class CandidateSelector
{
  /// <summary>
  /// Public and static, so changing it affects every instance: the truncation limit, the fill limit
  /// of the de-duplicating pass and the full-list test that drives offset.
  /// </summary>
  public static int MaxCandidates = 6;
  private bool firstCriterionMet;
  private bool secondCriterionMet;
  private List<ModelOutput> candidates;
  private bool isEnabled;
  /// <summary>
  /// Guards the copy, add and rebuild sequence in AddCandidate; CandidateList reads are not taken
  /// under it.
  /// </summary>
  private readonly object syncRoot = new object();

  /// <summary>
  /// Runs once, before the first instance or static member of the type is used, so the resolver is
  /// registered ahead of any selection work.
  /// </summary>
  static CandidateSelector()
  {
    CachedAssemblyResolver.RegisterResolver();
  }

  internal CandidateSelector(bool enabled)
  {
    this.candidates = new List<ModelOutput>();
    // The setter is private, so the mode chosen here holds for the object's whole life.
    this.IsEnabled = enabled;
  }

  internal bool IsEnabled
  {
    get
    {
      return this.isEnabled;
    }
    private set
    {
      this.isEnabled = value;
    }
  }

  internal List<ModelOutput> CandidateList
  {
    get
    {
      // Returns the stored list itself; since each rebuild assigns a new list, a reference taken
      // earlier keeps showing the earlier shortlist.
      return this.candidates;
    }
  }

  internal void AddCandidate(ModelOutput item, ref int offset)
  {
    lock (this.syncRoot)
    {
      // Working on a copy means the stored list is replaced only after SelectCandidates finishes;
      // the list passed on always has at least one entry, which the disabled branch's list[0]
      // needs.
      List<ModelOutput> items = new List<ModelOutput>((IEnumerable<ModelOutput>) this.candidates);
      // This runs only when the list is full. offset grows if the new item's TotalPrice exceeds that of
      // the last kept candidate, and resets to 0 otherwise.
      if (items.Count == CandidateSelector.MaxCandidates)
      {
        // Example with six kept: last price 100 and new item 120 gives offset + 1, while a new
        // item at 100 or 90 resets it to 0. With fewer or more entries than MaxCandidates (the
        // disabled branch can hold up to two extra), offset is left unchanged.
        if (items[CandidateSelector.MaxCandidates - 1].Answer.TotalPrice.Price.Value < item.Answer.TotalPrice.Price.Value)
        {
          ++offset;
        }
        else
        {
          offset = 0;
        }
      }
      items.Add(item);
      this.SelectCandidates(items);
    }
  }

  private void SelectCandidates(List<ModelOutput> list)
  {
    list.Sort();
    if (this.IsEnabled)
    {
      // Take keeps at most MaxCandidates, or all entries when there are fewer, and every kept one
      // is renamed by its 1-based rank.
      this.candidates = list.Take<ModelOutput>(CandidateSelector.MaxCandidates).ToList<ModelOutput>();
      for (int index = 0; index < this.candidates.Count; ++index)
      {
        this.candidates[index].Name = string.Format(StringTable.tne(91257), index + 1);
      }
      return;
    }

    List<ModelOutput> selected = new List<ModelOutput>();
    selected.Add(list[0]);
    ModelOutput best = selected[0];
    best.Name = StringTable.tne(91267);
    // Both flags restart from the best entry on each call. Sides needs at least two entries on every
    // candidate checked.
    this.firstCriterionMet = best.Performance.TotalUnits == 1;
    this.secondCriterionMet = best.Performance.Sides[0].TotalPasses == 1 && best.Performance.Sides[1].TotalPasses == 1;
    bool firstInserted = false;
    List<int> modelCombIds = new List<int>();
    modelCombIds.Add(best.Selection.ModelComb.modelCombId);
    // Entries are visited in sort order and any repeated modelCombId is skipped, so only the
    // first-ranked proposal per combination can be kept.
    for (int index = 1; index < list.Count; ++index)
    {
      if (modelCombIds.Contains(list[index].Selection.ModelComb.modelCombId))
        continue;
      ModelOutput candidate = list[index];
      if (selected.Count < CandidateSelector.MaxCandidates)
      {
        candidate.Name = string.Format(StringTable.tne(91257), selected.Count + 1);
        if (!this.firstCriterionMet)
          this.firstCriterionMet = candidate.Performance.TotalUnits == 1;
        if (!this.secondCriterionMet)
          this.secondCriterionMet = candidate.Performance.Sides[0].TotalPasses == 1 && candidate.Performance.Sides[1].TotalPasses == 1;
        modelCombIds.Add(candidate.Selection.ModelComb.modelCombId);
        selected.Add(candidate);
      }
      else if (!this.firstCriterionMet && candidate.Performance.TotalUnits == 1)
      {
        this.firstCriterionMet = true;
        firstInserted = true;
        candidate.Name = string.Format(StringTable.tne(91275), selected.Count + 1);
        modelCombIds.Add(candidate.Selection.ModelComb.modelCombId);
        selected.Insert(1, candidate);
      }
      else if (!this.secondCriterionMet && candidate.Performance.Sides[0].TotalPasses == 1 && candidate.Performance.Sides[1].TotalPasses == 1)
      {
        this.secondCriterionMet = true;
        candidate.Name = string.Format(StringTable.tne(91308), selected.Count + 1);
        modelCombIds.Add(candidate.Selection.ModelComb.modelCombId);
        if (firstInserted)
          selected.Insert(2, candidate);
        else
          selected.Insert(1, candidate);
      }
      // Stops scanning only once the list is full and both flags hold; otherwise it runs to the
      // end so a later qualifying entry can still be inserted.
      if (selected.Count >= CandidateSelector.MaxCandidates && this.firstCriterionMet && this.secondCriterionMet)
        break;
    }
    this.candidates = selected;
  }
}
