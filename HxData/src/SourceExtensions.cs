/// <summary>
/// Adds a Money extension returning its value converted into the given currency.
/// </summary>
public static class SourceExtensions
{
    public static double Translate(this Money money, string currency)
    {
        // Delegates to CurrencyInfo's rounded conversion, passing false as its flag.
        return CurrencyInfo.ConvertRoundedPriceTo(currency, money, false);
    }
}
