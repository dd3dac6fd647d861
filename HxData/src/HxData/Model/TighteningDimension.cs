/*
 * Records an A-dimension range and adder, plus loose and tilt dimensions, for one model and plate
 * thickness, with a production-location bitmask. Raw double columns become Length values in the
 * database unit on each read. The Model and PlateThickness rows load lazily by id and stay cached.
 */
using System;
using System.Data.Common;
using System.Windows.Forms;
using Measurements;

namespace HxData.Model
{
	[DbTable(Name = "Part")]
	public class TighteningDimension : DbObject, IProductionLocation
	{
		/// <summary>
		/// These fields cache the lazily loaded rows and are not refreshed if modelId or
		/// plateThicknessId changes after the first read.
		/// </summary>
		private Model model;
		private PlateThickness plateThickness;

		public TighteningDimension()
		{
		}

		[Column(isPrimaryKey = true)] public Int32 tighteningDimensionId { get; set; }

		[ForeignKey]
		public Int32 modelId { get; set; }
		[ForeignKey]
		public Int32 plateThicknessId { get; set; }
		[ForeignKey]
		public Double aDimensionMin { get; set; }
		[ForeignKey]
		public Double aDimensionMax { get; set; }
		[ForeignKey]
		public Double aDimensionAdder { get; set; }
		[ForeignKey]
		public Double looseDimension { get; set; }
		[ForeignKey]
		public Double tiltDimension { get; set; }
		[ForeignKey]
		public Int32 productionLocationBitMask { get; set; }
		[ForeignKey]
		public Int32 IsUsedForSuperChanger { get; set; }

		public Model Model
		{
			get { return model = model ?? DataQuery.GetById<Model>(modelId); }
		}

		public PlateThickness PlateThickness
		{
			get { return plateThickness = plateThickness ?? DataQuery.GetById<PlateThickness>(plateThicknessId); }
		}

		public Length ADimensionMin
		{
			// Each getter returns a new Length, so changing a returned value does not alter the
			// stored double.
			get { return new Length(Length.GetDatabaseUOM(), aDimensionMin);}
		}

		public Length ADimensionMax
		{
			get { return new Length(Length.GetDatabaseUOM(), aDimensionMax); }
		}

		public Length ADimensionAdder
		{
			get { return new Length(Length.GetDatabaseUOM(), aDimensionAdder); }
		}

		public Length LooseDimension
		{
			get { return new Length(Length.GetDatabaseUOM(), looseDimension); }
		}

		public Length TiltDimension
		{
			get { return new Length(Length.GetDatabaseUOM(), tiltDimension); }
		}
	}
}
