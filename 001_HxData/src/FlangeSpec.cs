using System;
using Measurements;
using Measurements.UnitSystems;
using HxData.Model;

public class FlangeSpec : NozzleHolder<Nozzle2>
{
    static FlangeSpec()
    {
        Standard = EngineeringStandards.ASME;
    }

    public FlangeSpec()
    {
        base.versioned = new Nozzle2();
    }

    /// <summary>
    /// Static, so changing it affects every FlangeSpec's text.
    /// </summary>
    public static EngineeringStandards Standard { get; set; }
    public static UnitSystem Units { get; set; }
    public static DataContext Options { get; set; }

    public override ComponentCopy Clone()
    {
        FlangeSpec _sizingMethod = (FlangeSpec)base.Clone();
        _sizingMethod.versioned = versioned;
        return _sizingMethod;
    }

    public override string ToString()
    {
        String output = StringTable.GetText2(58660);
        if (this.versioned.NominalSize != null)
        {
            try
            {
                String header = _header.ToString();
                String nominalSize = "", ratingLabel = "", material = "", flangeTypeLabel = "";

                nominalSize = this.versioned.NominalSize.nominalSize;
                // Units must be set before this runs.
                String flangeType = NumberFormat2.FormatNumber(this.versioned.length.Convert(Units.DefaultLength), Measurement<LengthType, Length>.ToString(Units.DefaultLength));
                flangeTypeLabel = this.versioned.ConnectionCode.label;
                ratingLabel = this.versioned.RatingCode.label;
                material = String.Empty;
                // PED, IS and NBT47004 take the ped grade; every other standard, including ASME,
                // takes asme.
                if (Standard == EngineeringStandards.PED || Standard == EngineeringStandards.IS || Standard == EngineeringStandards.NBT47004)
                {
                    material = this.versioned.MatlCode.PedLabel;
                }
                else
                {
                    material = this.versioned.MatlCode.AsmeLabel;
                }

                // Argument order must match placeholders {0}–{6} of text 58660: header, size,
                // length, flange type, connection label, rating, material.
                return String.Format(output, header, nominalSize, flangeType, this.versioned.ConnectionCode.GetFlangeType().ToString(), flangeTypeLabel, ratingLabel, material);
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
