/*
 * Hosts a single control inside a borderless drop-down, keeping the two the same size and giving
 * the drop-down the control's shape. The constructor wraps the control in a ToolStripControlHost
 * and pins its size. The drop-down then follows the control's region changes and its disposal
 * through event handlers. Opening refreshes the region and is cancelled once the control is gone.
 * Showing is either at a point or below an area of another control, shifted to stay on the
 * screen's working area.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

[ToolboxItem(false)]
public class ControlHostDropDown : ToolStripDropDown
{
	private Control hostControl;
	private IContainer components;
	private bool focusOnOpen = true;

	public ControlHostDropDown(Control control)
	{
		if (control == null)
			throw new ArgumentNullException("View");

		hostControl = control;
		components = new Container();
		// Auto-sizing is switched off so the drop-down keeps the hosted control's exact size
		// rather than measuring its item.
		AutoSize = false;
		ToolStripControlHost toolStripControlHost = new ToolStripControlHost(control);
		Padding = new Padding(0);
		Margin = new Padding(0);
		toolStripControlHost.Padding = new Padding(0);
		toolStripControlHost.Margin = new Padding(0);
		// Equal minimum and maximum sizes lock the control at its current size, so only
		// OnSizeChanged can change it later.
		control.MinimumSize = control.Size;
		control.MaximumSize = control.Size;
		Size = control.Size;
		control.Location = Point.Empty;
		Items.Add(toolStripControlHost);
		// The drop-down stays tied to the control for life: when the control is disposed, the
		// drop-down disposes itself.
		control.Disposed += OnHostControlDisposed;
		control.RegionChanged += OnHostControlRegionChanged;
		UpdateRegion();
	}


	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
			components.Dispose();

		base.Dispose(disposing);
	}


	public Control HostControl
	{
		get
		{
			return hostControl;
		}
	}


	public bool FocusOnOpen
	{
		get
		{
			return focusOnOpen;
		}
		set
		{
			focusOnOpen = value;
		}
	}


	protected override void OnOpened(EventArgs e)
	{
		if (focusOnOpen)
			hostControl.Focus();

		base.OnOpened(e);
	}


	protected override void OnOpening(CancelEventArgs e)
	{
		// A disposed host cannot be shown, so opening is cancelled instead of displaying an empty
		// or broken drop-down.
		if (hostControl.IsDisposed || hostControl.Disposing)
		{
			e.Cancel = true;
			return;
		}

		UpdateRegion();
		base.OnOpening(e);
	}


	protected override void OnSizeChanged(EventArgs e)
	{
		// Minimum and maximum are set to the new size along with Size, so the hosted control
		// always matches the drop-down and stays at its top-left corner.
		hostControl.MinimumSize = Size;
		hostControl.MaximumSize = Size;
		hostControl.Size = Size;
		hostControl.Location = Point.Empty;
		base.OnSizeChanged(e);
	}


	public void ShowBelowControl(Control control)
	{
		if (control == null)
			throw new ArgumentNullException("Control");

		ShowBelowArea(control, control.ClientRectangle);
	}


	public void ShowBelowArea(Control control, Rectangle area)
	{
		if (control == null)
			throw new ArgumentNullException("Control");

		Point point = control.PointToScreen(new Point(area.Left, area.Top + area.Height));
		Rectangle workingArea = Screen.FromControl(control).WorkingArea;
		// For example, with a drop-down 200 wide, a point at X 1800 and a working area ending at
		// 1920, 1800 + 200 > 1920, so X becomes 1720.
		if (point.X + Size.Width > workingArea.Left + workingArea.Width)
			point.X = workingArea.Left + workingArea.Width - Size.Width;

		// On a bottom overflow the point moves up by the drop-down's height plus the area's
		// height, so the drop-down sits just above the area instead.
		if (point.Y + Size.Height > workingArea.Top + workingArea.Height)
			point.Y -= Size.Height + area.Height;

		point = control.PointToClient(point);
		Show(control, point, ToolStripDropDownDirection.BelowRight);
	}


	public void ShowAt(Control control, Point location)
	{
		Show(control, location, ToolStripDropDownDirection.Default);
	}


	protected void UpdateRegion()
	{
		if (Region != null)
		{
			// The old region is detached before it is disposed, so the drop-down never holds a
			// disposed region.
			Region region = Region;
			Region = null;
			region.Dispose();
		}

		if (hostControl.Region != null)
			Region = hostControl.Region.Clone();
	}


	protected override void OnClosing(ToolStripDropDownClosingEventArgs e)
	{
		Microsoft.VisualBasic.Devices.Keyboard keyboard = new Microsoft.VisualBasic.Devices.Keyboard();
		// Closing is refused while Alt is held down.
		e.Cancel = keyboard.AltKeyDown;
		base.OnClosing(e);
	}


	private void OnHostControlDisposed(object sender, EventArgs e)
	{
		Dispose();
	}


	private void OnHostControlRegionChanged(object sender, EventArgs e)
	{
		UpdateRegion();
	}
}
