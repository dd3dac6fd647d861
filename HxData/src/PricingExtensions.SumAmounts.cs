/*
 * Sums sequences of Pricing or Money by adding each selected element to a running total with that
 * type's + operator.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public static partial class PricingExtensions
{
	public static Pricing SumAmounts(this IEnumerable<Pricing> items)
	{
		// The identity selector is created on first use, cached in a static field and reused by
		// later calls.
		if (pricingSelector == null)
		{
			pricingSelector = new Func<Pricing, Pricing>(PricingExtensions.Identity);
		}
		return items.SumAmountsBy(pricingSelector);
	}

	public static Pricing SumAmountsBy<T0>(this IEnumerable<T0> items, Func<T0, Pricing> selector)
	{
		Pricing result = new Pricing();
		if (items.Any<T0>())
		{
			// The first element is copied so the running total never shares an object with an
			// element. An empty sequence returns a new Pricing, and a null element after the first
			// makes operator + throw ArgumentNullException.
			result = selector(items.ElementAt(0)).Copy();
		}
		for (int i = 1; i < items.Count<T0>(); i++)
		{
			result += selector(items.ElementAt(i));
		}
		return result;
	}

	public static Money SumAmounts(this IEnumerable<Money> items)
	{
		if (amountSelector == null)
		{
			amountSelector = new Func<Money, Money>(PricingExtensions.Identity);
		}
		return items.SumAmountsBy(amountSelector);
	}

	/// <summary>
	/// An empty sequence returns new Money(). Otherwise this follows the same
	/// copy-then-add rule as the Pricing overload.
	/// </summary>
	public static Money SumAmountsBy<T0>(this IEnumerable<T0> items, Func<T0, Money> selector)
	{
		Money result = new Money();
		if (items.Any<T0>())
		{
			result = selector(items.ElementAt(0)).Clone();
		}
		for (int i = 1; i < items.Count<T0>(); i++)
		{
			result += selector(items.ElementAt(i));
		}
		return result;
	}

	private static Pricing Identity(Pricing item)
	{
		return item;
	}

	private static Money Identity(Money item)
	{
		return item;
	}

	private static Func<Pricing, Pricing> pricingSelector;

	private static Func<Money, Money> amountSelector;
}
