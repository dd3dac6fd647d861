/*
 * Fills a heat-exchanger report with its signature header, its body sections and the nozzle table.
 * WriteCompanyHeader adds the model, description, reference and company rows, picking titles by
 * product family, header style and production location. WriteReportBody sets default section text,
 * then calls the body builders in a fixed order, including WriteNozzleDetails when a flag is set.
 * WriteNozzleDetails gathers four nozzle flanges, each with an optional extra, and turns each into
 * text with GetFlangeDescriptions, giving rows of one label cell plus four nozzle cells. The
 * remaining helpers choose the hot or cold measurement control by exchanger side before
 * formatting, and GetRunTypeLabel picks a label from the run type and active case.
 */
using System;
using System.Text.RegularExpressions;
using CustomCommon.Conversion;
using HxData.Model;
using IxdeTec.Data;
using IxdeTec.OutputReport;

public static partial class ReportBuilder
{
    private static void WriteCompanyHeader(PlatecoilReport report, FittingFilterForm form, ExchangerModel model, ModelOutput output)
    {
        // Stays null unless the header style leads to the company lookup further down.
        IxdeTec.Data.Company company = null;
        string preparedBy = Localizer.LocalizedText298;

        // These five family codes share a three-cell model row, with a channel label built from
        // the form placed between the title and the long model name. Every other family gets a
        // two-cell row of title and long model name.
        if (output.Selection.ModelComb.Model.FamilyCode.Code.Equals(FamilyCodes.SuperMax)
            || output.Selection.ModelComb.Model.FamilyCode.Code.Equals(FamilyCodes.SPW)
            || output.Selection.ModelComb.Model.FamilyCode.Code.Equals(FamilyCodes.DPW)
            || output.Selection.ModelComb.Model.FamilyCode.Code.Equals(FamilyCodes.HPW)
            || output.Selection.ModelComb.Model.FamilyCode.Code.Equals(FamilyCodes.CPW))
        {
            // The first cell comes from the string table when the short-title setting is on, and
            // from localized text otherwise.
            string modelTitle = MainWindow.UseShortTitle ? StringTable.Get(46208) : Localizer.LocalizedText307;
            report.SignatureBlock.AddSignatureRow(FieldKey.Model, new string[]
            {
                modelTitle,
                string.Format(StringTable.Get(46226), ExchangerBuilder.FormatChannelLabel(form)),
                output.Design.GetLongModelName(IsDorreviaStyle, IsCyberaStyle, output, AppSettings2.ModelNameFormat, AppSetting.UserProfileLocation)
            });
        }
        else if (output.Selection.ModelComb.Model.FamilyCode.Code.Equals(FamilyCodes.Maxchanger))
        {
            report.SignatureBlock.AddSignatureRow(FieldKey.Model, new string[] { StringTable.Get(46235), output.Design.GetLongModelName(IsDorreviaStyle, IsCyberaStyle, output, AppSettings2.ModelNameFormat, AppSetting.UserProfileLocation) });
        }
        else if (output.Selection.ModelComb.Model.FamilyCode.Code.Equals(FamilyCodes.SpiralTypeA))
        {
            report.SignatureBlock.AddSignatureRow(FieldKey.Model, new string[] { StringTable.Get(46255), output.Design.GetLongModelName(IsDorreviaStyle, IsCyberaStyle, output, AppSettings2.ModelNameFormat, AppSetting.UserProfileLocation) });
        }
        else
        {
            report.SignatureBlock.AddSignatureRow(FieldKey.Model, new string[] { Localizer.LocalizedText305, output.Design.GetLongModelName(IsDorreviaStyle, IsCyberaStyle, output, AppSettings2.ModelNameFormat, AppSetting.UserProfileLocation) });
        }

        // The description and reference rows come before the header-style check, so they are
        // written for every style and every family.
        report.SignatureBlock.AddSignatureRow(FieldKey.Description, new string[] { Localizer.LocalizedText297 });
        report.SignatureBlock.AddSignatureRow(FieldKey.Reference, new string[] { string.Format(StringTable.Get(46271), model.ReferenceNumber) });

        IxdeTec.OutputReport.HeaderFooterStyle style = ReportHeaderStyle;
        // Only the Ralriro header style gets a company line. Every other style writes the
        // prepared-by text alone and returns, so the company lookup below runs only for Ralriro.
        if (style != IxdeTec.OutputReport.HeaderFooterStyle.Ralriro)
        {
            report.SignatureBlock.AddSignatureRow(FieldKey.Company, new string[] { preparedBy });
            return;
        }

        // Only companyName is read from the user-company entry.
        company = IxdeTec.Data.Company.Companies[CompanyId.UserCompany];
        // The three location branches build the same row and differ only in the fallback text. For
        // example, an empty companyName (Length 0) puts that branch's string-table fallback into
        // LocalizedText299; a non-empty name is used as is.
        if (model.ProductionLocation.Location == ProductionLocations.Pune)
        {
            report.SignatureBlock.AddSignatureRow(FieldKey.Company, new string[] { preparedBy, string.Format(Localizer.LocalizedText299, company.companyName.Length > 0 ? company.companyName : StringTable.Get(46285)) });
        }
        else if (model.ProductionLocation.Location == ProductionLocations.Vanersborg)
        {
            report.SignatureBlock.AddSignatureRow(FieldKey.Company, new string[] { preparedBy, string.Format(Localizer.LocalizedText299, company.companyName.Length > 0 ? company.companyName : StringTable.Get(23269)) });
        }
        else
        {
            report.SignatureBlock.AddSignatureRow(FieldKey.Company, new string[] { preparedBy, string.Format(Localizer.LocalizedText299, company.companyName.Length > 0 ? company.companyName : StringTable.Get(46309)) });
        }
    }

    private static void WriteReportBody(PlatecoilReport report, FittingFilterForm form, ExchangerModel model, ModelOutput output, Common.HeatExchangerSide side, ReportOptions options)
    {
        // This is a value comparison with string.Empty, so a null title does not match and keeps
        // its value.
        if (report.Section.Title == string.Empty)
        {
            report.Section.Title = Localizer.LocalizedText222;
        }
        if (!options.IsCompact)
        {
            // The first header is overwritten only in full (non-compact) mode; in compact mode it
            // is left as is.
            report.Section.Headers[0] = Localizer.LocalizedText134;
        }
        // Builders run in this fixed order. The table and nozzle steps are optional, while the
        // report, specification and remark steps run on every call.
        BuildReport(report, form, options, output, model);
        if (!options.IsCompact)
        {
            BuildReportTable(report, form, options, output, model);
        }
        if (FlagHolder.IncludeNozzleDetails)
        {
            WriteNozzleDetails(report, form, options, output, model);
        }
        BuildSpecificationRows(report, form, options, output, model);
        WriteRemarkRows(report, form, options, output, model);
    }

    private static void WriteNozzleDetails(PlatecoilReport report, FittingFilterForm form, ReportOptions options, ModelOutput output, ExchangerModel model)
    {
        // The extras stay null unless GetNozzles sets them, and a null extra means the nozzle has
        // one connection. The four primary flanges must be non-null by the time they reach
        // GetFlangeDescriptions, which reads their Payload without a check.
        FlangeDescription flange1 = null;
        FlangeDescription flange2 = null;
        FlangeDescription flange3 = null;
        FlangeDescription flange4 = null;
        FlangeDescription flange1Extra = null;
        FlangeDescription flange2Extra = null;
        FlangeDescription flange3Extra = null;
        FlangeDescription flange4Extra = null;
        string location1, location2, location3, location4;
        string type1, type2, type3, type4;
        string size1, size2, size3, size4;
        string material1, material2, material3, material4;
        string rating1, rating2, rating3, rating4;

        // The section title for this block is the localized text in upper case.
        report.Section.AddValues(HeaderKey.Title, new string[] { Localizer.LocalizedText372.ToUpper() });

        GetNozzles(form, ref flange1, ref flange2, ref flange3, ref flange4, ref flange1Extra, ref flange2Extra, ref flange3Extra, ref flange4Extra);
        GetFlangeDescriptions(form, flange1, flange1Extra, out location1, out type1, out size1, out material1, out rating1);
        GetFlangeDescriptions(form, flange2, flange2Extra, out location2, out type2, out size2, out material2, out rating2);
        GetFlangeDescriptions(form, flange3, flange3Extra, out location3, out type3, out size3, out material3, out rating3);
        GetFlangeDescriptions(form, flange4, flange4Extra, out location4, out type4, out size4, out material4, out rating4);
        // The Location row needs the Flanged bit in the returned flags. For example, a value of
        // Flanged combined with another flag still passes the masked test, and the row is also
        // skipped whenever settings hide it.
        ModelType2 modelType = GetModelType(form);

        if (!output.Settings.HideLocationRow && (modelType & ModelType2.Flanged) == ModelType2.Flanged)
        {
            report.Section.AddValues(HeaderKey.Location, new string[] { Localizer.LocalizedText370, location1, location2, location3, location4 });
        }
        // The flange type row is written unconditionally, unlike the location, connection and
        // rating rows.
        report.Section.AddValues(HeaderKey.FlangeType, new string[] { Localizer.LocalizedText333, type1, type2, type3, type4 });

        // The Connection row needs two things: the production location description must equal one
        // string-table entry, and at least one of the four type texts must equal another.
        if (model.ProductionLocation.descr == StringTable.Get(46322))
        {
            if (type1 == StringTable.Get(46340) || type2 == StringTable.Get(46340) || type3 == StringTable.Get(46340) || type4 == StringTable.Get(46340))
            {
                string[] descriptions = new string[4];
                string[] codes = new string[4];
                int index = 0;
                // Reads exactly the first four entries of output.Answer.Nozzles. Inlet and outlet
                // flows place each code in a fixed column (hot inlet 0, hot outlet 1, cold inlet
                // 2, cold outlet 3), so column order follows flow rather than list order.
                for (int nozzleIndex = 0; nozzleIndex < 4; nozzleIndex++)
                {
                    NozzleInfo nozzle = output.Answer.Nozzles[nozzleIndex];
                    switch (nozzle.Flow)
                    {
                        case Common.NozzleFlow.HotInlet:
                            index = 0;
                            break;
                        case Common.NozzleFlow.HotOutlet:
                            index = 1;
                            break;
                        case Common.NozzleFlow.ColdInlet:
                            index = 2;
                            break;
                        case Common.NozzleFlow.ColdOutlet:
                            index = 3;
                            break;
                        case Common.NozzleFlow.NotSet:
                            break;
                        case Common.NozzleFlow.Other:
                            break;
                    }
                    descriptions[index] = nozzle.ConnectionCode.guiDescription;
                    // Takes capture group 1 of the pattern. When the pattern does not match,
                    // Groups[1].Value is an empty string, which the next check replaces with a
                    // string-table default.
                    codes[index] = Regex.Match(descriptions[index], StringTable.Get(46348)).Groups[1].Value;
                    if (codes[index] == string.Empty)
                    {
                        codes[index] = StringTable.Get(46360);
                    }
                }
                // Only the first nozzle's SpoolPieceAdded flag decides whether the suffix is
                // added, and it is then added to all four codes.
                if (output.Answer.Nozzles[0].SpoolPieceAdded)
                {
                    report.Section.AddValues(HeaderKey.Connection, new string[]
                    {
                        StringTable.Get(46364),
                        codes[0] + StringTable.Get(46370),
                        codes[1] + StringTable.Get(46370),
                        codes[2] + StringTable.Get(46370),
                        codes[3] + StringTable.Get(46370)
                    });
                }
                else
                {
                    report.Section.AddValues(HeaderKey.Connection, new string[] { StringTable.Get(46364), codes[0], codes[1], codes[2], codes[3] });
                }
            }
        }

        report.Section.AddValues(HeaderKey.Size, new string[] { Localizer.LocalizedText296, size1, size2, size3, size4 });
        // The Rating row appears only when at least one nozzle has a rating. GetFlangeDescriptions
        // blanks the rating for threaded and drain/vent codes, so four such nozzles leave the row
        // out.
        if (rating1.Length > 0 || rating2.Length > 0 || rating3.Length > 0 || rating4.Length > 0)
        {
            report.Section.AddValues(HeaderKey.Rating, new string[] { Localizer.LocalizedText267, rating1, rating2, rating3, rating4 });
        }
        report.Section.AddValues(HeaderKey.Material, new string[] { Localizer.LocalizedText147, material1, material2, material3, material4 });
    }

    private static void GetFlangeDescriptions(FittingFilterForm form, FlangeDescription flange, FlangeDescription extraFlange, out string location, out string flangeType, out string size, out string material, out string rating)
    {
        // Location, type and size come from the primary flange; the extra flange can only extend
        // location and type.
        location = FormatNozzleLocation(flange.Payload.Location);
        flangeType = flange.Payload.ConnectionCode.GetFlangeType().ToString();
        size = flange.Payload.NominalSize.nominalSize;

        if (extraFlange != null)
        {
            // With an extra flange, location becomes primary location, separator, extra location.
            // The type text gets a suffix only when the two flange types differ; equal types leave
            // it unchanged.
            location = location + StringTable.Get(46379) + FormatNozzleLocation(extraFlange.Payload.Location);
            if (extraFlange.Payload.ConnectionCode.GetFlangeType() != flange.Payload.ConnectionCode.GetFlangeType())
            {
                flangeType = flangeType + StringTable.Get(46383);
            }
        }

        // The material label depends on the engineering standard of the form's document.
        material = flange.Payload.MatlCode.GetLabel(form.Document.EngineeringStandard);

        ConnectionCodes code = flange.Payload.ConnectionCode.Code;
        // These five connection codes get an empty rating and return early; every other code takes
        // the label of its rating code.
        switch (code)
        {
            case ConnectionCodes.ThreadedPipe:
            case ConnectionCodes.ThreadedPipeExtended:
            case ConnectionCodes.ThreadedPipeElbow:
            case ConnectionCodes.DrainVentOther:
            case ConnectionCodes.DrainVentCS:
                rating = string.Empty;
                return;
        }
        rating = flange.Payload.RatingCode.label;
    }

    private static void WritePressureLabels(Common.HeatExchangerSide side, MeasurementUserControl hotControl, MeasurementUserControl coldControl, string name, Measurements.PressureType pressureType, out string label, out string unit)
    {
        // Side1 uses the hot-side control and any other side value uses the cold-side control,
        // with the same string-table name in both branches.
        if (side == Common.HeatExchangerSide.Side1)
        {
            FormatPressure(hotControl, StringTable.Get(24497), pressureType, out label, out unit);
            return;
        }
        FormatPressure(coldControl, StringTable.Get(24497), pressureType, out label, out unit);
    }

    private static void ReadPressureValue(Common.HeatExchangerSide side, MeasurementUserControl hotControl, MeasurementUserControl coldControl, Measurements.PressureType pressureType, out double value, out string unit)
    {
        if (side == Common.HeatExchangerSide.Side1)
        {
            // The as-cast gives null when the selected measure is not a Pressure, and that null is
            // what ConvertPressure receives.
            ConvertPressure(hotControl.SelectedMeasure as Measurements.Pressure, pressureType, out value, out unit);
            return;
        }
        ConvertPressure(coldControl.SelectedMeasure as Measurements.Pressure, pressureType, out value, out unit);
    }

    private static string GetPressureText(Common.HeatExchangerSide side, MeasurementUserControl hotControl, MeasurementUserControl coldControl, string name, Measurements.PressureType pressureType)
    {
        string text;
        // Same side rule as above: Side1 formats from the hot control, otherwise from the cold
        // control, and the result is returned as one text.
        if (side == Common.HeatExchangerSide.Side1)
        {
            FormatPressure(hotControl, StringTable.Get(24497), pressureType, out text);
        }
        else
        {
            FormatPressure(coldControl, StringTable.Get(24497), pressureType, out text);
        }
        return text;
    }

    private static void ReadMeasurementLabels(Common.HeatExchangerSide side, MeasurementUserControl hotControl, MeasurementUserControl coldControl, string name, out string label, out string unit)
    {
        // Labels and unit come from the hot control for Side1 and from the cold control otherwise.
        if (side == Common.HeatExchangerSide.Side1)
        {
            FormatMeasurement(hotControl, StringTable.Get(24497), out label, out unit);
            return;
        }
        FormatMeasurement(coldControl, StringTable.Get(24497), out label, out unit);
    }

    private static void ReadMeasurementValue(Common.HeatExchangerSide side, MeasurementUserControl hotControl, MeasurementUserControl coldControl, out double value, out string unit)
    {
        // Converts the chosen side's control to display units, returning the number and its unit
        // separately.
        if (side == Common.HeatExchangerSide.Side1)
        {
            ConvertToDisplayUnits(hotControl, out value, out unit);
            return;
        }
        ConvertToDisplayUnits(coldControl, out value, out unit);
    }

    private static string GetMeasurementText(Common.HeatExchangerSide side, MeasurementUserControl hotControl, MeasurementUserControl coldControl, string name)
    {
        string text;
        // Same side selection, but the value comes back as one formatted string instead of a
        // number and unit.
        if (side == Common.HeatExchangerSide.Side1)
        {
            FormatValue(hotControl, StringTable.Get(24497), out text);
        }
        else
        {
            FormatValue(coldControl, StringTable.Get(24497), out text);
        }
        return text;
    }

    /// <summary>
    /// Each branch returns its first label only when the run type matches (a continuous run is any
    /// run that is not a batch) and the active case is that very case. Otherwise it returns the
    /// alternate label. forContinuous selects which pair is checked.
    /// </summary>
    private static string GetRunTypeLabel(ExchangerModel model, bool forContinuous)
    {
        if (forContinuous)
        {
            // For example, with forContinuous true and RunType Batch, LocalizedText124 is returned
            // even when ActiveCase equals ContinuousCase, because both conditions must hold.
            if (model.RunType != Common.RunType.Batch && model.ActiveCase == model.ContinuousCase)
            {
                return Localizer.LocalizedText019;
            }
            return Localizer.LocalizedText124;
        }
        // Here the check is reversed: the run type must be Batch and the active case must be
        // BatchCase, otherwise LocalizedText051 is returned.
        if (model.RunType == Common.RunType.Batch && model.ActiveCase == model.BatchCase)
        {
            return Localizer.LocalizedText018;
        }
        return Localizer.LocalizedText051;
    }
}
