/*
 * A four-row input panel, built on TitleBarDropDown, keeps four Length values in step with four
 * LengthUserControl editors. Each editor's TextChanged handler copies its SelectedLength into the
 * matching field as the user types, while PushValuesToInputs and PullValuesFromInputs copy all
 * four in bulk. Editors are paired with fields by screen row rather than by control name, so
 * luclUserControl3 (second row) backs SecondLength and luclUserControl2 (third row) backs
 * ThirdLength. A small event-args class carrying a CustomerInfoViewModel sits alongside.
 */
#region Using Directives
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Measurements;
#endregion


public class LengthInputPanel: TitleBarDropDown
{
	#region Private Fields
	private System.ComponentModel.IContainer components;
	private System.Windows.Forms.Label lblLengthType1;
	private System.Windows.Forms.Label lblLengthType2;
	private System.Windows.Forms.Label lblLengthType3;
	private CustomCommon.Conversion.LengthUserControl luclUserControl1;
	private CustomCommon.Conversion.LengthUserControl luclUserControl2;
	private CustomCommon.Conversion.LengthUserControl luclUserControl3;
	private System.Windows.Forms.Label lblLengthType4;
	private System.Windows.Forms.Label lblLengthType5;
	private CustomCommon.Conversion.LengthUserControl luclUserControl4;
	private Length lenLengthType1;
	private Length lenLengthType2;
	private Length lenLengthType3;
	private Length lenLengthType4;

	#endregion


	#region Public Constructors

	/// <summary>
	/// Constructor.  Initialize form in the designer.
	/// </summary>
	public LengthInputPanel()
	{
		// InitializeComponent runs first so the child editors exist. The four millimetre defaults
		// below are only stored in fields; the editors do not show them until PushValuesToInputs
		// is called.
		InitializeComponent();
		FirstLength = new Length(LengthType.MilliMeter);
		SecondLength = new Length(LengthType.MilliMeter);
		ThirdLength = new Length(LengthType.MilliMeter);
		FourthLength = new Length(LengthType.MilliMeter);
		InitializeDropDown();
	}


	#endregion


	#region Public Properties
	/// <summary>
	/// First length value.
	/// </summary>
	public Length FirstLength
	{
		get { return lenLengthType1; }
		set { lenLengthType1 = value; }
	}

	/// <summary>
	/// Second length value.
	/// </summary>
	public Length SecondLength
	{
		get { return lenLengthType2; }
		set { lenLengthType2 = value; }
	}

	/// <summary>
	/// Third length value.
	/// </summary>
	public Length ThirdLength
	{
		get { return lenLengthType3; }
		set { lenLengthType3 = value; }
	}

	/// <summary>
	/// Fourth length value.
	/// </summary>
	public Length FourthLength
	{
		get { return lenLengthType4; }
		set { lenLengthType4 = value; }
	}
	
    public void PushValuesToInputs()
    {
    	// The crossed pairs follow the layout: luclUserControl3 sits at y=125 (second row) and
    	// luclUserControl2 at y=165 (third row), so each field goes to the editor on its own row.
    	luclUserControl1.SelectedLength = lenLengthType1;
    	luclUserControl4.SelectedLength = lenLengthType4;
    	luclUserControl2.SelectedLength = lenLengthType3;
    	luclUserControl3.SelectedLength = lenLengthType2;
    }

    public void PullValuesFromInputs()
    {
    	// Uses the same row pairing as PushValuesToInputs. Afterwards the fields hold whatever
    	// Length objects the editors return, replacing the ones set earlier.
    	lenLengthType2 = luclUserControl3.SelectedLength;
    	lenLengthType1 = luclUserControl1.SelectedLength;
    	lenLengthType3 = luclUserControl2.SelectedLength;
    	lenLengthType4 = luclUserControl4.SelectedLength;
    }
	#endregion
	
	#region luclUserControl1

	/// <summary>
	/// Text box value changed.
	/// </summary>
	/// <param name="sender">
	/// Evnet source
	/// </param>
	/// <param name="e">
	/// Event arguments
	/// </param>
	private void luclUserControl1_TextChanged(object sender, System.EventArgs e)
	{
		// Updates FirstLength on every edit, so callers that read the properties see typed values
		// without calling PullValuesFromInputs.
		lenLengthType1 = luclUserControl1.SelectedLength;
	}
	#endregion

	#region luclUserControl2

	/// <summary>
	/// Text box has changed.
	/// </summary>
	/// <param name="sender">
	/// Event source
	/// </param>
	/// <param name="e">
	/// Event arguments
	/// </param>
	private void luclUserControl2_TextChanged(object sender, System.EventArgs e)
	{
		// The third-row editor feeds ThirdLength, not SecondLength.
		lenLengthType3 = luclUserControl2.SelectedLength;
	}
	#endregion

	#region luclUserControl3

	/// <summary>
	/// Text box value changed.
	/// </summary>
	/// <param name="sender">
	/// Event source
	/// </param>
	/// <param name="e">
	/// Event argument
	/// </param>
	private void luclUserControl3_TextChanged(object sender, System.EventArgs e)
	{
		lenLengthType2 = luclUserControl3.SelectedLength;
	}
	#endregion
	#region luclUserControl4

	/// <summary>
	/// Text box value changed.
	/// </summary>
	/// <param name="sender">
	/// Event source
	/// </param>
	/// <param name="e">
	/// Event argument
	/// </param>
	private void luclUserControl4_TextChanged(object sender, System.EventArgs e)
	{
		lenLengthType4 = luclUserControl4.SelectedLength;
	}
	#endregion
	
	#region Dispose

	/// <summary>
	/// Clean up resources
	/// </summary>
	/// <param name="disposing">
	/// True if managed resources needs to be cleaned
	/// </param>
	protected override void Dispose(bool disposing)
	{
		// The container is disposed only on an explicit Dispose call, not during finalization. The
		// base class then releases its own resources.
		if (disposing && (components != null))
		{
			components.Dispose();
		}

		base.Dispose(disposing);
	}

	#endregion


	#region Code For Designer

	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{
		this.lblLengthType1 = new System.Windows.Forms.Label();
		this.lblLengthType2 = new System.Windows.Forms.Label();
		this.lblLengthType3 = new System.Windows.Forms.Label();
		this.luclUserControl1 = new CustomCommon.Conversion.LengthUserControl();
		this.luclUserControl2 = new CustomCommon.Conversion.LengthUserControl();
		this.luclUserControl3 = new CustomCommon.Conversion.LengthUserControl();
		this.lblLengthType4 = new System.Windows.Forms.Label();
		this.lblLengthType5 = new System.Windows.Forms.Label();
		this.luclUserControl4 = new CustomCommon.Conversion.LengthUserControl();
		this.SuspendLayout();
		// 
		// lblLengthType1
		// 
		this.lblLengthType1.AutoSize = true;
		this.lblLengthType1.Location = new System.Drawing.Point(20, 80);
		this.lblLengthType1.Name = "lblLengthType1";
		this.lblLengthType1.Size = new System.Drawing.Size(57, 13);
		this.lblLengthType1.TabIndex = 0;
		this.lblLengthType1.Text = "Full Name:";
		// 
		// lblLengthType2
		// 
		this.lblLengthType2.AutoSize = true;
		this.lblLengthType2.Location = new System.Drawing.Point(20, 125);
		this.lblLengthType2.Name = "lblLengthType2";
		this.lblLengthType2.Size = new System.Drawing.Size(30, 13);
		this.lblLengthType2.TabIndex = 1;
		this.lblLengthType2.Text = "Age";
		// 
		// lblLengthType3
		// 
		this.lblLengthType3.AutoSize = true;
		this.lblLengthType3.Location = new System.Drawing.Point(20, 165);
		this.lblLengthType3.Name = "lblLengthType3";
		this.lblLengthType3.Size = new System.Drawing.Size(24, 13);
		this.lblLengthType3.TabIndex = 2;
		this.lblLengthType3.Text = "Gender";
		// 
		// luclUserControl1
		// 
		this.luclUserControl1.BackColor = System.Drawing.Color.Transparent;
		this.luclUserControl1.Location = new System.Drawing.Point(153, 80);
		this.luclUserControl1.Margin = new System.Windows.Forms.Padding(3, 0, 20, 0);
		this.luclUserControl1.MinimumSize = new System.Drawing.Size(0, 25);
		this.luclUserControl1.Name = "luclUserControl1";
		this.luclUserControl1.Padding = new System.Windows.Forms.Padding(2);
		this.luclUserControl1.Size = new System.Drawing.Size(144, 25);
		this.luclUserControl1.TabIndex = 3;
		this.luclUserControl1.TextBoxSize = new System.Drawing.Size(54, 21);
		this.luclUserControl1.TextChanged += new System.EventHandler(this.luclUserControl1_TextChanged);
		// 
		// luclUserControl2
		// 
		this.luclUserControl2.BackColor = System.Drawing.Color.Transparent;
		this.luclUserControl2.Location = new System.Drawing.Point(153, 165);
		this.luclUserControl2.Margin = new System.Windows.Forms.Padding(3, 0, 20, 0);
		this.luclUserControl2.MinimumSize = new System.Drawing.Size(0, 25);
		this.luclUserControl2.Name = "luclUserControl2";
		this.luclUserControl2.Padding = new System.Windows.Forms.Padding(2);
		this.luclUserControl2.Size = new System.Drawing.Size(144, 25);
		this.luclUserControl2.TabIndex = 4;
		this.luclUserControl2.TextBoxSize = new System.Drawing.Size(54, 21);
		this.luclUserControl2.TextChanged += new System.EventHandler(this.luclUserControl2_TextChanged);
		// 
		// luclUserControl3
		// 
		this.luclUserControl3.BackColor = System.Drawing.Color.Transparent;
		this.luclUserControl3.Location = new System.Drawing.Point(153, 125);
		this.luclUserControl3.Margin = new System.Windows.Forms.Padding(3, 0, 20, 0);
		this.luclUserControl3.MinimumSize = new System.Drawing.Size(0, 25);
		this.luclUserControl3.Name = "luclUserControl3";
		this.luclUserControl3.Padding = new System.Windows.Forms.Padding(2);
		this.luclUserControl3.Size = new System.Drawing.Size(144, 25);
		this.luclUserControl3.TabIndex = 5;
		this.luclUserControl3.TextBoxSize = new System.Drawing.Size(54, 21);
		this.luclUserControl3.TextChanged += new System.EventHandler(this.luclUserControl3_TextChanged);
		// 
		// lblLengthType4
		// 
		this.lblLengthType4.AutoSize = true;
		this.lblLengthType4.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.lblLengthType4.Location = new System.Drawing.Point(47, 34);
		this.lblLengthType4.Name = "lblLengthType4";
		this.lblLengthType4.Size = new System.Drawing.Size(212, 26);
		this.lblLengthType4.TabIndex = 6;
		this.lblLengthType4.Text = "Full Name:";
		// 
		// lblLengthType5
		// 
		this.lblLengthType5.AutoSize = true;
		this.lblLengthType5.Location = new System.Drawing.Point(20, 205);
		this.lblLengthType5.Name = "lblLengthType5";
		this.lblLengthType5.Size = new System.Drawing.Size(87, 13);
		this.lblLengthType5.TabIndex = 9;
		this.lblLengthType5.Text = "Age";
		// 
		// luclUserControl4
		// 
		this.luclUserControl4.BackColor = System.Drawing.Color.Transparent;
		this.luclUserControl4.Location = new System.Drawing.Point(153, 205);
		this.luclUserControl4.Margin = new System.Windows.Forms.Padding(3, 0, 20, 0);
		this.luclUserControl4.MinimumSize = new System.Drawing.Size(0, 25);
		this.luclUserControl4.Name = "luclUserControl4";
		this.luclUserControl4.Padding = new System.Windows.Forms.Padding(2);
		this.luclUserControl4.Size = new System.Drawing.Size(144, 25);
		this.luclUserControl4.TabIndex = 10;
		this.luclUserControl4.TextBoxSize = new System.Drawing.Size(54, 21);
		this.luclUserControl4.TextChanged += new System.EventHandler(this.luclUserControl4_TextChanged);
		// 
		// LengthInputPanel
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.Controls.Add(this.luclUserControl4);
		this.Controls.Add(this.lblLengthType5);
		this.Controls.Add(this.lblLengthType4);
		this.Controls.Add(this.luclUserControl3);
		this.Controls.Add(this.luclUserControl2);
		this.Controls.Add(this.luclUserControl1);
		this.Controls.Add(this.lblLengthType3);
		this.Controls.Add(this.lblLengthType2);
		this.Controls.Add(this.lblLengthType1);
		this.Name = "LengthInputPanel";
		this.Size = new System.Drawing.Size(327, 286);
		this.Controls.SetChildIndex(this.lblLengthType1, 0);
		this.Controls.SetChildIndex(this.lblLengthType2, 0);
		this.Controls.SetChildIndex(this.lblLengthType3, 0);
		this.Controls.SetChildIndex(this.luclUserControl1, 0);
		this.Controls.SetChildIndex(this.luclUserControl2, 0);
		this.Controls.SetChildIndex(this.luclUserControl3, 0);
		this.Controls.SetChildIndex(this.lblLengthType4, 0);
		this.Controls.SetChildIndex(this.lblLengthType5, 0);
		this.Controls.SetChildIndex(this.luclUserControl4, 0);
		this.ResumeLayout(false);
		this.PerformLayout();
		
	}

	#endregion
    
}
/// <summary>
/// Carries one CustomerInfoViewModel, set at construction and exposed read-only through Value.
/// </summary>
public class LengthValueEventArgs : System.EventArgs
{
    private CustomerInfoViewModel value;
    public LengthValueEventArgs(CustomerInfoViewModel value)
    {
        this.value = value;
    }
    public CustomerInfoViewModel Value
    {
        get { return value; }
    }
    
}
