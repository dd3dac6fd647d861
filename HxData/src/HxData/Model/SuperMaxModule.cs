/*
 * Plain record pairing a module number with a description, keyed by superMaxModuleId, with no
 * lookups or derived values.
 */
using System;
using System.Data.Common;
using System.Windows.Forms;

namespace HxData.Model
{
	[DbTable(Name = "Part")]
	public class SuperMaxModule : DbObject
	{
		public SuperMaxModule()
		{
		}

		[Column(isPrimaryKey = true)] public Int32 superMaxModuleId { get; set; }

		[ForeignKey]
		public Int32 ModuleNo { get; set; }
		[ForeignKey]
		public String description { get; set; }
	}
}
