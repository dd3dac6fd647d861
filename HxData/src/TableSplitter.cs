using System;
using System.Linq;

/// <summary>
/// Splits the pieces of a table into two halves of parts.
/// </summary>
internal static class TableSplitter
{
    /// <summary>
    /// Splits the pieces for the given model and balances the halves where the model asks for it.
    /// </summary>
    /// <param name="modelType">The model of the table.</param>
    /// <param name="isRowBased">Whether the table is counted by rows.</param>
    /// <param name="layout">The layout strings; the first one is the format.</param>
    /// <param name="totalPieces">The total number of pieces.</param>
    /// <param name="firstCount">The number of parts in the first half.</param>
    /// <param name="secondCount">The number of parts in the second half.</param>
    /// <param name="limit">The largest number of covered pieces for which a swap is allowed.</param>
    /// <param name="sizes">The part sizes of both halves.</param>
    /// <param name="counts">The number of parts of each size in both halves.</param>
    internal static void RouteSplit(ModelType modelType, bool isRowBased, string[] layout, int totalPieces, int firstCount,
                              int secondCount, int limit, out int[][] sizes, out int[][] counts)
    {
        SplitHalves(totalPieces, isRowBased, modelType, firstCount, secondCount, out sizes, out counts);

        // Proportional passes this check, but BalanceSplit handles it as KeepOrder. Mirrored and
        // Symmetric are balanced only when the first half has a single part.
        if (modelType == ModelType.Standard || modelType == ModelType.Narrow || modelType == ModelType.Wide
            || modelType == ModelType.Fixed || modelType == ModelType.Stacked || modelType == ModelType.Proportional
            || ((modelType == ModelType.Mirrored || modelType == ModelType.Symmetric) && firstCount == 1))
        {
            BalanceSplit(totalPieces, isRowBased, modelType, limit, layout, ref sizes, ref counts);
        }
    }

    /// <summary>
    /// Splits the pieces by a percentage.
    /// </summary>
    /// <param name="totalPieces">The total number of pieces.</param>
    /// <param name="firstCount">The number of parts in the first half.</param>
    /// <param name="secondCount">The number of parts in the second half.</param>
    /// <param name="percentage">The percentage of the pieces.</param>
    /// <param name="extra">The pieces added when the first half holds a single part.</param>
    internal static void SplitByPercent(int totalPieces, int firstCount, int secondCount, double percentage, int extra,
        out int[][] sizes, out int[][] counts)
    {
        sizes = new int[2][] { new int[2], new int[2] };
        // Only the first count slot is used, and the second slot stays 0.
        counts = new int[2][] { new int[2] { firstCount, 0 }, new int[2] { secondCount, 0 } };

        // Adding 0.5 before truncating rounds halves up for positive values, so 7 pieces at 50%
        // give 4 and 3.
        sizes[0][0] = (int)Math.Truncate(totalPieces * percentage / 100 + 0.5);
        sizes[0][1] = totalPieces - sizes[0][0];

        if (firstCount == 1)
        {
            if (totalPieces == sizes[0][0])
            {
                // When the first half takes every piece, extra goes onto the single size of the
                // second half.
                sizes[1][0] = (int)(Math.Truncate(totalPieces * percentage / 100 + 0.5) + extra);
                sizes[1][1] = 0;
            }
            else
            {
                sizes[1][0] = (int)Math.Truncate(totalPieces * percentage / 100 + 0.5);
                // Otherwise extra goes onto the remainder, which is kept at 0 or more.
                sizes[1][1] = Math.Max(totalPieces - sizes[1][0] + extra, 0);
            }
        }
        else if (totalPieces == sizes[0][0])
        {
            sizes[1][0] = (int)Math.Truncate(totalPieces * percentage / 100 + 0.5);
            sizes[1][1] = 0;
        }
        else
        {
            sizes[1][0] = (int)Math.Truncate(totalPieces * percentage / 100 + 0.5);
            sizes[1][1] = totalPieces - sizes[1][0];
        }
    }

    /// <summary>
    /// Splits the pieces by two ratios.
    /// </summary>
    /// <param name="totalPieces">The total number of pieces.</param>
    /// <param name="firstCount">The number of parts in the first half.</param>
    /// <param name="secondCount">The number of parts in the second half.</param>
    /// <param name="firstRatio">The percentage for the first half.</param>
    /// <param name="secondRatio">The percentage for the second half.</param>
    internal static void SplitByRatio(int totalPieces, int firstCount, int secondCount, double firstRatio, double secondRatio,
        out int[][] sizes, out int[][] counts)
    {
        sizes = new int[2][] { new int[2], new int[2] };
        counts = new int[2][] { new int[2] { firstCount, 0 }, new int[2] { secondCount, 0 } };

        // Each ratio is taken of the full total on its own, so 10 pieces at 30 and 45 give 3/7 and
        // 5/5.
        sizes[0][0] = (int)Math.Truncate(totalPieces * firstRatio / 100 + 0.5);
        sizes[0][1] = totalPieces - sizes[0][0];
        sizes[1][0] = (int)Math.Truncate(totalPieces * secondRatio / 100 + 0.5);
        sizes[1][1] = totalPieces - sizes[1][0];
    }

    /// <summary>
    /// Counts the steps taken up between the parts of both counts.
    /// </summary>
    /// <param name="totalLabels">The first count.</param>
    /// <param name="totalPrintPieces">The second count.</param>
    /// <returns>The number of steps.</returns>
    internal static int CountSteps(int totalLabels, int totalPrintPieces)
    {
        int totalPrintPieces2 = default(int);

        int largest = Math.Max(totalLabels, totalPrintPieces);

        if (totalLabels == totalPrintPieces)
        {
            // Equal counts share every step, so 3 and 3 give 2.
            return largest - 1;
        }
        else
        {
            totalPrintPieces2 = Math.Min(totalLabels, totalPrintPieces);
        }

        // Only reached when the counts differ. A zero smaller count with a nonzero larger one
        // throws DivideByZeroException here.
        if (largest % totalPrintPieces2 == 0)
        {
            return largest - 1;
        }
        else
        {
            // For 4 and 6, 6 % 4 = 2, so the result is 3 + 5 = 8 steps, while 2 and 6 divide
            // evenly and give 5.
            return (totalLabels - 1) + (totalPrintPieces - 1);
        }
    }

    /// <summary>
    /// Splits the pieces into two halves and returns the rows of each half separately.
    /// </summary>
    private static void SplitHalves(int totalPieces, bool isRowBased, ModelType modelType, int firstCount, int secondCount,
        out int[] firstSizes, out int[] secondSizes, out int[] firstCounts, out int[] secondCounts)
    {
        int[][] sizes;

        int[][] counts;

        SplitHalves(totalPieces, isRowBased, modelType, firstCount, secondCount, out sizes, out counts);

        firstSizes = sizes[0];
        secondSizes = sizes[1];
        firstCounts = counts[0];
        secondCounts = counts[1];
    }

    /// <summary>
    /// Splits the pieces into two halves and spreads each half over its parts.
    /// </summary>
    /// <param name="totalPieces">The total number of pieces.</param>
    /// <param name="isRowBased">Whether the steps between the parts are taken off first.</param>
    /// <param name="modelType">The model of the table.</param>
    /// <param name="firstCount">The number of parts in the first half.</param>
    /// <param name="secondCount">The number of parts in the second half.</param>
    /// <param name="sizes">The part sizes of both halves.</param>
    /// <param name="counts">The number of parts of each size in both halves.</param>
    private static void SplitHalves(int totalPieces, bool isRowBased, ModelType modelType, int firstCount, int secondCount,
        out int[][] sizes, out int[][] counts)
    {
        int pieces = totalPieces;

        sizes = new int[2][] { new int[2], new int[2] };
        counts = new int[2][] { new int[2], new int[2] };

        // The Centered model splits every piece, with no steps or held-back piece taken off.
        if (modelType != ModelType.Centered)
        {
            if (isRowBased)
            {
                // For a row-based table, the steps between the parts are taken off before the
                // halves are split.
                pieces = totalPieces - CountSteps(firstCount, secondCount);
            }

            // One piece is always held back for the other models, and BalanceSplit adds it back as
            // the +1 in coveredPieces.
            pieces--;
        }

        int secondHalf;

        if (pieces % 2 == 0)
        {
            secondHalf = pieces / 2;
        }
        else
        {
            // The second half takes the odd piece, so 9 pieces give 4 and 5.
            secondHalf = pieces / 2 + 1;
        }

        FillHalf(pieces / 2, firstCount, sizes[0], counts[0]);
        FillHalf(secondHalf, secondCount, sizes[1], counts[1]);
    }

    /// <summary>
    /// Spreads the pieces of one half as evenly as possible over its parts.
    /// </summary>
    private static void FillHalf(int pieces, int partCount, int[] sizes, int[] counts)
    {
        // partCount must be positive. 11 pieces over 4 parts give size 2 once and size 3 three
        // times (2 + 9 = 11).
        sizes[0] = pieces / partCount;

        if (pieces % partCount != 0)
        {
            sizes[1] = sizes[0] + 1;
            counts[1] = pieces % partCount;
        }
        else
        {
            // On an even split the second size and its count are both 0, so the half uses a single
            // size.
            sizes[1] = 0;
            counts[1] = 0;
        }

        counts[0] = partCount - counts[1];
    }

    /// <summary>
    /// Balances both halves, swapping or evening them out according to the model and the format.
    /// </summary>
    /// <param name="totalPieces">The total number of pieces.</param>
    /// <param name="isRowBased">Whether the table is counted by rows.</param>
    /// <param name="modelType">The model of the table.</param>
    /// <param name="limit">The largest number of covered pieces for which a swap is allowed.</param>
    /// <param name="layout">The layout strings; the first one is the format.</param>
    /// <param name="sizes">The part sizes of both halves.</param>
    /// <param name="counts">The number of parts of each size in both halves.</param>
    private static void BalanceSplit(int totalPieces, bool isRowBased, ModelType modelType, int limit, string[] layout,
            ref int[][] sizes, ref int[][] counts)
    {
        SplitOutcome outcome = SplitOutcome.Swap;

        int[] partCounts = new int[2];
        // The counts of a half always sum to its part count, so these equal the firstCount and
        // secondCount used by SplitHalves.
        partCounts[0] = counts[0].Sum();
        partCounts[1] = counts[1].Sum();

        int[][] newCounts = new int[2][];
        // These are copies, so a branch that does not resplit writes the original values back
        // unchanged.
        newCounts[0] = new int[] { counts[0][0], counts[0][1] };
        newCounts[1] = new int[] { counts[1][0], counts[1][1] };

        int[][] newSizes = new int[2][];
        newSizes[0] = new int[] { sizes[0][0], sizes[0][1] };
        newSizes[1] = new int[] { sizes[1][0], sizes[1][1] };

        int firstTotal = sizes[0][0] * counts[0][0] + sizes[0][1] * counts[0][1];
        int secondTotal = sizes[1][0] * counts[1][0] + sizes[1][1] * counts[1][1];
        // The +1 restores the piece SplitHalves held back.
        int coveredPieces = firstTotal + secondTotal + 1;

        string format = layout[0];

        if (modelType == ModelType.Standard || modelType == ModelType.Narrow || modelType == ModelType.Wide
            || modelType == ModelType.Fixed || modelType == ModelType.Stacked
            || ((modelType == ModelType.Mirrored || modelType == ModelType.Symmetric) && partCounts[0] == 1))
        {
            // Fixed always allows a swap when it fits, whatever the format.
            if (format.EndsWith(StringTable.tne(12512)) || format.EndsWith(StringTable.tne(10208))
                || (format == StringTable.tne(10231) && modelType == ModelType.Mirrored)
                || (format == StringTable.tne(52579) && modelType == ModelType.Symmetric)
                || modelType == ModelType.Fixed)
            {
                outcome = SplitOutcome.SwapWhenFits;
            }
            else
            {
                outcome = SplitOutcome.KeepOrder;
            }
        }
        else if (modelType == ModelType.Proportional)
        {
            outcome = SplitOutcome.KeepOrder;
        }
        else if ((modelType == ModelType.Mirrored || modelType == ModelType.Symmetric)
            && (partCounts[0] > 1 || partCounts[1] > 1)
            && (newSizes[0][0] != newSizes[1][0] || newSizes[0][1] != newSizes[1][1]))
        {
            outcome = SplitOutcome.Uniform;
        }
        else
        {
            outcome = SplitOutcome.Swap;
        }

        if (outcome == SplitOutcome.SwapWhenFits || outcome == SplitOutcome.KeepOrder)
        {
            int difference = firstTotal - secondTotal;

            // SplitHalves gives the odd piece to the second half, so -1 means an odd count.
            if (difference == -1)
            {
                if (outcome == SplitOutcome.SwapWhenFits)
                {
                    if (coveredPieces <= limit)
                    {
                        // The part counts and the outputs are both swapped, so each half keeps its
                        // own parts but the first half gets the larger share. CountSteps gives the
                        // same result either way round, so the deducted steps do not change.
                        SplitHalves(totalPieces, isRowBased, modelType, partCounts[1], partCounts[0],
                            out newSizes[1], out newSizes[0], out newCounts[1], out newCounts[0]);
                    }
                }
                else
                {
                    SplitHalves(totalPieces, isRowBased, modelType, partCounts[0], partCounts[1],
                        out newSizes[0], out newSizes[1], out newCounts[0], out newCounts[1]);
                }
            }
            else if (difference == 0)
            {
                // This changes the local copy only. Adding one makes the count odd, so 4 and 4
                // become 4 and 5, or 5 and 4 when swapped.
                totalPieces++;

                if (outcome == SplitOutcome.SwapWhenFits && coveredPieces <= limit)
                {
                    SplitHalves(totalPieces, isRowBased, modelType, partCounts[1], partCounts[0],
                        out newSizes[1], out newSizes[0], out newCounts[1], out newCounts[0]);
                }
                else
                {
                    SplitHalves(totalPieces, isRowBased, modelType, partCounts[0], partCounts[1],
                        out newSizes[0], out newSizes[1], out newCounts[0], out newCounts[1]);
                }
            }
            else if (difference == 1)
            {
                if (outcome == SplitOutcome.SwapWhenFits)
                {
                    SplitHalves(totalPieces, isRowBased, modelType, partCounts[1], partCounts[0],
                        out newSizes[1], out newSizes[0], out newCounts[1], out newCounts[0]);
                }
                else if (coveredPieces <= limit)
                {
                    SplitHalves(totalPieces, isRowBased, modelType, partCounts[0], partCounts[1],
                        out newSizes[0], out newSizes[1], out newCounts[0], out newCounts[1]);
                }
            }
            else
            {
                SplitHalves(totalPieces, isRowBased, modelType, partCounts[1], partCounts[0],
                    out newSizes[1], out newSizes[0], out newCounts[1], out newCounts[0]);
            }
        }
        else if (outcome == SplitOutcome.Uniform)
        {
            int largestFirst = Math.Max(sizes[0][0], sizes[0][1]);
            int largestSecond = Math.Max(sizes[1][0], sizes[1][1]);

            // Every part in both halves takes the largest size, so {3, 4} and {4, 0} become 4
            // everywhere. The covered total can grow past the pieces that were split.
            newSizes[0][0] = Math.Max(largestFirst, largestSecond);
            newSizes[0][1] = 0;
            newSizes[1][0] = newSizes[0][0];
            newSizes[1][1] = 0;
            newCounts[0][0] = counts[0][0] + counts[0][1];
            newCounts[0][1] = 0;
            newCounts[1][0] = counts[1][0] + counts[1][1];
            newCounts[1][1] = 0;
        }
        else
        {
            SplitHalves(totalPieces, isRowBased, modelType, partCounts[1], partCounts[0],
                out newSizes[1], out newSizes[0], out newCounts[1], out newCounts[0]);
        }

        // The values are copied into the existing arrays, so arrays the caller already holds see
        // the result.
        counts[0][0] = newCounts[0][0];
        counts[0][1] = newCounts[0][1];
        counts[1][0] = newCounts[1][0];
        counts[1][1] = newCounts[1][1];
        sizes[0][0] = newSizes[0][0];
        sizes[0][1] = newSizes[0][1];
        sizes[1][0] = newSizes[1][0];
        sizes[1][1] = newSizes[1][1];
    }
}
