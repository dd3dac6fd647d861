/*
 * Shows and edits one customer's details held in a CustomerInfoViewModel, inside a drop-down panel
 * with a single tab of text boxes. When the model raises Completed, OnModelCompleted raises
 * ProfileChanged and then refills or clears the boxes on the thread captured by the constructor.
 * Edits to any detail box set IsDirty, while edits to the customer id box go straight to the
 * model. Closing the form copies the boxes back into the model, marks it loaded and runs the same
 * refill path. All methods share the one model field, which the Data setter can replace.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Threading;
using System.Windows.Forms;

public class ProfileForm
  : TitleBarDropDown, IDirtyTrackable
{
  /// <summary>
  /// Shared by every method. Replace it only through Data, so the Completed subscription moves with
  /// it.
  /// </summary>
  private CustomerInfoViewModel model;
  /// <summary>
  /// Only OnLoad reads this, so changing it after the form has loaded neither shows nor hides the
  /// id entry.
  /// </summary>
  private bool isReady = false;
  /// <summary>
  /// This class only ever sets it to true, through OnFieldTextModified. Clearing it is left to
  /// callers through IsDirty.
  /// </summary>
  private bool isDirty;
  private EventHandler<LengthValueEventArgs> profileChanged;
  /// <summary>
  /// OnModelCompleted sends every box update through this context, whichever thread raised
  /// Completed.
  /// </summary>
  private SynchronizationContext syncContext;
  private EventHandler isDirtyChanged;

  private IContainer components;
  private CustomTextBox firstNameTextBox;
  private Label firstNameLabel;
  private Label lastNameLabel;
  private CustomTextBox lastNameTextBox;
  private Label companyLabel;
  private CustomTextBox companyTextBox;
  private Label address1Label;
  private CustomTextBox address1TextBox;
  private Label address2Label;
  private CustomTextBox address2TextBox;
  private Label cityLabel;
  private CustomTextBox cityTextBox;
  private Label stateLabel;
  private CustomTextBox stateTextBox;
  private TabPage customerTabPage;
  private CustomTextBox phoneTextBox;
  private Label phoneLabel;
  private CustomTextBox countryTextBox;
  private Label countryLabel;
  private CustomTextBox zipTextBox;
  private Label zipLabel;
  private CustomTextBox referenceTextBox;
  private Label referenceLabel;
  private CustomTextBox rfqTextBox;
  private Label rfqLabel;
  private CustomTextBox emailTextBox;
  private Label emailLabel;
  private CustomTextBox faxTextBox;
  private Label faxLabel;
  private TabControl tabControl;
  private CustomTextBox customerIdTextBox;
  private Label customerIdLabel;

  /// <summary>
  /// Runs once, before the first instance is built or any static member is used.
  /// </summary>
  static ProfileForm() {
    CachedAssemblyResolver.RegisterResolver();
  }

  public ProfileForm() {
    // This is captured first; every later field update is marshalled to this context.
    syncContext = SynchronizationContext.Current;
    // The boxes must exist before the model is hooked, because a Completed raised from then on
    // writes to them.
    InitializeComponent();
    model = new CustomerInfoViewModel();
    model.Completed += new EventHandler(OnModelCompleted);
    InitializeDropDown();
  }

  /// <summary>
  /// Gets or sets a value indicating whether the customer id entry is enabled.
  /// </summary>
  public bool StatusEnabled {
    // The getter reads only the label. The setter keeps the label and the box in step, so the two
    // agree whenever StatusEnabled was used to change them.
    get { return customerIdLabel.Enabled; }
    set {
      ((ControlBase)customerIdTextBox).IsEditable = value;
      customerIdLabel.Enabled = value;
    }
  }

  /// <summary>
  /// Gets or sets a value indicating whether the customer id entry is
  /// shown when the form loads.
  /// </summary>
  public bool IsReady {
    get { return isReady; }
    set { isReady = value; }
  }

  /// <summary>
  /// Occurs when the customer data has changed.
  /// </summary>
  public event EventHandler<LengthValueEventArgs> ProfileChanged {
    // Delegates are immutable, so each add builds a new combined delegate. The loop retries until
    // no other thread has swapped the field in between.
    add {
      var handler = profileChanged;
      EventHandler<LengthValueEventArgs> comparand;
      do {
        comparand = handler;
        // CompareExchange returns the value it found. When that equals comparand the swap took
        // effect and the loop ends; otherwise it retries with the fresher value.
        handler = Interlocked.CompareExchange(
            ref profileChanged, comparand + value, comparand);
      }
      while (handler != comparand);
    }
    remove {
      var handler = profileChanged;
      EventHandler<LengthValueEventArgs> comparand;
      do {
        comparand = handler;
        // Removing a handler that was never added leaves the delegate as it was. Removing the last
        // one leaves null.
        handler = Interlocked.CompareExchange(
            ref profileChanged, comparand - value, comparand);
      }
      while(handler != comparand);
    }
  }

  /// <summary>
  /// Gets or sets the customer data shown by the form.
  /// </summary>
  public CustomerInfoViewModel Data {
    get { return model; }
    set {
      // Unhooking keeps the old model's Completed from refilling this form. The new value must not
      // be null.
      model.Completed -= OnModelCompleted;
      model = value;
      model.Completed += new EventHandler(OnModelCompleted);
    }
  }

  /// <summary>
  /// Gets or sets a value indicating whether a field has been edited.
  /// </summary>
  public bool IsDirty {
    get { return isDirty; }
    set {
      // The event is raised only on a real change; repeated sets to the same value are silent.
      if (isDirty == value)
        return;
      isDirty = value;
      OnIsDirtyChanged();
    }
  }

  /// <summary>
  /// Occurs when <see cref="IsDirty"/> changes.
  /// </summary>
  public event EventHandler IsDirtyChanged {
    // Uses the same lock-free compare-and-swap loop as ProfileChanged.
    add {
      var handler = isDirtyChanged;
      EventHandler comparand;
      do {
        comparand = handler;
        handler = Interlocked.CompareExchange(
            ref isDirtyChanged, comparand + value, comparand);
      }
      while (handler != comparand);
    }
    remove {
      var handler = isDirtyChanged;
      EventHandler comparand;
      do {
        comparand = handler;
        handler = Interlocked.CompareExchange(
            ref isDirtyChanged, comparand - value, comparand);
      }
      while (handler != comparand);
    }
  }

  /// <summary>
  /// Raises the <see cref="IsDirtyChanged"/> event.
  /// </summary>
  protected virtual void OnIsDirtyChanged() {
    // Copying to a local keeps a concurrent unsubscribe from nulling the handler between the check
    // and the call.
    var handler = isDirtyChanged;
    if (handler != null)
      handler(this, EventArgs.Empty);
  }

  /// <summary>
  /// Handles the Completed event of the customer data.
  /// </summary>
  /// <param name="sender">The object initiating the event.</param>
  /// <param name="e">The event arguments.</param>
  private void OnModelCompleted(object sender, EventArgs e) {
    // The sender must be a CustomerInfoViewModel; any other sender leaves source null and the UI
    // delegate throws.
    var source = sender as CustomerInfoViewModel;

    // Notify listeners.
    var handler = profileChanged;
    // Listeners run on the raising thread and before the boxes are refilled, so they must not read
    // the boxes expecting new values.
    if (handler != null)
      handler(this, new LengthValueEventArgs(source));

    // Update the fields on the UI thread.
    syncContext.Send(delegate(object state)
    {
      // When the model is not loaded, ClearFields(false) also resets the model's customer but
      // keeps the typed customer id.
      if (source.IsLoaded) {
        firstNameTextBox.Text = source.FirstName.Trim();
        stateTextBox.Text = source.State.Trim();
        lastNameTextBox.Text = source.LastName.Trim();
        companyTextBox.Text = source.CompanyName.Trim();
        // With fewer than two address lines, the unused box keeps its earlier text.
        if (source.AddressLines.Count > 0)
          address1TextBox.Text = source.AddressLines[0].Trim();
        if (source.AddressLines.Count > 1)
          address2TextBox.Text = source.AddressLines[1].Trim();
        rfqTextBox.Text = source.Rfq.Trim();
        countryTextBox.Text = source.CountryName.Trim();
        phoneTextBox.Text = source.Phone.Trim();
        cityTextBox.Text = source.City.Trim();
        zipTextBox.Text = source.Zip.Trim();
        emailTextBox.Text = source.Email.Trim();
        faxTextBox.Text = source.Fax.Trim();
        // The reference number is copied as is, without the Trim applied to the other fields.
        referenceTextBox.Text = source.ReferenceNumber;
      } else
        ClearFields(false);
    }, null);
  }
  
  /// <summary>
  /// Clears the customer fields and the customer id.
  /// </summary>
  public void ResetFields() {
    // Same as ClearFields(false), except that the customer id box is emptied too.
    ClearFields(true);
  }

  /// <summary>
  /// Clears the customer fields.
  /// </summary>
  /// <param name="clearSearchString">
  /// <b>true</b> to clear the customer id as well; otherwise, <b>false</b>.
  /// </param>
  public void ClearFields(bool clearSearchString) {
    // The model is reset before the boxes, so the model and the cleared fields agree.
    model.ResetCustomer();
    
    referenceTextBox.Text = string.Empty;
    // The customer id is the only box whose clearing is optional.
    if (clearSearchString)
      customerIdTextBox.Text = string.Empty;
    firstNameTextBox.Text = string.Empty;
    countryTextBox.Text = string.Empty;
    phoneTextBox.Text = string.Empty;
    address2TextBox.Text = string.Empty;
    stateTextBox.Text = string.Empty;
    zipTextBox.Text = string.Empty;
    rfqTextBox.Text = string.Empty;
    cityTextBox.Text = string.Empty;
    emailTextBox.Text = string.Empty;
    lastNameTextBox.Text = string.Empty;
    companyTextBox.Text = string.Empty;
    faxTextBox.Text = string.Empty;
    address1TextBox.Text = string.Empty;
  }

  /// <summary>
  /// Builds the customer id text from its parts.
  /// </summary>
  /// <param name="dialog">The numeric prefix, or an empty string.</param>
  /// <param name="width">The middle part; omitted unless positive.</param>
  /// <param name="height">The suffix; omitted unless positive.</param>
  public void BuildSummary(string dialog, int width, int height) {
    // All parts absent gives an empty id. With dialog "" and width 5, height 300 gives "5;012C".
    // X4 sets only a minimum width, so 70000 becomes "11170", and a negative dialog such as "-1"
    // becomes "FFFFFFFF".
    var sb = new StringBuilder();
    // Example: dialog "26", width 5, height 300 gives "001A=5;012C". Width is decimal; the prefix
    // and suffix are 4-digit hex. A non-numeric dialog throws FormatException.
    if (dialog.Length > 0)
      sb.AppendFormat("{0}=", Convert.ToInt32(dialog).ToString("X4"));
    if (width > 0)
      sb.Append(width);
    if (height > 0)
      sb.AppendFormat(";{0}", height.ToString("X4"));
    
    customerIdTextBox.Text = sb.ToString();
  }

  /// <summary>
  /// Fills the fields from the customer data and notifies listeners.
  /// </summary>
  public void RefreshFields() {
    // Reads the model through Data. Every string property must be non-null for Trim.
    firstNameTextBox.Text = Data.FirstName.Trim();
    stateTextBox.Text = Data.State.Trim();
    lastNameTextBox.Text = Data.LastName.Trim();
    companyTextBox.Text = Data.CompanyName.Trim();
    // As in OnModelCompleted, a missing second line leaves address2 showing its old text.
    if (Data.AddressLines.Count > 0)
      address1TextBox.Text = Data.AddressLines[0].Trim();
    if (Data.AddressLines.Count > 1)
      address2TextBox.Text = Data.AddressLines[1].Trim();
    rfqTextBox.Text = Data.Rfq.Trim();
    countryTextBox.Text = Data.CountryName.Trim();
    phoneTextBox.Text = Data.Phone.Trim();
    cityTextBox.Text = Data.City.Trim();
    zipTextBox.Text = Data.Zip.Trim();
    emailTextBox.Text = Data.Email.Trim();
    faxTextBox.Text = Data.Fax.Trim();
    referenceTextBox.Text = Data.ReferenceNumber.Trim();

    var args = new LengthValueEventArgs(Data);
    // Listeners get ProfileChanged twice: here with this form as sender, then below with a null
    // sender.
    OnModelCompleted(Data, args);
    var handler = profileChanged;
    if (handler != null)
      handler(null, args);
  }

  /// <summary>
  /// Raises the <see cref="Form.Closed"/> event.
  /// </summary>
  protected override void OnClosed(EventArgs e) {
    // Fields are stored before IsLoaded is set and the handler runs. That handler refills the
    // boxes from the model, and an unloaded model would go through ClearFields, which resets the
    // customer and discards the edits.
    StoreFields();
    // Forces the fill branch. The refill then trims the values StoreFields copied untrimmed, and
    // ProfileChanged is raised on every close.
    model.IsLoaded = true;
    OnModelCompleted(model, EventArgs.Empty);
    
    // The model is updated first, so Closed handlers see the stored values.
    base.OnClosed(e);   // this raises the Closed event.
  }

  /// <summary>
  /// Raises the <see cref="Form.Load"/> event.
  /// </summary>
  protected override void OnLoad(EventArgs e) {
    // The id entry is hidden before base.OnLoad, so Load handlers see the final visibility.
    if (!isReady) {
      // When isReady is true nothing is touched, and the entry keeps the visibility set in the
      // designer.
      customerIdLabel.Visible = false;
      customerIdTextBox.Visible = false;
    }
    base.OnLoad(e);
  }

  /// <summary>
  /// Copies the field values into the customer data.
  /// </summary>
  private void StoreFields() {
    // Box text is stored untrimmed. The trimming happens only on the way back into the boxes.
    model.FirstName = firstNameTextBox.Text;
    model.Rfq = rfqTextBox.Text;
    model.CountryName = countryTextBox.Text;
    model.Phone = phoneTextBox.Text;
    model.State = stateTextBox.Text;
    model.Zip = zipTextBox.Text;
    model.City = cityTextBox.Text;
    model.Email = emailTextBox.Text;
    model.CompanyName = companyTextBox.Text;
    model.LastName = lastNameTextBox.Text;
    model.Fax = faxTextBox.Text;
    // Exactly two address lines are always stored, even when empty.
    model.AddressLines.Clear();
    model.AddressLines.Add(address1TextBox.Text);
    model.AddressLines.Add(address2TextBox.Text);
    // The reference box text goes to ChangeCustomerId here, with false, before ReferenceNumber is
    // assigned the same text.
    model.ChangeCustomerId(referenceTextBox.Text, false);
    model.ReferenceNumber = referenceTextBox.Text;
  }

  private void OnFieldTextModified(object sender, EventArgs e) {
    // Every box except the customer id routes TextModified here. Because the IsDirty setter
    // ignores repeats, only the first edit raises IsDirtyChanged.
    IsDirty = true;
  }

  /// <summary>
  /// Id edits never set IsDirty.
  /// </summary>
  private void OnCustomerIdTextModified(object sender, EventArgs e) {
    // Each edit of the id box passes the text to the model with true.
    model.ChangeCustomerId(customerIdTextBox.Text, true);
  }

  /// <summary>
  /// Disposes designer components only on an explicit dispose, then lets the base release the rest.
  /// </summary>
  protected override void Dispose(bool disposing) {
    if (disposing && components != null)
      components.Dispose();
    base.Dispose(disposing);
  }

  /// <summary>
  /// Builds one tab page holding fifteen CustomTextBox and Label pairs, with control names and
  /// captions looked up by number in StringTable. The detail boxes take tab order 0 to 14, starting
  /// at company and address, while the customer id sits at 47. Layout stays suspended until every
  /// property is set. The tab control fills the form and is moved to child index 0.
  /// </summary>
  private void InitializeComponent() {
    this.firstNameTextBox = new CustomTextBox();
    this.firstNameLabel = new Label();
    this.lastNameLabel = new Label();
    this.lastNameTextBox = new CustomTextBox();
    this.companyLabel = new Label();
    this.companyTextBox = new CustomTextBox();
    this.address1Label = new Label();
    this.address1TextBox = new CustomTextBox();
    this.address2Label = new Label();
    this.address2TextBox = new CustomTextBox();
    this.cityLabel = new Label();
    this.cityTextBox = new CustomTextBox();
    this.stateLabel = new Label();
    this.stateTextBox = new CustomTextBox();
    this.tabControl = new TabControl();
    this.customerTabPage = new TabPage();
    this.customerIdTextBox = new CustomTextBox();
    this.customerIdLabel = new Label();
    this.referenceTextBox = new CustomTextBox();
    this.referenceLabel = new Label();
    this.rfqTextBox = new CustomTextBox();
    this.rfqLabel = new Label();
    this.emailTextBox = new CustomTextBox();
    this.emailLabel = new Label();
    this.faxTextBox = new CustomTextBox();
    this.faxLabel = new Label();
    this.phoneTextBox = new CustomTextBox();
    this.phoneLabel = new Label();
    this.countryTextBox = new CustomTextBox();
    this.countryLabel = new Label();
    this.zipTextBox = new CustomTextBox();
    this.zipLabel = new Label();
    this.tabControl.SuspendLayout();
    this.customerTabPage.SuspendLayout();
    this.SuspendLayout();
    // 
    // firstNameTextBox
    // 
    this.firstNameTextBox.BackColor = Color.Transparent;
    this.firstNameTextBox.Location = new Point(136, 233);
    this.firstNameTextBox.Margin = new Padding(3, 2, 20, 2);
    this.firstNameTextBox.MaximumSize = new Size(500, 24);
    this.firstNameTextBox.MaxCharacters = 32;
    this.firstNameTextBox.MinimumSize = new Size(0, 24);
    this.firstNameTextBox.Name = StringTable.tne(3398);
    this.firstNameTextBox.Padding = new Padding(2);
    this.firstNameTextBox.ScrollDirection = ScrollBars.None;
    this.firstNameTextBox.SelectedCharCount = 0;
    this.firstNameTextBox.SelectedCharStart = 0;
    this.firstNameTextBox.Size = new Size(146, 24);
    this.firstNameTextBox.TabIndex = 8;
    this.firstNameTextBox.TextAlignment = HorizontalAlignment.Left;
    this.firstNameTextBox.TextModified += new EventHandler(this.OnFieldTextModified);
    // 
    // firstNameLabel
    // 
    this.firstNameLabel.AutoSize = true;
    this.firstNameLabel.Location = new Point(73, 239);
    this.firstNameLabel.Name = StringTable.tne(4868);
    this.firstNameLabel.Size = new Size(57, 13);
    this.firstNameLabel.TabIndex = 15;
    this.firstNameLabel.Text = StringTable.tne(58091);
    // 
    // lastNameLabel
    // 
    this.lastNameLabel.AutoSize = true;
    this.lastNameLabel.Location = new Point(72, 267);
    this.lastNameLabel.Name = StringTable.tne(4888);
    this.lastNameLabel.Size = new Size(58, 13);
    this.lastNameLabel.TabIndex = 17;
    this.lastNameLabel.Text = StringTable.tne(58102);
    // 
    // lastNameTextBox
    // 
    this.lastNameTextBox.BackColor = Color.Transparent;
    this.lastNameTextBox.Location = new Point(136, 261);
    this.lastNameTextBox.Margin = new Padding(3, 2, 20, 2);
    this.lastNameTextBox.MaximumSize = new Size(500, 24);
    this.lastNameTextBox.MaxCharacters = 32;
    this.lastNameTextBox.MinimumSize = new Size(0, 24);
    this.lastNameTextBox.Name = StringTable.tne(3398);
    this.lastNameTextBox.Padding = new Padding(2);
    this.lastNameTextBox.ScrollDirection = ScrollBars.None;
    this.lastNameTextBox.SelectedCharCount = 0;
    this.lastNameTextBox.SelectedCharStart = 0;
    this.lastNameTextBox.Size = new Size(146, 24);
    this.lastNameTextBox.TabIndex = 9;
    this.lastNameTextBox.TextAlignment = HorizontalAlignment.Left;
    this.lastNameTextBox.TextModified += new EventHandler(this.OnFieldTextModified);
    // 
    // companyLabel
    // 
    this.companyLabel.AutoSize = true;
    this.companyLabel.Location = new Point(79, 42);
    this.companyLabel.Name = StringTable.tne(4918);
    this.companyLabel.Size = new Size(51, 13);
    this.companyLabel.TabIndex = 19;
    this.companyLabel.Text = StringTable.tne(58112);
    // 
    // companyTextBox
    // 
    this.companyTextBox.BackColor = Color.Transparent;
    this.companyTextBox.Location = new Point(136, 36);
    this.companyTextBox.Margin = new Padding(3, 2, 20, 2);
    this.companyTextBox.MaximumSize = new Size(500, 24);
    this.companyTextBox.MaxCharacters = 32;
    this.companyTextBox.MinimumSize = new Size(0, 24);
    this.companyTextBox.Name = StringTable.tne(3398);
    this.companyTextBox.Padding = new Padding(2);
    this.companyTextBox.ScrollDirection = ScrollBars.None;
    this.companyTextBox.SelectedCharCount = 0;
    this.companyTextBox.SelectedCharStart = 0;
    this.companyTextBox.Size = new Size(146, 24);
    this.companyTextBox.TabIndex = 0;
    this.companyTextBox.TextAlignment = HorizontalAlignment.Left;
    this.companyTextBox.TextModified += new EventHandler(this.OnFieldTextModified);
    // 
    // address1Label
    // 
    this.address1Label.AutoSize = true;
    this.address1Label.Location = new Point(46, 70);
    this.address1Label.Name = StringTable.tne(4942);
    this.address1Label.Size = new Size(84, 13);
    this.address1Label.TabIndex = 21;
    this.address1Label.Text = StringTable.tne(58121);
    // 
    // address1TextBox
    // 
    this.address1TextBox.BackColor = Color.Transparent;
    this.address1TextBox.Location = new Point(136, 64);
    this.address1TextBox.Margin = new Padding(3, 2, 20, 2);
    this.address1TextBox.MaximumSize = new Size(500, 24);
    this.address1TextBox.MaxCharacters = 32;
    this.address1TextBox.MinimumSize = new Size(0, 24);
    this.address1TextBox.Name = StringTable.tne(3398);
    this.address1TextBox.Padding = new Padding(2);
    this.address1TextBox.ScrollDirection = ScrollBars.None;
    this.address1TextBox.SelectedCharCount = 0;
    this.address1TextBox.SelectedCharStart = 0;
    this.address1TextBox.Size = new Size(146, 24);
    this.address1TextBox.TabIndex = 1;
    this.address1TextBox.TextAlignment = HorizontalAlignment.Left;
    this.address1TextBox.TextModified += new EventHandler(this.OnFieldTextModified);
    // 
    // address2Label
    // 
    this.address2Label.AutoSize = true;
    this.address2Label.Location = new Point(46, 98);
    this.address2Label.Name = StringTable.tne(4967);
    this.address2Label.Size = new Size(84, 13);
    this.address2Label.TabIndex = 23;
    this.address2Label.Text = StringTable.tne(58137);
    // 
    // address2TextBox
    // 
    this.address2TextBox.BackColor = Color.Transparent;
    this.address2TextBox.Location = new Point(136, 92);
    this.address2TextBox.Margin = new Padding(3, 2, 20, 2);
    this.address2TextBox.MaximumSize = new Size(500, 24);
    this.address2TextBox.MaxCharacters = 32;
    this.address2TextBox.MinimumSize = new Size(0, 24);
    this.address2TextBox.Name = StringTable.tne(3398);
    this.address2TextBox.Padding = new Padding(2);
    this.address2TextBox.ScrollDirection = ScrollBars.None;
    this.address2TextBox.SelectedCharCount = 0;
    this.address2TextBox.SelectedCharStart = 0;
    this.address2TextBox.Size = new Size(146, 24);
    this.address2TextBox.TabIndex = 2;
    this.address2TextBox.TextAlignment = HorizontalAlignment.Left;
    this.address2TextBox.TextModified += new EventHandler(this.OnFieldTextModified);
    // 
    // cityLabel
    // 
    this.cityLabel.AutoSize = true;
    this.cityLabel.Location = new Point(106, 127);
    this.cityLabel.Name = StringTable.tne(5019);
    this.cityLabel.Size = new Size(24, 13);
    this.cityLabel.TabIndex = 27;
    this.cityLabel.Text = StringTable.tne(42908);
    // 
    // cityTextBox
    // 
    this.cityTextBox.BackColor = Color.Transparent;
    this.cityTextBox.Location = new Point(136, 121);
    this.cityTextBox.Margin = new Padding(3, 2, 20, 2);
    this.cityTextBox.MaximumSize = new Size(500, 24);
    this.cityTextBox.MaxCharacters = 32;
    this.cityTextBox.MinimumSize = new Size(0, 24);
    this.cityTextBox.Name = StringTable.tne(3398);
    this.cityTextBox.Padding = new Padding(2);
    this.cityTextBox.ScrollDirection = ScrollBars.None;
    this.cityTextBox.SelectedCharCount = 0;
    this.cityTextBox.SelectedCharStart = 0;
    this.cityTextBox.Size = new Size(146, 24);
    this.cityTextBox.TabIndex = 4;
    this.cityTextBox.TextAlignment = HorizontalAlignment.Left;
    this.cityTextBox.TextModified += new EventHandler(this.OnFieldTextModified);
    // 
    // stateLabel
    // 
    this.stateLabel.AutoSize = true;
    this.stateLabel.Location = new Point(51, 155);
    this.stateLabel.Name = StringTable.tne(5042);
    this.stateLabel.Size = new Size(79, 13);
    this.stateLabel.TabIndex = 29;
    this.stateLabel.Text = StringTable.tne(42924);
    // 
    // stateTextBox
    // 
    this.stateTextBox.BackColor = Color.Transparent;
    this.stateTextBox.Location = new Point(136, 149);
    this.stateTextBox.Margin = new Padding(3, 2, 20, 2);
    this.stateTextBox.MaximumSize = new Size(500, 24);
    this.stateTextBox.MaxCharacters = 32;
    this.stateTextBox.MinimumSize = new Size(0, 24);
    this.stateTextBox.Name = StringTable.tne(3398);
    this.stateTextBox.Padding = new Padding(2);
    this.stateTextBox.ScrollDirection = ScrollBars.None;
    this.stateTextBox.SelectedCharCount = 0;
    this.stateTextBox.SelectedCharStart = 0;
    this.stateTextBox.Size = new Size(146, 24);
    this.stateTextBox.TabIndex = 5;
    this.stateTextBox.TextAlignment = HorizontalAlignment.Left;
    this.stateTextBox.TextModified += new EventHandler(this.OnFieldTextModified);
    // 
    // tabControl
    // 
    this.tabControl.Controls.Add(this.customerTabPage);
    this.tabControl.Dock = DockStyle.Fill;
    this.tabControl.Location = new Point(0, 19);
    this.tabControl.Name = StringTable.tne(58153);
    this.tabControl.SelectedIndex = 0;
    this.tabControl.Size = new Size(324, 465);
    this.tabControl.TabIndex = 0;
    // 
    // customerTabPage
    // 
    this.customerTabPage.Controls.Add(this.customerIdTextBox);
    this.customerTabPage.Controls.Add(this.customerIdLabel);
    this.customerTabPage.Controls.Add(this.referenceTextBox);
    this.customerTabPage.Controls.Add(this.referenceLabel);
    this.customerTabPage.Controls.Add(this.rfqTextBox);
    this.customerTabPage.Controls.Add(this.rfqLabel);
    this.customerTabPage.Controls.Add(this.emailTextBox);
    this.customerTabPage.Controls.Add(this.emailLabel);
    this.customerTabPage.Controls.Add(this.faxTextBox);
    this.customerTabPage.Controls.Add(this.faxLabel);
    this.customerTabPage.Controls.Add(this.phoneTextBox);
    this.customerTabPage.Controls.Add(this.phoneLabel);
    this.customerTabPage.Controls.Add(this.countryTextBox);
    this.customerTabPage.Controls.Add(this.countryLabel);
    this.customerTabPage.Controls.Add(this.zipTextBox);
    this.customerTabPage.Controls.Add(this.zipLabel);
    this.customerTabPage.Controls.Add(this.firstNameTextBox);
    this.customerTabPage.Controls.Add(this.stateLabel);
    this.customerTabPage.Controls.Add(this.firstNameLabel);
    this.customerTabPage.Controls.Add(this.stateTextBox);
    this.customerTabPage.Controls.Add(this.lastNameTextBox);
    this.customerTabPage.Controls.Add(this.cityLabel);
    this.customerTabPage.Controls.Add(this.lastNameLabel);
    this.customerTabPage.Controls.Add(this.cityTextBox);
    this.customerTabPage.Controls.Add(this.companyTextBox);
    this.customerTabPage.Controls.Add(this.companyLabel);
    this.customerTabPage.Controls.Add(this.address1TextBox);
    this.customerTabPage.Controls.Add(this.address2Label);
    this.customerTabPage.Controls.Add(this.address1Label);
    this.customerTabPage.Controls.Add(this.address2TextBox);
    this.customerTabPage.Location = new Point(4, 22);
    this.customerTabPage.Name = StringTable.tne(58070);
    this.customerTabPage.Padding = new Padding(3);
    this.customerTabPage.Size = new Size(316, 439);
    this.customerTabPage.TabIndex = 1;
    this.customerTabPage.Text = StringTable.tne(58112);
    this.customerTabPage.UseVisualStyleBackColor = true;
    // 
    // customerIdTextBox
    // 
    this.customerIdTextBox.BackColor = Color.Transparent;
    this.customerIdTextBox.Location = new Point(136, 8);
    this.customerIdTextBox.Margin = new Padding(3, 2, 20, 2);
    this.customerIdTextBox.MaximumSize = new Size(500, 24);
    this.customerIdTextBox.MaxCharacters = 32;
    this.customerIdTextBox.MinimumSize = new Size(0, 24);
    this.customerIdTextBox.Name = StringTable.tne(3398);
    this.customerIdTextBox.Padding = new Padding(2);
    this.customerIdTextBox.ScrollDirection = ScrollBars.None;
    this.customerIdTextBox.SelectedCharCount = 0;
    this.customerIdTextBox.SelectedCharStart = 0;
    this.customerIdTextBox.Size = new Size(146, 24);
    this.customerIdTextBox.TabIndex = 47;
    this.customerIdTextBox.TextAlignment = HorizontalAlignment.Left;
    this.customerIdTextBox.TextModified += new EventHandler(this.OnCustomerIdTextModified);
    // 
    // customerIdLabel
    // 
    this.customerIdLabel.AutoSize = true;
    this.customerIdLabel.Location = new Point(36, 14);
    this.customerIdLabel.Name = StringTable.tne(58172);
    this.customerIdLabel.Size = new Size(94, 13);
    this.customerIdLabel.TabIndex = 46;
    this.customerIdLabel.Text = StringTable.tne(58193);
    // 
    // referenceTextBox
    // 
    this.referenceTextBox.BackColor = Color.Transparent;
    this.referenceTextBox.Location = new Point(136, 401);
    this.referenceTextBox.Margin = new Padding(3, 2, 20, 2);
    this.referenceTextBox.MaximumSize = new Size(500, 24);
    this.referenceTextBox.MaxCharacters = 32;
    this.referenceTextBox.MinimumSize = new Size(0, 24);
    this.referenceTextBox.Name = StringTable.tne(3398);
    this.referenceTextBox.Padding = new Padding(2);
    this.referenceTextBox.ScrollDirection = ScrollBars.None;
    this.referenceTextBox.SelectedCharCount = 0;
    this.referenceTextBox.SelectedCharStart = 0;
    this.referenceTextBox.Size = new Size(146, 24);
    this.referenceTextBox.TabIndex = 14;
    this.referenceTextBox.TextAlignment = HorizontalAlignment.Left;
    this.referenceTextBox.TextModified += new EventHandler(this.OnFieldTextModified);
    // 
    // referenceLabel
    // 
    this.referenceLabel.AutoSize = true;
    this.referenceLabel.Location = new Point(42, 407);
    this.referenceLabel.Name = StringTable.tne(26423);
    this.referenceLabel.Size = new Size(88, 13);
    this.referenceLabel.TabIndex = 45;
    this.referenceLabel.Text = StringTable.tne(58210);
    // 
    // rfqTextBox
    // 
    this.rfqTextBox.BackColor = Color.Transparent;
    this.rfqTextBox.Location = new Point(136, 373);
    this.rfqTextBox.Margin = new Padding(3, 2, 20, 2);
    this.rfqTextBox.MaximumSize = new Size(500, 24);
    this.rfqTextBox.MaxCharacters = 32;
    this.rfqTextBox.MinimumSize = new Size(0, 24);
    this.rfqTextBox.Name = StringTable.tne(58226);
    this.rfqTextBox.Padding = new Padding(2);
    this.rfqTextBox.ScrollDirection = ScrollBars.None;
    this.rfqTextBox.SelectedCharCount = 0;
    this.rfqTextBox.SelectedCharStart = 0;
    this.rfqTextBox.Size = new Size(146, 24);
    this.rfqTextBox.TabIndex = 13;
    this.rfqTextBox.TextAlignment = HorizontalAlignment.Left;
    this.rfqTextBox.TextModified += new EventHandler(this.OnFieldTextModified);
    // 
    // rfqLabel
    // 
    this.rfqLabel.AutoSize = true;
    this.rfqLabel.Location = new Point(26, 379);
    this.rfqLabel.Name = StringTable.tne(5206);
    this.rfqLabel.Size = new Size(104, 13);
    this.rfqLabel.TabIndex = 43;
    this.rfqLabel.Text = StringTable.tne(58251);
    // 
    // emailTextBox
    // 
    this.emailTextBox.BackColor = Color.Transparent;
    this.emailTextBox.Location = new Point(136, 345);
    this.emailTextBox.Margin = new Padding(3, 2, 20, 2);
    this.emailTextBox.MaximumSize = new Size(500, 24);
    this.emailTextBox.MaxCharacters = 32;
    this.emailTextBox.MinimumSize = new Size(0, 24);
    this.emailTextBox.Name = StringTable.tne(3398);
    this.emailTextBox.Padding = new Padding(2);
    this.emailTextBox.ScrollDirection = ScrollBars.None;
    this.emailTextBox.SelectedCharCount = 0;
    this.emailTextBox.SelectedCharStart = 0;
    this.emailTextBox.Size = new Size(146, 24);
    this.emailTextBox.TabIndex = 12;
    this.emailTextBox.TextAlignment = HorizontalAlignment.Left;
    this.emailTextBox.TextModified += new EventHandler(this.OnFieldTextModified);
    // 
    // emailLabel
    // 
    this.emailLabel.AutoSize = true;
    this.emailLabel.Location = new Point(98, 351);
    this.emailLabel.Name = StringTable.tne(5182);
    this.emailLabel.Size = new Size(32, 13);
    this.emailLabel.TabIndex = 41;
    this.emailLabel.Text = StringTable.tne(43018);
    // 
    // faxTextBox
    // 
    this.faxTextBox.BackColor = Color.Transparent;
    this.faxTextBox.Location = new Point(136, 317);
    this.faxTextBox.Margin = new Padding(3, 2, 20, 2);
    this.faxTextBox.MaximumSize = new Size(500, 24);
    this.faxTextBox.MaxCharacters = 32;
    this.faxTextBox.MinimumSize = new Size(0, 24);
    this.faxTextBox.Name = StringTable.tne(3398);
    this.faxTextBox.Padding = new Padding(2);
    this.faxTextBox.ScrollDirection = ScrollBars.None;
    this.faxTextBox.SelectedCharCount = 0;
    this.faxTextBox.SelectedCharStart = 0;
    this.faxTextBox.Size = new Size(146, 24);
    this.faxTextBox.TabIndex = 11;
    this.faxTextBox.TextAlignment = HorizontalAlignment.Left;
    this.faxTextBox.TextModified += new EventHandler(this.OnFieldTextModified);
    // 
    // faxLabel
    // 
    this.faxLabel.AutoSize = true;
    this.faxLabel.Location = new Point(106, 323);
    this.faxLabel.Name = StringTable.tne(5156);
    this.faxLabel.Size = new Size(24, 13);
    this.faxLabel.TabIndex = 39;
    this.faxLabel.Text = StringTable.tne(43014);
    // 
    // phoneTextBox
    // 
    this.phoneTextBox.BackColor = Color.Transparent;
    this.phoneTextBox.Location = new Point(136, 289);
    this.phoneTextBox.Margin = new Padding(3, 2, 20, 2);
    this.phoneTextBox.MaximumSize = new Size(500, 24);
    this.phoneTextBox.MaxCharacters = 32;
    this.phoneTextBox.MinimumSize = new Size(0, 24);
    this.phoneTextBox.Name = StringTable.tne(3398);
    this.phoneTextBox.Padding = new Padding(2);
    this.phoneTextBox.ScrollDirection = ScrollBars.None;
    this.phoneTextBox.SelectedCharCount = 0;
    this.phoneTextBox.SelectedCharStart = 0;
    this.phoneTextBox.Size = new Size(146, 24);
    this.phoneTextBox.TabIndex = 10;
    this.phoneTextBox.TextAlignment = HorizontalAlignment.Left;
    this.phoneTextBox.TextModified += new EventHandler(this.OnFieldTextModified);
    // 
    // phoneLabel
    // 
    this.phoneLabel.AutoSize = true;
    this.phoneLabel.Location = new Point(92, 295);
    this.phoneLabel.Name = StringTable.tne(5119);
    this.phoneLabel.Size = new Size(38, 13);
    this.phoneLabel.TabIndex = 37;
    this.phoneLabel.Text = StringTable.tne(42999);
    // 
    // countryTextBox
    // 
    this.countryTextBox.BackColor = Color.Transparent;
    this.countryTextBox.Location = new Point(136, 205);
    this.countryTextBox.Margin = new Padding(3, 2, 20, 2);
    this.countryTextBox.MaximumSize = new Size(500, 24);
    this.countryTextBox.MaxCharacters = 32;
    this.countryTextBox.MinimumSize = new Size(0, 24);
    this.countryTextBox.Name = StringTable.tne(3398);
    this.countryTextBox.Padding = new Padding(2);
    this.countryTextBox.ScrollDirection = ScrollBars.None;
    this.countryTextBox.SelectedCharCount = 0;
    this.countryTextBox.SelectedCharStart = 0;
    this.countryTextBox.Size = new Size(146, 24);
    this.countryTextBox.TabIndex = 7;
    this.countryTextBox.TextAlignment = HorizontalAlignment.Left;
    this.countryTextBox.TextModified += new EventHandler(this.OnFieldTextModified);
    // 
    // countryLabel
    // 
    this.countryLabel.AutoSize = true;
    this.countryLabel.Location = new Point(87, 211);
    this.countryLabel.Name = StringTable.tne(5065);
    this.countryLabel.Size = new Size(43, 13);
    this.countryLabel.TabIndex = 35;
    this.countryLabel.Text = StringTable.tne(42980);
    // 
    // zipTextBox
    // 
    this.zipTextBox.BackColor = Color.Transparent;
    this.zipTextBox.Location = new Point(136, 177);
    this.zipTextBox.Margin = new Padding(3, 2, 20, 2);
    this.zipTextBox.MaximumSize = new Size(500, 24);
    this.zipTextBox.MaxCharacters = 32;
    this.zipTextBox.MinimumSize = new Size(0, 24);
    this.zipTextBox.Name = StringTable.tne(3398);
    this.zipTextBox.Padding = new Padding(2);
    this.zipTextBox.ScrollDirection = ScrollBars.None;
    this.zipTextBox.SelectedCharCount = 0;
    this.zipTextBox.SelectedCharStart = 0;
    this.zipTextBox.Size = new Size(146, 24);
    this.zipTextBox.TabIndex = 6;
    this.zipTextBox.TextAlignment = HorizontalAlignment.Left;
    this.zipTextBox.TextModified += new EventHandler(this.OnFieldTextModified);
    // 
    // zipLabel
    // 
    this.zipLabel.AutoSize = true;
    this.zipLabel.Location = new Point(66, 183);
    this.zipLabel.Name = StringTable.tne(5086);
    this.zipLabel.Size = new Size(64, 13);
    this.zipLabel.TabIndex = 33;
    this.zipLabel.Text = StringTable.tne(42955);
    // 
    // ProfileForm
    // 
    this.AutoScaleDimensions = new SizeF(6F, 13F);
    this.AutoScaleMode = AutoScaleMode.Font;
    this.Controls.Add(this.tabControl);
    this.Name = StringTable.tne(58270);
    this.Size = new Size(324, 484);
    this.Controls.SetChildIndex(this.tabControl, 0);
    this.tabControl.ResumeLayout(false);
    this.customerTabPage.ResumeLayout(false);
    this.customerTabPage.PerformLayout();
    this.ResumeLayout(false);
  }
}
