/*
 * Describes one production location whose bit value ProductionLocationExt.HasProductionLocation
 * tests against the productionLocationBitMask of IProductionLocation rows.
 */
using System;
using System.Data.Common;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace HxData.Model
{
	[DataContract()]
	[DbTable(Name = "Part")]
	public class ProductionLocation : DbObject
	{
		public ProductionLocation()
		{
		}

		[DataMember()]
		[XmlAttribute()]
		[Column(isPrimaryKey = true)] public Int32 productionLocationId { get; set; }

		[DataMember()]
		[XmlAttribute()]
		[ForeignKey]
		public String descr
		{
			get;
			set;
		}

		[DataMember()]
		[XmlAttribute()]
		[ForeignKey]
		public Int32 productionLocationBit { get; set; }

		public ProductionLocations Location
		{
			// The stored integer is cast without a check, so a value with no named
			// ProductionLocations member still comes back as that number.
			get { return (ProductionLocations) productionLocationBit; }
		}

		public override string ToString()
		{
			return descr;
		}
	}
}
