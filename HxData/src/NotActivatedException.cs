using System;

/// <summary>
/// Licence data was asked for while no valid licence is held.
/// </summary>
public class NotActivatedException : LicenseException
{
    public NotActivatedException(string message)
        : base(message)
    {
    }
}
