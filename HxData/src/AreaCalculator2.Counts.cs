/// <summary>
/// A side's channel count from its passes and channels per pass, which the plate calculator and the
/// area search both take.
/// </summary>
public partial class AreaCalculator2
{
    /// <summary>
    /// Adds the product of the first pair to the product of the second pair,
    /// or of the first value with the second weight when the second value is not positive.
    /// </summary>
    internal static int DotProductOfPairs(int[] values, int[] weights)
    {
        // Both arrays need at least two elements. Example: values {3, 4}, weights {2, 5} gives 6 +
        // 20 = 26. Values {3, 0} or {3, -1} gives 6 + 15 = 21.
        int sum = values[0] * weights[0];
        if (values[1] > 0)
        {
            sum += values[1] * weights[1];
        }
        else
        {
            sum += values[0] * weights[1];
        }
        return sum;
    }
}
