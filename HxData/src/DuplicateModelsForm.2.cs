// ReSharper disable once CheckNamespace
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using CustomForms;
using HxData.Model;
using IxdeTec.LiteWeight.Serialize;

/// <summary>
/// Lets the user check which duplicate model combinations to keep, and saves the checked ones as
/// XML. DuplicatedModels must be set before the form loads, because OnLoad binds it to the list
/// box. On OK, each checked item is paired with its model control for a fixed production location,
/// then serialized, passed through DisplayLabel.ResolveText and written to a file the user chooses.
/// </summary>
public class DuplicateModelsForm : CustomInputForm {
	private System.ComponentModel.IContainer components;
	private ModelListBox duplicatedModelView;
	private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
	private System.Windows.Forms.Label instructionLabel;
	private List<DuplicateModelComb> _duplicatedModels;

	public DuplicateModelsForm() {
		this.InitializeComponent();
	}

	protected override void Dispose(bool disposing) {
		if (disposing && (this.components != null)) {
			this.components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent() {
		var resources = new System.ComponentModel.ComponentResourceManager(typeof(DuplicateModelsForm));
		this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
		this.duplicatedModelView = new ModelListBox();
		this.instructionLabel = new System.Windows.Forms.Label();
		this.buttonPanel.SuspendLayout();
		this.tableLayoutPanel.SuspendLayout();
		this.SuspendLayout();
		// 
		// okActiveButton
		// 
		this.okActiveButton.Location = new System.Drawing.Point(92, 9);
		this.okActiveButton.Text = "OK";
		this.okActiveButton.Click += new System.EventHandler(this.OkActiveButton_Click);
		// 
		// cancelActiveButton
		// 
		this.cancelActiveButton.Location = new System.Drawing.Point(170, 9);
		this.cancelActiveButton.Text = "Cancel";
		this.cancelActiveButton.Click += new System.EventHandler(this.CancelActiveButton_Click);
		// 
		// applyActiveButton
		// 
		this.applyActiveButton.Location = new System.Drawing.Point(153, 14);
		// 
		// buttonPanel
		// 
		this.buttonPanel.Location = new System.Drawing.Point(0, 193);
		this.buttonPanel.Size = new System.Drawing.Size(248, 41);
		// 
		// tableLayoutPanel
		// 
		this.tableLayoutPanel.ColumnCount = 2;
		this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
		this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
		this.tableLayoutPanel.Controls.Add(this.duplicatedModelView, 0, 0);
		this.tableLayoutPanel.Controls.Add(this.instructionLabel, 0, 0);
		this.tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
		this.tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
		this.tableLayoutPanel.Name = "tableLayoutPanel";
		this.tableLayoutPanel.RowCount = 1;
		this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
		this.tableLayoutPanel.Size = new System.Drawing.Size(248, 193);
		this.tableLayoutPanel.TabIndex = 3;
		// 
		// duplicatedModelView
		// 
		this.duplicatedModelView.Dock = System.Windows.Forms.DockStyle.Fill;
		this.duplicatedModelView.FormattingEnabled = true;
		this.duplicatedModelView.Location = new System.Drawing.Point(93, 3);
		this.duplicatedModelView.Name = "duplicatedModelView";
		this.duplicatedModelView.Size = new System.Drawing.Size(152, 187);
		this.duplicatedModelView.TabIndex = 2;
		// 
		// label1
		// 
		this.instructionLabel.Location = new System.Drawing.Point(3, 0);
		this.instructionLabel.Name = "label1";
		this.instructionLabel.Size = new System.Drawing.Size(84, 157);
		this.instructionLabel.TabIndex = 3;
		this.instructionLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( System.Byte )(0));
		this.instructionLabel.Text = "Multiple SINTFs map to the following controls.  Please select which SINTFs should be used.";
		// 
		// DuplicatedModels
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.ClientSize = new System.Drawing.Size(248, 234);
		this.Controls.Add(this.tableLayoutPanel);
		this.Icon = ( (System.Drawing.Icon)( resources.GetObject("F1") ) );
		this.Name = "DuplicatedModels";
		this.ShowApply = false;
		this.Text = "Duplicated Models";
		this.Controls.SetChildIndex(this.buttonPanel, 0);
		this.Controls.SetChildIndex(this.tableLayoutPanel, 0);
		this.buttonPanel.ResumeLayout(false);
		this.tableLayoutPanel.ResumeLayout(false);
		this.ResumeLayout(false);
	}

	public List<DuplicateModelComb> DuplicatedModels {
		get { return _duplicatedModels; }
		set { _duplicatedModels = value; }
	}

	/// <summary>
	/// The list is bound only here, so assigning DuplicatedModels after the form has loaded does
	/// not refresh the view.
	/// </summary>
	protected override void OnLoad(EventArgs e) {
		duplicatedModelView.DataSource = DuplicatedModels;
		base.OnLoad(e);
	}

	private void OkActiveButton_Click(Object sender, EventArgs e) {
		var models = new List<IxdeTec.LiteWeight.Serialize.ModelComb>();
		foreach (var comb in duplicatedModelView.CheckedItems<DuplicateModelComb>()) {
			models.Add(new IxdeTec.LiteWeight.Serialize.ModelComb(comb, comb.Model.GetModelControl(ProductionLocations.WichitaFalls)));
		}
		var save = new SaveFileDialog();
		try {
			save.AddExtension = true;
			save.DefaultExt = ".xml";
			save.Filter = "Xmls|*.xml|All files (*.*)|*.*";
			save.OverwritePrompt = true;
			save.Title = "Save Consolidated Models As";
			// Nothing is saved if the dialog is cancelled or returns an empty file name.
			if (save.ShowDialog() == System.Windows.Forms.DialogResult.OK && save.FileName.Length > 0) {
				// The XML is built in memory first so that DisplayLabel.ResolveText can process
				// the whole text before the target file is created or overwritten.
				using (var stringWriter = new StringWriter()) {
					var serializer = new XmlSerializer(typeof(List<IxdeTec.LiteWeight.Serialize.ModelComb>));
					serializer.Serialize(stringWriter, models);
					using (var stream = new StreamWriter(System.IO.File.Create(save.FileName))) {
						stream.Write(DisplayLabel.ResolveText(stringWriter.ToString()));
					}
				}
			}
		} finally {
			if (save != null) {
				save.Dispose();
			}
		}
	}

	private void CancelActiveButton_Click(Object sender, EventArgs e) {
		this.Close();
	}
}
