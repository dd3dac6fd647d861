/*
 * Holds one named setting as key and value strings plus a description, under the SizingProgram
 * DbTable name; ToString shows the key.
 */
using System;
using System.Data.Common;
using System.Windows.Forms;
using Measurements;

namespace HxData.Model
{
	[DbTable(Name = "SizingProgram")]
	public class Setting : DbObject
	{
		public Setting()
		{
		}

		[Column(isPrimaryKey = true)] public Int32 settingId { get; set; }

		[ForeignKey]
		public String setting { get; set; }

		[ForeignKey]
		public String value { get; set; }

		[ForeignKey]
		public String description { get; set; }

		public override string ToString()
		{
			return setting;
		}
	}
}
