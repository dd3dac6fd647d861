/*
 * Shows eight ports as two panels of four: ports 1 to 4 on the left and 5 to 8 on the right. Each
 * entry of a FlowItemList is bound by index to one PortControl, and its symbol is scaled against
 * the longest port and placed near a panel corner. Context menu commands, key shortcuts and
 * drag-and-drop all change the same collection. Paste and drag-and-drop go through OnPortsSwapped,
 * which edits the entries, rebinds them through Ports and then raises PortsSwapped. The handlers
 * share the selection list, the pending cut or copy source, the drag box and the menu-open flag.
 */
using Common;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Hosts the eight PortControl children and turns their mouse, key and drag events into its own
/// events, changing the port collection first where a command needs it.
/// </summary>
public class PortGridControl : UserControl
{
    #region Custom Events

    /// <summary>
    /// Raised by OnPortsSwapped once the collection has been changed and the controls rebound. A
    /// paste raises it once for each selected port.
    /// </summary>
    [Description("Occurs when one port has been swapped with another.")]
    public event EventHandler<PortsSwappedEventArgs> PortsSwapped;

    /// <summary>
    /// Also raised when Enter is released on a port, through portKeyReleased.
    /// </summary>
    [Description("Occurs when the port is DoubleClicked.")]
    [Browsable(true)]
    public event EventHandler<PortEventArgs> PortDoubleClicked;

    [Description("Occurs when the port is Clicked.")]
    [Browsable(true)]
    public event EventHandler<PortEventArgs> PortClicked;

    /// <summary>
    /// Raised before the context menu is shown for a right-button release.
    /// </summary>
    [Description("Occurs when the mouse button has been pressed then released.")]
    [Browsable(true)]
    public event EventHandler<PortMouseEventArgs> PortMouseUp;

    /// <summary>
    /// Raised before portMouseDown arms the drag box.
    /// </summary>
    [Description("Occurs when the mouse button has been pressed")]
    [Browsable(true)]
    public event EventHandler<PortMouseEventArgs> PortMouseDown;

    /// <summary>
    /// Raised only for items other than the four built-in commands. This includes items inside
    /// submenus of entries a host adds.
    /// </summary>
    [Description("Occurs when a context menu item is clicked.")]
    [Browsable(true)]
    public event EventHandler<ContextItemEventArgs> ContextItemClicked;

    #endregion

    #region Contructor

    /// <summary>
    /// The order matters. ports is filled before InitializeComponent, portControls is filled after
    /// it because the controls exist only then, and Ports is assigned last so RefreshPortViews can
    /// pair the two lists.
    /// </summary>
    public PortGridControl()
    {
        // 11 + 36 / 2 = 29, the distance from a panel edge to a port centre. The field is static,
        // but every instance writes the same value.
        portOffset = 11 + defaultPortSize.Width / 2;
        // Eight blank entries, one per port control, give the grid something to bind before a host
        // assigns its own collection.
        ports = new FlowItemList(8);
        for (int i = 0; i < 8; i++)
        {
            ports.Add(new FlowNozzle2<object>());
        }
        InitializeComponent();

        // Index i holds the control with PortNumber i + 1. RefreshPortViews pairs ports[i] with
        // portControls[i] on that basis.
        portControls = new List<PortControl>(8);
        portControls.Add(stationaryPort1);
        portControls.Add(stationaryPort2);
        portControls.Add(stationaryPort3);
        portControls.Add(stationaryPort4);
        portControls.Add(moveablePort5);
        portControls.Add(moveablePort6);
        portControls.Add(moveablePort7);
        portControls.Add(moveablePort8);
        // A fixed splitter keeps the user from dragging the boundary between the two panels.
        splitContainer.IsSplitterFixed = true;
        // These label texts come from the string table by numeric id. The view setters later
        // replace them with literal text when a view changes.
        moveableLabel.Text = StringTable.GetText2(3776);
        stationaryLabel.Text = StringTable.GetText2(3801);
        // Assigning through the property, not the field, runs RefreshPortViews, which binds the
        // entries and sizes the symbols.
        Ports = ports;
        CustomCommon.Properties.Resources.CopyIcon.MakeTransparent(Color.Magenta);
        copyMenuItem.Image = CustomCommon.Properties.Resources.CopyIcon;
    }

    #endregion

    #region Constants

    /// <summary>
    /// Bit values that Windows Forms reports in DragEventArgs.KeyState. A combined state is the sum
    /// of its bits.
    /// </summary>
    private const int KeyStateLeftButton = 1;
    private const int KeyStateRightButton = 2;
    private const int KeyStateShift = 4;
    private const int KeyStateControl = 8;
    private const int KeyStateMiddleButton = 16;
    private const int KeyStateAlt = 32;

    #endregion

    #region Fields

    /// <summary>
    /// Full size of a port symbol. setPortSize scales it down for shorter ports, and portOffset is
    /// derived from its width.
    /// </summary>
    private readonly Size defaultPortSize = new Size(36, 36);

    /// <summary>
    /// Both views start as Moveable, which matches the layout InitializeComponent builds. Any other
    /// value means that panel's pairs have had their locations swapped.
    /// </summary>
    private ViewMode stationaryView = ViewMode.Moveable;
    private ViewMode moveableView = ViewMode.Moveable;

    private static int portOffset;

    /// <summary>
    /// Entries at indices 0 to 7 belong to port numbers 1 to 8. Ports replaces the whole
    /// collection, while paste, delete and swap edit it in place.
    /// </summary>
    private FlowItemList ports;
    private List<PortControl> portControls;
    /// <summary>
    /// Each source holds a one-based port number waiting to be pasted, or -1. At most one of the
    /// two is set at a time, because cut and copy clear each other and paste clears both.
    /// </summary>
    private int copySource = -1;
    private int cutSource = -1;
    /// <summary>
    /// One-based numbers of the selected ports, rebuilt by portSelectionChanged. Delete and paste
    /// act on every entry in it.
    /// </summary>
    private List<int> selectedPorts = new List<int>();

    /// <summary>
    /// True from the menu's Opening event until its Closed event. While it is true, selectedPorts
    /// is not rebuilt.
    /// </summary>
    private bool contextMenuOpen = false;
    /// <summary>
    /// Empty when no drag can start. Otherwise it holds the pressed port's client bounds, which the
    /// pointer must leave for a drag to begin.
    /// </summary>
    private Rectangle dragBox = Rectangle.Empty;

    private IContainer components;
    private SplitContainer splitContainer;
    private Panel stationaryPanel;
    private PortControl stationaryPort4;
    private PortControl stationaryPort3;
    private PortControl stationaryPort2;
    private PortControl stationaryPort1;
    private Panel moveablePanel;
    private PortControl moveablePort8;
    private PortControl moveablePort7;
    private PortControl moveablePort6;
    private Label stationaryLabel;
    private Label moveableLabel;
    private PortControl moveablePort5;
    private ContextMenuStrip portContextMenu;
    private ToolStripMenuItem cutMenuItem;
    private ToolStripMenuItem copyMenuItem;
    private ToolStripMenuItem pasteMenuItem;
    private ToolStripSeparator menuSeparator;
    private ToolStripMenuItem deleteMenuItem;

    #endregion

    #region Properties

    [Description("Gets or sets the moveable view.")]
    public ViewMode MoveableView
    {
        get
        {
            return moveableView;
        }
        set
        {
            ViewMode old = moveableView;
            // Assigning the current value does nothing, so the locations are not swapped a second
            // time.
            if (old != value)
            {
                moveableView = value;
                // Swapping 5 with 8 and 6 with 7 mirrors the panel left to right. Doing it again
                // restores the layout, so each change of value toggles it.
                moveVisibleNozzles(moveablePort5, moveablePort8);
                moveVisibleNozzles(moveablePort6, moveablePort7);
                if (moveableView == ViewMode.Moveable)
                {
                    moveableLabel.Text = "Moveable";
                    return;
                }
                moveableLabel.Text = "Stationary";
            }
        }
    }

    /// <summary>
    /// Hidden from the designer's property grid. Setting it, even to the same collection, rebinds
    /// and resizes every port control.
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public FlowItemList Ports
    {
        get { return ports; }
        set
        {
            ports = value;
            RefreshPortViews();
        }
    }

    /// <summary>
    /// Mirrors the left panel by swapping ports 4 and 1 and ports 3 and 2, as MoveableView does for
    /// the right panel.
    /// </summary>
    [Description("Gets or sets the stationary view.")]
    public ViewMode StationaryView
    {
        get
        {
            return stationaryView;
        }
        set
        {
            ViewMode old = stationaryView;
            if (old != value)
            {
                stationaryView = value;
                moveVisibleNozzles(stationaryPort4, stationaryPort1);
                moveVisibleNozzles(stationaryPort3, stationaryPort2);
                if (stationaryView == ViewMode.Moveable)
                {
                    stationaryLabel.Text = "Moveable";
                    return;
                }
                stationaryLabel.Text = "Stationary";
            }
        }
    }
    /// <summary>
    /// Lets hosts add their own items to the menu. contextMenuItemAdded hooks the submenus of added
    /// items, and contextMenuItemClicked forwards their clicks through ContextItemClicked.
    /// </summary>
    public ContextMenuStrip PortContextMenu
    {
        get { return portContextMenu; }
    }
    #endregion

    #region Custom Event Invokers

    protected virtual void OnPortDoubleClick(PortEventArgs e)
    {
        // Clearing dragBox stops a later mouse move from starting a drag after a click.
        dragBox = Rectangle.Empty;
        // Copying the delegate to a local means the null check and the call use the same set of
        // subscribers.
        var invoker = PortDoubleClicked;
        if (invoker != null)
        {
            invoker(this, e);
        }
    }

    protected virtual void OnPortClick(PortEventArgs e)
    {
        dragBox = Rectangle.Empty;
        var invoker = PortClicked;
        if (invoker != null)
        {
            invoker(this, e);
        }
    }

    protected virtual void OnPortMouseUp(PortMouseEventArgs e)
    {
        dragBox = Rectangle.Empty;
        var invoker = PortMouseUp;
        if (invoker != null)
        {
            invoker(this, e);
        }
    }

    /// <summary>
    /// Unlike the other invokers, this one leaves dragBox alone, because portMouseDown sets it
    /// right after this returns.
    /// </summary>
    protected virtual void OnPortMouseDown(PortMouseEventArgs e)
    {
        var invoker = PortMouseDown;
        if (invoker != null)
        {
            invoker(this, e);
        }
    }

    protected virtual void OnPortsSwapped(PortsSwappedEventArgs e)
    {
        // Apply the change to the port collection as well.
        ICopyable newPortA,
            pPortA = ports[e.SourcePort - 1],
            newPortB;
        // SourcePort and TargetPort are one-based port numbers, and SourcePort names the entry that
        // is read. Copy puts a clone with flow Other into TargetPort. Move puts a plain clone there
        // and leaves SourcePort for the caller to clear. Any other mode exchanges the two entries.
        switch (e.Mode)
        {
            case SwapMode.Copy:
                newPortA = pPortA.Clone();
                // Flow Other keeps the copy out of the longest-port search, so it is drawn at
                // default size.
                newPortA.Flow = NozzleFlow.Other;
                ports[e.TargetPort - 1] = newPortA;
                break;

            case SwapMode.Move:
                newPortA = pPortA.Clone();
                ports[e.TargetPort - 1] = newPortA;
                break;
            default:
                // For example, SourcePort 2 and TargetPort 5 exchange ports[1] and ports[4]. The
                // entries themselves change places, with no clone made.
                newPortB = ports[e.TargetPort - 1];
                ports[e.TargetPort - 1] = pPortA;
                ports[e.SourcePort - 1] = newPortB;
                break;
        }
        // Reassigning pushes the changed entries into the port controls and resizes them before
        // subscribers see the event.
        Ports = ports;
        var invoker = PortsSwapped;
        if (invoker != null)
        {
            invoker(this, e);
        }
    }

    #endregion

    #region Event Handlers

    protected override void OnResize(EventArgs e)
    {
        base.OnResize(e);

        // Each port is centred portOffset (29) px from the top or bottom edge. A 36 px port gets
        // Top 29 - 18 = 11, and in a 142 px panel the bottom one gets 142 - 11 - 36 = 95.
        stationaryPort1.Top = portOffset - stationaryPort1.Height / 2;
        // Bottom-row ports use the same offset, measured up from the panel's bottom edge.
        stationaryPort2.Top = stationaryPanel.Height - (portOffset - stationaryPort2.Height / 2) - stationaryPort2.Height;
        stationaryPort3.Top = stationaryPanel.Height - (portOffset - stationaryPort3.Height / 2) - stationaryPort3.Height;
        stationaryPort4.Top = portOffset - stationaryPort4.Height / 2;
        moveablePort5.Top = portOffset - moveablePort5.Height / 2;
        moveablePort6.Top = moveablePanel.Height - (portOffset - moveablePort6.Height / 2) - moveablePort6.Height;
        moveablePort7.Top = moveablePanel.Height - (portOffset - moveablePort7.Height / 2) - moveablePort7.Height;
        moveablePort8.Top = portOffset - moveablePort8.Height / 2;

        int compare = stationaryPort4.Left;
        int compare1 = stationaryPort1.Left;

        // Each pair is ordered by current Left because the view setters may have swapped the two
        // locations. The port now on the left keeps the left slot, so a mirrored view survives
        // resizing.
        if (compare < compare1)
        {
            alignPair(stationaryPort4, stationaryPort1, stationaryPanel);
        }
        else
        {
            alignPair(stationaryPort1, stationaryPort4, stationaryPanel);
        }

        if (stationaryPort3.Left < stationaryPort2.Left)
        {
            alignPair(stationaryPort3, stationaryPort2, stationaryPanel);
        }
        else
        {
            alignPair(stationaryPort2, stationaryPort3, stationaryPanel);
        }
        if (moveablePort5.Left < moveablePort8.Left)
        {
            alignPair(moveablePort5, moveablePort8, moveablePanel);
        }
        else
        {
            alignPair(moveablePort8, moveablePort5, moveablePanel);
        }
        if (moveablePort6.Left < moveablePort7.Left)
        {
            alignPair(moveablePort6, moveablePort7, moveablePanel);
        }
        else
        {
            alignPair(moveablePort7, moveablePort6, moveablePanel);
        }
    }

    /// <summary>
    /// Pushes the ports into their port controls, updates the port sizes and redraws the control.
    /// </summary>
    public void RefreshPortViews()
    {
        // The collection may hold at most eight entries, one per control.
        for (int i = 0; i < ports.Count; i++)
        {
            PortControl hq = portControls[i];
            ICopyable nb = ports[i];
            hq.Port = nb;
        }
        // Sizes are computed only after every control has its new entry, because setPortSize reads
        // each control's Port.
        updatePortSizes();
        // Refresh repaints the whole control at once instead of waiting for a later paint.
        this.Refresh();
    }

    /// <summary>
    /// For example, take diameters 10, 20 and 20, none with flow Other. referenceFlow becomes 10,
    /// the first 20 makes allSame false, and the loop finds 20. The 10 port then gets ratio 0.5,
    /// which is 27 px, and the 20 ports stay at 36 px.
    /// </summary>
    private void updatePortSizes()
    {
        double referenceFlow = -1;
        // referenceFlow is the length of the first port whose flow is not Other. allSame stays
        // true only while every port either matches that length or has flow NotSet. If every port
        // is Other, referenceFlow stays -1 and nothing is resized.
        bool allSame = ports.TrueForAll(x =>
        {
            if (referenceFlow == -1 && x.Flow != NozzleFlow.Other)
                referenceFlow = x.Diameter;
            return referenceFlow == x.Diameter || x.Flow == NozzleFlow.NotSet;
        });
        double longestPort = referenceFlow;
        // When every length matches, the search is skipped because referenceFlow is already the
        // longest.
        if (!allSame)
        {
            for (int i = 0; i < ports.Count; i++)
            {
                // Ports with flow Other are skipped here, so a copied port never makes the others
                // shrink.
                if (ports[i].Diameter > longestPort && ports[i].Flow != NozzleFlow.Other)
                    longestPort = ports[i].Diameter;
            }
        }
        // This guards the division in setPortSize. With no positive length, every port keeps its
        // current size and no relayout happens.
        if (longestPort > 0)
        {
            for (int i = 0; i < ports.Count; i++)
                this.setPortSize(i, longestPort);
            // Port positions depend on each port's own size, so they are recomputed after the
            // sizes change.
            OnResize(EventArgs.Empty);
        }
    }

    /// <summary>
    /// Sets PortSize for one zero-based index, using its diameter relative to longestPort. The
    /// caller has already checked that longestPort is positive.
    /// </summary>
    private void setPortSize(int i, double longestPort)
    {
        NozzleFlow type = portControls[i].Port.Flow;
        if (type != NozzleFlow.Other)
        {
            double d2 = portControls[i].Port.Diameter;
            double d3 = longestPort;
            // This relies on portControls[i].Port and ports[i] being the same entry, which
            // RefreshPortViews sets up. Ports with flow Other and the longest port are drawn at
            // the full 36 x 36.
            if (d2 != d3)
            {
                float ratio = (float)(ports[i].Diameter / longestPort);
                Size s = defaultPortSize;
                // Both sides use Width, so the symbol stays square. The factor ratio * (2 - ratio)
                // shrinks short ports less than linear scaling would: ratio 0.5 gives 36 * 0.5 *
                // 1.5 = 27 px, ratio 0.25 gives 15.75 px, and ratio 1 gives 36 px.
                portControls[i].PortSize = new SizeF((float)(s.Width * ratio * (2.0 - ratio)), (float)(s.Width * ratio * (2.0 - ratio)));
                return;
            }
        }
        portControls[i].PortSize = (SizeF)defaultPortSize;
    }

    /// <summary>
    /// Places a with its centre portOffset from the left edge of c, and b with its centre
    /// portOffset from the right edge.
    /// </summary>
    private static void alignPair(Control a, Control b, Panel c)
    {
        a.Left = portOffset - a.Width / 2;
        // For example, a 36 px port in a 122 px panel gets Left 122 - (29 - 18) - 36 = 75.
        b.Left = c.Width - (portOffset - b.Width / 2) - b.Width;
    }

    /// <summary>
    /// Only the screen locations are exchanged. Each control keeps its port number, its entry and
    /// its index in portControls.
    /// </summary>
    private void moveVisibleNozzles(Control a, Control b)
    {
        Point location = a.Location;
        a.Location = b.Location;
        b.Location = location;
    }

    /// <summary>
    /// Clears only the controls' Selected flags. selectedPorts is rebuilt from these flags by
    /// portSelectionChanged.
    /// </summary>
    private void clearSelection()
    {
        portControls.ForEach(delegate(PortControl nd)
        {
            nd.Selected = false;
        });
    }

    /// <summary>
    /// Only the entry changes here. The control picks up the blank entry on the next
    /// RefreshPortViews.
    /// </summary>
    private void resetPort(int selIndex)
    {
        // Creates a blank entry of the same runtime type. That type needs a public parameterless
        // constructor, or Activator throws.
        Type t = ports[selIndex].GetType();
        ports[selIndex] = (ICopyable)Activator.CreateInstance(t);
    }

    /// <summary>
    /// Each selected port is reset to a blank entry of its own type, then everything is rebound
    /// once. With nothing selected, it only refreshes.
    /// </summary>
    private void deleteSelectedPorts()
    {
        for (int i = 0; i < selectedPorts.Count; i++)
        {
            // Selected entries are one-based port numbers.
            int index = selectedPorts[i] - 1;
            resetPort(index);
        }

        RefreshPortViews();
    }

    private void pastePorts()
    {
        int iCopy = copySource,
            max = 0;
        // A copy source wins over a cut source. Every selected port receives the source entry.
        if (iCopy > max)
        {
            // Each selected port gets one OnPortsSwapped call, and so one PortsSwapped event.
            for (int i = 0; i < selectedPorts.Count; i++)
            {
                SwapMode type = SwapMode.Copy;
                PortsSwappedEventArgs args = new PortsSwappedEventArgs(selectedPorts[i], copySource, type);
                OnPortsSwapped(args);
            }
        }
        else if (cutSource > 0)
        {
            for (int i = 0; i < selectedPorts.Count; i++)
            {
                PortsSwappedEventArgs args = new PortsSwappedEventArgs(selectedPorts[i], cutSource, SwapMode.Move);
                OnPortsSwapped(args);
            }
            // The cut source is reset once, after every target has received its clone.
            this.resetPort(cutSource - 1);
        }
        // Both sources are cleared, so a cut or copy pastes only once.
        cutSource = -1;
        copySource = -1;
        // This refresh picks up the reset of the cut source, which happens after OnPortsSwapped
        // has already refreshed.
        RefreshPortViews();
    }

    #region Port Events

    /// <summary>
    /// Wired to every port control's Resize event, so a change in any port's size recomputes all
    /// the symbol sizes and positions.
    /// </summary>
    private void portResized(object sender, EventArgs e)
    {
        updatePortSizes();
    }

    private void portClicked(object sender, PortEventArgs e)
    {
        OnPortClick(e);
    }

    private void portDoubleClicked(object sender, PortEventArgs e)
    {
        OnPortDoubleClick(e);
    }

    /// <summary>
    /// Raises the mouse up event and shows the context menu for the right button.
    /// </summary>
    private void portMouseUp(object sender, PortMouseEventArgs e)
    {
        OnPortMouseUp(e);
        if (e.Button == MouseButtons.Right)
        {
            // Tag tells the menu commands which port the menu was opened on.
            portContextMenu.Tag = portControls[e.PortNumber - 1];
            // MousePosition is in screen coordinates, which is what Show(Point) expects.
            portContextMenu.Show(MousePosition);
        }
    }

    private void portMouseDown(object sender, PortMouseEventArgs e)
    {
        OnPortMouseDown(e);
        Control c = (Control)sender;
        // The box starts at the origin with the port's size, so it covers the port's client area
        // in the coordinates its MouseMove reports.
        dragBox = new Rectangle(
            Point.Empty,
            c.Size);
    }

    private void portDragEnter(object sender, DragEventArgs e)
    {
        // Only a PortControl payload is accepted.
        object dat = e.Data.GetData(typeof(PortControl));
        if (dat == null)
        {
            e.Effect = DragDropEffects.None;
            return;
        }
        // KeyState is a bit sum of the KeyState constants. 9 is the left button plus Control and
        // allows Copy; 1 is the left button alone and allows Move. Any other combination leaves
        // Effect unchanged.
        if (e.KeyState == 9)
        {
            e.Effect = DragDropEffects.Copy;
            return;
        }
        if (e.KeyState == 1)
        {
            e.Effect = DragDropEffects.Move;
        }
    }

    private void portDragDrop(object sender, DragEventArgs e)
    {
        // sender is the port that received the drop. The payload is the control that portMouseMove
        // passed to DoDragDrop.
        PortControl port = (PortControl)sender;
        PortControl portB = (PortControl)e.Data.GetData(typeof(PortControl));
        // At drop time the button has been released, so 8 means Control alone, which is the copy
        // case: only the target takes the source's size. Otherwise the two sizes are exchanged.
        if (e.KeyState == 8)
        {
            port.Size = portB.Size;
        }
        else
        {
            Size s = port.Size;
            port.Size = portB.Size;
            portB.Size = s;
        }
        // The two port numbers, and whether Control alone was held, are passed on so
        // OnPortsSwapped can change the collection.
        OnPortsSwapped(new PortsSwappedEventArgs(port.PortNumber, portB.PortNumber, e.KeyState == 8));
    }
    #endregion

    #region CutomControl Events
    private void portMouseMove(object sender, MouseEventArgs e)
    {
        // dragBox holds the pressed port's bounds from mouse down. Clicks, double-clicks and mouse
        // up clear it, so only a press followed by a move starts a drag.
        if (dragBox != Rectangle.Empty)
        {
            // For example, after pressing on a 36 px port, moving to X = 40 leaves the 0 to 36 box
            // and starts a drag.
            if (e.Button == MouseButtons.Left &&
                (e.X < dragBox.Left || e.X > dragBox.Right ||
                 e.Y < dragBox.Top ||
                 e.Y > dragBox.Bottom))
            {
                this.DoDragDrop(sender, DragDropEffects.Move | DragDropEffects.Copy);
                // DoDragDrop returns only when the drag ends; clearing dragBox afterwards lets one
                // press start at most one drag.
                dragBox = Rectangle.Empty;
            }
        }
    }

    private void portSelectionChanged(object sender, PortEventArgs e)
    {
        // While the context menu is open, the list stays as it was when the menu opened, so its
        // commands act on that selection. Entries are one-based PortNumbers.
        if (!contextMenuOpen)
        {
            selectedPorts.Clear();
            for (int i = 0; i < portControls.Count; i++)
            {
                if (portControls[i].Selected)
                {
                    selectedPorts.Add(portControls[i].PortNumber);
                }
            }
        }
        Refresh();
    }

    private void portEntered(object sender, EventArgs e)
    {
        // Focus entering a port clears every selection unless Control is held to add to it.
        bool test1 = Control.ModifierKeys != Keys.Control;
        // The right button is used for the context menu.
        if (test1 && Control.MouseButtons != MouseButtons.Right)
        {
            clearSelection();
        }
    }
    /// <summary>
    /// Keys are routed to the same handler as the context menu, so shortcuts and menu clicks act
    /// alike. A key that is already handled is ignored, and each branch marks its key as handled.
    /// </summary>
    private void portKeyReleased(object sender, PortKeyEventArgs e)
    {
        if (!e.Handled)
        {
            // Menu commands read the originating port from Tag, so the port that raised the key is
            // stored there before the menu handler is reused.
            portContextMenu.Tag = portControls[e.PortNumber - 1];

            switch (e.KeyCode)
            {
                case Keys.Back:
                case Keys.Delete:
                    // Delete acts on every entry in selectedPorts, not only the port that raised
                    // the key. These calls skip the Enabled flags set in contextMenuOpening, so a
                    // paste with nothing pending only refreshes.
                    contextMenuItemClicked(portContextMenu, new ToolStripItemClickedEventArgs(deleteMenuItem));
                    e.Handled = true;
                    return;
                default:
                    // Keys.Enter and Keys.Return are the same value.
                    if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Return)
                    {
                        OnPortDoubleClick(new PortEventArgs(e.PortNumber));
                        e.Handled = true;
                        return;
                    }
                    if (e.KeyCode == Keys.C && e.Control)
                    {
                        contextMenuItemClicked(portContextMenu, new ToolStripItemClickedEventArgs(copyMenuItem));
                        e.Handled = true;
                        return;
                    }
                    if (e.KeyCode == Keys.X && e.Control)
                    {
                        contextMenuItemClicked(portContextMenu, new ToolStripItemClickedEventArgs(cutMenuItem));
                        e.Handled = true;
                        return;
                    }
                    if (e.KeyCode == Keys.V && e.Control)
                    {
                        contextMenuItemClicked(portContextMenu, new ToolStripItemClickedEventArgs(pasteMenuItem));
                        e.Handled = true;
                        return;
                    }
                    break;

            }
        }
    }

    private void contextMenuOpening(object sender, System.ComponentModel.CancelEventArgs e)
    {
        contextMenuOpen = true;
        // Port numbers start at 1, so a source above 0 means a pending cut or copy, and -1 means
        // none. Copy and cut act on a single port; delete acts on any number.
        pasteMenuItem.Enabled = copySource > 0 || cutSource > 0;
        copyMenuItem.Enabled = selectedPorts.Count == 1;
        cutMenuItem.Enabled = selectedPorts.Count == 1;
        deleteMenuItem.Enabled = selectedPorts.Count >= 1;

    }

    private void contextMenuClosed(object sender, ToolStripDropDownClosedEventArgs e)
    {
        System.Console.WriteLine("Close");
        contextMenuOpen = false;
        // Redraws after the menu closes, since menu commands may have changed ports or selection.
        RefreshPortViews();
    }

    /// <summary>
    /// Menu clicks, submenu clicks and the key shortcuts in portKeyReleased all come here. Every
    /// path must set portContextMenu.Tag to a PortControl first, because the cut, copy and
    /// forwarding branches read it.
    /// </summary>
    private void contextMenuItemClicked(object sender, ToolStripItemClickedEventArgs e)
    {
        ContextItemEventArgs ea;
        // Cut and copy only record the port the menu or key came from; nothing changes until
        // paste. Setting one source clears the other.
        if (e.ClickedItem.Equals(cutMenuItem))
        {
            PortControl p = portContextMenu.Tag as PortControl;
            cutSource = p.PortNumber;
            copySource = -1;
            return;
        }
        else if (e.ClickedItem.Equals(copyMenuItem))
        {
            PortControl p = portContextMenu.Tag as PortControl;
            copySource = p.PortNumber;
            cutSource = -1;
            return;
        }
        else if (e.ClickedItem.Equals(pasteMenuItem))
        {
            pastePorts();
            return;
        }
        else if (e.ClickedItem.Equals(deleteMenuItem))
        {
            deleteSelectedPorts();
            return;
        }

        // Any other item, such as one a host adds through PortContextMenu, is passed on with the
        // number of the menu's port.
        var h = ContextItemClicked;
        if (h != null)
        {
            PortControl p = portContextMenu.Tag as PortControl;
            ea = new ContextItemEventArgs(e.ClickedItem, p.PortNumber);
            h(sender, ea);
        }
    }

    private void contextMenuItemAdded(object sender, ToolStripItemEventArgs e)
    {
        // Hooks submenu clicks to the same handler, so nested items also reach ContextItemClicked.
        if (e.Item is ToolStripMenuItem)
        {
            ((e.Item as ToolStripMenuItem)).DropDownItemClicked += new ToolStripItemClickedEventHandler(this.contextMenuItemClicked);
        }
    }

    /// <summary>
    /// components holds the context menu, which was created with it as its container, so disposing
    /// components disposes the menu too.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            if (components != null)
            {
                components.Dispose();
            }
        }
        base.Dispose(disposing);
    }

    #endregion

    #endregion

    #region Component Designer generated code

    /// <summary>
    /// Designer code that builds both panels, the eight port controls and the menu. It wires every
    /// port's events to the same handlers, so each handler finds its port from sender or from the
    /// event's PortNumber.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        this.splitContainer = new System.Windows.Forms.SplitContainer();
        this.stationaryPanel = new System.Windows.Forms.Panel();
        this.stationaryLabel = new System.Windows.Forms.Label();
        this.stationaryPort4 = new PortControl();
        this.stationaryPort3 = new PortControl();
        this.stationaryPort2 = new PortControl();
        this.stationaryPort1 = new PortControl();
        this.moveablePanel = new System.Windows.Forms.Panel();
        this.moveableLabel = new System.Windows.Forms.Label();
        this.moveablePort8 = new PortControl();
        this.moveablePort7 = new PortControl();
        this.moveablePort6 = new PortControl();
        this.moveablePort5 = new PortControl();
        this.portContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
        this.cutMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.copyMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.pasteMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.menuSeparator = new System.Windows.Forms.ToolStripSeparator();
        this.deleteMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.splitContainer.Panel1.SuspendLayout();
        this.splitContainer.Panel2.SuspendLayout();
        this.splitContainer.SuspendLayout();
        this.stationaryPanel.SuspendLayout();
        this.moveablePanel.SuspendLayout();
        this.portContextMenu.SuspendLayout();
        this.SuspendLayout();
        // 
        // splitContainer
        // 
        this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
        this.splitContainer.Location = new System.Drawing.Point(0, 0);
        this.splitContainer.Name = StringTable.GetText2(3907);
        // 
        // splitContainer.Panel1
        // 
        this.splitContainer.Panel1.Controls.Add(this.stationaryPanel);
        // 
        // splitContainer.Panel2
        // 
        this.splitContainer.Panel2.Controls.Add(this.moveablePanel);
        this.splitContainer.Size = new System.Drawing.Size(250, 142);
        this.splitContainer.SplitterDistance = 122;
        this.splitContainer.TabIndex = 0;
        // 
        // stationaryPanel
        // 
        this.stationaryPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.stationaryPanel.Controls.Add(this.stationaryLabel);
        this.stationaryPanel.Controls.Add(this.stationaryPort4);
        this.stationaryPanel.Controls.Add(this.stationaryPort3);
        this.stationaryPanel.Controls.Add(this.stationaryPort2);
        this.stationaryPanel.Controls.Add(this.stationaryPort1);
        this.stationaryPanel.Dock = System.Windows.Forms.DockStyle.Fill;
        this.stationaryPanel.Location = new System.Drawing.Point(0, 0);
        this.stationaryPanel.Name = StringTable.GetText2(3926);
        this.stationaryPanel.Size = new System.Drawing.Size(122, 142);
        this.stationaryPanel.TabIndex = 1;
        this.stationaryPanel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.portMouseMove);
        // 
        // stationaryLabel
        // 
        this.stationaryLabel.Anchor = System.Windows.Forms.AnchorStyles.None;
        this.stationaryLabel.Location = new System.Drawing.Point(18, 56);
        this.stationaryLabel.Name = StringTable.GetText2(3941);
        this.stationaryLabel.Size = new System.Drawing.Size(85, 28);
        this.stationaryLabel.TabIndex = 1;
        this.stationaryLabel.Text = StringTable.GetText2(3962);
        this.stationaryLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
        // 
        // stationaryPort4
        // 
        this.stationaryPort4.AllowDrop = true;
        this.stationaryPort4.Anchor = System.Windows.Forms.AnchorStyles.None;
        this.stationaryPort4.Location = new System.Drawing.Point(11, 11);
        this.stationaryPort4.Margin = new System.Windows.Forms.Padding(12);
        this.stationaryPort4.Name = StringTable.GetText2(3988);
        this.stationaryPort4.PortNumber = 4;
        this.stationaryPort4.PortSize = new System.Drawing.SizeF(0F, 0F);
        this.stationaryPort4.Text = StringTable.GetText2(3994);
        this.stationaryPort4.Selected = false;
        this.stationaryPort4.Size = new System.Drawing.Size(36, 36);
        this.stationaryPort4.TabIndex = 11;
        this.stationaryPort4.Enter += new System.EventHandler(this.portEntered);
        this.stationaryPort4.DoubleClicked += new System.EventHandler<PortEventArgs>(this.portDoubleClicked);
        this.stationaryPort4.Clicked += new System.EventHandler<PortEventArgs>(this.portClicked);
        this.stationaryPort4.PortSelectionChanged += new System.EventHandler<PortEventArgs>(this.portSelectionChanged);
        this.stationaryPort4.MouseMove += new System.Windows.Forms.MouseEventHandler(this.portMouseMove);
        this.stationaryPort4.DragDrop += new System.Windows.Forms.DragEventHandler(this.portDragDrop);
        this.stationaryPort4.DragEnter += new System.Windows.Forms.DragEventHandler(this.portDragEnter);
        this.stationaryPort4.PortKeyReleased += new System.EventHandler<PortKeyEventArgs>(this.portKeyReleased);
        this.stationaryPort4.Resize += new System.EventHandler(this.portResized);
        this.stationaryPort4.PortMouseUp += new System.EventHandler<PortMouseEventArgs>(this.portMouseUp);
        this.stationaryPort4.PortMouseDown += new System.EventHandler<PortMouseEventArgs>(this.portMouseDown);
        // 
        // stationaryPort3
        // 
        this.stationaryPort3.AllowDrop = true;
        this.stationaryPort3.Anchor = System.Windows.Forms.AnchorStyles.None;
        this.stationaryPort3.Location = new System.Drawing.Point(11, 95);
        this.stationaryPort3.Margin = new System.Windows.Forms.Padding(12);
        this.stationaryPort3.Name = StringTable.GetText2(3996);
        this.stationaryPort3.PortNumber = 3;
        this.stationaryPort3.PortSize = new System.Drawing.SizeF(0F, 0F);
        this.stationaryPort3.Text = StringTable.GetText2(4002);
        this.stationaryPort3.Selected = false;
        this.stationaryPort3.Size = new System.Drawing.Size(36, 36);
        this.stationaryPort3.TabIndex = 10;
        this.stationaryPort3.Enter += new System.EventHandler(this.portEntered);
        this.stationaryPort3.DoubleClicked += new System.EventHandler<PortEventArgs>(this.portDoubleClicked);
        this.stationaryPort3.Clicked += new System.EventHandler<PortEventArgs>(this.portClicked);
        this.stationaryPort3.PortSelectionChanged += new System.EventHandler<PortEventArgs>(this.portSelectionChanged);
        this.stationaryPort3.MouseMove += new System.Windows.Forms.MouseEventHandler(this.portMouseMove);
        this.stationaryPort3.DragDrop += new System.Windows.Forms.DragEventHandler(this.portDragDrop);
        this.stationaryPort3.DragEnter += new System.Windows.Forms.DragEventHandler(this.portDragEnter);
        this.stationaryPort3.PortKeyReleased += new System.EventHandler<PortKeyEventArgs>(this.portKeyReleased);
        this.stationaryPort3.Resize += new System.EventHandler(this.portResized);
        this.stationaryPort3.PortMouseUp += new System.EventHandler<PortMouseEventArgs>(this.portMouseUp);
        this.stationaryPort3.PortMouseDown += new System.EventHandler<PortMouseEventArgs>(this.portMouseDown);
        // 
        // stationaryPort2
        // 
        this.stationaryPort2.AllowDrop = true;
        this.stationaryPort2.Anchor = System.Windows.Forms.AnchorStyles.None;
        this.stationaryPort2.Location = new System.Drawing.Point(76, 95);
        this.stationaryPort2.Margin = new System.Windows.Forms.Padding(12);
        this.stationaryPort2.Name = StringTable.GetText2(4004);
        this.stationaryPort2.PortNumber = 2;
        this.stationaryPort2.PortSize = new System.Drawing.SizeF(0F, 0F);
        this.stationaryPort2.Text = StringTable.GetText2(4010);
        this.stationaryPort2.Selected = false;
        this.stationaryPort2.Size = new System.Drawing.Size(36, 36);
        this.stationaryPort2.TabIndex = 9;
        this.stationaryPort2.Enter += new System.EventHandler(this.portEntered);
        this.stationaryPort2.DoubleClicked += new System.EventHandler<PortEventArgs>(this.portDoubleClicked);
        this.stationaryPort2.Clicked += new System.EventHandler<PortEventArgs>(this.portClicked);
        this.stationaryPort2.PortSelectionChanged += new System.EventHandler<PortEventArgs>(this.portSelectionChanged);
        this.stationaryPort2.MouseMove += new System.Windows.Forms.MouseEventHandler(this.portMouseMove);
        this.stationaryPort2.DragDrop += new System.Windows.Forms.DragEventHandler(this.portDragDrop);
        this.stationaryPort2.DragEnter += new System.Windows.Forms.DragEventHandler(this.portDragEnter);
        this.stationaryPort2.PortKeyReleased += new System.EventHandler<PortKeyEventArgs>(this.portKeyReleased);
        this.stationaryPort2.Resize += new System.EventHandler(this.portResized);
        this.stationaryPort2.PortMouseUp += new System.EventHandler<PortMouseEventArgs>(this.portMouseUp);
        this.stationaryPort2.PortMouseDown += new System.EventHandler<PortMouseEventArgs>(this.portMouseDown);
        // 
        // stationaryPort1
        // 
        this.stationaryPort1.AllowDrop = true;
        this.stationaryPort1.Anchor = System.Windows.Forms.AnchorStyles.None;
        this.stationaryPort1.Location = new System.Drawing.Point(76, 11);
        this.stationaryPort1.Margin = new System.Windows.Forms.Padding(12);
        this.stationaryPort1.Name = StringTable.GetText2(4012);
        this.stationaryPort1.PortNumber = 1;
        this.stationaryPort1.PortSize = new System.Drawing.SizeF(0F, 0F);
        this.stationaryPort1.Text = StringTable.GetText2(4018);
        this.stationaryPort1.Selected = false;
        this.stationaryPort1.Size = new System.Drawing.Size(36, 36);
        this.stationaryPort1.TabIndex = 8;
        this.stationaryPort1.Enter += new System.EventHandler(this.portEntered);
        this.stationaryPort1.DoubleClicked += new System.EventHandler<PortEventArgs>(this.portDoubleClicked);
        this.stationaryPort1.Clicked += new System.EventHandler<PortEventArgs>(this.portClicked);
        this.stationaryPort1.PortSelectionChanged += new System.EventHandler<PortEventArgs>(this.portSelectionChanged);
        this.stationaryPort1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.portMouseMove);
        this.stationaryPort1.DragDrop += new System.Windows.Forms.DragEventHandler(this.portDragDrop);
        this.stationaryPort1.DragEnter += new System.Windows.Forms.DragEventHandler(this.portDragEnter);
        this.stationaryPort1.PortKeyReleased += new System.EventHandler<PortKeyEventArgs>(this.portKeyReleased);
        this.stationaryPort1.Resize += new System.EventHandler(this.portResized);
        this.stationaryPort1.PortMouseUp += new System.EventHandler<PortMouseEventArgs>(this.portMouseUp);
        this.stationaryPort1.PortMouseDown += new System.EventHandler<PortMouseEventArgs>(this.portMouseDown);
        // 
        // moveablePanel
        // 
        this.moveablePanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.moveablePanel.Controls.Add(this.moveableLabel);
        this.moveablePanel.Controls.Add(this.moveablePort8);
        this.moveablePanel.Controls.Add(this.moveablePort7);
        this.moveablePanel.Controls.Add(this.moveablePort6);
        this.moveablePanel.Controls.Add(this.moveablePort5);
        this.moveablePanel.Dock = System.Windows.Forms.DockStyle.Fill;
        this.moveablePanel.Location = new System.Drawing.Point(0, 0);
        this.moveablePanel.Name = StringTable.GetText2(4020);
        this.moveablePanel.Size = new System.Drawing.Size(124, 142);
        this.moveablePanel.TabIndex = 0;
        this.moveablePanel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.portMouseMove);
        // 
        // moveableLabel
        // 
        this.moveableLabel.Anchor = System.Windows.Forms.AnchorStyles.None;
        this.moveableLabel.Location = new System.Drawing.Point(19, 56);
        this.moveableLabel.Name = StringTable.GetText2(4034);
        this.moveableLabel.Size = new System.Drawing.Size(85, 28);
        this.moveableLabel.TabIndex = 12;
        this.moveableLabel.Text = StringTable.GetText2(4052);
        this.moveableLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
        // 
        // moveablePort8
        // 
        this.moveablePort8.AllowDrop = true;
        this.moveablePort8.Anchor = System.Windows.Forms.AnchorStyles.None;
        this.moveablePort8.Location = new System.Drawing.Point(74, 11);
        this.moveablePort8.Margin = new System.Windows.Forms.Padding(12);
        this.moveablePort8.Name = StringTable.GetText2(4076);
        this.moveablePort8.PortNumber = 8;
        this.moveablePort8.PortSize = new System.Drawing.SizeF(0F, 0F);
        this.moveablePort8.Text = StringTable.GetText2(3994);
        this.moveablePort8.Selected = false;
        this.moveablePort8.Size = new System.Drawing.Size(36, 36);
        this.moveablePort8.TabIndex = 11;
        this.moveablePort8.Enter += new System.EventHandler(this.portEntered);
        this.moveablePort8.DoubleClicked += new System.EventHandler<PortEventArgs>(this.portDoubleClicked);
        this.moveablePort8.Clicked += new System.EventHandler<PortEventArgs>(this.portClicked);
        this.moveablePort8.PortSelectionChanged += new System.EventHandler<PortEventArgs>(this.portSelectionChanged);
        this.moveablePort8.MouseMove += new System.Windows.Forms.MouseEventHandler(this.portMouseMove);
        this.moveablePort8.DragDrop += new System.Windows.Forms.DragEventHandler(this.portDragDrop);
        this.moveablePort8.DragEnter += new System.Windows.Forms.DragEventHandler(this.portDragEnter);
        this.moveablePort8.PortKeyReleased += new System.EventHandler<PortKeyEventArgs>(this.portKeyReleased);
        this.moveablePort8.Resize += new System.EventHandler(this.portResized);
        this.moveablePort8.PortMouseUp += new System.EventHandler<PortMouseEventArgs>(this.portMouseUp);
        this.moveablePort8.PortMouseDown += new System.EventHandler<PortMouseEventArgs>(this.portMouseDown);
        // 
        // moveablePort7
        // 
        this.moveablePort7.AllowDrop = true;
        this.moveablePort7.Anchor = System.Windows.Forms.AnchorStyles.None;
        this.moveablePort7.Location = new System.Drawing.Point(74, 95);
        this.moveablePort7.Margin = new System.Windows.Forms.Padding(12);
        this.moveablePort7.Name = StringTable.GetText2(4082);
        this.moveablePort7.PortNumber = 7;
        this.moveablePort7.PortSize = new System.Drawing.SizeF(0F, 0F);
        this.moveablePort7.Text = StringTable.GetText2(4002);
        this.moveablePort7.Selected = false;
        this.moveablePort7.Size = new System.Drawing.Size(36, 36);
        this.moveablePort7.TabIndex = 10;
        this.moveablePort7.Enter += new System.EventHandler(this.portEntered);
        this.moveablePort7.DoubleClicked += new System.EventHandler<PortEventArgs>(this.portDoubleClicked);
        this.moveablePort7.Clicked += new System.EventHandler<PortEventArgs>(this.portClicked);
        this.moveablePort7.PortSelectionChanged += new System.EventHandler<PortEventArgs>(this.portSelectionChanged);
        this.moveablePort7.MouseMove += new System.Windows.Forms.MouseEventHandler(this.portMouseMove);
        this.moveablePort7.DragDrop += new System.Windows.Forms.DragEventHandler(this.portDragDrop);
        this.moveablePort7.DragEnter += new System.Windows.Forms.DragEventHandler(this.portDragEnter);
        this.moveablePort7.PortKeyReleased += new System.EventHandler<PortKeyEventArgs>(this.portKeyReleased);
        this.moveablePort7.Resize += new System.EventHandler(this.portResized);
        this.moveablePort7.PortMouseUp += new System.EventHandler<PortMouseEventArgs>(this.portMouseUp);
        this.moveablePort7.PortMouseDown += new System.EventHandler<PortMouseEventArgs>(this.portMouseDown);
        // 
        // moveablePort6
        // 
        this.moveablePort6.AllowDrop = true;
        this.moveablePort6.Anchor = System.Windows.Forms.AnchorStyles.None;
        this.moveablePort6.Location = new System.Drawing.Point(11, 95);
        this.moveablePort6.Margin = new System.Windows.Forms.Padding(12);
        this.moveablePort6.Name = StringTable.GetText2(4088);
        this.moveablePort6.PortNumber = 6;
        this.moveablePort6.PortSize = new System.Drawing.SizeF(0F, 0F);
        this.moveablePort6.Text = StringTable.GetText2(4010);
        this.moveablePort6.Selected = false;
        this.moveablePort6.Size = new System.Drawing.Size(36, 36);
        this.moveablePort6.TabIndex = 9;
        this.moveablePort6.Enter += new System.EventHandler(this.portEntered);
        this.moveablePort6.DoubleClicked += new System.EventHandler<PortEventArgs>(this.portDoubleClicked);
        this.moveablePort6.Clicked += new System.EventHandler<PortEventArgs>(this.portClicked);
        this.moveablePort6.PortSelectionChanged += new System.EventHandler<PortEventArgs>(this.portSelectionChanged);
        this.moveablePort6.MouseMove += new System.Windows.Forms.MouseEventHandler(this.portMouseMove);
        this.moveablePort6.DragDrop += new System.Windows.Forms.DragEventHandler(this.portDragDrop);
        this.moveablePort6.DragEnter += new System.Windows.Forms.DragEventHandler(this.portDragEnter);
        this.moveablePort6.PortKeyReleased += new System.EventHandler<PortKeyEventArgs>(this.portKeyReleased);
        this.moveablePort6.Resize += new System.EventHandler(this.portResized);
        this.moveablePort6.PortMouseUp += new System.EventHandler<PortMouseEventArgs>(this.portMouseUp);
        this.moveablePort6.PortMouseDown += new System.EventHandler<PortMouseEventArgs>(this.portMouseDown);
        // 
        // moveablePort5
        // 
        this.moveablePort5.AllowDrop = true;
        this.moveablePort5.Anchor = System.Windows.Forms.AnchorStyles.None;
        this.moveablePort5.ImeMode = System.Windows.Forms.ImeMode.On;
        this.moveablePort5.Location = new System.Drawing.Point(11, 11);
        this.moveablePort5.Margin = new System.Windows.Forms.Padding(12);
        this.moveablePort5.Name = StringTable.GetText2(4094);
        this.moveablePort5.PortNumber = 5;
        this.moveablePort5.PortSize = new System.Drawing.SizeF(0F, 0F);
        this.moveablePort5.Text = StringTable.GetText2(4018);
        this.moveablePort5.Selected = false;
        this.moveablePort5.Size = new System.Drawing.Size(36, 36);
        this.moveablePort5.TabIndex = 8;
        this.moveablePort5.Enter += new System.EventHandler(this.portEntered);
        this.moveablePort5.DoubleClicked += new System.EventHandler<PortEventArgs>(this.portDoubleClicked);
        this.moveablePort5.Clicked += new System.EventHandler<PortEventArgs>(this.portClicked);
        this.moveablePort5.PortSelectionChanged += new System.EventHandler<PortEventArgs>(this.portSelectionChanged);
        this.moveablePort5.MouseMove += new System.Windows.Forms.MouseEventHandler(this.portMouseMove);
        this.moveablePort5.DragDrop += new System.Windows.Forms.DragEventHandler(this.portDragDrop);
        this.moveablePort5.DragEnter += new System.Windows.Forms.DragEventHandler(this.portDragEnter);
        this.moveablePort5.PortKeyReleased += new System.EventHandler<PortKeyEventArgs>(this.portKeyReleased);
        this.moveablePort5.Resize += new System.EventHandler(this.portResized);
        this.moveablePort5.PortMouseUp += new System.EventHandler<PortMouseEventArgs>(this.portMouseUp);
        this.moveablePort5.PortMouseDown += new System.EventHandler<PortMouseEventArgs>(this.portMouseDown);
        // 
        // portContextMenu
        // 
        this.portContextMenu.AllowMerge = false;
        this.portContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cutMenuItem,
            this.copyMenuItem,
            this.pasteMenuItem,
            this.menuSeparator,
            this.deleteMenuItem});
        this.portContextMenu.Name = StringTable.GetText2(4100);
        this.portContextMenu.Size = new System.Drawing.Size(151, 98);
        this.portContextMenu.Closed += new System.Windows.Forms.ToolStripDropDownClosedEventHandler(this.contextMenuClosed);
        this.portContextMenu.ItemAdded += new System.Windows.Forms.ToolStripItemEventHandler(this.contextMenuItemAdded);
        this.portContextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuOpening);
        this.portContextMenu.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.contextMenuItemClicked);
        // 
        // cutMenuItem
        // 
        this.cutMenuItem.Image = CustomCommon.Properties.Resources.CutIcon;
        this.cutMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.cutMenuItem.Name = StringTable.GetText2(3070);
        this.cutMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.X;
        this.cutMenuItem.Size = new System.Drawing.Size(150, 22);
        this.cutMenuItem.Text = StringTable.GetText2(4122);
        // 
        // copyMenuItem
        // 
        this.copyMenuItem.Image = CustomCommon.Properties.Resources.CopyIcon;
        this.copyMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.copyMenuItem.Name = StringTable.GetText2(3095);
        this.copyMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C;
        this.copyMenuItem.Size = new System.Drawing.Size(150, 22);
        this.copyMenuItem.Text = StringTable.GetText2(4127);
        // 
        // pasteMenuItem
        // 
        this.pasteMenuItem.Image = CustomCommon.Properties.Resources.PasteIcon;
        this.pasteMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.pasteMenuItem.Name = StringTable.GetText2(3122);
        this.pasteMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V;
        this.pasteMenuItem.Size = new System.Drawing.Size(150, 22);
        this.pasteMenuItem.Text = StringTable.GetText2(4133);
        // 
        // menuSeparator
        // 
        this.menuSeparator.Name = StringTable.GetText2(4140);
        this.menuSeparator.Size = new System.Drawing.Size(147, 6);
        // 
        // deleteMenuItem
        // 
        this.deleteMenuItem.Image = CustomCommon.Properties.Resources.DeleteIcon;
        this.deleteMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.deleteMenuItem.Name = StringTable.GetText2(3151);
        this.deleteMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Delete;
        this.deleteMenuItem.Size = new System.Drawing.Size(150, 22);
        this.deleteMenuItem.Text = StringTable.GetText2(4159);
        // 
        // PortGridControl
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.splitContainer);
        this.Name = StringTable.GetText2(4167);
        this.Size = new System.Drawing.Size(250, 142);
        this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.portMouseMove);
        this.splitContainer.Panel1.ResumeLayout(false);
        this.splitContainer.Panel2.ResumeLayout(false);
        this.splitContainer.ResumeLayout(false);
        this.stationaryPanel.ResumeLayout(false);
        this.moveablePanel.ResumeLayout(false);
        this.portContextMenu.ResumeLayout(false);
        this.ResumeLayout(false);
    }

    #endregion

    /// <summary>
    /// Carries the number of the port the context menu was opened on, along with the clicked item.
    /// </summary>
    public class ContextItemEventArgs : ToolStripItemClickedEventArgs
    {
        private int portNumber;

        /// <summary>
        /// portNumber is one-based and is taken from the PortControl stored in the menu's Tag.
        /// </summary>
        public ContextItemEventArgs(ToolStripItem clickedItem, int portNumber)
            : base(clickedItem)
        {
            this.portNumber = portNumber;
        }

        /// <summary>
        /// Settable by subscribers. The control does not read it back after raising
        /// ContextItemClicked.
        /// </summary>
        public int PortNumber
        {
            get { return portNumber; }
            set { portNumber = value; }
        }
    }
}
