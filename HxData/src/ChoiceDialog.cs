/*
 * Lets the user pick one entry from a two-item combo box: SelectOption can preselect an entry
 * before the form loads, and OK copies the combo's text into SelectedOption while both buttons set
 * the form's DialogResult.
 */
using System;
using System.Windows.Forms;

// ReSharper disable LocalizableElement

public partial class ChoiceDialog : Form {
	public string SelectedOption = "";

	static ChoiceDialog() {
		CachedAssemblyResolver.RegisterResolver();
	}

	public ChoiceDialog() {
		InitializeComponent();

		Load += OnLoad;
		btnOK.Click += OnClickOK;

		btnCancel.DialogResult = DialogResult.Cancel;
		btnOK.DialogResult = DialogResult.OK;
	}

	private void OnLoad(object sender, EventArgs eventArgs) {
		// If SelectOption was never called or got a string not in the list, IndexOf leaves -1, so
		// the first item is used.
		if (cboProfile.SelectedIndex < 0)
			cboProfile.SelectedIndex = 0;
	}

	public void SelectOption(string sProf) {
		// Kept even when sProf is not in the list, until OK overwrites it.
		SelectedOption = sProf;
		cboProfile.SelectedIndex = cboProfile.Items.IndexOf(sProf);
	}

	private void OnClickOK(object sender, EventArgs eventArgs) {
		SelectedOption = cboProfile.Text;
	}
}
