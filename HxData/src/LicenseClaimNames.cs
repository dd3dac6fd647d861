/// <summary>
/// Constant claim keys for customer name, trial expiry and trial flag.
/// </summary>
internal sealed class LicenseClaimNames
{
	public const string CustomerName = "CustomerName";
	public const string TrialExpires = "TrialExpires";
	public const string IsTrial = "IsTrial";
}
