using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

partial class ChoiceDialog {
	private ComboBox cboProfile;
	private Label lblProfile;
	private Button btnOK;
	private Container components;
	private Button btnCancel;

	protected override void Dispose(bool disposing) {
		if (disposing && components != null) {
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent() {
		cboProfile = new ComboBox();
		lblProfile = new Label();
		btnOK = new Button();
		btnCancel = new Button();
		SuspendLayout();
		//
		// cboProfile
		//
		cboProfile.Items.AddRange(new object[] { StringTable.Get(100944), StringTable.Get(100956) });
		cboProfile.Location = new Point(40, 38);
		cboProfile.Name = StringTable.Get(100966);
		cboProfile.Size = new Size(121, 21);
		cboProfile.TabIndex = 0;
		//
		// lblProfile
		//
		lblProfile.Font = new Font(StringTable.Get(2913), 9.75f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
		lblProfile.Location = new Point(184, 40);
		lblProfile.Name = StringTable.Get(100976);
		lblProfile.Size = new Size(88, 16);
		lblProfile.TabIndex = 0;
		lblProfile.Text = StringTable.Get(100990);
		//
		// btnOK
		//
		btnOK.Location = new Point(40, 88);
		btnOK.Name = StringTable.Get(100999);
		btnOK.Size = new Size(48, 23);
		btnOK.TabIndex = 1;
		btnOK.Text = StringTable.Get(22986);
		//
		// btnCancel
		//
		btnCancel.Location = new Point(136, 88);
		btnCancel.Name = StringTable.Get(101012);
		btnCancel.TabIndex = 2;
		btnCancel.Text = StringTable.Get(35860);
		//
		// ChoiceDialog
		//
		AutoScaleBaseSize = new Size(5, 13);
		ClientSize = new Size(304, 138);
		Controls.Add(btnCancel);
		Controls.Add(btnOK);
		Controls.Add(lblProfile);
		Controls.Add(cboProfile);
		Name = StringTable.Get(101029);
		Text = StringTable.Get(101041);
		ResumeLayout(false);
	}
}
