namespace IxdeTec.Properties
{
    /// <summary>
    /// Default messages of the failure exceptions (PrimaryFailureException and its siblings); each
    /// says what its name says.
    /// </summary>
    internal sealed partial class Resources
    {
        internal static string CrossCalculationException
        {
            get { return "cross calculation error"; }
        }

        internal static string CheckSheetDataGroupNamesTransposedException
        {
            get { return "check sheet data group names transposed"; }
        }

        internal static string XLocatorDataTypeException
        {
            get { return "x-locator data type error"; }
        }

        internal static string ZeroFromToException
        {
            get { return "from and to are both zero"; }
        }
    }
}
