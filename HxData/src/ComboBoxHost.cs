/*
 * Hosts one Windows Forms ComboBox inside a ValidatedTextBox-derived control, so the host can be
 * placed and bound like that base type while it behaves as a combo box. Every property reads or
 * writes the inner comboBox under a different name. Private handlers catch the inner control's
 * events and raise them again from the host, either through its own events or through the base On*
 * methods. InitializeComponent creates the combo and attaches those handlers, so it must run
 * before anything touches comboBox. A change of selection starts validation through
 * ValidateAllChildren, and each resize of the host resets its height to the combo's height plus
 * padding.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Drawing.Design;
using System.Windows.Forms;

[DefaultProperty("Items"), DefaultEvent("SelectedIndexChanged"), DefaultBindingProperty("Text")]
public partial class ComboBoxHost : ValidatedTextBox
{
    // Fields
    private IContainer components;
    /// <summary>
    /// Created in InitializeComponent and docked to fill the host inside its padding; all state the
    /// host exposes lives on this control, so it stays null until the constructor has run
    /// InitializeComponent.
    /// </summary>
    private ComboBox comboBox;

    // Constructors
    public ComboBoxHost()
    {
        // Must run before the next line and before any property access, because it is what creates
        // comboBox.
        this.InitializeComponent();
        comboBox.BackColor = SystemColors.Window;
    }

    // Properties
    [DefaultValue(""), Editor("System.Windows.Forms.Design.DataMemberFieldEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(UITypeEditor)), TypeConverter("System.Windows.Forms.Design.DataMemberFieldConverter, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    public string DisplayMemberName { get { return comboBox.DisplayMember; } set { comboBox.DisplayMember = value; } }
    [Browsable(false), DefaultValue(""), EditorBrowsable(EditorBrowsableState.Advanced)]
    public IFormatProvider FormatProvider { get { return comboBox.FormatInfo; } set { comboBox.FormatInfo = value; } }
    [DefaultValue(""), Editor("System.Windows.Forms.Design.FormatStringEditor, System.Design, Version=2.0.50727, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(UITypeEditor)), MergableProperty(false)]
    public string FormatPattern { get { return comboBox.FormatString; } set { comboBox.FormatString = value; } }
    /// <summary>
    /// Getter and setter both go to the combo, so a menu assigned to the host appears when the user
    /// right-clicks the combo itself; the host's own base value is never set through this override.
    /// </summary>
    public override ContextMenuStrip ContextMenuStrip { get { return comboBox.ContextMenuStrip; } set { comboBox.ContextMenuStrip = value; } }
    [DefaultValue(false)]
    public bool IsFormattingEnabled { get { return comboBox.FormattingEnabled; } set { comboBox.FormattingEnabled = value; } }
    [Browsable(false), Bindable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DefaultValue("")]
    public virtual object SelectedItemValue { get { return comboBox.SelectedValue; } set { comboBox.SelectedValue = value; } }
    [DefaultValue(""), Editor("System.Windows.Forms.Design.DataMemberFieldEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(UITypeEditor))]
    public string ValueMemberName { get { return comboBox.ValueMember; } set { comboBox.ValueMember = value; } }
    [EditorBrowsable(EditorBrowsableState.Always), Browsable(true), Editor("System.Windows.Forms.Design.ListControlStringCollectionEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(UITypeEditor)), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Localizable(true)]
    public AutoCompleteStringCollection AutoCompleteItems { get { return comboBox.AutoCompleteCustomSource; } set { comboBox.AutoCompleteCustomSource = value; } }
    [Browsable(true), DefaultValue(0), EditorBrowsable(EditorBrowsableState.Always)]
    public AutoCompleteMode AutoCompleteBehavior { get { return comboBox.AutoCompleteMode; } set { if (value != comboBox.AutoCompleteMode) comboBox.AutoCompleteMode = value; } }
    [EditorBrowsable(EditorBrowsableState.Always), Browsable(true), DefaultValue(128)]
    public AutoCompleteSource AutoCompleteOrigin { get { return comboBox.AutoCompleteSource; } set { if (value != comboBox.AutoCompleteSource) comboBox.AutoCompleteSource = value; } }
    [AttributeProvider(typeof(IListSource)), DefaultValue(""), RefreshProperties(RefreshProperties.Repaint)]
    public object BoundDataSource { get { return comboBox.DataSource; } set { comboBox.DataSource = value; } }
    [Browsable(true), DefaultValue(106), EditorBrowsable(EditorBrowsableState.Always)]
    public int DropDownHeight { get { return comboBox.DropDownHeight; } set { comboBox.DropDownHeight = value; } }
    [RefreshProperties(RefreshProperties.Repaint)]
    public ComboBoxStyle DropDownMode { get { return comboBox.DropDownStyle; } set { comboBox.DropDownStyle = value; } }
    public int DropDownWidth { get { return comboBox.DropDownWidth; } set { comboBox.DropDownWidth = value; } }
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool IsDroppedDown { get { return comboBox.DroppedDown; } set { comboBox.DroppedDown = value; } }
    [Localizable(true)]
    public FlatStyle AppearanceStyle { get { return comboBox.FlatStyle; } set { comboBox.FlatStyle = value; } }
    public override Color ForeColor { get { return comboBox.ForeColor; } set { comboBox.ForeColor = value; } }
    [Localizable(true), DefaultValue(true)]
    public bool FitItemsToHeight { get { return comboBox.IntegralHeight; } set { comboBox.IntegralHeight = value; } }
    [Localizable(true)]
    public int ItemHeight { get { return comboBox.ItemHeight; } set { comboBox.ItemHeight = value; } }
    /// <summary>
    /// Get-only: it returns the combo's live collection, so items added or removed through it
    /// change the drop-down list directly.
    /// </summary>
    [Editor("System.Windows.Forms.Design.ListControlStringCollectionEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof (UITypeEditor)), Localizable(true), MergableProperty(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public ComboBox.ObjectCollection ItemCollection { get { return comboBox.Items; } }
    [Localizable(true), DefaultValue(8)]
    public int MaxVisibleItems { get { return comboBox.MaxDropDownItems; } set { comboBox.MaxDropDownItems = value; } }
    [DefaultValue(0), Localizable(true)]
    public int MaxTextLength { get { return comboBox.MaxLength; } set { comboBox.MaxLength = value; } }
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public int PreferredControlHeight { get { return comboBox.PreferredHeight; } }
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public int SelectedItemIndex { get { return comboBox.SelectedIndex; } set { comboBox.SelectedIndex = value; } }
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Bindable(true)]
    public object SelectedEntry { get { return comboBox.SelectedItem; } set { comboBox.SelectedItem = value; } }
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public string SelectedSubstring { get { return comboBox.SelectedText; } set { comboBox.SelectedText = value; } }
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public int SelectedLength { get { return comboBox.SelectionLength; } set { comboBox.SelectionLength = value; } }
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
    public int SelectedStart { get { return comboBox.SelectionStart; } set { comboBox.SelectionStart = value; } }
    [DefaultValue(false)]
    public bool IsSorted { get { return comboBox.Sorted; } set { comboBox.Sorted = value; } }
    /// <summary>
    /// Text is the DefaultBindingProperty, and because this override reads and writes the combo's
    /// text, binding Text on the host binds the text shown in the combo.
    /// </summary>
    [Bindable(true), Localizable(true)]
    public override string Text { get { return comboBox.Text; } set { comboBox.Text = value; } }

    // Events
    public event DrawItemEventHandler ItemPainted;
    /// <summary>
    /// Each of these events is raised by a handler below that passes on the matching inner ComboBox
    /// event with the host as sender; ChildValidating is the exception and is raised by
    /// ValidateAllChildren.
    /// </summary>
    public event EventHandler DropDownOpened;
    public event EventHandler DropDownClosedEvent;
    public event EventHandler DropDownStyleChangedEvent;
    public event ListControlConvertEventHandler ItemFormatting;
    public event MeasureItemEventHandler ItemMeasuring;
    public event EventHandler ChildValidating;
    public event EventHandler SelectionCommitted;
    public event EventHandler TextUpdated;
    [Browsable(true)]
    public event EventHandler TextModified;

    // Methods
    public void FinishUpdate() { comboBox.EndUpdate(); }
    /// <summary>
    /// Search helpers return the combo's own result: an index into ItemCollection, or -1 when
    /// nothing matches. The Exact variants need a whole-string match instead of a prefix, and the
    /// From variants begin after startIndex.
    /// </summary>
    public int FindItem(string str) { return comboBox.FindString(str);  }
    public int FindItemFrom(string str, int startIndex) { return comboBox.FindString(str, startIndex); }
    public int FindExactItem(string str) { return comboBox.FindStringExact(str); }
    public int FindExactItemFrom(string str, int startIndex) { return comboBox.FindStringExact(str, startIndex); }
    public int GetItemHeightAt(int index) { return comboBox.GetItemHeight(index); }
    /// <summary>
    /// Resets the combo's text rather than the host's base text.
    /// </summary>
    public override void ResetText() { comboBox.ResetText(); }
    public void SelectRange(int start, int length) { comboBox.Select(start, length); }
    public void SelectAll() { comboBox.SelectAll(); }

    private void HandleComboBoxValidated(object _param1, EventArgs a)
    {
        base.OnValidated(a);
    }

    /// <summary>
    /// The combo's validation is reported as the host's own Validating event. The same
    /// CancelEventArgs object is passed on, so a host handler that sets Cancel also cancels the
    /// combo's validation and focus stays in the combo.
    /// </summary>
    private void HandleComboBoxValidating(object _param1, CancelEventArgs a)
    {
        base.OnValidating(a);
    }

    private void HandleComboBoxDrawItem(object _param1, DrawItemEventArgs e)
    {
        // The delegate is copied to a local before the null test, so an unsubscribe between the
        // test and the call cannot lead to calling null. The host is passed as sender, so
        // subscribers never see the inner combo. The other relay handlers below use the same
        // pattern.
        DrawItemEventHandler drawItemEvent = ItemPainted;
        if (drawItemEvent != null)
        {
            drawItemEvent(this, e);
        }
    }

    private void HandleComboBoxDropDown(object _param1, EventArgs a)
    {
        EventHandler dropDownEvent = DropDownOpened;
        if (dropDownEvent != null)
        {
            dropDownEvent(this, a);
        }
    }

    private void HandleComboBoxDropDownClosed(object _param1, EventArgs a)
    {
        EventHandler dropDownClosedEvent = DropDownClosedEvent;
        if (dropDownClosedEvent != null)
        {
            dropDownClosedEvent(this, a);
        }
    }

    private void HandleComboBoxDropDownStyleChanged(object _param1, EventArgs a)
    {
        EventHandler dropDownStyleChangedEvent = DropDownStyleChangedEvent;
        if (dropDownStyleChangedEvent != null)
        {
            dropDownStyleChangedEvent(this, a);
        }
    }

    private void HandleComboBoxMeasureItem(object _param1, MeasureItemEventArgs a)
    {
        MeasureItemEventHandler measureItemEvent = ItemMeasuring;
        if (measureItemEvent != null)
        {
            measureItemEvent(this, a);
        }
    }

    protected override void OnEnabledChanged(EventArgs e)
    {
        // While AppSettings.twv is true, the base class's handling of this change is skipped
        // entirely. Otherwise the change is handled as usual. OnVisibleChanged below follows the
        // same rule.
        if (!AppSettings.twv)
            base.OnEnabledChanged(e);
    }

    protected override void OnVisibleChanged(EventArgs e)
    {
        if (!AppSettings.twv)
            base.OnVisibleChanged(e);
    }

    /// <summary>
    /// Raises ChildValidating first and then runs the inherited ValidateChildren over the host's
    /// child controls, which includes the inner combo, so its validation reaches the host through
    /// HandleComboBoxValidating. The boolean result of ValidateChildren is discarded.
    /// </summary>
    protected void ValidateAllChildren()
    {
        EventHandler validating = ChildValidating;
        if (validating != null)
            validating(this, EventArgs.Empty);
        ValidateChildren();
    }

    private void HandleComboBoxSelectedIndexChanged(object _param1, EventArgs a)
    {
        // Any change of index starts a full validation pass, whether the user made it or code set
        // SelectedItemIndex, SelectedEntry or BoundDataSource.
        ValidateAllChildren();
    }

    private void HandleComboBoxSelectionChangeCommitted(object _param1, EventArgs a)
    {
        // The combo raises SelectionChangeCommitted only for selections made by the user, so
        // SelectionCommitted, unlike the validation pass above, does not fire when code changes
        // the index.
        EventHandler selectionCommitted = SelectionCommitted;
        if (selectionCommitted != null)
        {
            selectionCommitted(this, a);
        }
    }

    private void HandleComboBoxTextUpdate(object _param1, EventArgs a)
    {
        EventHandler textUpdatedEvent = TextUpdated;
        if (textUpdatedEvent != null)
        {
            textUpdatedEvent(this, a);
        }
    }

    /// <summary>
    /// Attached to the host's own Resize, not the combo's. Any height given to the host is replaced
    /// by the combo's height plus 4, which covers the 2-pixel padding above and below. With the
    /// combo at 21 pixels the host settles at 25, the height set in InitializeComponent. Width is
    /// left as assigned.
    /// </summary>
    private void HandleComboBoxResize(object _param1, EventArgs a)
    {
        Height = comboBox.Height + 4;
    }

    private void ComboBox_KeyDown(object _param1, KeyEventArgs e)
    {
        // Keystrokes typed into the combo go through the base key methods, so key handlers
        // attached to the host see them; KeyPress and KeyUp below are passed on the same way.
        base.OnKeyDown(e);
    }

    private void ComboBox_KeyPress(object _param1, KeyPressEventArgs e)
    {
        base.OnKeyPress(e);
    }

    private void ComboBox_KeyUp(object _param1, KeyEventArgs e)
    {
        base.OnKeyUp(e);
    }

    private void ComboBox_TextChanged(object _param1, EventArgs e)
    {
        // TextModified follows the combo's TextChanged, which fires for every text change,
        // including those made by code and by selection. TextUpdated above fires only on the
        // combo's TextUpdate for user edits.
        EventHandler textChangedEvent = TextModified;
        if (textChangedEvent != null)
        {
            textChangedEvent(this, e);
        }
    }

    private void HandleComboBoxMouseDown(object _param1, MouseEventArgs a)
    {
        // Mouse-down and click on the combo are raised again through the host's own On* methods,
        // so handlers attached to the host receive them.
        OnMouseDown(a);
    }

    private void HandleComboBoxClick(object _param1, EventArgs e)
    {
        this.OnClick(e);
    }

    private void HandleComboBoxFormat(object _param1, ListControlConvertEventArgs a)
    {
        ListControlConvertEventHandler formatEvent = ItemFormatting;
        if (formatEvent != null)
        {
            ItemFormatting(this, a);
        }
    }

    /// <summary>
    /// comboBox is in Controls, so base.Dispose disposes it with the other child controls;
    /// components is disposed only when it is non-null.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Layout is suspended while the combo is configured and its handlers are attached, then
    /// resumed without an immediate layout pass. Dock.Fill inside the 2-pixel Padding gives the
    /// combo the same 146 by 21 area at (2, 2) in the 150 by 25 host that its explicit Location and
    /// Size describe.
    /// </summary>
    private void InitializeComponent()
    {
        comboBox = new System.Windows.Forms.ComboBox();
        this.SuspendLayout();
        this.comboBox.Dock = DockStyle.Fill;
        this.comboBox.FormattingEnabled = true;
        this.comboBox.Location = new System.Drawing.Point(2, 2);
        this.comboBox.Name = StringTable.GetText2(3288);
        this.comboBox.Size = new System.Drawing.Size(146, 21);
        this.comboBox.TabIndex = 0;
        this.comboBox.Validating += new System.ComponentModel.CancelEventHandler(this.HandleComboBoxValidating);
        this.comboBox.DrawItem += new DrawItemEventHandler(HandleComboBoxDrawItem);
        this.comboBox.Validated += new System.EventHandler(this.HandleComboBoxValidated);
        this.comboBox.DropDownStyleChanged += new System.EventHandler(HandleComboBoxDropDownStyleChanged);
        this.comboBox.SelectionChangeCommitted += new System.EventHandler(HandleComboBoxSelectionChangeCommitted);
        this.comboBox.SelectedIndexChanged += new EventHandler(HandleComboBoxSelectedIndexChanged);
        this.comboBox.MeasureItem += new MeasureItemEventHandler(HandleComboBoxMeasureItem);
        this.comboBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.HandleComboBoxMouseDown);
        this.comboBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ComboBox_KeyPress);
        this.comboBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ComboBox_KeyUp);
        this.comboBox.TextChanged += new System.EventHandler(this.ComboBox_TextChanged);
        this.comboBox.DropDownClosed += new System.EventHandler(HandleComboBoxDropDownClosed);
        this.comboBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ComboBox_KeyDown);
        this.comboBox.TextUpdate += new System.EventHandler(HandleComboBoxTextUpdate);
        this.comboBox.DropDown += new System.EventHandler(HandleComboBoxDropDown);
        this.comboBox.Format += new System.Windows.Forms.ListControlConvertEventHandler(HandleComboBoxFormat);
        this.comboBox.Click += new System.EventHandler(this.HandleComboBoxClick);
        this.Controls.Add(this.comboBox);
        this.Name = StringTable.GetText2(3297);
        this.Padding = new Padding(2);
        this.Size = new System.Drawing.Size(150, 25);
        this.Resize += new System.EventHandler(HandleComboBoxResize);
        this.ResumeLayout(false);
    }
}
