using System;
using System.Data.Common;
using System.Windows.Forms;
using HxSizing.UserControls;
using HxSizing.Utilities;
using MiscUtility;
using MiscUtility.DBSync;
using MiscUtility.Linq.Extensions;
using MiscUtility.Reflection;
using MiscUtility.UndoSupport;
using MiscUtility.Xml;
using HxDataEnums;

namespace HxData.Model
{
	[DbTable(Name = "Part")]
	public class SuperMaxModule : DbObject
	{
		public SuperMaxModule()
		{
		}

		public Int32 superMaxModuleId { get; set; }

		[ForeignKey]
		public Int32 ModuleNo { get; set; }
		[ForeignKey]
		public String description { get; set; }
	}
}
