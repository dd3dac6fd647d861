using System;
using System.Drawing;
using System.Windows.Forms;
using HxData.Model;

/// <summary>
/// The results window's nozzle-field layout and its pricing tab, as the other version of the
/// window (FittingFilterForm: ApplyLayout, GetPricingSchema, GetPricingTab, LoadTab) does them: the
/// eight nozzle fields in their grid, the pricing scheme chosen by family, application type and
/// settings, and the scheme's tab loaded into the notes split with its totals shown per unit.
/// </summary>
public partial class ExchangerDataForm
{
    /// <summary>
    /// Places the eight nozzle fields in two rows: the first two columns hold the first four fields
    /// (two each), the last two columns the others. No report family has the composite layout of
    /// the other version, so every family takes this grid.
    /// </summary>
    private void LayoutControls(ReportFlags parts)
    {
        int pad = 6;
        int rowHeight = 20;
        Control first = fittingPickerEight;
        int margin = first.Margin.Left;
        int cellWidth = first.Width + margin * 2;
        int cellHeight = first.Height + margin * 2;
        Point pt1 = new Point(pad + cellWidth, rowHeight);
        Point pt2 = new Point(pt1.X, pt1.Y + cellHeight);
        Point pt3 = new Point(pad, pt2.Y);
        Point pt4 = new Point(pad, pt1.Y);
        Point pt5 = new Point(pt1.X + cellWidth + margin * 2, pt1.Y);
        Point pt6 = new Point(pt5.X, pt2.Y);
        Point pt7 = new Point(pt5.X + cellWidth, pt3.Y);
        Point pt8 = new Point(pt7.X, pt4.Y);
        fittingPickerEight.Location = pt1;
        coverGrid.Location = pt2;
        fittingPickerSix.Location = pt3;
        boltGrid.Location = pt4;
        fittingPickerFour.Location = pt5;
        fittingPickerThree.Location = pt6;
        fittingPickerTwo.Location = pt7;
        fittingPickerOne.Location = pt8;
    }

    private PricingSchema GetPricingSchema(FamilyCodes familyCode, Money totalListPrice)
    {
        if (ShowListPrice(familyCode, totalListPrice)) {
            if (AppSetting.IsFifthFlagSet) {
                // Families from Maxchanger upward are priced by cost whatever the application
                // type, so this check comes before the type's.
                if (familyCode >= FamilyCodes.Maxchanger) {
                    return PricingSchema.TEMA_ByCost;
                }
                LayoutConfig layout = this.LayoutConfig;
                if (layout == LayoutConfig.Tema_93 || layout == LayoutConfig.Tema_99) {
                    return PricingSchema.Shah_ByCost;
                }
                if (layout == LayoutConfig.Tema_94 || layout == LayoutConfig.Tema_97) {
                    return PricingSchema.ALTERNATIVE_ByCost;
                }
                return PricingSchema.HEDH_ByCost;
            }
            // The stored number is cast as is; one no scheme has falls to ShowSchemaTab's default.
            return (PricingSchema)AppSetting.Settings[StringTable.GetString(24526)].AsInt();
        }
        return PricingSchema.HEDH_ByCost;
    }

    /// <summary>
    /// Shows the scheme's pricing tab and gives back its rates. A scheme without a tab of its own
    /// drops the notes tab and prices with plain layout settings.
    /// </summary>
    private IAmountInput ShowSchemaTab(PricingSchema schema)
    {
        IAmountInput rates;
        switch (schema) {
            case PricingSchema.Panel:
                rates = LoadSchemaTab(typeof(AmountEntryPanel));
                break;
            case PricingSchema.Shah_ByCost:
            case PricingSchema.ALTERNATIVE_ByCost:
                rates = LoadSchemaTab(typeof(PriceCalculator));
                break;
            case PricingSchema.TEMA_ByCost:
                rates = LoadSchemaTab(typeof(RateCalculatorControl2));
                break;
            default:
                mainTabs.TabPages.Remove(notesTab);
                rates = new LayoutSettings();
                break;
        }
        if (!(rates is LayoutSettings) && !mainTabs.TabPages.Contains(notesTab)) {
            mainTabs.TabPages.Add(notesTab);
        }
        return rates;
    }

    private IAmountInput LoadSchemaTab(Type tabType)
    {
        Control host = notesSplit.Panel1;
        // A tab of the same type is kept; the one replaced stops updating the prices.
        if (host.Controls.Count == 0 || host.Controls[0].GetType() != tabType) {
            if (host.Controls.Count > 0) {
                IAmountInput previous = (IAmountInput)host.Controls[0];
                previous.ListPriceChanged -= ShowUnitPrice;
                previous.TotalChanged -= ShowUnitSurface;
            }
            host.Controls.Clear();
            UserControl tab = (UserControl)Activator.CreateInstance(tabType);
            tab.Dock = DockStyle.Fill;
            host.Controls.Add(tab);
        }
        IAmountInput current = (IAmountInput)host.Controls[0];
        current.ListPriceChanged -= ShowUnitPrice;
        current.TotalChanged -= ShowUnitSurface;
        current.ListPriceChanged += ShowUnitPrice;
        current.TotalChanged += ShowUnitSurface;
        return current;
    }

    /// <summary>
    /// Shows the tab's price total per unit and keeps the shown, rounded value as the unit price,
    /// in the configured currency.
    /// </summary>
    private void ShowUnitPrice(object sender, EventArgs e)
    {
        ModelOutput output = GetSelectedItem();
        ImperialResistanceBox.Text = (flowRates.TotalPrice / output.Run.CurrencyFactor).ToString(StringTable.GetText2(24233));
        double shown;
        double.TryParse(ImperialResistanceBox.Text, out shown);
        output.Design.PricePerUnit.Amount = new Money(CurrencyItem.FindCurrency(AppSettings2.Currency).DbCurrency, shown);
    }

    /// <summary>
    /// Shows the tab's shroud total per unit and keeps the shown value as the shroud price, in the
    /// unit price's currency.
    /// </summary>
    private void ShowUnitSurface(object sender, EventArgs e)
    {
        ModelOutput output = GetSelectedItem();
        MetricResistanceBox.Text = (flowRates.TotalSurface / output.Run.CurrencyFactor).ToString(StringTable.GetText2(24233));
        double shown;
        double.TryParse(MetricResistanceBox.Text, out shown);
        SuperchangerDesign design = output.Design as SuperchangerDesign;
        if (design != null) {
            design.ShroudPrice.Amount = new Money(output.Design.PricePerUnit.Amount.Currency, shown);
        }
    }
}
