/*
 * Describes a model paired with a shell material and a cover plate material, with cost rows typed
 * as ShellCoverPlateCost that point back through shellCoverPlateId. Each material id is resolved
 * to a MetalMatlCode on its own, so the two materials can differ.
 */
using System;
using System.Data.Common;
using System.Windows.Forms;

namespace HxData.Model
{
	[DbTable(Name = "Part")]
	public class ShellCoverPlate : Cost<ShellCoverPlateCost>, IProductionLocation
	{
		public ShellCoverPlate()
		{
		}

		private Model model;
		private MetalMatlCode shellMatlCode;
		private MetalMatlCode coverPlateMatlCode;

		[Column(isPrimaryKey = true)] public Int32 shellCoverPlateId { get; set; }

		[ForeignKey]
		public Int32 modelId { get; set; }
		[ForeignKey]
		public Int32 shellMatlCodeId { get; set; }
		[ForeignKey]
		public Int32 coverPlateMatlCodeId { get; set; }
		/// <summary>
		/// A mask of 0 makes HasProductionLocation match every location; otherwise every bit of the
		/// asked location must be set.
		/// </summary>
		[ForeignKey]
		public Int32 productionLocationBitMask { get; set; }

		public Model Model
		{
			// Each reference loads on first read and is cached; a null lookup repeats on the next
			// read.
			get { return model = model ?? DataQuery.GetById<Model>(modelId); }
		}

		public MetalMatlCode ShellMatlCode
		{
			get { return shellMatlCode = shellMatlCode ?? DataQuery.GetById<MetalMatlCode>(shellMatlCodeId); }
		}

		public MetalMatlCode CoverPlateMatlCode
		{
			get
			{
				return coverPlateMatlCode = coverPlateMatlCode ?? DataQuery.GetById<MetalMatlCode>(coverPlateMatlCodeId);
			}
		}
	}

	[DbTable(Name = "PartPricing")]
	public class ShellCoverPlateCost : CostDetail
	{
		public ShellCoverPlateCost() { }

		[Column(isPrimaryKey = true)] public Int32 shellCoverPlateCostId { get; set; }

		/// <summary>
		/// Holds the shellCoverPlateId of the ShellCoverPlate row this cost belongs to.
		/// </summary>
		[ForeignKey]
		public Int32 shellCoverPlateId { get; set; }
	}
}
