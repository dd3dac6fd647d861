/*
 * Sums sequences of Pricing2 or Money, either directly or through a selector, by cloning the first
 * selected item and folding the rest in with that type's + operator. An empty sequence yields a
 * new default instance.
 */
using HxData.Model;
using System;
using System.Collections.Generic;
using System.Linq;

public static partial class PricingExtensions
{
   public static Pricing2 SumMoney(this IEnumerable<Pricing2> items)
   {
      // The cast selects the generic selector overload and passes it an identity selector.
      return items.SumMoney((Func<Pricing2, Pricing2>)((item) =>
      {
         return item;
      }));
   }

   public static Pricing2 SumMoney<T>(this IEnumerable<T> items, Func<T, Pricing2> selector)
   {
      Pricing2 pricing = new Pricing2();
      // For items a, b and c, the result is (a.Clone() + b) + c.
      if (items.Any())
      {
         pricing = selector(items.ElementAt(0)).Clone();
         for (int i = 1; i < items.Count(); i++)
            pricing += selector(items.ElementAt(i));
      }
      return pricing;
   }
   public static Money SumMoney(this IEnumerable<Money> items)
   {
      return items.SumMoney((Func<Money, Money>)((item) =>
      {
         return item;
      }));
   }

   public static Money SumMoney<T>(this IEnumerable<T> items, Func<T, Money> selector)
   {
      Money total = new Money();
      if (items.Any())
      {
         total = selector(items.ElementAt(0)).Clone();
         for (int i = 1; i < items.Count(); i++)
            total += selector(items.ElementAt(i));
      }
      return total;
   }
}
