/// <summary>
/// Wraps a UnitSystemChoice so it converts implicitly to and from the enum, compares equal to a
/// holder or a bare enum value with the same choice, and displays as text from StringTable.
/// </summary>
internal sealed class ChoiceHolder
{
    private UnitSystemChoice choice;

    public ChoiceHolder(UnitSystemChoice choice)
    {
        Choice = choice;
    }

    public UnitSystemChoice Choice
    {
        get { return choice; }
        private set { choice = value; }
    }

    /// <summary>
    /// A null holder throws NullReferenceException here when it converts back to the enum.
    /// </summary>
    public static implicit operator UnitSystemChoice(ChoiceHolder defaultInput)
    {
        return defaultInput.Choice;
    }

    /// <summary>
    /// Each conversion creates a new holder, so two of them are distinct references that Equals
    /// still treats as equal.
    /// </summary>
    public static implicit operator ChoiceHolder(UnitSystemChoice defaultInputForm)
    {
        return new ChoiceHolder(defaultInputForm);
    }

    public override bool Equals(object obj)
    {
        ChoiceHolder other = obj as ChoiceHolder;
        if (other != null)
            return Choice == other.Choice;
        if (obj is UnitSystemChoice)
            return Choice == (UnitSystemChoice)obj;
        // Any other object, including null, falls back to reference equality, which is false here.
        return base.Equals(obj);
    }

    public override int GetHashCode()
    {
        return Choice.GetHashCode();
    }

    public override string ToString()
    {
        switch (Choice)
        {
            case UnitSystemChoice.SI:
                return StringTable.GetText2(43942);
            case UnitSystemChoice.US:
                return StringTable.GetText2(43955);
            case UnitSystemChoice.Custom:
                return StringTable.GetText2(43966);
            // Values outside the three named members, such as a cast integer, get this fallback
            // text.
            default:
                return StringTable.GetText2(43982);
        }
    }
}
