using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace HxRemoting.Output.v2
{
    /// <summary>
    /// One sized candidate as saved to the sizing-program I/O service under its run number and
    /// recalled from it (version 2 of the contract): the candidate model, the thermal answer, the
    /// construction answer and the messages its sizing left. ModelOutput.ToOutput builds it; the
    /// ModelOutput constructor that takes it builds the candidate back beside its input.
    /// </summary>
    [DataContract]
    public class Output
    {
        [DataMember] public Guid Id { get; set; }
        [DataMember] public string Name { get; set; }
        [DataMember] public HxRemoting.Input.v2.InputModel Model { get; set; }
        [DataMember] public EngineAnswer EngineAnswer { get; set; }
        [DataMember] public ConstructionAnswer ConstructionAnswer { get; set; }
        [DataMember] public List<OutputMessage> Messages { get; set; }
    }

    /// <summary>
    /// A message of a saved candidate: its text, how grave it is and what it concerns.
    /// </summary>
    [DataContract]
    public class OutputMessage
    {
        [DataMember] public string Text { get; set; }
        [DataMember] public MessageSeverity Severity { get; set; }
        [DataMember] public MessageCategory Type { get; set; }
    }
}
