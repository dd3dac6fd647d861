using System.Collections.Generic;
using HxRemoting.Input.v2;

/// <summary>
/// The customer of a sizing as the sizing and platecoil forms' customer drop-down holds it: taken
/// from a run's customer record and handed back to the next run as one.
/// </summary>
public partial class CustomerDetails
{
    private Customer customer;

    /// <summary>The details of a run's customer; the record's other fields go back with it.</summary>
    public CustomerDetails(Customer customer)
        : this()
    {
        this.customer = customer;
        CompanyName = customer.CompanyName ?? string.Empty;
        FirstName = customer.FirstName ?? string.Empty;
        MiddleName = customer.MiddleName ?? string.Empty;
        LastName = customer.LastName ?? string.Empty;
        ContactName = string.Join(" ", new[] { FirstName, LastName }).Trim();
        City = customer.City ?? string.Empty;
        State = customer.State ?? string.Empty;
        Zip = customer.Zip ?? string.Empty;
        Country = customer.CountryName ?? string.Empty;
        Fax = customer.Fax ?? string.Empty;
        Email = customer.Email ?? string.Empty;
        Phone = customer.Phone ?? string.Empty;
        Reference = customer.ReferenceNumber ?? string.Empty;
        if (customer.AddressLines != null)
            AddressLines.AddRange(customer.AddressLines);
    }

    /// <summary>The customer record a run takes, carrying the details as they now stand.</summary>
    public Customer Customer
    {
        get
        {
            if (customer == null)
                customer = new Customer();
            customer.CompanyName = CompanyName;
            customer.FirstName = FirstName;
            customer.MiddleName = MiddleName;
            customer.LastName = LastName;
            customer.City = City;
            customer.State = State;
            customer.Zip = Zip;
            customer.CountryName = Country;
            customer.Fax = Fax;
            customer.Email = Email;
            customer.Phone = Phone;
            customer.ReferenceNumber = PheReferenceNumber;
            customer.AddressLines = new List<string>(AddressLines);
            return customer;
        }
    }

    /// <summary>
    /// Takes the reference number a run goes under (the platecoil input's PHE reference). Reload
    /// would ask the customer service for the record the number names (CustomerInfoViewModel's
    /// ChangeCustomerId does that); the forms that load a run pass false.
    /// </summary>
    public void LoadReference(string reference, bool reload)
    {
        PheReferenceNumber = reference ?? string.Empty;
    }

    /// <summary>The customer as the form's link shows it: the company, else the contact.</summary>
    public override string ToString()
    {
        return CompanyName.Length > 0 ? CompanyName : ContactName;
    }
}
