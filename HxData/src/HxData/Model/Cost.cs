/*
 * Chooses which dated, location-tagged cost records are in effect for an item. Cost<T> loads its
 * detail rows once, matching a foreign-key column to its own primary-key id.
 * GetEffectiveCostDetails filters those rows by date, location and base-cost flag, then keeps the
 * newest row of each cost type. GetEffectiveCost and GetEffectiveBaseCost pick a single type out
 * of that set. CostDetail is one priced row: it looks up its CostType and Currency through
 * DataQuery on first use, and compares rows after converting them to a common currency.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HxData.Model;
using System.Xml.Serialization;
using Measurements;
using HxData;
using System.Runtime.Serialization;

namespace HxData.Model
{
    [DataContract]
    public partial class Cost<T> : DbObject where T : CostDetail, new()
    {
        /// <summary>
        /// The detail table must name its foreign-key column the same as this object's primary key.
        /// </summary>
        public Cost() { fkColumnName = GetPrimaryKey().Name; }
        /// <summary>
        /// Use this constructor when the detail rows name the foreign-key column differently.
        /// </summary>
        public Cost(String fkColumnName) { this.fkColumnName = fkColumnName; }

        private List<T> costDetails;
        private String fkColumnName;


        public ICollection<T> CostDetails
        {
            get
            {
                // The rows are read once and cached, so DataQuery must be set before the first
                // read, and later database changes are not seen.
                if (costDetails == null)
                { costDetails = DataQuery.GetWhereIn<T>(fkColumnName, this.GetPrimaryKeyId()).ToList(); }

                return costDetails;
            }
        }


        public CostDetail GetEffectiveCost(ProductionLocation prodLocation, CostTypes costType, DateTime? effDateTime = null, Boolean createNewIfNull = false)
        {
            //get the most recent cost from the context
            T cost = GetEffectiveCostDetails(prodLocation, effDateTime, true).FirstOrDefault(d => d.CostType.CostTypeEnum == costType);

            // When no row matches, a new unsaved T with cost 99999 and divisor 1 is returned, so
            // callers never receive null.
            if (cost == null)
            { cost = new T { DataQuery = this.DataQuery, cost = 99999, divisor = 1 };}

            return cost;
        }

		/// <summary>
		/// Forwards to the ProductionLocations overload, using the Location value of prodLocation.
		/// </summary>
		public CostDetail GetEffectiveBaseCost(ProductionLocation prodLocation, DateTime? effDateTime = null)
		{ return GetEffectiveBaseCost(prodLocation.Location, effDateTime); }

        /// <summary>The base-cost detail in effect at the location and date, or null.</summary>
        public virtual CostDetail GetEffectiveBaseCost(ProductionLocations prodLocation, DateTime? effDateTime = null)
        { return GetEffectiveCostDetails(prodLocation, effDateTime, true).FirstOrDefault(d => d.CostType.CostTypeEnum == CostTypes.BaseCost); }

        public IEnumerable<T> GetEffectiveCostDetails(ProductionLocation prodLocation, DateTime? effDateTime = null, Boolean includeBaseCost = false)
        { return GetEffectiveCostDetails(prodLocation.Location, effDateTime, includeBaseCost); }

        /// <summary>
        /// Each cost type keeps its newest qualifying row. For example, Labor rows dated 10 and 20
        /// days ago plus one dated tomorrow, with no date given, yield the row from 10 days ago.
        /// The query is lazy and is re-evaluated each time it is enumerated.
        /// </summary>
        public virtual IEnumerable<T> GetEffectiveCostDetails(ProductionLocations prodLocation, DateTime? effDateTime = null, Boolean includeBaseCost = false)
        {
            //if the date isn't specified, assume the present date
            if (!effDateTime.HasValue) { effDateTime = DateTime.Now; }
            //get all the costs associated with this part
            //that belong to the flagged production location and for the proper date
			return CostDetails.Where(cd => {
                // The effective date is inclusive, and base-cost rows are dropped unless
                // includeBaseCost is set.
                return
                    cd.effectiveDate <= effDateTime.GetValueOrDefault()
                    && ProductionLocationExt.HasProductionLocation(cd, prodLocation)
                    && (includeBaseCost || cd.CostType.CostTypeEnum != CostTypes.BaseCost);
            }).OrderByDescending(cd => cd.effectiveDate).GroupBy(cd => cd.CostType.enumValue).Select(costs => { return costs.First(); });
        }
    }

    /// <summary>
    /// This is an abstract row, and each concrete T used by Cost&lt;T&gt; supplies the actual
    /// detail type.
    /// </summary>
    [Table(Database = "PartPricing")]
    public abstract class CostDetail : DbObject, IComparable<CostDetail>, IProductionLocation, IComparable
    {
        protected CostDetail() { }


        #region Properties
        [Column()]
        public virtual int costTypeId { get; set; }

        [Column()]
        public virtual double cost { get; set; }


        [Column()]
        public virtual double divisor { get; set; }

        [Column()]
        public virtual int currencyId { get; set; }

        [Column()]
        public virtual DateTime effectiveDate { get; set; }

        /// <summary>
        /// ProductionLocationExt.HasProductionLocation reads this mask when effective costs are
        /// filtered.
        /// </summary>
        [Column()]
        public virtual int productionLocationBitMask { get; set; }

		/// <summary>
		/// Price is the stored cost unchanged, and divisor does not enter into it.
		/// </summary>
		public virtual Double Price { get { return cost / 1; } }

		private CostType costType;
        public virtual CostType CostType
        {
            // The result is cached on first read, so changing costTypeId afterwards does not
            // refresh it.
            get { return costType ?? (costType = DataQuery.GetById<CostType>(costTypeId)); }
        }

		private Currency currency;
        public virtual Currency Currency
        {
            get { return currency ?? (currency = DataQuery.GetById<Currency>(currencyId)); }
        }
        #endregion


        public override string ToString()
        {
            return String.Format("${0}/{1} ({2})", cost, this.Currency, this.CostType);
        }

        public Double ConvertCost(Currency currency)
        {
            return Currency.Convert(this.Currency, currency, this.cost);
        }

        /// <summary>
        /// Converts the other row into this row's currency before comparing. For example, 100 at
        /// rate 1 against 50 at rate 2 converts to 50×2/1 = 100, giving 0.
        /// </summary>
        public Int32 CompareTo(CostDetail other) { return cost.CompareTo(other.ConvertCost(this.Currency)); }
        /// <summary>
        /// Any argument that is not a CostDetail, null included, throws ArgumentException.
        /// </summary>
        public Int32 CompareTo(Object obj)
        {
            var cost = obj as CostDetail;
            if (cost != null)
            {
                return this.CompareTo(cost);
            }

            throw new ArgumentException("Object is not a Temperature");
        }
    }

    public static class CostDetailExt
    {
        /// <summary>
        /// The key is CostTypeEnum, so two rows of one type make Enumerable.ToDictionary throw.
        /// Output from GetEffectiveCostDetails is safe because it holds one row per type.
        /// </summary>
        public static Dictionary<CostTypes, C> ToDictionary<C>(this IEnumerable<C> costDetails) where C : CostDetail
        {
            return costDetails.ToDictionary(c => c.CostType.CostTypeEnum);
        }
    }
}
