/// <summary>
/// Converts a Money amount into the currency found by description, without rounding the result up.
/// </summary>
public static class CurrencyExtensions
{
    static CurrencyExtensions()
    {
        Bootstrapper.tew();
    }

    public static double ConvertFromCurrency(this Money amount, string currencyDescription)
    {
        return CurrencyItem.ConvertAmount(currencyDescription, amount, false);
    }
}
