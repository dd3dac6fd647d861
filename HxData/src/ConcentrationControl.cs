using System.ComponentModel;
using System.Windows.Forms;

/// <summary>
/// The concentration entry of the fluid forms: a NumericUpDownHost known by the names those forms
/// give its range, alignment and validation.
/// </summary>
public class ConcentrationControl : NumericUpDownHost
{
    public decimal MinValue
    {
        get { return Minimum; }
        set { Minimum = value; }
    }

    public decimal MaxValue
    {
        get { return Maximum; }
        set { Maximum = value; }
    }

    [Localizable(true)]
    public LeftRightAlignment LeftRightAlign
    {
        get { return UpDownAlignment; }
        set { UpDownAlignment = value; }
    }

    public HorizontalAlignment TextAlign
    {
        get { return TextAlignment; }
        set { TextAlignment = value; }
    }

    /// <summary>Raised when the value is validated (the host's Validating).</summary>
    public event CancelEventHandler ValueValidating
    {
        add { Validating += value; }
        remove { Validating -= value; }
    }
}
