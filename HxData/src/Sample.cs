using System;

internal sealed class Sample
{
    private double m_Weight;
    private double m_Offset;
    private double m_Scale;
    private int m_Retries;
    private double m_Threshold;
    private Money m_Payload;
    private string m_Label;
    private Guid m_Identifier;

    public Sample()
    {
        // Every new record gets a fresh Guid here. Because the setter is private, no outside code
        // can replace it, so it stays fixed for the record's lifetime.
        Identifier = Guid.NewGuid();
    }

    /// <summary>
    /// Gets or sets the <b>Weight</b> value.
    /// </summary>
    public double Weight
    {
        get { return m_Weight; }
        // Setters store values unchecked, so zero, negative or NaN pass through.
        set { m_Weight = value; }
    }

    /// <summary>
    /// Gets or sets the <b>Offset</b> value.
    /// </summary>
    public double Offset
    {
        get { return m_Offset; }
        set { m_Offset = value; }
    }

    /// <summary>
    /// Gets or sets the <b>Scale</b> value.
    /// </summary>
    public double Scale
    {
        get { return m_Scale; }
        set { m_Scale = value; }
    }

    /// <summary>
    /// Gets or sets the <b>Retries</b> value.
    /// </summary>
    public int Retries
    {
        get { return m_Retries; }
        set { m_Retries = value; }
    }

    /// <summary>
    /// Gets or sets the <b>Threshold</b> value.
    /// </summary>
    public double Threshold
    {
        get { return m_Threshold; }
        set { m_Threshold = value; }
    }

    /// <summary>
    /// Gets or sets the <b>Payload</b> value.
    /// </summary>
    public Money Payload
    {
        get { return m_Payload; }
        set { m_Payload = value; }
    }

    /// <summary>
    /// Gets or sets the <b>Label</b> value.
    /// </summary>
    public string Label
    {
        get { return m_Label; }
        // Label is null until assigned.
        set { m_Label = value; }
    }

    /// <summary>
    /// Gets the <b>Identifier</b> value.
    /// </summary>
    public Guid Identifier
    {
        get { return m_Identifier; }
        // Only code inside this class can assign this. Opening it up would let callers give two
        // records the same identifier.
        private set { m_Identifier = value; }
    }
}
