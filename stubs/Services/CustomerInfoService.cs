// Stand-in for the customer-information server: looks customers up by reference number in its own
// data, Data/customers.xml.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.ServiceModel;
using HxRemoting.Input.v2;

namespace HxServices
{
    [ServiceContract(Name = "IHxCustomerInfoService", Namespace = "http://tempuri.org/")]
    public interface ICustomerInfo
    {
        [OperationContract]
        Customer GetCustomerInfo(string referenceNumber);
    }

    [StandIn(typeof(ICustomerInfo), "HxCustomerInfoService.svc")]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class CustomerInfoService : ICustomerInfo
    {
        private readonly List<Customer> customers;

        public CustomerInfoService(string dataFolder)
        {
            using (FileStream stream = File.OpenRead(Path.Combine(dataFolder, "customers.xml")))
                customers = (List<Customer>)new DataContractSerializer(typeof(List<Customer>)).ReadObject(stream);
        }

        // An unknown reference number gives no customer.
        public Customer GetCustomerInfo(string referenceNumber)
        {
            string key = (referenceNumber ?? string.Empty).Trim();
            return customers.Find(c => string.Equals(c.ReferenceNumber.Trim(), key, StringComparison.OrdinalIgnoreCase));
        }
    }
}
