using System.Windows.Forms;     // For Control class.
using System;
using System.ComponentModel;    // For ToolboxItem attribute.
using System.Drawing;           // For Rectangle parameter.

/// <summary>This class is used to represent a DropDown list of any control or
/// group of controls. The DropDown pops up the hosted control and remains
/// visible until the user activates a control outside of it.</summary>
[ToolboxItem(false)]
public class HostDropDown : ToolStripDropDown
{
	private Control _Control;
	private System.ComponentModel.IContainer components;
	private bool _AutoFocus = true;

	/// <summary>Creates a new instance of the HostDropDown class, that makes it
	/// possible to pop-up any Control.</summary>
	/// <param name="control">Is the Control which to show, as a DropDown menu.
	/// <see cref="Control"/></param>
	public HostDropDown(Control control)
	{
		if (control == null) {
			throw new System.ArgumentNullException(StringTable.GetText2(3589));
		}

		if (components == null) {
			components = new System.ComponentModel.Container();
		}

		_Control = control;

		//This Control
		// With AutoSize off, the drop-down keeps the size set here instead of sizing itself from
		// its item; it is off before the padding is set, which would size it too.
		this.AutoSize = false;
		this.Padding = new Padding(0);

		//toolstripControlHost1
		var toolstripControlHost1 = new System.Windows.Forms.ToolStripControlHost(control);

		//Control
		control.MaximumSize = control.Size;
		// Pinning the minimum and maximum to the current size keeps the host from resizing the
		// control. The drop-down takes the same size below.
		control.MinimumSize = control.Size;

		//toolstripControlHost1
		toolstripControlHost1.Padding = new Padding(0);

		//This Control
		this.Items.Add(toolstripControlHost1);
		this.Margin = new Padding(0);

		//This Control
		this.Size = control.Size;
		control.Location = Point.Empty;
		toolstripControlHost1.Margin = new Padding(0);

		//Event handlers
		control.Disposed += Control_Disposed;
		// When the hosted control is disposed, the drop-down disposes itself. Region changes on
		// the control are copied to the drop-down.
		control.RegionChanged += Control_RegionChanged;
		this.UpdateRegion();
		return;
	}

	/// <summary>Disposes the component container when disposing.</summary>
	/// <param name="disposing">Indicates whether managed resources
	/// should be disposed.</param>
	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null) {
			components.Dispose();
		}

		base.Dispose(disposing);
	}

	/// <summary>
	/// Gets the control which is dropped down.
	/// </summary>
	public Control OwnerControl {
		get { return _Control; }
	}

	/// <summary>
	/// Gets or sets a value that indicates whether the embedded control takes focus
	/// when the DropDown is opened.
	/// </summary>
	/// <value>Presents <c>True</c> if the control shoud take focus, otherwise
	/// <c>False</c>.</value>
	public bool FocusOnOpen {
		get { return _AutoFocus; }
		set { _AutoFocus = value; }
	}

	protected override void OnOpened(EventArgs e)
	{
		if (_AutoFocus) {
			_Control.Focus();
		}

		base.OnOpened(e);
	}

	protected override void OnOpening(System.ComponentModel.CancelEventArgs e)
	{
		// A disposed hosted control cannot be shown, so opening is cancelled instead.
		if (_Control.IsDisposed || _Control.Disposing) {
			e.Cancel = true;
			return;
		}

		UpdateRegion();
		base.OnOpening(e);
	}

	protected override void OnSizeChanged(EventArgs e)
	{
		// The limits are set before Size so the new size is not clamped by the old ones. The
		// control always fills the drop-down.
		_Control.MinimumSize = this.Size;
		_Control.MaximumSize = this.Size;
		_Control.Size = this.Size;
		_Control.Location = Point.Empty;
		base.OnSizeChanged(e);
	}

	public void ShowForControl(Control control)
	{
		if (control == null) {
			throw new System.ArgumentNullException(StringTable.GetText2(3597));
		}

		ShowBelowArea(control, control.ClientRectangle);
	}

	public void ShowBelowArea(Control control, Rectangle dropDownArea)
	{
		Rectangle screenBounds = default(Rectangle);
		if (control == null) {
			throw new System.ArgumentNullException(StringTable.GetText2(3597));
		}

		// The starting point is the bottom-left corner of the area, in screen coordinates.
		Point screenPoint = control.PointToScreen(new Point(dropDownArea.Left, dropDownArea.Top + dropDownArea.Height));
		// Resize the DropDown to keep it in the visible area of the current monitor.
		screenBounds = System.Windows.Forms.Screen.FromControl(control).WorkingArea;

		// Horizontal position.
		if (screenPoint.X + this.Size.Width > screenBounds.Left + screenBounds.Width) {
			// Shifts left to stay on screen. For example, with a working area of 0..1920, X of
			// 1800 and width of 300, 2100 > 1920, so X becomes 1620.
			screenPoint.X = screenBounds.Left + screenBounds.Width - this.Size.Width;
		}

		// Vertical position
		if (screenPoint.Y + this.Size.Height > screenBounds.Top + screenBounds.Height) {
			// Flips above the area. For example, an area top of 500 and height of 20 give Y 520.
			// With a drop-down height of 300 and a screen bottom of 780, Y becomes 200, so the
			// drop-down ends at the area's top.
			screenPoint.Y = screenPoint.Y - this.Size.Height - dropDownArea.Height;
		}

		//Convert the screenlocation back to a client location and show the dropdown
		screenPoint = control.PointToClient(screenPoint);
		// Show takes a point relative to control.
		Show(control, screenPoint, ToolStripDropDownDirection.BelowRight);
	}

	public void ShowAtPoint(Control control, Point drawPoint)
	{
		Show(control, drawPoint, ToolStripDropDownDirection.Default);
	}

	protected void UpdateRegion()
	{
		// Clear the current region of the popup.
		if (Region != null) {
			// The old region is disposed before it is replaced. The control's region is cloned so
			// that each side owns and disposes its own.
			Region currentRegion = Region;
			currentRegion.Dispose();
			Region = null;
		}

		// Take over the region of the hosted control.
		if (_Control.Region != null) {
			Region = _Control.Region.Clone();
		}
	}

	protected override void OnClosing(System.Windows.Forms.ToolStripDropDownClosingEventArgs e)
	{
		//You can keep the popup visible by finding out if the Alt key was
		//pressed when the popup closes.
		Microsoft.VisualBasic.Devices.Keyboard k = new Microsoft.VisualBasic.Devices.Keyboard();

		// The drop-down stays open while Alt is held.
		e.Cancel = k.AltKeyDown;

		base.OnClosing(e);
	}

	private void Control_Disposed(object sender, System.EventArgs e)
	{
		this.Dispose();
	}

	private void Control_RegionChanged(object sender, System.EventArgs e)
	{
		this.UpdateRegion();
	}
}
