using System.Runtime.Serialization;

namespace HxRemoting.Output.v2
{
    /// <summary>
    /// The cost and the price of one component as saved to file and sent to the services (version
    /// 2 of the contract), the form Pricing and Pricing2 take there.
    /// </summary>
    [DataContract]
    public class ComponentPricing
    {
        [DataMember] public Pricing Cost { get; set; }
        [DataMember] public Pricing Price { get; set; }
    }
}
