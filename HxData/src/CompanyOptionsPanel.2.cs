/*
 * Shows the contact details of the company record stored under CompanyId.Sizing in an options
 * panel, and writes edits back to that record and to an XML file. The text boxes are filled when
 * the panel's Load event fires, not in the constructor. On options save, each box is copied back
 * into the record, the initials go to PageModel, and the record is serialized over the file at
 * CompanyDataPath.
 */
using System;
using System.Windows.Forms;
using Measurements.UnitSystems;
using System.IO;
using System.Xml.Serialization;
using CustomForms.Options;

/// <summary>
/// Options panel for company options
/// Allows users to modify items such as company name, address, etc.
/// </summary>
public class CompanyOptionsPanel : OptionsPanel {
	private const string CUSTOMCOMPANYFILE = "CustomCompanyName_v2.xml";

	private System.ComponentModel.IContainer components = null;
	private CaptionLabel tbInitials;
	private CaptionLabel tbCompanyName;
	private CaptionLabel tbCoNumber;
	private CaptionLabel tbCoPO;
	private CaptionLabel tbAlt;
	private CaptionLabel tbCity;
	private CaptionLabel tbState;
	private CaptionLabel tbPostal;
	private CaptionLabel tbCountry;
	private CaptionLabel tbPhone;
	private CaptionLabel tbFax;
	private CaptionLabel tbEmail;

	public CompanyOptionsPanel() {
		InitializeComponent();
	}

	protected override void Dispose(bool disposing) {
		if (disposing && components != null) {
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent() {
		this.tbInitials = new CaptionLabel();
		this.tbCompanyName = new CaptionLabel();
		this.tbCoNumber = new CaptionLabel();
		this.tbCoPO = new CaptionLabel();
		this.tbAlt = new CaptionLabel();
		this.tbCity = new CaptionLabel();
		this.tbState = new CaptionLabel();
		this.tbPostal = new CaptionLabel();
		this.tbCountry = new CaptionLabel();
		this.tbPhone = new CaptionLabel();
		this.tbFax = new CaptionLabel();
		this.tbEmail = new CaptionLabel();
		Label lblInitials = new Label();
		Label lblCompanyName = new Label();
		Label lblCoNumber = new Label();
		Label lblCoPO = new Label();
		Label lblAlt = new Label();
		Label lblCity = new Label();
		Label lblState = new Label();
		Label lblPostal = new Label();
		Label lblCountry = new Label();
		Label lblPhone = new Label();
		Label lblFax = new Label();
		Label lblEmail = new Label();
		this.SuspendLayout();
		// 
		// lblInitials
		// 
		lblInitials.AutoSize = true;
		lblInitials.Location = new System.Drawing.Point(28, 195);
		lblInitials.Name = StringTable.GetText2(42189);
		lblInitials.Size = new System.Drawing.Size(60, 13);
		lblInitials.TabIndex = 83;
		lblInitials.Text = StringTable.GetText2(42203);
		// 
		// lblCompanyName
		// 
		lblCompanyName.AutoSize = true;
		lblCompanyName.Location = new System.Drawing.Point(6, 11);
		lblCompanyName.Name = StringTable.GetText2(42214);
		lblCompanyName.Size = new System.Drawing.Size(82, 13);
		lblCompanyName.TabIndex = 63;
		lblCompanyName.Text = StringTable.GetText2(42231);
		// 
		// lblCoNumber
		// 
		lblCoNumber.AutoSize = true;
		lblCoNumber.Location = new System.Drawing.Point(34, 37);
		lblCoNumber.Name = StringTable.GetText2(42244);
		lblCoNumber.Size = new System.Drawing.Size(54, 13);
		lblCoNumber.TabIndex = 65;
		lblCoNumber.Text = StringTable.GetText2(42258);
		// 
		// lblCoPO
		// 
		lblCoPO.AutoSize = true;
		lblCoPO.Location = new System.Drawing.Point(34, 63);
		lblCoPO.Name = StringTable.GetText2(42268);
		lblCoPO.Size = new System.Drawing.Size(54, 13);
		lblCoPO.TabIndex = 67;
		lblCoPO.Text = StringTable.GetText2(42282);
		// 
		// lblAlt
		// 
		lblAlt.AutoSize = true;
		lblAlt.Location = new System.Drawing.Point(34, 89);
		lblAlt.Name = StringTable.GetText2(42292);
		lblAlt.Size = new System.Drawing.Size(54, 13);
		lblAlt.TabIndex = 69;
		lblAlt.Text = StringTable.GetText2(42306);
		// 
		// lblCity
		// 
		lblCity.AutoSize = true;
		lblCity.Location = new System.Drawing.Point(64, 115);
		lblCity.Name = StringTable.GetText2(42316);
		lblCity.Size = new System.Drawing.Size(24, 13);
		lblCity.TabIndex = 71;
		lblCity.Text = StringTable.GetText2(42326);
		// 
		// lblState
		// 
		lblState.AutoSize = true;
		lblState.Location = new System.Drawing.Point(9, 141);
		lblState.Name = StringTable.GetText2(42331);
		lblState.Size = new System.Drawing.Size(79, 13);
		lblState.TabIndex = 73;
		lblState.Text = StringTable.GetText2(42342);
		// 
		// lblPostal
		// 
		lblPostal.AutoSize = true;
		lblPostal.Location = new System.Drawing.Point(202, 141);
		lblPostal.Name = StringTable.GetText2(42357);
		lblPostal.Size = new System.Drawing.Size(64, 13);
		lblPostal.TabIndex = 75;
		lblPostal.Text = StringTable.GetText2(42373);
		// 
		// lblCountry
		// 
		lblCountry.AutoSize = true;
		lblCountry.Location = new System.Drawing.Point(45, 167);
		lblCountry.Name = StringTable.GetText2(42385);
		lblCountry.Size = new System.Drawing.Size(43, 13);
		lblCountry.TabIndex = 77;
		lblCountry.Text = StringTable.GetText2(42398);
		// 
		// lblPhone
		// 
		lblPhone.AutoSize = true;
		lblPhone.Location = new System.Drawing.Point(50, 251);
		lblPhone.Name = StringTable.GetText2(42406);
		lblPhone.Size = new System.Drawing.Size(38, 13);
		lblPhone.TabIndex = 79;
		lblPhone.Text = StringTable.GetText2(42417);
		// 
		// lblFax
		// 
		lblFax.AutoSize = true;
		lblFax.Location = new System.Drawing.Point(219, 251);
		lblFax.Name = StringTable.GetText2(42423);
		lblFax.Size = new System.Drawing.Size(24, 13);
		lblFax.TabIndex = 81;
		lblFax.Text = StringTable.GetText2(42432);
		// 
		// lblEmail
		// 
		lblEmail.AutoSize = true;
		lblEmail.Location = new System.Drawing.Point(56, 223);
		lblEmail.Name = StringTable.GetText2(4778);
		lblEmail.Size = new System.Drawing.Size(32, 13);
		lblEmail.TabIndex = 85;
		lblEmail.Text = StringTable.GetText2(42436);
		// 
		// tbInitials
		// 
		this.tbInitials.BackColor = System.Drawing.Color.Transparent;
		this.tbInitials.Multiline = false;
		this.tbInitials.Location = new System.Drawing.Point(96, 189);
		this.tbInitials.Margin = new System.Windows.Forms.Padding(3, 2, 20, 2);
		this.tbInitials.MaximumSize = new System.Drawing.Size(500, 24);
		this.tbInitials.MaxLength = 20;
		this.tbInitials.MinimumSize = new System.Drawing.Size(0, 24);
		this.tbInitials.Name = StringTable.GetText2(42442);
		this.tbInitials.Padding = new System.Windows.Forms.Padding(2);
		this.tbInitials.ScrollBars = System.Windows.Forms.ScrollBars.None;
		this.tbInitials.CaptionWidth = 0;
		this.tbInitials.CaptionSpacing = 0;
		this.tbInitials.Size = new System.Drawing.Size(100, 24);
		this.tbInitials.TabIndex = 84;
		this.tbInitials.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
		// 
		// tbCompanyName
		// 
		this.tbCompanyName.AccessibleDescription = StringTable.GetText2(42466);
		this.tbCompanyName.BackColor = System.Drawing.Color.Transparent;
		this.tbCompanyName.Location = new System.Drawing.Point(96, 5);
		this.tbCompanyName.Margin = new System.Windows.Forms.Padding(3, 2, 20, 2);
		this.tbCompanyName.MaximumSize = new System.Drawing.Size(500, 24);
		this.tbCompanyName.MaxLength = 64;
		this.tbCompanyName.MinimumSize = new System.Drawing.Size(0, 24);
		this.tbCompanyName.Name = StringTable.GetText2(42492);
		this.tbCompanyName.Padding = new System.Windows.Forms.Padding(2);
		this.tbCompanyName.ScrollBars = System.Windows.Forms.ScrollBars.None;
		this.tbCompanyName.CaptionWidth = 0;
		this.tbCompanyName.CaptionSpacing = 0;
		this.tbCompanyName.Size = new System.Drawing.Size(255, 24);
		this.tbCompanyName.TabIndex = 64;
		this.tbCompanyName.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
		this.tbCompanyName.ValueValidating += new System.ComponentModel.CancelEventHandler(this.InfoChanged);
		// 
		// tbCoNumber
		// 
		this.tbCoNumber.AccessibleDescription = "";
		this.tbCoNumber.BackColor = System.Drawing.Color.Transparent;
		this.tbCoNumber.Multiline = false;
		this.tbCoNumber.Location = new System.Drawing.Point(96, 31);
		this.tbCoNumber.Margin = new System.Windows.Forms.Padding(3, 2, 20, 2);
		this.tbCoNumber.MaximumSize = new System.Drawing.Size(500, 24);
		this.tbCoNumber.MaxLength = 64;
		this.tbCoNumber.MinimumSize = new System.Drawing.Size(0, 24);
		this.tbCoNumber.Name = StringTable.GetText2(42517);
		this.tbCoNumber.Padding = new System.Windows.Forms.Padding(2);
		this.tbCoNumber.ScrollBars = System.Windows.Forms.ScrollBars.None;
		this.tbCoNumber.CaptionWidth = 0;
		this.tbCoNumber.CaptionSpacing = 0;
		this.tbCoNumber.Size = new System.Drawing.Size(255, 24);
		this.tbCoNumber.TabIndex = 66;
		this.tbCoNumber.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
		// 
		// tbCoPO
		// 
		this.tbCoPO.BackColor = System.Drawing.Color.Transparent;
		this.tbCoPO.Multiline = false;
		this.tbCoPO.Location = new System.Drawing.Point(96, 57);
		this.tbCoPO.Margin = new System.Windows.Forms.Padding(3, 2, 20, 2);
		this.tbCoPO.MaximumSize = new System.Drawing.Size(500, 24);
		this.tbCoPO.MaxLength = 64;
		this.tbCoPO.MinimumSize = new System.Drawing.Size(0, 24);
		this.tbCoPO.Name = StringTable.GetText2(42539);
		this.tbCoPO.Padding = new System.Windows.Forms.Padding(2);
		this.tbCoPO.ScrollBars = System.Windows.Forms.ScrollBars.None;
		this.tbCoPO.CaptionWidth = 0;
		this.tbCoPO.CaptionSpacing = 0;
		this.tbCoPO.Size = new System.Drawing.Size(255, 24);
		this.tbCoPO.TabIndex = 68;
		this.tbCoPO.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
		// 
		// tbAlt
		// 
		this.tbAlt.BackColor = System.Drawing.Color.Transparent;
		this.tbAlt.Multiline = false;
		this.tbAlt.Location = new System.Drawing.Point(96, 83);
		this.tbAlt.Margin = new System.Windows.Forms.Padding(3, 2, 20, 2);
		this.tbAlt.MaximumSize = new System.Drawing.Size(500, 24);
		this.tbAlt.MaxLength = 64;
		this.tbAlt.MinimumSize = new System.Drawing.Size(0, 24);
		this.tbAlt.Name = StringTable.GetText2(42561);
		this.tbAlt.Padding = new System.Windows.Forms.Padding(2);
		this.tbAlt.ScrollBars = System.Windows.Forms.ScrollBars.None;
		this.tbAlt.CaptionWidth = 0;
		this.tbAlt.CaptionSpacing = 0;
		this.tbAlt.Size = new System.Drawing.Size(255, 24);
		this.tbAlt.TabIndex = 70;
		this.tbAlt.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
		// 
		// tbCity
		// 
		this.tbCity.BackColor = System.Drawing.Color.Transparent;
		this.tbCity.Multiline = false;
		this.tbCity.Location = new System.Drawing.Point(96, 109);
		this.tbCity.Margin = new System.Windows.Forms.Padding(3, 2, 20, 2);
		this.tbCity.MaximumSize = new System.Drawing.Size(500, 24);
		this.tbCity.MaxLength = 64;
		this.tbCity.MinimumSize = new System.Drawing.Size(0, 24);
		this.tbCity.Name = StringTable.GetText2(42583);
		this.tbCity.Padding = new System.Windows.Forms.Padding(2);
		this.tbCity.ScrollBars = System.Windows.Forms.ScrollBars.None;
		this.tbCity.CaptionWidth = 0;
		this.tbCity.CaptionSpacing = 0;
		this.tbCity.Size = new System.Drawing.Size(255, 24);
		this.tbCity.TabIndex = 72;
		this.tbCity.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
		// 
		// tbState
		// 
		this.tbState.BackColor = System.Drawing.Color.Transparent;
		this.tbState.Multiline = false;
		this.tbState.Location = new System.Drawing.Point(96, 135);
		this.tbState.Margin = new System.Windows.Forms.Padding(3, 2, 20, 2);
		this.tbState.MaximumSize = new System.Drawing.Size(500, 24);
		this.tbState.MaxLength = 64;
		this.tbState.MinimumSize = new System.Drawing.Size(0, 24);
		this.tbState.Name = StringTable.GetText2(42601);
		this.tbState.Padding = new System.Windows.Forms.Padding(2);
		this.tbState.ScrollBars = System.Windows.Forms.ScrollBars.None;
		this.tbState.CaptionWidth = 0;
		this.tbState.CaptionSpacing = 0;
		this.tbState.Size = new System.Drawing.Size(100, 24);
		this.tbState.TabIndex = 74;
		this.tbState.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
		// 
		// tbPostal
		// 
		this.tbPostal.BackColor = System.Drawing.Color.Transparent;
		this.tbPostal.Multiline = false;
		this.tbPostal.Location = new System.Drawing.Point(274, 135);
		this.tbPostal.Margin = new System.Windows.Forms.Padding(3, 2, 20, 2);
		this.tbPostal.MaximumSize = new System.Drawing.Size(500, 24);
		this.tbPostal.MaxLength = 32;
		this.tbPostal.MinimumSize = new System.Drawing.Size(0, 24);
		this.tbPostal.Name = StringTable.GetText2(42442);
		this.tbPostal.Padding = new System.Windows.Forms.Padding(2);
		this.tbPostal.ScrollBars = System.Windows.Forms.ScrollBars.None;
		this.tbPostal.CaptionWidth = 0;
		this.tbPostal.CaptionSpacing = 0;
		this.tbPostal.Size = new System.Drawing.Size(77, 24);
		this.tbPostal.TabIndex = 76;
		this.tbPostal.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
		// 
		// tbCountry
		// 
		this.tbCountry.BackColor = System.Drawing.Color.Transparent;
		this.tbCountry.Multiline = false;
		this.tbCountry.Location = new System.Drawing.Point(96, 161);
		this.tbCountry.Margin = new System.Windows.Forms.Padding(3, 2, 20, 2);
		this.tbCountry.MaximumSize = new System.Drawing.Size(500, 24);
		this.tbCountry.MaxLength = 64;
		this.tbCountry.MinimumSize = new System.Drawing.Size(0, 24);
		this.tbCountry.Name = StringTable.GetText2(42620);
		this.tbCountry.Padding = new System.Windows.Forms.Padding(2);
		this.tbCountry.ScrollBars = System.Windows.Forms.ScrollBars.None;
		this.tbCountry.CaptionWidth = 0;
		this.tbCountry.CaptionSpacing = 0;
		this.tbCountry.Size = new System.Drawing.Size(100, 24);
		this.tbCountry.TabIndex = 78;
		this.tbCountry.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
		// 
		// tbPhone
		// 
		this.tbPhone.BackColor = System.Drawing.Color.Transparent;
		this.tbPhone.Multiline = false;
		this.tbPhone.Location = new System.Drawing.Point(96, 245);
		this.tbPhone.Margin = new System.Windows.Forms.Padding(3, 2, 20, 2);
		this.tbPhone.MaximumSize = new System.Drawing.Size(500, 24);
		this.tbPhone.MaxLength = 32;
		this.tbPhone.MinimumSize = new System.Drawing.Size(0, 24);
		this.tbPhone.Name = StringTable.GetText2(42641);
		this.tbPhone.Padding = new System.Windows.Forms.Padding(2);
		this.tbPhone.ScrollBars = System.Windows.Forms.ScrollBars.None;
		this.tbPhone.CaptionWidth = 0;
		this.tbPhone.CaptionSpacing = 0;
		this.tbPhone.Size = new System.Drawing.Size(100, 24);
		this.tbPhone.TabIndex = 80;
		this.tbPhone.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
		// 
		// tbFax
		// 
		this.tbFax.BackColor = System.Drawing.Color.Transparent;
		this.tbFax.Multiline = false;
		this.tbFax.Location = new System.Drawing.Point(251, 245);
		this.tbFax.Margin = new System.Windows.Forms.Padding(3, 2, 20, 2);
		this.tbFax.MaximumSize = new System.Drawing.Size(500, 24);
		this.tbFax.MaxLength = 32;
		this.tbFax.MinimumSize = new System.Drawing.Size(0, 24);
		this.tbFax.Name = StringTable.GetText2(42660);
		this.tbFax.Padding = new System.Windows.Forms.Padding(2);
		this.tbFax.ScrollBars = System.Windows.Forms.ScrollBars.None;
		this.tbFax.CaptionWidth = 0;
		this.tbFax.CaptionSpacing = 0;
		this.tbFax.Size = new System.Drawing.Size(100, 24);
		this.tbFax.TabIndex = 82;
		this.tbFax.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
		// 
		// tbEmail
		// 
		this.tbEmail.BackColor = System.Drawing.Color.Transparent;
		this.tbEmail.Multiline = false;
		this.tbEmail.Location = new System.Drawing.Point(96, 217);
		this.tbEmail.Margin = new System.Windows.Forms.Padding(3, 2, 20, 2);
		this.tbEmail.MaximumSize = new System.Drawing.Size(500, 24);
		this.tbEmail.MaxLength = 32;
		this.tbEmail.MinimumSize = new System.Drawing.Size(0, 24);
		this.tbEmail.Name = StringTable.GetText2(42660);
		this.tbEmail.Padding = new System.Windows.Forms.Padding(2);
		this.tbEmail.ScrollBars = System.Windows.Forms.ScrollBars.None;
		this.tbEmail.CaptionWidth = 0;
		this.tbEmail.CaptionSpacing = 0;
		this.tbEmail.Size = new System.Drawing.Size(255, 24);
		this.tbEmail.TabIndex = 86;
		this.tbEmail.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
		// 
		// CompanyOptionsPanel
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.AutoScroll = true;
		this.CategoryPath = StringTable.GetText2(42677);
		this.Controls.Add(lblEmail);
		this.Controls.Add(this.tbEmail);
		this.Controls.Add(this.tbInitials);
		this.Controls.Add(lblInitials);
		this.Controls.Add(lblCompanyName);
		this.Controls.Add(this.tbCompanyName);
		this.Controls.Add(lblCoNumber);
		this.Controls.Add(this.tbCoNumber);
		this.Controls.Add(lblCoPO);
		this.Controls.Add(this.tbCoPO);
		this.Controls.Add(lblAlt);
		this.Controls.Add(this.tbAlt);
		this.Controls.Add(lblCity);
		this.Controls.Add(this.tbCity);
		this.Controls.Add(lblState);
		this.Controls.Add(this.tbState);
		this.Controls.Add(lblPostal);
		this.Controls.Add(this.tbPostal);
		this.Controls.Add(lblCountry);
		this.Controls.Add(this.tbCountry);
		this.Controls.Add(lblPhone);
		this.Controls.Add(this.tbPhone);
		this.Controls.Add(lblFax);
		this.Controls.Add(this.tbFax);
		this.DisplayName = StringTable.GetText2(42705);
		this.Location = new System.Drawing.Point(0, 0);
		this.Name = StringTable.GetText2(42725);
		this.Size = new System.Drawing.Size(382, 283);
		this.Load += new System.EventHandler(this.LoadInformation);
		this.ResumeLayout(false);
		this.PerformLayout();
	}

	/// <summary>
	/// The full path to the custom company name file for this user
	/// </summary>
	public static string CompanyDataPath {
		get {
			return Path.Combine(CustomUnitSystem.GetLocalFilePath(), CUSTOMCOMPANYFILE);
		}
	}

	/// <summary>
	/// Display the correct options on form load. Not done on construction due to company not being loaded at that time necessarily
	/// </summary>
	private void LoadInformation(object sender, EventArgs e) {
		IxdeTec.Data.Company comp = IxdeTec.Data.Company.Companies[CompanyId.Sizing];

		tbCompanyName.Text = comp.companyName;
		tbInitials.Text = comp.initials;
		tbCoNumber.Text = comp.address1;
		tbCoPO.Text = comp.address2;
		tbAlt.Text = comp.address3;
		tbCity.Text = comp.city;
		tbState.Text = comp.state;
		tbPostal.Text = comp.postalCode;
		tbCountry.Text = comp.country;
		tbPhone.Text = comp.phone;
		tbFax.Text = comp.fax;
		tbEmail.Text = comp.email;
	}

	protected override void OptionsSaving(object sender, EventArgs e) {
		// Without this check, a panel whose Load never ran would copy unfilled boxes over the
		// company record and the file.
		if (!PanelLoaded) return;

		IxdeTec.Data.Company comp = IxdeTec.Data.Company.Companies[CompanyId.Sizing];

		comp.companyName = tbCompanyName.Text;
		comp.initials = tbInitials.Text;
		comp.address1 = tbCoNumber.Text;
		comp.address2 = tbCoPO.Text;
		comp.address3 = tbAlt.Text;
		comp.city = tbCity.Text;
		comp.state = tbState.Text;
		comp.postalCode = tbPostal.Text;
		comp.country = tbCountry.Text;
		comp.phone = tbPhone.Text;
		comp.fax = tbFax.Text;
		comp.email = tbEmail.Text;

		// This is set before the file write, so PageModel gets the new initials even if saving
		// fails.
		PageModel.CompanyInitials = comp.initials;

		XmlSerializer serializer = new XmlSerializer(typeof(IxdeTec.Data.Company));

		try {
			using (FileStream compFile = File.Open(CompanyDataPath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite)) {
				// OpenOrCreate does not truncate. Without this, writing 800 bytes over a 1000-byte
				// file would leave 200 stale bytes after the new XML.
				compFile.SetLength(0);

				serializer.Serialize(compFile, comp);

				compFile.Flush();
				compFile.Close();
			}
		} catch (IOException) { 
			// Only I/O failures are caught here. The in-memory record keeps the edits, and the
			// message names the path.
			MessageBox.Show(string.Format(StringTable.GetText2(42780), CompanyDataPath), StringTable.GetText2(42887));
		}
	}

	private void InfoChanged(object sender, System.ComponentModel.CancelEventArgs e) {
		// This handler is wired only to the company name box. It marks an empty name as an error
		// but never sets e.Cancel.
		if (tbCompanyName.TextLength == 0)
			tbCompanyName.AddError(StringTable.GetText2(42900));
		else
			tbCompanyName.RemoveError(StringTable.GetText2(42900));
	}
}
