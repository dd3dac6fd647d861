/// <summary>
/// Builds a bordered user control with a 19-pixel title strip and a close button, which
/// InitializeDropDown wraps in a ControlHostDropDown. dropDown stays null until InitializeDropDown
/// or the DropDown setter assigns it, so showing, closing and dragging all need that first. The
/// drop-down's Opened and Closed events are raised again as this control's own events through the
/// inherited Events list. Mouse handlers on the title strip move the drop-down. Handlers on the
/// close button record a hover or press state in mouseState, which CloseButton_Paint reads to
/// choose its fill.
/// </summary>
[System.ComponentModel.DesignerCategory("Component")]
public class TitleBarDropDown : System.Windows.Forms.UserControl {
    /// <summary>
    /// Each event has its own key object, so Opened and Closed handlers are stored separately in
    /// Events.
    /// </summary>
    private static readonly object ClosedEventKey = new object();
    private static readonly object OpenedEventKey = new object();
    private ControlHostDropDown dropDown;
    private bool showCloseIcon = true;
    /// <summary>
    /// Holds the negated cursor position inside the title strip, taken when the drag starts.
    /// </summary>
    private System.Drawing.Point dragOffset;
    private bool dragging;
    private TitleBarDropDown.MouseLocation mouseState = TitleBarDropDown.MouseLocation.Idle;
    private System.ComponentModel.IContainer components;
    private TitleBarDropDown.ButtonPanel titlePanel;
    private TitleBarDropDown.ButtonPanel closeButton;
    public TitleBarDropDown() {
        InitializeComponent();
    }
    static TitleBarDropDown() {
        CachedAssemblyResolver.RegisterResolver();
    }
    #region command properties
    /// <summary>
    /// Show the Close(X) Icon.
    /// </summary>
    [System.ComponentModel.DefaultValue(true)]
    [System.ComponentModel.Description("Show the Close(X) Icon.")]
    public bool ShowCloseIcon {
        get {
            return showCloseIcon;
        } set {
            showCloseIcon = value;
            // closeButton already exists here, because the constructor runs InitializeComponent.
            closeButton.Visible = showCloseIcon;
        }
    }
    #endregion command properties
    #region events
    public event System.EventHandler Closed {
        add {
            Events.AddHandler(ClosedEventKey, value);
        } remove {
            Events.RemoveHandler(ClosedEventKey, value);
        }
    }

    public event System.EventHandler Opened {
        add {
            Events.AddHandler(OpenedEventKey, value);
        } remove {
            Events.RemoveHandler(OpenedEventKey, value);
        }
    }

    private void DropDown_Opened(object sender, System.EventArgs e) {
        OnOpened(e);
    }
    private void DropDown_Closed(object sender, System.Windows.Forms.ToolStripDropDownClosedEventArgs e) {
        // The close reason carried in ToolStripDropDownClosedEventArgs is dropped, and subscribers
        // receive EventArgs.Empty.
        OnClosed(System.EventArgs.Empty);
    }
    #endregion events
    #region properties
    [System.ComponentModel.Browsable(false)]
    public ControlHostDropDown DropDown {
        get {
            return dropDown;
        } set {
            // Only the reference is replaced. Unlike InitializeDropDown, no Opened or Closed
            // handlers are attached here.
            dropDown = value;
        }
    }
    #endregion properties
    #region protected methods
    protected void InitializeDropDown() {
        this.dropDown = new ControlHostDropDown(this);
        dropDown.Closed += new System.Windows.Forms.ToolStripDropDownClosedEventHandler(DropDown_Closed);
        dropDown.Opened += new System.EventHandler(DropDown_Opened);
    }

    protected virtual void OnOpened(System.EventArgs e) {
        // The handler is looked up on every raise, so subscribers added or removed at any time are
        // honoured. The lookup yields null when there are none.
        System.EventHandler handler = ((System.EventHandler)(Events[OpenedEventKey]));
        if ((handler != null)) {
            handler(this, e);
        }
    }
    protected virtual void OnClosed(System.EventArgs e) {
        System.EventHandler handler = ((System.EventHandler)(Events[ClosedEventKey]));
        if ((handler != null)) {
            handler(this, e);
        }
    }
    #endregion protected methods

    public void ShowDropDown(System.Windows.Forms.Control control) {
        dropDown.ShowBelowControl(control);
    }
    public void ShowDropDownAt(System.Windows.Forms.Control control, System.Drawing.Point location) {
        dropDown.ShowAt(control, location);
    }
    private void CloseButton_MouseEnter(object sender, System.EventArgs e) {
        mouseState = TitleBarDropDown.MouseLocation.Hovered;
        closeButton.Invalidate();
    }
    private void CloseButton_MouseLeave(object sender, System.EventArgs e) {
        mouseState = TitleBarDropDown.MouseLocation.Idle;
        closeButton.Invalidate();
    }
    private void CloseButton_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e) {
        mouseState = TitleBarDropDown.MouseLocation.Pressed;
        closeButton.Invalidate();
    }
    private void CloseButton_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e) {
        // Released takes the non-Idle branch of CloseButton_Paint, so it is drawn like Hovered,
        // with a translucent ControlDark fill.
        mouseState = TitleBarDropDown.MouseLocation.Released;
        closeButton.Invalidate();
    }
    private void CloseButton_Click(object sender, System.EventArgs e) {
        dropDown.Close();
    }
    private void PositionCloseButton(object sender, System.EventArgs e) {
        // Pins the button to the parent's right edge. With the default 148-pixel strip and
        // 19-pixel button, Left is 148 - 19 = 129.
        closeButton.Left = (closeButton.Parent.Width - closeButton.Width);
        closeButton.Top = 0;
    }

    private void TitlePanel_Paint(object sender, System.Windows.Forms.PaintEventArgs e) {
        // LinearGradientBrush throws on a rectangle with zero width or height, so empty paints
        // return early.
        if (e.ClipRectangle.Equals(System.Drawing.Rectangle.Empty)) {
            return;
        }
        System.Drawing.Graphics graphics = e.Graphics;
        graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
        graphics.Clear(System.Drawing.SystemColors.Control);
        System.Drawing.Drawing2D.LinearGradientBrush brush = new System.Drawing.Drawing2D.LinearGradientBrush(e.ClipRectangle, System.Drawing.SystemColors.ControlDark, System.Drawing.SystemColors.Control, System.Drawing.Drawing2D.LinearGradientMode.Vertical);
        using (brush) {
            graphics.FillRectangle(brush, e.ClipRectangle);
        }
    }

    private void CloseButton_Paint(object sender, System.Windows.Forms.PaintEventArgs e) {
        System.Drawing.Rectangle area = default(System.Drawing.Rectangle);
        // This guard keeps the zero-size case away from the gradient brush below.
        if (closeButton.ClientRectangle.Equals(System.Drawing.Rectangle.Empty)) {
            return;
        }
        System.Drawing.Graphics graphics = e.Graphics;
        graphics.Clear(System.Drawing.SystemColors.Control);
        area = closeButton.ClientRectangle;
        // Widens the fill one pixel on each side. A 19x19 client area becomes x = -1, width 21.
        area.Inflate(1, 0);
        graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
        if ((mouseState == TitleBarDropDown.MouseLocation.Idle)) {
            System.Drawing.Drawing2D.LinearGradientBrush gradientBrush = new System.Drawing.Drawing2D.LinearGradientBrush(closeButton.ClientRectangle, System.Drawing.SystemColors.ControlDark, System.Drawing.SystemColors.Control, System.Drawing.Drawing2D.LinearGradientMode.Vertical);
            using (gradientBrush) {
                graphics.FillRectangle(gradientBrush, area);
            }
        } else {
            System.Drawing.Color color = System.Drawing.Color.Transparent;
            if ((mouseState == TitleBarDropDown.MouseLocation.Pressed)) {
                color = System.Drawing.SystemColors.ControlLight;
            } else {
                color = System.Drawing.SystemColors.ControlDark;
            }
            // An alpha of 76 out of 255 gives about 30% opacity. Pressed uses the lighter colour,
            // while Hovered and Released use the darker one.
            System.Drawing.SolidBrush solidBrush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(76, color));
            using (solidBrush) {
                graphics.FillRectangle(solidBrush, area);
            }
        }
        System.Drawing.Rectangle imageArea = closeButton.ClientRectangle;
        // The icon is inset 2 pixels on every side, so a 19x19 button draws it at (2,2), size
        // 15x15.
        imageArea.Inflate(-2, -2);
        graphics.DrawImage(CustomCommon.Properties.Resources.DropDownCloseIcon, imageArea);
    }

    private void TitlePanel_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e) {
        if ((e.Button == System.Windows.Forms.MouseButtons.Left)) {
            // For example, a press at (30,5) with the cursor later at screen point (500,300)
            // places the drop-down at (470,295), keeping the grab point under the cursor.
            int x = -e.X;
            int y = -e.Y;
            dragOffset = new System.Drawing.Point(x, y);
            dragging = true;
        }
    }

    private void TitlePanel_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e) {
        if (dragging) {
            System.Drawing.Point location = System.Windows.Forms.Control.MousePosition;
            location.Offset(dragOffset.X, dragOffset.Y);
            dropDown.Location = location;
        }
    }

    private void TitlePanel_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e) {
        // Only the left button ends a drag, matching the button that started it in MouseDown.
        if ((e.Button == System.Windows.Forms.MouseButtons.Left)) {
            dragging = false;
        }
    }

    protected override void Dispose(bool disposing) {
        if (disposing && (components != null)) {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
    #region Windows Forms Designer generated code
    /// <summary>
    /// Layout is suspended while the title strip is docked to the top with closeButton as its
    /// child. PositionCloseButton is then wired to three resize and move events so the button stays
    /// at the right edge.
    /// </summary>
    private void InitializeComponent() {
        this.titlePanel = new ButtonPanel();
        this.closeButton = new ButtonPanel();
        titlePanel.SuspendLayout();
        this.SuspendLayout();
        // 
        // titlePanel
        // 
        this.titlePanel.BackColor = System.Drawing.Color.LightGray;
        this.titlePanel.Controls.Add(this.closeButton);
        this.titlePanel.Dock = System.Windows.Forms.DockStyle.Top;
        this.titlePanel.Location = new System.Drawing.Point(0, 0);
        this.titlePanel.Name = StringTable.tne(3605);
        this.titlePanel.Size = new System.Drawing.Size(148, 19);
        this.titlePanel.TabIndex = 8;
        this.titlePanel.Resize += new System.EventHandler(PositionCloseButton);
        this.titlePanel.MouseDown += new System.Windows.Forms.MouseEventHandler(TitlePanel_MouseDown);
        this.titlePanel.MouseMove += new System.Windows.Forms.MouseEventHandler(TitlePanel_MouseMove);
        this.titlePanel.MouseUp += new System.Windows.Forms.MouseEventHandler(TitlePanel_MouseUp);
        this.titlePanel.Paint += new System.Windows.Forms.PaintEventHandler(TitlePanel_Paint);
        // 
        // closeButton
        // 
        this.closeButton.BackColor = System.Drawing.Color.Transparent;
        this.closeButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
        this.closeButton.Location = new System.Drawing.Point(129, 0);
        this.closeButton.Name = StringTable.tne(3614);
        this.closeButton.Size = new System.Drawing.Size(19, 19);
        this.closeButton.TabIndex = 9;
        this.closeButton.Move += new System.EventHandler(PositionCloseButton);
        this.closeButton.Paint += new System.Windows.Forms.PaintEventHandler(CloseButton_Paint);
        this.closeButton.MouseEnter += new System.EventHandler(CloseButton_MouseEnter);
        this.closeButton.MouseLeave += new System.EventHandler(CloseButton_MouseLeave);
        this.closeButton.MouseDown += new System.Windows.Forms.MouseEventHandler(CloseButton_MouseDown);
        this.closeButton.MouseUp += new System.Windows.Forms.MouseEventHandler(CloseButton_MouseUp);
        this.closeButton.Click += new System.EventHandler(CloseButton_Click);
        // 
        // TitleBarDropDown
        // 
        this.BackColor = System.Drawing.SystemColors.Control;
        this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.Controls.Add(this.titlePanel);
        this.Name = StringTable.tne(3629);
        this.Resize += new System.EventHandler(PositionCloseButton);
        this.Size = new System.Drawing.Size(148, 148);
        titlePanel.ResumeLayout(false);
        this.ResumeLayout(false);
    }
    private sealed class ButtonPanel : System.Windows.Forms.Panel {
        public ButtonPanel() {}
    }
    /// <summary>
    /// Idle is 1, not 0, so default(MouseLocation) is Hovered. This is why mouseState is explicitly
    /// initialised to Idle.
    /// </summary>
    internal enum MouseLocation : int {
        Hovered = 0,
        Idle = 1,
        Pressed = 2,
        Released = 3
    }
    #endregion
}
