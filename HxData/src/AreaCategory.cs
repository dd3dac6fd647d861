/// <summary>
/// Shape and layout choices named by one enum across the tank, platecoil and report code: tank
/// shapes and heads, platecoil construction, mounting, the report's section order and the note
/// slots.
/// </summary>
public enum AreaCategory
{
    Rectangular,
    Rectangle,
    Square,
    HorizontalCylinder,
    VerticalCylinder,
    Horizontal,
    Vertical,
    VerticalFlat,
    VerticalConical,
    VerticalDished,
    VerticalDishedCone,
    ConeBottom,
    DishedBottom,
    DishedEnds,
    Cone,
    Sphere,
    Irregular,
    Flat,
    Single,
    Double,
    Multiple,
    Plated,
    Fold,
    SelfClinching,
    Inset,
    Unrestricted,
    First,
    Second,
    Third,
    Fourth,
    Fifth,
    Sixth,
    none,
    none1,
    none2,
    none3,
    none4,
    none5,
    none6
}
