/// <summary>
/// How much a unit system editor shows: Simple hides the area, heat coefficient, mass, length and
/// shear stress rows; the other views show them.
/// </summary>
public enum UnitSystemKind
{
    CustomMenuOnly,
    Simple
}
