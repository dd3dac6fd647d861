/*
 * A dialog with linked temperature and gauge-pressure fields: editing either field, or changing
 * its unit, recomputes the other from a fitted curve. OnTextChanged picks the direction from the
 * sender's type. GetPressure and GetTemperature work internally in °F and psig and tag their
 * results with those units. The caller then converts each result into the unit the target control
 * shows. CurrentUnitSystem has to be assigned before Initialize, which picks the default units and
 * only then hooks up the change handlers.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using CustomCommon.Conversion;

using Measurements;
using Measurements.UnitSystems;

using CustomForms;

public class TemperaturePressureForm : CustomInputForm
{
	/// <summary>
	/// Supplies the default temperature and gauge-pressure units that Initialize selects in the two
	/// controls.
	/// </summary>
	public UnitSystem CurrentUnitSystem
	{
		get
		{
			return this.m_unitSystem;
		}
		set
		{
			this.m_unitSystem = value;
		}
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && this.components != null)
		{
			this.components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Lays out the temperature control above the pressure control, with a bold label beside each.
	/// The cancel button is the form's CancelButton, so Escape closes the form, and it is also
	/// wired to CancelButton_Click.
	/// </summary>
	private void InitializeComponent()
	{
		ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(TemperaturePressureForm));
		this.pressureUserControl = new PressureUserControl();
		this.temperatureUserControl = new TemperatureUserControl();
		this.label2 = new Label();
		this.label1 = new Label();
		this.buttonPanel.SuspendLayout();
		this.SuspendLayout();
		this.cancelActiveButton.DialogResult = DialogResult.Cancel;
		this.cancelActiveButton.Location = new Point(171, 3);
		this.cancelActiveButton.Text = StringTable.GetText2(37926);
		this.cancelActiveButton.Click += new EventHandler(this.CancelButton_Click);
		this.okActiveButton.Location = new Point(-117, 3);
		this.applyActiveButton.Location = new Point(83, 3);
		this.buttonPanel.Location = new Point(0, 101);
		this.buttonPanel.Size = new Size(249, 30);
		this.pressureUserControl.BackColor = Color.Transparent;
		this.pressureUserControl.Location = new Point(94, 53);
		this.pressureUserControl.Margin = new Padding(3, 0, 20, 0);
		this.pressureUserControl.MinimumSize = new Size(0, 25);
		this.pressureUserControl.Name = "pressureText";
		this.pressureUserControl.Padding = new Padding(2);
		this.pressureUserControl.PressureType = PressureGroups.Both;
		this.pressureUserControl.Size = new Size(126, 25);
		this.pressureUserControl.TabIndex = 0;
		this.pressureUserControl.TextBoxSize = new Size(62, 21);
		this.temperatureUserControl.BackColor = Color.Transparent;
		this.temperatureUserControl.Location = new Point(94, 15);
		this.temperatureUserControl.Margin = new Padding(3, 0, 20, 0);
		this.temperatureUserControl.MinimumSize = new Size(0, 25);
		this.temperatureUserControl.Name = "temperatureText";
		this.temperatureUserControl.Padding = new Padding(2);
		this.temperatureUserControl.Size = new Size(126, 25);
		this.temperatureUserControl.TabIndex = 0;
		this.temperatureUserControl.TextBoxSize = new Size(62, 21);
		this.label2.AutoSize = true;
		this.label2.Font = new Font(StringTable.GetText2(2913), 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
		this.label2.Location = new Point(32, 22);
		this.label2.Name = "Label1";
		this.label2.Size = new Size(56, 13);
		this.label2.TabIndex = 4;
		this.label2.Text = "Temperature";
		this.label1.AutoSize = true;
		this.label1.Font = new Font(StringTable.GetText2(2913), 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
		this.label1.Location = new Point(10, 60);
		this.label1.Name = "Label5";
		this.label1.Size = new Size(78, 13);
		this.label1.TabIndex = 5;
		this.label1.Text = "Pressure (psig)";
		AutoScaleDimensions = new SizeF(6f, 13f);
		AutoScaleMode = AutoScaleMode.Font;
		base.CancelButton = this.cancelActiveButton;
		base.ClientSize = new Size(249, 131);
		base.Controls.Add(this.label1);
		base.Controls.Add(this.label2);
		base.Controls.Add(this.temperatureUserControl);
		base.Controls.Add(this.pressureUserControl);
		base.FormBorderStyle = FormBorderStyle.FixedSingle;
		base.Icon = (Icon)componentResourceManager.GetObject("$this.Icon");
		base.MaximizeBox = false;
		base.MinimizeBox = false;
		base.Name = "AOEPressureDialog";
		this.SaveSize = false;
		this.ShowApply = false;
		this.ShowOk = false;
		base.StartPosition = FormStartPosition.Manual;
		this.Text = "AOE Pressure";
		base.Controls.SetChildIndex(this.pressureUserControl, 0);
		base.Controls.SetChildIndex(this.temperatureUserControl, 0);
		base.Controls.SetChildIndex(this.label2, 0);
		base.Controls.SetChildIndex(this.buttonPanel, 0);
		base.Controls.SetChildIndex(this.label1, 0);
		this.buttonPanel.ResumeLayout(false);
		this.ResumeLayout(false);
		this.PerformLayout();
	}

	/// <summary>
	/// m_unitSystem must be set through CurrentUnitSystem before this runs. The units are chosen
	/// before the handlers are attached, so setting the defaults triggers no conversion.
	/// </summary>
	private void Initialize(object sender, EventArgs e)
	{
		this.temperatureUserControl.SelectedTemperatureType = this.m_unitSystem.DefaultTemperature;
		this.pressureUserControl.SelectedPressureType = this.m_unitSystem.DefaultPressuresGauge;
		this.temperatureUserControl.TextChanged += new EventHandler(this.OnTextChanged);
		this.pressureUserControl.TextChanged += new EventHandler(this.OnTextChanged);
		// A unit change in either dropdown recomputes the other field, because
		// SelectedIndexChanged goes to the same handler as text edits.
		this.temperatureUserControl.SelectedIndexChanged += new EventHandler(this.OnTextChanged);
		this.pressureUserControl.SelectedIndexChanged += new EventHandler(this.OnTextChanged);
	}

	private void OnTextChanged(object sender, EventArgs e)
	{
		MeasurementUserControl measurementUserControl = sender as MeasurementUserControl;
		// Any sender that is neither a pressure control nor a temperature control falls through
		// both branches and changes nothing.
		PressureUserControl pressureUserControl = sender as PressureUserControl;
		if (pressureUserControl != null)
		{
			// Detach this handler from the temperature control while writing to it, so the write
			// doesn't fire OnTextChanged and convert the temperature back into the pressure field.
			// Both handlers are reattached once the write is done.
			this.temperatureUserControl.TextChanged -= new EventHandler(this.OnTextChanged);
			this.temperatureUserControl.SelectedIndexChanged -= new EventHandler(this.OnTextChanged);

			// The result is converted to whichever temperature unit the control currently shows.
			this.temperatureUserControl.Value = this.GetTemperature(measurementUserControl.SelectedItem as Pressure).Convert(this.temperatureUserControl.SelectedTemperatureType);
			double temperatureValue = this.temperatureUserControl.Value;
			// A temperature of exactly -9999 in the displayed unit is shown as an empty field
			// instead of a number.
			if (temperatureValue.Equals(-9999d))
				this.temperatureUserControl.Text = string.Empty;

			this.temperatureUserControl.SelectedIndexChanged += new EventHandler(this.OnTextChanged);
			this.temperatureUserControl.TextChanged += new EventHandler(this.OnTextChanged);
		}
		else if (measurementUserControl is TemperatureUserControl)
		{
			// Detach this handler from the pressure control while writing to it, for the same
			// reason as the pressure branch above.
			this.pressureUserControl.TextChanged -= new EventHandler(this.OnTextChanged);
			this.pressureUserControl.SelectedIndexChanged -= new EventHandler(this.OnTextChanged);

			this.pressureUserControl.Value = this.GetPressure(measurementUserControl.SelectedItem as Temperature).Convert(this.pressureUserControl.SelectedPressureType);
			double pressureValue = this.pressureUserControl.Value;
			// A computed pressure of exactly 0 in the displayed unit is shown as an empty field
			// instead of 0.
			if (pressureValue.Equals(0d))
				this.pressureUserControl.Text = string.Empty;

			this.pressureUserControl.TextChanged += new EventHandler(this.OnTextChanged);
			this.pressureUserControl.SelectedIndexChanged += new EventHandler(this.OnTextChanged);
		}
	}

	/// <summary>
	/// Takes its input from the Temperature argument, converted to °F, and not from the control's
	/// Value. The control's text is checked only to detect empty input.
	/// </summary>
	private Pressure GetPressure(Temperature Temperature)
	{
		// Pending window messages are handled before the control's text is read.
		Application.DoEvents();
		// Empty input returns a psig pressure without assigning it a value.
		if (this.temperatureUserControl.Text.Equals(string.Empty))
		{
			return new Pressure(PressureType.PoundPerSquareInchGauge);
		}
		double value = 0;
		// The argument may be in any temperature unit; both curves expect °F.
		double num = Temperature.Convert(TemperatureType.Fahrenheit);
		double xvalue;
		// At 340 °F the code switches from one fitted curve to the other. Coefficient i multiplies
		// °F raised to the power i.
		if (num < 340.0)
		{
			// Example: 339.9 °F takes this branch and 340 °F takes the next one.
			xvalue = this.lowTemperatureCoefficients[0] + this.lowTemperatureCoefficients[1] * num + this.lowTemperatureCoefficients[2] * Math.Pow(num, 2.0) + this.lowTemperatureCoefficients[3] * Math.Pow(num, 3.0) + this.lowTemperatureCoefficients[4] * Math.Pow(num, 4.0) + this.lowTemperatureCoefficients[5] * Math.Pow(num, 5.0) + this.lowTemperatureCoefficients[6] * Math.Pow(num, 6.0) + this.lowTemperatureCoefficients[7] * Math.Pow(num, 7.0) + this.lowTemperatureCoefficients[8] * Math.Pow(num, 8.0) + this.lowTemperatureCoefficients[9] * Math.Pow(num, 9.0) + this.lowTemperatureCoefficients[10] * Math.Pow(num, 10.0) + this.lowTemperatureCoefficients[11] * Math.Pow(num, 11.0);
		}
		else
		{
			xvalue = this.highTemperatureCoefficients[0] + this.highTemperatureCoefficients[1] * num + this.highTemperatureCoefficients[2] * Math.Pow(num, 2.0) + this.highTemperatureCoefficients[3] * Math.Pow(num, 3.0) + this.highTemperatureCoefficients[4] * Math.Pow(num, 4.0) + this.highTemperatureCoefficients[5] * Math.Pow(num, 5.0) + this.highTemperatureCoefficients[6] * Math.Pow(num, 6.0) + this.highTemperatureCoefficients[7] * Math.Pow(num, 7.0) + this.highTemperatureCoefficients[8] * Math.Pow(num, 8.0) + this.highTemperatureCoefficients[9] * Math.Pow(num, 9.0) + this.highTemperatureCoefficients[10] * Math.Pow(num, 10.0) + this.highTemperatureCoefficients[11] * Math.Pow(num, 11.0);
		}
		// The polynomial gives absolute psi; subtracting 14.695 turns it into gauge pressure, the
		// unit the result is tagged with.
		xvalue -= 14.695;
		value = xvalue;

		Pressure pressure = new Pressure(PressureType.PoundPerSquareInchGauge);
		pressure.Value = value;
		return pressure;
	}

	/// <summary>
	/// The Pressure argument supplies only its unit. The number comes from
	/// pressureUserControl.Value, read as being in that unit.
	/// </summary>
	private Temperature GetTemperature(Pressure Pressure)
	{
		Application.DoEvents();
		if (this.pressureUserControl.Text.Equals(string.Empty))
		{
			return new Temperature(TemperatureType.Fahrenheit);
		}
		double value = 0;

		// Rescales the control's number from the argument's unit to psig before the atmosphere is
		// added.
		double num = Measurement<PressureType, Pressure>.Convert(Pressure.MeasurementUOM, PressureType.PoundPerSquareInchGauge, this.pressureUserControl.Value);
		// The curve works on absolute pressure, so add 14.695 psi of atmosphere to the gauge
		// value. Example: 0 psig gives 14.695 psia, ln ≈ 2.688, and the curve returns about 212
		// °F.
		num += 14.695;

		// A fifth-degree polynomial in the natural log of absolute psi that yields °F. At or below
		// -14.695 psig the log's argument is not positive, so Math.Log returns NaN or negative
		// infinity, and that value flows into the result.
		double xvalue = 101.7092739 + 33.46109406 * Math.Log(num) + 2.250457307 * Math.Pow(Math.Log(num), 2.0) + 0.1891662041 * Math.Pow(Math.Log(num), 3.0) + 0.002115951741 * Math.Pow(Math.Log(num), 4.0) + 0.002371675301 * Math.Pow(Math.Log(num), 5.0);

		value = xvalue;
		Temperature temperature = new Temperature(TemperatureType.Fahrenheit);
		temperature.Value = value;
		return temperature;
	}

	private void CancelButton_Click(object sender, EventArgs e)
	{
		Close();
	}

	private IContainer components;

	private PressureUserControl pressureUserControl;

	private TemperatureUserControl temperatureUserControl;

	private Label label1;

	private Label label2;

	private UnitSystem m_unitSystem;

	/// <summary>
	/// The twelve coefficients of the curve GetPressure uses below 340 °F, constant term first.
	/// Each index must stay matched to the power of °F it multiplies there.
	/// </summary>
	private double[] lowTemperatureCoefficients = new double[]
	{
		-97.9485366,
		4.447824585,
		-0.02020159247,
		5.486629183E-05,
		-9.2237233350000005E-08,
		1.0809643409999999E-10,
		-8.7469002760000005E-14,
		4.7532504269999999E-17,
		-1.6537735069999999E-20,
		3.627275995E-24,
		-4.5419145560000001E-28,
		2.5213454690000002E-32
	};

	/// <summary>
	/// The last coefficient is zero, so the high-range fit is tenth-degree.
	/// </summary>
	private double[] highTemperatureCoefficients = new double[]
	{
		-64038.47386,
		13186.26551,
		-1086.724537,
		44.49364328,
		-0.907507014,
		0.009359537073,
		-5.4268082020000002E-05,
		1.730343817E-07,
		-3.006859943E-10,
		2.6907399489999998E-13,
		-9.5726615230000001E-17,
		0.0
	};
}
