/*
 * Places the form's eight field controls, chooses a pricing schema, hosts the matching pricing
 * panel, and copies calculated totals into the active design's quote. GetPricingSchema picks a
 * schema from the family code, a setting and Layout. GetPricingTab turns that schema into a panel
 * through LoadTab, which hosts one control in dimensionsSplit.Panel1 and wires its
 * ListPriceChanged and TotalChanged events to ApplyListPrice and RefreshTotal. Those handlers
 * format sizeRules totals, parse the shown text back and store it as Money on the quote.
 * LoadResistanceValues fills display members and resistance values from a chosen model, then marks
 * the form loaded.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using CustomForms;
using HxData.Model;

public partial class FittingFilterForm : PersistStateForm
{
	private void SetBoxValue<T>(BindableComboBox box, T value)
	{
		// When the value matches no item, SelectedValue reads back null, so the box falls back to
		// its first entry instead of showing no selection.
		box.SelectedValue = value;
		if (box.SelectedValue == null) {
			box.SelectedIndex = 0;
		}
	}

	private void ApplyLayout(ModelType2 p_ModelType)
	{
		int pad = 6;
		int rowHeight = 20;
		int childHeight = DiameterField.Height;
		int childWidth = DiameterField.Width;
		int margin = DiameterField.Margin.Left;
		// cell_w is one field plus its margin on both sides, and H1 is one row step. With a 100x20
		// field and margin 3: cell_w 106, H1 26.
		int cell_w = childWidth + margin * 2;
		int H1 = childHeight + margin * 2;
		if (p_ModelType == ModelType2.Composites_inlet_outlet || p_ModelType == ModelType2.Composites_split) {
			// With the numbers above, the left column is (6,30) and (6,56), the middle columns are
			// (112,20), (218,20), (112,66) and (218,66), and the right column is (324,30) and
			// (324,56). The side columns sit half a field lower than the top middle row.
			Point pt1 = new Point(pad, rowHeight + childHeight / 2);
			Point pt2 = new Point(pad, pt1.Y + H1);
			Point pt3 = new Point(pad + cell_w, rowHeight);
			Point pt4 = new Point(pt3.X + cell_w, rowHeight);
			Point pt5 = new Point(pt4.X + cell_w, pt1.Y);
			Point pt6 = new Point(pt5.X, pt2.Y);
			Point pt7 = new Point(pt3.X, pt2.Y + childHeight / 2);
			Point pt8 = new Point(pt4.X, pt7.Y);
			DiameterField.Location = pt5;
			FittingField.Location = pt6;
			GasketField.Location = pt2;
			ColorField.Location = pt1;
			SurfaceField.Location = pt3;
			ThicknessField.Location = pt7;
			LocationField.Location = pt8;
			ModelField.Location = pt4;
		} else {
			// Two rows of four columns at y 20 and 46. With the same numbers the column x values
			// are 6, 112, 224 and 330.
			Point pt1 = new Point(pad + cell_w, rowHeight);
			Point pt2 = new Point(pt1.X, pt1.Y + H1);
			Point pt3 = new Point(pad, pt2.Y);
			Point pt4 = new Point(pad, pt1.Y);
			// This column gets an extra margin*2 gap, so the last two columns sit farther right
			// than an even cell_w step.
			Point pt5 = new Point(pt1.X + cell_w + margin * 2, pt1.Y);
			Point pt6 = new Point(pt5.X, pt2.Y);
			Point pt7 = new Point(pt5.X + cell_w, pt3.Y);
			Point pt8 = new Point(pt7.X, pt4.Y);
			DiameterField.Location = pt1;
			FittingField.Location = pt2;
			GasketField.Location = pt3;
			ColorField.Location = pt4;
			SurfaceField.Location = pt5;
			ThicknessField.Location = pt6;
			LocationField.Location = pt7;
			ModelField.Location = pt8;
		}
	}

	private PricingSchema GetPricingSchema(HxData.Model.FamilyCodes familyCode, Money totalListPrice)
	{
		// When the list price is not shown, or after every branch below, HEDH_ByCost is the
		// fallback.
		if (ShowListPrice(familyCode, totalListPrice)) {
			if (AppSetting.Settings[StringTable.GetString(23692)].MatchesValue(StringTable.GetString(4018))) {
				// Family codes whose numeric value is 30 or more take TEMA_ByCost before Layout is
				// checked.
				if (( int)familyCode >= 30) {
					return PricingSchema.TEMA_ByCost;
				}

				FontStyle2 layout = Layout;
				switch (layout)
				{
					case FontStyle2.Tema_93:
					case FontStyle2.Tema_99:
						return PricingSchema.Shah_ByCost;
					default:
						break;
				}

				if (layout == FontStyle2.Tema_94) {
					return PricingSchema.ALTERNATIVE_ByCost;
				}

				if (layout == FontStyle2.Tema_97) {
					return PricingSchema.ALTERNATIVE_ByCost;
				}

				return PricingSchema.HEDH_ByCost;
			}

			// The stored integer is cast straight to PricingSchema.
			return (PricingSchema)AppSetting.Settings[StringTable.GetString(24526)].AsInt();
		}

		return PricingSchema.HEDH_ByCost;
	}

	private IAmountInput GetPricingTab(PricingSchema schema)
	{
		IAmountInput pricingTab = null;
		// Any schema without its own case, HEDH_ByCost included, drops dimensionsTab and returns a
		// new LayoutSettings that is not hosted in the form.
		switch (schema)
		{
			case PricingSchema.ManualEntry:
				pricingTab = LoadTab(typeof(AmountEntryPanel));
				break;
			case PricingSchema.Shah_ByCost:
			case PricingSchema.ALTERNATIVE_ByCost:
				pricingTab = LoadTab(typeof(PriceCalculator));
				break;
			case PricingSchema.TEMA_ByCost:
				pricingTab = LoadTab(typeof(RateCalculatorControl2));
				break;
			default:
				mainTabs.TabPages.Remove(dimensionsTab);
				pricingTab = new LayoutSettings();
				break;
		}
		// Hosted panels need dimensionsTab, so it is added back if an earlier call removed it.
		if (!(pricingTab is LayoutSettings)) {
			TabControl tabs = mainTabs;
			if (!tabs.TabPages.Contains(dimensionsTab)) {
				tabs.TabPages.Add(dimensionsTab);
			}
		}
		return pricingTab;
	}

	private IAmountInput LoadTab(Type p_ProgrammedUserControl)
	{
		Control host = dimensionsSplit.Panel1;
		// An existing control is reused only when its exact runtime type equals the requested
		// type.
		if (host.Controls.Count == 0 || !host.Controls[0].GetType().Equals(p_ProgrammedUserControl)) {
			if (host.Controls.Count > 0) {
				// Handlers are detached from the outgoing panel before it is cleared, so it no
				// longer calls into this form.
				IAmountInput previous = host.Controls[0] as IAmountInput;
				previous.ListPriceChanged -= ApplyListPrice;
				previous.TotalChanged -= RefreshTotal;
			}
			host.Controls.Clear();
			// The type must be a UserControl with a parameterless constructor.
			UserControl HT = (UserControl)Activator.CreateInstance(p_ProgrammedUserControl);
			HT.Dock = DockStyle.Fill;
			host.Controls.Add(HT);
		}
		// Handlers are attached on every call, including when the existing control is reused.
		IAmountInput current = host.Controls[0] as IAmountInput;
		current.ListPriceChanged += ApplyListPrice;
		current.TotalChanged += RefreshTotal;
		return current;
	}

	private void RefreshTotal(object sender, EventArgs e)
	{
		// The total is divided by the currency factor and formatted for display.
		dimensionValue11.Text = (sizeRules.TotalSurface / GetActiveDesign().Units.CurrencyFactor).ToString(StringTable.GetString(24497));
		double dummyValue;
		// The shown text is parsed back so that the stored amount matches the displayed rounding.
		// If parsing fails, the amount becomes 0.
		double.TryParse(dimensionValue11.Text, out dummyValue);
		Currency currency = GetActiveDesign().Quote.PricePerUnit.Amount.Currency;
		(GetActiveDesign().Quote as SuperchangerDesign).ShroudPrice.Amount = new Money(currency, dummyValue);
	}

	private void ApplyListPrice(object sender, EventArgs e)
	{
		dimensionValue1.Text = (sizeRules.TotalPrice / GetActiveDesign().Units.CurrencyFactor).ToString(StringTable.GetString(24497));
		double dummyValue;
		double.TryParse(dimensionValue1.Text, out dummyValue);
		// The price uses the first currency that IsDefaultCurrency accepts, not the quote's own
		// currency.
		Currency defaultCurrency = Settings.Currencies.Where(IsDefaultCurrency).FirstOrDefault();
		GetActiveDesign().Quote.PricePerUnit.Amount = new Money(defaultCurrency, dummyValue);
	}

	private void LoadResistanceValues(ExchangerModel whichMatch)
	{
		EngineeringStandards AvailableStandard = whichMatch.EngineeringStandard.Standard;
		// TEMA, ASME and ASTM models use one display member for all eleven boxes. Every other
		// standard uses another.
		if (AvailableStandard == EngineeringStandards.TEMA || AvailableStandard == EngineeringStandards.ASME || AvailableStandard == EngineeringStandards.ASTM) {
			plateMatlGroup.DisplayMember = StringTable.GetString(24540);
			bellUnitGroupB.DisplayMember = StringTable.GetString(24540);
			betaBox.DisplayMember = StringTable.GetString(24540);
			alphaBox.DisplayMember = StringTable.GetString(24540);
			etaBox.DisplayMember = StringTable.GetString(24540);
			frameSupportMatlGroup.DisplayMember = StringTable.GetString(24540);
			boltAssyMatlGroup.DisplayMember = StringTable.GetString(24540);
			heatTransferUnitGroup7.DisplayMember = StringTable.GetString(24540);
			flowUnitGroupB.DisplayMember = StringTable.GetString(24540);
			epsilonBox.DisplayMember = StringTable.GetString(24540);
			deltaBox.DisplayMember = StringTable.GetString(24540);
		} else {
			plateMatlGroup.DisplayMember = StringTable.GetString(24544);
			bellUnitGroupB.DisplayMember = StringTable.GetString(24544);
			betaBox.DisplayMember = StringTable.GetString(24544);
			alphaBox.DisplayMember = StringTable.GetString(24544);
			etaBox.DisplayMember = StringTable.GetString(24544);
			frameSupportMatlGroup.DisplayMember = StringTable.GetString(24544);
			boltAssyMatlGroup.DisplayMember = StringTable.GetString(24544);
			heatTransferUnitGroup7.DisplayMember = StringTable.GetString(24544);
			flowUnitGroupB.DisplayMember = StringTable.GetString(24544);
			epsilonBox.DisplayMember = StringTable.GetString(24544);
			deltaBox.DisplayMember = StringTable.GetString(24544);
		}
		// The model's fouling resistance is converted to the unit system's default type before it
		// is shown.
		resistanceControl.Value = whichMatch.FoulingResistance.Convert(unitSystem.DefaultFoulingResistance);
		resistanceControl.SelectedHXResistanceType = unitSystem.DefaultFoulingResistance;
		descriptionLabel.Text = NumberFormat2.FormatNumber(whichMatch.OptionValue);
		ShowModel(whichMatch);
		ArrangeControls(controlGrid);
		// isLoaded is set only after display, model and arrangement steps have all run.
		isLoaded = true;
	}
}
