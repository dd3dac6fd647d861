/*
 * Restricts a text box to integer or decimal input in the current culture, checking each typed key
 * and each paste before they reach the text. OnKeyDown records the last key so that OnKeyPress can
 * let Delete and Backspace through. OnKeyPress builds the text as it would look after the
 * keystroke and drops the key if that text fails to parse or has too many decimals. Pastes are
 * checked in WndProc with the static IsValidNumber, using the box's own mode, sign and decimal
 * settings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

public class NumericTextBox : TextBox
{
	private bool allowNegative;
	private Alignment2 numberMode;
	private Keys lastKeyCode;

	public NumericTextBox()
	{
		// Setting the mode first makes its setter put DecimalPlaces at 0, and the next line then
		// sets it to -1, so a new box ends with no decimal limit.
		NumberMode = Alignment2.AnyText;
		Clear();
		DecimalPlaces = -1;
		AllowNegative = true;
	}


	[DefaultValue(true)]
	public bool AllowNegative
	{
		get
		{
			return allowNegative;
		}
		set
		{
			allowNegative = value;
		}
	}


	[DefaultValue(-1)]
	[RefreshProperties(RefreshProperties.All)]
	public int DecimalPlaces { get; set; }


	[RefreshProperties(RefreshProperties.All)]
	public Alignment2 NumberMode
	{
		get
		{
			return numberMode;
		}
		set
		{
			numberMode = value;
			switch (numberMode)
			{
				case Alignment2.Integer:
				case Alignment2.AnyText:
					DecimalPlaces = 0;
					break;
				case Alignment2.Decimal:
					{
						// A DecimalPlaces of 0 is turned into -1, so switching to Decimal removes
						// the limit instead of allowing no decimals.
						if (DecimalPlaces == 0)
							DecimalPlaces = -1;
						break;
					}
			}
		}
	}


	protected override void OnKeyDown(System.Windows.Forms.KeyEventArgs e)
	{
		lastKeyCode = e.KeyCode;
		base.OnKeyDown(e);
	}


	protected override void OnKeyPress(KeyPressEventArgs e)
	{
		NumberStyles numberStyles = default(NumberStyles);
		if (!e.Handled)
		{
			// A typed '.' is always swallowed, in every mode.
			if (e.KeyChar.CompareTo(char.Parse(".")) == 0)
			{
				e.Handled = true;
			}
			else if ((NumberMode == Alignment2.Decimal || NumberMode == Alignment2.Integer) && lastKeyCode != Keys.Delete && lastKeyCode != Keys.Back && !char.IsControl(e.KeyChar))
			{
				// A negative sign typed at the start is kept only when negatives are allowed.
				// Anywhere else it goes through the parse check below.
				if (e.KeyChar.CompareTo(char.Parse(CultureInfo.CurrentCulture.NumberFormat.NegativeSign)) == 0 && SelectionStart == 0)
				{
					if (!allowNegative)
						e.Handled = true;
				}
				else
				{
					string text;
					if (SelectionLength > 0 && Text.Length > 0)
						text = Text.Remove(SelectionStart, SelectionLength);
					else
						text = Text;

					switch (NumberMode)
					{
						case Alignment2.Integer:
							// For example, with text "12", the caret at 1 and the key 'a', the
							// candidate "1a2" fails to parse, so the key is dropped.
							text = text.Insert(SelectionStart, e.KeyChar.ToString());
							numberStyles = NumberStyles.AllowThousands;
							if (AllowNegative)
								numberStyles |= NumberStyles.AllowLeadingSign;

							if (!int.TryParse(text, numberStyles, CultureInfo.CurrentCulture.NumberFormat, out _))
								e.Handled = true;

							break;

						case Alignment2.Decimal:
							if (text.Length == 0)
							{
								char c = e.KeyChar;
								if (int.TryParse(c.ToString(), out _))
								{
									c = e.KeyChar;
									text = c.ToString();
								}
								else
								{
									text = string.Format("{0}", e.KeyChar);
								}
							}
							else
							{
								text = text.Insert(SelectionStart, e.KeyChar.ToString());
							}

							// A leading decimal separator gets a "0" in front so that the
							// candidate still parses, for example "," becomes "0,".
							if (text.StartsWith(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator))
								text = "0" + text;

							NumberStyles numberStyles2 = NumberStyles.AllowDecimalPoint | NumberStyles.AllowThousands;
							if (AllowNegative)
								numberStyles2 |= NumberStyles.AllowLeadingSign;

							if (double.TryParse(text, numberStyles2, CultureInfo.CurrentCulture.NumberFormat, out _))
							{
								if (DecimalPlaces >= 0)
								{
									int num = text.IndexOf(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
									if (num > 0)
									{
										// Counts the digits after the separator: with "3,456", the
										// separator at 1 and DecimalPlaces 2, 5 - 2 = 3 > 2, so
										// the key is dropped.
										int num2 = text.Length - (num + 1);
										if (num2 > DecimalPlaces)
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
			}
		}

		base.OnKeyPress(e);
	}


	protected override void WndProc(ref Message m)
	{
		// Only this message is filtered. It reaches the base only when the clipboard text and the
		// resulting text pass IsValidNumber, otherwise it is dropped.
		if (m.Msg == 770)
		{
			bool flag = true;
			string pasted = Clipboard.GetText();
			// The result is the current text with the selection replaced by the clipboard text,
			// which is what the paste would produce.
			string result = Text.Remove(SelectionStart, SelectionLength).Insert(SelectionStart, pasted);
			flag = IsValidNumber(pasted) && IsValidNumber(result);
			if (flag)
				base.WndProc(ref m);

			return;
		}

		base.WndProc(ref m);
	}


	internal bool IsValidNumber(string text)
	{
		return IsValidNumber(text, NumberMode, AllowNegative, DecimalPlaces);
	}


	public static bool IsValidNumber(string text, Alignment2 mode = Alignment2.Integer, bool allowNegative = false, int decimalPlaces = 0)
	{
		// Text containing '.' is rejected in every mode, and null text is not accepted here.
		if (text.Contains("."))
			return false;

		switch (mode)
		{
			case Alignment2.Integer:
				{
					NumberStyles numberStyles = NumberStyles.AllowLeadingSign;
					// Without negatives no style is allowed at all, so only plain digits parse.
					// Thousands separators, signs and whitespace all fail, and so does an empty
					// string.
					if (!allowNegative)
						numberStyles = NumberStyles.None;

					if (!int.TryParse(text, numberStyles, CultureInfo.CurrentCulture.NumberFormat, out _))
						return false;

					break;
				}

			case Alignment2.Decimal:
				{
					NumberStyles numberStyles2 = NumberStyles.AllowDecimalPoint;
					if (allowNegative)
						numberStyles2 |= NumberStyles.AllowLeadingSign;

					if (!double.TryParse(text, numberStyles2, CultureInfo.CurrentCulture.NumberFormat, out _))
						return false;

					if (decimalPlaces >= 0)
					{
						// For example, "-1,25" with separator "," and decimalPlaces 1 finds the
						// separator at 2, and 5 - 3 = 2 > 1, so it fails.
						int num2 = text.IndexOf(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
						if (num2 > 0)
						{
							int num3 = text.Length - (num2 + 1);
							if (num3 > decimalPlaces)
								return false;
						}
					}

					break;
				}
		}

		// Modes other than Integer and Decimal, such as AnyText, reach here without a parse check.
		return true;
	}


	protected override void OnReadOnlyChanged(EventArgs e)
	{
		base.OnReadOnlyChanged(e);
	}
}
