using System.Runtime.Serialization;

namespace HxRemoting.Output.v2
{
    /// <summary>
    /// An amount and its currency as saved to file and sent to the services (version 2 of the
    /// contract), the form Money takes there.
    /// </summary>
    [DataContract]
    public class Pricing
    {
        [DataMember] public HxData.Model.Currency Currency { get; set; }
        [DataMember] public double Value { get; set; }
    }
}
