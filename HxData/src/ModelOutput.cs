using System;
using System.Collections.Generic;

/// <summary>
/// One sized candidate of a run: its name, its id and the messages its sizing left; the inputs,
/// the selection, the thermal answer and the construction answer are in the other piece.
/// </summary>
public partial class ModelOutput
{
    public ModelOutput()
    {
        Id = Guid.NewGuid();
        Messages = new List<ValidationMessage>();
    }

    public Guid Id { get; set; }


    public string Name { get; set; }

    public List<ValidationMessage> Messages { get; private set; }
}
