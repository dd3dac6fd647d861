/*
 * Holds a cost and a selling price as a pair of Money values and gives the pair arithmetic,
 * currency conversion, cloning, text output and mapping to an output type. Convert, Clone and the
 * operators build their result from Clone or a new instance rather than reassigning the operand's
 * own fields, so callers can chain them. The conversions from CostDetail and double derive Price
 * using the static AreaCalculator2 factor and selected model, so their result depends on that
 * shared state at the moment of the cast.
 */
using HxData.Model;
using HxRemoting.Output.v2;
using System;
using System.Text;

public partial class Pricing2
{
   /// <summary>
   /// Shared pair whose amounts are 0 with a null currency, set once in the static constructor.
   /// </summary>
   public static readonly Pricing2 Zero;
   Money cost;
   Money price;

   public Pricing2(Money cost, Money price)
   {
      Cost = cost;
      Price = price;
   }

   static Pricing2()
   {
      Zero = new Pricing2(new Money(null, 0), new Money(null, 0));
   }

   public Money Cost
   {
      get { return cost; }
      set { cost = value; }
   }
   public Money Price
   {
      get { return price; }
      set { price = value; }
   }

   /// <summary>
   /// Each amount is converted with Money.Convert and rewrapped as Money tagged with the target
   /// currency.
   /// </summary>
   public Pricing2 Convert(Currency currency)
   {
      Pricing2 pricing = new Pricing2();
      pricing.Cost = new Money(currency, Cost.Convert(currency));
      pricing.Price = new Money(currency, Price.Convert(currency));
      return pricing;
   }
   public Pricing2 Clone()
   {
      Pricing2 pricing = new Pricing2();
      pricing.Cost = Cost.Clone();
      pricing.Price = Price.Clone();
      return pricing;
   }
   public override string ToString()
   {
      return ToString(false);
   }
   /// <summary>
   /// With a currency, this prints the converted raw amounts; without one, it prints the Money
   /// values themselves.
   /// </summary>
   public string ToString(bool includeCost, Currency currency = null)
   {
      if (currency != null)
      {
         if (includeCost)
            return string.Format("Cost: {0} | Price: {1}", Cost.Convert(currency), Price.Convert(currency));
         else
            return string.Format("Price:{0}", Price.Convert(currency));
      }
      if (includeCost)
         return string.Format("Cost: {0} | Price: {1}", Cost, Price);
      else
         return string.Format("Price: {0}", Price);
   }
   /// <summary>
   /// Cost is copied as is, and Price is scaled by the selected model: multiplied by the cached
   /// factor when the model is not all-welded, or divided by the detail's own divisor when it is.
   /// Example: a Price of 100 with a factor of 1.2 gives 120, and for SpiralTypeA it gives 142.85.
   /// With no selected model, nothing is assigned.
   /// </summary>
   public static implicit operator Pricing2(CostDetail costDetail)
   {
      Pricing2 pricing = new Pricing2();
      double divisor = AreaCalculator2.GetCachedFactor();
      Model model = AreaCalculator2.selectedModel;
      if (model != null)
      {
         if (model.IsAllWelded == false)
         {
            pricing.Cost = new Money(costDetail.Currency, costDetail.cost);
            pricing.Price = new Money(costDetail.Currency, costDetail.Price * divisor);
         }
         else
         {
            pricing.Cost = new Money(costDetail.Currency, costDetail.cost);
            pricing.Price = new Money(costDetail.Currency, costDetail.Price / costDetail.divisor);
         }
         // This runs after the welded branch, so for this family it replaces whatever Price that
         // branch set.
         if ((FamilyCodes)model.FamilyCode == FamilyCodes.SpiralTypeA)
         {
            divisor = 1.4285;
            pricing.Cost = new Money(costDetail.Currency, costDetail.cost);
            pricing.Price = new Money(costDetail.Currency, costDetail.Price * divisor);
         }
      }
      return pricing;
   }
   /// <summary>
   /// Works like the CostDetail conversion, but the amounts have a null currency, and only the
   /// not-all-welded and SpiralTypeA cases assign values.
   /// </summary>
   public static implicit operator Pricing2(double cost)
   {
      Pricing2 pricing = new Pricing2();
      double divisor = AreaCalculator2.GetCachedFactor();
      Model model = AreaCalculator2.selectedModel;
      if (model != null)
      {
         if (model.IsAllWelded == false)
         {
            pricing.Cost = new Money(null, cost);
            pricing.Price = new Money(null, cost * divisor);
         }
         if ((FamilyCodes)model.FamilyCode == FamilyCodes.SpiralTypeA)
         {
            divisor = 1.4285;
            pricing.Cost = new Money(null, cost);
            pricing.Price = new Money(null, cost * divisor);
         }
      }
      return pricing;
   }
   /// <summary>
   /// Divides both amounts of a clone; a null operand throws ArgumentNullException.
   /// </summary>
   public static Pricing2 operator /(Pricing2 pricing, double divisor)
   {
      if (pricing == null) throw new ArgumentNullException("pricing");
      Pricing2 newPricing = pricing.Clone();
      newPricing.Cost /= divisor;
      newPricing.Price /= divisor;
      return newPricing;
   }
   public static Pricing2 operator +(Pricing2 pricing1, Pricing2 pricing2)
   {
      if (pricing1 == null) throw new ArgumentNullException("pricing1");
      if (pricing2 == null) throw new ArgumentNullException("pricing2");
      Pricing2 newPricing = pricing1.Clone();
      newPricing.Cost += pricing2.Cost;
      newPricing.Price += pricing2.Price;
      return newPricing;
   }
   /// <summary>
   /// Adds value to Cost and rescales Price so the Cost/Price ratio stays the same. Example: Cost
   /// 60 and Price 100 give a ratio of 0.6; adding 30 makes Cost 90 and Price 90 / 0.6 = 150.
   /// </summary>
   public static Pricing2 operator +(Pricing2 pricing1, double value)
   {
      if (pricing1 == null) throw new ArgumentNullException("pricing1");
      Pricing2 newPricing = pricing1.Clone();
      double ratio = newPricing.Cost.Value / newPricing.Price.Value;
      newPricing.Cost.Value = newPricing.Cost.Value + value;
      newPricing.Price.Value = newPricing.Cost.Value / ratio;
      return newPricing;
   }
   /// <summary>
   /// Mirror of the overload above, so the double can come first.
   /// </summary>
   public static Pricing2 operator +(double value, Pricing2 pricing1)
   {
      if (pricing1 == null) throw new ArgumentNullException("pricing1");
      Pricing2 newPricing = pricing1.Clone();
      double ratio = newPricing.Cost.Value / newPricing.Price.Value;
      newPricing.Cost.Value = newPricing.Cost.Value + value;
      newPricing.Price.Value = newPricing.Cost.Value / ratio;
      return newPricing;
   }
   public static Pricing2 operator -(Pricing2 pricing1, Pricing2 pricing2)
   {
      if (pricing1 == null) throw new ArgumentNullException("pricing1");
      if (pricing2 == null) throw new ArgumentNullException("pricing2");
      Pricing2 newPricing = pricing1.Clone();
      newPricing.Cost -= pricing2.Cost;
      newPricing.Price -= pricing2.Price;
      return newPricing;
   }
   /// <summary>
   /// Uses the same ratio rule as adding a double: Cost 60 and Price 100, minus 15, give Cost 45
   /// and Price 75.
   /// </summary>
   public static Pricing2 operator -(Pricing2 pricing1, double value)
   {
      if (pricing1 == null) throw new ArgumentNullException("pricing1");
      Pricing2 newPricing = pricing1.Clone();
      double ratio = newPricing.Cost.Value / newPricing.Price.Value;
      newPricing.Cost.Value = newPricing.Cost.Value - value;
      newPricing.Price.Value = newPricing.Cost.Value / ratio;
      return newPricing;
   }
   /// <summary>
   /// Scales both amounts of a clone by the same multiplier, so their ratio does not change.
   /// </summary>
   public static Pricing2 operator *(Pricing2 pricing, double multiplier)
   {
      if (pricing == null) throw new ArgumentNullException("pricing");
      Pricing2 newPricing = pricing.Clone();
      newPricing.Cost *= multiplier;
      newPricing.Price *= multiplier;
      return newPricing;
   }
   public static Pricing2 operator *(double multiplier, Pricing2 pricing)
   {
      if (pricing == null) throw new ArgumentNullException("pricing");
      Pricing2 newPricing = pricing.Clone();
      newPricing.Cost *= multiplier;
      newPricing.Price *= multiplier;
      return newPricing;
   }

   /// <summary>
   /// Maps each amount to the HxRemoting v2 output type with Money.ToOutput.
   /// </summary>
   public ComponentPricing ToComponentPricing()
   {
      ComponentPricing pricing = new ComponentPricing();
      pricing.Cost = Cost.ToOutput();
      pricing.Price = Price.ToOutput();
      return pricing;
   }
}
