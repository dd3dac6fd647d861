/*
 * Holds one customer's contact and reference details as plain public fields, carried whole because
 * the class is [Serializable].
 */
using System;

namespace HxRemoting.Input
{
    [Serializable]
    public class InputCustomer
    {
        public InputCustomer()
        {
            // The id starts at 0 rather than null, even though the field is nullable.
            inputCustomerId = 0;

            // Every string field is set to empty here, so a newly built customer has no null
            // strings. Callers can test for string.Empty instead of null.
            companyName = string.Empty;
            firstName = string.Empty;
            middleName = string.Empty;
            lastName = string.Empty;

            addressLine1 = string.Empty;
            addressLine2 = string.Empty;
            city = string.Empty;
            state = string.Empty;
            zip = string.Empty;
            country = string.Empty;

            phone = string.Empty;
            fax = string.Empty;
            email = string.Empty;

            customerReferenceNumber = string.Empty;
            ralriroPHEReferenceNumber = string.Empty;
            // This is the only bool and it starts false. The other reference fields are free-text
            // strings.
            isMapicsReferenceNumber = false;
        }

        public int? inputCustomerId;
        public string companyName;
        public string firstName;
        public string middleName;
        public string lastName;
        public string addressLine1;
        public string addressLine2;
        public string city;
        public string state;
        public string zip;
        public string country;
        public string phone;
        public string fax;
        public string email;
        public string customerReferenceNumber;
        public string ralriroPHEReferenceNumber;
        public bool isMapicsReferenceNumber;
    }
}
