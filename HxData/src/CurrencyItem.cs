/*
 * Holds the currencies read from CurrencyRepository on first use of the class and resolves them by
 * description. Lookups scan AllCurrencies in order and return the first item whose Description
 * matches exactly, or null when none does. Conversions find the target currency this way, then
 * pass the work to Pricing.Convert or Money.Convert, optionally rounding the Money result up.
 */
using System;
using System.Collections.Generic;
using System.Text;
using HxData.Model;

public class CurrencyItem
{
    public static CurrencyItem DefaultCurrency
    {
        get
        {
            // Returns null when no loaded currency has the matching description.
            return AllCurrencies.Find(new Predicate<CurrencyItem>(IsDefaultCurrency));
        }
    }

    static CurrencyItem()
    {
        Bootstrapper.tew();
        // The list must exist before LoadCurrencies runs, since the load both checks and fills it.
        AllCurrencies = new List<CurrencyItem>();
        LoadCurrencies();
    }

    public string Description { get; private set; }

    public Currency DbCurrency { get; private set; }

    public static void LoadCurrencies()
    {
        // Loads only into an empty list, so later calls do nothing unless the list is cleared.
        if (AllCurrencies.Count == 0)
        {
            CurrencyItem item;
            foreach (Currency currency in new CurrencyRepository().Currencies)
            {
                List<CurrencyItem> list = AllCurrencies;
                item = new CurrencyItem();
                item.Description = currency.description;
                item.DbCurrency = currency;
                list.Add(item);
            }
        }
    }

    public static CurrencyItem FindCurrency(string description)
    {
        CurrencyItem.DescriptionFilter filter = new CurrencyItem.DescriptionFilter();
        filter.targetDescription = description;
        return AllCurrencies.Find(new Predicate<CurrencyItem>(filter.MatchesDescription));
    }

    public static Pricing ConvertPrice(string description, Pricing price)
    {
        // An unknown description makes FindCurrency return null, so reading DbCurrency throws
        // NullReferenceException.
        return Convert(FindCurrency(description).DbCurrency, price);
    }

    public static Pricing Convert(Currency toCurrency, Pricing price)
    {
        return price.Convert(toCurrency);
    }

    public static double ConvertAmount(string description, Money amount, bool useCeiling = false)
    {
        return Convert(FindCurrency(description).DbCurrency, amount, useCeiling);
    }

    public static double Convert(Currency toCurrency, Money price, bool useCeiling = false)
    {
        // With useCeiling set, a converted 12.3 becomes 13.0. Without it, the raw double from
        // Money.Convert is returned.
        if (useCeiling)
        {
            return System.Math.Ceiling(price.Convert(toCurrency));
        }
        return price.Convert(toCurrency);
    }

    public override string ToString()
    {
        return Description;
    }

    public override int GetHashCode()
    {
        // Hashes by Description only, so items with equal descriptions share a hash code.
        return Description.GetHashCode();
    }

    private static bool IsDefaultCurrency(CurrencyItem item)
    {
        return item.Description == StringTable.GetText2(23365);
    }

    public static List<CurrencyItem> AllCurrencies;

    /// <summary>
    /// Carries the searched description into an instance method, so that method can serve as the
    /// Predicate for List.Find.
    /// </summary>
    private sealed class DescriptionFilter
    {
        public string targetDescription;

        public bool MatchesDescription(CurrencyItem item)
        {
            return item.Description == targetDescription;
        }
    }
}
