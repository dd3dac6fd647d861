using System;
using Measurements.UnitSystems;
using System.Windows.Forms;
using Measurements;

partial class AdvancedPanel
{


    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.customRadioButton = new System.Windows.Forms.RadioButton();
        this.metricRadioButton = new System.Windows.Forms.RadioButton();
        this.usRadioButton = new System.Windows.Forms.RadioButton();
        this.unitSystemEditor = new UnitSystemEditor();
        this.presetPanel = new System.Windows.Forms.Panel();
        this.metricPresetButton = new System.Windows.Forms.Button();
        this.presetLabel = new System.Windows.Forms.Label();
        this.usPresetButton = new System.Windows.Forms.Button();
        this.siRadioButton = new System.Windows.Forms.RadioButton();
        this.siPresetButton = new System.Windows.Forms.Button();
        this.topPanel = new System.Windows.Forms.Panel();
        this.bottomPanel = new System.Windows.Forms.Panel();
        this.saveButton = new System.Windows.Forms.Button();
        this.loadButton = new System.Windows.Forms.Button();
        this.presetPanel.SuspendLayout();
        this.topPanel.SuspendLayout();
        this.bottomPanel.SuspendLayout();
        this.SuspendLayout();
        // 
        // radioButton1
        // 
        this.customRadioButton.AutoSize = true;
        this.customRadioButton.Location = new System.Drawing.Point(200, 7);
        this.customRadioButton.Name = "radioButton1";
        this.customRadioButton.Size = new System.Drawing.Size(60, 17);
        this.customRadioButton.TabIndex = 2;
        this.customRadioButton.Text = "Load...";
        this.customRadioButton.UseVisualStyleBackColor = true;
        this.customRadioButton.CheckedChanged += new System.EventHandler(this.UnitSystemRadioButton_CheckedChanged);
        // 
        // radioButton2
        // 
        this.metricRadioButton.AutoSize = true;
        this.metricRadioButton.Location = new System.Drawing.Point(3, 7);
        this.metricRadioButton.Name = "radioButton2";
        this.metricRadioButton.Size = new System.Drawing.Size(54, 17);
        this.metricRadioButton.TabIndex = 1;
        this.metricRadioButton.Text = "Metric";
        this.metricRadioButton.UseVisualStyleBackColor = true;
        this.metricRadioButton.CheckedChanged += new System.EventHandler(this.UnitSystemRadioButton_CheckedChanged);
        // 
        // radioButton3
        // 
        this.usRadioButton.AutoSize = true;
        this.usRadioButton.Checked = true;
        this.usRadioButton.Location = new System.Drawing.Point(97, 7);
        this.usRadioButton.Name = "radioButton3";
        this.usRadioButton.Size = new System.Drawing.Size(40, 17);
        this.usRadioButton.TabIndex = 0;
        this.usRadioButton.TabStop = true;
        this.usRadioButton.Text = "US";
        this.usRadioButton.UseVisualStyleBackColor = true;
        this.usRadioButton.CheckedChanged += new System.EventHandler(this.UnitSystemRadioButton_CheckedChanged);
        // 
        // unitSystem1
        // 
        this.unitSystemEditor.Dock = System.Windows.Forms.DockStyle.Fill;
        this.unitSystemEditor.Enabled = false;
        this.unitSystemEditor.Location = new System.Drawing.Point(0, 62);
        this.unitSystemEditor.Name = "unitSystem1";
        this.unitSystemEditor.Size = new System.Drawing.Size(356, 357);
        this.unitSystemEditor.TabIndex = 73;
        // 
        // panel2
        // 
        this.presetPanel.BackColor = System.Drawing.Color.Transparent;
        this.presetPanel.Controls.Add(this.siPresetButton);
        this.presetPanel.Controls.Add(this.presetLabel);
        this.presetPanel.Controls.Add(this.usPresetButton);
        this.presetPanel.Dock = System.Windows.Forms.DockStyle.Top;
        this.presetPanel.Enabled = false;
        this.presetPanel.Location = new System.Drawing.Point(0, 30);
        this.presetPanel.Name = "panel2";
        this.presetPanel.Size = new System.Drawing.Size(356, 32);
        this.presetPanel.TabIndex = 74;
        // 
        // button4
        // 
        this.metricPresetButton.Location = new System.Drawing.Point(297, 5);
        this.metricPresetButton.Name = "button4";
        this.metricPresetButton.Size = new System.Drawing.Size(45, 22);
        this.metricPresetButton.TabIndex = 2;
        this.metricPresetButton.Text = "Edit";
        this.metricPresetButton.UseVisualStyleBackColor = true;
        this.metricPresetButton.Click += new System.EventHandler(this.MetricPresetButton_Click);
        // 
        // label1
        // 
        this.presetLabel.AutoSize = true;
        this.presetLabel.Location = new System.Drawing.Point(56, 11);
        this.presetLabel.Name = "label1";
        this.presetLabel.Size = new System.Drawing.Size(143, 13);
        this.presetLabel.TabIndex = 1;
        this.presetLabel.Text = "Saved Custom Unit System...";
        // 
        // button1
        // 
        this.usPresetButton.Location = new System.Drawing.Point(205, 6);
        this.usPresetButton.Name = "button1";
        this.usPresetButton.Size = new System.Drawing.Size(45, 22);
        this.usPresetButton.TabIndex = 0;
        this.usPresetButton.Text = "U.S.";
        this.usPresetButton.UseVisualStyleBackColor = true;
        this.usPresetButton.Click += new System.EventHandler(this.UsPresetButton_Click);
        // 
        // radioButton4
        // 
        this.siRadioButton.AutoSize = true;
        this.siRadioButton.Location = new System.Drawing.Point(151, 7);
        this.siRadioButton.Name = "radioButton4";
        this.siRadioButton.Size = new System.Drawing.Size(35, 17);
        this.siRadioButton.TabIndex = 3;
        this.siRadioButton.Text = "SI";
        this.siRadioButton.UseVisualStyleBackColor = true;
        // 
        // button3
        // 
        this.siPresetButton.Location = new System.Drawing.Point(256, 6);
        this.siPresetButton.Name = "button3";
        this.siPresetButton.Size = new System.Drawing.Size(45, 22);
        this.siPresetButton.TabIndex = 3;
        this.siPresetButton.Text = "Metric";
        this.siPresetButton.UseVisualStyleBackColor = true;
        this.siPresetButton.Click += new System.EventHandler(this.SiPresetButton_Click);
        // 
        // panel1
        // 
        this.topPanel.Controls.Add(this.usRadioButton);
        this.topPanel.Controls.Add(this.metricPresetButton);
        this.topPanel.Controls.Add(this.siRadioButton);
        this.topPanel.Controls.Add(this.customRadioButton);
        this.topPanel.Controls.Add(this.metricRadioButton);
        this.topPanel.Dock = System.Windows.Forms.DockStyle.Top;
        this.topPanel.Location = new System.Drawing.Point(0, 0);
        this.topPanel.Name = "panel1";
        this.topPanel.Size = new System.Drawing.Size(356, 30);
        this.topPanel.TabIndex = 4;
        // 
        // panel3
        // 
        this.bottomPanel.BackColor = System.Drawing.Color.Transparent;
        this.bottomPanel.Controls.Add(this.saveButton);
        this.bottomPanel.Controls.Add(this.loadButton);
        this.bottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.bottomPanel.Enabled = false;
        this.bottomPanel.Location = new System.Drawing.Point(0, 419);
        this.bottomPanel.Name = "panel3";
        this.bottomPanel.Size = new System.Drawing.Size(356, 32);
        this.bottomPanel.TabIndex = 79;
        // 
        // button5
        // 
        this.saveButton.Location = new System.Drawing.Point(111, 5);
        this.saveButton.Name = "button5";
        this.saveButton.Size = new System.Drawing.Size(96, 23);
        this.saveButton.TabIndex = 0;
        this.saveButton.Text = "Save...";
        this.saveButton.UseVisualStyleBackColor = true;
        this.saveButton.Click += new System.EventHandler(this.SaveButton_Click);
        // 
        // button2
        // 
        this.loadButton.Location = new System.Drawing.Point(12, 5);
        this.loadButton.Name = "button2";
        this.loadButton.Size = new System.Drawing.Size(93, 23);
        this.loadButton.TabIndex = 0;
        this.loadButton.Text = "Load Instead...";
        this.loadButton.UseVisualStyleBackColor = true;
        this.loadButton.Click += new System.EventHandler(this.LoadButton_Click);
        // 
        // AdvancedPanel
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.CategoryPath = "Unit System";
        this.Controls.Add(this.unitSystemEditor);
        this.Controls.Add(this.bottomPanel);
        this.Controls.Add(this.presetPanel);
        this.Controls.Add(this.topPanel);
        this.DisplayName = "Custom Input Unit System";
        this.Location = new System.Drawing.Point(0, 0);
        this.Name = "AdvancedPanel";
        this.Size = new System.Drawing.Size(356, 451);
        Load += new System.EventHandler(this.Panel_Load);
        this.presetPanel.ResumeLayout(false);
        this.presetPanel.PerformLayout();
        this.topPanel.ResumeLayout(false);
        this.topPanel.PerformLayout();
        this.bottomPanel.ResumeLayout(false);
        this.ResumeLayout(false);
    }

    #endregion

    private System.Windows.Forms.RadioButton customRadioButton;
    private System.Windows.Forms.RadioButton metricRadioButton;
    private System.Windows.Forms.RadioButton usRadioButton;
    private UnitSystemEditor unitSystemEditor;
    private System.Windows.Forms.Panel presetPanel;
    private System.Windows.Forms.Button metricPresetButton;
    private System.Windows.Forms.Label presetLabel;
    private System.Windows.Forms.Button usPresetButton;
    private System.Windows.Forms.RadioButton siRadioButton;
    private System.Windows.Forms.Button siPresetButton;
    private System.Windows.Forms.Panel topPanel;
    private System.Windows.Forms.Panel bottomPanel;
    private System.Windows.Forms.Button saveButton;
    private System.Windows.Forms.Button loadButton;
}
