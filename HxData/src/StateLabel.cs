internal sealed class StateLabel
{
  private int state;

  public StateLabel(int state)
  {
    State = state;
  }

  public int State
  {
    get { return state; }
    set { state = value; }
  }

  #region Overrides of Object

  /// <summary>
  ///   Returns a string that represents the current object.
  /// </summary>
  /// <returns>
  ///   A string that represents the current object.
  /// </returns>
  public override string ToString()
  {
    // Only codes 1 and 2 get their own caption. Every other value, including zero and negatives,
    // falls to the default text.
    switch (State)
    {
      case 1:
        return StringTable.tne(109456);
      case 2:
        return StringTable.tne(63231);
      default:
        return StringTable.tne(15484);
    }
  }

  /// <summary>
  ///   Serves as a hash function for a particular type.
  /// </summary>
  /// <returns>
  ///   A hash code for the current <see cref="T:System.Object" />.
  /// </returns>
  public override int GetHashCode()
  {
    // The hash follows State, so changing State while the label is in a hashed collection leaves
    // it filed under its old hash.
    return State.GetHashCode();
  }

  #endregion
}
