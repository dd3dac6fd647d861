/*
 * Shows lists of text rows in a read-only, headerless grid that fills the dialog. The list
 * constructor picks a layout from its flags: three columns for mixing warnings or four for silo
 * data. Each layout starts with two blank rows and bolds section heading rows. The parameterless
 * constructor leaves the grid empty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using HxData.Model;
using Temperature = Measurements.Temperature;


public class DataGridDialog : System.Windows.Forms.Form
{
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Button closeButton;
    private System.Windows.Forms.DataGridView dataGridView1;

    public DataGridDialog()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Each inner list becomes one row with its strings in column order, so no inner list may hold
    /// more strings than the layout has columns. With both layout flags false the grid stays empty.
    /// </summary>
    public DataGridDialog(List<List<string>> displayList, bool showUsedConstraints, bool showSiloData, bool isMixingWarning)
    {
        InitializeComponent();
        this.Size = new System.Drawing.Size(750, 750);
        if (isMixingWarning == true)
        {
            this.dataGridView1.ColumnCount = 3;
            this.dataGridView1.Columns[2].Width = 120;
            this.dataGridView1.Columns[0].Width = 200;
            this.dataGridView1.Columns[1].Width = 120;
            // Two blank rows go above the data, and n is reassigned to each new row's index so
            // that cells are written to the row just added.
            int n = this.dataGridView1.Rows.Add();
            n = this.dataGridView1.Rows.Add();
            foreach (List<string> str in displayList)
            {
                n = this.dataGridView1.Rows.Add();
                for (int i = 0; i < str.Count(); i++)
                {
                    dataGridView1.Rows[n].Cells[i].Value = str[i];
                    // A row is bolded when any of its cells contains one of the heading markers
                    // or, after trimming, equals one; e.g. a cell " TUBE SIDE " trims to TUBE SIDE
                    // and matches.
                    if (str[i].Contains("Liquid Solver") || (str[i].Contains(StringTable.GetText2(12377))) || (str[i].Contains("SOLUTION")) || (str[i].Contains(StringTable.GetText2(12407))) || (str[i].Trim() == "TUBE SIDE") || (str[i].Trim() == "SHELL SIDE") || (str[i].Trim() == "NOZZLES"))
                    {
                        // The style is set on the whole row, so one matching cell bolds every cell
                        // of that row.
                        dataGridView1.Rows[n].DefaultCellStyle = new DataGridViewCellStyle { Font = new Font(dataGridView1.Font, FontStyle.Bold) };
                    }
                }
            }

            // The column is removed after filling, so its values go with it and the later columns
            // shift left.
            if (showUsedConstraints == false)
            {
                dataGridView1.Columns.Remove(dataGridView1.Columns[1]);
            }
        }

        if (showSiloData == true)
        {
            this.dataGridView1.ColumnCount = 4;
            this.dataGridView1.Columns[2].Width = 120;
            this.dataGridView1.Columns[3].Width = 120;
            this.dataGridView1.Columns[1].Width = 300;
            this.dataGridView1.Columns[0].Width = 120;
            int m = this.dataGridView1.Rows.Add();
            m = this.dataGridView1.Rows.Add();
            foreach (List<string> str in displayList)
            {
                m = this.dataGridView1.Rows.Add();
                for (int i = 0; i < str.Count(); i++)
                {
                    dataGridView1.Rows[m].Cells[i].Value = str[i];
                    if (str[i].Contains("Liquid Solver") || (str[i].Contains("Liquid Configuration")) || (str[i].Contains("SOLUTION")) || (str[i].Contains(StringTable.GetText2(12407))) || (str[i].Trim() == "TUBE SIDE") || (str[i].Trim() == "SHELL SIDE") || (str[i].Trim() == "NOZZLES"))
                    {
                        dataGridView1.Rows[m].DefaultCellStyle = new DataGridViewCellStyle { Font = new Font(dataGridView1.Font, FontStyle.Bold) };
                    }
                }

            }

            // In this layout the third column is the one removed rather than the second.
            if (showUsedConstraints == false)
            {
                dataGridView1.Columns.Remove(dataGridView1.Columns[2]);
            }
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

    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DataGridDialog));
        this.closeButton = new System.Windows.Forms.Button();
        this.dataGridView1 = new System.Windows.Forms.DataGridView();
        ((System.ComponentModel.ISupportInitialize)this.dataGridView1).BeginInit();
        this.SuspendLayout();
        // 
        // closeButton
        // 
        this.closeButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
        this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.closeButton.Location = new System.Drawing.Point(357, 667);
        this.closeButton.Name = StringTable.GetText2(5872);
        this.closeButton.Size = new System.Drawing.Size(75, 23);
        this.closeButton.TabIndex = 25;
        this.closeButton.Text = StringTable.GetText2(4528);
        // 
        // dataGridView1
        // 
        this.dataGridView1.AllowUserToAddRows = false;
        this.dataGridView1.AllowUserToDeleteRows = false;
        this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        this.dataGridView1.ColumnHeadersVisible = false;
        this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
        this.dataGridView1.Location = new System.Drawing.Point(0, 0);
        this.dataGridView1.Name = StringTable.GetText2(12460);
        this.dataGridView1.ReadOnly = true;
        this.dataGridView1.Size = new System.Drawing.Size(487, 702);
        this.dataGridView1.TabIndex = 26;
        // 
        // DataGridDialog
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.AutoSize = true;
        this.ClientSize = new System.Drawing.Size(487, 702);
        this.Controls.Add(this.closeButton);
        this.Controls.Add(this.dataGridView1);
        this.Icon = (System.Drawing.Icon)resources.GetObject(StringTable.GetText2(8944));
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = StringTable.GetText2(12482);
        this.Text = StringTable.GetText2(12496);
        ((System.ComponentModel.ISupportInitialize)this.dataGridView1).EndInit();
        this.ResumeLayout(false);
    }
}
