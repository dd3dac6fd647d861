using System.Collections;
using System.Collections.Generic;
using Fluids;

/// <summary>
/// Adds no behaviour to List; each constructor only passes its argument to the matching base
/// constructor.
/// </summary>
public class FluidList : List<Fluid>
{
    #region Constructors

    /// <summary>
    /// Constructor which creates an empty list
    /// </summary>
    public FluidList() : base() { }

    /// <summary>
    /// Constructor which creates a list from existing fluids
    /// </summary>
    /// <param name="mix"></param>
    public FluidList(IEnumerable<Fluid> mix) : base(mix) { }

    /// <summary>
    /// Constructor which creates a list with the specified capacity
    /// </summary>
    /// <param name="cap"></param>
    public FluidList(int cap) : base(cap) { }

    #endregion
}
