/*
 * Collects a fluid phase, a fluid, its concentration, an operating pressure, a temperature range
 * and a whole-number percent, then turns them into a CustomFluid. Changing the phase rebuilds the
 * fluid list. Picking a fluid sets the concentration range and fills both temperature inputs with
 * that fluid's limits. Each input's validating handler re-runs every check, and each check sets or
 * clears the error on its own control. BuildFluid returns null unless the dialog closed with OK.
 */
using Measurements;
using Measurements.UnitSystems;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Fluids;
using CustomCommon.Conversion;
using CustomForms;

public class FluidPropertiesForm : CustomInputForm
{
    /// <summary>
    /// Only the outermost of Form1_Load or FluidNameInput_ChildValidating sets this flag, and that
    /// same call clears it on exit; nested calls leave it unchanged.
    /// </summary>
    private bool IgnoreLoop_Temp;
    /// <summary>
    /// Comes from the application's unit region and supplies the default pressure and temperature
    /// units.
    /// </summary>
    private UnitSystem Sys;
    private System.ComponentModel.IContainer components;
    private FluidSelector FluidNameInput;
    private System.Windows.Forms.Label label1;
    private TemperatureUserControl TfInput;
    private TemperatureUserControl TaInput;
    private System.Windows.Forms.Label TfLabel;
    private System.Windows.Forms.Label TaLabel;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.Label ConcReadout;
    private ConcentrationControl ConcentrationInput;
    private System.Windows.Forms.Label ConcRangeReadout;
    private System.Windows.Forms.Label PercentLabel;
    private CaptionLabel PercentInput;
    private PressureUserControl PgInput;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.ComboBox FluidStateInput;
    private System.Windows.Forms.Label FluidStateLabel;

    public FluidPropertiesForm()
        : base()
    {
        // Must run first because it creates every control used below.
        InitializeComponent();

        this.UseEnterKeyAsTab = AppSettings2.EnterKeyAsTab;

        var thisSys = UnitSystem.CreateInstance(AppSettings2.UnitRegion);

        this.Sys = thisSys;
        this.PgInput.SelectedPressureType = this.Sys.DefaultPressures;

        // The order Liquid, Vapor, TwoPhase matters: Form1_Load removes index 2 to drop the
        // two-phase choice.
        this.FluidStateInput.Items.Add(new FluidStateItem(FluidPhase.Liquid, StringTable.GetText2(18385)));
        this.FluidStateInput.Items.Add(new FluidStateItem(FluidPhase.Vapor, StringTable.GetText2(18396)));
        this.FluidStateInput.Items.Add(new FluidStateItem(FluidPhase.TwoPhase, StringTable.GetText2(18406)));
        this.FluidStateInput.SelectedIndex = 0;

        // Overrides the designer's limit, so the entry is at most three digits with no decimal
        // point (0 to 999).
        this.PercentInput.MaxChars = 3;
        this.PercentInput.AllowDecimal = false;

        // Attached after SelectedIndex is set, so the initial selection does not rebuild the fluid
        // list; Form1_Load builds it instead.
        this.FluidStateInput.SelectedIndexChanged += this.FluidStateInput_SelectedIndexChanged;
        return;
    }

    internal FluidPhase FluidState
    {
        // The getter throws when nothing is selected, because the cast result is dereferenced
        // directly.
        get { return (this.FluidStateInput.SelectedItem as FluidStateItem).FluidState; }

        set { this.FluidStateInput.SelectedItem = value; }

    }
    private bool isRecalcing;
    /// <summary>
    /// Must be set before the form loads: when false, Form1_Load removes the two-phase phase
    /// option.
    /// </summary>
    public bool CanApply
    {
        get
        {
            return isRecalcing;
        }
        set
        {
            isRecalcing = value;
        }
    }
    private void FluidStateInput_SelectedIndexChanged(object sender, EventArgs e)
    {
        this.UpdateFluidList();
        return;
    }

    private void Form1_Load(object sender, EventArgs e)
    {
        if (!this.CanApply)
        {
            // Index 2 is TwoPhase given the order the constructor adds items.
            this.FluidStateInput.Items.RemoveAt(2);
        }

        bool Check1 = false;

        this.PercentInput.Text = StringTable.GetText2(21649);

        if (!this.IgnoreLoop_Temp)
        {
            this.IgnoreLoop_Temp = true;
            Check1 = true;
        }

        // Temperature units are set from the unit system before the fluid list is built.
        this.TaInput.SelectedTemperatureType = this.Sys.DefaultTemperature;
        this.TfInput.SelectedTemperatureType = this.Sys.DefaultTemperature;

        this.okActiveButton.AddValidatedControl(this.FluidNameInput);
        this.okActiveButton.AddValidatedControl(this.TaInput);
        this.okActiveButton.AddValidatedControl(this.TfInput);
        this.okActiveButton.AddValidatedControl(this.PercentInput);
        this.okActiveButton.AddValidatedControl(this.PgInput);

        // Runs after the controls are registered and the units are set, so a fluid list built here
        // works with the final settings.
        this.UpdateFluidList();

        if (Check1)
        {
            this.IgnoreLoop_Temp = false;
        }
    }

    /// <summary>
    /// Unlike the check methods, this does not clone the fluid, so concentration and pressure are
    /// written onto the selected list entry itself.
    /// </summary>
    public CustomFluid BuildFluid()
    {
        Temperature tInMin = default(Temperature), tInMax = default(Temperature);
        int PSat = default(int);

        DialogResult btnResult = this.DialogResult;
        if (btnResult != DialogResult.OK)
        {
            return (null);
        }

        Fluid newFluid = (this.FluidNameInput.SelectedEntry as Fluid);

        newFluid.Concentration = (double)this.ConcentrationInput.Value;

        newFluid.OperatingPressure = this.PgInput.SelectedPressure;

        tInMin = this.TaInput.SelectedTemperature;

        tInMax = this.TfInput.SelectedTemperature;

        // An empty or non-numeric text throws here; VerifyPercentInput only marks empty input with
        // an error.
        PSat = Convert.ToInt32(this.PercentInput.Text);

        // TaInput supplies the lower temperature and TfInput the upper one.
        return (CustomFluid.CreateLike(newFluid, this.FluidState, tInMin, tInMax, PSat));
    }

    private void UpdateFluidList()
    {
        var fluidChoices = new FluidList();
        FluidPhase state = this.FluidState;
        FluidList TwoPhaseFluidSet = FluidRepository.GetTwoPhaseFluids();

        // Two-phase shows only two-phase fluids. Liquid and vapor show the single-phase fluids
        // with the matching IsGas value, then add two-phase fluids whose base name is not already
        // listed. Example: if a single-phase fluid has base name B, no two-phase fluid named B is
        // added. If two two-phase fluids share base name C and none is already listed, only the
        // first is kept.
        if (state == FluidPhase.TwoPhase)
        {
            fluidChoices.AddRange(TwoPhaseFluidSet);
        }
        else if (state == FluidPhase.Liquid)
        {
            var IEnumerableOfFluids = from TempRowSet in FluidRepository.GetSinglePhaseFluidsWithSeldalix()
                                      where !TempRowSet.IsGas
                                      select TempRowSet;
            fluidChoices.AddRange(IEnumerableOfFluids);

            foreach (var t in TwoPhaseFluidSet)
            {
                // Counts fluids already in fluidChoices, including two-phase ones added earlier in this
                // loop, so only the first fluid per base name is kept.
                if (fluidChoices.Count(a => a.BaseFluidName == t.BaseFluidName) == 0)
                {
                    fluidChoices.Add(t);
                }
            }
        }
        else if (state == FluidPhase.Vapor)
        {
            var IEnumerableOfFluids = from TempRowSet in FluidRepository.GetSinglePhaseFluidsWithSeldalix()
                                      where TempRowSet.IsGas
                                      select TempRowSet;
            fluidChoices.AddRange(IEnumerableOfFluids);

            foreach (var t in TwoPhaseFluidSet)
            {
                if (fluidChoices.Count(a => a.BaseFluidName == t.BaseFluidName) == 0)
                {
                    fluidChoices.Add(t);
                }
            }
        }

        // Sorting after the merge places the added two-phase fluids among the single-phase ones by
        // display order.
        fluidChoices.Sort(new Comparison<Fluid>(FluidRepository.CompareByDisplay));

        // The current selection is captured before Clear so it can be restored if the new list
        // still contains it.
        var SelText = this.FluidNameInput.SelectedEntry as Fluid;
        this.FluidNameInput.ItemCollection.Clear();
        this.FluidNameInput.ItemCollection.AddRange(fluidChoices.ToArray());

        if (SelText != null && fluidChoices.Contains(SelText))
        {
            this.FluidNameInput.SelectedEntry = SelText;
            return;
        }

        // With an empty list nothing is selected, and the check and fill methods then return early
        // on the null selection.
        if (this.FluidNameInput.ItemCollection.Count > 0)
        {
            this.FluidNameInput.SelectedItemIndex = 0;
        }
    }

    /// <summary>
    /// Appends user-defined fluids to the selector without clearing it, then selects the first
    /// entry if there is any.
    /// </summary>
    private void InitProgram2()
    {
        FluidList UpdSet = FluidRepository.GetUserFluids();

        this.FluidNameInput.ItemCollection.AddRange(UpdSet.ToArray());

        if (this.FluidNameInput.ItemCollection.Count > 0)
        {
            this.FluidNameInput.SelectedItemIndex = 0;
        }
    }

    private void TaInput_Validating(object Source, CancelEventArgs e)
    {
        this.VerifyInputSets();
    }

    private void TfInput_Validating(object Source, CancelEventArgs e)
    {
        this.VerifyInputSets();
    }

    /// <summary>
    /// Temperature limits depend on concentration and pressure, so FinalizeInput refills both
    /// temperature inputs before the checks run; the pressure handler does the same.
    /// </summary>
    private void ConcentrationInput_Validating(object Source, CancelEventArgs e)
    {
        this.FinalizeInput();
        this.VerifyInputSets();
    }

    private void PercentInput_Validating(object Source, CancelEventArgs e)
    {
        this.VerifyInputSets();
    }

    private void PercentInput_ValueChanged(object Source, EventArgs e)
    {
        this.VerifyInputSets();
    }

    private void PgInput_Validating(object Source, CancelEventArgs e)
    {
        this.FinalizeInput();
        this.VerifyInputSets();
    }

    private void FluidNameInput_ChildValidating(object Source, EventArgs e)
    {
        var NewFluid = this.FluidNameInput.SelectedEntry as Fluid;
        if (NewFluid == null)
        {
            return;
        }

        // Runs only when the selection holds a Fluid. It resets the concentration range and sets
        // the value to the fluid's maximum, refills the temperatures, and passes the fluid's
        // two-phase flag to the pressure control.
        bool Check1 = false;
        if (!this.IgnoreLoop_Temp)
        {
            this.IgnoreLoop_Temp = true;
            Check1 = true;
        }

        this.ConcentrationInput.MaxValue = (decimal)NewFluid.GetMaxConc();
        this.ConcentrationInput.MinValue = (decimal)NewFluid.GetMinConc();
        this.ConcentrationInput.Value = (decimal)NewFluid.GetMaxConc();

        // The range readout shows the new minimum and maximum through the localized format string.
        this.ConcRangeReadout.Text = string.Format(StringTable.GetText2(21652), this.ConcentrationInput.MinValue, this.ConcentrationInput.MaxValue);

        this.FinalizeInput();

        // VerifyPgPressure reads this flag to decide whether absolute pressure must be positive.
        this.PgInput.isTwoPhase = NewFluid.IsTwoPhase;

        if (Check1)
        {
            this.IgnoreLoop_Temp = false;
        }

        this.VerifyInputSets();
    }

    // Fill the temperature inputs with the limits of the selected fluid
    private void FinalizeInput()
    {
        if (this.FluidNameInput.SelectedEntry == null)
        {
            return;
        }

        // Works on a clone, so the concentration and pressure set here do not change the listed
        // fluid.
        var NewFluid = (this.FluidNameInput.SelectedEntry as Fluid).Clone();

        NewFluid.Concentration = Convert.ToDouble(this.ConcentrationInput.Value);

        NewFluid.OperatingPressure = this.PgInput.SelectedPressure;

        // Each limit is converted to the control's unit and rounded to its decimal places. With 4
        // places, a limit of -12.345678 becomes -12.3457.
        this.TaInput.Value = Math.Round(this.GetFluidMinTemp_Ta(NewFluid).Convert(this.TaInput.SelectedTemperatureType), this.TaInput.DecimalPlaces);

        this.TfInput.Value = Math.Round(this.GetFluidMaxTemp_Tf(NewFluid).Convert(this.TfInput.SelectedTemperatureType), this.TaInput.DecimalPlaces);
    }

    private void VerifyInputSets()
    {
        // Each check dereferences the selected fluid, so with none selected no check runs.
        // Otherwise all five run, and each one sets or clears only its own control's error.
        if (this.FluidNameInput.SelectedEntry == null)
        {
            return;
        }

        this.VerifyConcentration();
        this.VerifyTfTempMax();
        this.VerifyTaTempMin();
        this.VerifyPercentInput();
        this.VerifyPgPressure();
    }

    // Evaluate the concentration entered by the user
    private void VerifyConcentration()
    {
        var NewFluid = (this.FluidNameInput.SelectedEntry as Fluid).Clone();

        NewFluid.OperatingPressure = this.PgInput.SelectedPressure;

        // Example: with limits 0 and 60, an entry of 65 fails the second test and the message
        // shows 60. An entry inside the range clears the error.
        if (this.ConcentrationInput.Value < (decimal)NewFluid.GetMinConc())
        {
            this.ConcentrationInput.SetErrorMessage(string.Format(StringTable.GetText2(21664), NewFluid.GetMinConc()));
            return;
        }

        if (this.ConcentrationInput.Value > (decimal)NewFluid.GetMaxConc())
        {
            this.ConcentrationInput.SetErrorMessage(string.Format(StringTable.GetText2(21705), NewFluid.GetMaxConc()));
            return;
        }

        this.ConcentrationInput.ClearErrorMessage();
    }

    // Evaluate the entered maximum temperature
    private void VerifyTfTempMax()
    {
        var NewFluid = (this.FluidNameInput.SelectedEntry as Fluid).Clone();

        string Message = StringTable.GetText2(21743);

        NewFluid.Concentration = System.Convert.ToDouble(this.ConcentrationInput.Value);

        NewFluid.OperatingPressure = this.PgInput.SelectedPressure;

        // The comparison uses Temperature values, so the units do not need to match. The message
        // receives the limit in the control's unit and precision, plus that unit's name.
        if (!this.TfInput.SelectedTemperature.LessThanOrEqual(this.GetFluidMaxTemp_Tf(NewFluid)))
        {
            Message = string.Format(Message, Math.Round(this.GetFluidMaxTemp_Tf(NewFluid).Convert(this.TfInput.SelectedTemperatureType), this.TfInput.DecimalPlaces), Measurement<TemperatureType, Temperature>.ToString(this.TfInput.SelectedTemperatureType));

            this.TfInput.SetErrorMessage(Message);
            return;
        }

        this.TfInput.ClearErrorMessage();
    }

    // Evaluate the entered minimum temperature
    private void VerifyTaTempMin()
    {
        var NewFluid = (this.FluidNameInput.SelectedEntry as Fluid).Clone();

        string Message = StringTable.GetText2(21829);

        NewFluid.Concentration = System.Convert.ToDouble(this.ConcentrationInput.Value);

        NewFluid.OperatingPressure = this.PgInput.SelectedPressure;

        // This mirrors the maximum check: the entry fails when it is below the fluid's minimum for
        // the current concentration and pressure.
        if (!this.TaInput.SelectedTemperature.GreaterThanOrEqual(this.GetFluidMinTemp_Ta(NewFluid)))
        {
            Message = string.Format(Message, Math.Round(this.GetFluidMinTemp_Ta(NewFluid).Convert(this.TaInput.SelectedTemperatureType), this.TaInput.DecimalPlaces), Measurement<TemperatureType, Temperature>.ToString(this.TaInput.SelectedTemperatureType));

            this.TaInput.SetErrorMessage(Message);
            return;
        }

        this.TaInput.ClearErrorMessage();
    }

    private void VerifyPercentInput()
    {
        // Only emptiness is checked here; the three-digit, no-decimal limits set in the
        // constructor restrict what can be typed.
        if (this.PercentInput.InputLength == 0)
        {
            this.PercentInput.SetErrorMessage(StringTable.GetText2(21918));
            return;
        }

        this.PercentInput.ClearErrorMessage();
    }

    private void VerifyPgPressure()
    {
        // The pressure must be above zero in absolute pascals, and this is required only when the
        // selected fluid is two-phase.
        if (this.PgInput.isTwoPhase && this.PgInput.SelectedPressure.Convert(PressureType.PascalsAbsolute) <= 0.0D)
        {
            this.PgInput.SetErrorMessage(StringTable.GetText2(21955));
            return;
        }

        this.PgInput.ClearErrorMessage();
    }

    /// <summary>
    ///     Gets the maximum temperature of a fluid at the specified pressure and
    ///     concentration
    /// </summary>
    /// <param name="aFluid"> A fluid </param>
    /// <returns> the maximum temperature of the Fluid </returns>
    private Temperature GetFluidMaxTemp_Tf(Fluid aFluid)
    {
        // Two-phase calls the overload without a phase; liquid and vapor pass the selected phase.
        if (this.FluidState == FluidPhase.TwoPhase)
        {
            return (aFluid.GetMaxTemp());
        }

        return (aFluid.GetMaxTemp(this.FluidState));

    }

    /// <summary>
    ///     Gets the minimum temperature of a fluid at the specified pressure and
    ///     concentration
    /// </summary>
    /// <param name="aFluid"> A fluid </param>
    /// <returns> the minimum temperature of the Fluid </returns>
    private Temperature GetFluidMinTemp_Ta(Fluid aFluid)
    {
        // This uses the same phase choice as GetFluidMaxTemp_Tf.
        if (this.FluidState == FluidPhase.TwoPhase)
        {
            return (aFluid.GetMinTemp());
        }

        return (aFluid.GetMinTemp(this.FluidState));

    }

    /// <summary>
    ///     Disposes this object and its components
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        // Designer components are released only on explicit disposal, not during finalization.
        if (disposing && this.components != null)
        {
            this.components.Dispose();
        }

        base.Dispose(disposing);
        return;
    }

    /// <summary>
    ///     Initializes Visual Properties
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FluidPropertiesForm));
        this.label1 = new System.Windows.Forms.Label();
        this.TfLabel = new System.Windows.Forms.Label();
        this.TaLabel = new System.Windows.Forms.Label();
        this.label2 = new System.Windows.Forms.Label();
        this.ConcReadout = new System.Windows.Forms.Label();
        this.ConcRangeReadout = new System.Windows.Forms.Label();
        this.PercentLabel = new System.Windows.Forms.Label();
        this.PercentInput = new CaptionLabel();
        this.ConcentrationInput = new ConcentrationControl();
        this.TaInput = new CustomCommon.Conversion.TemperatureUserControl();
        this.TfInput = new CustomCommon.Conversion.TemperatureUserControl();
        this.FluidNameInput = new FluidSelector();
        this.PgInput = new CustomCommon.Conversion.PressureUserControl();
        this.label3 = new System.Windows.Forms.Label();
        this.FluidStateInput = new System.Windows.Forms.ComboBox();
        this.FluidStateLabel = new System.Windows.Forms.Label();
        this.buttonPanel.SuspendLayout();
        this.SuspendLayout();
        // 
        // cancelActiveButton
        // 
        this.cancelActiveButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.cancelActiveButton.Location = new System.Drawing.Point(231, 3);
        this.cancelActiveButton.TabIndex = 1;
        // 
        // okActiveButton
        // 
        this.okActiveButton.DialogResult = System.Windows.Forms.DialogResult.OK;
        this.okActiveButton.Location = new System.Drawing.Point(153, 3);
        // 
        // applyActiveButton
        // 
        this.applyActiveButton.Location = new System.Drawing.Point(421, 3);
        // 
        // buttonPanel
        // 
        this.buttonPanel.Location = new System.Drawing.Point(0, 218);
        this.buttonPanel.Size = new System.Drawing.Size(309, 30);
        this.buttonPanel.TabIndex = 16;
        // 
        // label1
        // 
        this.label1.AutoSize = true;
        this.label1.Location = new System.Drawing.Point(94, 44);
        this.label1.Name = "label1";
        this.label1.Size = new System.Drawing.Size(29, 13);
        this.label1.TabIndex = 2;
        this.label1.Text = "Fluid";
        // 
        // TfLabel
        // 
        this.TfLabel.AutoSize = true;
        this.TfLabel.Location = new System.Drawing.Point(30, 155);
        this.TfLabel.Name = "TfLabel";
        this.TfLabel.Size = new System.Drawing.Size(93, 13);
        this.TfLabel.TabIndex = 12;
        this.TfLabel.Text = StringTable.GetText2(22022);
        // 
        // TaLabel
        // 
        this.TaLabel.AutoSize = true;
        this.TaLabel.Location = new System.Drawing.Point(33, 126);
        this.TaLabel.Name = "TaLabel";
        this.TaLabel.Size = new System.Drawing.Size(90, 13);
        this.TaLabel.TabIndex = 10;
        this.TaLabel.Text = StringTable.GetText2(22039);
        // 
        // label2
        // 
        this.label2.AutoSize = true;
        this.label2.Location = new System.Drawing.Point(50, 73);
        this.label2.Name = "label2";
        this.label2.Size = new System.Drawing.Size(73, 13);
        this.label2.TabIndex = 4;
        this.label2.Text = "Concentration";
        // 
        // ConcReadout
        // 
        this.ConcReadout.AutoSize = true;
        this.ConcReadout.Location = new System.Drawing.Point(281, 73);
        this.ConcReadout.Name = "ConcReadout";
        this.ConcReadout.Size = new System.Drawing.Size(15, 13);
        this.ConcReadout.TabIndex = 7;
        this.ConcReadout.Text = "%";
        // 
        // ConcRangeReadout
        // 
        this.ConcRangeReadout.AutoSize = true;
        this.ConcRangeReadout.Location = new System.Drawing.Point(129, 73);
        this.ConcRangeReadout.Name = "ConcRangeReadout";
        this.ConcRangeReadout.Size = new System.Drawing.Size(73, 13);
        this.ConcRangeReadout.TabIndex = 5;
        this.ConcRangeReadout.Text = "Concentration";
        this.ConcRangeReadout.TextAlign = System.Drawing.ContentAlignment.TopRight;
        // 
        // PercentLabel
        // 
        this.PercentLabel.AutoSize = true;
        this.PercentLabel.Location = new System.Drawing.Point(38, 184);
        this.PercentLabel.Name = "PercentLabel";
        this.PercentLabel.Size = new System.Drawing.Size(88, 13);
        this.PercentLabel.TabIndex = 14;
        this.PercentLabel.Text = StringTable.GetText2(22088);
        // 
        // PercentInput
        // 
        this.PercentInput.BackColor = System.Drawing.Color.Transparent;
        this.PercentInput.LowerLimit = 0;
        this.PercentInput.Location = new System.Drawing.Point(129, 178);
        this.PercentInput.Margin = new System.Windows.Forms.Padding(3, 2, 20, 2);
        this.PercentInput.MaximumSize = new System.Drawing.Size(500, 24);
        this.PercentInput.MaxChars = 32767;
        this.PercentInput.MinimumSize = new System.Drawing.Size(0, 24);
        this.PercentInput.Name = "PercentInput";
        this.PercentInput.Padding = new System.Windows.Forms.Padding(2);
        this.PercentInput.ScrollMode = System.Windows.Forms.ScrollBars.None;
        this.PercentInput.UpperLimit = 0;
        this.PercentInput.DecimalDigits = 0;
        this.PercentInput.Size = new System.Drawing.Size(150, 24);
        this.PercentInput.Kind = ColumnKind.Default;
        this.PercentInput.TabIndex = 15;
        this.PercentInput.InputAlign = System.Windows.Forms.HorizontalAlignment.Left;
        this.PercentInput.ValueChanged += new System.EventHandler(this.PercentInput_ValueChanged);
        this.PercentInput.ValueValidating += new System.ComponentModel.CancelEventHandler(this.PercentInput_Validating);
        // 
        // ConcentrationInput
        // 
        this.ConcentrationInput.BackColor = System.Drawing.Color.Transparent;
        this.ConcentrationInput.DecimalPlaces = 2;
        this.ConcentrationInput.Increment = new decimal(new int[] {
        5,
        0,
        0,
        65536});
        this.ConcentrationInput.Location = new System.Drawing.Point(204, 67);
        this.ConcentrationInput.Margin = new System.Windows.Forms.Padding(3, 2, 20, 2);
        this.ConcentrationInput.MaxValue = new decimal(new int[] {
        100,
        0,
        0,
        0});
        this.ConcentrationInput.MinValue = new decimal(new int[] {
        0,
        0,
        0,
        0});
        this.ConcentrationInput.Name = "ConcentrationInput";
        this.ConcentrationInput.Padding = new System.Windows.Forms.Padding(2);
        this.ConcentrationInput.Size = new System.Drawing.Size(75, 24);
        this.ConcentrationInput.TabIndex = 6;
        this.ConcentrationInput.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
        this.ConcentrationInput.LeftRightAlign = System.Windows.Forms.LeftRightAlignment.Right;
        this.ConcentrationInput.Value = new decimal(new int[] {
        0,
        0,
        0,
        0});
        this.ConcentrationInput.ValueValidating += new System.ComponentModel.CancelEventHandler(this.ConcentrationInput_Validating);
        // 
        // TaInput
        // 
        this.TaInput.BackColor = System.Drawing.Color.Transparent;
        this.TaInput.DecimalPlaces = 4;
        this.TaInput.Location = new System.Drawing.Point(129, 120);
        this.TaInput.Margin = new System.Windows.Forms.Padding(3, 2, 20, 2);
        this.TaInput.MinimumSize = new System.Drawing.Size(0, 25);
        this.TaInput.Name = "TaInput";
        this.TaInput.Padding = new System.Windows.Forms.Padding(2);
        this.TaInput.Size = new System.Drawing.Size(150, 25);
        this.TaInput.TabIndex = 11;
        this.TaInput.TextBoxSize = new System.Drawing.Size(54, 21);
        this.TaInput.Tolerance = 0.005D;
        this.TaInput.ValueValidating += new System.ComponentModel.CancelEventHandler(this.TaInput_Validating);
        // 
        // TfInput
        // 
        this.TfInput.BackColor = System.Drawing.Color.Transparent;
        this.TfInput.DecimalPlaces = 4;
        this.TfInput.Location = new System.Drawing.Point(129, 149);
        this.TfInput.Margin = new System.Windows.Forms.Padding(3, 2, 20, 2);
        this.TfInput.MinimumSize = new System.Drawing.Size(0, 25);
        this.TfInput.Name = "TfInput";
        this.TfInput.Padding = new System.Windows.Forms.Padding(2);
        this.TfInput.Size = new System.Drawing.Size(150, 25);
        this.TfInput.TabIndex = 13;
        this.TfInput.TextBoxSize = new System.Drawing.Size(54, 21);
        this.TfInput.Tolerance = 0.005D;
        this.TfInput.ValueValidating += new System.ComponentModel.CancelEventHandler(this.TfInput_Validating);
        // 
        // FluidNameInput
        // 
        this.FluidNameInput.ShowGroups = false;
        this.FluidNameInput.AutoCompleteBehavior = System.Windows.Forms.AutoCompleteMode.None;
        this.FluidNameInput.AutoCompleteOrigin = System.Windows.Forms.AutoCompleteSource.None;
        this.FluidNameInput.BackColor = System.Drawing.Color.Transparent;
        this.FluidNameInput.ShowEmptyItem = false;
        this.FluidNameInput.BoundDataSource = null;
        this.FluidNameInput.DropDownMode = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.FluidNameInput.DropDownWidth = 146;
        this.FluidNameInput.AppearanceStyle = System.Windows.Forms.FlatStyle.Standard;
        this.FluidNameInput.Font = new System.Drawing.Font("Tahoma", 8.25F);
        this.FluidNameInput.FormatProvider = null;
        this.FluidNameInput.IsFormattingEnabled = true;
        this.FluidNameInput.ItemHeight = 15;
        this.FluidNameInput.Location = new System.Drawing.Point(129, 38);
        this.FluidNameInput.Margin = new System.Windows.Forms.Padding(3, 2, 20, 2);
        this.FluidNameInput.Name = "FluidNameInput";
        this.FluidNameInput.Padding = new System.Windows.Forms.Padding(2);
        this.FluidNameInput.Size = new System.Drawing.Size(150, 25);
        this.FluidNameInput.TabIndex = 3;
        this.FluidNameInput.ChildValidating += new System.EventHandler(this.FluidNameInput_ChildValidating);
        // 
        // PgInput
        // 
        this.PgInput.BackColor = System.Drawing.Color.Transparent;
        this.PgInput.Location = new System.Drawing.Point(129, 93);
        this.PgInput.Margin = new System.Windows.Forms.Padding(3, 0, 20, 0);
        this.PgInput.MeasurementType = Measurements.MeasurementType.Pressure;
        this.PgInput.MinimumSize = new System.Drawing.Size(0, 25);
        this.PgInput.Name = "PgInput";
        this.PgInput.Padding = new System.Windows.Forms.Padding(2);
        this.PgInput.PressureType = CustomCommon.Conversion.PressureGroups.Both;
        this.PgInput.Size = new System.Drawing.Size(150, 25);
        this.PgInput.TabIndex = 9;
        this.PgInput.Text = StringTable.GetText2(3587);
        this.PgInput.TextBoxSize = new System.Drawing.Size(54, 21);
        this.PgInput.ValueValidating += new System.ComponentModel.CancelEventHandler(this.PgInput_Validating);
        // 
        // label3
        // 
        this.label3.AutoSize = true;
        this.label3.Location = new System.Drawing.Point(26, 100);
        this.label3.Name = "label3";
        this.label3.Size = new System.Drawing.Size(97, 13);
        this.label3.TabIndex = 8;
        this.label3.Text = "State of the Product";
        // 
        // FluidStateInput
        // 
        this.FluidStateInput.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.FluidStateInput.FormattingEnabled = true;
        this.FluidStateInput.Location = new System.Drawing.Point(129, 12);
        this.FluidStateInput.Name = "FluidStateInput";
        this.FluidStateInput.Size = new System.Drawing.Size(150, 21);
        this.FluidStateInput.TabIndex = 1;
        // 
        // FluidStateLabel
        // 
        this.FluidStateLabel.AutoSize = true;
        this.FluidStateLabel.Location = new System.Drawing.Point(66, 15);
        this.FluidStateLabel.Name = "FluidStateLabel";
        this.FluidStateLabel.Size = new System.Drawing.Size(57, 13);
        this.FluidStateLabel.TabIndex = 0;
        this.FluidStateLabel.Text = StringTable.GetText2(21009);
        // 
        // FluidPropertiesForm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(309, 248);
        this.Controls.Add(this.FluidStateInput);
        this.Controls.Add(this.PgInput);
        this.Controls.Add(this.label3);
        this.Controls.Add(this.PercentInput);
        this.Controls.Add(this.PercentLabel);
        this.Controls.Add(this.ConcRangeReadout);
        this.Controls.Add(this.ConcentrationInput);
        this.Controls.Add(this.ConcReadout);
        this.Controls.Add(this.label2);
        this.Controls.Add(this.TaLabel);
        this.Controls.Add(this.TfLabel);
        this.Controls.Add(this.TaInput);
        this.Controls.Add(this.TfInput);
        this.Controls.Add(this.FluidStateLabel);
        this.Controls.Add(this.label1);
        this.Controls.Add(this.FluidNameInput);
        this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
        this.Name = "CustomFluidBuilder";
        this.ShowApply = false;
        this.Text = "Custom Fluid";
        this.Load += new System.EventHandler(this.Form1_Load);
        this.Controls.SetChildIndex(this.buttonPanel, 0);
        this.Controls.SetChildIndex(this.FluidNameInput, 0);
        this.Controls.SetChildIndex(this.label1, 0);
        this.Controls.SetChildIndex(this.FluidStateLabel, 0);
        this.Controls.SetChildIndex(this.TfInput, 0);
        this.Controls.SetChildIndex(this.TaInput, 0);
        this.Controls.SetChildIndex(this.TfLabel, 0);
        this.Controls.SetChildIndex(this.TaLabel, 0);
        this.Controls.SetChildIndex(this.label2, 0);
        this.Controls.SetChildIndex(this.ConcReadout, 0);
        this.Controls.SetChildIndex(this.ConcentrationInput, 0);
        this.Controls.SetChildIndex(this.ConcRangeReadout, 0);
        this.Controls.SetChildIndex(this.PercentLabel, 0);
        this.Controls.SetChildIndex(this.PercentInput, 0);
        this.Controls.SetChildIndex(this.label3, 0);
        this.Controls.SetChildIndex(this.PgInput, 0);
        this.Controls.SetChildIndex(this.FluidStateInput, 0);
        this.buttonPanel.ResumeLayout(false);
        this.ResumeLayout(false);
        this.PerformLayout();

    }

}
