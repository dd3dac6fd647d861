namespace HxData.Model
{
    /// <summary>Commands the entities run through their DataQuery.</summary>
    public static class GlobalStrings
    {
        /// <summary>The flange data of a nominal size and rating code (keys in that order).</summary>
        public const string FlangeInfoQuery = "SELECT * FROM FlangeInfo WHERE nominalSizeId = ? AND ratingCodeId = ?";
    }
}
