/// <summary>
/// Holds a primary and a secondary integer index as one mutable value.
/// </summary>
internal struct IndexPair
{
    public int Primary; public int Secondary;
}
