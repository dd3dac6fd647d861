/// <summary>
/// The phase change the vapour-fraction calculator (ConversionPanel) shows, from its two vapour
/// fractions and temperatures.
/// </summary>
internal enum DisplayState
{
    Condensing,
    Evaporating,
    Isothermal,
    IsothermalCondensing,
    IsothermalEvaporating
}
