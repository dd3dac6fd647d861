using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

[DefaultBindingProperty("Text"), DefaultEvent("SelectedIndexChanged"), DefaultProperty("Items")]
public class BindableComboBox : ControlBase
{
	#region Public properties

	[DefaultValue(""), TypeConverter("System.Windows.Forms.Design.DataMemberFieldConverter, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a"), Editor("System.Windows.Forms.Design.DataMemberFieldEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor))]
	public string DisplayMember
	{
		get
		{
			return comboBox.DisplayMember;
		}
		set
		{
			this.comboBox.DisplayMember = value;
		}
	}

	[DefaultValue(""), Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
	public IFormatProvider FormatProvider
	{
		get
		{
			return this.comboBox.FormatInfo;
		}
		set
		{
			this.comboBox.FormatInfo = value;
		}
	}

	[DefaultValue(""), MergableProperty(false), Editor("System.Windows.Forms.Design.FormatStringEditor, System.Design, Version=2.0.50727, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor))]
	public string FormatString
	{
		get
		{
			return this.comboBox.FormatString;
		}
		set
		{
			this.comboBox.FormatString = value;
		}
	}

	public override ContextMenuStrip ContextMenuStrip
	{
		get
		{
			return comboBox.ContextMenuStrip;
		}
		set
		{
			comboBox.ContextMenuStrip = value;
		}
	}

	[DefaultValue(false)]
	public bool FormattingEnabled
	{
		get
		{
			return comboBox.FormattingEnabled;
		}
		set
		{
			comboBox.FormattingEnabled = value;
		}
	}

	[DefaultValue(""), Bindable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
	public virtual object SelectedValue
	{
		get
		{
			return this.comboBox.SelectedValue;
		}
		set
		{
			this.comboBox.SelectedValue = value;
		}
	}

	[DefaultValue(""), Editor("System.Windows.Forms.Design.DataMemberFieldEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor))]
	public string ValueMember
	{
		get
		{
			return this.comboBox.ValueMember;
		}
		set
		{
			this.comboBox.ValueMember = value;
		}
	}

	#endregion

	#region Passthrough methods

	private void OnComboValidated(object sender, EventArgs e)
	{
		base.OnValidated(e);
	}

	private void OnComboValidating(object sender, CancelEventArgs e)
	{
		base.OnValidating(e);
	}

	#endregion

	#region More Public Properties

	[Editor("System.Windows.Forms.Design.ListControlStringCollectionEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor)), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Localizable(true), Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
	public AutoCompleteStringCollection AutoCompleteCustomSource
	{
		get
		{
			return comboBox.AutoCompleteCustomSource;
		}
		set
		{
			comboBox.AutoCompleteCustomSource = value;
		}
	}

	[EditorBrowsable(EditorBrowsableState.Always), Browsable(true), DefaultValue(AutoCompleteMode.None)]
	public AutoCompleteMode AutoCompleteMode
	{
		get
		{
			return comboBox.AutoCompleteMode;
		}
		set
		{
			if (value != comboBox.AutoCompleteMode) {
				comboBox.AutoCompleteMode = value;
			}
		}
	}

	[DefaultValue(AutoCompleteSource.None), Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
	public AutoCompleteSource AutoCompleteSource
	{
		get
		{
			return comboBox.AutoCompleteSource;
		}
		set
		{
			if (value != comboBox.AutoCompleteSource) {
				comboBox.AutoCompleteSource = value;
			}
		}
	}

	[DefaultValue(""), RefreshProperties(RefreshProperties.Repaint), AttributeProvider(typeof(IListSource))]
	public object DataSource
	{
		get
		{
			return comboBox.DataSource;
		}
		set
		{
			comboBox.DataSource = value;
		}
	}

	[Browsable(true), DefaultValue(106), EditorBrowsable(EditorBrowsableState.Always)]
	public int DropDownHeight
	{
		get
		{
			return comboBox.DropDownHeight;
		}
		set
		{
			comboBox.DropDownHeight = value;
		}
	}

	[RefreshProperties(RefreshProperties.Repaint)]
	public ComboBoxStyle DropDownStyle
	{
		get
		{
			return comboBox.DropDownStyle;
		}
		set
		{
			comboBox.DropDownStyle = value;
		}
	}

	public int DropDownWidth
	{
		get
		{
			return comboBox.DropDownWidth;
		}
		set
		{
			comboBox.DropDownWidth = value;
		}
	}

	[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public bool DroppedDown
	{
		get
		{
			return comboBox.DroppedDown;
		}
		set
		{
			comboBox.DroppedDown = value;
		}
	}

	[Localizable(true)]
	public FlatStyle FlatStyle
	{
		get
		{
			return comboBox.FlatStyle;
		}
		set
		{
			comboBox.FlatStyle = value;
		}
	}

	public override Color ForeColor
	{
		get
		{
			return comboBox.ForeColor;
		}
		set
		{
			comboBox.ForeColor = value;
		}
	}

	[DefaultValue(true), Localizable(true)]
	public bool IntegralHeight
	{
		get
		{
			return comboBox.IntegralHeight;
		}
		set
		{
			comboBox.IntegralHeight = value;
		}
	}

	[Localizable(true)]
	public int ItemHeight
	{
		get
		{
			return comboBox.ItemHeight;
		}
		set
		{
			comboBox.ItemHeight = value;
		}
	}

	[DesignerSerializationVisibility(DesignerSerializationVisibility.Content), MergableProperty(false), Editor("System.Windows.Forms.Design.ListControlStringCollectionEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor)), Localizable(true)]
	public System.Windows.Forms.ComboBox.ObjectCollection Items
	{
		get
		{
			return comboBox.Items;
		}
	}

	[Localizable(true), DefaultValue(8)]
	public int MaxDropDownItems
	{
		get
		{
			return comboBox.MaxDropDownItems;
		}
		set
		{
			comboBox.MaxDropDownItems = value;
		}
	}

	[Localizable(true), DefaultValue(0)]
	public int MaxLength
	{
		get
		{
			return comboBox.MaxLength;
		}
		set
		{
			comboBox.MaxLength = value;
		}
	}

	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
	public int PreferredHeight
	{
		get
		{
			return comboBox.PreferredHeight;
		}
	}

	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
	public int SelectedIndex
	{
		get
		{
			return comboBox.SelectedIndex;
		}
		set
		{
			comboBox.SelectedIndex = value;
		}
	}

	[Bindable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
	public object SelectedItem
	{
		get
		{
			return comboBox.SelectedItem;
		}
		set
		{
			comboBox.SelectedItem = value;
		}
	}

	[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public string SelectedText
	{
		get
		{
			return this.comboBox.SelectedText;
		}
		set
		{
			this.comboBox.SelectedText = value;
		}
	}

	[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public int SelectionLength
	{
		get
		{
			return comboBox.SelectionLength;
		}
		set
		{
			comboBox.SelectionLength = value;
		}
	}

	[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public int SelectionStart
	{
		get
		{
			return this.comboBox.SelectionStart;
		}
		set
		{
			this.comboBox.SelectionStart = value;
		}
	}

	[DefaultValue(false)]
	public bool Sorted
	{
		get
		{
			return this.comboBox.Sorted;
		}
		set
		{
			this.comboBox.Sorted = value;
		}
	}

	[Bindable(true), Localizable(true)]
	public override string Text
	{
		get
		{
			return comboBox.Text;
		}
		set
		{
			comboBox.Text = value;
		}
	}

	#endregion

	#region Public events

	public event DrawItemEventHandler DrawItem;

	public event EventHandler DropDown;

	public event EventHandler DropDownClosed;

	public event EventHandler DropDownStyleChanged;

	public event ListControlConvertEventHandler Format;

	public event MeasureItemEventHandler MeasureItem;

	public event EventHandler SelectedIndexChanged;

	public event EventHandler SelectionChangeCommitted;

	public event EventHandler TextUpdate;

	[Browsable(true)]
	public new event EventHandler TextChanged;

	#endregion

	#region Passthrough methods

	public void FinishUpdate()
	{
		this.comboBox.EndUpdate();
	}

	public int FindItemIndex(string text)
	{
		return this.comboBox.FindString(text);
	}

	public int FindItemIndexFrom(string text, int startIndex)
	{
		return this.comboBox.FindString(text, startIndex);
	}

	public int FindExactItemIndex(string text)
	{
		return this.comboBox.FindStringExact(text);
	}

	public int FindExactItemIndexFrom(string text, int startIndex)
	{
		return this.comboBox.FindStringExact(text, startIndex);
	}

	public int GetItemHeightAt(int index)
	{
		return this.comboBox.GetItemHeight(index);
	}

	public override void ResetText()
	{
		this.comboBox.ResetText();
	}

	public void SelectRange(int start, int length)
	{
		this.comboBox.Select(start, length);
	}

	public void SelectAllText()
	{
		this.comboBox.SelectAll();
	}

	#endregion

	#region Private events

	private void OnComboDrawItem(object sender, DrawItemEventArgs e)
	{
		DrawItemEventHandler drawItemEventHandler = this.DrawItem;
		if (drawItemEventHandler != null) {
			drawItemEventHandler(this, e);
		}
	}

	private void OnComboDropDown(object sender, EventArgs e)
	{
		EventHandler eventHandler = this.DropDown;
		if (eventHandler != null) {
			eventHandler(this, e);
		}
	}

	private void OnComboDropDownClosed(object sender, EventArgs e)
	{
		EventHandler eventHandler = this.DropDownClosed;
		if (eventHandler != null) {
			eventHandler(this, e);
		}
	}

	private void OnComboDropDownStyleChanged(object sender, EventArgs e)
	{
		EventHandler eventHandler = this.DropDownStyleChanged;
		if (eventHandler != null) {
			eventHandler(this, e);
		}
	}

	private void OnComboMeasureItem(object sender, MeasureItemEventArgs e)
	{
		MeasureItemEventHandler measureItemEventHandler = this.MeasureItem;
		if (measureItemEventHandler != null) {
			measureItemEventHandler(this, e);
		}
	}

	protected override void OnEnabledChanged(EventArgs e)
	{
		if (!AppFlags.ufs) {
			base.OnEnabledChanged(e);
		}
	}

	protected override void OnVisibleChanged(EventArgs e)
	{
		if (!AppFlags.ufs) {
			base.OnVisibleChanged(e);
		}
	}

	protected void RaiseSelectedIndexChanged()
	{
		EventHandler eventHandler = this.SelectedIndexChanged;
		if (eventHandler != null) {
			eventHandler(this, EventArgs.Empty);
		}
		this.ValidateChildren();
	}

	private void OnComboSelectedIndexChanged(object sender, EventArgs e)
	{
		this.RaiseSelectedIndexChanged();
	}

	private void OnComboSelectionChangeCommitted(object sender, EventArgs e)
	{
		EventHandler eventHandler = this.SelectionChangeCommitted;
		if (eventHandler != null) {
			eventHandler(this, e);
		}
	}

	private void OnComboTextUpdate(object sender, EventArgs e)
	{
		EventHandler eventHandler = this.TextUpdate;
		if (eventHandler != null) {
			eventHandler(this, e);
		}
	}

	private void OnControlResize(object sender, EventArgs e)
	{
		this.Height = this.comboBox.Height + 4;
	}

	private void OnComboKeyDown(object sender, KeyEventArgs e)
	{
		base.OnKeyDown(e);
	}

	private void OnComboKeyPress(object sender, KeyPressEventArgs e)
	{
		base.OnKeyPress(e);
	}

	private void OnComboKeyUp(object sender, KeyEventArgs e)
	{
		base.OnKeyUp(e);
	}

	private void OnComboTextChanged(object sender, EventArgs e)
	{
		EventHandler eventHandler = this.TextChanged;
		if (eventHandler != null) {
			eventHandler(this, e);
		}
	}

	private void OnComboMouseDown(object sender, MouseEventArgs e)
	{
		this.OnMouseDown(e);
	}

	private void OnComboClick(object sender, EventArgs e)
	{
		this.OnClick(e);
	}

	private void OnComboFormat(object sender, ListControlConvertEventArgs e)
	{
		ListControlConvertEventHandler listControlConvertEventHandler = this.Format;
		if (listControlConvertEventHandler != null) {
			this.Format(this, e);
		}
	}

	#endregion
	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null) {
			this.components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		comboBox = new ComboBox();
		this.SuspendLayout();
		// comboBox
		comboBox.FormattingEnabled = true;
		comboBox.Location = new System.Drawing.Point(2, 2);
		comboBox.Name = "fly2";
		comboBox.Dock = System.Windows.Forms.DockStyle.Fill;
		comboBox.Size = new System.Drawing.Size(146, 21);
		comboBox.TabIndex = 0;
		comboBox.SelectedIndexChanged += new EventHandler(OnComboSelectedIndexChanged);
		comboBox.Validating += new System.ComponentModel.CancelEventHandler(OnComboValidating);
		comboBox.Validated += new EventHandler(OnComboValidated);
		comboBox.DropDown += new EventHandler(OnComboDropDown);
		comboBox.DropDownClosed += new EventHandler(OnComboDropDownClosed);
		comboBox.DropDownStyleChanged += new EventHandler(OnComboDropDownStyleChanged);
		comboBox.DrawItem += new DrawItemEventHandler(OnComboDrawItem);
		comboBox.Format += new ListControlConvertEventHandler(OnComboFormat);
		comboBox.MouseDown += new MouseEventHandler(OnComboMouseDown);
		comboBox.Click += new EventHandler(OnComboClick);
		comboBox.KeyDown += new KeyEventHandler(OnComboKeyDown);
		comboBox.KeyPress += new KeyPressEventHandler(OnComboKeyPress);
		comboBox.KeyUp += new KeyEventHandler(OnComboKeyUp);
		comboBox.MeasureItem += new MeasureItemEventHandler(OnComboMeasureItem);
		comboBox.SelectionChangeCommitted += new EventHandler(OnComboSelectionChangeCommitted);
		comboBox.TextChanged += new EventHandler(OnComboTextChanged);
		comboBox.TextUpdate += new EventHandler(OnComboTextUpdate);
		// Controls
		this.Controls.Add(this.comboBox);
		this.Name = "Ghi";
		this.Padding = new Padding(2);
		this.Size = new System.Drawing.Size(150, 25);
		this.Resize += new EventHandler(OnControlResize);
		this.ResumeLayout(false);
	}

	public BindableComboBox()
	{
		this.InitializeComponent();
		this.comboBox.BackColor = System.Drawing.SystemColors.Window;
	}	
   
	private IContainer components;
	private ComboBox comboBox;
}
