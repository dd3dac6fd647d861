/*
 * Builds the text content of a heat exchanger report: a table of performance rows keyed by column,
 * a header block of inquiry and customer fields, and a block describing the user's company.
 * BuildReportRows reads an answer and the model configuration, converts each quantity into the
 * active unit system and formats it. The two Write methods push label and value arrays into a
 * PlatecoilReport section by section. The delegates for vapor-fraction computation and pair
 * description are created on first use, kept in static fields and reused by later calls.
 */
using System;
using System.Collections.Generic;

using Measurements;

public static partial class ReportBuilder
{
	/// <summary>
	/// Returns one string array per ColumnInfo: label, units, then values. Rows that track inlet
	/// and outlet on both sides carry four values (primary in, primary out, secondary in, secondary
	/// out). Per-side rows carry two values (primary, secondary), and whole-exchanger rows carry
	/// one, so consumers must not assume a fixed row width.
	/// </summary>
	private static Dictionary<ColumnInfo, string[]> BuildReportRows(ModelOutput output, AnswerDetailModel answer) {
		Dictionary<ColumnInfo, string[]> rows = new Dictionary<ColumnInfo, string[]>();

		// The delegate is created only while the static field is null and is kept there, so later
		// calls reuse the same instance.
		if (pairFormatter == null)
			pairFormatter = new Func<double, double, string>(CompareDescription);
		Func<double, double, string> describe = pairFormatter;

		if (fluidTemperatureSolver == null)
			fluidTemperatureSolver = new Func<Temperature, VaporFraction, Fluids.Fluid, double>(GetMolarVaporFraction);
		Func<Temperature, VaporFraction, Fluids.Fluid, double> molarFraction = fluidTemperatureSolver;

		// These indices select entries in Sides and in every per-side array of the answer, so
		// every row lists the primary side before the secondary side.
		int primary = output.Configuration.PrimarySide;
		int secondary = output.Configuration.SecondarySide;

		Fluids.Fluid primaryFluid = output.Configuration.Sides[primary].Fluid;
		Fluids.Fluid secondaryFluid = output.Configuration.Sides[secondary].Fluid;

		// Each side's inlet and outlet temperature and vapor quality become a molar vapor fraction
		// for that side's fluid. These four numbers feed both the title and the vapor fraction
		// row.
		double primaryIn = molarFraction(answer.Temperatures[primary].Inlet, answer.VaporQualities[primary].Inlet, primaryFluid);
		double primaryOut = molarFraction(answer.Temperatures[primary].Outlet, answer.VaporQualities[primary].Outlet, primaryFluid);
		double secondaryIn = molarFraction(answer.Temperatures[secondary].Inlet, answer.VaporQualities[secondary].Inlet, secondaryFluid);
		double secondaryOut = molarFraction(answer.Temperatures[secondary].Outlet, answer.VaporQualities[secondary].Outlet, secondaryFluid);

		// The title joins the description of the primary side's inlet-to-outlet change and the
		// description of the secondary side's change with a fixed separator string, then is
		// upper-cased when stored.
		string title = describe(primaryIn, primaryOut) + StringTable.Get(45993) + describe(secondaryIn, secondaryOut);
		// After the title, the four header cells line up with the four value columns of the
		// inlet/outlet rows below.
		AddRow(rows, ColumnInfo.Header, title.ToUpper(), Localizer.LocalizedText127, Localizer.LocalizedText200, Localizer.LocalizedText127, Localizer.LocalizedText200);

		string temperatureUnits = Measurement<TemperatureType, Temperature>.ToString(ActiveUnitSystem.DefaultTemperature);
		// Each temperature is converted to the default temperature unit before formatting. The
		// units label from the line above is reused for the mean temperature difference row.
		AddRow(rows, ColumnInfo.Temperatures, Localizer.LocalizedText196, temperatureUnits,
			answer.Temperatures[primary].Inlet.Convert(ActiveUnitSystem.DefaultTemperature).ToString(StringTable.Get(24497)),
			answer.Temperatures[primary].Outlet.Convert(ActiveUnitSystem.DefaultTemperature).ToString(StringTable.Get(24497)),
			answer.Temperatures[secondary].Inlet.Convert(ActiveUnitSystem.DefaultTemperature).ToString(StringTable.Get(24497)),
			answer.Temperatures[secondary].Outlet.Convert(ActiveUnitSystem.DefaultTemperature).ToString(StringTable.Get(24497)));

		// The vapor fractions are plain doubles, so they are formatted without any unit
		// conversion.
		AddRow(rows, ColumnInfo.VaporFraction, StringTable.Get(46169), StringTable.Get(46183),
			primaryIn.ToString(StringTable.Get(46166)),
			primaryOut.ToString(StringTable.Get(46166)),
			secondaryIn.ToString(StringTable.Get(46166)),
			secondaryOut.ToString(StringTable.Get(46166)));

		// Unit labels are read from the same active unit system used for the conversions below, so
		// each label matches its converted values.
		string heatUnits = Measurement<HeatUnitType, HeatUnit>.ToString(ActiveUnitSystem.DefaultHeatUnit);
		string coefficientUnits = Measurement<HeatCoefficientType, HeatCoefficient>.ToString(ActiveUnitSystem.DefaultHeatCoefficient);
		string areaUnits = Measurement<AreaType, Area>.ToString(ActiveUnitSystem.DefaultArea);
		string foulingUnits = Measurement<HxResistanceType, HxResistance>.ToString(ActiveUnitSystem.DefaultFoulingResistance);
		string pressureUnits = Measurement<PressureType, Pressure>.ToString(ActiveUnitSystem.DefaultPressureDrops);
		string oversurfaceUnits = StringTable.Get(22334);

		AddRow(rows, ColumnInfo.HeatLoad, Localizer.LocalizedText329, heatUnits,
			answer.HeatLoad.Convert(ActiveUnitSystem.DefaultHeatUnit).ToString(StringTable.Get(24497)));
		AddRow(rows, ColumnInfo.UClean, Localizer.LocalizedText334, coefficientUnits,
			answer.UClean.Convert(ActiveUnitSystem.DefaultHeatCoefficient).ToString(StringTable.Get(24497)));
		AddRow(rows, ColumnInfo.URequired, Localizer.LocalizedText335, coefficientUnits,
			answer.URequired.Convert(ActiveUnitSystem.DefaultHeatCoefficient).ToString(StringTable.Get(24497)));
		// The area label gets an extra suffix string appended to the localized text.
		AddRow(rows, ColumnInfo.Area, Localizer.LocalizedText330 + StringTable.Get(46189), areaUnits,
			answer.HeatTransferArea.Convert(ActiveUnitSystem.DefaultArea).ToString(StringTable.Get(24497)));
		AddRow(rows, ColumnInfo.MeanTemperatureDifference, Localizer.LocalizedText164, temperatureUnits,
			answer.MTD.Convert(ActiveUnitSystem.DefaultTemperature).ToString(StringTable.Get(24497)));
		// Film coefficient and pressure drop rows hold one value per side, primary first.
		AddRow(rows, ColumnInfo.FilmCoefficient, Localizer.LocalizedText086, coefficientUnits,
			answer.FilmCoefficient[primary].Convert(ActiveUnitSystem.DefaultHeatCoefficient).ToString(StringTable.Get(46166)),
			answer.FilmCoefficient[secondary].Convert(ActiveUnitSystem.DefaultHeatCoefficient).ToString(StringTable.Get(46166)));
		AddRow(rows, ColumnInfo.PressureDrop, StringTable.Get(29032), pressureUnits,
			answer.ChannelPressureDrop[primary].Convert(ActiveUnitSystem.DefaultPressureDrops).ToString(StringTable.Get(46166)),
			answer.ChannelPressureDrop[secondary].Convert(ActiveUnitSystem.DefaultPressureDrops).ToString(StringTable.Get(46166)));
		// The Reynolds number is dimensionless, so its unit cell is empty and no conversion is
		// applied.
		AddRow(rows, ColumnInfo.ReynoldsNumber, Localizer.LocalizedText273, string.Empty,
			answer.ReynoldsNumber[primary].ToString(StringTable.Get(46166)),
			answer.ReynoldsNumber[secondary].ToString(StringTable.Get(46166)));
		AddRow(rows, ColumnInfo.Fouling, Localizer.LocalizedText101, foulingUnits,
			answer.FoulingResistance.Convert(ActiveUnitSystem.DefaultFoulingResistance).ToString(StringTable.Get(46166)));

		// Oversurface is a plain double and is not converted. Its unit text is the fixed string
		// read earlier.
		double oversurface = answer.Oversurface;
		AddRow(rows, ColumnInfo.Oversurface, Localizer.LocalizedText312, oversurfaceUnits,
			oversurface.ToString(StringTable.Get(24497)));

		return rows;
	}

	/// <summary>
	/// Dictionary.Add throws ArgumentException on a duplicate key, so each key may be added only
	/// once per table. The params array is stored as the row's cells.
	/// </summary>
	private static void AddRow<T>(Dictionary<T, string[]> table, T key, params string[] values) {
		table.Add(key, values);
	}

	/// <summary>
	/// Each header entry is a label with a shared suffix string, followed by its value. The date is
	/// today's, in the current culture's short format.
	/// </summary>
	private static void WriteHeaderRows(PlatecoilReport report, ModelSelectionForm form, FittingFilterForm filter, ExchangerModel model, ModelOutput output, CustomerInfoViewModel customer) {
		report.AddFormat(SectionKind.Company, new string[] { Localizer.LocalizedText066 + StringTable.Get(35461), customer.CompanyName });
		report.AddFormat(SectionKind.Date, new string[] { Localizer.LocalizedText068 + StringTable.Get(35461), DateTime.Today.ToShortDateString() });
		report.AddFormat(SectionKind.Address, new string[] { StringTable.Get(2013), customer.FullAddress });
		report.AddFormat(SectionKind.Reference, new string[] { Localizer.LocalizedText263 + StringTable.Get(35461), model.Inquiry.ReferenceNumber });
		report.AddFormat(SectionKind.Email, new string[] { Localizer.LocalizedText080 + StringTable.Get(35461), customer.Email });
		// Trim is called on the check number, so a null value here would throw.
		report.AddFormat(SectionKind.CheckNumber, new string[] { Localizer.LocalizedText136 + StringTable.Get(35461), model.Customer.CheckNumber.Trim() });
		report.AddFormat(SectionKind.Rfq, new string[] { Localizer.LocalizedText067 + StringTable.Get(35461), model.Inquiry.RFQ });
		report.AddFormat(SectionKind.Sequence, new string[] { Localizer.LocalizedText274 + StringTable.Get(35461), form.SequenceIndex.ToString() });
		report.AddFormat(SectionKind.Project, new string[] { Localizer.LocalizedText315 + StringTable.Get(35461), model.Customer.ProjectName });
		report.AddFormat(SectionKind.Model, new string[] { Localizer.LocalizedText160 + StringTable.Get(35461),
			output.Design.GetLongModelName(IsDorreviaStyle, IsCyberaStyle, output, AppSettings2.ModelNameFormat, AppSetting.UserProfileLocation) });
		report.AddFormat(SectionKind.Quantity, new string[] { Localizer.LocalizedText339 + StringTable.Get(35461), output.Selection.Quantity.ToString() });
	}

	private static void WriteCompanyBlock(PlatecoilReport report, FittingFilterForm filter, ExchangerModel model, ModelOutput output, CustomerInfoViewModel customer) {
		// This one header style converts an image resource, writes only the date and version, and
		// returns before any company details. Every other style takes the full path below.
		if (ReportHeaderStyle == IxdeTec.OutputReport.HeaderFooterStyle.Cybera) {
			ConvertToJpeg(IxdeTec.Properties.Resources.ImageResource22);
			report.AddFormat(CompanySection.Date, new string[] { DateTime.Today.ToShortDateString() });
			report.AddFormat(CompanySection.Version, new string[] { System.Reflection.Assembly.GetEntryAssembly().GetName().Version.ToString() });
			return;
		}

		report.AddFormat(CompanySection.Title, new string[] { string.Format(StringTable.Get(46196), Localizer.LocalizedText098, Localizer.LocalizedText099) });
		// The indexer lookup must find the user company entry for the rest of the block to be
		// written.
		IxdeTec.Data.Company c = IxdeTec.Data.Company.Companies[CompanyId.UserCompany];
		report.AddFormat(CompanySection.Name, new string[] { c.companyName });
		// Optional fields are skipped when null or empty, so the number of company lines varies.
		if (!string.IsNullOrEmpty(c.address1)) {
			report.AddFormat(CompanySection.Address, new string[] { c.address1 });
		}
		if (!string.IsNullOrEmpty(c.city)) {
			report.AddFormat(CompanySection.City, new string[] { c.city });
		}
		if (!string.IsNullOrEmpty(c.state)) {
			report.AddFormat(CompanySection.State, new string[] { c.state });
		}
		if (!string.IsNullOrEmpty(c.postalCode)) {
			report.AddFormat(CompanySection.PostalCode, new string[] { c.postalCode });
		}
		if (!string.IsNullOrEmpty(c.phone)) {
			// Phone, fax and email rows carry a label cell before the value, unlike the address
			// lines.
			report.AddFormat(CompanySection.Phone, new string[] { Localizer.LocalizedText225, c.phone });
		}
		if (!string.IsNullOrEmpty(c.fax)) {
			report.AddFormat(CompanySection.Fax, new string[] { Localizer.LocalizedText085, c.fax });
		}
		if (!string.IsNullOrEmpty(c.email)) {
			report.AddFormat(CompanySection.Email, new string[] { Localizer.LocalizedText080, c.email });
		}

		PerformanceFactorSet factors = filter.Document.PerformanceFactors;
		string date = DateTime.Today.ToShortDateString();
		// The date's separator is altered only when at least one of the three performance factors
		// is nonzero. Otherwise the plain short date is written.
		if (factors.FactorA != 0d || factors.FactorB != 0d || factors.FactorC != 0d) {
			string separator = StringTable.Get(2011);
			// The scan takes the first non-digit character of the culture-formatted date as its
			// separator. If the date has no such character, the default from the string table
			// remains.
			for (int i = 0; i < date.Length; i++) {
				if (!char.IsDigit(date[i])) {
					separator = date[i].ToString();
					break;
				}
			}
			// Replace changes every occurrence of the found separator. If the separator already
			// equals the first replacement string, the second string is used instead.
			if (separator == StringTable.Get(1183))
				date = date.Replace(separator, StringTable.Get(3506));
			else
				date = date.Replace(separator, StringTable.Get(1183));
		}
		report.AddFormat(CompanySection.Date, new string[] { date });
		// The version is the entry assembly's version, written the same way as on the early-return
		// path.
		report.AddFormat(CompanySection.Version, new string[] { System.Reflection.Assembly.GetEntryAssembly().GetName().Version.ToString() });
	}
}
