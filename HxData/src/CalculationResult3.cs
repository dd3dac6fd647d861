using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

/// <summary>
/// The candidates of an area sizing run and the validation messages it left.
/// </summary>
public class CalculationResult3 : ReadOnlyCollection<ModelOutput>
{
    private readonly List<ValidationMessage> messages;

    public CalculationResult3()
        : this(new ModelOutput[0])
    {
    }

    public CalculationResult3(IEnumerable<ModelOutput> outputs)
        : this(outputs, new ValidationMessage[0])
    {
    }

    public CalculationResult3(IEnumerable<ModelOutput> outputs, IEnumerable<ValidationMessage> messages)
        : base(outputs.ToList())
    {
        this.messages = messages.ToList();
    }

    /// <summary>
    /// Adds a message to the run.
    /// </summary>
    public void AddMessage(ValidationMessage message)
    {
        messages.Add(message);
    }

    public IList<ValidationMessage> GetMessages()
    {
        return messages.AsReadOnly();
    }
}
