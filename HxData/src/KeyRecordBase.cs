/// <summary>
/// A record the licence library signs (LicenseVerifier): its signature travels in ValidationCode.
/// </summary>
public interface KeyRecordBase
{
    string ValidationCode { get; set; }
}
