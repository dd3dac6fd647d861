/*
 * Carries the result of one validation to event handlers: a status, an object payload and an
 * exception. All three are fixed at construction by private setters.
 */
using System;
using ZenvoRix.InstallKey.Common;

public class ValidationEventArgs : EventArgs
{
	private EnumValidationStatus _validationStatus;
	private object _payload;
	private Exception _error;

	public ValidationEventArgs(EnumValidationStatus status, object device, Exception exception)
	{
		this.ValidationStatus = status;
		this.Payload = device;
		this.Error = exception;
		return;
	}

	public EnumValidationStatus ValidationStatus
	{
		get
		{
			return _validationStatus;
		}

		private set
		{
			_validationStatus = value;
		}
	}

	public object Payload
	{
		get
		{
			return _payload;
		}

		private set
		{
			_payload = value;
		}
	}

	public Exception Error
	{
		get
		{
			return _error;
		}

		private set
		{
			_error = value;
		}
	}
}
