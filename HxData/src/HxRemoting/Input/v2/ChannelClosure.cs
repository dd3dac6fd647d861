/*
 * Serializable channel closure kinds with explicit values 1, 2 and 4.
 */
using System.Runtime.Serialization;

namespace HxRemoting.Input.v2
{
    [DataContract]
    public enum ChannelClosure
    {
        OpenRoll = 1,
        OneSideAccessilble = 2,
        TwoSideAccessilble = 4,
    }
}
