using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HxData.Model;

/// <summary>Material currency, extended from HxData.Model.Currency.</summary>
public class CurrencyInfo {
    /// <summary>
    /// The resolver is registered before the currency catalog is read. The list must exist before
    /// LoadCurrencies, which checks its count.
    /// </summary>
    static CurrencyInfo() {
        CachedAssemblyResolver.RegisterResolver();
        Currencies = new List<CurrencyInfo>();
        LoadCurrencies();
    }

    /// <summary>Default user currency</summary>
    public static CurrencyInfo DefaultCurrency
    {
        get
        {
            // The default is looked up again on every get. It is null when no currency description
            // equals the string-table text.
            return Currencies.Find(x => x.Description == StringTable.GetString(23629));
        }
    }

    /// <summary>Pretty textual representation of the currency symbols, f.x. Kr or €</summary>
    public string Description
    {
        get { return m_Symbol; }
        private set { m_Symbol = value; }
    }

    /// <summary>Link to database currency object</summary>
    public HxData.Model.Currency DbCurrency
    {
        get { return m_DbCurrency; }
        private set { m_DbCurrency = value; }
    }

    public static void LoadCurrencies() {
        // This loads only while the list is empty, so repeat calls add no duplicates. An empty
        // catalog leaves it empty, and the next call reads again.
        if (Currencies.Count == 0) {
            foreach (var dbCurrency in (new CurrencyCatalog()).Currencies) {
                Currencies.Add(new CurrencyInfo {
                    Description = dbCurrency.description,
                    DbCurrency = dbCurrency
                });
            }
        }
    }

    /// <summary>Find currency from textual representation of currency</summary>
    /// <param name="currencySymbolString">Textual representation of currency (example: €, Kr)</param>
    /// <returns>currency with symbol currencySymbolString if found, otherwise null</returns>
    public static CurrencyInfo FindCurrency(string currencySymbolString) {
        // The match is exact and case-sensitive. The first entry wins when symbols repeat, and
        // null comes back when none match.
        return Currencies.Find(x => x.Description == currencySymbolString);
    }

    /// <summary>Convert price to the currency with the given symbol</summary>
    /// <param name="fromCurrencySymbolString">Textual representation of the target currency</param>
    /// <param name="price">Price to convert</param>
    /// <returns>Given price converted into the currency</returns>
    public static Pricing2 ConvertPriceTo(string fromCurrencySymbolString, Pricing2 price) {
        // An unknown symbol makes FindCurrency return null, so this throws NullReferenceException.
        return Convert(FindCurrency(fromCurrencySymbolString).DbCurrency, price);
    }

    /// <summary>Convert price to new currency</summary>
    /// <param name="toCurrency">Target currency</param>
    /// <param name="price">Source price</param>
    /// <returns>Given price converted into toCurrency</returns>
    public static Pricing2 Convert(Currency toCurrency, Pricing2 price) {
        return price.Convert(toCurrency);
    }

    /// <summary>Convert price to the currency with the given symbol (with optional ceiling)</summary>
    /// <param name="fromCurrencySymbolString">Textual representation of the target currency</param>
    /// <param name="price">Price to convert</param>
    /// <param name="useCeiling">True to use ceiling also</param>
    /// <returns>Given price converted into the currency</returns>
    public static double ConvertRoundedPriceTo(string fromCurrencySymbolString, Money price, bool useCeiling = false) {
        // An unknown symbol throws NullReferenceException here, as in ConvertPriceTo.
        return Convert(FindCurrency(fromCurrencySymbolString).DbCurrency, price, useCeiling);
    }

    /// <summary>Convert price to new currency (with optional ceiling)</summary>
    /// <param name="toCurrency">Target currency</param>
    /// <param name="price">Source price</param>
    /// <param name="useCeiling">True to use ceiling also</param>
    /// <returns>Given price converted into toCurrency</returns>
    public static double Convert(Currency toCurrency, Money price, bool useCeiling = false) {
        if (useCeiling) {
            // Ceiling rounds toward positive infinity, so 12.01 becomes 13 and -12.5 becomes -12.
            return System.Math.Ceiling(price.Convert(toCurrency));
        } else {
            return price.Convert(toCurrency);
        }
    }

    public override string ToString() {
        return Description;
    }

    /// <summary>
    /// Get HashCode from ToString() value
    /// </summary>
    public override int GetHashCode() {
        // The hash follows the symbol text, so entries with the same symbol hash alike.
        return Description.GetHashCode();
    }

    public static List<CurrencyInfo> Currencies;
    private string m_Symbol;
    private Currency m_DbCurrency;
}
