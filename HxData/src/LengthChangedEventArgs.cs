using System;

/// <summary>
/// Raised when the customer details of a record drop-down are submitted (RecordEditForm); the
/// sizing and platecoil forms show them on their link.
/// </summary>
public class LengthChangedEventArgs : EventArgs
{
    public LengthChangedEventArgs(CustomerDetails length)
    {
        Length = length;
    }

    public CustomerDetails Length { get; private set; }
}
