/*
 * Adds an optional ceFluidGroup member to InputFluid as a data-contract field.
 */
using System.Runtime.Serialization;

namespace HxRemoting.Input
{
    [DataContract]
    public class InputFluid2:InputFluid
    {
        public InputFluid2()
        {
            // New objects get 0 rather than null, so the value is present when sent.
            ceFluidGroup = 0;
        }
        [DataMember(IsRequired = false, Name = "ceFluidGroup")]
        public int? ceFluidGroup;
    }
}
