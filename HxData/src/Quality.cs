/// <summary>
/// How a table lookup found its key: on a point, between two points, or outside the table.
/// </summary>
public enum Quality
{
    Exact,
    Interpolated,
    Extrapolated
}
