/*
 * Holds an amount paired with a currency, and compares and combines amounts across currencies by
 * converting the right-hand operand into the left-hand operand's currency through Currency.Convert
 * before working on the values. Every operator works on a Clone of its Money argument, so neither
 * operand changes and the result keeps the left operand's currency. Instances are built from, and
 * written back to, the remoting Pricing type with the same Currency and Value.
 */
using System;
using HxData.Model;
using HxRemoting.Output.v2;

public class Money : IComparable<Money>, IComparable
{
    /// <summary>
    /// Has a null currency, like Zero, so only its Value of 999999 is set.
    /// </summary>
    public static readonly Money MaxPrice = new Money((Currency) null, 999999);

    //
    // Backing store

    private Currency currencyValue;
    private double amount;

    /// <summary>
    /// An amount of nothing, in no currency.
    /// </summary>
    public static readonly Money Zero = new Money((Currency) null, 0);

    public Money()
    {
    }

    public Money(Currency currency, double value)
    {
        Currency = currency;
        Value = value;
    }

    public Money(HxRemoting.Output.v2.Pricing pricing)
    {
        Currency = pricing.Currency;
        Value = pricing.Value;
    }

    //
    // Currency

    public Currency Currency
    {
        set { currencyValue = value; }
        get { return currencyValue; }
    }

    //
    // Value

    public double Value
    {
        set { amount = value; }
        get { return amount; }
    }

    /// <summary>
    /// Alias of Value; both read and write the same amount field.
    /// </summary>
    public double Amount
    {
        get { return Value; }
        set { Value = value; }
    }

    /// <summary>
    /// Returns a plain number, not a Money: the amount expressed in the given currency.
    /// </summary>
    public double Convert(Currency currency)
    {
        return Currency.Convert(Currency, currency, Value);
    }

    public Money Clone()
    {
        var pricing = new Money();
        pricing.Currency = Currency;
        pricing.Value = Value;
        return pricing;
    }

    public override string ToString()
    {
        return string.Format("{0} {1}", Currency, Value);
    }

    /// <summary>
    /// A call with no argument binds to the override above, not here; with a currency, {0:C}
    /// formats the converted number with the current culture's currency symbol.
    /// </summary>
    public string ToString(Currency currency = null)
    {
        if (currency != null)
            return string.Format("{0:C}", Convert(currency));
        else
            return string.Format("{0}", this);
    }

    /// <summary>
    /// Converts other into this instance's currency before comparing, so other must not be null.
    /// </summary>
    public int CompareTo(Money other)
    {
        return Value.CompareTo(other.Convert(Currency));
    }

    public int CompareTo(object obj)
    {
        // A null obj also fails the cast and ends in the ArgumentException.
        var other = obj as Money;
        if (other != null)
            return CompareTo(other);
        throw new ArgumentException("Object is not a Pricing.");
    }

    #region Operators

    public static Money operator /(Money pricing, double divisor)
    {
        if (pricing == null)
            throw new ArgumentNullException("pricing");
        Money newPricing = pricing.Clone();
        // A zero divisor gives infinity or NaN rather than an exception, as with any double.
        newPricing.Value /= divisor;
        return newPricing;
    }

    public static Money operator +(Money pricing1, Money pricing2)
    {
        if (pricing1 == null)
            throw new ArgumentNullException("pricing1");
        if (pricing2 == null)
            throw new ArgumentNullException("pricing2");
        Money newPricing = pricing1.Clone();
        // Example: 10 in this currency plus an amount that converts to 5 here gives 15, still in
        // pricing1's currency.
        newPricing.Value = pricing1.Value + pricing2.Convert(newPricing.Currency);
        return newPricing;
    }

    public static Money operator -(Money pricing1, Money pricing2)
    {
        if (pricing1 == null)
            throw new ArgumentNullException("pricing1");
        if (pricing2 == null)
            throw new ArgumentNullException("pricing2");
        Money newPricing = pricing1.Clone();
        newPricing.Value = pricing1.Value - pricing2.Convert(newPricing.Currency);
        return newPricing;
    }

    public static Money operator *(Money pricing, double multiplier)
    {
        if (pricing == null)
            throw new ArgumentNullException("pricing");
        Money newPricing = pricing.Clone();
        newPricing.Value *= multiplier;
        return newPricing;
    }

    public static Money operator *(double multiplier, Money pricing)
    {
        if (pricing == null)
            throw new ArgumentNullException("pricing");
        Money newPricing = pricing.Clone();
        newPricing.Value *= multiplier;
        return newPricing;
    }

    #endregion

    #region ToOutput()

    public HxRemoting.Output.v2.Pricing ToOutput()
    {
        var answer = new HxRemoting.Output.v2.Pricing();
        answer.Currency = Currency;
        answer.Value = Value;
        return answer;
    }

    public HxRemoting.Output.v2.Pricing ToComponentValue()
    {
        return ToOutput();
    }

    #endregion
}
