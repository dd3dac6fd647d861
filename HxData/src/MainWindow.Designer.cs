using System;
using System.Collections.Generic;
using System.Windows.Forms;

using CustomForms;
using IxdeTec;
using MelnoNia;
using HxSizing.Properties;
using MiscUtility;

public partial class MainWindow : StdMainForm
{
	private void OnCountKeyDown(object sender, KeyEventArgs e)
	{
		if (e.KeyCode != Keys.Return)
		{
			return;
		}
		this.goButton.PerformClick();
	}

	private void OpenSelectedProduct(object sender, EventArgs e)
	{
		int num;
		Form[] mdiChildren;
		RecallSettings settings;
		RecallVersionHolder selected = this.productBox.SelectedItem as RecallVersionHolder;
		this.isClosing2 = false;
		if (int.TryParse(this.countBox.Text, out num) && selected != null)
		{
			settings = new RecallSettings(num, selected.Version, false);
			if (this.MdiChildren.Length > 0)
			{
				mdiChildren = this.MdiChildren;
				for (int i = 0; i < mdiChildren.Length; i++)
				{
					Form child = mdiChildren[i];
					if (settings.Version == RecallVersion.ConductorIII || settings.Version == RecallVersion.ConductorII)
					{
						if (child is ModelSelectionForm)
						{
							child.BringToFront();
							break;
						}
					}
					else if (settings.Version == RecallVersion.ConductorIIPlatecoil && child is PlatecoilForm)
					{
						child.BringToFront();
						break;
					}
				}
			}
			this.RunInputCalculation(settings, true);
			return;
		}
		MessageBox.Show(Resources.ErrorBadTemplate, Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Hand);
	}

	private void OnProductSelectionChanged(object sender, EventArgs e)
	{
		this.PopulateCountOptions();
	}

	private void PopulateCountOptions()
	{
		RecallVersionHolder selected = this.productBox.SelectedItem as RecallVersionHolder;
		if (selected == null)
		{
			return;
		}
		this.countBox.Items.Clear();
		if (selected.Version == RecallVersion.ConductorIIPlatecoil)
		{
			this.countBox.Items.AddRange(AppSettings.ConductorIIIItems);
			return;
		}
		if (selected.Version == RecallVersion.ConductorII)
		{
			this.countBox.Items.AddRange(AppSettings.ConductorIIItems);
			return;
		}
		this.countBox.Items.AddRange(AppSettings.DefaultItems);
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && this.components != null)
		{
			this.components.Dispose();
		}
		base.Dispose(disposing);
	}
}
