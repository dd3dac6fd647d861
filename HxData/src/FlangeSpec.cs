/*
 * Describes a flange by wrapping a Nozzle2 payload. Static Standard, Units and Options are shared
 * by every instance. ToString fills a text-table template with the flow text and the payload's
 * size, length, connection, rating and material. It picks the material label by Standard and falls
 * back to the base text when the nominal size is null or any step throws.
 */
using System;
using Measurements;
using Measurements.UnitSystems;
using HxData.Model;

public partial class FlangeSpec : FlowNozzle2<Nozzle2>
{
    /// <summary>
    /// ASME is the default standard until a caller assigns another; Units and Options are left
    /// unset here.
    /// </summary>
    static FlangeSpec()
    {
        Standard = EngineeringStandards.ASME;
    }

    public FlangeSpec()
    {
        Payload = new Nozzle2();
    }

    public static EngineeringStandards Standard { get; set; }
    public static UnitSystem Units { get; set; }
    public static DataContext Options { get; set; }

    public override ICopyable Clone()
    {
        // The base clone is taken first, then this instance's Payload is assigned to it instead of
        // the new Nozzle2 made by the constructor.
        FlangeSpec _sizingMethod = (FlangeSpec)base.Clone();
        _sizingMethod.Payload = Payload;
        return _sizingMethod;
    }

    public override string ToString()
    {
        // The template holds placeholders 0 to 6, filled in order by the String.Format call below.
        String output = StringTable.GetText2(58660);
        if (this.Payload.NominalSize != null)
        {
            try
            {
                String header = Flow.ToString();
                String nominalSize = "", ratingLabel = "", material = "", flangeTypeLabel = "";

                nominalSize = this.Payload.NominalSize.nominalSize;
                // The length is converted to Units.DefaultLength, so Units must be set before
                // ToString or this throws and the base text is returned.
                String flangeType = NumberFormat2.FormatNumber(this.Payload.length.Convert(Units.DefaultLength), Measurement<LengthType, Length>.ToString(Units.DefaultLength));
                flangeTypeLabel = this.Payload.ConnectionCode.label;
                ratingLabel = this.Payload.RatingCode.label;
                material = String.Empty;
                // PED, IS and NBT47004 take the PED material label; every other standard,
                // including the default ASME, takes the ASME label.
                if (Standard == EngineeringStandards.PED || Standard == EngineeringStandards.IS || Standard == EngineeringStandards.NBT47004)
                {
                    material = this.Payload.MatlCode.PedLabel;
                }
                else
                {
                    material = this.Payload.MatlCode.AsmeLabel;
                }

                return String.Format(output, header, nominalSize, flangeType, this.Payload.ConnectionCode.GetFlangeType().ToString(), flangeTypeLabel, ratingLabel, material);
            }
            catch
            {
                return base.ToString();
            }
        }
        else
        {
            return base.ToString();
        }
    }
}
