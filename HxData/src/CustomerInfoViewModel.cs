/*
 * Wraps a customer record fetched from a remote customer-info service and exposes its fields for
 * display and editing. LoadCustomer clears the record, stamps a fresh request id, opens a client
 * and starts an asynchronous fetch. The completion callback passes the reply to ApplyResult, which
 * accepts it only if its id still matches the latest request, and then raises Completed. Most
 * properties read and write through Customer, which creates an empty record whenever none is set.
 */
using IxdeTec.HxCustomerInfoService;
using HxRemoting.Input.v2;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading;

public class CustomerInfoViewModel
{
	private string customerId;
	/// <summary>
	/// Identifies the most recent LoadCustomer call; replies carrying any other id are ignored, so
	/// a slow earlier reply cannot overwrite a newer one.
	/// </summary>
	private Guid requestId;
	private Customer customer;
	private EventHandler completedHandler;
	private bool isLoaded;
	private bool isReady;

	public CustomerInfoViewModel()
	{
		ResetCustomer();
	}
	public CustomerInfoViewModel(Customer customer)
		: this()
	{
		this.Customer = customer;
	}
	public event EventHandler Completed
	{
		add
		{
			// Lock-free subscribe: combine onto a snapshot and retry with CompareExchange until no
			// other thread changed the handler list in between.
			EventHandler eventHandler2 = completedHandler;
			EventHandler eventHandler3;
			EventHandler eventHandler4;
			do
			{
				eventHandler3 = eventHandler2;
				eventHandler4 = (EventHandler)Delegate.Combine(eventHandler3, value);
				eventHandler2 = Interlocked.CompareExchange(ref completedHandler, eventHandler4, eventHandler3);
			}
			while ((object)eventHandler2 != eventHandler3);
		}
		remove
		{
			// Same retry loop as add, removing the handler instead of combining it.
			EventHandler eventHandler2 = completedHandler;
			EventHandler eventHandler3;
			EventHandler eventHandler4;
			do
			{
				eventHandler3 = eventHandler2;
				eventHandler4 = (EventHandler)Delegate.Remove(eventHandler3, value);
				eventHandler2 = Interlocked.CompareExchange(ref completedHandler, eventHandler4, eventHandler3);
			}
			while ((object)eventHandler2 != eventHandler3);
		}
	}
	public Customer Customer
	{
		get
		{
			// Creates and stores an empty Customer when none is set, so the pass-through
			// properties below never dereference null.
			if (customer != null)
			{
				return customer;
			}
			Customer result;
			customer = (result = new Customer());
			return result;
		}
		set
		{
			customer = value;
		}
	}
	public List<string> AddressLines
	{
		get
		{
			return Customer.AddressLines;
		}
	}
	public string FullAddress
	{
		get
		{
			// Joins only the non-empty name parts with the looked-up separator. Each part must be
			// non-null, because Length is read directly.
			List<string> list = new List<string>();
			if (FirstName.Length > 0)
			{
				list.Add(FirstName);
			}
			if (MiddleName.Length > 0)
			{
				list.Add(MiddleName);
			}
			if (LastName.Length > 0)
			{
				list.Add(LastName);
			}
			return string.Join(StringTable.tne(2013), list.ToArray());
		}
	}
	public string City
	{
		get
		{
			return Customer.City;
		}
		set
		{
			Customer.City = value;
		}
	}
	public string CompanyName
	{
		get
		{
			return Customer.CompanyName;
		}
		set
		{
			Customer.CompanyName = value;
		}
	}
	public string CountryCode
	{
		get
		{
			return Customer.CountryCode;
		}
		set
		{
			Customer.CountryCode = value;
		}
	}
	public string CountryName
	{
		get
		{
			return Customer.CountryName;
		}
		set
		{
			Customer.CountryName = value;
		}
	}
	public bool IsLoaded
	{
		get
		{
			return isLoaded;
		}
		set
		{
			isLoaded = value;
		}
	}
	public bool IsReady
	{
		get
		{
			return isReady;
		}
		private set
		{
			isReady = value;
		}
	}
	public string FirstName
	{
		get
		{
			return Customer.FirstName;
		}
		set
		{
			Customer.FirstName = value;
		}
	}
	public string LastName
	{
		get
		{
			return Customer.LastName;
		}
		set
		{
			Customer.LastName = value;
		}
	}
	public string MiddleName
	{
		get
		{
			return Customer.MiddleName;
		}
		set
		{
			Customer.MiddleName = value;
		}
	}
	public string ReferenceNumber
	{
		get
		{
			// Trims, then drops three characters from the front when the text starts with one
			// looked-up marker, and three from the end when it ends with another. The stored value
			// is left unchanged, and the setter stores its input as given.
			string text = Customer.ReferenceNumber.Trim();
			if (text.StartsWith(StringTable.tne(21751)))
			{
				text = text.Remove(0, 3);
			}
			if (text.EndsWith(StringTable.tne(21755)))
			{
				text = text.Remove(text.Length - 3);
			}
			return text;
		}
		set
		{
			Customer.ReferenceNumber = value;
		}
	}
	public string Rfq
	{
		get
		{
			return Customer.RFQ;
		}
		set
		{
			Customer.RFQ = value;
		}
	}
	public string State
	{
		get
		{
			return Customer.State;
		}
		set
		{
			Customer.State = value;
		}
	}
	public Guid RequestId
	{
		get
		{
			return requestId;
		}
	}
	public string Zip
	{
		get
		{
			return Customer.Zip;
		}
		set
		{
			Customer.Zip = value;
		}
	}
	public string Phone
	{
		get
		{
			return Customer.Phone;
		}
		set
		{
			Customer.Phone = value;
		}
	}
	public string Fax
	{
		get
		{
			return Customer.Fax;
		}
		set
		{
			Customer.Fax = value;
		}
	}
	public string Email
	{
		get
		{
			return Customer.Email;
		}
		set
		{
			Customer.Email = value;
		}
	}
	public static EndpointAddress CustomerServiceAddress
	{
		get
		{
			// Formats the default endpoint address together with a fixed segment from the string
			// table; each read builds a new EndpointAddress.
			string address = MainForm2.GetDefaultEndpointAddress();
			string text = StringTable.tne(21759);
			address = string.Format(StringTable.tne(21778), address, text);
			return new EndpointAddress(address);
		}
	}
	public void ResetCustomer()
	{
		Customer = new Customer();
	}
	public void LoadCustomer(string id)
	{
		// Clearing first means readers see empty fields until the reply arrives.
		ResetCustomer();
		customerId = id;
		// A fresh id makes any reply still pending from an earlier call stale.
		requestId = Guid.NewGuid();
		HxCustomerInfoServiceClient client = new HxCustomerInfoServiceClient(BindingFactory.CreateBinding(AppSettings.UseSecureBinding), CustomerInfoViewModel.CustomerServiceAddress);
		try
		{
			client.Open();
			// The handler is attached before the asynchronous call starts. If opening or starting
			// throws, the error is reported and Completed is not raised.
			client.GetCustomerInfoCompleted += OnGetCustomerInfoCompleted;
			client.GetCustomerInfoAsync(id, requestId);
		}
		catch (Exception ex)
		{
			ErrorReporter.ReportExceptionWithSubject(ex, StringTable.tne(21818));
		}
	}
	private void OnGetCustomerInfoCompleted(object sender, GetCustomerInfoCompletedEventArgs e)
	{
		if (e.Error != null)
		{
			ErrorReporter.ReportExceptionWithSubject(e.Error, StringTable.tne(21842));
		}
		else
		{
			// UserState carries back the request id that was passed to GetCustomerInfoAsync.
			ApplyResult(e.Result, (Guid)e.UserState);
		}
		// The client is closed and disposed once the reply has been handled, whether or not the
		// call failed.
		HxCustomerInfoServiceClient val = sender as HxCustomerInfoServiceClient;
		try
		{
			val.Close();
		}
		finally
		{
			if (val != null)
			{
				((IDisposable)val).Dispose();
			}
		}
	}
	protected virtual void OnCompleted(EventArgs e)
	{
		// Copying the delegate to a local before the null check keeps a concurrent unsubscribe
		// from leaving null to invoke.
		EventHandler eventHandler = completedHandler;
		EventHandler eventHandler2 = eventHandler;
		if (eventHandler2 != null)
		{
			eventHandler2(this, e);
		}
	}
	private void ApplyResult(Customer result, Guid id)
	{
		// Stale replies are dropped without raising Completed. A null result marks the record not
		// loaded, keeps the empty record, and still raises Completed.
		if (requestId.Equals(id))
		{
			if (result != null)
			{
				Customer = result;
				IsLoaded = true;
			}
			else
			{
				IsLoaded = false;
			}
			OnCompleted(EventArgs.Empty);
		}
	}
	public override string ToString()
	{
		string text = string.Empty;
		string text2 = FullAddress;
		// Label order: the company name, either alone or with the full name; otherwise the full
		// name when both first and last names are present; otherwise a fixed fallback.
		if (CompanyName.Length > 0)
		{
			if (text2.Length > 0)
			{
				text = string.Format(StringTable.tne(21875), CompanyName, text2);
			}
			else
			{
				text = CompanyName;
			}
		}
		else if (FirstName.Length > 0 && LastName.Length > 0)
		{
			text = string.Format(StringTable.tne(21891), text2);
		}
		else
		{
			text = StringTable.tne(21901);
		}
		return text;
	}
	public void Reload(bool reload)
	{
		if (reload)
		{
			LoadCustomer(customerId);
		}
	}
	public void ChangeCustomerId(string id, bool reload)
	{
		string text = customerId;
		// Stores the id only when it differs from the current one, or when no id has been set yet;
		// an unchanged id never triggers a reload.
		if (text == null || !customerId.Equals(id))
		{
			customerId = id;
			if (reload)
			{
				LoadCustomer(customerId);
			}
		}
	}
	static CustomerInfoViewModel()
	{
		// Runs once before the type is first used, registering the assembly resolver ahead of any
		// instance or static member access.
		CachedAssemblyResolver.RegisterResolver();
	}
}
