/*
 * Builds the description, title, pass-count and company rows of a platecoil report, and writes
 * each one into both the signature block and the stamp block. Both description rows start from the
 * same thermal-results text. The signature version gives width and height converted to inches. The
 * stamp version rounds them to whole units of the active default length and adds that unit's
 * label. The company rows take their name from the user company entry in Company.Companies.
 */
using System;
using Measurements;
using IxdeTec.Data;

public static partial class ReportBuilder
{
   private static void WriteMeasurementReport(PlatecoilReport report, ExchangerInputs inputs, PlatecoilCosting costing)
   {
      string text = "";
      // Double-pipe units print ThermalResults.Message behind a fixed prefix, with one fragment removed and the ends
      // trimmed. Other units use ThermalResults.ToString() unchanged.
      if (!inputs.IsDoublePipe)
      {
         text = inputs.ThermalResults.ToString();
      }
      else
      {
         text = string.Concat(StringTable.tne(47404), inputs.ThermalResults.Message.Replace(StringTable.tne(47421), string.Empty).Trim());
      }

      // The signature description has a second, empty cell, and its inch values are neither
      // rounded nor labelled.
      report.SignatureBlock.AddSignatureRow(FieldKey.Description, new string[] { StringTable.tne(47494) + text + StringTable.tne(2555) + (costing.Width.Convert(LengthType.Inch)).ToString() + StringTable.tne(45997) + (costing.Height.Convert(LengthType.Inch)).ToString(), "" });
      report.SignatureBlock.AddSignatureRow(FieldKey.Title, new string[] { Localizer.LocalizedText297 });
      report.SignatureBlock.AddSignatureRow(FieldKey.Passes, new string[] { string.Format(StringTable.tne(46271), inputs.PassCount) });
      // Math.Round with no rounding mode sends halves to the even neighbour, so a width of 36.5
      // prints as 36 and 37.5 as 38.
      report.StampBlock.AddStampRow(FieldKey.Description, new string[] { StringTable.tne(47516) + text + StringTable.tne(2555) +
         System.Math.Round(costing.Width.Convert(ActiveUnitSystem.DefaultLength), 0) + Measurements.Measurement<Measurements.LengthType, Measurements.Length>.ToString(ActiveUnitSystem.DefaultLength) + StringTable.tne(45997) +
         System.Math.Round(costing.Height.Convert(ActiveUnitSystem.DefaultLength), 0) + Measurements.Measurement<Measurements.LengthType, Measurements.Length>.ToString(ActiveUnitSystem.DefaultLength) });
      report.StampBlock.AddStampRow(FieldKey.Title, new string[] { Localizer.LocalizedText297 });
      report.StampBlock.AddStampRow(FieldKey.Passes, new string[] { string.Format(StringTable.tne(46271), inputs.PassCount) });

      Company company = Company.Companies[CompanyId.UserCompany];

      // The company name is inserted into a localized format string, and the same two cells are
      // repeated in the stamp block below.
      report.SignatureBlock.AddSignatureRow(FieldKey.Company, new string[] { Localizer.LocalizedText298, string.Format(Localizer.LocalizedText299, company.companyName) });
      report.StampBlock.AddStampRow(FieldKey.Company, new string[] { Localizer.LocalizedText298, string.Format(Localizer.LocalizedText299, company.companyName) });
   }
}
