/*
 * Holds the inside diameter and wall thickness for one schedule and nominal size pair, with a
 * production-location bitmask, and derives the outside diameter and flow area from them. Schedule
 * and NominalSize rows load lazily by id and stay cached.
 */
using System;
using System.Data.Common;
using System.Windows.Forms;
using Measurements;

namespace HxData.Model
{
	[DbTable(Name = "Part")]
	public class ScheduleNominalSize : DbObject, IProductionLocation
	{
		public ScheduleNominalSize()
		{
		}

		private Schedule schedule;

		public Schedule Schedule
		{
			get { return schedule = schedule ?? DataQuery.GetById<Schedule>(scheduleId); }
		}

		private NominalSize nominalSize;

		public NominalSize NominalSize
		{
			get { return nominalSize = nominalSize ?? DataQuery.GetById<NominalSize>(nominalSizeId); }
		}

		[Column(isPrimaryKey = true)] public Int32 scheduleNominalSizeId { get; set; }

		[ForeignKey]
		public Int32 scheduleId { get; set; }
		[ForeignKey]
		public Int32 nominalSizeId { get; set; }
		[ForeignKey]
		public Double insideDiameter { get; set; }
		[ForeignKey]
		public Double wallThickness { get; set; }
		[ForeignKey]
		public Int32 productionLocationBitMask { get; set; }

		public Length InsideDiameter
		{
			get { return new Length(Length.GetDatabaseUOM(), insideDiameter); }
		}

		public Length WallThickness
		{
			get { return new Length(Length.GetDatabaseUOM(), wallThickness); }
		}


		public Length OutsideDiameter
		{
			// Outside diameter adds the wall on both sides: an inside diameter of 10 and a wall of
			// 1 in database units give 12.
			get { return InsideDiameter + 2 * WallThickness; }
		}

		public Area FlowArea
		{
			get
			{
				// Converts the diameter to meters first, so the area is in square meters: a 0.1 m
				// bore gives π × 0.05² ≈ 0.00785 m².
				Double area = Math.PI * Math.Pow(InsideDiameter.Convert(LengthType.Meter) / 2, 2);
				return new Area(AreaType.MeterSqrd, area);
			}
		}

		public override string ToString()
		{
			return Schedule + " - " + NominalSize;
		}
	}
}
