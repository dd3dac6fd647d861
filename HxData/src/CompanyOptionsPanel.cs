/*
 * Shows and edits the default company's name, address and contact details in an options panel, and
 * stores them as XML. On load, fields of the company held under the default code in
 * Company.Companies are copied into the text boxes. When options are saved, and only if
 * PanelLoaded is set, the text goes back into that same object, its initials become
 * PlatecoilRemark's default, and the object is serialized to CompanyFilePath. The company name box
 * shows an error while it is empty.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using CustomForms.Options;
using IxdeTec.Data;
using Measurements.UnitSystems;
using Microsoft.VisualBasic.CompilerServices;

public class CompanyOptionsPanel : OptionsPanel
{
    private const string _xmlFileName = "CustomCompanyName_v2.xml";

    private System.ComponentModel.IContainer components;
    private CustomTextBox txtInitials;
    private CustomTextBox txtCompanyName;
    private CustomTextBox txtAddress1;
    private CustomTextBox txtAddress2;
    private CustomTextBox txtAddress3;
    private CustomTextBox txtCity;
    private CustomTextBox txtState;
    private CustomTextBox txtPostalCode;
    private CustomTextBox txtCountry;
    private CustomTextBox txtPhone;
    private CustomTextBox txtFax;
    private CustomTextBox txtEmail;

    /// <summary>
    /// Full path of the company XML file: the fixed file name inside the folder returned by
    /// CustomUnitSystem.GetLocalFilePath.
    /// </summary>
    public static string CompanyFilePath
    {
        get
        {
            return Path.Combine(CustomUnitSystem.GetLocalFilePath(), _xmlFileName);
        }
    }

    public CompanyOptionsPanel()
        : base()
    {
        InitializeComponent();
    }


    /// <summary>
    /// Runs on the panel's Load event, which InitializeComponent wires up. It reads the same
    /// Company entry that OptionsSaving writes back.
    /// </summary>
    private void frmAbout_Load(System.Object sender, System.EventArgs e)
    {
        Company currentCompany = Company.Companies[IxdeTec.Data.Company.defaultCompanyCode];
        txtCompanyName.Text = currentCompany.companyName;
        txtInitials.Text = currentCompany.initials;
        txtAddress1.Text = currentCompany.address1;
        txtAddress2.Text = currentCompany.address2;
        txtAddress3.Text = currentCompany.address3;
        txtCity.Text = currentCompany.city;
        txtState.Text = currentCompany.state;
        txtPostalCode.Text = currentCompany.postalCode;
        txtCountry.Text = currentCompany.country;
        txtPhone.Text = currentCompany.phone;
        txtFax.Text = currentCompany.fax;
        txtEmail.Text = currentCompany.email;
    }

    protected override void OptionsSaving(System.Object sender, System.EventArgs e)
    {
        // When PanelLoaded is false, the company object and its file are left untouched.
        if (PanelLoaded)
        {
            Company currentCompany = Company.Companies[IxdeTec.Data.Company.defaultCompanyCode];
            currentCompany.companyName = txtCompanyName.Text;
            currentCompany.initials = txtInitials.Text;
            currentCompany.address1 = txtAddress1.Text;
            currentCompany.address2 = txtAddress2.Text;
            currentCompany.address3 = txtAddress3.Text;
            currentCompany.city = txtCity.Text;
            currentCompany.state = txtState.Text;
            currentCompany.postalCode = txtPostalCode.Text;
            currentCompany.country = txtCountry.Text;
            currentCompany.phone = txtPhone.Text;
            currentCompany.fax = txtFax.Text;
            currentCompany.email = txtEmail.Text;
            // Pushes the saved initials to PlatecoilRemark.DefaultInitials as well.
            PlatecoilRemark.DefaultInitials = currentCompany.initials;

            //' initialize the serializer
            XmlSerializer writer = new XmlSerializer(typeof(Company));
            try
            {
                // OpenOrCreate does not truncate an existing file. The SetLength(0) below keeps a
                // shorter document from leaving old trailing bytes behind.
                using (Stream saveFile = File.Open(CompanyOptionsPanel.CompanyFilePath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite))
                {
                    //' clear the file
                    saveFile.SetLength(0);

                    //'write to the file
                    writer.Serialize(saveFile, currentCompany);

                    //'flush the buffer
                    saveFile.Flush();

                    //'close the file
                    saveFile.Close();
                }
            }
            catch (IOException)
            {
                // Only IOException is caught here. The in-memory Company has already been updated,
                // so it keeps the new values even when the write fails.
                MessageBox.Show(string.Format("Unable to save options to file '{0}'", CompanyOptionsPanel.CompanyFilePath), "Unable to save options");
            }
        }
    }

    /// <summary>
    /// Wired to TextValidating despite its name. AddError and RemoveError use the same message
    /// text, so the two strings must stay identical.
    /// </summary>
    private void txtCompanyName_TextChanged(System.Object sender, System.ComponentModel.CancelEventArgs e)
    {
        if (txtCompanyName.CharacterCount == 0)
        {
            txtCompanyName.AddError("Name can not be empty");
        }
        else
        {
            txtCompanyName.RemoveError("Name can not be empty");
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Sets up the layout. Labels are locals. MaxCharacters is 20 for initials, 32 for postal code,
    /// phone, fax and email, and 64 for the rest.
    /// </summary>
    private void InitializeComponent()
    {
        Label lblInitials;
        Label lblCompanyName;
        Label lblAddress1;
        Label lblAddress2;
        Label lblAddress3;
        Label lblCity;
        Label lblState;
        Label lblPostalCode;
        Label lblCountry;
        Label lblPhone;
        Label lblFax;
        Label lblEmail;
        this.txtInitials = new CustomTextBox();
        lblInitials = new Label();
        lblCompanyName = new Label();
        this.txtCompanyName = new CustomTextBox();
        lblAddress1 = new Label();
        this.txtAddress1 = new CustomTextBox();
        lblAddress2 = new Label();
        this.txtAddress2 = new CustomTextBox();
        lblAddress3 = new Label();
        this.txtAddress3 = new CustomTextBox();
        lblCity = new Label();
        this.txtCity = new CustomTextBox();
        lblState = new Label();
        this.txtState = new CustomTextBox();
        lblPostalCode = new Label();
        this.txtPostalCode = new CustomTextBox();
        lblCountry = new Label();
        this.txtCountry = new CustomTextBox();
        lblPhone = new Label();
        this.txtPhone = new CustomTextBox();
        lblFax = new Label();
        this.txtFax = new CustomTextBox();
        lblEmail = new Label();
        this.txtEmail = new CustomTextBox();
        this.SuspendLayout();
        //
        // txtInitials
        //
        this.txtInitials.BackColor = Color.Transparent;
        this.txtInitials.MaxCharacters = 20;
        this.txtInitials.Location = new Point(96, 189);
        this.txtInitials.Margin = new Padding(3, 2, 20, 2);
        this.txtInitials.MaximumSize = new Size(500, 24);
        this.txtInitials.MinimumSize = new Size(0, 24);
        this.txtInitials.Name = "txtInitials";
        this.txtInitials.Padding = new Padding(2);
        this.txtInitials.ScrollDirection = ScrollBars.None;
        this.txtInitials.SelectedCharCount = 0;
        this.txtInitials.SelectedCharStart = 0;
        this.txtInitials.ShowBorder = false;
        this.txtInitials.Size = new Size(100, 24);
        this.txtInitials.TabIndex = 84;
        this.txtInitials.TextAlignment = HorizontalAlignment.Left;
        //
        // lblInitials
        //
        lblInitials.AutoSize = true;
        lblInitials.Location = new Point(28, 195);
        lblInitials.Name = "lblInitials";
        lblInitials.Size = new Size(60, 13);
        lblInitials.TabIndex = 83;
        lblInitials.Text = "Initials:";
        //
        // lblCompanyName
        //
        lblCompanyName.AutoSize = true;
        lblCompanyName.Location = new Point(6, 11);
        lblCompanyName.Name = "lblCompanyName";
        lblCompanyName.Size = new Size(82, 13);
        lblCompanyName.TabIndex = 63;
        lblCompanyName.Text = "Company Name:";
        //
        // txtCompanyName
        //
        this.txtCompanyName.AccessibleDescription = "Company name";
        this.txtCompanyName.BackColor = Color.Transparent;
        this.txtCompanyName.MaxCharacters = 64;
        this.txtCompanyName.Location = new Point(96, 5);
        this.txtCompanyName.Margin = new Padding(3, 2, 20, 2);
        this.txtCompanyName.MaximumSize = new Size(500, 24);
        this.txtCompanyName.MinimumSize = new Size(0, 24);
        this.txtCompanyName.Name = "txtCompanyName";
        this.txtCompanyName.Padding = new Padding(2);
        this.txtCompanyName.ScrollDirection = ScrollBars.None;
        this.txtCompanyName.SelectedCharCount = 0;
        this.txtCompanyName.SelectedCharStart = 0;
        this.txtCompanyName.Size = new Size(255, 24);
        this.txtCompanyName.TabIndex = 64;
        this.txtCompanyName.TextAlignment = HorizontalAlignment.Left;
        this.txtCompanyName.TextValidating += new CancelEventHandler(this.txtCompanyName_TextChanged);
        //
        // lblAddress1
        //
        lblAddress1.AutoSize = true;
        lblAddress1.Location = new Point(34, 37);
        lblAddress1.Name = "lblAddress1";
        lblAddress1.Size = new Size(54, 13);
        lblAddress1.TabIndex = 65;
        lblAddress1.Text = "Address 1:";
        //
        // txtAddress1
        //
        this.txtAddress1.AccessibleDescription = "";
        this.txtAddress1.BackColor = Color.Transparent;
        this.txtAddress1.MaxCharacters = 64;
        this.txtAddress1.Location = new Point(96, 31);
        this.txtAddress1.Margin = new Padding(3, 2, 20, 2);
        this.txtAddress1.MaximumSize = new Size(500, 24);
        this.txtAddress1.MinimumSize = new Size(0, 24);
        this.txtAddress1.Name = "txtAddress1";
        this.txtAddress1.Padding = new Padding(2);
        this.txtAddress1.ScrollDirection = ScrollBars.None;
        this.txtAddress1.SelectedCharCount = 0;
        this.txtAddress1.SelectedCharStart = 0;
        this.txtAddress1.ShowBorder = false;
        this.txtAddress1.Size = new Size(255, 24);
        this.txtAddress1.TabIndex = 66;
        this.txtAddress1.TextAlignment = HorizontalAlignment.Left;
        //
        // lblAddress2
        //
        lblAddress2.AutoSize = true;
        lblAddress2.Location = new Point(34, 63);
        lblAddress2.Name = "lblAddress2";
        lblAddress2.Size = new Size(54, 13);
        lblAddress2.TabIndex = 67;
        lblAddress2.Text = "Address 2:";
        //
        // txtAddress2
        //
        this.txtAddress2.BackColor = Color.Transparent;
        this.txtAddress2.MaxCharacters = 64;
        this.txtAddress2.Location = new Point(96, 57);
        this.txtAddress2.Margin = new Padding(3, 2, 20, 2);
        this.txtAddress2.MaximumSize = new Size(500, 24);
        this.txtAddress2.MinimumSize = new Size(0, 24);
        this.txtAddress2.Name = "txtAddress2";
        this.txtAddress2.Padding = new Padding(2);
        this.txtAddress2.ScrollDirection = ScrollBars.None;
        this.txtAddress2.SelectedCharCount = 0;
        this.txtAddress2.SelectedCharStart = 0;
        this.txtAddress2.ShowBorder = false;
        this.txtAddress2.Size = new Size(255, 24);
        this.txtAddress2.TabIndex = 68;
        this.txtAddress2.TextAlignment = HorizontalAlignment.Left;
        //
        // lblAddress3
        //
        lblAddress3.AutoSize = true;
        lblAddress3.Location = new Point(34, 89);
        lblAddress3.Name = "lblAddress3";
        lblAddress3.Size = new Size(54, 13);
        lblAddress3.TabIndex = 69;
        lblAddress3.Text = "Address 3:";
        //
        // txtAddress3
        //
        this.txtAddress3.BackColor = Color.Transparent;
        this.txtAddress3.MaxCharacters = 64;
        this.txtAddress3.Location = new Point(96, 83);
        this.txtAddress3.Margin = new Padding(3, 2, 20, 2);
        this.txtAddress3.MaximumSize = new Size(500, 24);
        this.txtAddress3.MinimumSize = new Size(0, 24);
        this.txtAddress3.Name = "txtAddress3";
        this.txtAddress3.Padding = new Padding(2);
        this.txtAddress3.ScrollDirection = ScrollBars.None;
        this.txtAddress3.SelectedCharCount = 0;
        this.txtAddress3.SelectedCharStart = 0;
        this.txtAddress3.ShowBorder = false;
        this.txtAddress3.Size = new Size(255, 24);
        this.txtAddress3.TabIndex = 70;
        this.txtAddress3.TextAlignment = HorizontalAlignment.Left;
        //
        // lblCity
        //
        lblCity.AutoSize = true;
        lblCity.Location = new Point(64, 115);
        lblCity.Name = "lblCity";
        lblCity.Size = new Size(24, 13);
        lblCity.TabIndex = 71;
        lblCity.Text = "City:";
        //
        // txtCity
        //
        this.txtCity.BackColor = Color.Transparent;
        this.txtCity.MaxCharacters = 64;
        this.txtCity.Location = new Point(96, 109);
        this.txtCity.Margin = new Padding(3, 2, 20, 2);
        this.txtCity.MaximumSize = new Size(500, 24);
        this.txtCity.MinimumSize = new Size(0, 24);
        this.txtCity.Name = "txtCity";
        this.txtCity.Padding = new Padding(2);
        this.txtCity.ScrollDirection = ScrollBars.None;
        this.txtCity.SelectedCharCount = 0;
        this.txtCity.SelectedCharStart = 0;
        this.txtCity.ShowBorder = false;
        this.txtCity.Size = new Size(255, 24);
        this.txtCity.TabIndex = 72;
        this.txtCity.TextAlignment = HorizontalAlignment.Left;
        //
        // lblState
        //
        lblState.AutoSize = true;
        lblState.Location = new Point(9, 141);
        lblState.Name = "lblState";
        lblState.Size = new Size(79, 13);
        lblState.TabIndex = 73;
        lblState.Text = "State:";
        //
        // txtState
        //
        this.txtState.BackColor = Color.Transparent;
        this.txtState.MaxCharacters = 64;
        this.txtState.Location = new Point(96, 135);
        this.txtState.Margin = new Padding(3, 2, 20, 2);
        this.txtState.MaximumSize = new Size(500, 24);
        this.txtState.MinimumSize = new Size(0, 24);
        this.txtState.Name = "txtState";
        this.txtState.Padding = new Padding(2);
        this.txtState.ScrollDirection = ScrollBars.None;
        this.txtState.SelectedCharCount = 0;
        this.txtState.SelectedCharStart = 0;
        this.txtState.ShowBorder = false;
        this.txtState.Size = new Size(100, 24);
        this.txtState.TabIndex = 74;
        this.txtState.TextAlignment = HorizontalAlignment.Left;
        //
        // lblPostalCode
        //
        lblPostalCode.AutoSize = true;
        lblPostalCode.Location = new Point(202, 141);
        lblPostalCode.Name = "lblPostalCode";
        lblPostalCode.Size = new Size(64, 13);
        lblPostalCode.TabIndex = 75;
        lblPostalCode.Text = "Postal Code:";
        //
        // txtPostalCode
        //
        this.txtPostalCode.BackColor = Color.Transparent;
        this.txtPostalCode.MaxCharacters = 32;
        this.txtPostalCode.Location = new Point(274, 135);
        this.txtPostalCode.Margin = new Padding(3, 2, 20, 2);
        this.txtPostalCode.MaximumSize = new Size(500, 24);
        this.txtPostalCode.MinimumSize = new Size(0, 24);
        this.txtPostalCode.Name = "txtPostalCode";
        this.txtPostalCode.Padding = new Padding(2);
        this.txtPostalCode.ScrollDirection = ScrollBars.None;
        this.txtPostalCode.SelectedCharCount = 0;
        this.txtPostalCode.SelectedCharStart = 0;
        this.txtPostalCode.ShowBorder = false;
        this.txtPostalCode.Size = new Size(77, 24);
        this.txtPostalCode.TabIndex = 76;
        this.txtPostalCode.TextAlignment = HorizontalAlignment.Left;
        //
        // lblCountry
        //
        lblCountry.AutoSize = true;
        lblCountry.Location = new Point(45, 167);
        lblCountry.Name = "lblCountry";
        lblCountry.Size = new Size(43, 13);
        lblCountry.TabIndex = 77;
        lblCountry.Text = "Country:";
        //
        // txtCountry
        //
        this.txtCountry.BackColor = Color.Transparent;
        this.txtCountry.MaxCharacters = 64;
        this.txtCountry.Location = new Point(96, 161);
        this.txtCountry.Margin = new Padding(3, 2, 20, 2);
        this.txtCountry.MaximumSize = new Size(500, 24);
        this.txtCountry.MinimumSize = new Size(0, 24);
        this.txtCountry.Name = "txtCountry";
        this.txtCountry.Padding = new Padding(2);
        this.txtCountry.ScrollDirection = ScrollBars.None;
        this.txtCountry.SelectedCharCount = 0;
        this.txtCountry.SelectedCharStart = 0;
        this.txtCountry.ShowBorder = false;
        this.txtCountry.Size = new Size(100, 24);
        this.txtCountry.TabIndex = 78;
        this.txtCountry.TextAlignment = HorizontalAlignment.Left;
        //
        // lblPhone
        //
        lblPhone.AutoSize = true;
        lblPhone.Location = new Point(50, 251);
        lblPhone.Name = "lblPhone";
        lblPhone.Size = new Size(38, 13);
        lblPhone.TabIndex = 79;
        lblPhone.Text = "Phone:";
        //
        // txtPhone
        //
        this.txtPhone.BackColor = Color.Transparent;
        this.txtPhone.MaxCharacters = 32;
        this.txtPhone.Location = new Point(96, 245);
        this.txtPhone.Margin = new Padding(3, 2, 20, 2);
        this.txtPhone.MaximumSize = new Size(500, 24);
        this.txtPhone.MinimumSize = new Size(0, 24);
        this.txtPhone.Name = "txtPhone";
        this.txtPhone.Padding = new Padding(2);
        this.txtPhone.ScrollDirection = ScrollBars.None;
        this.txtPhone.SelectedCharCount = 0;
        this.txtPhone.SelectedCharStart = 0;
        this.txtPhone.ShowBorder = false;
        this.txtPhone.Size = new Size(100, 24);
        this.txtPhone.TabIndex = 80;
        this.txtPhone.TextAlignment = HorizontalAlignment.Left;
        //
        // lblFax
        //
        lblFax.AutoSize = true;
        lblFax.Location = new Point(219, 251);
        lblFax.Name = "lblFax";
        lblFax.Size = new Size(24, 13);
        lblFax.TabIndex = 81;
        lblFax.Text = "Fax:";
        //
        // txtFax
        //
        this.txtFax.BackColor = Color.Transparent;
        this.txtFax.MaxCharacters = 32;
        this.txtFax.Location = new Point(251, 245);
        this.txtFax.Margin = new Padding(3, 2, 20, 2);
        this.txtFax.MaximumSize = new Size(500, 24);
        this.txtFax.MinimumSize = new Size(0, 24);
        this.txtFax.Name = "txtFax";
        this.txtFax.Padding = new Padding(2);
        this.txtFax.ScrollDirection = ScrollBars.None;
        this.txtFax.SelectedCharCount = 0;
        this.txtFax.SelectedCharStart = 0;
        this.txtFax.ShowBorder = false;
        this.txtFax.Size = new Size(100, 24);
        this.txtFax.TabIndex = 82;
        this.txtFax.TextAlignment = HorizontalAlignment.Left;
        //
        // lblEmail
        //
        lblEmail.AutoSize = true;
        lblEmail.Location = new Point(56, 223);
        lblEmail.Name = "lblEmail";
        lblEmail.Size = new Size(32, 13);
        lblEmail.TabIndex = 85;
        lblEmail.Text = "Email:";
        //
        // txtEmail
        //
        this.txtEmail.BackColor = Color.Transparent;
        this.txtEmail.MaxCharacters = 32;
        this.txtEmail.Location = new Point(96, 217);
        this.txtEmail.Margin = new Padding(3, 2, 20, 2);
        this.txtEmail.MaximumSize = new Size(500, 24);
        this.txtEmail.MinimumSize = new Size(0, 24);
        this.txtEmail.Name = "txtEmail";
        this.txtEmail.Padding = new Padding(2);
        this.txtEmail.ScrollDirection = ScrollBars.None;
        this.txtEmail.SelectedCharCount = 0;
        this.txtEmail.SelectedCharStart = 0;
        this.txtEmail.ShowBorder = false;
        this.txtEmail.Size = new Size(255, 24);
        this.txtEmail.TabIndex = 86;
        this.txtEmail.TextAlignment = HorizontalAlignment.Left;
        //
        // CompanyOptionsPanel
        //
        this.AutoScaleDimensions = new SizeF(6F, 13F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.AutoScroll = true;
        this.CategoryPath = "Company";
        this.Controls.Add(this.txtEmail);
        this.Controls.Add(lblEmail);
        this.Controls.Add(this.txtInitials);
        this.Controls.Add(lblInitials);
        this.Controls.Add(this.txtFax);
        this.Controls.Add(lblFax);
        this.Controls.Add(this.txtPhone);
        this.Controls.Add(lblPhone);
        this.Controls.Add(this.txtCountry);
        this.Controls.Add(lblCountry);
        this.Controls.Add(this.txtPostalCode);
        this.Controls.Add(lblPostalCode);
        this.Controls.Add(this.txtState);
        this.Controls.Add(lblState);
        this.Controls.Add(this.txtCity);
        this.Controls.Add(lblCity);
        this.Controls.Add(this.txtAddress3);
        this.Controls.Add(lblAddress3);
        this.Controls.Add(this.txtAddress2);
        this.Controls.Add(lblAddress2);
        this.Controls.Add(this.txtAddress1);
        this.Controls.Add(lblAddress1);
        this.Controls.Add(this.txtCompanyName);
        this.Controls.Add(lblCompanyName);
        this.DisplayName = "Company";
        this.Location = new Point(0, 0);
        this.Name = "CompanyOptionsPanel";
        this.Size = new Size(382, 283);
        this.Load += new EventHandler(this.frmAbout_Load);
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
