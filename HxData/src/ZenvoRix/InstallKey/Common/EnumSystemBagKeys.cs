namespace ZenvoRix.InstallKey.Common
{
    /// <summary>
    /// The keys of a surety's system property bag.
    /// </summary>
    public static class EnumSystemBagKeys
    {
        public const string CustomerName = "CustomerName";
        public const string TrialExpires = "TrialExpires";
        public const string IsTrial = "IsTrial";
    }
}
