/*
 * Builds and carries a construction answer that adds a metal material code, a cover plate
 * description and a corner angle description to the shared CalcState data. Values arrive through
 * the setters or are copied from a remoting MaxchangerAnswer, and CreateConstructionAnswer copies
 * them back out before base.FillAnswer adds the common fields. The prefix and suffix overrides
 * expose the cover plate and corner angle text. GetLongModelName assembles a long model
 * designation from the nominal model name, plate counts, fin area and row spacing, using text
 * fragments and format strings fetched from StringTable.
 */
using System;
using System.Linq;
using System.Text;
using HxData.Model;
using Measurements;

public class ExtendedConstructionAnswer : CalcState
{
    #region Variables

    /// <summary>
    /// Backing fields for the three extension values; nothing here validates them, so null
    /// descriptions flow straight into the prefix, suffix and long model name.
    /// </summary>
    private MetalMatlCode metalMatlCode;
    private string cornerAngle;
    private string coverPlate;

    #endregion

    #region Constructors

    public ExtendedConstructionAnswer()
        : base()
    { }
    #region com

    /// <summary>
    /// The base constructor runs first with the same answer, then only these three extension values
    /// are copied, mirroring what CreateConstructionAnswer writes back.
    /// </summary>
    public ExtendedConstructionAnswer(HxRemoting.Output.v2.MaxchangerAnswer objMaxchanger)
        : base(objMaxchanger)
    {
        this.CornerAngleDescription = objMaxchanger.CornerAngleDescription;
        this.MetalMatlCode = objMaxchanger.MetalMatlCode;
        this.CoverPlateDescription = objMaxchanger.CoverPlateDescription;
    }

    #endregion

    #endregion

    #region Public Member

    public MetalMatlCode MetalMatlCode
    {
        get { return metalMatlCode; }
        set { metalMatlCode = value; }
    }

    public string CornerAngleDescription
    {
        get { return cornerAngle; }
        set { cornerAngle = value; }
    }

    public string CoverPlateDescription
    {
        get { return coverPlate; }
        set { coverPlate = value; }
    }
    #region COM API

    /// <summary>
    /// A new MaxchangerAnswer receives the three extension values first, and base.FillAnswer then
    /// adds the common state to that same object, which is what the method returns.
    /// </summary>
    public override HxRemoting.Output.v2.ConstructionAnswer CreateConstructionAnswer()
    {
        HxRemoting.Output.v2.MaxchangerAnswer _thisAnswer = null;
        HxRemoting.Output.v2.MaxchangerAnswer modelAnswer = new HxRemoting.Output.v2.MaxchangerAnswer();

        modelAnswer.CornerAngleDescription = this.CornerAngleDescription;
        modelAnswer.CoverPlateDescription = this.CoverPlateDescription;
        modelAnswer.MetalMatlCode = this.MetalMatlCode;
        _thisAnswer = modelAnswer;

        base.FillAnswer(_thisAnswer);
        return _thisAnswer;

    }

    /// <summary>
    /// The cover plate text serves as the prefix and the corner angle text as the suffix, the same
    /// two values that GetLongModelName joins into txtOut.
    /// </summary>
    public override string GetModelPrefix()
    {
        return this.coverPlate;
    }

    public override string GetModelSuffix()
    {
        return this.cornerAngle;
    }

    #endregion

    #endregion
    #region GetLongModelName

    /// <summary>
    /// The designation comes from a format string chosen by plate counts, filled with the model
    /// code, a spacing label, the shared plate type, the cover plate plus corner angle text and
    /// NoOfPlates. A production-location tag may be appended at the end.
    /// </summary>
    public override string GetLongModelName(bool isDorrevia,
       bool isCybera, ModelOutput output,
       bool isHvacMode, HxData.Model.ProductionLocations userProfileLocation)
    {
        #region Variables

        string modelName = ModelComb.nominalModel;
        string sArea, txtOut; int iCovplate, iArea, iCPTotal;
        int iInlet, iOutlet;
        string[] matlSplit;
        string[] modCode;
        string sType;
        int iType;
        string sCPType;
        string TPI;

        #endregion

        #region Calculations
        // The model code is taken as the second part after splitting on '-' and then on '0'; for
        // example "AB-X012" gives "X012", then ["X", "12"], so modCode[1] is "12". A name without
        // a '-', or a second part without a '0', throws IndexOutOfRangeException.
        matlSplit = modelName.Split('-');
        modCode = matlSplit[1].Split('0');
        iInlet = output.GeneralFeatureAnswer.InletPlateIndex;
        iOutlet = output.GeneralFeatureAnswer.OutletPlateIndex;
        // Each total adds the first two PlateCounts of the plate at the inlet or outlet index;
        // when both totals equal 1, the shorter format is used further down.
        iCovplate = output.WarmAirInletFA.WarmAirInletPlates[iInlet].PlateCounts[0] + output.WarmAirInletFA.WarmAirInletPlates[iInlet].PlateCounts[1];
        iCPTotal = output.WarmAirInletFA.WarmAirInletPlates[iOutlet].PlateCounts[0] + output.WarmAirInletFA.WarmAirInletPlates[iOutlet].PlateCounts[1];
        // TotalFin is the divisor for the fin area per fin computed below.
        iArea = output.WarmAirInletFA.TotalFin;
        iType = NoOfPlates;
        sCPType = iType.ToString();
        TPI = string.Empty;
        txtOut = string.Concat(this.CoverPlateDescription, this.CornerAngleDescription);


        // A plate type appears only when the first descriptions of plates 0 and 1 match; otherwise
        // that slot gets an empty type. At least two plates must exist.
        if (!output.WarmAirInletFA.WarmAirInletPlates[0].Descriptions[0].Equals(output.WarmAirInletFA.WarmAirInletPlates[1].Descriptions[0]))
        {
            sType = string.Empty;
        }
        else
        {
            sType = output.WarmAirInletFA.WarmAirInletPlates[0].Descriptions[0];
        }
        sArea = string.Empty;
        // Fin area in square feet is divided by the fin count and rounded to a whole number with
        // Math.Round's default to-even rule, so 250 / 10 gives "25", while 48 / 10 = 4.8 rounds to
        // 5, which is below 10 and so gets the StringTable prefix.
        if (Math.Round(output.WarmAirInletFA.TotalFinAreaFA.Convert(AreaType.FootSqrd) / iArea, 0) < 10)
        {
            sArea = StringTable.Get(3587) + Math.Round(output.WarmAirInletFA.TotalFinAreaFA.Convert(AreaType.FootSqrd) / iArea, 0);
        }
        else
        {
            sArea = Math.Round(output.WarmAirInletFA.TotalFinAreaFA.Convert(AreaType.FootSqrd) / iArea, 0).ToString();
        }
        #region Manadatory Spaces

        int iSpace = 0; string mSpace = string.Empty;
        

        // For rating runs, the spacing label comes from the area value divided by SpacesRowToRow,
        // placed into bands.
        if (output.GeneralFeatureAnswer.FeatureType == Common.RunType.Rating)
        {
            #region AC Calculations
            // Integer division truncates: "25" with 2 spaces row to row gives 12. A SpacesRowToRow
            // of 0 throws DivideByZeroException.
            iSpace = Convert.ToInt32(sArea) / output.GeneralFeatureAnswer.SpacesRowToRow;
            // Model 12 uses narrower bands than other models; with iSpace 12, model 12 falls in
            // the 10 to 12 band, while other models fall in the 10 to 15 band.
            if (ModelComb.Model.model == 12)
            {
                if (iSpace > 0 && iSpace <= 3)
                {
                    mSpace = StringTable.Get(83013);
                }
                else if (iSpace > 3 && iSpace <= 5)
                {
                    mSpace = StringTable.Get(83016);
                }
                else if (iSpace > 5 && iSpace <= 7)
                {
                    mSpace = StringTable.Get(83019);
                }
                else if (iSpace > 7 && iSpace <= 10)
                {
                    mSpace = StringTable.Get(21913);
                }
                else if (iSpace > 10 && iSpace <= 12)
                {
                    mSpace = StringTable.Get(52570);
                }
                else if (iSpace > 12 && iSpace <= 14)
                {
                    mSpace = StringTable.Get(52573);
                }
                else if (iSpace > 14 && iSpace <= 16)
                {
                    mSpace = StringTable.Get(52576);
                }
                else if (iSpace > 16 && iSpace <= 18)
                {
                    mSpace = StringTable.Get(83022);
                }
                else if (iSpace > 18 && iSpace <= 20)
                {
                    mSpace = StringTable.Get(83025);
                }
                else
                {
                    // Values outside every band, including 0 and negatives, are written as the
                    // plain number.
                    mSpace = iSpace.ToString();
                }

            }
            else
            {
                // Other models use wider bands, each mapping to the label in the same position as
                // in the non-rating switch below.
                if (iSpace > 0 && iSpace <= 6)
                {
                    mSpace = StringTable.Get(83028);
                }
                else if (iSpace > 6 && iSpace <= 10)
                {
                    mSpace = StringTable.Get(21913);
                }
                else if (iSpace > 10 && iSpace <= 15)
                {
                    mSpace = StringTable.Get(83031);
                }
                else if (iSpace > 15 && iSpace <= 22)
                {
                    mSpace = StringTable.Get(83034);
                }
                else if (iSpace > 22 && iSpace <= 26)
                {
                    mSpace = StringTable.Get(83037);
                }
                else if (iSpace > 26 && iSpace <= 30)
                {
                    mSpace = StringTable.Get(83040);
                }
                else if (iSpace > 30 && iSpace <= 35)
                {
                    mSpace = StringTable.Get(83043);
                }
                else if (iSpace > 35 && iSpace <= 39)
                {
                    mSpace = StringTable.Get(83046);
                }
                else if (iSpace > 39 && iSpace <= 44)
                {
                    mSpace = StringTable.Get(83049);
                }
                else
                {
                    mSpace = iSpace.ToString();
                }
            }
            #endregion
        }
        else
        {
            // For other run types, the label is chosen by MinHeatEx instead, but only when more
            // than one space row to row exists.
            if (output.GeneralFeatureAnswer.SpacesRowToRow > 1)
            {
                #region Metro
                if (ModelComb.Model.model == 12)
                {
                    // Only the exact values 12, 20, 28, 40, 48, 56, 64, 72 and 80 match. Each one
                    // picks the label used by the rating band in the same position, so 48 gives
                    // the same text as the 10 to 12 band.
                    switch (output.PerformanceFA.MinHeatEx)
                    {
                        case 12:
                            mSpace = StringTable.Get(83013);
                            break;
                        case 20:
                            mSpace = StringTable.Get(83016);
                            break;
                        case 28:
                            mSpace = StringTable.Get(83019);
                            break;
                        case 40:
                            mSpace = StringTable.Get(21913);
                            break;
                        case 48:
                            mSpace = StringTable.Get(52570);
                            break;
                        case 56:
                            mSpace = StringTable.Get(52573);
                            break;
                        case 64:
                            mSpace = StringTable.Get(52576);
                            break;
                        case 72:
                            mSpace = StringTable.Get(83022);
                            break;
                        case 80:
                            mSpace = StringTable.Get(83025);
                            break;
                        default:
                            // An unmatched MinHeatEx falls back to the same area-per-space
                            // quotient as a rating run, written as a number.
                            iSpace = Convert.ToInt32(sArea) / output.GeneralFeatureAnswer.SpacesRowToRow;
                            mSpace = iSpace.ToString();
                            break;
                    }

                }
                else
                {
                    switch (output.PerformanceFA.MinHeatEx)
                    {
                        case 12:
                            mSpace = StringTable.Get(83028);
                            break;
                        case 20:
                            mSpace = StringTable.Get(21913);
                            break;
                        case 28:
                            mSpace = StringTable.Get(83031);
                            break;
                        case 40:
                            mSpace = StringTable.Get(83034);
                            break;
                        case 48:
                            mSpace = StringTable.Get(83037);
                            break;
                        case 56:
                            mSpace = StringTable.Get(83040);
                            break;
                        case 64:
                            mSpace = StringTable.Get(83043);
                            break;
                        case 72:
                            mSpace = StringTable.Get(83046);
                            break;
                        case 80:
                            mSpace = StringTable.Get(83049);
                            break;
                        default:
                            iSpace = Convert.ToInt32(sArea) / output.GeneralFeatureAnswer.SpacesRowToRow;
                            mSpace = iSpace.ToString();
                            break;
                    }
                }
                #endregion
            }
            else
            {
                // With one space row to row or fewer, the rounded area text itself becomes the
                // spacing label.
                mSpace = sArea;
            }
        }
        #endregion


        // When the inlet and outlet totals are both 1, the five-argument format is used; otherwise
        // a sixth argument wraps both totals, for example 2 and 3, between three StringTable
        // fragments.
        if (iCovplate == 1 && iCPTotal == 1)
        {
            TPI = string.Format(StringTable.Get(83052), StringTable.Get(83074) + modCode[1], mSpace, StringTable.Get(83077) + sType, txtOut, sCPType);
        }
        else
        {
            TPI = string.Format(StringTable.Get(83082), StringTable.Get(83074) + modCode[1], mSpace, StringTable.Get(83077) + sType, txtOut, sCPType, StringTable.Get(24362) + iCovplate + StringTable.Get(83107) + iCPTotal + StringTable.Get(24365));
        }
        #endregion

        #region Output

        // Only the Vanersborg location gets the separator fragment and the general feature Tag
        // appended to the designation.
        if (userProfileLocation.Equals(ProductionLocations.Vanersborg))
            TPI += StringTable.Get(3506) + output.GeneralFeatureAnswer.Tag;
        #endregion
        return TPI;
    }


    #endregion
}
