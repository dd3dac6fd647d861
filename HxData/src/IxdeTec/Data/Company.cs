using System;
using System.Collections.Generic;

namespace IxdeTec.Data
{
    /// <summary>
    /// A company's name and address as the reports print them. Companies holds the ones in use:
    /// the region's company (CompanyId.GlobalCompany) and the user's own (CompanyId.UserCompany),
    /// which the Company options page edits and keeps in an XML file.
    /// </summary>
    [Serializable]
    public class Company
    {
        public static readonly CompanyId defaultCompanyCode = CompanyId.UserCompany;

        private static readonly Dictionary<CompanyId, Company> companies = new Dictionary<CompanyId, Company>();

        public string companyName = string.Empty;
        public string initials = string.Empty;
        public string address1 = string.Empty;
        public string address2 = string.Empty;
        public string address3 = string.Empty;
        public string city = string.Empty;
        public string state = string.Empty;
        public string postalCode = string.Empty;
        public string country = string.Empty;
        public string phone = string.Empty;
        public string fax = string.Empty;
        public string email = string.Empty;

        public static Dictionary<CompanyId, Company> Companies
        {
            get { return companies; }
        }

        // The companies of the four regions (US, EU, CN, IN); their details are not part of the
        // program, so each starts empty.
        public static Company BaseCompany { get; } = new Company();

        public static Company VanersborgCompany { get; } = new Company();

        public static Company BeijingCompany { get; } = new Company();

        public static Company PuneCompany { get; } = new Company();
    }
}

/// <summary>
/// Keys of Company.Companies: the region's company, and the user's own company under the names
/// the screens and reports give it.
/// </summary>
public enum CompanyId
{
    GlobalCompany = 0,
    UserCompany = 1,
    Default = UserCompany,
    Sizing = UserCompany,
    Primary = UserCompany,
    PREMIER = UserCompany,
    Local = UserCompany
}
