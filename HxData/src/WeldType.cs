/// <summary>
/// The direction a spiral's coil seams are welded in, which sets the welding labour: from the top
/// down, from the bottom up, or both ways.
/// </summary>
public enum WeldType
{
    top_down,
    bottom_up,
    both
}
