using HxRemoting.Input.v2;

/// <summary>
/// The customer of a sizing as the sizing form's customer drop-down holds it: taken from a run's
/// customer record and handed back to the next run as one.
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
        ContactName = string.Join(" ", new[] { customer.FirstName, customer.LastName }).Trim();
        Email = customer.Email ?? string.Empty;
        Phone = customer.Phone ?? string.Empty;
        Reference = customer.ReferenceNumber ?? string.Empty;
    }

    /// <summary>Whether the details came with a recalled run rather than from the user.</summary>
    public bool IsLoadedFromRun { get; set; }

    /// <summary>The customer record a run takes, carrying the details as they now stand.</summary>
    public Customer Customer
    {
        get
        {
            if (customer == null)
                customer = new Customer();
            customer.CompanyName = CompanyName;
            customer.Email = Email;
            customer.Phone = Phone;
            customer.ReferenceNumber = Reference;
            return customer;
        }
    }

    /// <summary>
    /// Takes the customer's reference number. Reload would ask the customer service for the record
    /// the number names (CustomerInfoViewModel.ChangeCustomerId does that); its callers pass false.
    /// </summary>
    public void LoadReference(string reference, bool reload)
    {
        Reference = reference ?? string.Empty;
    }

    /// <summary>The customer as the form's link shows it: the company, else the contact.</summary>
    public override string ToString()
    {
        return CompanyName.Length > 0 ? CompanyName : ContactName;
    }
}
