/*
 * Raised when license text cannot be deserialized or its signature does not verify. The static
 * constructor runs the bootstrap call first.
 */
using System;

public class LicenseValidationException : LicenseException
{
	static LicenseValidationException()
	{
		Bootstrapper.tew();
	}

	public LicenseValidationException()
	{
	}

	public LicenseValidationException(string message)
		: base(message)
	{
	}

	public LicenseValidationException(string message, Exception innerException)
		: base(message, innerException)
	{
	}
}
