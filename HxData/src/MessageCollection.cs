using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

/// <summary>
/// How serious a run's message is; the screens tell the levels apart by their numbers.
/// </summary>
public enum WarningLevel
{
    None = 0,
    Warning = 5,
    Error = 10
}

/// <summary>
/// One message of a sizing run, with the model it concerns when there is one.
/// </summary>
public class OutputMessageEntry
{
    public OutputMessageEntry(string message)
        : this(message, null)
    {
    }

    public OutputMessageEntry(string message, string model)
    {
        Message = message;
        Model = model;
        WarningLevel = WarningLevel.Error;
    }

    public string Message { get; private set; }

    public string Model { get; private set; }

    public WarningLevel WarningLevel { get; set; }

    public override string ToString()
    {
        return string.IsNullOrEmpty(Model) ? Message : Model + ": " + Message;
    }

    public override bool Equals(object obj)
    {
        OutputMessageEntry other = obj as OutputMessageEntry;
        return other != null && other.Message == Message && other.Model == Model && other.WarningLevel == WarningLevel;
    }

    public override int GetHashCode()
    {
        return (Message ?? string.Empty).GetHashCode() ^ (Model ?? string.Empty).GetHashCode();
    }
}

/// <summary>
/// The candidates of a sizing run and the messages it left.
/// </summary>
public class MessageCollection : ReadOnlyCollection<ModelOutput>
{
    private readonly List<OutputMessageEntry> messages;

    public MessageCollection()
        : this(new ModelOutput[0])
    {
    }

    public MessageCollection(IEnumerable<ModelOutput> outputs)
        : this(outputs, new OutputMessageEntry[0])
    {
    }

    public MessageCollection(IEnumerable<ModelOutput> outputs, IEnumerable<OutputMessageEntry> messages)
        : base(outputs.ToList())
    {
        this.messages = messages.ToList();
    }

    public void Add(IEnumerable<OutputMessageEntry> entries)
    {
        messages.AddRange(entries);
    }

    public IList<OutputMessageEntry> GetMessages()
    {
        return messages.AsReadOnly();
    }
}
