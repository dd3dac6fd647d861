/*
 * Edits one CustomerDetails record through a tab page of caption boxes, copying box text into the
 * model in SaveFieldsToModel and back out in ApplyModel or LoadFieldsFromModel. Whenever the model
 * raises Changed, OnModelChanged first raises DataSubmitted and then refills the boxes on the
 * synchronization context captured at construction. Closing saves the boxes, marks the model
 * closed and runs the same refresh, which then empties every box except the sequence number.
 * Typing in any box except the sequence number sets IsDirty, which raises IsDirtyChanged once per
 * change. The sequence box feeds LoadReference instead.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

public class RecordEditForm : CloseIconControl, FlagChangedEventArgs
{
	/// <summary>
	/// Carries the model and owner into the Send callback. The state argument is ignored.
	/// </summary>
	private sealed class FormUpdater
	{
		public CustomerDetails model;

		public RecordEditForm owner;

		public void ApplyModel(object a)
		{
			// The closing flag set in OnClosed makes this path clear the fields but keep the
			// sequence number.
			if (model.IsClosed)
			{
				owner.ResetFields(false);
				return;
			}
			// Each Trim call needs a non-null string, so a null property on the model throws
			// NullReferenceException on this path.
			owner.textBoxContractNO.Text = model.ContractNumber.Trim();
			owner.textBoxCustomerName.Text = model.CompanyName.Trim();
			owner.textBoxDrafter.Text = model.Drafter.Trim();
			owner.textBoxCustomerProvideTel.Text = model.CustomerPhone.Trim();
			owner.textBoxPropertyregistertel.Text = model.PropertyRegistrarPhone.Trim();
			owner.textBoxContactPerson.Text = model.ContactName.Trim();
			owner.textBoxCabinformPerson.Text = model.CabinContact.Trim();
			// Index 0 is the contact person and index 1 the phone, as written by
			// SaveFieldsToModel. If the list is shorter, the field keeps its old text.
			if (model.AddressLines.Count > 0)
			{
				owner.textBoxInformPerson.Text = model.AddressLines[0].Trim();
			}
			if (model.AddressLines.Count > 1)
			{
				owner.textBoxInformTel.Text = model.AddressLines[1].Trim();
			}
			owner.textBoxCustomerReceive.Text = model.Receiver.Trim();
			owner.textBoxCustomerTel.Text = model.Phone.Trim();
			owner.textBoxInstallationDate.Text = model.InstallationDate.Trim();
			owner.textBoxPropertyregisterman.Text = model.PropertyRegistrar.Trim();
			// Reference is copied as is, while LoadFieldsFromModel trims it, so the two refresh
			// paths can leave different text in this box.
			owner.textBoxDundercontractQuantity.Text = model.Reference;
		}
	}

	/// <summary>
	/// The record being edited; it is replaced only through the Model setter, except in the
	/// constructor.
	/// </summary>
	private CustomerDetails model;

	/// <summary>
	/// Read only in OnLoad, where false hides the sequence number box and its label.
	/// </summary>
	private bool isReady;

	private bool isDirty;

	/// <summary>
	/// UI context taken from the constructing thread; OnModelChanged sends ApplyModel through it so
	/// controls are touched on that thread.
	/// </summary>
	private SynchronizationContext syncContext;

	private IContainer components;

	private CaptionLabel textBoxContractNO;

	private Label labelContractNO;

	private Label labelCustomerName;

	private CaptionLabel textBoxCustomerName;

	private Label labelContactPerson;

	private CaptionLabel textBoxContactPerson;

	private Label labelCabinformPerson;

	private CaptionLabel textBoxInformPerson;

	private Label labelInformTel;

	private CaptionLabel textBoxInformTel;

	private Label labelCustomerTel;

	private CaptionLabel textBoxCustomerTel;

	private Label labelPropertyregisterman;

	private CaptionLabel textBoxPropertyregisterman;

	private TabPage tabPageContract;

	private CaptionLabel textBoxPropertyregistertel;

	private Label labelPropertyregistertel;

	private CaptionLabel textBoxCabinformPerson;

	private Label labelDundercontractQuantity;

	private CaptionLabel textBoxCustomerProvideTel;

	private Label labelCustomerProvideTel;

	private CaptionLabel textBoxDundercontractQuantity;

	private Label labelDundercontractInput;

	private CaptionLabel textBoxCustomerReceive;

	private Label labelCustomerReceive;

	private CaptionLabel textBoxDrafter;

	private Label labelDrafter;

	private CaptionLabel textBoxInstallationDate;

	private Label labelInstallationDate;

	private TabControl tabControl;

	private CaptionLabel textBoxSequencenumber;

	private Label labelSequencenumber;

	/// <summary>
	/// Reads back only the label's Enabled state, so it matches the box's IsEditable only while
	/// both are set through this setter.
	/// </summary>
	public bool OutputEnabled
	{
		get
		{
			return labelSequencenumber.Enabled;
		}
		set
		{
			textBoxSequencenumber.IsEditable = value;
			labelSequencenumber.Enabled = value;
		}
	}

	public bool IsReady
	{
		get
		{
			return isReady;
		}
		set
		{
			isReady = value;
		}
	}

	public event EventHandler<CustomerDetailsEventArgs> DataSubmitted;

	public CustomerDetails Model
	{
		get
		{
			return model;
		}
		// Unhooks the old model before swapping, so its changes stop reaching this form. A null
		// value leaves the form with no subscription.
		set
		{
			if (model != null)
			{
				model.Changed -= OnModelChanged;
			}
			model = value;
			if (model != null)
			{
				model.Changed += OnModelChanged;
			}
		}
	}

	public bool IsDirty
	{
		get
		{
			return isDirty;
		}
		set
		{
			// Raises IsDirtyChanged only when the value actually changes.
			if (isDirty != value)
			{
				isDirty = value;
				OnIsDirtyChanged();
			}
		}
	}

	/// <summary>
	/// The form's flag is its dirty state.
	/// </summary>
	bool FlagChangedEventArgs.IsSet
	{
		get { return IsDirty; }
	}

	public event EventHandler IsDirtyChanged;

	public RecordEditForm()
	{
		// Construct on the UI thread. The context captured here is what OnModelChanged posts to,
		// and if there is none, Send fails on null.
		syncContext = SynchronizationContext.Current;
		InitializeComponent();
		// The first model is hooked directly through the field, since there is no earlier model
		// for the setter to unhook.
		model = new CustomerDetails();
		model.Changed += OnModelChanged;
		WireDropDownEvents();
	}

	/// <summary>
	/// Listeners get DataSubmitted first, and only then are the fields refilled. Send runs
	/// ApplyModel on the captured context and blocks until it finishes, so a caller on another
	/// thread gets back only after the controls are updated.
	/// </summary>
	private void OnModelChanged(object a, EventArgs b)
	{
		EventHandler<CustomerDetailsEventArgs> eventHandler = DataSubmitted;
		FormUpdater updater = new FormUpdater();
		// The sender, not this.model, is what gets shown. If the sender isn't a CustomerDetails,
		// the cast yields null and ApplyModel fails on its first read of model.
		updater.model = (a as CustomerDetails);
		updater.owner = this;
		if (eventHandler != null)
		{
			eventHandler(this, new CustomerDetailsEventArgs(updater.model));
		}
		syncContext.Send(updater.ApplyModel, null);
	}

	public void ResetForm()
	{
		ResetFields(true);
	}

	/// <summary>
	/// Reopen runs on the model before any box is emptied. Only the sequence box depends on
	/// clearSequence: ResetForm passes true and ApplyModel passes false.
	/// </summary>
	public void ResetFields(bool clearSequence)
	{
		model.Reopen();
		textBoxContractNO.Text = string.Empty;
		textBoxCustomerName.Text = string.Empty;
		textBoxContactPerson.Text = string.Empty;
		textBoxCustomerTel.Text = string.Empty;
		textBoxPropertyregisterman.Text = string.Empty;
		textBoxCustomerProvideTel.Text = string.Empty;
		textBoxCabinformPerson.Text = string.Empty;
		textBoxPropertyregistertel.Text = string.Empty;
		textBoxInstallationDate.Text = string.Empty;
		textBoxDrafter.Text = string.Empty;
		textBoxInformPerson.Text = string.Empty;
		textBoxInformTel.Text = string.Empty;
		textBoxCustomerReceive.Text = string.Empty;
		textBoxDundercontractQuantity.Text = string.Empty;
		if (clearSequence)
		{
			textBoxSequencenumber.Text = string.Empty;
		}
	}

	/// <summary>
	/// A null number throws on Length. With an empty number, a count of 0 and a suffix of 7, the
	/// text is ":00000007"; the count is appended with no padding.
	/// </summary>
	public void ShowSummary(string number, int count, int suffix)
	{
		System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
		// A non-empty number must parse as Int32, or Convert throws. A count or suffix of zero or
		// below is left out. For example, "123", 4, 56 gives "00000123.4:00000056".
		if (number.Length > 0)
		{
			stringBuilder.AppendFormat("{0}.", Convert.ToInt32(number).ToString("00000000"));
		}
		if (count > 0)
		{
			stringBuilder.Append(count);
		}
		if (suffix > 0)
		{
			stringBuilder.AppendFormat(":{0}", suffix.ToString("00000000"));
		}
		textBoxSequencenumber.Text = stringBuilder.ToString();
	}

	protected override void OnClosed(EventArgs e)
	{
		// The order matters: save first, so listeners get the edited values, then set the flag, so
		// the refresh that follows clears the fields.
		SaveFieldsToModel();
		model.IsClosed = true;
		// This runs on the closing thread and blocks in Send until ApplyModel has reset the boxes,
		// so base.OnClosed runs only after the reset.
		OnModelChanged(model, EventArgs.Empty);
		base.OnClosed(e);
	}

	protected override void OnLoad(EventArgs e)
	{
		// IsReady must be set before the load for the sequence fields to stay visible.
		if (!isReady)
		{
			textBoxSequencenumber.Visible = false;
			labelSequencenumber.Visible = false;
		}
		base.OnLoad(e);
	}

	/// <summary>
	/// Writes every edit box into the model except the sequence number, whose text reaches the
	/// model only through OnSequenceNumberTextChanged.
	/// </summary>
	private void SaveFieldsToModel()
	{
		model.ContractNumber = textBoxContractNO.Text;
		model.CompanyName = textBoxCustomerName.Text;
		model.Drafter = textBoxDrafter.Text;
		model.CustomerPhone = textBoxCustomerProvideTel.Text;
		model.PropertyRegistrarPhone = textBoxPropertyregistertel.Text;
		model.ContactName = textBoxContactPerson.Text;
		model.CabinContact = textBoxCabinformPerson.Text;
		// Always rewrites exactly two entries, so the two-slot layout read back elsewhere holds.
		model.AddressLines.Clear();
		model.AddressLines.Add(textBoxInformPerson.Text);
		model.AddressLines.Add(textBoxInformTel.Text);
		model.Receiver = textBoxCustomerReceive.Text;
		model.Phone = textBoxCustomerTel.Text;
		model.InstallationDate = textBoxInstallationDate.Text;
		model.PropertyRegistrar = textBoxPropertyregisterman.Text;
		// The sequence box calls the same LoadReference with true. Here the quantity box's text
		// goes in with false, and Reference is then set from that same text.
		model.LoadReference(textBoxDundercontractQuantity.Text, false);
		model.Reference = textBoxDundercontractQuantity.Text;
	}

	/// <summary>
	/// Works on the controls directly without marshalling, so call it on the UI thread. It also
	/// raises DataSubmitted.
	/// </summary>
	public void LoadFieldsFromModel()
	{
		// Reads through Model, so a Model set to null makes this throw on the first line.
		textBoxContractNO.Text = Model.ContractNumber.Trim();
		textBoxCustomerName.Text = Model.CompanyName.Trim();
		textBoxDrafter.Text = Model.Drafter.Trim();
		textBoxCustomerProvideTel.Text = Model.CustomerPhone.Trim();
		textBoxPropertyregistertel.Text = Model.PropertyRegistrarPhone.Trim();
		textBoxContactPerson.Text = Model.ContactName.Trim();
		textBoxCabinformPerson.Text = Model.CabinContact.Trim();
		if (Model.AddressLines.Count > 0)
		{
			textBoxInformPerson.Text = Model.AddressLines[0].Trim();
		}
		if (Model.AddressLines.Count > 1)
		{
			textBoxInformTel.Text = Model.AddressLines[1].Trim();
		}
		textBoxCustomerReceive.Text = Model.Receiver.Trim();
		textBoxCustomerTel.Text = Model.Phone.Trim();
		textBoxInstallationDate.Text = Model.InstallationDate.Trim();
		textBoxPropertyregisterman.Text = Model.PropertyRegistrar.Trim();
		textBoxDundercontractQuantity.Text = Model.Reference.Trim();
		// Unlike OnModelChanged, this path raises DataSubmitted after the boxes are filled, so
		// listeners here can read the new box text.
		EventHandler<CustomerDetailsEventArgs> eventHandler = DataSubmitted;
		if (eventHandler != null)
		{
			eventHandler(this, new CustomerDetailsEventArgs(Model));
		}
	}

	private void OnFieldTextChanged(object a, EventArgs b)
	{
		// Wired to TextModified of all fourteen edit boxes but not the sequence box. Nothing in
		// this class sets IsDirty back to false, not even ResetFields; that is left to callers of
		// the setter.
		IsDirty = true;
	}

	protected virtual void OnIsDirtyChanged()
	{
		// Copying the delegate to a local first keeps a subscriber that unsubscribes between the
		// null check and the call from causing a NullReferenceException.
		EventHandler eventHandler = IsDirtyChanged;
		if (eventHandler != null)
		{
			eventHandler(this, EventArgs.Empty);
		}
	}

	/// <summary>
	/// This box is wired here instead of OnFieldTextChanged, so editing it never sets IsDirty.
	/// </summary>
	private void OnSequenceNumberTextChanged(object a, EventArgs b)
	{
		model.LoadReference(textBoxSequencenumber.Text, true);
	}

	protected override void Dispose(bool disposing)
	{
		// Disposes the designer container when present, then lets the base control release its
		// children.
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Builds fifteen boxes and fifteen labels on one tab page, with layout suspended until all
	/// properties are set. Labels pair with boxes by position, not by name: labelCabinformPerson at
	/// y 70 sits beside textBoxInformPerson at y 64. The tab control fills the control at child
	/// index 0, and its location at y 19 and height of 465 leave 19 of the control's 484 pixels
	/// above it.
	/// </summary>
	private void InitializeComponent()
	{
		this.textBoxContractNO = new CaptionLabel();
		this.labelContractNO = new System.Windows.Forms.Label();
		this.labelCustomerName = new System.Windows.Forms.Label();
		this.textBoxCustomerName = new CaptionLabel();
		this.labelContactPerson = new System.Windows.Forms.Label();
		this.textBoxContactPerson = new CaptionLabel();
		this.labelCabinformPerson = new System.Windows.Forms.Label();
		this.textBoxInformPerson = new CaptionLabel();
		this.labelInformTel = new System.Windows.Forms.Label();
		this.textBoxInformTel = new CaptionLabel();
		this.labelCustomerTel = new System.Windows.Forms.Label();
		this.textBoxCustomerTel = new CaptionLabel();
		this.labelPropertyregisterman = new System.Windows.Forms.Label();
		this.textBoxPropertyregisterman = new CaptionLabel();
		this.tabPageContract = new System.Windows.Forms.TabPage();
		this.textBoxPropertyregistertel = new CaptionLabel();
		this.labelPropertyregistertel = new System.Windows.Forms.Label();
		this.textBoxCabinformPerson = new CaptionLabel();
		this.labelDundercontractQuantity = new System.Windows.Forms.Label();
		this.textBoxCustomerProvideTel = new CaptionLabel();
		this.labelCustomerProvideTel = new System.Windows.Forms.Label();
		this.textBoxDundercontractQuantity = new CaptionLabel();
		this.labelDundercontractInput = new System.Windows.Forms.Label();
		this.textBoxCustomerReceive = new CaptionLabel();
		this.labelCustomerReceive = new System.Windows.Forms.Label();
		this.textBoxDrafter = new CaptionLabel();
		this.labelDrafter = new System.Windows.Forms.Label();
		this.textBoxInstallationDate = new CaptionLabel();
		this.labelInstallationDate = new System.Windows.Forms.Label();
		this.tabControl = new System.Windows.Forms.TabControl();
		this.textBoxSequencenumber = new CaptionLabel();
		this.labelSequencenumber = new System.Windows.Forms.Label();
		this.tabPageContract.SuspendLayout();
		this.tabControl.SuspendLayout();
		this.SuspendLayout();
		this.textBoxContractNO.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
		this.textBoxContractNO.ScrollBars = System.Windows.Forms.ScrollBars.None;
		this.textBoxContractNO.MaximumSize = new System.Drawing.Size(500, 24);
		this.textBoxContractNO.SelectionLength = 0;
		this.textBoxContractNO.SelectionStart = 0;
		this.textBoxContractNO.Size = new System.Drawing.Size(146, 24);
		this.textBoxContractNO.MaxLength = 32;
		this.textBoxContractNO.MinimumSize = new System.Drawing.Size(0, 24);
		this.textBoxContractNO.BackColor = System.Drawing.Color.Transparent;
		this.textBoxContractNO.Margin = new System.Windows.Forms.Padding(3, 2, 20, 2);
		this.textBoxContractNO.Name = "textBoxContractNO";
		this.textBoxContractNO.TextModified += OnFieldTextChanged;
		this.textBoxContractNO.Padding = new System.Windows.Forms.Padding(2);
		this.textBoxContractNO.Location = new System.Drawing.Point(136, 233);
		this.textBoxContractNO.TabIndex = 8;
		this.labelContractNO.AutoSize = true;
		this.labelContractNO.Location = new System.Drawing.Point(73, 239);
		this.labelContractNO.Name = "labelContractNO";
		this.labelContractNO.Size = new System.Drawing.Size(57, 13);
		this.labelContractNO.TabIndex = 15;
		this.labelContractNO.Text = "销售合同号";
		this.labelCustomerName.AutoSize = true;
		this.labelCustomerName.Location = new System.Drawing.Point(72, 267);
		this.labelCustomerName.Name = "labelCustomerName";
		this.labelCustomerName.Size = new System.Drawing.Size(58, 13);
		this.labelCustomerName.TabIndex = 17;
		this.labelCustomerName.Text = "客户名称";
		this.textBoxCustomerName.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
		this.textBoxCustomerName.ScrollBars = System.Windows.Forms.ScrollBars.None;
		this.textBoxCustomerName.MaximumSize = new System.Drawing.Size(500, 24);
		this.textBoxCustomerName.SelectionLength = 0;
		this.textBoxCustomerName.SelectionStart = 0;
		this.textBoxCustomerName.Size = new System.Drawing.Size(146, 24);
		this.textBoxCustomerName.MaxLength = 32;
		this.textBoxCustomerName.MinimumSize = new System.Drawing.Size(0, 24);
		this.textBoxCustomerName.BackColor = System.Drawing.Color.Transparent;
		this.textBoxCustomerName.Margin = new System.Windows.Forms.Padding(3, 2, 20, 2);
		this.textBoxCustomerName.Name = "textBoxCustomerName";
		this.textBoxCustomerName.TextModified += OnFieldTextChanged;
		this.textBoxCustomerName.Padding = new System.Windows.Forms.Padding(2);
		this.textBoxCustomerName.Location = new System.Drawing.Point(136, 261);
		this.textBoxCustomerName.TabIndex = 9;
		this.labelContactPerson.AutoSize = true;
		this.labelContactPerson.Location = new System.Drawing.Point(79, 42);
		this.labelContactPerson.Name = "labelContactPerson";
		this.labelContactPerson.Size = new System.Drawing.Size(51, 13);
		this.labelContactPerson.TabIndex = 19;
		this.labelContactPerson.Text = "联系人";
		this.textBoxContactPerson.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
		this.textBoxContactPerson.ScrollBars = System.Windows.Forms.ScrollBars.None;
		this.textBoxContactPerson.MaximumSize = new System.Drawing.Size(500, 24);
		this.textBoxContactPerson.SelectionLength = 0;
		this.textBoxContactPerson.SelectionStart = 0;
		this.textBoxContactPerson.Size = new System.Drawing.Size(146, 24);
		this.textBoxContactPerson.MaxLength = 32;
		this.textBoxContactPerson.MinimumSize = new System.Drawing.Size(0, 24);
		this.textBoxContactPerson.BackColor = System.Drawing.Color.Transparent;
		this.textBoxContactPerson.Margin = new System.Windows.Forms.Padding(3, 2, 20, 2);
		this.textBoxContactPerson.Name = "textBoxContactPerson";
		this.textBoxContactPerson.TextModified += OnFieldTextChanged;
		this.textBoxContactPerson.Padding = new System.Windows.Forms.Padding(2);
		this.textBoxContactPerson.Location = new System.Drawing.Point(136, 36);
		this.textBoxContactPerson.TabIndex = 0;
		this.labelCabinformPerson.AutoSize = true;
		this.labelCabinformPerson.Location = new System.Drawing.Point(46, 70);
		this.labelCabinformPerson.Name = "labelCabinformPerson";
		this.labelCabinformPerson.Size = new System.Drawing.Size(84, 13);
		this.labelCabinformPerson.TabIndex = 21;
		this.labelCabinformPerson.Text = "施工单位联系人";
		this.textBoxInformPerson.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
		this.textBoxInformPerson.ScrollBars = System.Windows.Forms.ScrollBars.None;
		this.textBoxInformPerson.MaximumSize = new System.Drawing.Size(500, 24);
		this.textBoxInformPerson.SelectionLength = 0;
		this.textBoxInformPerson.SelectionStart = 0;
		this.textBoxInformPerson.Size = new System.Drawing.Size(146, 24);
		this.textBoxInformPerson.MaxLength = 32;
		this.textBoxInformPerson.MinimumSize = new System.Drawing.Size(0, 24);
		this.textBoxInformPerson.BackColor = System.Drawing.Color.Transparent;
		this.textBoxInformPerson.Margin = new System.Windows.Forms.Padding(3, 2, 20, 2);
		this.textBoxInformPerson.Name = "textBoxInformPerson";
		this.textBoxInformPerson.TextModified += OnFieldTextChanged;
		this.textBoxInformPerson.Padding = new System.Windows.Forms.Padding(2);
		this.textBoxInformPerson.Location = new System.Drawing.Point(136, 64);
		this.textBoxInformPerson.TabIndex = 1;
		this.labelInformTel.AutoSize = true;
		this.labelInformTel.Location = new System.Drawing.Point(46, 98);
		this.labelInformTel.Name = "labelInformTel";
		this.labelInformTel.Size = new System.Drawing.Size(84, 13);
		this.labelInformTel.TabIndex = 23;
		this.labelInformTel.Text = "施工单位联系电话";
		this.textBoxInformTel.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
		this.textBoxInformTel.ScrollBars = System.Windows.Forms.ScrollBars.None;
		this.textBoxInformTel.MaximumSize = new System.Drawing.Size(500, 24);
		this.textBoxInformTel.SelectionLength = 0;
		this.textBoxInformTel.SelectionStart = 0;
		this.textBoxInformTel.Size = new System.Drawing.Size(146, 24);
		this.textBoxInformTel.MaxLength = 32;
		this.textBoxInformTel.MinimumSize = new System.Drawing.Size(0, 24);
		this.textBoxInformTel.BackColor = System.Drawing.Color.Transparent;
		this.textBoxInformTel.Margin = new System.Windows.Forms.Padding(3, 2, 20, 2);
		this.textBoxInformTel.Name = "textBoxInformTel";
		this.textBoxInformTel.TextModified += OnFieldTextChanged;
		this.textBoxInformTel.Padding = new System.Windows.Forms.Padding(2);
		this.textBoxInformTel.Location = new System.Drawing.Point(136, 92);
		this.textBoxInformTel.TabIndex = 2;
		this.labelCustomerTel.AutoSize = true;
		this.labelCustomerTel.Location = new System.Drawing.Point(106, 127);
		this.labelCustomerTel.Name = "labelCustomerTel";
		this.labelCustomerTel.Size = new System.Drawing.Size(24, 13);
		this.labelCustomerTel.TabIndex = 27;
		this.labelCustomerTel.Text = "电话";
		this.textBoxCustomerTel.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
		this.textBoxCustomerTel.ScrollBars = System.Windows.Forms.ScrollBars.None;
		this.textBoxCustomerTel.MaximumSize = new System.Drawing.Size(500, 24);
		this.textBoxCustomerTel.SelectionLength = 0;
		this.textBoxCustomerTel.SelectionStart = 0;
		this.textBoxCustomerTel.Size = new System.Drawing.Size(146, 24);
		this.textBoxCustomerTel.MaxLength = 32;
		this.textBoxCustomerTel.MinimumSize = new System.Drawing.Size(0, 24);
		this.textBoxCustomerTel.BackColor = System.Drawing.Color.Transparent;
		this.textBoxCustomerTel.Margin = new System.Windows.Forms.Padding(3, 2, 20, 2);
		this.textBoxCustomerTel.Name = "textBoxCustomerTel";
		this.textBoxCustomerTel.TextModified += OnFieldTextChanged;
		this.textBoxCustomerTel.Padding = new System.Windows.Forms.Padding(2);
		this.textBoxCustomerTel.Location = new System.Drawing.Point(136, 121);
		this.textBoxCustomerTel.TabIndex = 4;
		this.labelPropertyregisterman.AutoSize = true;
		this.labelPropertyregisterman.Location = new System.Drawing.Point(51, 155);
		this.labelPropertyregisterman.Name = "labelPropertyregisterman";
		this.labelPropertyregisterman.Size = new System.Drawing.Size(79, 13);
		this.labelPropertyregisterman.TabIndex = 29;
		this.labelPropertyregisterman.Text = "产权登记联系人";
		this.textBoxPropertyregisterman.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
		this.textBoxPropertyregisterman.ScrollBars = System.Windows.Forms.ScrollBars.None;
		this.textBoxPropertyregisterman.MaximumSize = new System.Drawing.Size(500, 24);
		this.textBoxPropertyregisterman.SelectionLength = 0;
		this.textBoxPropertyregisterman.SelectionStart = 0;
		this.textBoxPropertyregisterman.Size = new System.Drawing.Size(146, 24);
		this.textBoxPropertyregisterman.MaxLength = 32;
		this.textBoxPropertyregisterman.MinimumSize = new System.Drawing.Size(0, 24);
		this.textBoxPropertyregisterman.BackColor = System.Drawing.Color.Transparent;
		this.textBoxPropertyregisterman.Margin = new System.Windows.Forms.Padding(3, 2, 20, 2);
		this.textBoxPropertyregisterman.Name = "textBoxPropertyregisterman";
		this.textBoxPropertyregisterman.TextModified += OnFieldTextChanged;
		this.textBoxPropertyregisterman.Padding = new System.Windows.Forms.Padding(2);
		this.textBoxPropertyregisterman.Location = new System.Drawing.Point(136, 149);
		this.textBoxPropertyregisterman.TabIndex = 5;
		this.tabPageContract.Controls.Add(this.textBoxPropertyregistertel);
		this.tabPageContract.Controls.Add(this.labelPropertyregistertel);
		this.tabPageContract.Controls.Add(this.textBoxCabinformPerson);
		this.tabPageContract.Controls.Add(this.labelDundercontractQuantity);
		this.tabPageContract.Controls.Add(this.textBoxCustomerProvideTel);
		this.tabPageContract.Controls.Add(this.labelCustomerProvideTel);
		this.tabPageContract.Controls.Add(this.textBoxDundercontractQuantity);
		this.tabPageContract.Controls.Add(this.labelDundercontractInput);
		this.tabPageContract.Controls.Add(this.textBoxCustomerReceive);
		this.tabPageContract.Controls.Add(this.labelCustomerReceive);
		this.tabPageContract.Controls.Add(this.textBoxDrafter);
		this.tabPageContract.Controls.Add(this.labelDrafter);
		this.tabPageContract.Controls.Add(this.textBoxInstallationDate);
		this.tabPageContract.Controls.Add(this.labelInstallationDate);
		this.tabPageContract.Controls.Add(this.textBoxSequencenumber);
		this.tabPageContract.Controls.Add(this.labelSequencenumber);
		this.tabPageContract.Controls.Add(this.textBoxContractNO);
		this.tabPageContract.Controls.Add(this.labelContractNO);
		this.tabPageContract.Controls.Add(this.labelCustomerName);
		this.tabPageContract.Controls.Add(this.textBoxCustomerName);
		this.tabPageContract.Controls.Add(this.labelContactPerson);
		this.tabPageContract.Controls.Add(this.textBoxContactPerson);
		this.tabPageContract.Controls.Add(this.labelCabinformPerson);
		this.tabPageContract.Controls.Add(this.textBoxInformPerson);
		this.tabPageContract.Controls.Add(this.labelInformTel);
		this.tabPageContract.Controls.Add(this.textBoxInformTel);
		this.tabPageContract.Controls.Add(this.labelCustomerTel);
		this.tabPageContract.Controls.Add(this.textBoxCustomerTel);
		this.tabPageContract.Controls.Add(this.labelPropertyregisterman);
		this.tabPageContract.Controls.Add(this.textBoxPropertyregisterman);
		this.tabPageContract.Location = new System.Drawing.Point(4, 22);
		this.tabPageContract.Name = "tabPageContract";
		this.tabPageContract.Padding = new System.Windows.Forms.Padding(3);
		this.tabPageContract.Size = new System.Drawing.Size(316, 439);
		this.tabPageContract.TabIndex = 1;
		this.tabPageContract.Text = "合同信息";
		this.tabPageContract.UseVisualStyleBackColor = true;
		this.textBoxPropertyregistertel.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
		this.textBoxPropertyregistertel.ScrollBars = System.Windows.Forms.ScrollBars.None;
		this.textBoxPropertyregistertel.MaximumSize = new System.Drawing.Size(500, 24);
		this.textBoxPropertyregistertel.SelectionLength = 0;
		this.textBoxPropertyregistertel.SelectionStart = 0;
		this.textBoxPropertyregistertel.Size = new System.Drawing.Size(146, 24);
		this.textBoxPropertyregistertel.MaxLength = 32;
		this.textBoxPropertyregistertel.MinimumSize = new System.Drawing.Size(0, 24);
		this.textBoxPropertyregistertel.BackColor = System.Drawing.Color.Transparent;
		this.textBoxPropertyregistertel.Margin = new System.Windows.Forms.Padding(3, 2, 20, 2);
		this.textBoxPropertyregistertel.Name = "textBoxPropertyregistertel";
		this.textBoxPropertyregistertel.TextModified += OnFieldTextChanged;
		this.textBoxPropertyregistertel.Padding = new System.Windows.Forms.Padding(2);
		this.textBoxPropertyregistertel.Location = new System.Drawing.Point(136, 289);
		this.textBoxPropertyregistertel.TabIndex = 10;
		this.labelPropertyregistertel.AutoSize = true;
		this.labelPropertyregistertel.Location = new System.Drawing.Point(92, 295);
		this.labelPropertyregistertel.Name = "labelPropertyregistertel";
		this.labelPropertyregistertel.Size = new System.Drawing.Size(38, 13);
		this.labelPropertyregistertel.TabIndex = 37;
		this.labelPropertyregistertel.Text = "电话";
		this.textBoxCabinformPerson.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
		this.textBoxCabinformPerson.ScrollBars = System.Windows.Forms.ScrollBars.None;
		this.textBoxCabinformPerson.MaximumSize = new System.Drawing.Size(500, 24);
		this.textBoxCabinformPerson.SelectionLength = 0;
		this.textBoxCabinformPerson.SelectionStart = 0;
		this.textBoxCabinformPerson.Size = new System.Drawing.Size(146, 24);
		this.textBoxCabinformPerson.MaxLength = 32;
		this.textBoxCabinformPerson.MinimumSize = new System.Drawing.Size(0, 24);
		this.textBoxCabinformPerson.BackColor = System.Drawing.Color.Transparent;
		this.textBoxCabinformPerson.Margin = new System.Windows.Forms.Padding(3, 2, 20, 2);
		this.textBoxCabinformPerson.Name = "textBoxCabinformPerson";
		this.textBoxCabinformPerson.TextModified += OnFieldTextChanged;
		this.textBoxCabinformPerson.Padding = new System.Windows.Forms.Padding(2);
		this.textBoxCabinformPerson.Location = new System.Drawing.Point(136, 205);
		this.textBoxCabinformPerson.TabIndex = 7;
		this.labelDundercontractQuantity.AutoSize = true;
		this.labelDundercontractQuantity.Location = new System.Drawing.Point(87, 211);
		this.labelDundercontractQuantity.Name = "labelDundercontractQuantity";
		this.labelDundercontractQuantity.Size = new System.Drawing.Size(43, 13);
		this.labelDundercontractQuantity.TabIndex = 35;
		this.labelDundercontractQuantity.Text = "定尺数量";
		this.textBoxCustomerProvideTel.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
		this.textBoxCustomerProvideTel.ScrollBars = System.Windows.Forms.ScrollBars.None;
		this.textBoxCustomerProvideTel.MaximumSize = new System.Drawing.Size(500, 24);
		this.textBoxCustomerProvideTel.SelectionLength = 0;
		this.textBoxCustomerProvideTel.SelectionStart = 0;
		this.textBoxCustomerProvideTel.Size = new System.Drawing.Size(146, 24);
		this.textBoxCustomerProvideTel.MaxLength = 32;
		this.textBoxCustomerProvideTel.MinimumSize = new System.Drawing.Size(0, 24);
		this.textBoxCustomerProvideTel.BackColor = System.Drawing.Color.Transparent;
		this.textBoxCustomerProvideTel.Margin = new System.Windows.Forms.Padding(3, 2, 20, 2);
		this.textBoxCustomerProvideTel.Name = "textBoxCustomerProvideTel";
		this.textBoxCustomerProvideTel.TextModified += OnFieldTextChanged;
		this.textBoxCustomerProvideTel.Padding = new System.Windows.Forms.Padding(2);
		this.textBoxCustomerProvideTel.Location = new System.Drawing.Point(136, 177);
		this.textBoxCustomerProvideTel.TabIndex = 6;
		this.labelCustomerProvideTel.AutoSize = true;
		this.labelCustomerProvideTel.Location = new System.Drawing.Point(66, 183);
		this.labelCustomerProvideTel.Name = "labelCustomerProvideTel";
		this.labelCustomerProvideTel.Size = new System.Drawing.Size(64, 13);
		this.labelCustomerProvideTel.TabIndex = 33;
		this.labelCustomerProvideTel.Text = "客户提供件";
		this.textBoxDundercontractQuantity.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
		this.textBoxDundercontractQuantity.ScrollBars = System.Windows.Forms.ScrollBars.None;
		this.textBoxDundercontractQuantity.MaximumSize = new System.Drawing.Size(500, 24);
		this.textBoxDundercontractQuantity.SelectionLength = 0;
		this.textBoxDundercontractQuantity.SelectionStart = 0;
		this.textBoxDundercontractQuantity.Size = new System.Drawing.Size(146, 24);
		this.textBoxDundercontractQuantity.MaxLength = 32;
		this.textBoxDundercontractQuantity.MinimumSize = new System.Drawing.Size(0, 24);
		this.textBoxDundercontractQuantity.BackColor = System.Drawing.Color.Transparent;
		this.textBoxDundercontractQuantity.Margin = new System.Windows.Forms.Padding(3, 2, 20, 2);
		this.textBoxDundercontractQuantity.Name = "textBoxDundercontractQuantity";
		this.textBoxDundercontractQuantity.TextModified += OnFieldTextChanged;
		this.textBoxDundercontractQuantity.Padding = new System.Windows.Forms.Padding(2);
		this.textBoxDundercontractQuantity.Location = new System.Drawing.Point(136, 401);
		this.textBoxDundercontractQuantity.TabIndex = 14;
		this.labelDundercontractInput.AutoSize = true;
		this.labelDundercontractInput.Location = new System.Drawing.Point(42, 407);
		this.labelDundercontractInput.Name = "labelDundercontractInput";
		this.labelDundercontractInput.Size = new System.Drawing.Size(88, 13);
		this.labelDundercontractInput.TabIndex = 45;
		this.labelDundercontractInput.Text = "定尺公斤量[kg]";
		this.textBoxCustomerReceive.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
		this.textBoxCustomerReceive.ScrollBars = System.Windows.Forms.ScrollBars.None;
		this.textBoxCustomerReceive.MaximumSize = new System.Drawing.Size(500, 24);
		this.textBoxCustomerReceive.SelectionLength = 0;
		this.textBoxCustomerReceive.SelectionStart = 0;
		this.textBoxCustomerReceive.Size = new System.Drawing.Size(146, 24);
		this.textBoxCustomerReceive.MaxLength = 32;
		this.textBoxCustomerReceive.MinimumSize = new System.Drawing.Size(0, 24);
		this.textBoxCustomerReceive.BackColor = System.Drawing.Color.Transparent;
		this.textBoxCustomerReceive.Margin = new System.Windows.Forms.Padding(3, 2, 20, 2);
		this.textBoxCustomerReceive.Name = "textBoxCustomerReceive";
		this.textBoxCustomerReceive.TextModified += OnFieldTextChanged;
		this.textBoxCustomerReceive.Padding = new System.Windows.Forms.Padding(2);
		this.textBoxCustomerReceive.Location = new System.Drawing.Point(136, 373);
		this.textBoxCustomerReceive.TabIndex = 13;
		this.labelCustomerReceive.AutoSize = true;
		this.labelCustomerReceive.Location = new System.Drawing.Point(26, 379);
		this.labelCustomerReceive.Name = "labelCustomerReceive";
		this.labelCustomerReceive.Size = new System.Drawing.Size(104, 13);
		this.labelCustomerReceive.TabIndex = 43;
		this.labelCustomerReceive.Text = "客户提供基本信息";
		this.textBoxDrafter.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
		this.textBoxDrafter.ScrollBars = System.Windows.Forms.ScrollBars.None;
		this.textBoxDrafter.MaximumSize = new System.Drawing.Size(500, 24);
		this.textBoxDrafter.SelectionLength = 0;
		this.textBoxDrafter.SelectionStart = 0;
		this.textBoxDrafter.Size = new System.Drawing.Size(146, 24);
		this.textBoxDrafter.MaxLength = 32;
		this.textBoxDrafter.MinimumSize = new System.Drawing.Size(0, 24);
		this.textBoxDrafter.BackColor = System.Drawing.Color.Transparent;
		this.textBoxDrafter.Margin = new System.Windows.Forms.Padding(3, 2, 20, 2);
		this.textBoxDrafter.Name = "textBoxDrafter";
		this.textBoxDrafter.TextModified += OnFieldTextChanged;
		this.textBoxDrafter.Padding = new System.Windows.Forms.Padding(2);
		this.textBoxDrafter.Location = new System.Drawing.Point(136, 345);
		this.textBoxDrafter.TabIndex = 12;
		this.labelDrafter.AutoSize = true;
		this.labelDrafter.Location = new System.Drawing.Point(98, 351);
		this.labelDrafter.Name = "labelDrafter";
		this.labelDrafter.Size = new System.Drawing.Size(32, 13);
		this.labelDrafter.TabIndex = 41;
		this.labelDrafter.Text = "制表";
		this.textBoxInstallationDate.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
		this.textBoxInstallationDate.ScrollBars = System.Windows.Forms.ScrollBars.None;
		this.textBoxInstallationDate.MaximumSize = new System.Drawing.Size(500, 24);
		this.textBoxInstallationDate.SelectionLength = 0;
		this.textBoxInstallationDate.SelectionStart = 0;
		this.textBoxInstallationDate.Size = new System.Drawing.Size(146, 24);
		this.textBoxInstallationDate.MaxLength = 32;
		this.textBoxInstallationDate.MinimumSize = new System.Drawing.Size(0, 24);
		this.textBoxInstallationDate.BackColor = System.Drawing.Color.Transparent;
		this.textBoxInstallationDate.Margin = new System.Windows.Forms.Padding(3, 2, 20, 2);
		this.textBoxInstallationDate.Name = "textBoxInstallationDate";
		this.textBoxInstallationDate.TextModified += OnFieldTextChanged;
		this.textBoxInstallationDate.Padding = new System.Windows.Forms.Padding(2);
		this.textBoxInstallationDate.Location = new System.Drawing.Point(136, 317);
		this.textBoxInstallationDate.TabIndex = 11;
		this.labelInstallationDate.AutoSize = true;
		this.labelInstallationDate.Location = new System.Drawing.Point(106, 323);
		this.labelInstallationDate.Name = "labelInstallationDate";
		this.labelInstallationDate.Size = new System.Drawing.Size(24, 13);
		this.labelInstallationDate.TabIndex = 39;
		this.labelInstallationDate.Text = "日期";
		this.tabControl.Controls.Add(this.tabPageContract);
		this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
		this.tabControl.Location = new System.Drawing.Point(0, 19);
		this.tabControl.Name = "tabControl";
		this.tabControl.SelectedIndex = 0;
		this.tabControl.Size = new System.Drawing.Size(324, 465);
		this.tabControl.TabIndex = 0;
		this.textBoxSequencenumber.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
		this.textBoxSequencenumber.ScrollBars = System.Windows.Forms.ScrollBars.None;
		this.textBoxSequencenumber.MaximumSize = new System.Drawing.Size(500, 24);
		this.textBoxSequencenumber.SelectionLength = 0;
		this.textBoxSequencenumber.SelectionStart = 0;
		this.textBoxSequencenumber.Size = new System.Drawing.Size(146, 24);
		this.textBoxSequencenumber.MaxLength = 32;
		this.textBoxSequencenumber.MinimumSize = new System.Drawing.Size(0, 24);
		this.textBoxSequencenumber.BackColor = System.Drawing.Color.Transparent;
		this.textBoxSequencenumber.Margin = new System.Windows.Forms.Padding(3, 2, 20, 2);
		this.textBoxSequencenumber.Name = "textBoxSequencenumber";
		this.textBoxSequencenumber.TextModified += OnSequenceNumberTextChanged;
		this.textBoxSequencenumber.Padding = new System.Windows.Forms.Padding(2);
		this.textBoxSequencenumber.Location = new System.Drawing.Point(136, 8);
		this.textBoxSequencenumber.TabIndex = 47;
		this.labelSequencenumber.AutoSize = true;
		this.labelSequencenumber.Location = new System.Drawing.Point(36, 14);
		this.labelSequencenumber.Name = "labelSequencenumber";
		this.labelSequencenumber.Size = new System.Drawing.Size(94, 13);
		this.labelSequencenumber.TabIndex = 46;
		this.labelSequencenumber.Text = "图纸流水号";
		this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.Controls.Add(this.tabControl);
		this.Controls.SetChildIndex(this.tabControl, 0);
		this.Name = "ImportBaseInfoControl";
		this.Size = new System.Drawing.Size(324, 484);
		this.tabPageContract.ResumeLayout(false);
		this.tabPageContract.PerformLayout();
		this.tabControl.ResumeLayout(false);
		this.ResumeLayout(false);
	}
}
