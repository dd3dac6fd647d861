/*
 * Hosts itself as a popup panel with a 19-pixel title bar along its top edge and a 19x19 close
 * button at the bar's right end. WireDropDownEvents creates the HostDropDown and forwards its
 * Opened and Closed events as DropDownOpened and DropDownClosed. That host must exist before
 * ShowDropDown, a close click or a drag, since all three use m_dockContainer. Dragging the bar
 * with the left button moves the popup, and clicking the close button closes it. The mouse
 * handlers share m_mouseLocation with the button's paint handler. When AppSettings.twv is true, no
 * host is created and both paint handlers draw nothing.
 */
#region ClientCode
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Runtime.InteropServices.Expando;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Design;

[DesignerCategory("Component")]
public class CloseIconControl : UserControl
{
    /// <summary>
    /// Last mouse state of the close button; painting draws only Outside as the resting gradient,
    /// Pressed as a light tint, and Inside or Released as a dark tint.
    /// </summary>
    internal enum MouseLocation
    { 
        Inside = 0,
        Outside = 1,
        Pressed = 2,
        Released = 3
    }

    /// <summary>
    /// These keys index the inherited Events list, so a handler is stored only once something
    /// subscribes; each key matches by object identity.
    /// </summary>
    private static readonly object EventClose = new object();
    private static readonly object EventOpened = new object();

    private bool m_showCloseButton = true;
    private MouseLocation m_mouseLocation = MouseLocation.Outside;

    /// <summary>
    /// Null until WireDropDownEvents creates it or a caller assigns it through DropDown.
    /// </summary>
    private HostDropDown m_dockContainer;

    /// <summary>
    /// Holds the negated cursor offset inside the bar at the moment of a left press.
    /// </summary>
    private System.Drawing.Point m_mouseDownPosition;
    private bool m_mouseDown;

    private System.ComponentModel.IContainer components;

    private ContainerPanel m_resizeBarControl;
    private ContainerPanel m_closeButton;

    public CloseIconControl()
    {
        InitializeComponent();
    }        
    


    [DefaultValue(true), Description("Show the Close(X) Icon.")]
    public bool ShowCloseIcon
    {
        get
        {
            return m_showCloseButton;
        }
        set
        {
            m_showCloseButton = value;

            // This setter uses m_closeButton, which exists because the constructor runs
            // InitializeComponent first.
            m_closeButton.Visible = m_showCloseButton;
        }
    }



    /// <summary>
    /// The DropDownClosed event happens after the drop-down 
    /// is closed by the close icon or just calling Close method.
    /// </summary>
    public event EventHandler DropDownClosed
    {
        add
        {
            this.Events.AddHandler(EventClose, value);
        }
        remove
        {
            this.Events.RemoveHandler(EventClose, value);
        }
    }

    /// <summary>
    /// The DropDownOpened event happens after the drop-down 
    /// is shown, such as by calling ShowDropDown.
    /// </summary>
    public event EventHandler DropDownOpened
    {
        add
        {
            this.Events.AddHandler(EventOpened, value);
        }
        remove
        {
            this.Events.RemoveHandler(EventOpened, value);
        }
    }


    private void m_dockContainer_Opened(object sender, EventArgs e)
    {
        OnOpened(e);
    }

    /// <summary>
    /// The close reason in ToolStripDropDownClosedEventArgs is dropped; subscribers receive
    /// EventArgs.Empty.
    /// </summary>
    private void m_dockContainer_Closed(object sender, ToolStripDropDownClosedEventArgs e)
    {
        OnClosed(EventArgs.Empty);
    }

    /// <summary>
    /// Access the internal drop-down host.
    /// </summary>
    [Browsable(false)]
    public HostDropDown DropDown
    {
        get
        {
            return m_dockContainer;
        }
        set
        {
            m_dockContainer = value;
        }
    }

    /// <summary>
    /// Initialize drop-down host
    /// </summary>
    protected void WireDropDownEvents()
    {
        // When twv is true, no host is created and no events are wired, so DropDown stays as
        // assigned or null.
        if (!AppSettings.twv)
        {
            //  Create drop-down host
            m_dockContainer = new HostDropDown(this);
            m_dockContainer.Closed += new ToolStripDropDownClosedEventHandler(m_dockContainer_Closed);
            m_dockContainer.Opened += new EventHandler(m_dockContainer_Opened);
        }
    }

    /// <summary>
    /// Fire OpennedEvent
    /// </summary>
    /// <param name="e"></param>
    protected virtual void OnOpened(EventArgs e)
    {
        // The handler is copied to a local before the null check, so it is invoked only if
        // non-null at the moment of the check.
        EventHandler openedEvent = (EventHandler)this.Events[EventOpened];
        if (openedEvent != null)
            openedEvent(this, e);
    }

    /// <summary>
    /// Fire ClosedEvent
    /// </summary>
    /// <param name="e"></param>
    protected virtual void OnClosed(EventArgs e)
    {
        EventHandler closeEvent = (EventHandler)this.Events[EventClose];
        if (closeEvent != null)
            closeEvent(this, e);
    }


    /// <summary>
    /// Show this Container as a popup panel relative to a control.
    /// </summary>
    /// <param name="control"></param>
    public void ShowDropDown(Control control)
    {
        // Both overloads hand placement to the host, so they need m_dockContainer to be set.
        m_dockContainer.ShowForControl(control);
    }

    /// <summary>
    /// Show this Container as a popup panel with a point.
    /// </summary>
    /// <param name="control"></param>
    /// <param name="point"></param> 
    public void ShowDropDown(Control control, Point point)
    {
        m_dockContainer.ShowAtPoint(control, point);
    }

    private void m_closeButton_MouseEnter(object sender, EventArgs e)
    {
        m_mouseLocation = MouseLocation.Inside;
        // Invalidate queues a repaint, and m_closeButton_Paint reads the new m_mouseLocation.
        m_closeButton.Invalidate();
    }

    private void m_closeButton_MouseLeave(object sender, EventArgs e)
    {
        m_mouseLocation = MouseLocation.Outside;
        m_closeButton.Invalidate();
    }

    private void m_closeButton_MouseDown(object sender, MouseEventArgs e)
    {
        m_mouseLocation = MouseLocation.Pressed;
        m_closeButton.Invalidate();
    }

    private void m_closeButton_MouseUp(object sender, MouseEventArgs e)
    {
        // Released draws like Inside until MouseLeave sets the state back to Outside.
        m_mouseLocation = MouseLocation.Released;
        m_closeButton.Invalidate();
    }

    private void m_closeButton_Click(object sender, EventArgs e)
    {
        // Closing goes through the host, so DropDownClosed comes from the host's Closed handler
        // and is not raised here.
        m_dockContainer.Close();
    }

    private void m_resizeBarControl_Move(object sender, EventArgs e)
    {
        // Pins the button to the parent's top-right corner, e.g. a 148-wide bar puts the 19-wide
        // button at Left 129; the bar's Resize, the button's Move and this control's Resize all
        // call this handler.
        m_closeButton.Left = m_closeButton.Parent.Width - m_closeButton.Width;
        m_closeButton.Top = 0;
    }

    private void m_resizeBarControlHost_Paint(object sender, PaintEventArgs e)
    {
        if (!AppSettings.twv)
        {
            // The clip rectangle is only the invalidated area, so the gradient is drawn over that
            // area alone, and an empty area draws nothing.
            Rectangle rc = e.ClipRectangle;
            if (!rc.Equals(Rectangle.Empty))
            {
                Graphics grp = e.Graphics;
                grp.SmoothingMode = SmoothingMode.AntiAlias;
                grp.Clear(SystemColors.Control);
                using (LinearGradientBrush brush =
                    new LinearGradientBrush(
                    e.ClipRectangle,
                    SystemColors.ControlDark,
                    SystemColors.Control,
                    LinearGradientMode.Vertical))
                    grp.FillRectangle(brush, e.ClipRectangle);
            }
        }
    }

    private void m_closeButton_Paint(object sender, PaintEventArgs e)
    {
        if (AppSettings.twv)
            return;

        Rectangle rc = m_closeButton.ClientRectangle;
        if (rc.Equals(Rectangle.Empty))
            return;

        Graphics grp = e.Graphics;
        grp.SmoothingMode = SmoothingMode.AntiAlias;
        grp.Clear(SystemColors.Control);
        // The fill rectangle grows by one pixel on each side horizontally, so the gradient or tint
        // covers the edge columns.
        rc.Inflate(1, 0);

        if (m_mouseLocation == MouseLocation.Outside)
        {
            using (LinearGradientBrush brush =
                new LinearGradientBrush(
                m_closeButton.ClientRectangle,
                SystemColors.ControlDark,
                SystemColors.Control,
                LinearGradientMode.Vertical))
                grp.FillRectangle(brush, rc);
        }
        else
        {
            // An alpha of 76 out of 255 blends the tint at about 30 percent over the cleared
            // background.
            Color colorBackground = Color.Transparent;
            if (m_mouseLocation == MouseLocation.Pressed)
                colorBackground = SystemColors.ControlLight;
            else
                colorBackground = SystemColors.ControlDark;

            using (SolidBrush brush = new SolidBrush(
                Color.FromArgb(76, colorBackground)))
                grp.FillRectangle(brush, rc);
        }
        // The icon is drawn into the client area shrunk by 2 pixels on every side, e.g. 19x19
        // becomes 15x15 at (2, 2).
        rc = m_closeButton.ClientRectangle;
        rc.Inflate(-2, -2);
        grp.DrawImage(CustomCommon.Properties.Resources.CloseIcon, rc);
    }

    private void m_resizeBarControl_MouseDown(object sender, MouseEventArgs e)
    {
        if (e.Button == MouseButtons.Left)
        {
            // For a press at (5, 8) this stores (-5, -8), so MouseMove puts the popup at the
            // screen cursor minus that offset.
            m_mouseDownPosition = new Point(-e.X, -e.Y);
            m_mouseDown = true;
        }
    }

    private void m_resizeBarControl_MouseMove(object sender, MouseEventArgs e)
    {
        if (m_mouseDown)
        {
            System.Drawing.Point pt = MousePosition;
            pt.Offset(m_mouseDownPosition.X, m_mouseDownPosition.Y);
            // MousePosition is in screen coordinates, so the popup is placed in screen space.
            m_dockContainer.Location = pt;
        }
    }

    private void m_resizeBarControl_MouseUp(object sender, MouseEventArgs e)
    {
        // Only a left release ends the drag, matching the left-only press that starts it.
        if (e.Button == MouseButtons.Left)
            m_mouseDown = false;
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }


    
    /// <summary>
    /// Builds the bar docked to the top with the button inside it, and batches layout between
    /// SuspendLayout and ResumeLayout.
    /// </summary>
    private void InitializeComponent()
    {
        this.m_resizeBarControl = new CloseIconControl.ContainerPanel();
        this.m_closeButton = new CloseIconControl.ContainerPanel();
        this.m_resizeBarControl.SuspendLayout();
        this.SuspendLayout();
        // 
        // m_resizeBarControlHost
        // 
        this.m_resizeBarControl.BackColor = System.Drawing.Color.LightGray;
        this.m_resizeBarControl.Controls.Add(this.m_closeButton);
        this.m_resizeBarControl.Dock = System.Windows.Forms.DockStyle.Top;
        this.m_resizeBarControl.Location = new System.Drawing.Point(0, 0);
        this.m_resizeBarControl.Name = "m_resizeBarControlHost";
        this.m_resizeBarControl.Size = new System.Drawing.Size(148, 19);
        this.m_resizeBarControl.TabIndex = 8;
        this.m_resizeBarControl.Paint += new System.Windows.Forms.PaintEventHandler(this.m_resizeBarControlHost_Paint);
        this.m_resizeBarControl.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_resizeBarControl_MouseDown);
        this.m_resizeBarControl.MouseMove += new System.Windows.Forms.MouseEventHandler(this.m_resizeBarControl_MouseMove);
        this.m_resizeBarControl.MouseUp += new System.Windows.Forms.MouseEventHandler(this.m_resizeBarControl_MouseUp);
        this.m_resizeBarControl.Resize += new System.EventHandler(this.m_resizeBarControl_Move);
        // 
        // m_closeButton
        // 
        this.m_closeButton.BackColor = System.Drawing.Color.Transparent;
        this.m_closeButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
        this.m_closeButton.Location = new System.Drawing.Point(129, 0);
        this.m_closeButton.Name = "m_closeButton";
        this.m_closeButton.Size = new System.Drawing.Size(19, 19);
        this.m_closeButton.TabIndex = 9;
        this.m_closeButton.Click += new System.EventHandler(this.m_closeButton_Click);
        this.m_closeButton.Paint += new System.Windows.Forms.PaintEventHandler(this.m_closeButton_Paint);
        this.m_closeButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_closeButton_MouseDown);
        this.m_closeButton.MouseEnter += new System.EventHandler(this.m_closeButton_MouseEnter);
        this.m_closeButton.MouseLeave += new System.EventHandler(this.m_closeButton_MouseLeave);
        this.m_closeButton.MouseUp += new System.Windows.Forms.MouseEventHandler(this.m_closeButton_MouseUp);
        this.m_closeButton.Move += new System.EventHandler(this.m_resizeBarControl_Move);
        //
        // CloseIconControl
        //
        this.BackColor = System.Drawing.SystemColors.Control;
        this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.Controls.Add(this.m_resizeBarControl);
        this.Name = StringTable.GetText2(3629);
        this.Size = new System.Drawing.Size(148, 148);
        this.Resize += new System.EventHandler(this.m_resizeBarControl_Move);
        this.m_resizeBarControl.ResumeLayout(false);
        this.ResumeLayout(false);
    }

    /// <summary>
    /// Plain Panel subclass used for both the title bar and the close button.
    /// </summary>
    private sealed class ContainerPanel : Panel
    {
        public ContainerPanel()
        {
        }
    }
}
#endregion ClientCode
