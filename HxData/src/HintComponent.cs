using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CustomCommon.Properties;
using System.ComponentModel;

/// <summary>
/// Binds a control to its hint icon.
/// </summary>
internal sealed class HintBinding
{
    /// <summary>
    /// Also the key used to find the binding, so each target control has at most one binding.
    /// </summary>
    public Control target;
    public HintIcon indicator;

    /// <summary>
    /// Constructs a new hint binding.
    /// </summary>
    /// <param name="control">The parent control.</param>
    /// <param name="quickTip">The hint icon.</param>
    public HintBinding(Control control, HintIcon quickTip)
    {
        target = control;
        indicator = quickTip;
    }
}

/// <summary>
/// HintIcon class.
/// </summary>
internal sealed class HintIcon : Control
{
    #region Static members

    /// <summary>
    /// Shared by every icon and converted once, so an icon must not dispose these bitmaps.
    /// </summary>
    private static Bitmap helpBitmap = Resources.HelpIcon.ToBitmap();
    private static Bitmap infoBitmap = Resources.InfoIcon.ToBitmap();

    #endregion

    #region Fields

    private string m_toolTip = string.Empty;

    private TipKind m_quickType;
    private System.Windows.Forms.ToolTip m_toolTipCore;
    private IContainer m_components;
    private int m_ticks;

    #endregion

    #region Constructors
    /// <summary>
    /// Constructs a new help tool tip object.
    /// </summary>
    public HintIcon()
        : base()
    {
        m_components = new Container();

        this.Size = new Size(18, 18);
        this.m_toolTipCore = new System.Windows.Forms.ToolTip(m_components);
        this.TabStop = false;

        this.SetStyle(ControlStyles.UserPaint |
                      ControlStyles.ResizeRedraw |
                      ControlStyles.SupportsTransparentBackColor |
                      ControlStyles.AllPaintingInWmPaint |
                      ControlStyles.DoubleBuffer, true);
        // A transparent back colour is refused until the style above allows it.
        this.BackColor = System.Drawing.Color.Transparent;

        
        // Kept inactive so the tip appears only through the explicit Show in OnMouseEnter.
        m_toolTipCore.Active = false;
        // Together with TabStop false, the icon never takes keyboard focus away from its field.
        SetStyle(ControlStyles.Selectable, false);

    }

    /// <summary>
    /// Constructs a new hint icon.
    /// </summary>
    /// <param name="type">One of the values of <see cref="TipKind" />.</param>
    public HintIcon(TipKind type) : this()
    {
        m_quickType = type;
    }

    #endregion 

    #region Overrides
    /// <summary>
    /// Releases the resources used by this instance.
    /// </summary>
    /// <param name="disposing">True to release unmanaged and release
    /// both managed and unmanaged resources; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            if (m_components != null)
            {
                // Disposing the container also disposes the ToolTip created with it.
                m_components.Dispose();
            }
        }

        base.Dispose(disposing);
    }

    private void Reset()
    {
        m_ticks = 0;
        BringToFront();
        Invalidate();
    }
    /// <summary>
    /// Fires when the control is being rendered.
    /// </summary>
    /// <param name="e">The paint event arguments.</param>
    protected override void OnPaint(PaintEventArgs e)
    {
        // Only an even m_ticks draws the icon; Reset sets it to 0 and each paint counts down
        // towards 0, never below.
        bool visible = m_ticks % 2 == 0;

        e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
        DrawErrorType(e.Graphics);

        // With empty text or an odd tick count nothing is drawn and the icon goes behind its
        // siblings.
        if (m_toolTip.Length > 0 && visible)
        {
            switch (m_quickType)
            {
                case TipKind.Help:
                    DrawHelpType(e.Graphics);
                    break;
                case TipKind.Information:
                    DrawInformationType(e.Graphics);
                    break;
            }
        }
        else
        {
            SendToBack();
        }

        if (m_ticks > 0)
            m_ticks -= 1;
    }

    /// <summary>
    /// Fires when the mouse enters the control.
    /// </summary>
    /// <param name="e">The event arguments.</param>
    protected override void OnMouseEnter(EventArgs e)
    {
        base.OnMouseEnter(e);

        // The Active flag stops a second Show while the pointer stays over the icon; the tip stays
        // up for 10000 ms at most.
        if (!m_toolTipCore.Active)
        {
            m_toolTipCore.Active = true;
            m_toolTipCore.Show(m_toolTip, this, 10000);
        }
    }

    /// <summary>
    /// Fires when the mouse leaves the control.
    /// </summary>
    /// <param name="e">The event arguments.</param>
    protected override void OnMouseLeave(EventArgs e)
    {
        base.OnMouseLeave(e);
        // Deactivating here lets the next mouse enter show the tip again.
        m_toolTipCore.Hide(this);
        m_toolTipCore.Active = false;
    }

    #endregion

    #region Methods
    /// <summary>
    /// Fires when tip is clicked.
    /// </summary>
    /// <param name="sender">Hint icon instance.</param>
    /// <param name="e">The event arguments.</param>
    private void OnClick(object sender, EventArgs e)
    {
        Invalidate();
        BringToFront();
    }

    /// <summary>
    /// Draws the help icon.
    /// </summary>
    /// <param name="g">The graphics context.</param>
    private void DrawHelpType(Graphics g)
    {
        DrawHelpIcon(g, helpBitmap);
    }

    /// <summary>
    /// Draws the information icon.
    /// </summary>
    /// <param name="g">The graphics context.</param>
    private void DrawInformationType(Graphics g)
    {
        DrawHelpIcon(g, infoBitmap);
    }

    /// <summary>
    /// Draws the help icon with the given bitmap.
    /// </summary>
    /// <param name="g">The graphics context.</param>
    /// <param name="b">The bitmap.</param>
    private void DrawHelpIcon(Graphics g, Bitmap b)
    {
        Rectangle rectangle = this.ClientRectangle;
        
        // Drawn 1 px inside the bounds: an 18 x 18 icon gets a 16 x 16 image at (1, 1).
        rectangle.Inflate(-1, -1);
        g.DrawImage(b, rectangle);
    }

    /// <summary>
    /// Clears the icon background.
    /// </summary>
    /// <param name="g">The graphics context.</param>
    private void DrawErrorType(Graphics g)
    {
        Rectangle rectangle = this.ClientRectangle;
        
        // Covers the client area plus a 1 px margin on every side before the icon is drawn.
        rectangle.Inflate(1, 1);
        g.FillRectangle(Brushes.Transparent, rectangle);
    }
    #endregion

    #region Properties

    /// <summary>
    /// The tool tip text.
    /// </summary>
    public string TipText 
    {
        get { return m_toolTip; }
        set
        {
            // Reset, which brings the icon to the front, runs only when the text actually changes.
            if (m_toolTip != value)
            {
                m_toolTip = value; 
                this.Reset();
            }
        }
    }

    /// <summary>
    /// The tip kind.
    /// </summary>
    public TipKind Kind 
    {
        get { return m_quickType; }
        set
        {
            if (m_quickType != value)
            {
                m_quickType = value; 
                this.Reset();
            }
        }
    }

    #endregion
}

/// <summary>
/// Hint component.
/// </summary>
public partial class HintComponent : Component
{
    /// <summary>
    /// Initializes a new instance of the <see cref="HintComponent"/> class.
    /// </summary>
    /// <param name="components">The container.</param>
    public HintComponent(IContainer components) : this()
    {
        // Registering with the container makes this component disposed together with it.
        components.Add(this);
    }

    #region Locals

    /// <summary>
    /// Fires when a hint icon is clicked.
    /// </summary>
    public event EventHandler<ControlEventArgs> HintClicked;
    /// <summary>
    /// Fires when a hint icon is double clicked.
    /// </summary>
    public event EventHandler<ControlEventArgs> HintDoubleClicked;
    /// <summary>
    /// A container of components.
    /// </summary>
    private IContainer m_components;

    /// <summary>
    /// A collection of hint bindings.
    /// </summary>
    private List<HintBinding> m_instances;

    #endregion

    #region Methods
    /// <summary>
    /// Releases the resources used by this instance.
    /// </summary>
    /// <param name="disposing">True to release unmanaged and release
    /// both managed and unmanaged resources; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            if (m_components != null)
            {
                if (m_instances != null)
                {
                    m_instances = null;
                }
                m_components.Dispose();
            }
        }

        base.Dispose(disposing);
    }

    /// <summary>
    /// Gets the associated tool tip text for the given control.
    /// </summary>
    /// <param name="parentControl">The parent control to find.</param>
    /// <returns>The associated tool tip text of the given control
    /// if found; otherwise, <see cref="string.Empty" />.</returns>
    public string GetTipText(Control parentControl)
    {
        HintBinding instance;

        instance = m_instances.Find(delegate(HintBinding other) {
            return other.target.Equals(parentControl);
        });

        if (instance != null)
            return instance.indicator.TipText;
        return string.Empty;
    }

    /// <summary>
    /// Gets the help tip text for the given control.
    /// </summary>
    /// <param name="queryControl">The control.</param>
    /// <returns>The help tip text for the given control if
    /// it has one; otherwise, <see cref="string.Empty" />.</returns>
    public string GetPrimaryTipText(Control queryControl)
    {
        HintBinding instance = m_instances.Find(delegate(HintBinding other)
        {
            // Unlike GetTipText, this matches the kind as well, so it returns empty when the
            // control's single icon is an information icon.
            return other.target.Equals(queryControl) && other.indicator.Kind == TipKind.Help;
        });
        if (instance != null)
            return instance.indicator.TipText;

        return string.Empty;
        
    }

    /// <summary>
    /// Gets the information tip text for the given control.
    /// </summary>
    /// <param name="queryControl">The control.</param>
    /// <returns>The information tip text for the given control if
    /// it has one; otherwise, <see cref="string.Empty" />.</returns>
    public string GetSecondaryTipText(Control queryControl)
    {
        HintBinding instance = m_instances.Find(delegate(HintBinding other)
        {
            return other.target.Equals(queryControl) && other.indicator.Kind == TipKind.Information;
        });
        if (instance != null)
            return instance.indicator.TipText;

        return string.Empty;
    }

    /// <summary>
    /// Sets the help icon for the given control.
    /// </summary>
    /// <param name="parentControl">The parent control.</param>
    /// <param name="error">The tip text.</param>
    public void SetPrimaryTipText(Control parentControl, string error)
    {
        this.SetQuickTip(parentControl, error, TipKind.Help);
    }

    /// <summary>
    /// Sets the information icon for the given control.
    /// </summary>
    /// <param name="parentControl">The parent control.</param>
    /// <param name="query">The tip text.</param>
    public void SetSecondaryTipText(Control parentControl, string query)
    {
        this.SetQuickTip(parentControl, query, TipKind.Information);
    }

    /// <summary>
    /// Sets or removes the hint icon of the given control.
    /// </summary>
    /// <param name="control">The control.</param>
    /// <param name="support">The tip text.</param>
    /// <param name="type">The tip kind.</param>
    private void SetQuickTip(Control control, string support, TipKind type)
    {
        HintIcon quickTip = default(HintIcon);
        Control c = control;
        // Lookup is by target control only, ignoring kind, so a control has at most one icon;
        // setting the other kind later reuses that icon and switches its kind and text.
        HintBinding find = m_instances.Find(delegate(HintBinding instance)
        {
            return instance.target.Equals(c);
        });
        // Gets rid of the tip if the string is null or empty
        if (!string.IsNullOrEmpty(support))
        {
            if (find == null)
            {
                // Create and store 
                quickTip = new HintIcon(type);
                m_instances.Add(new HintBinding(control, quickTip));
            }
            else
                quickTip = find.indicator;
            // Add the tip to the parent's controls list if required
            if (!control.Parent.Controls.Contains(quickTip))
                control.Parent.Controls.Add(quickTip);
            // Removing before adding keeps one subscription per handler when the same control is
            // set again; otherwise each call would raise the events once more.
            quickTip.Click -= new EventHandler(OnClick);
            quickTip.Click += new EventHandler(OnClick);
            quickTip.DoubleClick -= new EventHandler(OnDoubleClick);
            quickTip.DoubleClick += new EventHandler(OnDoubleClick);
            quickTip.Kind = type;
            quickTip.TipText = support;
            // The icon sits 1 px right of the control and is centred vertically; e.g. a control at
            // Top 10 with Height 24 and the 18 px icon gives Top 10 + (24 - 18) / 2 = 13.
            quickTip.Left = control.Left + control.Width + 1;
            quickTip.Top = control.Top + ((control.Height - quickTip.Height) / 2);
            quickTip.Show();
        }
        else if (find != null)
        {
            // Get rid of the control
            quickTip = find.indicator;
            // Only the binding is dropped here, so a removed icon no longer maps to a control and
            // its click events are no longer reported.
            if (control.Parent.Controls.Contains(quickTip))
                control.Parent.Controls.Remove(quickTip);
            quickTip.Click -= new EventHandler(OnClick);
            quickTip.DoubleClick -= new EventHandler(OnDoubleClick);
            m_instances.Remove(find);
        }
    }

    /// <summary>
    /// Fires when tip is clicked.
    /// </summary>
    /// <param name="sender">Hint icon instance.</param>
    /// <param name="e">The event arguments.</param>
    protected virtual void OnClick(object sender, EventArgs e)
    {
        if (HintClicked != null)
        {
            // Get hint icon and raise HintClicked
            HintBinding instance = m_instances.Find(delegate(HintBinding other)
            {
                // The sender is matched by icon reference; a sender that is not a HintIcon, or an
                // icon already removed, raises nothing.
                return other.indicator.Equals(sender as HintIcon);
            });

            if (instance != null)
                HintClicked(sender, new ControlEventArgs(instance.target));
        }
    }

    /// <summary>
    /// Fires when tip is double clicked.
    /// </summary>
    /// <param name="sender">Hint icon instance.</param>
    /// <param name="e">The event arguments.</param>
    protected virtual void OnDoubleClick(object sender, EventArgs e)
    {
        if (HintDoubleClicked != null)
        {
            // Get hint icon and raise HintDoubleClicked
            HintBinding instance = m_instances.Find(delegate(HintBinding other)
            {
                return other.indicator.Equals(sender as HintIcon);
            });

            if (instance != null)
                HintDoubleClicked(sender, new ControlEventArgs(instance.target));
        }
    }

    #endregion
}

/// <summary>
/// Event arguments for the hint events.
/// </summary>
public class ControlEventArgs : EventArgs
{
    private Control m_control;

    /// <summary>
    /// Constructs a new ControlEventArgs object.
    /// </summary>
    public ControlEventArgs()
    {
        // Control stays null for arguments built with this constructor.
        m_control = null;
    }

    /// <summary>
    /// Constructs a new ControlEventArgs object.
    /// </summary>
    /// <param name="control">The control.</param>
    public ControlEventArgs(Control control)
    {
        m_control = control;
    }
    
    /// <summary>
    /// The control.
    /// </summary>
    public Control Control
    {
        get { return m_control; }
    }
}
