namespace HxData.Model
{
    /// <summary>A channel combination: the channel names of the two splits of each side.</summary>
    [DbTable(Database = "SizingConstant")]
    public class ChnlCombination : DbObject
    {
        private CalcMethod calcMethod;

        [Column(isPrimaryKey = true)]
        public int chnlCombinationId { get; set; }

        [Column]
        public string chnlCombination { get; set; }

        [Column]
        public string chnlType { get; set; }

        [Column]
        public int calcMethodId { get; set; }

        [Column]
        public string hot1ChnlConstantName { get; set; }

        [Column]
        public string hot2ChnlConstantName { get; set; }

        [Column]
        public string cld1ChnlConstantName { get; set; }

        [Column]
        public string cld2ChnlConstantName { get; set; }

        /// <summary>
        /// The CalcMethod is cached after the first lookup. A later change to calcMethodId leaves
        /// the old CalcMethod in place.
        /// </summary>
        public CalcMethod CalcMethod { get { return calcMethod ?? (calcMethod = DataQuery.GetById<CalcMethod>(calcMethodId)); } }

        /// <summary>[side][split]: side 0 is hot, side 1 cold.</summary>
        public string[][] ChnlConstantNames
        {
            get
            {
                // New arrays are built on each read, so writing into the result does not change
                // the name columns.
                return new[] { new[] { hot1ChnlConstantName, hot2ChnlConstantName }, new[] { cld1ChnlConstantName, cld2ChnlConstantName } };
            }
        }

        public override string ToString()
        {
            return chnlCombination;
        }
    }
}
