/*
 * Links a temperature box and a pressure box so that editing either one recomputes the other. On
 * load, both controls take default units from the assigned UnitSystem, and every text or unit
 * change goes to UnitType_Changed. That handler converts the edited measure and writes the result
 * into the opposite control while that control's events are detached. Temperature becomes pressure
 * through a pair of Fahrenheit polynomials, and pressure becomes temperature through a polynomial
 * in the logarithm of psi.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Measurements;
using CustomCommon.Conversion;
using Measurements.UnitSystems;
using CustomForms;

/// <summary>
/// Allows the user to enter a temperature or a pressure and determines the other from
/// molten salt vapor pressure curves.
/// </summary>
public class ConversionInputForm : CustomInputForm
{
	#region Variables

	#region Classes
	private System.ComponentModel.IContainer components;
	private PressureUserControl pressureUserControl;
	private TemperatureUserControl temperatureUserControl;
	private Label label1;
	private Label label2;
	#endregion

	#region Variables
	/// <summary>
	/// Supplies default units at load; it is null until SelectedUnitSystem is assigned, and Load
	/// dereferences it.
	/// </summary>
	private UnitSystem unitSystem;
	/// <summary>
	/// Twelve coefficients of an eleventh-degree polynomial in degrees Fahrenheit, where entry i
	/// multiplies x to the power i; TempToPressure uses this set below 340.
	/// </summary>
	double[] highTempSalt = new double[]{1.814411122E-45,-0.004076960956,0.002756181635,-0.0002366311547,1.125459571E-05,-3.25413954E-07,6.240016928E-09,-7.92505011E-11,6.632004305E-13,-3.622255346E-15,1.211646975E-17,-1.80249207E-20};
	/// <summary>
	/// Same layout as highTempSalt, but TempToPressure uses this set at 340 and above.
	/// </summary>
	double[] lowTempSalt = new double[]{-7.165320361E+01,2.095507187e+00,-1.923197759e-02,1.050795118e-04,-3.427973908e-07,7.235196374e-10,-1.030737164e-12,1.011499215e-15,-6.811208793e-19,3.211249396e-22,-9.629537828e-26,5.90431134e-30};
	#endregion
	#endregion

	#region Constructors
	static ConversionInputForm()
	{
		// Runs once for the type, before the first instance is built, so the resolver is
		// registered before any constructor or designer code runs.
		CachedAssemblyResolver.RegisterResolver();
	}

	public ConversionInputForm()
	{
		//
		// Required for Windows Forms Designer support
		//
		InitializeComponent();
	}
	#endregion

	#region Methods
	private void TemperaturePressureForm_Load(object sender, System.EventArgs e)
	{
		temperatureUserControl.SelectedTemperatureType = unitSystem.DefaultTemperature;
		pressureUserControl.SelectedPressureType = unitSystem.DefaultPressuresGauge;

		// Both text edits and unit selections trigger a recompute, so changing only the unit also
		// refreshes the other box.
		temperatureUserControl.TextChanged += new EventHandler(UnitType_Changed);
		pressureUserControl.TextChanged += new EventHandler(UnitType_Changed);
		temperatureUserControl.SelectedIndexChanged += new EventHandler(UnitType_Changed);
		pressureUserControl.SelectedIndexChanged += new EventHandler(UnitType_Changed);
	}

	private void UnitType_Changed(object sender, System.EventArgs e)
	{
		MeasurementUserControl muc = sender as MeasurementUserControl;

		// The target control's handlers are detached while its Value is written; otherwise the
		// write would raise its events and convert back into the box being edited, bouncing
		// between the two.
		if(muc is TemperatureUserControl)
		{
			pressureUserControl.TextChanged -= new System.EventHandler(UnitType_Changed);
			pressureUserControl.SelectedIndexChanged -= new System.EventHandler(UnitType_Changed);
			pressureUserControl.Value = TempToPressure(muc.SelectedMeasure as Temperature).Convert(pressureUserControl.SelectedPressureType);

			double temp = pressureUserControl.Value;
			// A zero result is shown as an empty box instead of 0.
			if(temp.Equals(0.0))
				pressureUserControl.Text = string.Empty;

			pressureUserControl.TextChanged += new System.EventHandler(UnitType_Changed);
			pressureUserControl.SelectedIndexChanged += new System.EventHandler(UnitType_Changed);
		}
		else if(muc is PressureUserControl)
		{
			temperatureUserControl.TextChanged -= new System.EventHandler(UnitType_Changed);
			temperatureUserControl.SelectedIndexChanged -= new System.EventHandler(UnitType_Changed);
			temperatureUserControl.Value = PressureToTemp(muc.SelectedMeasure as Pressure).Convert(temperatureUserControl.SelectedTemperatureType);

			double temp = temperatureUserControl.Value;
			// A result equal to Temperature.OpenValue is shown as an empty box.
			if(temp.Equals(Temperature.OpenValue))
				temperatureUserControl.Text = string.Empty;

			temperatureUserControl.SelectedIndexChanged += new System.EventHandler(UnitType_Changed);
			temperatureUserControl.TextChanged += new System.EventHandler(UnitType_Changed);
		}
	}

	private Pressure TempToPressure(Temperature t)
	{
		Application.DoEvents();

		// An empty temperature box returns a new gauge-psi Pressure without evaluating either
		// polynomial.
		if(temperatureUserControl.Text.Equals(string.Empty))
			return new Pressure(PressureType.PoundPerSquareInchGauge);

		double temp = 0;

		double x = t.Convert(TemperatureType.Fahrenheit);

		// The boundary value belongs to the lowTempSalt set: x = 340 takes this branch, and 339.9
		// takes the other.
		if(x >= 340)
		{
			temp = lowTempSalt[0] + lowTempSalt[1]*x + lowTempSalt[2]*x*x + lowTempSalt[3]*
				Math.Pow(x, 3) + lowTempSalt[4]*Math.Pow(x, 4) + lowTempSalt[5]*Math.Pow(x, 5)
				+ lowTempSalt[6]*Math.Pow(x, 6) + lowTempSalt[7]*Math.Pow(x, 7) + lowTempSalt[8]*
				Math.Pow(x, 8) + lowTempSalt[9]*Math.Pow(x, 9) + lowTempSalt[10]*Math.Pow(x, 10)
				+ lowTempSalt[11]*Math.Pow(x, 11);
		}
		else
		{
			temp = highTempSalt[0] + highTempSalt[1]*x + highTempSalt[2]*x*x + highTempSalt[3]*
				Math.Pow(x, 3) + highTempSalt[4]*Math.Pow(x, 4) + highTempSalt[5]*Math.Pow(x, 5)
				+ highTempSalt[6]*Math.Pow(x, 6) + highTempSalt[7]*Math.Pow(x, 7) + highTempSalt[8]*
				Math.Pow(x, 8) + highTempSalt[9]*Math.Pow(x, 9) + highTempSalt[10]*Math.Pow(x, 10)
				+ highTempSalt[11]*Math.Pow(x, 11);
		}

		// The polynomial value is shifted down by 14.695 before it is stored as gauge psi;
		// PressureToTemp adds the same amount back.
		temp -= 14.695;

		Pressure p = new Pressure(PressureType.PoundPerSquareInchGauge);
		p.Value = temp;

		return p;
	}

	private Temperature PressureToTemp(Pressure p)
	{
		Application.DoEvents();

		if(pressureUserControl.Text.Equals(string.Empty))
			return new Temperature(TemperatureType.Fahrenheit);

		double x = 0;
		// Reads the number from the control rather than from p, treating it as being in p's unit
		// and converting it to gauge psi.
		x = Measurement<PressureType, Pressure>.Convert(p.MeasurementUOM,
			PressureType.PoundPerSquareInchGauge, pressureUserControl.Value);
		x += 14.695;

		// Fifth-degree polynomial in ln(x), where x is the shifted psi value, giving Fahrenheit;
		// Math.Log yields negative infinity at zero and NaN below it, so x must be positive.
		x = 101.7092739 + 33.46109406*Math.Log(x) + 2.250457307*Math.Pow(Math.Log(x), 2)
			+ 0.1891662041*Math.Pow(Math.Log(x), 3) + 0.002115951741*Math.Pow(Math.Log(x), 4) +
			0.002371675301*Math.Pow(Math.Log(x), 5);

		Temperature t = new Temperature(TemperatureType.Fahrenheit);
		t.Value = x;

		return t;
	}
	#endregion

	#region Properites
	/// <summary>
	/// Read only in the Load handler, so it must be set before the form is shown.
	/// </summary>
	public UnitSystem SelectedUnitSystem
	{
		get{return unitSystem;}
		set{unitSystem = value;}
	}
	#endregion

	#region Event Handlers
	/// <summary>
	/// Bound to cancelActiveButton, which InitializeComponent labels Close and also sets as the
	/// form's CancelButton, so pressing Escape closes the form too.
	/// </summary>
	private void CancelButton_Click(object sender, System.EventArgs e)
	{
		Close();
	}
	#endregion

	#region Windows Form Designer generated code

	/// <summary>
	/// Clean up any resources being used.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		// Designer components are released only on explicit disposal; the base form releases the
		// rest.
		if(disposing)
		{
			if (components != null)
			{
				components.Dispose();
			}
		}

		base.Dispose(disposing);
	}

	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConversionInputForm));
        this.temperatureUserControl = new CustomCommon.Conversion.TemperatureUserControl();
        this.pressureUserControl = new CustomCommon.Conversion.PressureUserControl();
        this.label1 = new System.Windows.Forms.Label();
        this.label2 = new System.Windows.Forms.Label();
        this.buttonPanel.SuspendLayout();
        this.SuspendLayout();
        // 
        // cancelActiveButton
        // 
        this.cancelActiveButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.cancelActiveButton.Location = new System.Drawing.Point(171, 3);
        this.cancelActiveButton.Text = "Close";
        this.cancelActiveButton.Click += new System.EventHandler(this.CancelButton_Click);
        // 
        // okActiveButton
        // 
        this.okActiveButton.Location = new System.Drawing.Point(-117, 3);
        // 
        // applyActiveButton
        // 
        this.applyActiveButton.Location = new System.Drawing.Point(83, 3);
        // 
        // buttonPanel
        // 
        this.buttonPanel.Location = new System.Drawing.Point(0, 101);
        this.buttonPanel.Size = new System.Drawing.Size(249, 30);
        // 
        // temperatureUserControl
        // 
        this.temperatureUserControl.BackColor = System.Drawing.Color.Transparent;
        this.temperatureUserControl.Location = new System.Drawing.Point(94, 15);
        this.temperatureUserControl.MinimumSize = new System.Drawing.Size(0, 25);
        this.temperatureUserControl.Margin = new System.Windows.Forms.Padding(3, 0, 20, 0);
        this.temperatureUserControl.Name = "temperatureUserControl";
        this.temperatureUserControl.Padding = new System.Windows.Forms.Padding(2);
        this.temperatureUserControl.Size = new System.Drawing.Size(126, 25);
        this.temperatureUserControl.TabIndex = 0;
        this.temperatureUserControl.TextBoxSize = new System.Drawing.Size(62, 21);
        // 
        // pressureUserControl
        // 
        this.pressureUserControl.BackColor = System.Drawing.Color.Transparent;
        this.pressureUserControl.Location = new System.Drawing.Point(94, 53);
        this.pressureUserControl.MinimumSize = new System.Drawing.Size(0, 25);
        this.pressureUserControl.Margin = new System.Windows.Forms.Padding(3, 0, 20, 0);
        this.pressureUserControl.Name = "pressureUserControl";
        this.pressureUserControl.Padding = new System.Windows.Forms.Padding(2);
        this.pressureUserControl.PressureType = CustomCommon.Conversion.PressureGroups.Both;
        this.pressureUserControl.Size = new System.Drawing.Size(126, 25);
        this.pressureUserControl.TabIndex = 0;
        this.pressureUserControl.TextBoxSize = new System.Drawing.Size(62, 21);
        // 
        // label1
        // 
        this.label1.AutoSize = true;
        this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.label1.Location = new System.Drawing.Point(10, 22);
        this.label1.Name = "label1";
        this.label1.Size = new System.Drawing.Size(78, 13);
        this.label1.TabIndex = 5;
        this.label1.Text = "Temperature:";
        // 
        // label2
        // 
        this.label2.AutoSize = true;
        this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.label2.Location = new System.Drawing.Point(32, 60);
        this.label2.Name = "label2";
        this.label2.Size = new System.Drawing.Size(56, 13);
        this.label2.TabIndex = 4;
        this.label2.Text = "Pressure:";
        // 
        // ConversionInputForm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.CancelButton = this.cancelActiveButton;
        this.ClientSize = new System.Drawing.Size(249, 131);
        this.Controls.Add(this.label1);
        this.Controls.Add(this.label2);
        this.Controls.Add(this.temperatureUserControl);
        this.Controls.Add(this.pressureUserControl);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
        this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "TemperaturePressureForm";
        this.SaveSize = false;
        this.ShowApply = false;
        this.ShowOk = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
        this.Text = "Temperature / Pressure";
        this.Load += new System.EventHandler(this.TemperaturePressureForm_Load);
        this.Controls.SetChildIndex(this.pressureUserControl, 0);
        this.Controls.SetChildIndex(this.temperatureUserControl, 0);
        this.Controls.SetChildIndex(this.label2, 0);
        this.Controls.SetChildIndex(this.buttonPanel, 0);
        this.Controls.SetChildIndex(this.label1, 0);
        this.buttonPanel.ResumeLayout(false);
        this.ResumeLayout(false);
        this.PerformLayout();

	}
	#endregion
}
