/// <summary>
/// Holds the field names used for a license's customer name, trial expiry and trial flag.
/// </summary>
internal sealed class LicenseFields
{
    public const string LicenseCustomerName = "CustomerName";
    public const string LicenseTrialExpires = "TrialExpires";
    public const string LicenseIsTrial = "IsTrial";
}
