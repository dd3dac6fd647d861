/*
 * Lets a fluid phase appear as a list entry that shows a description, while equality and hashing
 * depend only on the phase.
 */
using System;

/// <summary>
/// Pairs a fluid state with a display description.
/// </summary>
public class FluidStateItem
{
  private string description;
  private FluidPhase fluidState;

  public FluidStateItem(FluidPhase fluidState, string description)
  {
    this.description = description;
    FluidState = fluidState;
  }

  public FluidPhase FluidState
  {
    get
    {
      return fluidState;
    }
    private set
    {
      fluidState = value;
    }
  }

  public override bool Equals(object obj)
  {
    FluidStateItem other = obj as FluidStateItem;
    if (other != null)
      return FluidState == other.FluidState;
    // A bare FluidPhase also compares equal, so a lookup can pass the phase value itself instead
    // of an item.
    if (obj is FluidPhase)
      return FluidState == (FluidPhase)obj;
    return base.Equals(obj);
  }

  public override int GetHashCode()
  {
    return FluidState.GetHashCode();
  }

  public override string ToString()
  {
    return description;
  }
}
