/*
 * Provides a base input form with a bottom-docked panel holding OK, Cancel and Apply buttons, each
 * of which can be hidden. Changing a ShowOk, ShowCancel or ShowApply flag invalidates the form,
 * and the next OnPaint calls RefreshState to set which buttons are visible and lay them out from
 * the right edge. Each click handler records which button was pressed last, and OnFormClosing
 * turns an OK or Cancel press into the form's DialogResult.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CustomForms
{
	public class CustomInputForm : PersistStateForm
	{
		private IContainer components;

		protected ActionButton cancelActiveButton;

        protected ActionButton okActiveButton;

        protected ActionButton applyActiveButton;

		protected Panel buttonPanel;

		/// <summary>
		/// Only one of the three click flags is true at a time, because each click handler sets its
		/// own flag and clears the other two.
		/// </summary>
		private bool okClicked;

		private bool cancelClicked;

		private bool applyClicked;

		private bool showOk = true;

		private bool showCancel = true;

		private bool showApply = true;

		public CustomInputForm()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// Disposes the designer container only when called from Dispose(), not from the finalizer,
		/// then lets the base form release its own resources.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the panel and buttons. The fixed Locations set here are replaced by RefreshState
		/// on the first paint.
		/// </summary>
		private void InitializeComponent()
		{
			this.cancelActiveButton = new ActionButton();
			this.okActiveButton = new ActionButton();
			this.applyActiveButton = new ActionButton();
			this.buttonPanel = new Panel();
			this.buttonPanel.SuspendLayout();
			this.SuspendLayout();
			this.cancelActiveButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.cancelActiveButton.Highlighted = false;
			this.cancelActiveButton.Location = new System.Drawing.Point(112, 4);
			this.cancelActiveButton.Name = "cancelActiveButton";
			this.cancelActiveButton.Size = new System.Drawing.Size(75, 23);
			this.cancelActiveButton.TabIndex = 0;
			this.cancelActiveButton.Text = (StringTable.GetText2(4505));
			this.cancelActiveButton.UseVisualStyleBackColor = true;
			this.cancelActiveButton.Click += new EventHandler(this.CancelClick);
			this.okActiveButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.okActiveButton.Highlighted = false;
			this.okActiveButton.Location = new System.Drawing.Point(31, 4);
			this.okActiveButton.Name = "okActiveButton";
			this.okActiveButton.Size = new System.Drawing.Size(75, 23);
			this.okActiveButton.TabIndex = 0;
			this.okActiveButton.Text = (StringTable.GetText2(4528));
			this.okActiveButton.UseVisualStyleBackColor = true;
			this.okActiveButton.Click += new EventHandler(this.OkClick);
			this.applyActiveButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.applyActiveButton.Highlighted = false;
			this.applyActiveButton.Location = new System.Drawing.Point(193, 4);
			this.applyActiveButton.Name = "applyActiveButton";
			this.applyActiveButton.Size = new System.Drawing.Size(75, 23);
			this.applyActiveButton.TabIndex = 0;
			this.applyActiveButton.Text = (StringTable.GetText2(4550));
			this.applyActiveButton.UseVisualStyleBackColor = true;
			this.applyActiveButton.Click += new EventHandler(this.ApplyClick);
			this.buttonPanel.Controls.Add(this.applyActiveButton);
			this.buttonPanel.Controls.Add(this.okActiveButton);
			this.buttonPanel.Controls.Add(this.cancelActiveButton);
			this.buttonPanel.Dock = DockStyle.Bottom;
			this.buttonPanel.Location = new System.Drawing.Point(0, 186);
			this.buttonPanel.Name = "buttonPanel";
			this.buttonPanel.Size = new System.Drawing.Size(271, 30);
			this.buttonPanel.TabIndex = 1;
			this.ClientSize = new System.Drawing.Size(271, 216);
			this.Controls.Add(this.buttonPanel);
			this.Name = "CustomInputForm";
			this.Text = (StringTable.GetText2(4585));
			this.buttonPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Hidden from the designer's property grid because it only has meaning at run time, after
		/// a click.
		/// </summary>
		[Browsable(false)]
		public bool ApplyClicked
		{
			get
			{
				return this.applyClicked;
			}
		}

		[Browsable(false)]
		public bool CancelClicked
		{
			get
			{
				return this.cancelClicked;
			}
		}

		[Browsable(false)]
		public bool OkClicked
		{
			get
			{
				return this.okClicked;
			}
		}

		/// <summary>
		/// Setting a new value only marks the form for repaint; the layout itself changes in
		/// RefreshState during OnPaint.
		/// </summary>
		[Description("Gets or sets a value indicating whether to show apply button."), DefaultValue(true)]
		public bool ShowApply
		{
			get
			{
				return this.showApply;
			}
			set
			{
				if (this.showApply != value)
				{
					this.showApply = value;
					this.Invalidate();
				}
			}
		}

		[Description("Gets or sets a value indicating whether to show cancel button."), DefaultValue(true)]
		public bool ShowCancel
		{
			get
			{
				return this.showCancel;
			}
			set
			{
				if (this.showCancel != value)
				{
					this.showCancel = value;
					this.Invalidate();
				}
			}
		}

		[Description("Gets or sets a value indicating whether to show ok button."), DefaultValue(true)]
		public bool ShowOk
		{
			get
			{
				return this.showOk;
			}
			set
			{
				if (this.showOk != value)
				{
					this.showOk = value;
					this.Invalidate();
				}
			}
		}

		/// <summary>
		/// Layout runs on every paint, so visibility and positions follow the current flags and the
		/// current panel size after a resize.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			this.RefreshState();
		}

		/// <summary>
		/// Places the visible buttons right to left in the order Apply, Cancel, OK, closing the gap
		/// left by any hidden button.
		/// </summary>
		private void RefreshState()
		{
			// When all three flags are off, the whole panel is hidden, not just the buttons.
			if (this.ShowOk || this.ShowApply || this.ShowCancel)
			{
				this.buttonPanel.Visible = true;
			}
			else
			{
				this.buttonPanel.Visible = false;
			}
			this.applyActiveButton.Visible = this.showApply;
			this.cancelActiveButton.Visible = this.showCancel;
			this.okActiveButton.Visible = this.showOk;
			if (this.showApply)
			{
				CenterVertically(this.buttonPanel.Height, this.applyActiveButton);
				PlaceLeftOf(this.buttonPanel.Width, this.applyActiveButton);
			}
			// The Apply block must run before this one, because Cancel is placed against Apply's
			// already updated Left.
			if (this.showCancel)
			{
				if (this.showApply)
				{
					PlaceLeftOf(this.applyActiveButton.Left, this.cancelActiveButton);
				}
				else
				{
					PlaceLeftOf(this.buttonPanel.Width, this.cancelActiveButton);
				}
				CenterVertically(this.buttonPanel.Height, this.cancelActiveButton);
			}
			// OK is placed against the nearest visible button to its right, or against the panel's
			// right edge when it is the only one shown.
			if (this.showOk)
			{
				if (this.showCancel)
				{
					PlaceLeftOf(this.cancelActiveButton.Left, this.okActiveButton);
				}
				else
				{
					if (this.showApply)
					{
						PlaceLeftOf(this.applyActiveButton.Left, this.okActiveButton);
					}
					else
					{
						PlaceLeftOf(this.buttonPanel.Width, this.okActiveButton);
					}
				}
				CenterVertically(this.buttonPanel.Height, this.okActiveButton);
			}
		}

		/// <summary>
		/// Puts the button's right side, less its right margin, at the given x. For example, with
		/// right 271, width 75 and a margin of 3, Left becomes 193.
		/// </summary>
		private static void PlaceLeftOf(int right, ActionButton button)
		{
			button.Left = right - button.Width - button.Margin.Right;
		}

		/// <summary>
		/// Centres the button in the given height and truncates toward zero. For example, with
		/// height 30 and button height 23, 15 minus 11.5 gives 3.5, so Top becomes 3.
		/// </summary>
		private static void CenterVertically(int height, ActionButton button)
		{
			button.Top = (int)(height / 2.0 - button.Height / 2.0);
		}

		private void OkClick(object sender, EventArgs e)
		{
			this.okClicked = true;
			this.applyClicked = false;
			this.cancelClicked = false;
		}

		private void CancelClick(object sender, EventArgs e)
		{
			this.okClicked = false;
			this.applyClicked = false;
			this.cancelClicked = true;
		}

		private void ApplyClick(object sender, EventArgs e)
		{
			this.okClicked = false;
			this.applyClicked = true;
			this.cancelClicked = false;
		}

		/// <summary>
		/// Apply does not set DialogResult here, so after an Apply press the result stays as it was
		/// before closing.
		/// </summary>
		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			if (this.okClicked)
			{
				this.DialogResult = DialogResult.OK;
			}
			else if (this.cancelClicked)
			{
				this.DialogResult = DialogResult.Cancel;
			}
			base.OnFormClosing(e);
		}

		protected override void OnCreateControl()
		{
			base.OnCreateControl();
		}
	}
}
