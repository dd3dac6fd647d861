/*
 * Exception type for license failures, derived from HashAlgorithmException; its static constructor
 * calls CachedAssemblyResolver.RegisterResolver before the type is first used.
 */
using System;

public class LicenseException : HashAlgorithmException
{
    public LicenseException()
    {
    }

    public LicenseException(string message)
      : base(message)
    {
    }

    public LicenseException(string message, Exception innerException)
      : base(message, innerException)
    {
    }

    static LicenseException()
    {
        CachedAssemblyResolver.RegisterResolver();
    }
}
