using System;

/// <summary>
/// Raised when the customer details of a record drop-down are submitted (RecordEditForm); the
/// sizing and platecoil forms show them on their link.
/// </summary>
public class CustomerDetailsEventArgs : EventArgs
{
    public CustomerDetailsEventArgs(CustomerDetails details)
    {
        Details = details;
    }

    public CustomerDetails Details { get; private set; }
}
