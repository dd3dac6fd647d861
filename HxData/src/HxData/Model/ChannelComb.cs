namespace HxData.Model
{
    /// <summary>A channel combination of a model with the channel constants of its four splits.</summary>
    public class ChannelComb
    {
        public ChnlCombination ChnlCombination { get; set; }
        public ChnlConstant Side1Split1ChnlConstant { get; set; }
        public ChnlConstant Side1Split2ChnlConstant { get; set; }
        public ChnlConstant Side2Split1ChnlConstant { get; set; }
        public ChnlConstant Side2Split2ChnlConstant { get; set; }

        /// <summary>[side][split], in the order of ChnlCombination.ChnlConstantNames.</summary>
        public ChnlConstant[][] ChnlConstants
        {
            get
            {
                return new[] { new[] { Side1Split1ChnlConstant, Side1Split2ChnlConstant }, new[] { Side2Split1ChnlConstant, Side2Split2ChnlConstant } };
            }
        }
    }
}
