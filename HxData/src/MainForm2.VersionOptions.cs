public partial class MainForm2 : CustomForms.StdMainForm
{


	///<summary>
	///Clean up any resources being used.
	///</summary>

	protected override void Dispose(bool disposing)
	{
		if ((disposing && components != null))
		{
			components.Dispose();
		}

		base.Dispose(disposing);
	}

	private void HandleVersionChanged(object sender, System.EventArgs e)
	{
		RefreshOptions();
	}

	private void RefreshOptions()
	{
		RecallVersionHolder selected;

		selected = regionComboBox.SelectedItem as RecallVersionHolder;

		// With no selection, or an item that is not a RecallVersionHolder, the current options are
		// left unchanged.
		if (selected == null)
		{
			return;
		}

		// Clearing first keeps the previous version's options from piling up with the new ones.
		optionsBox.Items.Clear();

		// Two Conductor versions have their own option lists, and every other version gets the
		// defaults.
		if (selected.Version == IxdeTec.RecallVersion.ConductorIIPlatecoil)
		{
			optionsBox.Items.AddRange(AppSettings2.PlatecoilOptions);
		}
		else if (selected.Version == IxdeTec.RecallVersion.ConductorII)
		{
			optionsBox.Items.AddRange(AppSettings2.ConductorIIOptions);
		}
		else
		{
			optionsBox.Items.AddRange(AppSettings2.DefaultOptions);
		}

	}

}
