using HxRemoting.Output.v2;

/// <summary>
/// The constructors Pricing's callers use beside the (cost, price) one: an empty pricing (zero
/// cost and price in no currency, each its own amount) and one read back from its contract form.
/// Pricing and Pricing2 are one cost-and-price pair under two names: each converts to the other,
/// sharing the two amounts.
/// </summary>
public partial class Pricing
{
	public static implicit operator Pricing2(Pricing pricing)
	{
		return pricing == null ? null : new Pricing2(pricing.Cost, pricing.Price);
	}

	public static implicit operator Pricing(Pricing2 pricing)
	{
		return pricing == null ? null : new Pricing(pricing.Cost, pricing.Price);
	}

	// A sum that mixes the two names (the spiral formulas give Pricing2) is a Pricing.
	public static Pricing operator +(Pricing pricing1, Pricing2 pricing2)
	{
		return pricing1 + (Pricing)pricing2;
	}

	public static Pricing operator +(Pricing2 pricing1, Pricing pricing2)
	{
		return (Pricing)pricing1 + pricing2;
	}

	public Pricing()
		: this(new Money(null, 0), new Money(null, 0))
	{
	}

	public Pricing(ComponentPricing pricing)
		: this(new Money(pricing.Cost), new Money(pricing.Price))
	{
	}

	/// <summary>
	/// The price, the amount the callers show and convert.
	/// </summary>
	public Money Amount
	{
		get { return Price; }
		set { Price = value; }
	}
}

/// <summary>
/// The same two constructors, and the same amount, for Pricing2.
/// </summary>
public partial class Pricing2
{
	public Pricing2()
		: this(new Money(null, 0), new Money(null, 0))
	{
	}

	public Pricing2(ComponentPricing pricing)
		: this(new Money(pricing.Cost), new Money(pricing.Price))
	{
	}

	public Money Amount
	{
		get { return Price; }
		set { Price = value; }
	}
}
