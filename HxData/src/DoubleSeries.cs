/*
 * Wraps an assignable list of doubles with indexed access and a combined value; the list stays
 * null until Values is set, so both throw before then.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Measurements;
using System.Collections;

internal sealed class DoubleSeries
{
    private IList<Double> barriers;
    public DoubleSeries()
    {
    }
    public IList<Double> Values
    {
        get { return barriers; }
        set { barriers = value; }
    }
    public double Combined
    {
        get {
            return MathHelper.IsNearlyBelowOrEqual(barriers.ToList());
        }
    }
    /// <summary>
    /// IndexerName gives the indexer the metadata name Barrier in place of Item.
    /// </summary>
    [System.Runtime.CompilerServices.IndexerName("Barrier")]
    public double this[int index] {
        get { return barriers[index]; }
        set { barriers[index] = value; }
    }
}
