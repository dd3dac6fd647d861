/*
 * Declares the v2 customer record sent with a request: contact, address and reference text fields
 * plus a list of address lines.
 */
namespace HxRemoting.Input.v2 {
	using System.Collections.Generic;
	using System.Runtime.Serialization;

	#region RalriroShell
	[DataContract]
	public class Customer {
		/// <summary>
		/// A list rather than fixed fields, so any number of address lines can be sent, including
		/// none.
		/// </summary>
		[DataMember]
		public List<string> AddressLines { get; set; }
		[DataMember]
		public string City { get; set; }
		[DataMember]
		public string CompanyName { get; set; }
		[DataMember]
		public string CountryCode { get; set; }
		[DataMember]
		public string CountryName { get; set; }
		[DataMember]
		public string FirstName { get; set; }
		[DataMember]
		public string LastName { get; set; }
		[DataMember]
		public string MiddleName { get; set; }
		[DataMember]
		public string RFQ { get; set; }

		[DataMember]
		public string ReferenceNumber { get; set; }
		[DataMember]
		public string State { get; set; }
		[DataMember]
		public string Zip { get; set; }
		[DataMember]
		public string Phone { get; set; }
		[DataMember]
		public string Fax { get; set; }
		[DataMember]
		public string Email { get; set; }
		/// <summary>
		/// Sets every string to empty and AddressLines to an empty list so a newly built Customer
		/// has no null members; DataContractSerializer skips this constructor on read, so absent
		/// members stay null.
		/// </summary>
		public Customer() {
			AddressLines = new List<string>();
			City = string.Empty;
			CompanyName = string.Empty;
			CountryCode = string.Empty;
			CountryName = string.Empty;
			FirstName = string.Empty;
			LastName = string.Empty;
			MiddleName = string.Empty;
			RFQ = string.Empty;

			ReferenceNumber = string.Empty;
			State = string.Empty;
			Zip = string.Empty;
			Phone = string.Empty;
			Fax = string.Empty;
			Email = string.Empty;
		}
	}

	#endregion
}
