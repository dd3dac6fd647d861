/*
 * Shows a modal message box built on CustomMessageBoxForm. The shorter Show overloads fill in
 * defaults such as no owner, empty save-response text, a single OK button, no icon and a zero
 * timeout. All of them end in the eight-parameter overload, which configures a new form and adds
 * buttons for the requested style through SetMessageBoxButtons and CreateCustomButton. That
 * overload then shows the form modally and reads the result back before disposing it. Each button
 * carries a CustomMessageBoxResult derived from its type by name, and the save-response state is
 * merged into the returned value.
 */
using System;
using System.Windows.Forms;

namespace CustomForms
{
    public class CustomMessageBox
    {
        /// <summary>
        /// The literal 0 resolves to the int timeout overload, so this shows a single OK button
        /// with a timeout of 0 seconds.
        /// </summary>
        public static CustomMessageBoxResult
            Show(string text, string caption)
        {
            return Show(text, caption, 0);
        }

        public static CustomMessageBoxResult
            Show(IWin32Window owner, string text, string caption)
        {
            return Show(owner, text, caption, 0);
        }

        /// <summary>
        /// Passing string.Empty as the save-response text hides the checkbox; the call continues
        /// through the seven-parameter overload, which adds a timeout of 0.
        /// </summary>
        public static CustomMessageBoxResult
            Show(string text, string caption, CustomMessageBoxButtons buttons,
            CustomMessageBoxButton defaultButton)
        {
            return Show(null, text, caption, string.Empty, buttons, defaultButton, CustomMessageBoxIcon.None);
        }

        public static CustomMessageBoxResult
            Show(string text, string caption, CustomMessageBoxButtons buttons,
            CustomMessageBoxButton defaultButton, int timeout)
        {
            return Show(null, text, caption, string.Empty, buttons, defaultButton, CustomMessageBoxIcon.None, timeout);
        }

        public static CustomMessageBoxResult
            Show(IWin32Window owner, string text, string caption, CustomMessageBoxButtons buttons,
            CustomMessageBoxButton defaultButton, int timeout)
        {
            return Show(owner, text, caption, string.Empty, buttons, defaultButton, CustomMessageBoxIcon.None, timeout);
        }

        public static CustomMessageBoxResult
            Show(string text, string caption, int timeout)
        {
            return
                Show(null, text, caption, string.Empty, CustomMessageBoxButtons.OK, CustomMessageBoxButton.OK,
                     CustomMessageBoxIcon.None, timeout);
        }

        public static CustomMessageBoxResult
            Show(IWin32Window owner, string text, string caption, int timeout)
        {
            return
                Show(owner, text, caption, string.Empty, CustomMessageBoxButtons.OK, CustomMessageBoxButton.OK,
                     CustomMessageBoxIcon.None, timeout);
        }

        /// <summary>
        /// Non-empty saveResponseText turns on the save-response checkbox, and the buttons default
        /// to a single OK.
        /// </summary>
        public static CustomMessageBoxResult
            Show(IWin32Window owner, string text, string caption, string saveResponseText)
        {
            return Show(owner, text, caption, saveResponseText, CustomMessageBoxButtons.OK, CustomMessageBoxButton.OK);
        }

        public static CustomMessageBoxResult
            Show(IWin32Window owner, string text, string caption, string saveResponseText,
            CustomMessageBoxButtons buttons, CustomMessageBoxButton defaultButton)
        {
            return Show(owner, text, caption, saveResponseText, buttons, defaultButton, CustomMessageBoxIcon.None);
        }

        public static CustomMessageBoxResult
            Show(IWin32Window owner, string text, string caption, string saveResponseText,
            CustomMessageBoxButtons buttons, CustomMessageBoxButton defaultButton, CustomMessageBoxIcon icon)
        {
            return Show(owner, text, caption, saveResponseText, buttons, defaultButton, icon, 0);
        }

        /// <summary>
        /// The form is created and disposed inside the using block, so its result has to be read
        /// before the block ends.
        /// </summary>
        public static CustomMessageBoxResult
            Show(IWin32Window owner, string text, string caption, string saveResponseText,
            CustomMessageBoxButtons buttons, CustomMessageBoxButton defaultButton,
            CustomMessageBoxIcon icon, int timeOut)
        {
            using (CustomMessageBoxForm messageBoxForm = new CustomMessageBoxForm())
            {
                // Null or empty text hides the checkbox; any other text shows it and is also
                // passed on as SaveResponseText.
                messageBoxForm.ShowSaveResponseCheckBox = !string.IsNullOrEmpty(saveResponseText);
                messageBoxForm.Message = text;
                messageBoxForm.StandardIcon = icon;
                messageBoxForm.ShowInTaskbar = false;
                // Buttons are added here, in the order their style lists them, before the default
                // button is assigned.
                SetMessageBoxButtons(buttons, messageBoxForm);
                messageBoxForm.SaveResponseText = saveResponseText;
                messageBoxForm.DefaultButton = defaultButton;
                messageBoxForm.Caption = caption;
                messageBoxForm.TimeoutResult = TimeoutResult.Timeout;

                // The timeout parameter is given in seconds but the form takes milliseconds, so 5
                // becomes 5000 and 0 stays 0.
                messageBoxForm.Timeout = (int)TimeSpan.FromSeconds(timeOut).TotalMilliseconds;

                // Without an owner the dialog is shown with no parent window.
                if (owner == null)
                    messageBoxForm.ShowDialog();
                else
                    messageBoxForm.ShowDialog(owner);

                // When the form reports SaveResponse, that value is bitwise OR'd into the button
                // result. A Yes click with the box ticked therefore returns Yes | SaveResponse,
                // and callers must mask the value to test which button was pressed.
                return messageBoxForm.SaveResponse
                            ? messageBoxForm.MessageBoxResult | CustomMessageBoxResult.SaveResponse
                            : messageBoxForm.MessageBoxResult;
            }
        }

        /// <summary>
        /// Button that pairs a CustomMessageBoxButton type with the CustomMessageBoxResult it
        /// produces and an optional help text.
        /// </summary>
        public class CustomButton : Button
        {
            /// <summary>
            /// Cancel is the result only while MessageBoxResult is unset; CreateCustomButton always
            /// sets it.
            /// </summary>
            private CustomMessageBoxResult messageBoxResult = CustomMessageBoxResult.Cancel;
            private string text;
            private string toolTipText;

            public CustomMessageBoxButton ButtonType { get; set; }

            /// <summary>
            /// The new keyword hides Button.Text. Setting Text through a CustomButton reference
            /// stores the string only in this field and leaves the base Button.Text unchanged,
            /// while code typed as Button still reads the base property.
            /// </summary>
            public new string Text
            {
                get { return text; }
                set { text = value; }
            }

            public CustomMessageBoxResult MessageBoxResult
            {
                get { return messageBoxResult; }
                set { messageBoxResult = value; }
            }

            public string HelpText
            {
                get { return toolTipText; }
                set { toolTipText = value; }
            }

            /// <summary>
            /// True only for the Cancel button type, not for No or Abort.
            /// </summary>
            public bool IsCancelButton
            {
                get { return this.ButtonType == CustomMessageBoxButton.Cancel; }
            }
        }

        /// <summary>
        /// Derives the result from the button's enum name, so Retry parses to
        /// CustomMessageBoxResult.Retry. Every CustomMessageBoxButton member used here needs a
        /// result member of the same name, or Enum.Parse throws ArgumentException. The name also
        /// becomes the button text, such as "OK" or "Rollback".
        /// </summary>
        private static CustomButton CreateCustomButton(CustomMessageBoxButton type)
        {
            string buttonName = type.ToString();
            CustomButton button = new CustomButton {MessageBoxResult = (CustomMessageBoxResult)Enum.Parse(typeof(CustomMessageBoxResult), buttonName), Text = buttonName, ButtonType = type};

            return button;
        }

        /// <summary>
        /// Adds the buttons for a style in the order listed in each case; a style matched by no
        /// case adds no buttons.
        /// </summary>
        private static void SetMessageBoxButtons(CustomMessageBoxButtons style, CustomMessageBoxForm form)
        {
            switch (style)
            {
                case CustomMessageBoxButtons.OK:
                    form.Buttons.Add(CreateCustomButton(CustomMessageBoxButton.OK));
                    break;
                case CustomMessageBoxButtons.AbortRetryIgnore:
                    form.Buttons.Add(CreateCustomButton(CustomMessageBoxButton.Abort));
                    form.Buttons.Add(CreateCustomButton(CustomMessageBoxButton.Retry));
                    form.Buttons.Add(CreateCustomButton(CustomMessageBoxButton.Ignore));
                    break;
                case CustomMessageBoxButtons.OKCancel:
                    form.Buttons.Add(CreateCustomButton(CustomMessageBoxButton.OK));
                    form.Buttons.Add(CreateCustomButton(CustomMessageBoxButton.Cancel));
                    break;
                case CustomMessageBoxButtons.RetryCancel:
                    form.Buttons.Add(CreateCustomButton(CustomMessageBoxButton.Retry));
                    form.Buttons.Add(CreateCustomButton(CustomMessageBoxButton.Cancel));
                    break;
                case CustomMessageBoxButtons.YesNo:
                    form.Buttons.Add(CreateCustomButton(CustomMessageBoxButton.Yes));
                    form.Buttons.Add(CreateCustomButton(CustomMessageBoxButton.No));
                    break;
                case CustomMessageBoxButtons.YesNoCancel:
                    form.Buttons.Add(CreateCustomButton(CustomMessageBoxButton.Yes));
                    form.Buttons.Add(CreateCustomButton(CustomMessageBoxButton.No));
                    form.Buttons.Add(CreateCustomButton(CustomMessageBoxButton.Cancel));
                    break;
                case CustomMessageBoxButtons.CommitRollback:
                    form.Buttons.Add(CreateCustomButton(CustomMessageBoxButton.Commit));
                    form.Buttons.Add(CreateCustomButton(CustomMessageBoxButton.Rollback));
                    break;
            }
        }
    }
}
