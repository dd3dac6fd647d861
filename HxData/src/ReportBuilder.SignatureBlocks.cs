using System;
using Measurements;
using IxdeTec.Data;

public static partial class ReportBuilder
{
   private static void WriteMeasurementReport(PlatecoilReport scheduleForm, ExchangerInputs unit, PlatecoilCosting sizer)
   {
      string text = "";
      // Double-pipe units print xez behind a fixed prefix, with one fragment removed and the ends
      // trimmed. Other units use ThermalResults.ToString() unchanged.
      if (!unit.IsDoublePipe)
      {
         text = unit.ThermalResults.ToString();
      }
      else
      {
         text = string.Concat(StringTable.tne(47404), unit.ThermalResults.Message.Replace(StringTable.tne(47421), string.Empty).Trim());
      }

      // Sizes here are converted to inches and printed unrounded, with no unit text.
      scheduleForm.SignatureBlock.AddSignatureRow(FieldKey.Description, new string[] { StringTable.tne(47494) + text + StringTable.tne(2555) + (sizer.Width.Convert(LengthType.Inch)).ToString() + StringTable.tne(45997) + (sizer.Height.Convert(LengthType.Inch)).ToString(), "" });
      scheduleForm.SignatureBlock.AddSignatureRow(FieldKey.Title, new string[] { Localizer.LocalizedText297 });
      scheduleForm.SignatureBlock.AddSignatureRow(FieldKey.Passes, new string[] { string.Format(StringTable.tne(46271), unit.PassCount) });
      // Unlike the signature row, sizes here are rounded to whole units and followed by the
      // default length unit's text. Math.Round with 0 digits rounds halves to even, so 2.5 prints
      // as 2.
      scheduleForm.StampBlock.AddStampRow(FieldKey.Description, new string[] { StringTable.tne(47516) + text + StringTable.tne(2555) +
         System.Math.Round(sizer.Width.Convert(ActiveUnitSystem.DefaultLength), 0) + Measurements.Measurement<Measurements.LengthType, Measurements.Length>.ToString(ActiveUnitSystem.DefaultLength) + StringTable.tne(45997) +
         System.Math.Round(sizer.Height.Convert(ActiveUnitSystem.DefaultLength), 0) + Measurements.Measurement<Measurements.LengthType, Measurements.Length>.ToString(ActiveUnitSystem.DefaultLength) });
      scheduleForm.StampBlock.AddStampRow(FieldKey.Title, new string[] { Localizer.LocalizedText297 });
      scheduleForm.StampBlock.AddStampRow(FieldKey.Passes, new string[] { string.Format(StringTable.tne(46271), unit.PassCount) });

      // Both blocks get the same company row, taken from the primary entry.
      Company company = Company.Companies[CompanyId.UserCompany];

      scheduleForm.SignatureBlock.AddSignatureRow(FieldKey.Company, new string[] { Localizer.LocalizedText298, string.Format(Localizer.LocalizedText299, company.companyName) });
      scheduleForm.StampBlock.AddStampRow(FieldKey.Company, new string[] { Localizer.LocalizedText298, string.Format(Localizer.LocalizedText299, company.companyName) });
   }
}
