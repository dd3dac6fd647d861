namespace Fabrication.Utility
{
    /// <summary>
    /// Number formats the sketches' tables use, by format code: the code is the count of decimals
    /// shown.
    /// </summary>
    internal static class MiscUtility
    {
        internal static string GetFormatCodeDescription(int formatCode)
        {
            return "F" + formatCode;
        }
    }
}
