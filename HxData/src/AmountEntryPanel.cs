/*
 * Shows a quote's price and cost figures in a two-column panel and reads them back as numbers.
 * LoadQuote runs only when the control sits on an ExchangerDataForm. It converts the model's
 * prices and costs from the database currency into the configured one, formats them and writes
 * them into the text boxes, hiding the cost column when a setting says so. Each amount property
 * then parses its box's current text, so callers read whatever the user has since typed. The
 * IAmountInput members map onto these properties and onto two override fields that, once set, take
 * precedence over the displayed total and fee.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Price-column boxes sit directly on the control. Cost-column boxes sit inside costPanel, and
/// their currency labels sit in currencyPanel to its right.
/// </summary>
public class AmountEntryPanel : UserControl, IAmountView, IAmountInput
{
    /// <summary>
    /// Holds designer-managed components; Dispose releases it only when it is not null.
    /// </summary>
    private IContainer components = null;

    private NumericTextBox totalBox;
    private NumericTextBox feeBox;
    private NumericTextBox shippingBox;
    private NumericTextBox discountBox;
    private NumericTextBox taxBox;
    private NumericTextBox subtotalBox;
    private NumericTextBox rebateBox;
    private NumericTextBox surchargeBox;
    private NumericTextBox adjustmentBox;
    private NumericTextBox depositBox;
    private NumericTextBox creditBox;
    private NumericTextBox balanceBox;
    private Label priceHeaderLabel;
    private Label costHeaderLabel;
    private Panel costPanel;
    private Panel currencyPanel;
    private Label depositCurrencyLabel;
    private Label creditCurrencyLabel;
    private Label rebateCurrencyLabel;
    private Label surchargeCurrencyLabel;
    private Label adjustmentCurrencyLabel;
    private Label balanceCurrencyLabel;

    /// <summary>
    /// -1 means "not set": ReportedTotal follows the parsed total box until another value is
    /// assigned, and assigning -1 restores that fallback.
    /// </summary>
    private double reportedTotal = -1;
    private double reportedFee = -1;

    public AmountEntryPanel()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Fills both columns from the model output, converted from the database currency into the
    /// configured one. Frame amounts are written only for a SuperchangerDesign.
    /// </summary>
    public void LoadQuote(ModelOutput output)
    {
        ExchangerDataForm form = ParentForm as ExchangerDataForm;

        // Outside the results window, nothing is loaded and every box keeps its previous text.
        if (form == null)
            return;

        // Compares a setting with a fixed string-table value; only a match shows the cost column.
        bool showCost = AppSetting.Settings[StringTable.tne(24842)].MatchesValue(StringTable.tne(4018));

        // Without the cost column, the currency labels slide left into its place so they sit
        // beside the price column instead of after a gap.
        if (!showCost)
            currencyPanel.Left = costPanel.Left;

        costPanel.Visible = showCost;

        // Looked up from the configured currency code; its DbCurrency is the source currency for
        // every Convert below.
        CurrencyInfo currency = CurrencyInfo.FindCurrency(AppSettings2.Currency);

        // Two nozzle price sums, one per flag value. The true sum fills the first row of each
        // column (subtotalBox, balanceBox) and the false sum fills the second (taxBox, creditBox).
        Pricing2 primary = output.Answer.SumNozzlePrices(true);
        Pricing2 secondary = output.Answer.SumNozzlePrices(false);

        // Replaces the placeholder text each currency label got in InitializeComponent with the
        // configured currency code.
        balanceCurrencyLabel.Text = AppSettings2.Currency;
        creditCurrencyLabel.Text = AppSettings2.Currency;
        depositCurrencyLabel.Text = AppSettings2.Currency;
        adjustmentCurrencyLabel.Text = AppSettings2.Currency;
        rebateCurrencyLabel.Text = AppSettings2.Currency;
        surchargeCurrencyLabel.Text = AppSettings2.Currency;

        double primaryPrice = CurrencyInfo.Convert(currency.DbCurrency, primary.Price, true);
        // Every amount uses this same string-table format, as do the DisplayedTotal and Surface
        // setters, so text written here parses back through the TryParse getters.
        string primaryPriceToString = primaryPrice.ToString(StringTable.tne(46052));

        double secondaryPrice = CurrencyInfo.Convert(currency.DbCurrency, secondary.Price, true);
        string secondaryPriceToString = secondaryPrice.ToString(StringTable.tne(46052));

        double platePrice = CurrencyInfo.Convert(currency.DbCurrency, output.Answer.PlatePricePerUnit.Price, true);
        string platePriceToString = platePrice.ToString(StringTable.tne(46052));

        double unitPrice = CurrencyInfo.Convert(currency.DbCurrency, output.Answer.PricePerUnit.Price, true);
        string unitPriceToString = unitPrice.ToString(StringTable.tne(46052));

        double primaryCost = CurrencyInfo.Convert(currency.DbCurrency, primary.Cost, true);
        string primaryCostToString = primaryCost.ToString(StringTable.tne(46052));

        double secondaryCost = CurrencyInfo.Convert(currency.DbCurrency, secondary.Cost, true);
        string secondaryCostToString = secondaryCost.ToString(StringTable.tne(46052));

        double plateCost = CurrencyInfo.Convert(currency.DbCurrency, output.Answer.PlatePricePerUnit.Cost, true);
        string plateCostToString = plateCost.ToString(StringTable.tne(46052));

        double unitCost = CurrencyInfo.Convert(currency.DbCurrency, output.Answer.PricePerUnit.Cost, true);
        string unitCostToString = unitCost.ToString(StringTable.tne(46052));

        // For other models, shippingBox and adjustmentBox are cleared, so they read as zero.
        SuperchangerDesign superchanger = output.Answer as SuperchangerDesign;

        if (superchanger != null)
        {
            double framePrice = CurrencyInfo.Convert(currency.DbCurrency, superchanger.FramePrice.Price, true);
            string framePriceToString = framePrice.ToString(StringTable.tne(46052));

            double frameCost = CurrencyInfo.Convert(currency.DbCurrency, superchanger.FramePrice.Cost, true);
            string frameCostToString = frameCost.ToString(StringTable.tne(46052));

            // Frame price goes into the price column's fourth row and frame cost into the cost
            // column's fourth row.
            shippingBox.Text = framePriceToString;
            adjustmentBox.Text = frameCostToString;
        }
        else
        {
            shippingBox.Text = string.Empty;
            adjustmentBox.Text = string.Empty;
        }

        // Rows pair up across columns: a price in a left box and its cost in costPanel. For
        // example, plate price goes into discountBox and plate cost into depositBox. feeBox and
        // surchargeBox are not written here, so they keep their previous text.
        subtotalBox.Text = primaryPriceToString;
        balanceBox.Text = primaryCostToString;
        taxBox.Text = secondaryPriceToString;
        creditBox.Text = secondaryCostToString;
        discountBox.Text = platePriceToString;
        depositBox.Text = plateCostToString;
        totalBox.Text = unitPriceToString;
        rebateBox.Text = unitCostToString;
    }

    /// <summary>
    /// Each amount getter parses its box with double.TryParse under the current culture. Empty or
    /// non-numeric text, such as a cleared shippingBox, reads as 0 rather than throwing.
    /// </summary>
    public double Subtotal
    {
        get
        {
            double amount;

            if (!double.TryParse(subtotalBox.Text, out amount))
            {
                return 0;
            }

            return amount;
        }
    }

    public double Tax
    {
        get
        {
            double amount;

            if (!double.TryParse(taxBox.Text, out amount))
            {
                return 0;
            }

            return amount;
        }
    }

    public double Discount
    {
        get
        {
            double amount;

            if (!double.TryParse(discountBox.Text, out amount))
            {
                return 0;
            }

            return amount;
        }
    }

    public double Shipping
    {
        get
        {
            double amount;

            if (!double.TryParse(shippingBox.Text, out amount))
            {
                return 0;
            }

            return amount;
        }
    }

    public double Total
    {
        get
        {
            double amount;

            if (!double.TryParse(totalBox.Text, out amount))
            {
                return 0;
            }

            return amount;
        }
    }

    /// <summary>
    /// LoadQuote never fills feeBox; it gets text only from the user or from the
    /// IAmountInput.Surface setter.
    /// </summary>
    public double Fee
    {
        get
        {
            double amount;

            if (!double.TryParse(feeBox.Text, out amount))
            {
                return 0;
            }

            return amount;
        }
    }

    public double Balance
    {
        get
        {
            double amount;

            if (!double.TryParse(balanceBox.Text, out amount))
            {
                return 0;
            }

            return amount;
        }
    }

    public double Credit
    {
        get
        {
            double amount;

            if (!double.TryParse(creditBox.Text, out amount))
            {
                return 0;
            }

            return amount;
        }
    }

    public double Deposit
    {
        get
        {
            double amount;

            if (!double.TryParse(depositBox.Text, out amount))
            {
                return 0;
            }

            return amount;
        }
    }

    public double Adjustment
    {
        get
        {
            double amount;

            if (!double.TryParse(adjustmentBox.Text, out amount))
            {
                return 0;
            }

            return amount;
        }
    }

    public double Rebate
    {
        get
        {
            double amount;

            if (!double.TryParse(rebateBox.Text, out amount))
            {
                return 0;
            }

            return amount;
        }
    }

    public double Surcharge
    {
        get
        {
            double amount;

            if (!double.TryParse(surchargeBox.Text, out amount))
            {
                return 0;
            }

            return amount;
        }
    }

    /// <summary>
    /// The setter formats the value into totalBox, so a later read returns the parsed text rather
    /// than the exact double that was assigned.
    /// </summary>
    public double DisplayedTotal
    {
        get { return Total; }
        set { totalBox.Text = value.ToString(StringTable.tne(46052)); }
    }

    /// <summary>
    /// After ReportedTotal = 1200, this returns 1200 whatever totalBox holds. Before any
    /// assignment, it returns DisplayedTotal.
    /// </summary>
    public double ReportedTotal
    {
        get
        {
            if (reportedTotal != -1)
                return reportedTotal;

            return DisplayedTotal;
        }
        set { reportedTotal = value; }
    }

    /// <summary>
    /// Surface is the fee box: setting it formats the value into feeBox, and ReportedFee falls back
    /// to that box.
    /// </summary>
    double IAmountInput.Surface
    {
        get { return Fee; }
        set { feeBox.Text = value.ToString(StringTable.tne(46052)); }
    }

    /// <summary>
    /// Follows the same -1 rule as ReportedTotal, with the parsed feeBox as the fallback.
    /// </summary>
    public double ReportedFee
    {
        get
        {
            if (reportedFee != -1)
                return reportedFee;

            return Fee;
        }
        set { reportedFee = value; }
    }

    public event EventHandler AmountChanged;

    public event EventHandler StatusChanged;

    // The results window reads this tab through IAmountInput: the list price is the displayed
    // total, the shroud price the fee, and their totals the reported ones.
    double IAmountInput.Price
    {
        get { return DisplayedTotal; }
        set { DisplayedTotal = value; }
    }

    double IAmountInput.TotalPrice
    {
        get { return ReportedTotal; }
    }

    double IAmountInput.TotalSurface
    {
        get { return ReportedFee; }
    }

    /// <summary>
    /// Handlers added through these interface events are stored on AmountChanged and StatusChanged,
    /// so they run only when those events are raised.
    /// </summary>
    event EventHandler IAmountInput.ListPriceChanged
    {
        add { AmountChanged += value; }
        remove { AmountChanged -= value; }
    }

    event EventHandler IAmountInput.TotalChanged
    {
        add { StatusChanged += value; }
        remove { StatusChanged -= value; }
    }

    protected override void Dispose(bool disposing)
    {
        // Designer components are released only on an explicit dispose, before the base class
        // disposes the child controls.
        if (disposing && (components != null))
            components.Dispose();

        base.Dispose(disposing);
    }

    /// <summary>
    /// Lays out six price rows at x=96, with tab order 0 to 5 running top to bottom: subtotal, tax,
    /// discount, shipping, total, fee. The cost boxes in costPanel use the same row order: balance,
    /// credit, deposit, adjustment, rebate, surcharge. currencyPanel starts at x=308, just right of
    /// costPanel at x=202, which is where LoadQuote moves it when costs are hidden. Layout is
    /// suspended while controls are added and resumed at the end.
    /// </summary>
    private void InitializeComponent()
    {
        totalBox = new NumericTextBox();
        feeBox = new NumericTextBox();
        shippingBox = new NumericTextBox();
        discountBox = new NumericTextBox();
        taxBox = new NumericTextBox();
        subtotalBox = new NumericTextBox();
        rebateBox = new NumericTextBox();
        surchargeBox = new NumericTextBox();
        adjustmentBox = new NumericTextBox();
        depositBox = new NumericTextBox();
        creditBox = new NumericTextBox();
        balanceBox = new NumericTextBox();
        priceHeaderLabel = new Label();
        costHeaderLabel = new Label();
        costPanel = new Panel();
        currencyPanel = new Panel();
        depositCurrencyLabel = new Label();
        creditCurrencyLabel = new Label();
        rebateCurrencyLabel = new Label();
        surchargeCurrencyLabel = new Label();
        adjustmentCurrencyLabel = new Label();
        balanceCurrencyLabel = new Label();
        Label totalLabel = new Label();
        Label feeLabel = new Label();
        Label shippingLabel = new Label();
        Label discountLabel = new Label();
        Label taxLabel = new Label();
        Label subtotalLabel = new Label();
        costPanel.SuspendLayout();
        currencyPanel.SuspendLayout();
        SuspendLayout();
        //
        // totalLabel
        //
        totalLabel.AutoSize = true;
        totalLabel.Location = new Point(64, 137);
        totalLabel.Name = StringTable.tne(4778);
        totalLabel.Size = new Size(26, 13);
        totalLabel.TabIndex = 13;
        totalLabel.Text = StringTable.tne(59241);
        //
        // feeLabel
        //
        feeLabel.AutoSize = true;
        feeLabel.Location = new Point(49, 163);
        feeLabel.Name = StringTable.tne(4811);
        feeLabel.Size = new Size(41, 13);
        feeLabel.TabIndex = 14;
        feeLabel.Text = StringTable.tne(24500);
        //
        // shippingLabel
        //
        shippingLabel.AutoSize = true;
        shippingLabel.Location = new Point(54, 111);
        shippingLabel.Name = StringTable.tne(4841);
        shippingLabel.Size = new Size(36, 13);
        shippingLabel.TabIndex = 12;
        shippingLabel.Text = StringTable.tne(31040);
        //
        // discountLabel
        //
        discountLabel.AutoSize = true;
        discountLabel.Location = new Point(54, 85);
        discountLabel.Name = StringTable.tne(4868);
        discountLabel.Size = new Size(36, 13);
        discountLabel.TabIndex = 11;
        discountLabel.Text = StringTable.tne(59246);
        //
        // taxLabel
        //
        taxLabel.AutoSize = true;
        taxLabel.Location = new Point(22, 59);
        taxLabel.Name = StringTable.tne(4888);
        taxLabel.Size = new Size(68, 13);
        taxLabel.TabIndex = 10;
        taxLabel.Text = StringTable.tne(59253);
        //
        // subtotalLabel
        //
        subtotalLabel.AutoSize = true;
        subtotalLabel.Location = new Point(26, 33);
        subtotalLabel.Name = StringTable.tne(4918);
        subtotalLabel.Size = new Size(64, 13);
        subtotalLabel.TabIndex = 9;
        subtotalLabel.Text = StringTable.tne(59266);
        //
        // totalBox
        //
        totalBox.DecimalPlaces = 0;
        totalBox.Location = new Point(96, 134);
        totalBox.Name = StringTable.tne(59278);
        totalBox.Size = new Size(100, 20);
        totalBox.InputMode = ColumnKind.Any;
        totalBox.TabIndex = 4;
        //
        // feeBox
        //
        feeBox.DecimalPlaces = 0;
        feeBox.Location = new Point(96, 160);
        feeBox.Name = StringTable.tne(59306);
        feeBox.Size = new Size(100, 20);
        feeBox.InputMode = ColumnKind.Any;
        feeBox.TabIndex = 5;
        //
        // shippingBox
        //
        shippingBox.DecimalPlaces = 0;
        shippingBox.Location = new Point(96, 108);
        shippingBox.Name = StringTable.tne(59335);
        shippingBox.Size = new Size(100, 20);
        shippingBox.InputMode = ColumnKind.Any;
        shippingBox.TabIndex = 3;
        //
        // discountBox
        //
        discountBox.DecimalPlaces = 0;
        discountBox.Location = new Point(96, 82);
        discountBox.Name = StringTable.tne(59363);
        discountBox.Size = new Size(100, 20);
        discountBox.InputMode = ColumnKind.Any;
        discountBox.TabIndex = 2;
        //
        // taxBox
        //
        taxBox.DecimalPlaces = 0;
        taxBox.Location = new Point(96, 56);
        taxBox.Name = StringTable.tne(59392);
        taxBox.Size = new Size(100, 20);
        taxBox.InputMode = ColumnKind.Any;
        taxBox.TabIndex = 1;
        //
        // subtotalBox
        //
        subtotalBox.DecimalPlaces = 0;
        subtotalBox.Location = new Point(96, 30);
        subtotalBox.Name = StringTable.tne(59426);
        subtotalBox.Size = new Size(100, 20);
        subtotalBox.InputMode = ColumnKind.Any;
        subtotalBox.TabIndex = 0;
        //
        // rebateBox
        //
        rebateBox.DecimalPlaces = 0;
        rebateBox.Location = new Point(3, 124);
        rebateBox.Name = StringTable.tne(59459);
        rebateBox.Size = new Size(100, 20);
        rebateBox.InputMode = ColumnKind.Any;
        rebateBox.TabIndex = 4;
        //
        // surchargeBox
        //
        surchargeBox.DecimalPlaces = 0;
        surchargeBox.Location = new Point(3, 150);
        surchargeBox.Name = StringTable.tne(59486);
        surchargeBox.Size = new Size(100, 20);
        surchargeBox.InputMode = ColumnKind.Any;
        surchargeBox.TabIndex = 5;
        //
        // adjustmentBox
        //
        adjustmentBox.DecimalPlaces = 0;
        adjustmentBox.Location = new Point(3, 98);
        adjustmentBox.Name = StringTable.tne(59514);
        adjustmentBox.Size = new Size(100, 20);
        adjustmentBox.InputMode = ColumnKind.Any;
        adjustmentBox.TabIndex = 3;
        //
        // depositBox
        //
        depositBox.DecimalPlaces = 0;
        depositBox.Location = new Point(3, 72);
        depositBox.Name = StringTable.tne(59541);
        depositBox.Size = new Size(100, 20);
        depositBox.InputMode = ColumnKind.Any;
        depositBox.TabIndex = 2;
        //
        // creditBox
        //
        creditBox.DecimalPlaces = 0;
        creditBox.Location = new Point(3, 46);
        creditBox.Name = StringTable.tne(59569);
        creditBox.Size = new Size(100, 20);
        creditBox.InputMode = ColumnKind.Any;
        creditBox.TabIndex = 1;
        //
        // balanceBox
        //
        balanceBox.DecimalPlaces = 0;
        balanceBox.Location = new Point(3, 20);
        balanceBox.Name = StringTable.tne(59602);
        balanceBox.Size = new Size(100, 20);
        balanceBox.InputMode = ColumnKind.Any;
        balanceBox.TabIndex = 0;
        //
        // priceHeaderLabel
        //
        priceHeaderLabel.AutoSize = true;
        priceHeaderLabel.Location = new Point(121, 14);
        priceHeaderLabel.Name = StringTable.tne(59634);
        priceHeaderLabel.Size = new Size(50, 13);
        priceHeaderLabel.TabIndex = 8;
        priceHeaderLabel.Text = StringTable.tne(24367);
        //
        // costHeaderLabel
        //
        costHeaderLabel.AutoSize = true;
        costHeaderLabel.Location = new Point(20, 4);
        costHeaderLabel.Name = StringTable.tne(59649);
        costHeaderLabel.Size = new Size(66, 13);
        costHeaderLabel.TabIndex = 6;
        costHeaderLabel.Text = StringTable.tne(34178);
        //
        // costPanel
        //
        costPanel.Controls.Add(costHeaderLabel);
        costPanel.Controls.Add(rebateBox);
        costPanel.Controls.Add(surchargeBox);
        costPanel.Controls.Add(adjustmentBox);
        costPanel.Controls.Add(depositBox);
        costPanel.Controls.Add(creditBox);
        costPanel.Controls.Add(balanceBox);
        costPanel.Location = new Point(202, 10);
        costPanel.Name = StringTable.tne(59663);
        costPanel.Size = new Size(107, 174);
        costPanel.TabIndex = 6;
        //
        // currencyPanel
        //
        currencyPanel.Controls.Add(depositCurrencyLabel);
        currencyPanel.Controls.Add(creditCurrencyLabel);
        currencyPanel.Controls.Add(rebateCurrencyLabel);
        currencyPanel.Controls.Add(surchargeCurrencyLabel);
        currencyPanel.Controls.Add(adjustmentCurrencyLabel);
        currencyPanel.Controls.Add(balanceCurrencyLabel);
        currencyPanel.Location = new Point(308, 10);
        currencyPanel.Name = StringTable.tne(59680);
        currencyPanel.Size = new Size(35, 174);
        currencyPanel.TabIndex = 7;
        //
        // depositCurrencyLabel
        //
        depositCurrencyLabel.AutoSize = true;
        depositCurrencyLabel.Location = new Point(3, 75);
        depositCurrencyLabel.Name = StringTable.tne(59694);
        depositCurrencyLabel.Size = new Size(30, 13);
        depositCurrencyLabel.TabIndex = 2;
        depositCurrencyLabel.Text = StringTable.tne(23629);
        //
        // creditCurrencyLabel
        //
        creditCurrencyLabel.AutoSize = true;
        creditCurrencyLabel.Location = new Point(3, 49);
        creditCurrencyLabel.Name = StringTable.tne(59714);
        creditCurrencyLabel.Size = new Size(30, 13);
        creditCurrencyLabel.TabIndex = 1;
        creditCurrencyLabel.Text = StringTable.tne(23629);
        //
        // rebateCurrencyLabel
        //
        rebateCurrencyLabel.AutoSize = true;
        rebateCurrencyLabel.Location = new Point(3, 127);
        rebateCurrencyLabel.Name = StringTable.tne(59738);
        rebateCurrencyLabel.Size = new Size(30, 13);
        rebateCurrencyLabel.TabIndex = 4;
        rebateCurrencyLabel.Text = StringTable.tne(23629);
        //
        // surchargeCurrencyLabel
        //
        surchargeCurrencyLabel.AutoSize = true;
        surchargeCurrencyLabel.Location = new Point(3, 153);
        surchargeCurrencyLabel.Name = StringTable.tne(59757);
        surchargeCurrencyLabel.Size = new Size(30, 13);
        surchargeCurrencyLabel.TabIndex = 5;
        surchargeCurrencyLabel.Text = StringTable.tne(23629);
        //
        // adjustmentCurrencyLabel
        //
        adjustmentCurrencyLabel.AutoSize = true;
        adjustmentCurrencyLabel.Location = new Point(3, 101);
        adjustmentCurrencyLabel.Name = StringTable.tne(59777);
        adjustmentCurrencyLabel.Size = new Size(30, 13);
        adjustmentCurrencyLabel.TabIndex = 3;
        adjustmentCurrencyLabel.Text = StringTable.tne(23629);
        //
        // balanceCurrencyLabel
        //
        balanceCurrencyLabel.AutoSize = true;
        balanceCurrencyLabel.Location = new Point(3, 23);
        balanceCurrencyLabel.Name = StringTable.tne(59796);
        balanceCurrencyLabel.Size = new Size(30, 13);
        balanceCurrencyLabel.TabIndex = 0;
        balanceCurrencyLabel.Text = StringTable.tne(23629);
        //
        // AmountEntryPanel
        //
        AutoScaleDimensions = new SizeF(6F, 13F);
        AutoScaleMode = AutoScaleMode.Font;
        Controls.Add(currencyPanel);
        Controls.Add(costPanel);
        Controls.Add(priceHeaderLabel);
        Controls.Add(subtotalLabel);
        Controls.Add(taxLabel);
        Controls.Add(discountLabel);
        Controls.Add(shippingLabel);
        Controls.Add(feeLabel);
        Controls.Add(totalLabel);
        Controls.Add(subtotalBox);
        Controls.Add(taxBox);
        Controls.Add(discountBox);
        Controls.Add(shippingBox);
        Controls.Add(feeBox);
        Controls.Add(totalBox);
        Name = StringTable.tne(59819);
        Size = new Size(648, 377);
        costPanel.ResumeLayout(false);
        costPanel.PerformLayout();
        currencyPanel.ResumeLayout(false);
        currencyPanel.PerformLayout();
        ResumeLayout(false);
        PerformLayout();
    }
}
