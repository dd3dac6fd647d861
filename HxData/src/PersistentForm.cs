/*
 * A form built on PersistStateForm with a fixed client size, an icon taken from its resources, and
 * a preset name and title.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using IxdeTec.Properties;
using Microsoft.Win32;
using CustomForms;

public class PersistentForm : PersistStateForm
{
	private IContainer components;

	#region Constructor, Cleanup, & Loading
	public PersistentForm()
	{
		InitializeComponent();
	}

	protected override void Dispose(bool disposing)
	{
		// Clean up any resources being used.
		if (disposing)
		{
			if (components != null)
			{
				components.Dispose();
			}
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Properties are set while layout is suspended. ResumeLayout(false) then resumes layout
	/// without forcing an immediate pass.
	/// </summary>
	private void InitializeComponent()
	{
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PersistentForm));
		this.SuspendLayout();
		// 
		// PersistentForm
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.ClientSize = new System.Drawing.Size(292, 266);
		this.Icon = ((System.Drawing.Icon)(resources.GetObject("Icon")));
		this.Name = "InstrumentSetupForm";
		this.Text = "Revision History";
		this.ResumeLayout(false);
	}

	#endregion
}
