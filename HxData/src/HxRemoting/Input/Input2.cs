/*
 * Extends Input with four optional nullable int codes. Each data-contract name is spelled exactly
 * like its field, and each may be absent from incoming data.
 */
using System.Runtime.Serialization;

namespace HxRemoting.Input
{
    [DataContract]
    public class Input2 : Input
    {
        [DataMember(IsRequired = false, Name = "pressureClassCode")]
        public int? pressureClassCode;
        [DataMember(IsRequired = false, Name = "supportTypeCode")]
        public int? supportTypeCode;
        [DataMember(IsRequired = false, Name = "isRemovableCore")]
        public int? isRemovableCore;
        [DataMember(IsRequired = false, Name = "isSpringLoaded")]
        public int? isSpringLoaded;
    }
}
