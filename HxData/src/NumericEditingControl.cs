/*
 * Restricts what a DataGridView text cell editor accepts, so that typed keys and pasted text must
 * form a valid integer or decimal for the current culture. OnKeyDown stores the key code, and
 * OnKeyPress reads it later to let Delete and Backspace through. OnKeyPress then builds the text
 * the edit would produce and sets Handled when that text fails to parse or has too many decimals.
 * WndProc drops paste messages whose clipboard text fails IsValidText. Style and DecimalPlaces
 * drive both paths, and Integer style skips all numeric checks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Globalization;

public class NumericEditingControl : DataGridViewTextBoxEditingControl
{
    #pragma warning disable 0649

    /// <summary>
    /// Win32 paste message, caught in WndProc so clipboard text can be checked before it reaches
    /// the box.
    /// </summary>
    private const int WM_PASTE = 0x302;

    private bool _allowNegativeSign;
    private Alignment2 _numberStyle;
    /// <summary>
    /// Maximum digits after the decimal separator; a negative value means no limit, because both
    /// checks run only when it is zero or more.
    /// </summary>
    private int _precision;
    /// <summary>
    /// Key code from the most recent KeyDown; KeyPress follows KeyDown, so OnKeyPress sees the key
    /// that produced its character.
    /// </summary>
    private Keys key_data;

    public NumericEditingControl()
    {
        // Assigns the field directly, bypassing the Style setter, so DecimalPlaces stays -1
        // instead of being forced to 0.
        _numberStyle = Alignment2.Integer;        
        _allowNegativeSign = true;
        _precision = -1;
        this.Clear();
    }

    /// <summary>
    /// Allows the definition of formats that include negative numbers.
    /// </summary>
    [System.ComponentModel.DefaultValue(true)]
    public bool AllowNegative
    {
        get { return _allowNegativeSign; }
        set { _allowNegativeSign = value; }
    }

    /// <summary>
    /// Gets or sets the number of decimal places that a decimal value can be in the cell.  
    /// </summary>
    [System.ComponentModel.DefaultValue(-1)]
    [System.ComponentModel.RefreshProperties(System.ComponentModel.RefreshProperties.All)]
    public int DecimalPlaces
    {
        get { return _precision; }
        set { _precision = value; }
    }
    /// <summary>
    /// Gets or sets the number style of the cell.
    /// </summary>
    [System.ComponentModel.DefaultValue(Alignment2.Integer)]
    [System.ComponentModel.RefreshProperties(System.ComponentModel.RefreshProperties.All)]
    public Alignment2 Style
    {
        get
        {
            return _numberStyle;
        }
        set
        {
            _numberStyle = value;

            // Number and Integer allow no decimals; Decimal turns a limit of 0 into -1
            // (unlimited), while a positive limit is kept.
            switch (_numberStyle)
            {
                case Alignment2.Number:
                case Alignment2.Integer:
                    this.DecimalPlaces = 0;
                    break;
                case Alignment2.Decimal:
                    if (this.DecimalPlaces == 0)                    
                        this.DecimalPlaces = -1;
                    break;
            }
        }
    }

    protected override void OnKeyDown(KeyEventArgs e)
    {
        key_data = e.KeyCode;

        base.OnKeyDown(e);
    }

    protected override void OnKeyPress(KeyPressEventArgs e)
    {
        int num;

        string inputText = string.Empty;

        // A loop that runs once, used as a breakable block; every break falls through to
        // base.OnKeyPress, and only Handled decides whether the character is kept.
        do
        {
            if (e.Handled)
                break;

            #region Input Character Check
            // The character from StringTable.tne(3580) is always rejected, whatever the style.
            if (e.KeyChar.CompareTo(Char.Parse(StringTable.tne(3580))) == 0)
            {
                e.Handled = true;
                break;
            }
            #endregion

            // Delete, Backspace and control characters (the clipboard shortcuts) skip parsing;
            // otherwise the control character would fail to parse and block the key.
            if ((Style != Alignment2.Decimal && Style != Alignment2.Number) || key_data == Keys.Delete || key_data == Keys.Back || char.IsControl(e.KeyChar))
                break;

            #region Existing text selection calculation
            // A negative sign typed at position 0 skips parsing, because "-" alone would not
            // parse; it is kept only when AllowNegative is set.
            if (e.KeyChar.CompareTo(Char.Parse(CultureInfo.CurrentCulture.NumberFormat.NegativeSign)) == 0 &&
              this.SelectionStart == 0)
            {
                if (AllowNegative)
                    break;

                e.Handled = true;

                break;
            }

            // The selection is removed first because the typed character replaces it, so the check
            // runs on the text the edit would actually produce.
            if (this.SelectionLength > 0 && this.Text.Length > 0)
                inputText = this.Text.Remove(this.SelectionStart, this.SelectionLength);
            else
                inputText = this.Text;
            #endregion
            #region Insert Modification
            // Insert the string (to be pasted or entered) into the existing text;
            switch (_numberStyle)
            {
                case Alignment2.Number:
                    // include negative signs and thousands separator symbols
                    inputText = inputText.Insert(this.SelectionStart, e.KeyChar.ToString());

                    NumberStyles style = NumberStyles.AllowThousands;

                    if (AllowNegative)
                        style = style | NumberStyles.AllowLeadingSign;

                    // Rejects anything that does not form an Int32, including values beyond its
                    // range. For example, "1,23" with '4' typed at the end gives "1,234", which
                    // parses and is accepted.
                    if (!Int32.TryParse(inputText, style,
                                        CultureInfo.CurrentCulture.NumberFormat, out num))
                        e.Handled = true;

                    break;

                case Alignment2.Decimal:

                    if (inputText.Length == 0)
                    {
                        // On empty text, a non-digit gets a "-" prefix before parsing, while a
                        // digit is used as it is.
                        if (Int32.TryParse(e.KeyChar.ToString(), out num))
                            inputText = e.KeyChar.ToString();
                        else
                            inputText = string.Format("-{0}", e.KeyChar);
                    }
                    else
                        inputText = inputText.Insert(this.SelectionStart, e.KeyChar.ToString());

                    // a leading decimal separator gets a leading zero
                    if (inputText.StartsWith(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator))
                        inputText = "0" + inputText;

                    NumberStyles istyle = NumberStyles.AllowDecimalPoint | NumberStyles.AllowThousands;

                    if (AllowNegative)
                        istyle = istyle | NumberStyles.AllowLeadingSign;

                    double value;

                    if (Double.TryParse(inputText, istyle,
                                       CultureInfo.CurrentCulture.NumberFormat, out value))
                    {
                        // Counts the characters after the first separator. With DecimalPlaces 2,
                        // typing '1' after "3.14" gives "3.141", with the separator at index 1, so
                        // decimals = 5 - 2 = 3 > 2 and the key is rejected.
                        if (_precision >= 0)
                        {
                            int decimalplace = inputText.IndexOf(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);

                            if (decimalplace > 0)
                            {
                                int decimals = inputText.Length - (decimalplace + 1);

                                if (decimals > DecimalPlaces)
                                    e.Handled = true;
                            }
                        }
                    }
                    else
                        e.Handled = true;
                    break;
            }
            #endregion

        } while (false);

        base.OnKeyPress(e);
    }

    protected override void WndProc(ref Message m)
    {
        if (m.Msg == WM_PASTE)
        {
            // Only the clipboard text itself is validated, not the text that would result from
            // merging it with the current contents or selection.
            string clipTextToPaste = Clipboard.GetText();

            if (IsValidText(clipTextToPaste))
            {
                // Passing the message on performs the paste; when validation fails, the message is
                // dropped and nothing is inserted.
                base.WndProc(ref m);
            }
        }
        else
        {
            base.WndProc(ref m);
        }
    }

    internal bool IsValidText(string inputText)
    {

        if (inputText.Contains(StringTable.tne(3580)))
            return false;

        // Number
        switch (Style)
        {
            case Alignment2.Number:
                    // Unlike the key path, no thousands separators are allowed here, so a pasted
                    // "1,234" is refused in Number style.
                    NumberStyles style = NumberStyles.AllowLeadingSign;

                    if (!AllowNegative)
                        style = NumberStyles.None;

                    int num;
                    if (!Int32.TryParse(inputText, style, CultureInfo.CurrentCulture.NumberFormat, out num))
                        return false;                

                break;
            
            // Decimal
            case Alignment2.Decimal:
                    // Likewise, thousands separators are not allowed in pasted decimals.
                    NumberStyles istyle = NumberStyles.AllowDecimalPoint;

                    if (AllowNegative)
                        istyle = istyle | NumberStyles.AllowLeadingSign;
                    
                    double num2;

                    if (!Double.TryParse(inputText, istyle, CultureInfo.CurrentCulture.NumberFormat, out num2))
                        return false;

                    if (DecimalPlaces >= 0)
                    {
                        // must test for an existing decimal, and then test if the number of digits following it > _Precision;
                        int decimalplace = inputText.IndexOf(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);

                        if (decimalplace > 0)
                        {
                            int decimals = inputText.Length - (decimalplace + 1);

                            if (decimals > DecimalPlaces)
                                return false;   // fails when paste will create more decimals than _Precision allows;
                        }
                    }                
                break;
        }
        // Integer style and any other style reach here without a numeric check.
        return true;
    }
}
