/*
 * Shows one nozzle position as a link label, painting a caption box whose text comes from Parts
 * and Selection and whose fill color comes from the nozzle's flow. A left click opens
 * NozzleInputForm on the nozzle. Dragging onto another label copies the nozzle or swaps the two.
 * The context menu cuts, copies, pastes or clears it. Cut and copy put a NozzleMove in Parent.Tag,
 * which a paste on any label under the same parent reads back, and drag, drop and paste all end in
 * ApplyMove. Selection is the position number, written into the nozzle's Location whenever a
 * nozzle lands on this label.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Common;
using IxdeTec.Popup;

/// <summary>
/// Selection is the position this label stands for and Nozzle is the data shown there; ApplyMove
/// reads both from another EditableControl.
/// </summary>
public class NozzleLabel : LinkLabel, EditableControl
{
    /// <summary>
    /// Set by HandleLinkClicked and cleared in OnMouseUp before the base call, so OnMouseUp can
    /// tell whether the base class already raised LinkClicked for this release.
    /// </summary>
    private bool linkClickHandled;
    private FlangeSpec nozzle;
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.ContextMenuStrip contextMenu;
    private System.Windows.Forms.ToolStripMenuItem cutMenuItem;
    private System.Windows.Forms.ToolStripMenuItem copyMenuItem;
    private System.Windows.Forms.ToolStripMenuItem pasteMenuItem;
    private System.Windows.Forms.ToolStripMenuItem clearMenuItem;
    private ReportFlags parts;
    private int selection;

    public NozzleLabel()
    {
        InitializeComponent();
        // Double buffering with all painting done in WM_PAINT keeps the box drawn in
        // OnPaintBackground from flickering on the frequent Invalidate calls.
        this.SetStyle( ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true );
        nozzle = new FlangeSpec();
        AllowDrop = true;
        MouseMove += new MouseEventHandler( this.HandleMouseMove );
        DragOver += new DragEventHandler( this.HandleDragOver );
        LinkClicked += new LinkLabelLinkClickedEventHandler( this.HandleLinkClicked );
        Parts = ReportFlags.Standard;
        // Visited links use the normal link color, so the label looks the same after it has been
        // clicked.
        VisitedLinkColor = LinkColor;
        // Selection 0 is outside both caption ranges, so a new label paints an empty caption until
        // a position is assigned.
        Selection = 0;
        DragDrop += new DragEventHandler( this.HandleDragDrop );
    }

    /// <summary>
    /// Base tints for hot and cold flows; GetFlowColor lightens them once for inlets and further
    /// for outlets.
    /// </summary>
    private Color hotColor = CredentialHelpers.AccentColor;
    private Color coldColor = CredentialHelpers.HighlightColor;
    private Color otherColor = Color.Gray;
    private Color defaultColor = Color.White;
    /// <summary>
    /// Point of the last left press; Point.Empty means no press is pending, so a press exactly at
    /// (0,0) cannot start a drag.
    /// </summary>
    private Point dragStart = Point.Empty;

    [Browsable( false )]
    public FlangeSpec Nozzle
    {
        get
        {
            return nozzle;
        }

        set
        {
            nozzle = value;
            // A null nozzle is stored without a subscription; otherwise the label repaints
            // whenever the nozzle raises Changed.
            if (nozzle != null)
            {
                ( (ICopyable)nozzle ).Changed += new EventHandler( this.OnNozzleChanged );
            }

            Invalidate();
        }
    }

    private void OnNozzleChanged( object sender, EventArgs e )
    {
        Invalidate();
    }

    public ReportFlags Parts
    {
        get => parts;
        set => parts = value;
    }

    /// <summary>
    /// Setting Selection or Parts does not repaint, so callers must Invalidate to see a new
    /// caption.
    /// </summary>
    [DefaultValue( 0 )]
    public int Selection
    {
        get => selection;
        set => selection = value;
    }

    public override string Text
    {
        get
        {
            // In the designer, or with no nozzle, the plain Text value is used; at run time the
            // nozzle's own string is the text.
            if (!DesignMode && nozzle != null)
            {
                return nozzle.ToString();
            }

            return base.Text;
        }

        set => base.Text = value;
    }

    public bool IsMidRange( int value )
    {
        // Accepts exactly 5 through 8, the second group of four positions, which GetLabelText
        // renumbers from 1.
        for (int i = 5; i <= 8; i++)
        {
            if (value == i)
            {
                return true;
            }
        }

        return false;
    }

    public bool IsLowRange( int value )
    {
        // Positions 1 through 4; 0 and negatives fall outside.
        return value > 0 && value <= 4;
    }

    protected override void OnPaintBackground( PaintEventArgs e )
    {
        base.OnPaintBackground( e );
        // Only the width is used below, to right-align the caption box; the location part does not
        // affect where it lands.
        Rectangle bounds = new Rectangle( Location, Size );

        this.DrawLabelText( e.Graphics, bounds, this.GetLabelText() );
    }

    protected void DrawLabelText( Graphics graphics, Rectangle bounds, string text )
    {
        // The caption font is 10 percent larger than the control font; the using block disposes it
        // after drawing.
        using (Font font = new Font( Font.FontFamily, Font.Size * 1.1f, FontStyle.Regular, Font.Unit ))

        {
            SizeF measured = graphics.MeasureString( text, font );
            Size textSize = measured.ToSize();
            Rectangle area = bounds;
            area.Size = textSize;
            // Inflate adds 3 pixels on each side horizontally and 2 vertically, so 40 by 14 text
            // becomes a 46 by 18 box.
            area.Inflate( 3, 2 );
            // Right-aligns the box at the top edge, so a 100 pixel wide label puts a 46 pixel box
            // at x = 54.
            area.Location = new Point( bounds.Width - area.Width, 0 );
            using (SolidBrush brush = new SolidBrush( this.GetFlowColor() ))
            {
                graphics.FillRectangle( brush, area );
            }

            // The text is centered in the same rectangle as the fill, black on a transparent back,
            // so the flow color shows through.
            TextRenderer.DrawText(
                graphics,
                text,
                font,
                area,
                Color.Black,
                Color.Transparent,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter );
        }
    }

    private string GetLabelText()
    {
        string label = string.Empty;
        ReportFlags flags = Parts;
        // Parts picks the caption scheme; any value not listed leaves the caption empty.
        switch (flags)
        {
            case ReportFlags.Standard:
            case ReportFlags.Extended:
            case ReportFlags.Detailed:
            case ReportFlags.Custom:
            {
                // The numbered schemes split positions into two groups of four, each counted from
                // 1: Selection 3 gives the first prefix plus 3, and Selection 6 gives the second
                // prefix plus 2.
                if (IsLowRange( Selection ))
                {
                    label = StringTable.GetText2( 10202 ) + Selection;
                }
                else if (this.IsMidRange( Selection ))
                {
                    label = StringTable.GetText2( 9854 ) + (Selection - 4);
                }

                break;
            }

            case ReportFlags.Named:
            case ReportFlags.Compact:
            {
                // Named schemes use one string per position from 1 to 8; any other selection
                // leaves the caption empty.
                switch (Selection)
                {
                    case 1:
                    {
                        label = StringTable.GetText2( 57871 );
                        break;
                    }

                    case 2:
                    {
                        label = StringTable.GetText2( 57875 );
                        break;
                    }

                    case 3:
                    {
                        label = StringTable.GetText2( 57879 );
                        break;
                    }

                    case 4:
                    {
                        label = StringTable.GetText2( 57883 );
                        break;
                    }

                    case 5:
                    {
                        label = StringTable.GetText2( 57887 );
                        break;
                    }

                    case 6:
                    {
                        label = StringTable.GetText2( 57891 );
                        break;
                    }

                    case 7:
                    {
                        label = StringTable.GetText2( 57895 );
                        break;
                    }

                    case 8:
                    {
                        label = StringTable.GetText2( 57899 );
                        break;
                    }
                }

                break;
            }
        }

        return label;
    }

    private Color GetFlowColor()
    {
        Color color = defaultColor;
        // The designer has no real nozzle, so the box stays the default white there.
        if (!DesignMode)
        {
            // The color follows Payload.Flow, not the FlangeSpec's own Flow, although ApplyMove
            // sets both; flow values not listed keep white.
            NozzleFlow flow = Nozzle.Payload.Flow;
            switch (flow)
            {
                case NozzleFlow.NotSet:
                {
                    color = defaultColor;
                    break;
                }

                case NozzleFlow.HotInlet:
                {
                    color = ControlPaint.Light( hotColor );
                    break;
                }

                case NozzleFlow.HotOutlet:
                {
                    // An outlet is a paler shade of the same base as its inlet, so both ends of
                    // one stream share a hue.
                    color = ControlPaint.LightLight( ControlPaint.Light( hotColor ) );
                    break;
                }

                case NozzleFlow.ColdInlet:
                {
                    color = ControlPaint.Light( coldColor );
                    break;
                }

                case NozzleFlow.ColdOutlet:
                {
                    color = ControlPaint.LightLight( ControlPaint.Light( coldColor ) );
                    break;
                }

                case NozzleFlow.Other:
                {
                    color = ControlPaint.LightLight( otherColor );
                    break;
                }
            }
        }

        return color;
    }

    private void HandleLinkClicked( object sender, LinkLabelLinkClickedEventArgs e )
    {
        // Tells OnMouseUp that the base class raised this event, so it is not raised a second
        // time.
        linkClickHandled = true;

        // Other buttons do nothing here; the right button is left to the context menu.
        if (e.Button == MouseButtons.Left)
        {
            // The label is expected on an ExchangerDataForm, which supplies the standard, units
            // and catalog for the dialog.
            ExchangerDataForm form = FindForm() as ExchangerDataForm;
            NozzleInputForm dialog = new NozzleInputForm( form.PrimaryLayout.EngineeringStandard.Standard )
            {
                Units = form.Units,
                NozzleSize = Selection,
                NozzleData = Nozzle,
                CodeCatalog = form.ModelSelector
            };

            if (dialog.ShowDialog() == DialogResult.OK)
            {
                // On OK the edited nozzle is pinned to this label's position, whatever location
                // the dialog left.
                dialog.NozzleData.Payload.Location = (NozzleLocation)Selection;
            }

            Invalidate();
        }
    }

    private void HandleMouseMove( object sender, MouseEventArgs e )
    {
        // A drag starts only after the pointer moves more than 5 pixels on either axis from the
        // press, so a plain click still reaches the link handler.
        int threshold = 5;
        Point location = e.Location;
        if (e.Button == MouseButtons.Left && dragStart != Point.Empty)
        {
            Point current = e.Location;

            if (Math.Abs( location.X - dragStart.X ) > threshold || Math.Abs( current.Y - dragStart.Y ) > threshold)
            {
                // The label itself is the drag data; targets read it back by the type NozzleLabel.
                DoDragDrop( this, DragDropEffects.Copy | DragDropEffects.Move );
            }
        }
    }

    private void HandleDragDrop( object sender, DragEventArgs e )
    {
        // At drop time the mouse button is already up, so a KeyState of exactly 8 means only Ctrl
        // is held and the drop copies; anything else swaps the two nozzles.
        EditableControl source = (EditableControl)e.Data.GetData( typeof(NozzleLabel) );
        NozzleOperation operation = e.KeyState == 8 ? NozzleOperation.Copy : NozzleOperation.Swap;
        NozzleMove nozzleMove = new NozzleMove( source, operation );
        this.ApplyMove( nozzleMove );
    }

    private void HandleDragOver( object sender, DragEventArgs e )
    {
        // Only drags carrying a NozzleLabel are accepted.
        object data = e.Data.GetData( typeof(NozzleLabel) );
        if (data == null)
        {
            e.Effect = DragDropEffects.None;
            return;
        }

        EditableControl source = (EditableControl)e.Data.GetData( typeof(NozzleLabel) );
        // A label with the same position as the source refuses the drop, which also covers
        // dropping a label on itself; a refused drop raises no DragDrop.
        if (source.Selection == this.Selection)
        {
            e.Effect = DragDropEffects.None;
            return;
        }

        // KeyState 9 is the left button plus Ctrl, shown as a copy; 1 is the left button alone,
        // shown as a move that the drop turns into a swap. Other combinations leave the effect
        // unchanged.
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

    private void HandleMenuItemClicked( object sender, ToolStripItemClickedEventArgs e )
    {
        ToolStripItem clickedItem = e.ClickedItem;
        if (object.Equals( clickedItem, cutMenuItem ))
        {
            NozzleMove move = new NozzleMove( this, NozzleOperation.Move );
            // Parent.Tag acts as a clipboard shared by every label under the same parent. Cut
            // changes nothing until the paste applies the Move and empties the clipboard.
            Parent.Tag = move;
        }
        else if (object.Equals( e.ClickedItem, copyMenuItem ))
        {
            // Copy leaves the source untouched and its entry stays in Parent.Tag, so it can be
            // pasted repeatedly.
            NozzleMove move = new NozzleMove( this, NozzleOperation.Copy );
            Parent.Tag = move;
        }
        else if (object.Equals( e.ClickedItem, clearMenuItem ))
        {
            // Clear replaces the whole payload with a fresh Nozzle2 and resets the flow.
            Nozzle.Payload = new Nozzle2();
            Nozzle.Flow = NozzleFlow.NotSet;
        }

        // Paste is tested apart from the chain above; HandleMenuOpening enables it only while
        // Parent.Tag holds a NozzleMove.
        if (object.Equals( e.ClickedItem, pasteMenuItem ))
        {
            NozzleMove move = (NozzleMove)Parent.Tag;
            ApplyMove( move );
            // A cut is pasted once: its source is emptied by the move, so a second paste would
            // move that empty nozzle over the next label.
            if (move.Operation == NozzleOperation.Move)
            {
                Parent.Tag = null;
            }
        }

        // Repaints this label after any item, including one that changed nothing.
        Invalidate();
    }

    private void ApplyMove( NozzleMove move )
    {
        // Each operation sets Location to the receiving label's Selection, except that Swap leaves
        // a location of 0 or below unchanged.
        NozzleOperation operation = move.Operation;
        switch (operation)
        {
            case NozzleOperation.Copy:
            {
                // Assigned through the property so the new instance's Changed event repaints this
                // label. The source is kept first: pasted onto this label, it is this label's own
                // Nozzle.
                FlangeSpec source = move.Nozzle.Nozzle;
                Nozzle = new FlangeSpec();
                Nozzle.Payload.NominalSize = source.Payload.NominalSize;
                Nozzle.Payload.ConnectionCode = source.Payload.ConnectionCode;
                // The copy takes this label's position, not the source's.
                Nozzle.Payload.Location = (NozzleLocation)Selection;
                Nozzle.Payload.RatingCode = source.Payload.RatingCode;
                Nozzle.Payload.Projection = source.Payload.Projection.Clone();
                Nozzle.Flow = source.Flow;
                Nozzle.Payload.Flow = source.Payload.Flow;
                Nozzle.Payload.IsElbow = source.Payload.IsElbow;
                Nozzle.Payload.MatlCode = source.Payload.MatlCode;
                break;
            }

            case NozzleOperation.Move:
            {
                // Move writes into this label's existing FlangeSpec instead of replacing it, so
                // the Changed subscription it already has stays.
                Nozzle.Payload.NominalSize = move.Nozzle.Nozzle.Payload.NominalSize;
                Nozzle.Payload.ConnectionCode = move.Nozzle.Nozzle.Payload.ConnectionCode;
                Nozzle.Payload.Location = (NozzleLocation)Selection;
                Nozzle.Payload.RatingCode = move.Nozzle.Nozzle.Payload.RatingCode;
                // Dimensions are taken by reference. A source other than this label gets a fresh
                // Nozzle2 just below, so the object ends up held by this position only.
                Nozzle.Payload.Projection = move.Nozzle.Nozzle.Payload.Projection;
                Nozzle.Flow = move.Nozzle.Nozzle.Flow;
                Nozzle.Payload.Flow = move.Nozzle.Nozzle.Payload.Flow;
                Nozzle.Payload.IsElbow = move.Nozzle.Nozzle.Payload.IsElbow;
                Nozzle.Payload.MatlCode = move.Nozzle.Nozzle.Payload.MatlCode;
                // Moving a nozzle onto its own label only rewrites its Location; emptying the
                // source there would wipe the data just moved.
                if (move.Nozzle != this)
                {
                    move.Nozzle.Nozzle.Payload = new Nozzle2();
                    move.Nozzle.Nozzle.Flow = NozzleFlow.NotSet;
                }
                break;
            }

            case NozzleOperation.Swap:
            {
                // Both sides are cloned, so after the swap neither label holds the other's
                // original instance.
                FlangeSpec previous = (FlangeSpec)Nozzle.Clone();
                Nozzle = (FlangeSpec)move.Nozzle.Nozzle.Clone();
                // Flow is assigned explicitly after the clone.
                Nozzle.Flow = move.Nozzle.Nozzle.Flow;
                if ((int)Nozzle.Payload.Location > 0)
                {
                    Nozzle.Payload.Location = (NozzleLocation)Selection;
                }

                // Example: this label at position 3 holds A and the source at 6 holds B;
                // afterwards this label holds a copy of B with Location 3 and the source a copy of
                // A with Location 6.
                move.Nozzle.Nozzle = previous;
                move.Nozzle.Nozzle.Flow = previous.Flow;
                if ((int)previous.Payload.Location > 0)
                {
                    move.Nozzle.Nozzle.Payload.Location = (NozzleLocation)move.Nozzle.Selection;
                }

                break;
            }
        }
    }

    private void HandleMenuOpening( object sender, System.ComponentModel.CancelEventArgs e )
    {
        if (Parent.Tag is NozzleMove)
        {
            // Paste is offered only while Parent.Tag holds a NozzleMove; pasting a cut clears it.
            pasteMenuItem.Enabled = true;
        }
        else
        {
            pasteMenuItem.Enabled = false;
        }
    }

    //## the start point of a possible drag and drop operation
    protected override void OnMouseDown( MouseEventArgs e )
    {
        // HandleMouseMove measures the 5 pixel drag threshold from this point.
        dragStart = e.Location;
        base.OnMouseDown( e );
    }

    protected override void OnMouseUp( MouseEventArgs e )
    {
        // Clearing the press point ends any pending drag.
        dragStart = Point.Empty;
        linkClickHandled = false;
        base.OnMouseUp( e );
        if (!linkClickHandled)
        {
            // Raises LinkClicked for the first link when the base class did not, so a release
            // anywhere on the label reaches HandleLinkClicked with the released button.
            base.OnLinkClicked( new LinkLabelLinkClickedEventArgs( base.Links[0], e.Button ) );
        }
    }

    protected override void Dispose( bool disposing )
    {
        // The context menu was created in this container, so disposing the container disposes the
        // menu too.
        if (disposing && components != null)
        {
            components.Dispose();
        }

        base.Dispose( disposing );
    }

    /// <summary>
    /// Builds the context menu of cut, copy, paste and clear with hidden shortcuts Ctrl+X, Ctrl+C,
    /// Ctrl+V and Delete, and wires its Opening and ItemClicked events.
    /// </summary>
    private void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
        contextMenu = new System.Windows.Forms.ContextMenuStrip( components );
        cutMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        copyMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        pasteMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        clearMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        contextMenu.SuspendLayout();
        this.SuspendLayout();

        contextMenu.Items.AddRange( new System.Windows.Forms.ToolStripItem[]
        {
            this.cutMenuItem, copyMenuItem, pasteMenuItem, clearMenuItem
        } );

        contextMenu.Name = StringTable.GetText2( 57903 );
        contextMenu.Size = new System.Drawing.Size( 99, 92 );
        contextMenu.Opening += new System.ComponentModel.CancelEventHandler( this.HandleMenuOpening );
        contextMenu.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler( this.HandleMenuItemClicked );

        cutMenuItem.Name = StringTable.GetText2( 3070 );
        cutMenuItem.ShortcutKeys = ( (System.Windows.Forms.Keys)( ( (int)'X' ) | ( (int)System.Windows.Forms.Keys.Control ) ) );
        cutMenuItem.ShowShortcutKeys = false;
        cutMenuItem.Size = new System.Drawing.Size( 98, 22 );
        cutMenuItem.Text = StringTable.GetText2( 3091 );

        copyMenuItem.Name = StringTable.GetText2( 3095 );
        copyMenuItem.ShortcutKeys = ( (System.Windows.Forms.Keys)( ( (int)'C' ) | ( (int)System.Windows.Forms.Keys.Control ) ) );
        copyMenuItem.ShowShortcutKeys = false;
        copyMenuItem.Size = new System.Drawing.Size( 98, 22 );
        copyMenuItem.Text = StringTable.GetText2( 3117 );

        pasteMenuItem.Name = StringTable.GetText2( 3122 );
        pasteMenuItem.ShortcutKeys = ( (System.Windows.Forms.Keys)( ( (int)'V' ) | ( (int)System.Windows.Forms.Keys.Control ) ) );
        pasteMenuItem.ShowShortcutKeys = false;
        pasteMenuItem.Size = new System.Drawing.Size( 98, 22 );
        pasteMenuItem.Text = StringTable.GetText2( 3145 );

        clearMenuItem.Name = StringTable.GetText2( 3151 );
        clearMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Delete;
        clearMenuItem.ShowShortcutKeys = false;
        clearMenuItem.Size = new System.Drawing.Size( 98, 22 );
        clearMenuItem.Text = StringTable.GetText2( 3175 );

        this.ContextMenuStrip = contextMenu;
        contextMenu.ResumeLayout( false );
        this.ResumeLayout( false );
    }
}
