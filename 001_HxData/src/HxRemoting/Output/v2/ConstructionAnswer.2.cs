using System.Collections.Generic;
using System.Runtime.Serialization;

namespace HxRemoting.Output.v2
{
    /// <summary>
    /// The nozzles of a construction answer (the Nozzle type comes with the sketch part's files).
    /// </summary>
    public partial class ConstructionAnswer
    {
        [DataMember] public List<Nozzle> Nozzles { get; set; }
    }
}
