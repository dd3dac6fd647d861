/*
 * A named list of Fluid items that offers the base List's empty, copying and capacity constructors
 * unchanged.
 */
using Fluids;
using System.Collections.Generic;

public class FluidList : List<Fluid>
{
    #region constructors and destructor

    public FluidList()
        : base()
    {

    }

    public FluidList( IEnumerable<Fluid> collection )
        :base(collection)
    {

    }

    public FluidList( int capacity )
        : base(capacity)
    {

    }

    #endregion
}
