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
using System.Collections.Generic;
using System.Linq;

namespace HxData.Model
{
	[DbTable(Name = "Part")]
	public class Schedule : DbObject
	{
		public Schedule()
		{
		}

		public Int32 scheduleId { get; set; }

		[ForeignKey]
		public String description { get; set; }

		/// <summary>
		/// Cache of child rows, kept out of serialization.
		/// </summary>
		[NonSerialized]
		private List<ScheduleNominalSize> scheduleNominalSizes;

		public ICollection<ScheduleNominalSize> ScheduleNominalSizes
		{
			get
			{
				// Queried once by scheduleId and cached. An empty result is cached as an empty
				// list, and later database changes are not seen by this instance.
				return scheduleNominalSizes = scheduleNominalSizes ?? DataQuery.Query<ScheduleNominalSize>("select * from ScheduleNominalSize where scheduleId = ?" ,scheduleId).ToList();
			}
		}

		public override string ToString()
		{
			return description;
		}
	}
}
