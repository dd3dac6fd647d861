namespace MelnoNia.Tuning
{
    /// <summary>
    /// Text helpers for progress displays.
    /// </summary>
    public static class MiscString
    {
        /// <summary>
        /// A numeric format string with the given count of decimal places: 0 gives "0", 2 gives
        /// "0.00".
        /// </summary>
        public static string StringOfCharacter(int decimals)
        {
            return decimals > 0 ? "0." + new string('0', decimals) : "0";
        }
    }
}
