/*
 * A user control that relates an entered amount to a percentage through a factor and rate. Setting
 * FirstAmount derives a base amount and a rate, and then the second amount box and the percent box
 * drive each other in both directions, each recomputing the other and the displayed result. Focus
 * checks and a temporarily detached handler keep the two boxes from endlessly rewriting each
 * other. Two factor combo boxes rescale the second amount or the second value on validation, and
 * the IAmountInput members map onto the four properties and two events.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

public partial class RateCalculatorControl : UserControl, IAmountInput
{
    /// <summary>
    /// Cap on the percent, used by CalculatePercent, UpdateResult and the percent handler; the 0.25
    /// fallback in UpdateResult equals this cap divided by 100.
    /// </summary>
    private const double MaxPercent = 25.0;

    public RateCalculatorControl()
    {
        // Every property and handler here uses the designer controls, so nothing may run before
        // this call.
        InitializeComponent();
    }

    #region Calculations
    /// <summary>
    /// Percent of the second amount made up of base times rate plus half the excess over the base,
    /// capped at MaxPercent; unparsable text falls back to FirstAmount. With FirstAmount 100 (base
    /// 53.3, rate 5) and second amount 60: (2.665 + 6.7/2) / 60 = 0.10025, giving 10.025.
    /// </summary>
    private double CalculatePercent()
    {
        double amount;
        if (!double.TryParse(this.txtSecondAmount.Text, out amount))
            amount = FirstAmount;
        double difference = amount - _baseAmount;
        double ratePct = _rate / 100.0;
        double percent = (_baseAmount * ratePct + difference / 2.0) / amount;
        percent *= 100.0;
        if (percent > MaxPercent)
            percent = MaxPercent;
        return percent;
    }

    /// <summary>
    /// Inverse of CalculatePercent, solving p·A = base·rate + (A − base)/2 for A; unparsable text
    /// counts as 0 percent. For 10.025 percent with base 53.3: (2.665 − 26.65) / (0.10025 − 0.5) =
    /// 60.
    /// </summary>
    private double CalculateAmountFromPercent()
    {
        double percent;
        if (!double.TryParse(this.txtPercent.Text, out percent))
            percent = 0.0;
        percent = percent / 100.0;
        double ratePct = _rate / 100.0;
        double amount = (_baseAmount * ratePct - _baseAmount / 2.0) / (percent - 0.5);
        return amount;
    }

    /// <summary>
    /// Shows base·rate plus half the difference, with the amount taken from the second amount box
    /// or derived from the percent box; when that exceeds 25 percent of the amount, a quarter of
    /// the amount is shown instead. Amount 60 above gives 6.015.
    /// </summary>
    private void UpdateResult(bool fromSecondAmount)
    {
        double amount;
        if (fromSecondAmount)
        {
            if (!double.TryParse(this.txtSecondAmount.Text, out amount))
                amount = FirstAmount;
        }
        else
        {
            amount = CalculateAmountFromPercent();
        }
        double difference = amount - _baseAmount;
        double ratePct = _rate / 100.0;
        double result = _baseAmount * ratePct + difference / 2.0;
        double percent = result / amount;
        percent *= 100.0;
        if (percent > MaxPercent)
            result = amount * 0.25;
        this.lblResult.Text = result.ToString("0.000");
    }

    /// <summary>
    /// Stores the base as amount times factor and selects the matching combo entries; an amount of
    /// 100 shows base 53.300 and rate 5.000.
    /// </summary>
    private void ApplyFirstAmount(double amount)
    {
        double factor;
        GetFactors(amount, out factor, out _rate);
        _factor = factor;
        _baseAmount = amount * factor;
        this.cbxFirstFactor.SelectedIndex = this.cbxFirstFactor.FindString(factor.ToString());
        this.cbxSecondFactor.SelectedIndex = this.cbxFirstFactor.FindString(factor.ToString());
        this.lblBaseAmount.Text = string.Format("{0:0.000}", _baseAmount);
        this.lblRate.Text = string.Format("{0:0.000}", _rate);
    }

    /// <summary>
    /// Returns the same factor and rate for every amount.
    /// </summary>
    private static void GetFactors(double amount, out double factor, out double rate)
    {
        factor = 0.533;
        rate = 5.0;
    }
    #endregion

    #region Properties
    [Browsable(false), DefaultValue(0)]
    public double FirstAmount
    {
        get
        {
            // Returns -1 when the label is empty.
            if (this.lblFirstAmount.Text.Length > 0)
                return Convert.ToDouble(this.lblFirstAmount.Text);
            return -1;
        }
        set
        {
            // Detached so that the percent recomputed by the second amount handler cannot feed
            // back into the second amount.
            this.txtPercent.TextChanged -= this.txtPercent_TextChanged;
            this.lblFirstAmount.Text = value.ToString("0.000");
            ApplyFirstAmount(value);
            // ApplyFirstAmount has to come first: this assignment fires the second amount handler,
            // which reads the new base and rate.
            this.txtSecondAmount.Text = lblFirstAmount.Text;
            this.txtPercent.TextChanged += this.txtPercent_TextChanged;
        }
    }

    [Browsable(false), DefaultValue(0)]
    public double SecondAmount
    {
        get
        {
            double amount;
            // Returns -1 when the box is empty or its text does not parse.
            if (this.txtSecondAmount.TextLength > 0 && double.TryParse(this.txtSecondAmount.Text, out amount))
                return amount;
            return -1;
        }
        set
        {
            this.txtPercent.TextChanged -= this.txtPercent_TextChanged;
            this.txtSecondAmount.Text = value.ToString("0.000");
            this.txtPercent.TextChanged += this.txtPercent_TextChanged;
        }
    }

    [Browsable(false), DefaultValue(0)]
    public double FirstValue
    {
        get
        {
            if (this.lblFirstValue.Text.Length > 0)
                return Convert.ToDouble(this.lblFirstValue.Text);
            return -1;
        }
        set
        {
            this.lblFirstValue.Text = value.ToString("0.000");
            // This copy raises SecondValueChanged through the second value box's text handler.
            this.txtSecondValue.Text = lblFirstValue.Text;
        }
    }

    [Browsable(false), DefaultValue(0)]
    public double SecondValue
    {
        get
        {
            if (this.txtSecondValue.TextLength > 0)
                return Convert.ToDouble(this.txtSecondValue.Text);
            return -1;
        }
        set
        {
            this.txtSecondValue.Text = value.ToString("0.000");
        }
    }
    #endregion

    #region Events
    private void txtSecondAmount_TextChanged(object sender, EventArgs e)
    {
        // Skipped while the percent box has focus, because the percent is then the source and
        // rewriting it would loop; FirstValueChanged is raised either way.
        if (!this.txtPercent.ContainsFocus)
        {
            this.txtPercent.Text = CalculatePercent().ToString("0.000");
            UpdateResult(true);
        }
        OnFirstValueChanged();
    }

    private void txtPercent_TextChanged(object sender, EventArgs e)
    {
        // Skipped while the second amount box has focus, because that box is then the source.
        // Clamping reassigns the text and re-enters this handler once with 25, which passes the
        // check.
        if (this.txtSecondAmount.ContainsFocus)
            return;
        double percent;
        if (double.TryParse(this.txtPercent.Text, out percent) && percent > MaxPercent)
            this.txtPercent.Text = MaxPercent.ToString("0.000");
        this.txtSecondAmount.Text = CalculateAmountFromPercent().ToString("0.000");
        UpdateResult(false);
    }

    /// <summary>
    /// Unparsable text is ignored, and a factor above 1 restores the entry for the stored factor.
    /// Otherwise the second amount becomes FirstAmount times the factor, so 100 × 0.5 gives 50.000.
    /// </summary>
    private void cbxFirstFactor_Validating(object sender, CancelEventArgs e)
    {
        double factor;
        if (!double.TryParse(this.cbxFirstFactor.Text, out factor))
            return;
        if (factor > 1.0)
        {
            this.cbxFirstFactor.SelectedIndex = this.cbxFirstFactor.FindString(_factor.ToString());
            return;
        }
        double amount = FirstAmount * factor;
        this.txtSecondAmount.Text = string.Format("{0:0.000}", amount);
    }

    /// <summary>
    /// Same rule as the first factor, but FirstValue is scaled into the second value box.
    /// </summary>
    private void cbxSecondFactor_Validating(object sender, CancelEventArgs e)
    {
        double factor;
        if (!double.TryParse(this.cbxSecondFactor.Text, out factor))
            return;
        if (factor > 1.0)
        {
            this.cbxSecondFactor.SelectedIndex = this.cbxSecondFactor.FindString(_factor.ToString());
            return;
        }
        double value = FirstValue * factor;
        this.txtSecondValue.Text = string.Format("{0:0.000}", value);
    }

    private void txtSecondValue_TextChanged(object sender, EventArgs e)
    {
        OnSecondValueChanged();
    }

    private void OnFirstValueChanged()
    {
        FirstValueChanged?.Invoke(this, EventArgs.Empty);
    }

    private void OnSecondValueChanged()
    {
        SecondValueChanged?.Invoke(this, EventArgs.Empty);
    }
    #endregion

    // The results window reads this tab through IAmountInput.
    double IAmountInput.Price
    {
        get { return FirstAmount; }
        set { FirstAmount = value; }
    }

    double IAmountInput.Surface
    {
        get { return FirstValue; }
        set { FirstValue = value; }
    }

    double IAmountInput.TotalPrice
    {
        get { return SecondAmount; }
    }

    double IAmountInput.TotalSurface
    {
        get { return SecondValue; }
    }

    /// <summary>
    /// Raised on every change to the second amount text, not only when the first amount is set.
    /// </summary>
    event EventHandler IAmountInput.ListPriceChanged
    {
        add { FirstValueChanged += value; }
        remove { FirstValueChanged -= value; }
    }

    event EventHandler IAmountInput.TotalChanged
    {
        add { SecondValueChanged += value; }
        remove { SecondValueChanged -= value; }
    }
}
