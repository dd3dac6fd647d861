namespace CustomCommon.Forms
{
    /// <summary>
    /// Texts of the nozzle input checks; each says what its name says.
    /// </summary>
    internal static class strings
    {
        internal static string CapInputError
        {
            get { return "Input Error"; }
        }

        internal static string PleaseSelectServiceForNozzle
        {
            get { return "Please select a service for the nozzle."; }
        }

        internal static string PleaseSpecifyNozzleService
        {
            get { return "Please specify the service of the nozzle."; }
        }

        internal static string PleaseSpecifyNozzleLength
        {
            get { return "Please specify the length of the nozzle."; }
        }
    }

    /// <summary>
    /// Texts shared by the input forms.
    /// </summary>
    internal static class CommonStrings
    {
        internal static string CapInputError
        {
            get { return strings.CapInputError; }
        }

        internal static string PleaseSelectMaterialForNozzle
        {
            get { return "Please select a material for the nozzle."; }
        }
    }
}
