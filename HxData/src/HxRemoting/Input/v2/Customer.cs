/*
 * Defines a data contract holding customer contact and reference details. Its constructor sets
 * every member to an empty value, so a new instance never has null fields.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace HxRemoting.Input.v2
{
    /// <summary>
    /// Unlike the types in HxRemoting.Input, Customer carries only [DataContract] and no
    /// [Serializable] attribute.
    /// </summary>
    [DataContract]
    public class Customer
    {
        /// <summary>
        /// Customer Street Address(es)
        /// </summary>
        [DataMember] public List<string> AddressLines { get; set; }
        [DataMember] public string City { get; set; }
        [DataMember] public string CompanyName { get; set; }
        [DataMember] public string CountryCode { get; set; }
        [DataMember] public string CountryName { get; set; }
        [DataMember] public string FirstName { get; set; }
        [DataMember] public string LastName { get; set; }
        [DataMember] public string MiddleName { get; set; }
        [DataMember] public string RFQ { get; set; }
        [DataMember] public string ReferenceNumber { get; set; }
        [DataMember] public string State { get; set; }
        [DataMember] public string Zip { get; set; }
        [DataMember] public string Phone { get; set; }
        [DataMember] public string Fax { get; set; }
        [DataMember] public string Email { get; set; }

        /// <summary>
        /// Every string starts as string.Empty, so callers can read or concatenate fields without
        /// null checks. DataContractSerializer skips this constructor when deserializing, so
        /// members missing from the data can still be null.
        /// </summary>
        public Customer()
        {
            // The list is created here so address lines can be added directly after construction.
            this.AddressLines = new List<string>();
            this.City = string.Empty;
            this.CompanyName = string.Empty;
            this.CountryCode = string.Empty;
            this.CountryName = string.Empty;
            this.FirstName = string.Empty;
            this.LastName = string.Empty;
            this.MiddleName = string.Empty;
            this.RFQ = string.Empty;
            this.ReferenceNumber = string.Empty;
            this.State = string.Empty;
            this.Zip = string.Empty;
            this.Phone = string.Empty;
            this.Fax = string.Empty;
            this.Email = string.Empty;
        }
    }
}
