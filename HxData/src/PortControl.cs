/*
 * Draws one round port whose fill color follows the flow of its ICopyable Port, with a centered
 * label and a rim that shows focus or selection, and re-raises clicks, keys and mouse events
 * tagged with PortNumber. OnPaint picks the color and works out the port rectangle. It then calls
 * DrawEdges, DrawPort and DrawLabel in turn, each working on a rectangle shrunk from the one
 * before, and finally clips the control to a circle. While another PortControl is dragged over it,
 * the control previews that port's size and a clone of its Port. The dragging flag keeps savedPort
 * and savedPortSize untouched during the preview, so OnDragLeave and OnDragDrop can put the
 * originals back.
 */
using System;


using System.ComponentModel;

using System.Data;

using System.Drawing;

using System.Drawing.Drawing2D;


using System.Windows.Forms;



public class PortControl : UserControl

{

    private IContainer components;

    /// <summary>
    /// Created in InitializeComponent and owned by components. Its Active flag also tells
    /// OnMouseEnter whether the tip is already showing.
    /// </summary>
    private ToolTip toolTip;



    [Description("Occurs when the port is Clicked."), Browsable(true)]

    public event EventHandler<PortEventArgs> Clicked;



    #region " fields and properties "



    private int portNumber;

    /// <summary>
    /// RefreshProperties.Repaint only refreshes the designer's property grid. The setter stores the
    /// value without repainting, and the number is read each time an event argument is built.
    /// </summary>
    [RefreshProperties(RefreshProperties.Repaint)]

    public int PortNumber

    {

        get { return portNumber; }

        set

        {

            if (portNumber != value)

            {

                portNumber = value;

            }

        }

    }



    private Color hotColor = CredentialHelpers.AccentColor;

    private Color coldColor = CredentialHelpers.HighlightColor;

    private Color edgeBaseColor = Color.BurlyWood;

    private Color otherColor = Color.Gray;

    private Color emptyColor = Color.White;



    /// <summary>
    /// Never null after construction, because the Port setter calls port.Equals and OnPaint reads
    /// Port.Flow.
    /// </summary>
    private ICopyable port;

    [RefreshProperties(RefreshProperties.Repaint)]

    public ICopyable Port

    {

        get { return port; }

        set

        {

            if (!port.Equals(value))

            {

                port = value;



                // Refreshed is routed to OnPortChanged, which raises Resize. Changed is routed to
                // OnPortInvalidated, which only repaints.
                port.Refreshed += OnPortChanged;

                port.Changed += OnPortInvalidated;



                Invalidate();

            }



            // Outside a drag, every assignment, including an equal port, becomes the port to
            // restore. The preview inside OnDragEnter leaves savedPort alone.
            if (!dragging) { savedPort = port; }

        }

    }



    private SizeF portSize = SizeF.Empty;

    [RefreshProperties(RefreshProperties.Repaint)]

    public SizeF PortSize

    {

        get { return portSize; }

        set

        {

            if (portSize != value)

            {

                // SizeF.Empty is ignored and the previous size is kept, because an empty size
                // means "fill the client area" in OnPaint; only the saved size is put back when it
                // is empty, so a drag preview on a port with no size can be undone.
                if (!value.Equals(SizeF.Empty) || value.Equals(savedPortSize))

                {

                    portSize = value;

                    // Raises Resize and, because ResizeRedraw is set in the constructor, repaints.
                    // This is skipped during a drag so no Resize handlers run for a preview size.
                    if (!dragging) { base.OnResize(EventArgs.Empty); }

                }

            }

            // Follows the stored size rather than the requested one, so an ignored empty size
            // never overwrites it.
            if (!dragging) { savedPortSize = portSize; }

        }

    }



    /// <summary>
    /// Rewritten by DrawEdges on every paint. The Selected getter reports true whenever this
    /// differs from Black.
    /// </summary>
    internal Color edgeColor = Color.Black;

    private bool selected;



    public bool Selected

    {

        get

        {

            // edgeColor is non-black only after DrawEdges drew a focused or held rim, so this can
            // read true while the selected field is false.
            return edgeColor != Color.Black || selected;

        }

        set

        {

            bool tmpSelected = selected;



            // Compares only the field, so PortSelectionChanged fires once per real change of the
            // field, whatever edgeColor holds.
            if (tmpSelected != value)
            {
                selected = value;



                OnSelectionChanged(new PortEventArgs(PortNumber));
            }
        }
    }



    private string text;

    /// <summary>
    /// The new modifier hides Control.Text, so code holding this object as a Control uses the base
    /// property, while DrawLabel paints only this field.
    /// </summary>
    [RefreshProperties(RefreshProperties.Repaint), Browsable(true), Description("Gets or sets the Text of the control.")]

    public new string Text

    {

        get { return text; }

        set

        {

            // text starts as "" in the constructor, so this Equals call has an instance.
            if (!text.Equals(value))

            {

                text = value;



                OnTextChanged(EventArgs.Empty);

            }

        }

    }





    private ICopyable savedPort;

    private SizeF savedPortSize = SizeF.Empty;



    private bool dragging = false;



    private int portOffset;



    #endregion



    #region " constructors and destructor "



    public PortControl()

    {

        // UserPaint with AllPaintingInWmPaint and DoubleBuffer lets OnPaint draw everything into
        // one buffer. ResizeRedraw repaints on each size change, and StandardClick lets OnClick
        // fire.
        SetStyle(

          ControlStyles.UserPaint |

          ControlStyles.ResizeRedraw |

          ControlStyles.StandardClick |

          ControlStyles.AllPaintingInWmPaint |

          ControlStyles.DoubleBuffer,

          true);



        UpdateStyles();



        // Gives the Port setter and OnPaint an instance before anything is assigned. savedPort
        // starts equal, so an early drag leave restores this port.
        port = new FlowNozzle2<object>();

        savedPort = port;

        text = "";



        InitializeComponent();



        // Must follow InitializeComponent, which creates toolTip.
        toolTip.Active = false;



        // Each factor is the share of the gradient's end color at that position. The rim stays
        // pure edgeColor over the first 20 percent, reaches 40 percent at position 0.6 and is full
        // port color from 0.8. The recess never drops below 20 percent of its lighter color.
        edgeBlend.Positions = new float[] { 0f, 0.2f, 0.4f, 0.6f, 0.8f, 1f };

        edgeBlend.Factors = new float[] { 0f, 0f, 0.2f, 0.4f, 1f, 1f };

        recessBlend.Positions = new float[] { 0f, 0.2f, 0.4f, 0.6f, 0.8f, 1f };

        recessBlend.Factors = new float[] { 0.2f, 0.2f, 0.4f, 0.4f, 1f, 1f };

    }



    protected override void Dispose(bool disposing)

    {

        if (disposing && components != null)

        {

            components.Dispose();

        }



        base.Dispose(disposing);

    }



    #endregion



    #region " event handlers "



    [Browsable(true), Description("Occurs when the port is DoubleClicked.")]

    public event EventHandler<PortEventArgs> DoubleClicked;



    [Browsable(true), Description("Occurs when a key is pressed while the control has focus.")]

    public event EventHandler<PortKeyEventArgs> PortKeyPressed;



    [Browsable(true), Description("Occurs when a key is released while the control has focus.")]

    public event EventHandler<PortKeyEventArgs> PortKeyReleased;



    [Browsable(true), Description("Occurs when the mouse button has been pressed")]

    public event EventHandler<PortMouseEventArgs> PortMouseDown;



    [Browsable(true), Description("Occurs when the mouse button has been pressed then released.")]

    public event EventHandler<PortMouseEventArgs> PortMouseUp;



    [Browsable(true), Description("Occurs when the Selected property changes.")]

    public event EventHandler<PortEventArgs> PortSelectionChanged;



    #endregion



    #region " Drawing routines and other internals "



    private Font labelFont = new Font("tahoma", 8.0F, FontStyle.Regular);

    private SolidBrush backBrush = new SolidBrush(Color.FromKnownColor(KnownColor.Control));

    private Blend edgeBlend = new Blend();

    private Blend recessBlend = new Blend();



    /// <summary>
    /// Releases the font and brush when the object is collected, since Dispose(bool) releases only
    /// components.
    /// </summary>
    ~PortControl()

    {

        labelFont.Dispose();

        backBrush.Dispose();

    }



    protected override void OnPaint(PaintEventArgs pe)

    {



        // emptyColor also tells DrawEdges to draw an outline only.
        Color tmpPortColor = emptyColor;

        int recessDepth = 0;

        {

            // While AppSettings.twv is true, every port paints as empty. Otherwise inlets get a
            // light shade of the hot or cold color and outlets a lighter one, Other gets a very
            // light gray, and NotSet or any unlisted flow keeps emptyColor.
            if (AppSettings.twv) { tmpPortColor = (emptyColor); }

            else if (Port.Flow == Common.NozzleFlow.NotSet) { tmpPortColor = (emptyColor); }

            else if (Port.Flow == Common.NozzleFlow.Other) { tmpPortColor = (ControlPaint.LightLight(otherColor)); }

            else if (Port.Flow == Common.NozzleFlow.HotInlet) { tmpPortColor = (ControlPaint.Light(hotColor)); }

            else if (Port.Flow == Common.NozzleFlow.HotOutlet) { tmpPortColor = (ControlPaint.LightLight(ControlPaint.Light(hotColor))); }

            else if (Port.Flow == Common.NozzleFlow.ColdInlet) { tmpPortColor = (ControlPaint.Light(coldColor)); }

            else if (Port.Flow == Common.NozzleFlow.ColdOutlet) { tmpPortColor = (ControlPaint.LightLight(ControlPaint.Light(coldColor))); }

        };



        Graphics g = pe.Graphics;



        g.SmoothingMode = SmoothingMode.AntiAlias;



        Rectangle r = ClientRectangle;

        int shrink = 1;



        DrawBackground(g, r);



        RectangleF edgeRect;



        // An empty PortSize uses the whole client area less one pixel, so the right and bottom
        // edges of the outline fit. A size equal to the client area would give that same rectangle
        // from the else branch. Otherwise the port is centered: a 36x36 control with a 24x24
        // PortSize gives edgeRect (6, 6, 23, 23).
        if (r.Size.Equals(PortSize) || PortSize.Equals(SizeF.Empty))

        {

            edgeRect = new RectangleF(0, 0, r.Width - 1, r.Height - 1);

        }

        else

        {



            edgeRect = new RectangleF((r.Width - portSize.Width) / 2.0f, (r.Height - portSize.Height) / 2.0f, portSize.Width - 1, portSize.Height - 1);

        }



        if (recessDepth > 0) { DrawRecess(ref g, ref r, recessDepth); }

        // DrawEdges shrinks edgeRect by 3 through ref, so the example becomes (9, 9, 17, 17). The
        // Shrink below then gives (10, 10, 15, 15) for the fill and the label.
        DrawEdges(g, ref edgeRect, tmpPortColor);



        edgeRect = Shrink(edgeRect, shrink);

        DrawPort(g, edgeRect, tmpPortColor);



        DrawLabel(g, edgeRect);



        // Region is reset on every paint so the clickable circle follows the current client size.
        SetClickableRegion();

    }



    // Fills the background of the control with Parent BackColor

    protected void DrawBackground(Graphics g, Rectangle rect)

    {

        SolidBrush brush;

        Rectangle fillRect = rect;

        {

            // Inflated by one pixel so no client edge is left unfilled. Parent must be set, since
            // its BackColor is read.
            fillRect.Inflate(1, 1);

            brush = new SolidBrush(Parent.BackColor);

            g.FillRectangle(brush, fillRect);

            brush.Dispose();

        };

    }



    // Draws a recess for the port. This recess can be thought of as the hole where the port is inserted into.

    protected virtual void DrawRecess(ref Graphics g, ref Rectangle recessRect, int recessDepth)

    {

        Rectangle r;

        // Shades from a dark to a very light parent color along an angle adjusted for the
        // control's aspect.
        LinearGradientBrush lb = new LinearGradientBrush(recessRect, ControlPaint.Dark(Parent.BackColor), ControlPaint.LightLight(Parent.BackColor), GetAspectAngle(50.0f));

        try

        {

            {

                lb.Blend = recessBlend;

                r = recessRect;

                g.FillEllipse(lb, r);

                r = Shrink(r, 1);

            };

        }

        finally

        {

            if (lb != null) { lb.Dispose(); };

        }



        // Passed back through ref so the caller draws inside the hole.
        recessRect = Shrink(recessRect, recessDepth);

    }



    // Draws the edge gradient based on the port color

    protected virtual void DrawEdges(Graphics g, ref RectangleF edgeRect, Color portColor)

    {

        edgeRect = Shrink(edgeRect, 3);

        RectangleF r = edgeRect;

        r.Inflate(2.0f, 2.0f);



        // Reset to Black first, so the Selected getter in the branches below reads only the
        // selected field.
        edgeColor = Color.Black;



        // Focus wins: the rim is darkened and Selected is forced true. Ctrl or a held left button
        // keeps an already selected port in a lighter rim, and any other case clears the
        // selection. Setting Selected here raises PortSelectionChanged from inside painting.
        if (Focused)

        {

            edgeColor = ControlPaint.Dark(edgeBaseColor, 10.0f);

            Selected = true;

        }

        else if ((ModifierKeys == Keys.Control || MouseButtons == MouseButtons.Left) && Selected)

        {

            edgeColor = ControlPaint.Light(edgeBaseColor);

        }



        else { Selected = false; }



        // An empty port gets only a one-pixel outline. Other ports get an ellipse filled with a
        // gradient from the rim color into the port color.
        if (portColor.Equals(emptyColor))

        {

            Pen pen = new Pen(edgeColor, 1.0f);

            {

                pen.Alignment = PenAlignment.Left;

                g.DrawEllipse(pen, edgeRect);

            };



            pen.Dispose();

        }

        else

        {

            // r is 2 pixels larger on each side than the ellipse, so the ellipse covers only the
            // inner part of the gradient.
            LinearGradientBrush fillBrush = new LinearGradientBrush(

                r,

                edgeColor,

                portColor,

                GetAspectAngle(230.0f)

                );



            try

            {

                {

                    fillBrush.Blend = edgeBlend;

                    g.FillEllipse(fillBrush, edgeRect);

                };

            }

            finally

            {

                if (fillBrush != null) { fillBrush.Dispose(); };

            }



        };

    }



    // Draws the interior

    protected virtual void DrawPort(Graphics g, RectangleF portRect, Color portColor)

    {

        // The path's boundary takes the port color and its center a very light version of it,
        // giving a lit dome.
        GraphicsPath gp = BuildGraphicsPath(portRect);
        PathGradientBrush pb;



        {

            pb = new PathGradientBrush(gp);
            pb.SurroundColors = new Color[] { portColor };



            pb.CenterColor = ControlPaint.LightLight(portColor);



            // Moves only the filled ellipse, not the brush path.
            portRect.Offset(portOffset, portOffset);



            g.FillEllipse(pb, portRect);
        };

    }



    // Nice method for text drawing in the center of the control

    protected void DrawLabel(Graphics g, RectangleF labelRect)

    {

        PointF textLocation;

        Size textSize = TextRenderer.MeasureText(g, Text, labelFont);

        {

            // For labelRect (10, 10, 15, 15) and a 20x13 text, x = 10 + 7.5 - 10 + 1 = 8.5 and y =
            // 10 + 7.5 - 6 = 11.5. The +1 nudges the text right, and the integer halving of
            // textSize drops half pixels.
            textLocation = new PointF(labelRect.X + labelRect.Size.Width / 2.0f - textSize.Width / 2 + 1, labelRect.Y + labelRect.Size.Height / 2.0f - textSize.Height / 2);

            TextRenderer.DrawText(g, Text, labelFont, Point.Round(textLocation), Color.Black);

        };

    }



    // Builds a circular graphics path for portRect.

    protected virtual GraphicsPath BuildGraphicsPath(RectangleF portRect)

    {

        RectangleF r;

        GraphicsPath gp = new GraphicsPath();

        {

            // This outer ellipse lies one pixel beyond portRect on each side.
            r = new RectangleF(portRect.X - 1, portRect.Y - 1, portRect.Width + 2, portRect.Height + 2);

            gp.AddEllipse(r);

            gp.AddEllipse(portRect);

        };

        return gp;

    }



    private static Rectangle Shrink(Rectangle rect, int amount)

    {

        // A negative amount is taken from every side, so Shrink(rect, 3) on a 23-wide rectangle
        // moves X by 3 and leaves it 17 wide.
        rect.Inflate(-amount, -amount);

        return rect;

    }



    private static RectangleF Shrink(RectangleF rect, int amount)

    {

        rect.Inflate(-amount, -amount);

        return rect;

    }



    protected float GetAspectAngle(float angle)

    {

        float ratio;

        float result;

        {

            // A square control gives a ratio of 0 and leaves the angle unchanged. A 48x36 control
            // gives a ratio of -1/3, turning 230 into 235, and a 36x48 control gives 0.25, turning
            // 230 into 226.25.
            ratio = 1.0f - (float)Width / (float)Height;



            result = angle - 15 * ratio;

        };

        return result;

    }



    // Sets the region to be a circle.

    protected virtual void SetClickableRegion()

    {

        GraphicsPath circlePath = new GraphicsPath();

        {

            circlePath.AddEllipse(ClientRectangle);

            this.Region = new Region(circlePath);

        };

    }



    #endregion



    #region " base class event overrides "



    private void OnPortChanged(object sender, EventArgs e)

    {

        // Reached from port.Refreshed. It raises Resize, and the ResizeRedraw style repaints.
        base.OnResize(e);

    }



    private void OnPortInvalidated(object sender, EventArgs e)

    {

        // Reached from port.Changed.
        Invalidate();

    }



    protected override void OnClick(EventArgs e)

    {

        base.OnClick(e);

        // Copied to a local so the handler list cannot become null between the check and the call.
        EventHandler<PortEventArgs> tmpClick = Clicked;



        if (tmpClick != null)

        {

            PortEventArgs tmpPortEventArgs = new PortEventArgs(PortNumber);
            tmpClick(this, tmpPortEventArgs);
        };

    }



    protected override void OnDoubleClick(EventArgs e)

    {

        base.OnDoubleClick(e);

        EventHandler<PortEventArgs> tmpDoubleClick = DoubleClicked;



        if (tmpDoubleClick != null)

        {

            PortEventArgs portEventArgs = new PortEventArgs(PortNumber);
            tmpDoubleClick(this, portEventArgs);

        };

    }



    protected override void OnDragDrop(DragEventArgs drgevent)

    {

        // Restored before base raises DragDrop, so DragDrop handlers see the original Port and
        // PortSize.
        Port = savedPort;

        PortSize = savedPortSize;



        base.OnDragDrop(drgevent);

    }



    protected override void OnDragEnter(DragEventArgs drgevent)

    {

        // base runs first so DragEnter handlers can set Effect. With None, no preview is made.
        base.OnDragEnter(drgevent);



        if (drgevent.Effect != DragDropEffects.None)

        {

            // GetData gives null when the data holds no PortControl, leaving this control
            // unchanged.
            PortControl tmpPort = (PortControl)drgevent.Data.GetData(typeof(PortControl));



            if (tmpPort != null)

            {

                // While this is true, the setters below neither update the saved values nor raise
                // Resize.
                dragging = true;

                PortSize = tmpPort.PortSize;



                // Cloned so that setting Flow never changes the source control's port. A copy
                // previews as Other.
                ICopyable tmpSC = tmpPort.Port.Clone();



                if (drgevent.Effect == DragDropEffects.Copy)

                {

                    tmpSC.Flow = Common.NozzleFlow.Other;

                };



                Port = tmpSC;



                dragging = false;

            };

        };

    }



    protected override void OnDragLeave(EventArgs e)

    {

        Port = savedPort;

        // An empty savedPortSize is accepted by the PortSize setter because it equals
        // savedPortSize, so an empty size can be restored.
        PortSize = savedPortSize;



        base.OnDragLeave(e);

    }



    protected override void OnGotFocus(EventArgs e)

    {

        // Raises Enter first. Focus() reports whether focus was taken, and Selected takes that
        // result.
        OnEnter(e);



        if (!selected)

        {

            Selected = Focus();

        }



        base.OnGotFocus(e);

    }



    protected override void OnKeyDown(KeyEventArgs e)

    {

        EventHandler<PortKeyEventArgs> tmpKeyDown = PortKeyPressed;

        {

            base.OnKeyDown(e);

            if (tmpKeyDown != null)

            {

                var portEvent = new PortKeyEventArgs(e.KeyData, PortNumber);

                tmpKeyDown(this, portEvent);

            };

        };

    }



    protected override void OnKeyUp(KeyEventArgs e)

    {

        base.OnKeyUp(e);



        // KeyData includes modifiers, so only a bare Enter raises PortKeyReleased, and Shift+Enter
        // does not.
        if (e.KeyData == Keys.Enter)

        {

            EventHandler<PortKeyEventArgs> tmpKeyUp = PortKeyReleased;



            if (tmpKeyUp != null)

            {

                var portEvent = new PortKeyEventArgs(e.KeyData, PortNumber);

                tmpKeyUp(this, portEvent);

            };

        };

    }



    protected override void OnLeave(EventArgs e)

    {

        {

            base.OnLeave(e);

            // Raises LostFocus after Leave.
            OnLostFocus(e);

        }

    }



    protected override void OnMouseDown(MouseEventArgs e)

    {

        if (!Focused)

        {

            // Requests focus and selects the port before the mouse event is raised.
            OnGotFocus(EventArgs.Empty);

        }



        base.OnMouseDown(e);



        EventHandler<PortMouseEventArgs> tmpMouseDown = PortMouseDown;

        if (tmpMouseDown != null)

        {

            var portEvent = new PortMouseEventArgs(e.Button, e.Clicks, e.X, e.Y, e.Delta, PortNumber);

            tmpMouseDown(this, portEvent);

        };

    }



    protected override void OnMouseEnter(EventArgs e)

    {

        {

            base.OnMouseEnter(e);

            // A shown tip is not shown again until OnMouseLeave clears Active. The tip text comes
            // from Port.ToString().
            if (!toolTip.Active)

            {

                toolTip.Active = true;



                toolTip.Show(Port.ToString(), this);

            };

        };

    }



    protected override void OnMouseLeave(EventArgs e)

    {

        {

            base.OnMouseLeave(e);

            toolTip.Active = false;

            toolTip.Hide(this);

        };

    }



    protected override void OnMouseUp(MouseEventArgs e)

    {

        EventHandler<PortMouseEventArgs> tmpMouseUp = PortMouseUp;

        {

            base.OnMouseUp(e);

            if (tmpMouseUp != null)

            {

                var portEvent = new PortMouseEventArgs(e.Button, e.Clicks, e.X, e.Y, e.Delta, PortNumber);

                tmpMouseUp(this, portEvent);

            };

        };

    }



    /// <summary>
    /// Called by the Selected setter only when the field changes.
    /// </summary>
    protected virtual void OnSelectionChanged(PortEventArgs pe)

    {

        EventHandler<PortEventArgs> tmpSelected = PortSelectionChanged;



        if (tmpSelected != null)

        {

            tmpSelected(this, pe);

        }

    }



    protected override void OnTextChanged(EventArgs e)

    {

        base.OnTextChanged(e);

        Invalidate();

    }



    protected override void OnInvalidated(InvalidateEventArgs e)

    {

        base.OnInvalidated(e);

    }



    #endregion



    /// <summary>
    /// The tooltip is registered with components so that Dispose(bool) releases it. The control's
    /// default size is 36x36.
    /// </summary>
    private void InitializeComponent()

    {



        components = new System.ComponentModel.Container();



        toolTip = new ToolTip(components);

        SuspendLayout();

        Name = "Port";

        Size = new Size(36, 36);



        ResumeLayout(false);



    }

}
