/// <summary>A message a calculation leaves for the user: its text, how grave it is and what it concerns.</summary>
public partial class ValidationMessage
{
    public ValidationMessage(string text, MessageSeverity severity, MessageCategory type)
    {
        Text = text;
        Severity = severity;
        Type = type;
    }

    public string Text { get; private set; }

    public MessageSeverity Severity { get; private set; }

    public MessageCategory Type { get; private set; }

    public override string ToString()
    {
        return Text;
    }
}

public enum MessageSeverity
{
    Info,
    Information,
    Alert,
    Warning,
    Error,
    BadSpiralMessage
}

public enum MessageCategory
{
    NoAlert,
    Medium,
    High,
    Configuration,
    Velocity,
    Pipe,
    ModularFitting
}
