using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// A text box in a padded holder that keeps a list of error messages, shown beside it, and raises
/// TextModified when the user changes the text and TextValidating / ValidatingValue when it is
/// validated. The screens know it under two names (CustomTextBox, CaptionLabel) and under several
/// names for each property; all of them reach the one inner text box.
/// </summary>
public partial class CustomTextBox : ValidatedTextBox
{
    private readonly TextBox textBox = new TextBox();

    public CustomTextBox()
    {
        textBox.Dock = DockStyle.Fill;
        textBox.BorderStyle = BorderStyle.Fixed3D;
        textBox.TextChanged += OnInnerTextChanged;
        textBox.Validating += OnInnerValidating;
        Controls.Add(textBox);
    }

    public event EventHandler TextModified;

    public new event CancelEventHandler TextValidating;

    public event EventHandler InputTextChanged
    {
        add { TextModified += value; }
        remove { TextModified -= value; }
    }

    public event EventHandler ValueChanged
    {
        add { TextModified += value; }
        remove { TextModified -= value; }
    }

    public event CancelEventHandler ValidatingValue
    {
        add { TextValidating += value; }
        remove { TextValidating -= value; }
    }

    public new event CancelEventHandler ValueValidating
    {
        add { TextValidating += value; }
        remove { TextValidating -= value; }
    }

    [Browsable(true), EditorBrowsable(EditorBrowsableState.Always), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public override string Text
    {
        get { return textBox.Text; }
        set { textBox.Text = value; }
    }

    public HorizontalAlignment TextAlignment
    {
        get { return textBox.TextAlign; }
        set { textBox.TextAlign = value; }
    }

    public HorizontalAlignment TextAlign { get { return TextAlignment; } set { TextAlignment = value; } }
    public HorizontalAlignment InputTextAlign { get { return TextAlignment; } set { TextAlignment = value; } }
    public HorizontalAlignment InputAlign { get { return TextAlignment; } set { TextAlignment = value; } }

    public ScrollBars ScrollDirection
    {
        get { return textBox.ScrollBars; }
        set { textBox.ScrollBars = value; }
    }

    public ScrollBars ScrollBars { get { return ScrollDirection; } set { ScrollDirection = value; } }
    public ScrollBars InputScrollBars { get { return ScrollDirection; } set { ScrollDirection = value; } }
    public ScrollBars ScrollMode { get { return ScrollDirection; } set { ScrollDirection = value; } }

    public int MaxCharacters
    {
        get { return textBox.MaxLength; }
        set { textBox.MaxLength = value; }
    }

    public int MaxLength { get { return MaxCharacters; } set { MaxCharacters = value; } }
    public int InputMaxLength { get { return MaxCharacters; } set { MaxCharacters = value; } }
    public int MaxChars { get { return MaxCharacters; } set { MaxCharacters = value; } }

    public int SelectedCharCount
    {
        get { return textBox.SelectionLength; }
        set { textBox.SelectionLength = value; }
    }

    public int SelectionLength { get { return SelectedCharCount; } set { SelectedCharCount = value; } }

    public int SelectedCharStart
    {
        get { return textBox.SelectionStart; }
        set { textBox.SelectionStart = value; }
    }

    public int SelectionStart { get { return SelectedCharStart; } set { SelectedCharStart = value; } }

    /// <summary>The length of the text; setting it cuts the text to that length.</summary>
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public int CharacterCount
    {
        get { return textBox.TextLength; }
        set
        {
            if (value >= 0 && value < textBox.TextLength)
                textBox.Text = textBox.Text.Substring(0, value);
        }
    }

    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public int TextLength { get { return CharacterCount; } set { CharacterCount = value; } }
    [Browsable(false)]
    public int ValueLength { get { return CharacterCount; } }
    [Browsable(false)]
    public int InputLength { get { return CharacterCount; } }

    public bool Multiline
    {
        get { return textBox.Multiline; }
        set { textBox.Multiline = value; }
    }

    /// <summary>Nonzero wraps the words of a multiline box.</summary>
    public int InputWordWrap
    {
        get { return textBox.WordWrap ? 1 : 0; }
        set { textBox.WordWrap = value != 0; }
    }

    public override bool IsEditable
    {
        get { return base.IsEditable; }
        set
        {
            textBox.ReadOnly = !value;
            base.IsEditable = value;
        }
    }

    /// <summary>The number of errors the box holds; setting 0 clears them.</summary>
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public int InputValidState
    {
        get { return HasError() ? 1 : 0; }
        set
        {
            if (value == 0)
                ClearError();
        }
    }

    public int CaptionWidth { get; set; }

    public int CaptionSpacing { get; set; }

    // Settings of numeric entry that the screens give.
    [DefaultValue(true)]
    public bool AllowDecimal { get; set; } = true;

    public int DecimalDigits { get; set; }

    public double LowerLimit { get; set; }

    public double UpperLimit { get; set; }

    public ColumnKind Kind { get; set; }

    protected override Control ErrorTarget
    {
        get { return textBox; }
    }

    protected virtual void OnTextModified(EventArgs e)
    {
        EventHandler handler = TextModified;
        if (handler != null)
            handler(this, e);
    }

    private void OnInnerTextChanged(object sender, EventArgs e)
    {
        // TextModified first: its handlers check the text and set or clear errors, which the
        // TextChanged listeners (an ActionButton watching the box) then see.
        OnTextModified(e);
        base.OnTextChanged(e);
    }

    private void OnInnerValidating(object sender, CancelEventArgs e)
    {
        CancelEventHandler handler = TextValidating;
        if (handler != null)
            handler(this, e);
    }

}

/// <summary>The same text box under the name some screens use.</summary>
public class CaptionLabel : CustomTextBox
{
}
