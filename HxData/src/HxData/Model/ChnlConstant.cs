using System;
using System.Linq;
using Measurements;

namespace HxData.Model
{
    /// <summary>
    /// The channel constants of one channel of a model combination: Nusselt and friction-factor
    /// correlation coefficients (critical Reynolds numbers crX1..4, exponents xX0..4), port
    /// diameters, slit resistance, chamber width and volume, effective from a date.
    /// </summary>
    [DbTable(Database = "SizingConstant")]
    public class ChnlConstant : DbObject
    {
        /// <summary>
        /// This field is excluded from serialization. After a copy is deserialized, the
        /// FlowDiverter getter loads it again from flowDiverterId.
        /// </summary>
        [NonSerialized] private FlowDiverter flowDiverter;

        [Column(isPrimaryKey = true)]
        public int chnlConstantId { get; set; }

        [Column]
        public int modelCombId { get; set; }
        [Column]
        public int? flowDiverterId { get; set; }
        [Column]
        public string chnlName { get; set; }
        [Column]
        public string chnlType { get; set; }
        [Column]
        public DateTime effectiveDate { get; set; }
        [Column]
        public double portDiameter { get; set; }
        [Column]
        public double? portDiameterAlt { get; set; }
        [Column]
        public double? slitResistance { get; set; }
        [Column]
        public double volume { get; set; }
        [Column]
        public double? chamWidth { get; set; }
        [Column]
        public int noNu { get; set; }
        [Column]
        public double cNu { get; set; }
        [Column]
        public double? crNu1 { get; set; }
        [Column]
        public double? crNu2 { get; set; }
        [Column]
        public double? crNu3 { get; set; }
        [Column]
        public double? crNu4 { get; set; }
        [Column]
        public double? xNu0 { get; set; }
        [Column]
        public double? xNu1 { get; set; }
        [Column]
        public double? xNu2 { get; set; }
        [Column]
        public double? xNu3 { get; set; }
        [Column]
        public double? xNu4 { get; set; }
        [Column]
        public int noFp { get; set; }
        [Column]
        public double cFp { get; set; }
        [Column]
        public double? crFp1 { get; set; }
        [Column]
        public double? crFp2 { get; set; }
        [Column]
        public double? crFp3 { get; set; }
        [Column]
        public double? crFp4 { get; set; }
        [Column]
        public double? xFp0 { get; set; }
        [Column]
        public double? xFp1 { get; set; }
        [Column]
        public double? xFp2 { get; set; }
        [Column]
        public double? xFp3 { get; set; }
        [Column]
        public double? xFp4 { get; set; }

        /// <summary>
        /// When the lookup yields null, nothing is cached and each access queries again.
        /// </summary>
        public FlowDiverter FlowDiverter { get { return flowDiverter ?? (flowDiverter = DataQuery.GetByOptionalId<FlowDiverter>(flowDiverterId)); } }

        public Length PortDiameter { get { return new Length(Measurement<LengthType, Length>.GetDatabaseUOM(), portDiameter); } }

        /// <summary>
        /// A missing alternate diameter reads as a zero length, not -1 like the coefficient arrays.
        /// Check portDiameterAlt to tell a missing value from zero.
        /// </summary>
        public Length PortDiameterAlt { get { return new Length(Measurement<LengthType, Length>.GetDatabaseUOM(), portDiameterAlt.GetValueOrDefault()); } }

        /// <summary>One channel's volume.</summary>
        public Volume Volume { get { return new Volume(Measurement<VolumeType, Volume>.GetDatabaseUOM(), volume); } }

        /// <summary>The critical Reynolds numbers and exponents as arrays; a missing value reads -1.</summary>
        public double[] crNu { get { return Values(crNu1, crNu2, crNu3, crNu4); } }
        /// <summary>
        /// There are five exponents (index 0 to 4) against four critical Reynolds numbers (1 to 4).
        /// For crNu, crNu1 = 2000 with the rest null gives { 2000, -1, -1, -1 }.
        /// </summary>
        public double[] xNu { get { return Values(xNu0, xNu1, xNu2, xNu3, xNu4); } }
        public double[] crFp { get { return Values(crFp1, crFp2, crFp3, crFp4); } }
        public double[] xFp { get { return Values(xFp0, xFp1, xFp2, xFp3, xFp4); } }

        private static double[] Values(params double?[] values)
        {
            // Argument order is kept, and -1 marks a null. A stored -1 therefore reads the same as
            // a missing value.
            return values.Select(v => v ?? -1).ToArray();
        }
    }
}
