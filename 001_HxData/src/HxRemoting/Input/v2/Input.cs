using System.Runtime.Serialization;

namespace HxRemoting.Input.v2
{
    /// <summary>
    /// The sizing input as saved to file and sent to the services (version 2 of the contract).
    /// </summary>
    [DataContract]
    public class Input
    {
    }

    /// <summary>
    /// The platecoil and tank input (version 2 of the contract).
    /// </summary>
    [DataContract]
    public class plateCoilInput
    {
    }
}
