using System;
using System.ComponentModel;    // For DefaultValue
using System.Windows.Forms;		// For TextBox
using System.Globalization;     // For NumberFormatInfo.CurrentInfo.NegativeSign

/// <summary>Extension of the <see cref="TextBox"/> that restricts typed and
/// pasted input to integer or decimal numbers, depending on the InputMode.
/// A negative sign can be allowed with the AllowNegative property, and the
/// number of decimal places can be limited with the DecimalPlaces property.</summary>
public class NumericTextBox : TextBox
{
    /// <summary>Indicates whether a negative sign is allowed.</summary>
    private bool allowSigns = true;
    /// <summary>Holds the kind of data that the TextBox accepts.</summary>
    private ColumnKind validationType = ColumnKind.Any;
    /// <summary>This variable contains the maximum number of decimal places
    /// for Double values.</summary>
    private int decimalPlaces = -1;
    /// <summary>Holds the last key that was pressed.</summary>
    private Keys lastKey;

    /// <summary>Creates a new instance of the NumericTextBox. The maximum number
    /// of decimal places is -1 (infinite).</summary>
    public NumericTextBox() : base()
    {
        // The field already starts at -1, and InputMode stays Any here, so a new box allows
        // unlimited decimals. Setting InputMode to Any later forces DecimalPlaces to 0.
        DecimalPlaces = -1;
        Clear();
        return;
    }

    /// <summary>
    /// Gets or sets a boolean value indicating whether a negative sign (-) is allowed,
    /// or not. The default is true.
    /// </summary>
    [DefaultValue(true)]
    public bool AllowNegative
    {
        get
        {
            return allowSigns;
        }
        set
        {
            allowSigns = value;
        }
    }

    //Public Properties
    /// <summary>Gets or sets the maximum number of decimal places
    /// for real (double) values. A value of -1 indicates an unlimited
    /// number of decimal places. The default is -1.</summary>
    [RefreshProperties(RefreshProperties.All)]
    [DefaultValue(-1)]
    public int DecimalPlaces
    {
        get
        {
            return decimalPlaces;
        }
        set
        {
            decimalPlaces = value;
        }
    }

    /// <summary>Gets or sets the kind of data that the TextBox accepts.
    /// Setting it also adjusts DecimalPlaces.</summary>
    [RefreshProperties(RefreshProperties.All)]
    public ColumnKind InputMode
    {
        get
        {
            return validationType;
        }
        set
        {
            validationType = value;
            // Set InputMode before DecimalPlaces, because this setter overwrites it. Any and
            // Integer force 0. Double turns 0 into -1 (unlimited) but keeps a positive limit, so 2
            // stays 2.
            switch (validationType)
            {
                case ColumnKind.Any:
                case ColumnKind.Integer:
                    DecimalPlaces = 0;
                    return;
                case ColumnKind.Double:
                    if (DecimalPlaces == 0)
                    {
                        DecimalPlaces = -1;
                    }
                    break;
            }
        }
    }

    protected override void OnKeyDown(KeyEventArgs e)
    {
        // KeyPress gives only the character, so the key is kept here. OnKeyPress skips the number
        // check after Delete or Backspace; otherwise the backspace character would be inserted
        // into the trial text and fail to parse.
        lastKey = e.KeyCode;
        base.OnKeyDown(e);
    }

    /// <summary>Called when a character is entered in the TextBox
    /// by the user. The InputMode, AllowNegative and DecimalPlaces
    /// are used when checking the KeyChar argument.</summary>
    protected override void OnKeyPress(KeyPressEventArgs e)
    {
        NumberStyles numberStyle;
        int providedNumber;
        var updatedText = string.Empty;
        // A key that an earlier handler already handled is not checked again.
        if (e.Handled)
        {
            base.OnKeyPress(e);
            return;
        }

        // The character taken from the string table is always refused, in every InputMode.
        // char.Parse throws unless that text is exactly one character.
        switch (e.KeyChar.CompareTo(char.Parse(StringTable.GetText2(3580))))
        {
            case 0:
                e.Handled = true;
                base.OnKeyPress(e);
                return;
        }

        // Only Integer and Double are checked; Any and other kinds accept every character.
        if ((InputMode == ColumnKind.Integer | InputMode == ColumnKind.Double) &
            !char.IsControl(e.KeyChar) &
            lastKey != Keys.Delete &
            lastKey != Keys.Back)
        {
            // A minus sign typed at position 0 is decided by AllowNegative alone, since a lone
            // sign would not parse. Typed anywhere else, it goes through the parse check below.
            switch (e.KeyChar.CompareTo(char.Parse(CultureInfo.CurrentCulture.NumberFormat.NegativeSign)))
            {
                case 0:
                    if (SelectionStart == 0)
                    {
                        if (AllowNegative == true)
                        {
                            base.OnKeyPress(e);
                            return;
                        }
                        else
                        {
                            e.Handled = true;
                            base.OnKeyPress(e);
                            return;
                        }
                    }

                    break;
            }

            // The typed character replaces the selection, so the selection is removed from the
            // trial text first. SelectionStart remains a valid insert position because the removal
            // starts there.
            if (SelectionLength > 0 & Text.Length > 0)
            {
                updatedText = Text.Remove(SelectionStart, SelectionLength);
            }
            else
            {
                updatedText = Text;
            }

            switch (InputMode)
            {
                case ColumnKind.Integer:
                    updatedText = updatedText.Insert(SelectionStart, e.KeyChar.ToString());
                    // Group separators are accepted while typing, e.g. 1,000 in a culture using a
                    // comma. IsValidNumber, which checks pasted text, does not accept them.
                    numberStyle = NumberStyles.AllowThousands;
                    if (AllowNegative == true)
                    {
                        numberStyle = numberStyle | NumberStyles.AllowLeadingSign;
                    }

                    if (!int.TryParse(updatedText, numberStyle, CultureInfo.CurrentCulture.NumberFormat, out providedNumber))
                    {
                        e.Handled = true;
                    }
                    break;
                case ColumnKind.Double:
                    // In an empty box a digit is tried as typed. Any other character is put into a
                    // string-table format string before the parse check.
                    if (updatedText.Length == 0)
                    {
                        if (int.TryParse(e.KeyChar.ToString(), out _))
                        {
                            updatedText = e.KeyChar.ToString();
                        }
                        else
                        {
                            updatedText = string.Format(StringTable.GetText2(3582), e.KeyChar);
                        }
                    }
                    else
                    {
                        updatedText = updatedText.Insert(SelectionStart, e.KeyChar.ToString());
                    }

                    // Text that begins with the decimal separator gets a string-table prefix
                    // before parsing.
                    if (updatedText.StartsWith(CultureInfo.CurrentUICulture.NumberFormat.CurrencyDecimalSeparator))
                    {
                        updatedText = StringTable.GetText2(3587) + updatedText;
                    }

                    numberStyle = NumberStyles.AllowDecimalPoint | NumberStyles.AllowThousands;
                    if (AllowNegative == true)
                    {
                        numberStyle = numberStyle | NumberStyles.AllowLeadingSign;
                    }

                    if (double.TryParse(updatedText, numberStyle, CultureInfo.CurrentCulture.NumberFormat, out _))
                    {
                        // A negative DecimalPlaces means no limit.
                        if (DecimalPlaces < 0)
                        {
                            e.Handled = false;
                        }
                        else
                        {
                            // Decimals are counted after the separator. For 12.345 the separator
                            // is at index 2, so 6 - 3 = 3 decimals, which exceeds a limit of 2 and
                            // is refused. A separator at index 0, or none at all, counts as 0.
                            int decimalIndex = updatedText.IndexOf(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
                            int numberOfDecimals = 0;
                            if (decimalIndex > 0)
                            {
                                numberOfDecimals = updatedText.Length - (decimalIndex + 1);
                            }
                            else
                            {
                                e.Handled = false;
                            }

                            if (numberOfDecimals > DecimalPlaces)
                            {
                                e.Handled = true;
                            }
                        }
                    }
                    else
                    {
                        e.Handled = true;
                    }

                    break;
            }
        }

        base.OnKeyPress(e);
    }

    /// <summary>Processes window messages. Pasted text is validated
    /// before it is inserted, as paste operations aren't handled
    /// by OnKeyPress.</summary>
    protected override void WndProc(ref Message m)
    {
        // Pasting bypasses OnKeyPress, so the Win32 WM_PASTE message is checked here. Only the
        // clipboard text itself is validated, not the text that results from inserting it. If it
        // fails, the message is dropped and nothing is pasted.
        const int WM_PASTE = 0x302;   // Declares a constant for the WM_PASTE constant.

        bool validation = true;
        switch (m.Msg)
        {
            // The WM_PASTE message is sent by a paste operation.

            // This tests whether the Message created by the paste operation
            // is a WM_PASTE. If it is, the text in the Clipboard is validated.
            case WM_PASTE:
                validation = this.IsValidText(Clipboard.GetText());
                break;
        }

        // If the text is valid, the base WndProc is called.
        if (validation)
        {
            base.WndProc(ref m);
        }

        return;
    }

    /// <summary>Validates the text string, based on the InputMode, AllowNegative and the
    /// DecimalPlaces.</summary>
    /// <param name="testString">Is the string to return the validation for.</param>
    internal bool IsValidText(string testString)
    {
        return IsValidNumber(testString, this.validationType, this.allowSigns, this.decimalPlaces);
    }

    /// <summary>
    /// Validates the text string, based on the validationType and the decimalPlaces.
    /// </summary>
    /// <param name="testString">Is the string to return the validation for.
    /// </param>
    /// <param name="validationType">Indicates validation to perform. Integer and
    /// Double values are checked; other kinds are accepted.</param>
    /// <param name="allowSigns">Indicates whether the negative sign is allowed or not.</param>
    /// <param name="decimalPlaces">Indicates the number of decimal places for
    /// Double values.</param>
    public static bool IsValidNumber(string testString, ColumnKind validationType = ColumnKind.Integer, bool allowSigns = false, int decimalPlaces = 0)
    {
        int result;
        double resultReal;
        NumberStyles numberStyle;
        int decimalIndex;
        int numberOfDecimals;
        // Any text containing the string-table character is invalid, just as when typing. A null
        // testString throws here.
        var conversionSucceed = testString.Contains(StringTable.GetText2(3580));
        if (conversionSucceed)
        {
            return false;
        }

        switch (validationType)
        {
            case ColumnKind.Integer:
                {
                    // Integer: NumberStyles.None allows digits only, with no whitespace, sign or
                    // group separator. The empty string also fails.
                    numberStyle = NumberStyles.AllowLeadingSign;
                    if (allowSigns == false)
                    {
                        numberStyle = NumberStyles.None;
                    }

                    if (!int.TryParse(testString, numberStyle, CultureInfo.CurrentCulture.NumberFormat, out result))
                    {
                        return false;
                    }

                    break;
                }

            case ColumnKind.Double:
                {
                    // Double: only a decimal point and an optional sign are allowed. Group
                    // separators, whitespace and exponents make the text invalid.
                    numberStyle = NumberStyles.AllowDecimalPoint;
                    if (allowSigns == true)
                    {
                        numberStyle = numberStyle | NumberStyles.AllowLeadingSign;
                    }

                    if (!double.TryParse(testString, numberStyle, CultureInfo.CurrentCulture.NumberFormat, out resultReal))
                    {
                        return false;
                    }

                    // Decimals are counted the same way as while typing. With no separator past
                    // index 0, break leaves the switch and the text is valid.
                    if (decimalPlaces >= 0)
                    {
                        decimalIndex = testString.IndexOf(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
                        if (decimalIndex > 0)
                        {
                            numberOfDecimals = testString.Length - (decimalIndex + 1);
                        }
                        else
                        {
                            break;
                        }

                        if (numberOfDecimals > decimalPlaces)
                        {
                            return false;
                        }
                    }
                    break;
                }
        }

        // Kinds other than Integer and Double are always valid.
        return true;
    }

    protected override void OnReadOnlyChanged(EventArgs e)
    {
        base.OnReadOnlyChanged(e);
    }
}
