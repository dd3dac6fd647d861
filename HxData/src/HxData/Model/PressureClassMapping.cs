/*
 * Maps a model, engineering standard, material and eccentric, removable-core and active flags to a
 * pressure-class adder cost type, with priced detail rows of type PressureClassMappingCost. Raw
 * integer and double columns are held as they are and turned into booleans, enum values and Length
 * objects on read. Referenced rows load lazily through DataQuery.GetById and stay cached on the
 * instance.
 */
using System;
using System.Data.Common;
using System.Windows.Forms;
using Measurements;

namespace HxData.Model
{
	[Table(Name = "Part")]
	public class PressureClassMapping : Cost<PressureClassMappingCost>, IProductionLocation
	{
		public PressureClassMapping()
		{
		}

		[Column(isPrimaryKey = true)] public Int32 pressureClassMappingId { get; set; }

		[ForeignKey]
		[Column] public Int32 modelId { get; set; }
		[ForeignKey]
		[Column] public Int32 engineeringStandardId { get; set; }
		[ForeignKey]
		[Column] public Int32 pressureClassAdderEnumValue { get; set; }
		[ForeignKey]
		[Column] public Double lowerBoundPressureClassCoverPlateThickness { get; set; }
		[ForeignKey]
		[Column] public Int32 matlCodeId { get; set; }
		[ForeignKey]
		[Column] public Int32 isEccentric { get; set; }
		[ForeignKey]
		[Column] public Int32 isRemovableCore { get; set; }
		[ForeignKey]
		[Column] public Int32 isActive { get; set; }

		[ForeignKey]
		[Column] public Int32 productionLocationBitMask { get; set; }

		/// <summary>
		/// Flags are stored as integers, and only exactly 1 reads as true, so 0, 2 or -1 all give
		/// false.
		/// </summary>
		public Boolean IsEccentric { get { return isEccentric == 1; } }
		public Boolean IsRemovableCore { get { return isRemovableCore == 1; } }
		public Boolean IsActive { get { return isActive == 1; } }

		private Model model;

		public Model Model
		{
			// Loads the referenced row on first access and caches it; if GetById returns null, the
			// lookup runs again on the next access.
			get { return model = model ?? DataQuery.GetById<Model>(modelId); }
		}

		private EngineeringStandard engineeringStandard;

		public EngineeringStandard EngineeringStandard
		{
			get { return engineeringStandard = engineeringStandard ?? DataQuery.GetById<EngineeringStandard>(engineeringStandardId); }
		}

		private MetalMatlCode matlCode;

		public MetalMatlCode MatlCode
		{
			get { return matlCode = matlCode ?? DataQuery.GetById<MetalMatlCode>(matlCodeId); }
		}

		public Length LowerBoundPressureClassCoverPlateThickness
		{
			// Builds a new Length in the database unit on every read, treating the raw double as a
			// value in that unit.
			get { return new Length(Length.GetDatabaseUOM(), lowerBoundPressureClassCoverPlateThickness); }
		}

		public CostTypes PressureClassAdderCostType
		{
			get { return (CostTypes) pressureClassAdderEnumValue; }
		}

		public override string ToString()
		{
			return PressureClassAdderCostType.ToString();
		}
	}

	[DbTable(Name = "PartPricing")]
	public class PressureClassMappingCost : CostDetail
	{
		public PressureClassMappingCost()
		{
		}

		[Column(isPrimaryKey = true)] public Int32 pressureClassMappingCostId { get; set; }

		[ForeignKey]
		public Int32 pressureClassMappingId { get; set; }
	}
}
