/// <summary>
/// The property package a fluid's data come from.
/// </summary>
public enum Tier
{
    Standard,
    Primary,
    Ralriro,
    Seldalix,
    VmgThermo,
    RefProp
}
