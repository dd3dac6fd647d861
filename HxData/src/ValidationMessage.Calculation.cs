/// <summary>
/// The messages the sizing calculators leave when a step fails: an error with its text, and, for
/// a failure of one candidate, the nominal model it concerns.
/// </summary>
public partial class ValidationMessage
{
    public ValidationMessage(string text)
        : this(text, MessageSeverity.Error, MessageCategory.NoAlert)
    {
    }

    public ValidationMessage(string text, string model)
        : this(text)
    {
        Model = model;
    }

    public string Model { get; private set; }
}
