using System;
using System.Collections.Generic;

/// <summary>
/// The customer as the platecoil form saves and reloads it (name, address and reference numbers of
/// its input) and as the record drop-down (RecordEditForm) edits it: its contract fields, a flag
/// that the drop-down was closed, and the change event the drop-down listens to.
/// </summary>
public partial class CustomerDetails
{
    private List<string> addressLines = new List<string>();

    public string FirstName { get; set; } = string.Empty;
    public string MiddleName { get; set; } = string.Empty;
    public string LastName { get; set; } = string.Empty;
    public string City { get; set; } = string.Empty;
    public string State { get; set; } = string.Empty;
    public string Zip { get; set; } = string.Empty;
    public string Country { get; set; } = string.Empty;
    public string Fax { get; set; } = string.Empty;
    public string PheReferenceNumber { get; set; } = string.Empty;

    /// <summary>Whether the details were entered or loaded, rather than left empty.</summary>
    public bool HasData { get; set; }

    public List<string> AddressLines
    {
        get { return addressLines; }
    }

    public string ContractNumber { get; set; } = string.Empty;
    public string Drafter { get; set; } = string.Empty;
    public string CustomerPhone { get; set; } = string.Empty;
    public string PropertyRegistrar { get; set; } = string.Empty;
    public string PropertyRegistrarPhone { get; set; } = string.Empty;
    public string CabinContact { get; set; } = string.Empty;
    public string Receiver { get; set; } = string.Empty;
    public string InstallationDate { get; set; } = string.Empty;

    /// <summary>Set when the record drop-down closes: its next refresh clears its fields.</summary>
    public bool IsClosed { get; set; }

    /// <summary>Raised when the details change outside the drop-down that shows them.</summary>
    public event EventHandler Changed;

    /// <summary>
    /// Clears the closed flag once the drop-down has emptied its boxes, so the details can be
    /// shown again; the details themselves stay.
    /// </summary>
    public void Reopen()
    {
        IsClosed = false;
    }
}
