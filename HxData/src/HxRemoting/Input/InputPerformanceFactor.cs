/*
 * Holds five nullable factors and an integer value in public fields, marked [Serializable] so
 * those fields are what a formatter writes.
 */
using System;

namespace HxRemoting.Input
{
    [Serializable]
    public class InputPerformanceFactor
    {
        public double? FactorOne;
        public double? FactorTwo;
        public double? FactorThree;
        public double? FactorFour;
        public double? FactorFive;
        public int performanceFactorValue;
        /// <summary>
        /// Sets every factor to 0 rather than null, so a new instance reads as all zeros until
        /// PerformanceFactor or direct assignment replaces the values.
        /// </summary>
        public InputPerformanceFactor()
        {
            // default constructor
            this.FactorOne = 0;
            this.FactorTwo = 0;
            this.FactorThree = 0;
            this.FactorFour = 0;
            this.FactorFive = 0;
            this.performanceFactorValue = 0;
        }
        /// <summary>
        /// Overwrites the five factors in order a to e but never touches performanceFactorValue;
        /// e.g. PerformanceFactor(1, 2, 3, 4, 5) on a new instance leaves that value at 0.
        /// </summary>
        public void PerformanceFactor(double a, double b, double c, double d, double e)
        {
            FactorOne = a;
            FactorTwo = b;
            FactorThree = c;
            FactorFour = d;
            FactorFive = e;
        }
    }
}
