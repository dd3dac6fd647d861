/*
 * Holds a cost and a selling price as a pair of Money values and gives them arithmetic, currency
 * conversion, text and ComponentPricing output. The arithmetic operators leave their operands
 * unchanged: each starts from Copy, which clones both Money values, and then works on the clone.
 * The implicit conversions from CostDetail and from double derive the price from static state in
 * AreaCalculator2, a cached factor and the selected model, so their result depends on what that
 * class holds when the call is made.
 */
using System;
using System.Text;
using System.Xml.Serialization;
using HxData.Model;
using HxRemoting.Output.v2;

public partial class Pricing
{
	public Pricing(Money cost, Money price)
	{
		Cost = cost;
		Price = price;
	}

	/// <summary>
	/// Zero is built once here and is a single shared instance whose properties stay settable, so a
	/// change made through it is seen everywhere Zero is read.
	/// </summary>
	static Pricing()
	{
		Zero = new Pricing(Money.Zero, Money.Zero);
	}

	/// <summary>
	/// XmlIgnore leaves Cost out of XML serialization, so XmlSerializer writes and reads only
	/// Price.
	/// </summary>
	[XmlIgnore]
	public Money Cost
	{
		get
		{
			return cost;
		}
		set
		{
			cost = value;
		}
	}

	public Money Price
	{
		get
		{
			return price;
		}
		set
		{
			price = value;
		}
	}

	/// <summary>
	/// Each Money is rebuilt in the target currency from the value Convert returns, so the result
	/// holds no Money from this instance.
	/// </summary>
	public Pricing Convert(Currency currency)
	{
		return new Pricing
		{
			Cost = new Money(currency, Cost.Convert(currency)),
			Price = new Money(currency, Price.Convert(currency))
		};
	}

	public Pricing Copy()
	{
		return new Pricing
		{
			Cost = Cost.Clone(),
			Price = Price.Clone()
		};
	}

	public override string ToString()
	{
		return ToString(false, null);
	}

	public string ToString(bool includeCost, Currency currency = null)
	{
		// With a currency, both amounts are converted before formatting; without one, Money's own
		// text is used.
		if (currency != null)
		{
			if (includeCost)
			{
				return string.Format("Cost: {0}  Price: {1}", Cost.Convert(currency), Price.Convert(currency));
			}
			return string.Format("Price: {0}", Price.Convert(currency));
		}
		else
		{
			if (includeCost)
			{
				return string.Format("Cost: {0}  Price: {1}", Cost, Price);
			}
			return string.Format("Price: {0}", Price);
		}
	}

	/// <summary>
	/// With no selected model the result is returned as constructed. Otherwise Cost is
	/// costDetail.cost, and Price is divided by the detail's divisor for all-welded models or
	/// multiplied by the cached factor for the rest. A SpiralTypeA model then replaces that Price
	/// using a fixed multiplier. Example: Price 100 with factor 1.2 gives 120, but gives 142.85 for
	/// SpiralTypeA.
	/// </summary>
	public static implicit operator Pricing(CostDetail costDetail)
	{
		Pricing result = new Pricing();
		double num = AreaCalculator2.GetCachedFactor();
		Model model = AreaCalculator2.selectedModel;
		if (model != null)
		{
			if (model.IsAllWelded)
			{
				result.Cost = new Money(costDetail.Currency, costDetail.cost);
				result.Price = new Money(costDetail.Currency, costDetail.Price / costDetail.divisor);
			}
			else
			{
				result.Cost = new Money(costDetail.Currency, costDetail.cost);
				result.Price = new Money(costDetail.Currency, costDetail.Price * num);
			}
			if ((FamilyCodes)model.FamilyCode == FamilyCodes.SpiralTypeA)
			{
				num = 1.4285;
				result.Cost = new Money(costDetail.Currency, costDetail.cost);
				result.Price = new Money(costDetail.Currency, costDetail.Price * num);
			}
		}
		return result;
	}

	/// <summary>
	/// Both amounts carry a null currency. When the model is all-welded and not SpiralTypeA,
	/// neither property is assigned and the Pricing is returned as constructed.
	/// </summary>
	public static implicit operator Pricing(double cost)
	{
		Pricing result = new Pricing();
		double num = AreaCalculator2.GetCachedFactor();
		Model model = AreaCalculator2.selectedModel;
		if (model != null)
		{
			if (!model.IsAllWelded)
			{
				result.Cost = new Money(null, cost);
				result.Price = new Money(null, cost * num);
			}
			if ((FamilyCodes)model.FamilyCode == FamilyCodes.SpiralTypeA)
			{
				num = 1.4285;
				result.Cost = new Money(null, cost);
				result.Price = new Money(null, cost * num);
			}
		}
		return result;
	}

	public static Pricing operator /(Pricing pricing, double divisor)
	{
		if (pricing == null)
		{
			throw new ArgumentNullException("valueA");
		}
		Pricing result = pricing.Copy();
		result.Cost /= divisor;
		result.Price /= divisor;
		return result;
	}

	public static Pricing operator +(Pricing pricing1, Pricing pricing2)
	{
		if (pricing1 == null)
		{
			throw new ArgumentNullException("valueA");
		}
		if (pricing2 == null)
		{
			throw new ArgumentNullException("valueB");
		}
		Pricing result = pricing1.Copy();
		result.Cost += pricing2.Cost;
		result.Price += pricing2.Price;
		return result;
	}

	public static Pricing operator +(Pricing pricing1, double value)
	{
		if (pricing1 == null)
		{
			throw new ArgumentNullException("pricing1");
		}
		Pricing result = pricing1.Copy();
		// Adding a plain number changes Cost and recomputes Price so the cost-to-price ratio stays
		// the same. Example: Cost 60 and Price 100 give a ratio of 0.6, and adding 6 gives Cost 66
		// and Price 66 / 0.6 = 110. Value is changed in place on the clones from Copy.
		double ratio = result.Cost.Value / result.Price.Value;
		result.Cost.Value = result.Cost.Value + value;
		result.Price.Value = result.Cost.Value / ratio;
		return result;
	}

	public static Pricing operator +(double value, Pricing pricing1)
	{
		if (pricing1 == null)
		{
			throw new ArgumentNullException("pricing1");
		}
		Pricing result = pricing1.Copy();
		double ratio = result.Cost.Value / result.Price.Value;
		result.Cost.Value = result.Cost.Value + value;
		result.Price.Value = result.Cost.Value / ratio;
		return result;
	}

	public static Pricing operator -(Pricing pricing1, Pricing pricing2)
	{
		if (pricing1 == null)
		{
			throw new ArgumentNullException("valueA");
		}
		if (pricing2 == null)
		{
			throw new ArgumentNullException("valueB");
		}
		Pricing result = pricing1.Copy();
		result.Cost -= pricing2.Cost;
		result.Price -= pricing2.Price;
		return result;
	}

	public static Pricing operator -(Pricing pricing1, double value)
	{
		if (pricing1 == null)
		{
			throw new ArgumentNullException("pricing1");
		}
		Pricing result = pricing1.Copy();
		// The ratio is kept here too: Cost 60 and Price 100, minus 6, give Cost 54 and Price 90.
		double ratio = result.Cost.Value / result.Price.Value;
		result.Cost.Value = result.Cost.Value - value;
		result.Price.Value = result.Cost.Value / ratio;
		return result;
	}

	public static Pricing operator *(Pricing pricing, double multiplier)
	{
		if (pricing == null)
		{
			throw new ArgumentNullException("valueA");
		}
		Pricing result = pricing.Copy();
		result.Cost *= multiplier;
		result.Price *= multiplier;
		return result;
	}

	public static Pricing operator *(double multiplier, Pricing pricing)
	{
		if (pricing == null)
		{
			throw new ArgumentNullException("valueA");
		}
		Pricing result = pricing.Copy();
		result.Cost *= multiplier;
		result.Price *= multiplier;
		return result;
	}

	public ComponentPricing ToComponentPricing()
	{
		return new ComponentPricing
		{
			Cost = Cost.ToComponentValue(),
			Price = Price.ToComponentValue()
		};
	}

	private Money cost;

	private Money price;

	public static readonly Pricing Zero;
}
