/*
 * A small 18×18 icon control that draws one of two shared bitmaps, chosen by State, whenever
 * TipText is non-empty, and shows TipText in a ToolTip while the mouse is over it. Changing
 * TipText or State to a new value resets the counter, brings the control to the front and repaints
 * it. OnPaint either draws the icon or sends the control behind its siblings.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using CustomCommon.Properties;
using System.Drawing;


/// <summary>
///  TooltipIcon是一个亮度型按钮
/// </summary>
internal sealed partial class TooltipIcon : Control
{
    /// <summary>
    /// Static, so every instance draws from the same two bitmaps.
    /// </summary>
    private static Bitmap black = Resources.BlackTipIcon.ToBitmap(), white = Resources.WhiteTipIcon.ToBitmap();
    private Visibility ButtonColor;
    private ToolTip Bubble;
    private System.ComponentModel.IContainer components;
    private int counter = 0;

    private string _STIP = string.Empty;


    public TooltipIcon()
    {
        // The ToolTip is created into this container, so Dispose releases it along with the
        // container.
        components = new System.ComponentModel.Container();
        
        base.Size = new Size(18, 18);
        Bubble = new ToolTip(components);
        Bubble.Active = false;
        base.SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
        // A transparent back colour is refused until the style above allows it.
        base.BackColor = Color.Transparent;
        // With no selectable style and no tab stop, the icon never takes keyboard focus.
        base.SetStyle(ControlStyles.Selectable, false);
        base.TabStop = false;
    }

    public TooltipIcon(Visibility bKind)
        : this()
    {
        this.ButtonColor = bKind;
    }

    /// <summary> 
    /// 清理所有正在使用的资源。
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void FreshCounter()
    {
        counter = 0;
        BringToFront();
        Invalidate();
    }


    protected override void OnPaint(PaintEventArgs e)
    {
        bool bol = (counter % 2 == 0);
        e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
        DrawText(e.Graphics);
        // With empty TipText nothing is drawn and the control drops behind its siblings; a State
        // other than Visible or Hidden draws no icon either.
        if (_STIP.Length > 0 && bol)
        {
            switch (ButtonColor)
            {
                case Visibility.Visible:
                    DrawBlack(e.Graphics);
                    break;
                case Visibility.Hidden:
                    DrawWhite(e.Graphics);
                    break;
            }
        }
        else
        {
            SendToBack();
        }
        if (counter == 0) { return; }
        counter--;
    }


    protected override void OnMouseEnter(EventArgs e)
    {
        base.OnMouseEnter(e);
        // Active prevents reopening the bubble on repeated enter events; it stays true until
        // OnMouseLeave clears it. The bubble shows for 10000 ms.
        if (!Bubble.Active)
        {
            Bubble.Active = true;
            Bubble.Show(_STIP, this, 10000);
        }
    }


    protected override void OnMouseLeave(EventArgs e)
    {
        base.OnMouseLeave(e);
        Bubble.Active = false;
        Bubble.Hide(this);
    }

    private void FreshPaint(object sender, EventArgs e)
    {
        Invalidate();
        BringToFront();
    }

    private void DrawBlack(Graphics g)
    {
        DrawFace(g, black);
    }

    private void DrawWhite(Graphics g)
    {
        DrawFace(g, white);
    }

    private void DrawFace(Graphics g, Bitmap face)
    {
        Rectangle rect = ClientRectangle;
        // Shrinks the rectangle one pixel on each side, so an 18×18 control draws the icon into
        // 16×16 at (1,1).
        rect.Inflate(-1, -1);
        g.DrawImage(face, rect);
    }


    private void DrawText(Graphics g)
    {
        Rectangle rect = ClientRectangle;
        rect.Inflate(1, 1);
        g.FillRectangle(Brushes.Transparent, rect);
    }


    public String TipText
    {
        get { return _STIP; }
        set
        {
            // Assigning the current text again returns without a repaint or z-order change.
            if (_STIP != value)
            {
                _STIP = value;
                FreshCounter();
            }
        }
    }


    public Visibility State
    {
        get { return ButtonColor; }
        set
        {
            if (ButtonColor != value) { ButtonColor = value; FreshCounter(); }
        }
    }

}
