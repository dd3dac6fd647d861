using System;
using System.Data.Common;
using System.Windows.Forms;

namespace HxData.Model
{
	public static class ProductionLocationExt
	{
		/// <summary>
		/// A null productionLocation throws when its Location is read.
		/// </summary>
		public static Boolean HasProductionLocation(this IProductionLocation prodLocation, ProductionLocation productionLocation)
		{
			return prodLocation.HasProductionLocation(productionLocation.Location);
		}

		public static Boolean HasProductionLocation(this IProductionLocation prodLocation, ProductionLocations productionLocation)
		{//just in case its been missed in the database, then we want it to be everywhere
            if (prodLocation.productionLocationBitMask == 0)
                return true;

			// Every bit of the location must be set. Mask 5 matches 4 or 1 but not 6, and a
			// location of 0 always matches.
			return (prodLocation.productionLocationBitMask & (Int32)productionLocation) == (Int32)productionLocation;
		}
	}
}
