using System;
using System.Globalization;

namespace Measurements
{
    /// <summary>
    /// A nominal size written as a mixed number: "1-1/2", "1 1/2", "3/4" or "2".
    /// </summary>
    public class Fraction
    {
        private readonly double value;

        public Fraction(string text)
        {
            // Both '-' and space split the whole part from the fraction, so "1-1/2" and "1 1/2"
            // each sum 1 and 0.5; blank text leaves 0.
            string[] parts = text.Trim().Split(new[] { '-', ' ' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string part in parts)
            {
                int slash = part.IndexOf('/');
                if (slash < 0)
                {
                    value += double.Parse(part, CultureInfo.InvariantCulture);
                }
                else
                {
                    // Double division, so "3/4" gives 0.75, and a zero denominator yields infinity
                    // or NaN rather than throwing.
                    value += double.Parse(part.Substring(0, slash), CultureInfo.InvariantCulture) / double.Parse(part.Substring(slash + 1), CultureInfo.InvariantCulture);
                }
            }
        }

        public double ToDouble()
        {
            return value;
        }
    }
}
