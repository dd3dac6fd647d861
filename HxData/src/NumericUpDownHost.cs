/*
 * Hosts a single NumericUpDown inside a ControlBase and passes its numeric, formatting and layout
 * properties straight through to that inner control. Changes come back out by two paths. A value
 * change runs OnValidating, calls OnValidated only if nothing cancelled, and then raises
 * ValueChanged. A text change runs the same validation and then raises Committed. The inner
 * control's own Validating and Validated events go to the base handlers.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

public class NumericUpDownHost : ControlBase
{
	#region Events
	[Browsable(true)]
	public event EventHandler Committed;

	/// <summary>
	/// Ocurre cuando la propiedad <see cref="Value"/> cambia.
	/// </summary>
	public event EventHandler ValueChanged;
	#endregion

	#region Variables
	/// <summary>
	/// Objeto requerido para el diseñador.
	/// </summary>
	private System.ComponentModel.IContainer components;
	/// <summary>
	/// Control nativo.
	/// </summary>
	private NumericUpDown nud;
	#endregion

	#region Constructor
	/// <summary>
	/// A static constructor runs once per application domain, before the first instance is built,
	/// so registration happens before any InitializeComponent call.
	/// </summary>
	static NumericUpDownHost()
	{
		CachedAssemblyResolver.RegisterResolver();
	}

	/// <summary>
	/// Inicializa una nueva instancia de la clase <see cref="NumericUpDownHost"/>.
	/// </summary>
	public NumericUpDownHost()
	{
		// Fills nud into the 2-pixel padding, so the 112×24 host leaves 108×20 for it. Also wires
		// Enter, ValueChanged, Validated and Validating.
		InitializeComponent();

		// Attached after InitializeComponent because nud does not exist before then. Each text
		// change then raises Committed.
		this.nud.TextChanged += this.nud_TextChanged;

		this.nud.BackColor = SystemColors.Window;
	}
	#endregion

	#region Propiedades

	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public NumericUpDownAccelerationCollection AccelerationCollection
	{
		get { return nud.Accelerations; }
	}

	[DefaultValue(0)]
	public int DecimalPlaces
	{
		get { return nud.DecimalPlaces; }
		set { nud.DecimalPlaces = value; }
	}

	[DefaultValue(false)]
	public bool Hexadecimal
	{
		get { return nud.Hexadecimal; }
		set { nud.Hexadecimal = value; }
	}

	[DefaultValue(1)]
	public decimal Increment
	{
		get { return nud.Increment; }
		set { nud.Increment = value; }
	}

	/// <summary>
	/// If Maximum is set below Minimum, the inner control lowers Minimum to match and clamps Value
	/// into range. For example, Maximum 5 with Minimum 10 makes both 5, and a clamped Value raises
	/// ValueChanged through nud_ValueChanged.
	/// </summary>
	[RefreshProperties(RefreshProperties.All)]
	public decimal Maximum
	{
		get { return nud.Maximum; }
		set { nud.Maximum = value; }
	}

	[RefreshProperties(RefreshProperties.All)]
	public decimal Minimum
	{
		get { return nud.Minimum; }
		set { nud.Minimum = value; }
	}

	[EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	[Bindable(false)]
	[Browsable(false)]
	public override string Text
	{
		get { return nud.Text; }
		// Assigns only when the text differs, so repeating the current string leaves the inner
		// control untouched.
		set
		{
			if (nud.Text != value)
			{
				nud.Text = value;
			}
		}
	}

	[Localizable(true)]
	[DefaultValue(false)]
	public bool ThousandsSeparator
	{
		get { return nud.ThousandsSeparator; }
		set { nud.ThousandsSeparator = value; }
	}

	[Bindable(true)]
	public decimal Value
	{
		get { return nud.Value; }
		// The inner NumericUpDown throws ArgumentOutOfRangeException outside Minimum..Maximum, for
		// example 15 when Maximum is 10.
		set { nud.Value = value; }
	}
	#endregion

	protected override void OnEnabledChanged(EventArgs e)
	{
		// While AppFlags.ufs is true, base handling is skipped, so EnabledChanged is not raised
		// and child controls are not notified.
		if (!AppFlags.ufs)
			base.OnEnabledChanged(e);
	}

	protected override void OnVisibleChanged(EventArgs e)
	{
		// Same gate as OnEnabledChanged, applied to visibility changes.
		if (!AppFlags.ufs)
			base.OnVisibleChanged(e);
	}

	#region Controlador de eventos
	private void OnTextBoxChanged()
	{
		// Committed is raised even when a handler cancels validation; cancelling only suppresses
		// OnValidated.
		CancelEventArgs cancelArgs = new CancelEventArgs();

		OnValidating(cancelArgs);

		if (!cancelArgs.Cancel)
			OnValidated(EventArgs.Empty);

		EventHandler handler = Committed;
		if (handler != null)
			handler(this, EventArgs.Empty);
	}
	#endregion

	public void DownButton()
	{
		nud.DownButton();
	}

	public void Select(int start, int length)
	{
		nud.Select(start, length);
	}

	public void UpButton()
	{
		nud.UpButton();
	}

	#region Propiedades ocultas
	[
	Browsable(false), 
	EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), 
	DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
	]
	public Size ScrollMargin
	{
		get { return nud.AutoScrollMargin; }
		set { nud.AutoScrollMargin = value; }
	}

	[
	Browsable(false), 
	EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), 
	DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
	]
	public Size ScrollMinimumSize
	{
		get { return nud.AutoScrollMinSize; }
		set { nud.AutoScrollMinSize = value; }
	}

	[Browsable(true)]
	[EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
	public override bool AutoSize
	{
		get { return nud.AutoSize; }
		set { nud.AutoSize = value; }
	}

	public override ContextMenu ContextMenu
	{
		get { return nud.ContextMenu; }
		set { nud.ContextMenu = value; }
	}

	public override ContextMenuStrip ContextMenuStrip
	{
		get { return nud.ContextMenuStrip; }
		set { nud.ContextMenuStrip = value; }
	}

	[DefaultValue(true)]
	public bool InterceptArrowKeys
	{
		get { return nud.InterceptArrowKeys; }
		set { nud.InterceptArrowKeys = value; }
	}

	[DefaultValue(false)]
	public bool ReadOnlyText
	{
		get { return nud.ReadOnly; }
		set { nud.ReadOnly = value; }
	}

	[Localizable(true)]
	public HorizontalAlignment TextAlignment
	{
		get { return nud.TextAlign; }
		set { nud.TextAlign = value; }
	}

	[Localizable(true)]
	public LeftRightAlignment UpDownAlignment
	{
		get { return nud.UpDownAlign; }
		set { nud.UpDownAlign = value; }
	}
	#endregion

	#region Controlador de eventos
	/// <summary>
	/// Maneja el evento <see cref="Control.Validating"/>.
	/// </summary>
	private void NuDControl_Validating(object sender, CancelEventArgs e)
	{
		// Calls the base implementation directly, so any OnValidating override on this class is
		// bypassed for the inner control's own validation.
		base.OnValidating(e);
	}

	private void NuDControl_Enter(object sender, EventArgs e)
	{
		// Selecting the whole text on entry lets typing replace the value instead of inserting
		// into it; on empty text nothing is selected.
		nud.Select(0, nud.Text.Length);
	}

	private void nud_TextChanged(object sender, EventArgs e)
	{
		OnTextBoxChanged();
	}

	private void nud_ValueChanged(object sender, EventArgs e)
	{
		// Same validation sequence as OnTextBoxChanged, but the inner event's args are passed on
		// to OnValidated and ValueChanged.
		CancelEventArgs cancelArgs = new CancelEventArgs();

		OnValidating(cancelArgs);

		if (!cancelArgs.Cancel)
			OnValidated(e);

		EventHandler handler = ValueChanged;
		if (handler != null)
			handler(this, e);
	}

	/// <summary>
	/// Maneja el evento <see cref="Control.Validated"/>.
	/// </summary>
	private void NuDControl_Validated(object sender, EventArgs e)
	{
		base.OnValidated(e);
	}
	#endregion

	#region Código del diseñador
	/// <summary> 
	/// Limpiar los recursos que se estén utilizando.
	/// </summary>
	/// <param name="disposing">true si los recursos administrados se deben desechar; false en caso contrario.</param>
	protected override void Dispose(bool disposing)
	{
		if (disposing && (components != null))
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	///<summary>
	/// Método necesario para admitir el Diseñador. No se puede modificar 
	/// el contenido de este método con el editor de código.
	///</summary>
	void InitializeComponent()
	{
		this.nud = new NumericUpDown();
		((System.ComponentModel.ISupportInitialize)(this.nud)).BeginInit();
		this.SuspendLayout();
		// nud
		this.nud.Dock = DockStyle.Fill;
		this.nud.Location = new System.Drawing.Point(2, 2);
		this.nud.Name = "nud";
		this.nud.Size = new System.Drawing.Size(108, 20);
		this.nud.TabIndex = 0;
		this.nud.Enter += new System.EventHandler(this.NuDControl_Enter);
		this.nud.ValueChanged += new System.EventHandler(this.nud_ValueChanged);
		this.nud.Validated += new System.EventHandler(this.NuDControl_Validated);
		this.nud.Validating += new CancelEventHandler(this.NuDControl_Validating);
		// NumericUpDownHost
		this.Controls.Add(this.nud);
		this.Name = "NumericUpDownController";
		this.Padding = new System.Windows.Forms.Padding(2);
		this.Size = new System.Drawing.Size(112, 24);

		((System.ComponentModel.ISupportInitialize)(this.nud)).EndInit();
		this.ResumeLayout(false);
	}
	#endregion
}
