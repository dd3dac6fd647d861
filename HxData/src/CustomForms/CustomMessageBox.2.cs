/*
 * Shows a modal message box through a set of static Show overloads that all end in the
 * eight-argument overload. That overload fills in a CustomMessageBoxForm with the caption,
 * message, icon, default button and timeout, then adds buttons through SetButtons. It shows the
 * form modally and reads the chosen result before the form is disposed. Each button's result is
 * found by looking up the button type's name in CustomMessageBoxResult, and a save-response flag
 * can be merged into the returned value.
 */
using System;
using System.Windows.Forms;

namespace CustomForms
{
	public class CustomMessageBox
	{
		/// <summary>
		/// A button that carries the message box result it stands for, plus its type and help text.
		/// </summary>
		public class CustomButton : Button
		{
            private string buttonText;

            /// <summary>
            /// Starts as Cancel until a result is assigned, as CreateMessageBoxButton always does.
            /// </summary>
            private CustomMessageBoxResult messageBoxResult = CustomMessageBoxResult.Cancel;

            private string buttonHelpText;

            private CustomMessageBoxButton buttonType;

            public CustomMessageBoxButton ButtonType
			{
				get
				{
					return this.buttonType;
				}
				set
				{
					this.buttonType = value;
				}
			}

            /// <summary>
            /// Hides Button.Text, and the value is stored only in buttonText. Code that reads or
            /// writes Text through a Button or Control reference uses the base property instead.
            /// </summary>
            public new string Text
            {
                get
                {
                    return this.buttonText;
                }
                set
                {
                    this.buttonText = value;
                }
            }

			public CustomMessageBoxResult MessageBoxResult
			{
				get
				{
					return this.messageBoxResult;
				}
				set
				{
					this.messageBoxResult = value;
				}
			}

			public string HelpText
			{
				get
				{
					return this.buttonHelpText;
				}
				set
				{
					this.buttonHelpText = value;
				}
			}

			/// <summary>
			/// True only for the Cancel button type, not for Abort, No or Rollback.
			/// </summary>
			public bool IsCancelButton
			{
				get
				{
					return this.buttonType == CustomMessageBoxButton.Cancel;
				}
			}
		}

		/// <summary>
		/// Calls the overload with no owner and a timeout of 0, and shows the default single OK
		/// button.
		/// </summary>
		public static CustomMessageBoxResult Show(string text, string caption)
		{
			return CustomMessageBox.Show(text, caption, 0);
		}

		public static CustomMessageBoxResult Show(IWin32Window owner, string text, string caption)
		{
			return CustomMessageBox.Show(owner, text, caption, 0);
		}

		/// <summary>
		/// These overloads pass an empty saveResponseText, which hides the save-response check box.
		/// </summary>
		public static CustomMessageBoxResult Show(string text, string caption, CustomMessageBoxButtons buttons, CustomMessageBoxButton defaultButton)
		{
			return CustomMessageBox.Show(null, text, caption, string.Empty, buttons, defaultButton, CustomMessageBoxIcon.None, 0);
		}

		public static CustomMessageBoxResult Show(string text, string caption, CustomMessageBoxButtons buttons, CustomMessageBoxButton defaultButton, int timeout)
		{
			return CustomMessageBox.Show(null, text, caption, string.Empty, buttons, defaultButton, CustomMessageBoxIcon.None, timeout);
		}

		public static CustomMessageBoxResult Show(IWin32Window owner, string text, string caption, CustomMessageBoxButtons buttons, CustomMessageBoxButton defaultButton, int timeout)
		{
			return CustomMessageBox.Show(owner, text, caption, string.Empty, buttons, defaultButton, CustomMessageBoxIcon.None, timeout);
		}

		public static CustomMessageBoxResult Show(string text, string caption, int timeout)
		{
			return CustomMessageBox.Show(null, text, caption, string.Empty, CustomMessageBoxButtons.OK, CustomMessageBoxButton.OK, CustomMessageBoxIcon.None, timeout);
		}

		public static CustomMessageBoxResult Show(IWin32Window owner, string text, string caption, int timeout)
		{
			return CustomMessageBox.Show(owner, text, caption, string.Empty, CustomMessageBoxButtons.OK, CustomMessageBoxButton.OK, CustomMessageBoxIcon.None, timeout);
		}

		public static CustomMessageBoxResult Show(IWin32Window owner, string text, string caption, string saveResponseText)
		{
			return CustomMessageBox.Show(owner, text, caption, saveResponseText, CustomMessageBoxButtons.OK, CustomMessageBoxButton.OK);
		}

		public static CustomMessageBoxResult Show(IWin32Window owner, string text, string caption, string saveResponseText, CustomMessageBoxButtons buttons, CustomMessageBoxButton defaultButton)
		{
			return CustomMessageBox.Show(owner, text, caption, saveResponseText, buttons, defaultButton, CustomMessageBoxIcon.None);
		}

		public static CustomMessageBoxResult Show(IWin32Window owner, string text, string caption, string saveResponseText, CustomMessageBoxButtons buttons, CustomMessageBoxButton defaultButton, CustomMessageBoxIcon icon)
		{
			return CustomMessageBox.Show(owner, text, caption, saveResponseText, buttons, defaultButton, icon, 0);
		}

		/// <summary>
		/// Every other overload ends here. The owner may be null, in which case the dialog is shown
		/// without an owner window.
		/// </summary>
		public static CustomMessageBoxResult Show(IWin32Window owner, string text, string caption, string saveResponseText, CustomMessageBoxButtons buttons, CustomMessageBoxButton defaultButton, CustomMessageBoxIcon icon, int timeOut)
		{
            CustomMessageBoxResult messageBoxResult;
			using (CustomMessageBoxForm form = new CustomMessageBoxForm())
			{
                // The check box appears only when saveResponseText is neither null nor empty.
                form.ShowSaveResponseCheckBox = !string.IsNullOrEmpty(saveResponseText);
				form.Caption = caption;
				form.DefaultButton = defaultButton;
				form.StandardIcon = icon;
				form.SaveResponseText = saveResponseText;
				form.Message = text;
				// Converts the timeout from seconds to milliseconds. For example, 5 becomes 5000.
				form.Timeout = (int)TimeSpan.FromSeconds((double)timeOut).TotalMilliseconds;
				form.TimeoutResult = TimeoutResult.Timeout;
				form.ShowInTaskbar = false;
				// Buttons must be added before ShowDialog so that the form has them when it is
				// displayed.
				CustomMessageBox.SetButtons(buttons, form);
				if (owner != null)
				{
					form.ShowDialog(owner);
				}
				else
				{
					form.ShowDialog();
				}
				// The result is read inside the using block because the form is disposed when the
				// block ends.
				if (form.SaveResponse)
				{
					// Combines the save-response flag with the chosen result bitwise, so callers
					// must test for the flag and not compare the result with ==.
					messageBoxResult = (form.MessageBoxResult | CustomMessageBoxResult.SaveResponse);
				}
				else
				{
					messageBoxResult = form.MessageBoxResult;
				}
			}
			return messageBoxResult;
		}

		/// <summary>
		/// Uses the enum name as both the button text and the key for the result. For example,
		/// Retry gives the text "Retry" and parses to CustomMessageBoxResult.Retry. Enum.Parse
		/// throws ArgumentException if no result member has that name.
		/// </summary>
		private static CustomMessageBox.CustomButton CreateMessageBoxButton(CustomMessageBoxButton buttonType)
		{
            string buttonText = buttonType.ToString();
            CustomButton customMessageBoxButton = new CustomButton{
                ButtonType = buttonType,
                Text = buttonText,
                MessageBoxResult = (CustomMessageBoxResult)Enum.Parse(typeof(CustomMessageBoxResult), buttonText)
            };
            return customMessageBoxButton;
		}

		/// <summary>
		/// Buttons are added in left-to-right reading order for each set. A value with no matching
		/// case adds no buttons.
		/// </summary>
		private static void SetButtons(CustomMessageBoxButtons buttons, CustomMessageBoxForm form)
		{
			CustomMessageBoxButtons customMessageBoxButtons = buttons;
			switch (customMessageBoxButtons)
			{
				case CustomMessageBoxButtons.OK:
					form.Buttons.Add(CustomMessageBox.CreateMessageBoxButton(CustomMessageBoxButton.OK));
					break;
				case CustomMessageBoxButtons.AbortRetryIgnore:
					form.Buttons.Add(CustomMessageBox.CreateMessageBoxButton(CustomMessageBoxButton.Abort));
					form.Buttons.Add(CustomMessageBox.CreateMessageBoxButton(CustomMessageBoxButton.Retry));
					form.Buttons.Add(CustomMessageBox.CreateMessageBoxButton(CustomMessageBoxButton.Ignore));
					break;
				case CustomMessageBoxButtons.OKCancel:
					form.Buttons.Add(CustomMessageBox.CreateMessageBoxButton(CustomMessageBoxButton.OK));
					form.Buttons.Add(CustomMessageBox.CreateMessageBoxButton(CustomMessageBoxButton.Cancel));
					break;
				case CustomMessageBoxButtons.RetryCancel:
					form.Buttons.Add(CustomMessageBox.CreateMessageBoxButton(CustomMessageBoxButton.Retry));
					form.Buttons.Add(CustomMessageBox.CreateMessageBoxButton(CustomMessageBoxButton.Cancel));
					break;
				case CustomMessageBoxButtons.YesNo:
					form.Buttons.Add(CustomMessageBox.CreateMessageBoxButton(CustomMessageBoxButton.Yes));
					form.Buttons.Add(CustomMessageBox.CreateMessageBoxButton(CustomMessageBoxButton.No));
					break;
				case CustomMessageBoxButtons.YesNoCancel:
					form.Buttons.Add(CustomMessageBox.CreateMessageBoxButton(CustomMessageBoxButton.Yes));
					form.Buttons.Add(CustomMessageBox.CreateMessageBoxButton(CustomMessageBoxButton.No));
					form.Buttons.Add(CustomMessageBox.CreateMessageBoxButton(CustomMessageBoxButton.Cancel));
					break;
				case CustomMessageBoxButtons.CommitRollback:
					form.Buttons.Add(CustomMessageBox.CreateMessageBoxButton(CustomMessageBoxButton.Commit));
					form.Buttons.Add(CustomMessageBox.CreateMessageBoxButton(CustomMessageBoxButton.Rollback));
					break;
			}
		}
	}
}
