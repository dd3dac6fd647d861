/// <summary>
/// Groups a code, an offset and a set flag as one mutable value that is copied on assignment.
/// </summary>
public struct ParseState
{
    public int Code;
    public int Offset;
    public bool IsSet;
}
