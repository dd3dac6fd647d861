/*
 * Provides a base dialog form with a bottom-docked panel holding OK, Cancel and Apply buttons,
 * whose visibility is switched by the Show properties. Changing one of these properties
 * invalidates the form. Each paint then runs RenderButtons, which lays the visible buttons out
 * from the right edge of the panel and centers them vertically. A click records which button was
 * pressed in three shared flags, and when the form closes those flags decide whether DialogResult
 * becomes OK or Cancel.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace CustomForms
{
    public class CustomInputForm : PersistStateForm
    {
        /// <summary>
        /// At most one of these is true, because each click handler sets its own flag and clears
        /// the other two; all stay false until a button is clicked.
        /// </summary>
        private bool okClicked, cancelClicked, applyClicked;
        /// <summary>
        /// All three buttons start visible, matching the DefaultValue(true) attributes on the Show
        /// properties.
        /// </summary>
        private bool showCancel = true, showOk = true, showApply = true;

        #region control declarations
        protected System.Windows.Forms.Panel buttonPanel;
        protected ActionButton cancelActiveButton, okActiveButton, applyActiveButton;
        protected System.ComponentModel.IContainer components = null;
        #endregion

        public CustomInputForm()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Browsable(false) keeps this run-time click state out of the designer's property grid.
        /// </summary>
        [Browsable(false)]
        public bool ApplyClicked { get { return this.applyClicked; } }

        [Browsable(false)]
        public bool CancelClicked { get { return this.cancelClicked; } }

        [Browsable(false)]
        public bool OkClicked { get { return this.okClicked; } }

        [Description("Gets or sets a value indicating whether to show apply button.")]
        [DefaultValue(true)]
        public bool ShowApply
        {
            get { return this.showApply; }
            set
            {
                // Only a real change invalidates the form, so assigning the same value triggers no
                // repaint or relayout; the other two Show setters follow the same rule.
                if (this.showApply != value)
                {
                    this.showApply = value;
                    this.Invalidate();
                }
            }
        }

        [DefaultValue(true)]
        [Description("Gets or sets a value indicating whether to show cancel button.")]
        public bool ShowCancel
        {
            get { return this.showCancel; }
            set
            {
                if (this.showCancel != value)
                {
                    this.showCancel = value;
                    this.Invalidate();
                }
            }
        }

        [Description("Gets or sets a value indicating whether to show ok button.")]
        [DefaultValue(true)]
        public bool ShowOk
        {
            get { return this.showOk; }
            set
            {
                if (this.showOk != value)
                {
                    this.showOk = value;
                    this.Invalidate();
                }
            }
        }

        #region base implementations
        /// <summary>
        /// Button layout is recomputed on every paint, after the base painting, which is how a Show
        /// property change takes effect once its setter calls Invalidate.
        /// </summary>
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            base.OnPaint(e);
            this.RenderButtons();
        }

        private void RenderButtons()
        {
            // The whole panel is hidden only when all three buttons are hidden, so an empty button
            // row is never shown.
            if (this.ShowOk || this.ShowApply || this.ShowCancel)
                this.buttonPanel.Visible = true;
            else
                this.buttonPanel.Visible = false;

            // Apply is the rightmost button and sits against the panel's right edge. With a panel
            // width of 271, a button width of 75 and a right margin of 3, its Left becomes 271 -
            // 75 - 3 = 193.
            this.applyActiveButton.Visible = this.showApply;
            if (this.showApply)
            {
                PerfectRightButtonFactor(this.buttonPanel.Width, this.applyActiveButton);

                CenterYButtonFactor(this.buttonPanel.Height, this.applyActiveButton);
            }

            this.cancelActiveButton.Visible = this.showCancel;
            if (this.showCancel)
            {
                // Cancel sits left of Apply when Apply is shown, which continues the example as
                // 193 - 75 - 3 = 115; otherwise Cancel moves to the right edge.
                if (this.showApply)
                    PerfectRightButtonFactor(this.applyActiveButton.Left, this.cancelActiveButton);
                else
                    PerfectRightButtonFactor(this.buttonPanel.Width, this.cancelActiveButton);

                CenterYButtonFactor(this.buttonPanel.Height, this.cancelActiveButton);
            }

            this.okActiveButton.Visible = this.showOk;
            if (showOk)
            {
                // OK takes the leftmost slot: left of Cancel when Cancel is shown, else left of
                // Apply, else at the right edge when it is the only button.
                if (this.showCancel)
                    PerfectRightButtonFactor(this.cancelActiveButton.Left, this.okActiveButton);
                else if (!this.showApply)
                    PerfectRightButtonFactor(this.buttonPanel.Width, this.okActiveButton);
                else
                    PerfectRightButtonFactor(this.applyActiveButton.Left, this.okActiveButton);

                CenterYButtonFactor(this.buttonPanel.Height, this.okActiveButton);
            }
        }

        /// <summary>
        /// Places a button so that its right side plus its right margin ends at parent, which is
        /// either the panel width or the Left of the button to its right.
        /// </summary>
        private static void PerfectRightButtonFactor(int parent, ActionButton control)
        {
            control.Left = parent - control.Width - control.Margin.Right;
        }

        /// <summary>
        /// With a panel height of 30 and a button height of 23 the result is 15 - 11.5 = 3.5, which
        /// the cast truncates to 3.
        /// </summary>
        private static void CenterYButtonFactor(int parent, ActionButton control)
        {
            control.Top = (int)(parent * 0.5 - control.Height * 0.5);
        }

        /// <summary>
        /// The click handlers only record the choice; OnFormClosing reads the flags later.
        /// </summary>
        private void okActiveButton_Click(object sender, System.EventArgs e)
        {
            this.okClicked = true;
            this.cancelClicked = false;
            this.applyClicked = false;
        }

        private void cancelActiveButton_Click(object sender, System.EventArgs e)
        {
            this.okClicked = false;
            this.cancelClicked = true;
            this.applyClicked = false;
        }

        private void applyActiveButton_Click(object sender, System.EventArgs e)
        {
            this.okClicked = false;
            this.cancelClicked = false;
            this.applyClicked = true;
        }

        /// <summary>
        /// An OK or Cancel click sets DialogResult just before closing; after an Apply click, or
        /// with no click at all, DialogResult keeps whatever value it already had.
        /// </summary>
        protected override void OnFormClosing(System.Windows.Forms.FormClosingEventArgs e)
        {
            if (this.okClicked)
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
            else if (this.cancelClicked)
                this.DialogResult = System.Windows.Forms.DialogResult.Cancel;

            base.OnFormClosing(e);
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
        }

        /// <summary>
        /// InitializeComponent here never assigns components, so it stays null unless a derived
        /// form sets it, and it is disposed only when disposing is true.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }
        #endregion

        #region component design
        /// <summary>
        /// These Location values are only starting positions; RenderButtons overwrites Left and Top
        /// of each visible button on every paint.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonPanel = new System.Windows.Forms.Panel();
            this.okActiveButton = new ActionButton();
            this.cancelActiveButton = new ActionButton();
            this.applyActiveButton = new ActionButton();
            this.buttonPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonPanel
            // 
            this.buttonPanel.Controls.Add(this.cancelActiveButton);
            this.buttonPanel.Controls.Add(this.okActiveButton);
            this.buttonPanel.Controls.Add(this.applyActiveButton);
            this.buttonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.buttonPanel.Location = new System.Drawing.Point(0, 186);
            this.buttonPanel.Name = "buttonPanel";
            this.buttonPanel.Size = new System.Drawing.Size(271, 30);
            this.buttonPanel.TabIndex = 1;
            // 
            // okActiveButton
            // 
            this.okActiveButton.Highlighted = false;
            this.okActiveButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.okActiveButton.Location = new System.Drawing.Point(31, 4);
            this.okActiveButton.Name = "okActiveButton";
            this.okActiveButton.Size = new System.Drawing.Size(75, 23);
            this.okActiveButton.TabIndex = 0;
            this.okActiveButton.Text = "&OK";
            this.okActiveButton.UseVisualStyleBackColor = true;
            this.okActiveButton.Click += new System.EventHandler(this.okActiveButton_Click);
            // 
            // cancelActiveButton
            // 
            this.cancelActiveButton.Highlighted = false;
            this.cancelActiveButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelActiveButton.Location = new System.Drawing.Point(112, 4);
            this.cancelActiveButton.Name = "cancelActiveButton";
            this.cancelActiveButton.Size = new System.Drawing.Size(75, 23);
            this.cancelActiveButton.TabIndex = 0;
            this.cancelActiveButton.Text = "&Cancel";
            this.cancelActiveButton.UseVisualStyleBackColor = true;
            this.cancelActiveButton.Click += new System.EventHandler(this.cancelActiveButton_Click);
            // 
            // applyActiveButton
            // 
            this.applyActiveButton.Highlighted = false;
            this.applyActiveButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.applyActiveButton.Location = new System.Drawing.Point(193, 4);
            this.applyActiveButton.Name = "applyActiveButton";
            this.applyActiveButton.Size = new System.Drawing.Size(75, 23);
            this.applyActiveButton.TabIndex = 0;
            this.applyActiveButton.Text = "Apply";
            this.applyActiveButton.UseVisualStyleBackColor = true;
            this.applyActiveButton.Click += new System.EventHandler(this.applyActiveButton_Click);
            // 
            // CustomInputForm
            // 
            this.ClientSize = new System.Drawing.Size(271, 216);
            this.Controls.Add(this.buttonPanel);
            this.Name = "CustomInputForm";
            this.Text = "CustomInputForm";
            this.buttonPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
