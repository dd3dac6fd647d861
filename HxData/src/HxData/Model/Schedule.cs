/*
 * Names a schedule and lazily loads the ScheduleNominalSize rows that share its scheduleId.
 */
using System;
using System.Data.Common;
using System.Windows.Forms;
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

		[Column(isPrimaryKey = true)] public Int32 scheduleId { get; set; }

		[ForeignKey]
		public String description { get; set; }

		[NonSerialized]
		private List<ScheduleNominalSize> scheduleNominalSizes;

		public ICollection<ScheduleNominalSize> ScheduleNominalSizes
		{
			get
			{
				// The query runs once per instance; an empty result is still a list, so it is
				// cached and not run again, and later database changes are not seen.
				return scheduleNominalSizes = scheduleNominalSizes ?? DataQuery.GetWhereIn<ScheduleNominalSize>("select * from ScheduleNominalSize where scheduleId = ?" ,scheduleId).ToList();
			}
		}

		public override string ToString()
		{
			return description;
		}
	}
}
