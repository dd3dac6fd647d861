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

    // The record drop-down's names for the same members.
    public List<string> ukc { get { return AddressLines; } }
    public string ukl { get { return CompanyName; } set { CompanyName = value; } }
    public string ukf { get { return ContactName; } set { ContactName = value; } }
    public string uke { get { return Phone; } set { Phone = value; } }
    public string ukn { get { return Reference; } set { Reference = value; } }
    public string ukk { get { return ContractNumber; } set { ContractNumber = value; } }
    public string uku { get { return Drafter; } set { Drafter = value; } }
    public string ukr { get { return CustomerPhone; } set { CustomerPhone = value; } }
    public string ukp { get { return PropertyRegistrar; } set { PropertyRegistrar = value; } }
    public string uks { get { return PropertyRegistrarPhone; } set { PropertyRegistrarPhone = value; } }
    public string ukh { get { return CabinContact; } set { CabinContact = value; } }
    public string uko { get { return Receiver; } set { Receiver = value; } }
    public string ukt { get { return InstallationDate; } set { InstallationDate = value; } }
    public bool uki { get { return IsClosed; } set { IsClosed = value; } }
    public event EventHandler ukw { add { Changed += value; } remove { Changed -= value; } }
    public void hax() { Reopen(); }
    public void hax(string reference, bool reload) { LoadReference(reference, reload); }
}
