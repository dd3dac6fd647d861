/*
 * Maps a table row for one model combination and lazily loads its related records. Integer columns
 * holding 1 are exposed as boolean flags. The Model, GasketFlowCode and the plate and channel
 * constant lists are fetched through DataQuery on first access and cached in non-serialized
 * fields. Date-based lookups pick the newest constants whose effective date is not after the given
 * date, which defaults to the current time. Channel combinations are built by joining the
 * combination rows onto those channel constants.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.Runtime.Serialization;

using Measurements;

namespace HxData.Model
{
	[Table(Name = "Part")]
	[XmlInclude(typeof(DuplicateModelComb))]
	[DataContract]
	[KnownType(typeof(DuplicateModelComb))]
	public class ModelComb : DbObject, IProductionLocation
	{
		[XmlAttribute]
		[DataMember]
		[Column(isPrimaryKey = true)] public int modelCombId { get; set; }

		[Column]
		[DataMember]
		[XmlAttribute]
		public int modelId { get; set; }

		[Column]
		[DataMember]
		[XmlAttribute]
		public string nominalModel { get; set; }

		[Column]
		[DataMember]
		[XmlAttribute]
		public int gasketFlowCodeId { get; set; }

		[Column]
		[DataMember]
		[XmlAttribute]
		public int isObsolete { get; set; }

		[DataMember]
		[XmlAttribute]
		[Column]
		public int isAvailForTwoPhase { get; set; }

		[Column]
		[XmlAttribute]
		[DataMember]
		public int isAlphaTesting { get; set; }

		[Column]
		[XmlAttribute]
		[DataMember]
		public int isBetaTesting { get; set; }

		[Column]
		[DataMember]
		[XmlAttribute]
		public int isLiteInputOnly { get; set; }

		[Column]
		[DataMember]
		[XmlAttribute]
		public int isDRARETRA { get; set; }

		[Column]
		public int productionLocationBitMask { get; set; }

		[Column]
		public int modelOptionBitMask { get; set; }

		/// <summary>
		/// Plain cast of the stored bits to the enum, with no check that they are defined values.
		/// </summary>
		public ModelOptionType ModelOption { get { return (ModelOptionType)modelOptionBitMask; } }

		[NonSerialized]
		Model model;
		public virtual Model Model
		{
			// A null result is not cached, so a missing row is queried again on every access.
			get { return model ?? (model = DataQuery.GetById<Model>(modelId)); }
		}

		[NonSerialized]
		GasketFlowCode gasketFlowCode;
		public GasketFlowCode GasketFlowCode
		{
			get { return gasketFlowCode ?? (gasketFlowCode = DataQuery.GetById<GasketFlowCode>(gasketFlowCodeId)); }
		}

		/// <summary>
		/// Only exactly 1 counts as true; 0 and any other value give false.
		/// </summary>
		public bool IsObsolete { get { return isObsolete == 1; } }

		public bool IsAvailForTwoPhase { get { return isAvailForTwoPhase == 1; } }

		public bool IsAlphaTesting { get { return isAlphaTesting == 1; } }

		public bool IsBetaTesting { get { return isBetaTesting == 1; } }

		public bool IsLiteInputOnly { get { return isLiteInputOnly == 1; } }

		public bool IsDRARETRA { get { return isDRARETRA == 1; } }

	    public bool IsDefaultSelected(ModelOptionType modelOptionType)
		{
            if (IsObsolete)  return false;

            // Every AllowedModelsDetail row is loaded and filtered in memory; SingleOrDefault
            // throws if more than one row has this modelCombId.
            var allowedModelsDetail = DataQuery.GetAll<AllowedModelsDetail>().SingleOrDefault(a => a.modelCombId == modelCombId);
            if (allowedModelsDetail == null)  return false;

            // All bits of the option must be set: with isDefaultSelected 6, option 2 gives 6&2=2
            // (true), while option 5 gives 6&5=4 (false).
            return (allowedModelsDetail.isDefaultSelected & (int)modelOptionType) == (int)modelOptionType;
		}

		public virtual bool IsDuplicate { get { return false; } }

		public bool AllowSpringLoaded
		{
            get
            {
                if (!Model.IsPW)  return false;

                if (Model.model != 30 && Model.model != 40 && Model.model != 55)  return false;

                return nominalModel != "TorlafenNova211";
            }
		}

		public Length PortDiameter
		{
			// First throws InvalidOperationException when no channel constant is effective at the
			// current time.
			get { return GetChnlConstants().Select(cc => cc.PortDiameter).First(); }
		}

        public Length PortDiameterAlt
        {
            get { return GetChnlConstants().Select(cc => cc.PortDiameterAlt).First(); }
        }

		[NonSerialized]
		List<PlateConstant> plateConstants;
		public virtual ICollection<PlateConstant> PlateConstants
		{
			// The list is cached for the object's lifetime, so later database changes are not
			// seen.
			get { return plateConstants ?? (plateConstants = DataQuery.GetWhereIn<PlateConstant>("modelCombId", modelCombId).ToList()); }
		}

		[NonSerialized]
		List<ChnlConstant> chnlConstants;
		public virtual ICollection<ChnlConstant> ChnlConstants
		{
			get { return chnlConstants ?? (chnlConstants = DataQuery.GetWhereIn<ChnlConstant>("modelCombId", modelCombId).ToList()); }
		}

		public bool IsModularModel
		{
			// Throws NullReferenceException if nominalModel is null.
			get { return nominalModel.StartsWith("TorlafenNova") || nominalModel.StartsWith("TorlafenNB"); }
		}

		public PlateConstant GetPlateConstant(DateTime? effDate = null)
		{
			if (effDate == null)
                effDate = DateTime.Now;

			// Returns null when every plate constant has an effective date in the future.
			return PlateConstants
                .Where(pc => pc.effectiveDate <= effDate.GetValueOrDefault())
                .OrderByDescending(pc => pc.effectiveDate)
                .FirstOrDefault();
		}

		public IEnumerable<ChnlConstant> GetChnlConstants(DateTime? effDate = null)
		{
		    if (effDate == null)
		        effDate = DateTime.Now;

		    // Sorting newest first before grouping makes each group's First the latest row for
		    // that chnlName and flowDiverterId pair. The query is deferred and runs when the
		    // caller enumerates it.
		    var chnlGrps =
			    from cc in ChnlConstants
			    where cc.effectiveDate <= effDate.GetValueOrDefault()
			    orderby cc.effectiveDate descending
			    group cc by new {cc.chnlName, cc.flowDiverterId} into chnlGroups
			    select chnlGroups.First();

            return chnlGrps;
		}

		public IEnumerable<ChannelComb> GetChnlCombinations(DateTime? effDate = null)
		{
			if (effDate == null)
				effDate = DateTime.Now;

			var chnlConstants = GetChnlConstants(effDate);

			// The joins match on chnlName only, so one name with several flow diverters gives
			// several rows. The where clause keeps only rows whose two splits on each side share a
			// FlowDiverter.
			var chnlCombs =
				from cmb in DataQuery.GetAll<ChnlCombination>()
				join h1 in chnlConstants on cmb.hot1ChnlConstantName equals h1.chnlName
				join h2 in chnlConstants on cmb.hot2ChnlConstantName equals h2.chnlName
				join c1 in chnlConstants on cmb.cld1ChnlConstantName equals c1.chnlName
				join c2 in chnlConstants on cmb.cld2ChnlConstantName equals c2.chnlName
				where h1.FlowDiverter == h2.FlowDiverter && c1.FlowDiverter == c2.FlowDiverter
				select new ChannelComb
				{
					ChnlCombination = cmb,
					Side1Split1ChnlConstant = h1,
					Side1Split2ChnlConstant = h2,
					Side2Split1ChnlConstant = c1,
					Side2Split2ChnlConstant = c2
				};

			return chnlCombs;
		}

        public override string ToString()
        {
            return nominalModel;
        }
	}
}
