/*
 * Wraps a SuperchangerAnswer as a ConstructionQuote. The constructor copies the answer's
 * dimensions, frame, gasket, L-frame and price data into properties, and CreateConstructionAnswer
 * writes the same properties back into a new answer. The name builders split the nominal model
 * from ModelComb at its dashes and combine the parts with the frame's pressure-class and
 * support-type labels. GetLongModelName also embeds the channel-type text that DescribeChannels
 * picks from the channel counts and names in a ModelOutput. GetOverallLength and GetLooseLength
 * derive lengths from the frame dimensions, and at one production location they add a nozzle
 * projection allowance.
 */
using System;
using System.Linq;
using Common;
using MelnoNia;
using Measurements;
using HxData.Model;
using HxRemoting.Output;
using HxRemoting.Output.v2;

/// <summary>
/// Adds frame, gasket, L-frame, dimension and shroud-price data to the base ConstructionQuote,
/// along with the name and length logic built on them.
/// </summary>
public class SuperchangerModel : ConstructionQuote
{

    /// <summary>
    /// The frame and L-frame price-per-unit fields are wrapped in Pricing2 objects directly. The
    /// shroud price alone falls back to an empty Pricing2 when the answer has none, so after
    /// construction ShroudPrice is not null and CreateConstructionAnswer can call
    /// ToComponentPricing on it.
    /// </summary>
    public SuperchangerModel(SuperchangerAnswer SuperchangerAnswer)
        : base(SuperchangerAnswer)
    {
        
            Dimension = SuperchangerAnswer.ADim;
            MinDimension = SuperchangerAnswer.ADimMin;

            Frame = new FrameAssemblyData(SuperchangerAnswer.Frame);

            FramePrice = new Pricing2(SuperchangerAnswer.FramePricePerUnit);

            Gasket = SuperchangerAnswer.Gasket;

            MaxDimension = SuperchangerAnswer.ADimMax;

            NoOfGaskets = SuperchangerAnswer.NoOfGaskets;

            LFrame = SuperchangerAnswer.LFrame;

            LFramePrice = new Pricing2(SuperchangerAnswer.LFramePricePerUnit);

            NoOfLFrames = SuperchangerAnswer.NoOfLFrames;

            ShroudPrice = SuperchangerAnswer.ShroudPricePerUnit != null ? new Pricing2(SuperchangerAnswer.ShroudPricePerUnit) : new Pricing2();

            LooseDimension = SuperchangerAnswer.LooseDimension;
    }

    public FrameAssemblyData Frame { get; set; }

    public Pricing2 FramePrice { get; set; }

    public GasketMatlCode[] Gasket { get; set; }

    public int NoOfGaskets { get; set; }

    public ModelLFrame LFrame { get; set; }

    public Pricing2 LFramePrice { get; set; }

    public int NoOfLFrames { get; set; }

    public Length MinDimension { get; set; }

    public Length MaxDimension { get; set; }

    public Length Dimension { get; set; }

    public Length LooseDimension { get; set; }
    public override string GetFullModelName(bool forModelAndDimInput, bool isAdaptedModel)
    {
        // dashSep[0] is the text before the first dash and dashSep[1] the text between the first
        // and second dash. Every path except the plain non-adapted one and the final fallback
        // reads dashSep[1], so those paths need a dash in the nominal model.
        string modelNameOnly = ModelComb.nominalModel;

        string[] dashSep = modelNameOnly.Split(new char[] { '-' });

        string modelName = string.Empty;

        string extendedCLabel = Frame.PressureClassCode.label;

        string NPCLabel = Frame.SupportTypeCode.label;

        // The support-type label is appended to the pressure-class label unless it equals the
        // ClassAligned text, in which case the pressure-class label is used alone.
        // GetLongModelName builds its NPC text the same way.
        modelName = (NPCLabel != HxLogRes.frameError.CommonMsg.ClassAligned ? true : false) ? string.Concat(extendedCLabel, NPCLabel) : extendedCLabel;

        if (forModelAndDimInput)
        {
            // The label goes between the first two dash parts, and any text after a second dash is
            // dropped.
            return string.Format(HxLogRes.sizingSection.SectionInfo.ModelName, dashSep[0], modelName, dashSep[1]);
        }
        else
        {
            if (!isAdaptedModel)
                return string.Format(HxLogRes.sizingSection.SectionInfo.ModelName, modelNameOnly, modelName);
            else
            {

                // "BRA" also starts with "BR", so it is excluded here and handled by its own
                // branch further down. The BR and DR branches take the character right after the
                // first 'G' in the first part: for "BR2G7" the split gives "BR2" and "7", and the
                // name starts "VGN7". The first part therefore needs a 'G' followed by at least
                // one character.
                if (dashSep[0].StartsWith("BR") && !dashSep[0].StartsWith("BRA"))
                {
                    string[] temp = dashSep[0].Split(new char[] { 'G' });
                    // A second part of exactly "N/A" is replaced by the resource placeholder; the
                    // DR, VR and BRA branches pass it through unchanged.
                    if (dashSep[1] == "N/A")
                        return string.Format(HxLogRes.sizingSection.SectionInfo.ModelName_AdaptedModel1, "VGN" + temp[1][0], modelName, HxLogRes.sizingSection.SectionInfo.NA_Placeholder);
                    else
                        return string.Format(HxLogRes.sizingSection.SectionInfo.ModelName_AdaptedModel1, "VGN" + temp[1][0], modelName, dashSep[1]);
                }
                else if (dashSep[0].StartsWith("DR"))
                {
                    string[] temp = dashSep[0].Split(new char[] { 'G' });
                    return string.Format(HxLogRes.sizingSection.SectionInfo.ModelName_AdaptedModel1, "VGN" + temp[1][0], modelName, dashSep[1]);

                }
                else if (dashSep[0].StartsWith("VR"))
                {
                    string[] temp = dashSep[0].Split(new char[] { 'G' });
                    // VR and BRA names use fixed placeholder resources instead of anything taken
                    // from the first part.
                    return string.Format(HxLogRes.sizingSection.SectionInfo.ModelName_AdaptedModel1, HxLogRes.sizingSection.SectionInfo.VGRPlaceholder, modelName, dashSep[1]);
                }
                else if (dashSep[0].StartsWith("BRA"))
                {
                    return string.Format(HxLogRes.sizingSection.SectionInfo.ModelName_AdaptedModel1, HxLogRes.sizingSection.SectionInfo.VGBPlaceholder, modelName, dashSep[1]);
                }

                // Adapted models whose first part matches none of the four prefixes fall back to
                // the non-adapted format.
                return string.Format(HxLogRes.sizingSection.SectionInfo.ModelName, modelNameOnly, modelName);
            }

        }

    }

    /// <summary>
    /// Builds one of three layouts: Dorrevia, Cybera, or a default built on the whole nominal
    /// model. isDorrevia wins if both flags are set. Each layout embeds the channel text from
    /// DescribeChannels, which also needs output's PriceInfo and Channels.
    /// </summary>
    public override string GetLongModelName(bool isDorrevia, bool isCybera, ModelOutput output, bool isHvacMode, HxData.Model.ProductionLocations userProfileLocation)
    {
        string nominalModel = ModelComb.nominalModel;

        string[] dashSep = nominalModel.Split(new char[] { '-' });

        string longModelName = String.Empty;

        string extendedCLabel = Frame.PressureClassCode.label;
        string NPCLabel = Frame.SupportTypeCode.label;

        string NPC = (NPCLabel != HxLogRes.frameError.CommonMsg.ClassAligned ? true : false) ? string.Concat(extendedCLabel, NPCLabel) : extendedCLabel;
        // Thickness is scaled by ten and rounded to a whole number, so 0.5 gives 5 and 1.0 gives
        // 10. Dorrevia names then write 10 as 0.
        int platethick = Convert.ToInt32(PlateThickness.thickness * 10);

        // Convert.ToInt32 rounds halves to even, so a scaled value of exactly 2.5 gives 2. The
        // Dorrevia name is formatted twice: first the part before the dash, the channel text and
        // the thickness, then that result wrapped with the NPC text, the plate count and the
        // second dash part.
        if (isDorrevia)
        {
            if (platethick == 10)
                platethick = 0;

            longModelName = string.Format(HxLogRes.sizingSection.SectionInfo.LmnDorrevia, dashSep[0], DescribeChannels(output), platethick);
            longModelName = string.Format(HxLogRes.sizingSection.SectionInfo.LmnDorreviaExt, longModelName, NPC, NoOfPlates, dashSep[1]);
        }
        else if (isCybera)
        {
            // The prefixes follow the same BR/BRA ordering as in GetFullModelName. If the first
            // part matches none of the four prefixes, longModelName stays empty; because the
            // location suffix is skipped for Cybera, the method then returns an empty string.
            if (dashSep[0].StartsWith("BR") && !dashSep[0].StartsWith("BRA"))
            {
                string[] temp = dashSep[0].Split(new char[] { 'G' });

                // The Cybera name puts the pressure and support text after the brand code and
                // joins the suffix directly to the channel type, followed by the plate count.
                if (dashSep[1] == "N/A")
                    longModelName = string.Format(HxLogRes.sizingSection.SectionInfo.LmnBR, "VGN" + temp[1].First() + "-" + NPC, HxLogRes.sizingSection.SectionInfo.NA_Placeholder + DescribeChannels(output), NoOfPlates);
                else
                    longModelName = string.Format(HxLogRes.sizingSection.SectionInfo.LmnBR, "VGN" + temp[1].First() + "-" + NPC, dashSep[1] + DescribeChannels(output), NoOfPlates);
            }
            else if (dashSep[0].StartsWith("DR"))
            {
                string[] temp = dashSep[0].Split(new char[] { 'G' });
                longModelName = string.Format(HxLogRes.sizingSection.SectionInfo.LmnBR, "VGN" + temp[1].First() + "-" + NPC, dashSep[1] + DescribeChannels(output), NoOfPlates);

            }
            else if (dashSep[0].StartsWith("VR"))
            {
                string[] temp = dashSep[0].Split(new char[] { 'G' });
                longModelName = string.Format(HxLogRes.sizingSection.SectionInfo.LmnBR, HxLogRes.sizingSection.SectionInfo.VGRPlaceholder + NPC, dashSep[1] + DescribeChannels(output), NoOfPlates);
            }
            else if (dashSep[0].StartsWith("BRA"))
            {
                string[] temp = dashSep[0].Split(new char[] { 'G' });
                longModelName = string.Format(HxLogRes.sizingSection.SectionInfo.LmnBR, HxLogRes.sizingSection.SectionInfo.VGBPlaceholder + NPC, dashSep[1] + DescribeChannels(output), NoOfPlates);
            }

        }
        else
        {
            // The default layout is nominal model, channel text and scaled thickness. It is fully
            // replaced for DRARETRA models, and outside HVAC mode the result is wrapped again with
            // the NPC text and plate count.
            longModelName = string.Format(HxLogRes.sizingSection.SectionInfo.ModelName_AdaptedModel1, nominalModel, DescribeChannels(output), platethick);

            //Note: DRARETRA Model naming is "first two char - dash - rest"
            if (ModelComb.isDRARETRA == 1)
            {
                // For DRARETRA the first two characters of the first part are kept, then a dash, then
                // the part after the first dash. The first part needs at least two characters.
                string str0 = dashSep[0].Substring(0, 2);
                // Example: a nominal model "AB1-C2-X" gives "AB-C2", dropping text after the
                // second dash.
                longModelName = string.Format(HxLogRes.sizingSection.SectionInfo.ModelName_AdaptedModel1, str0 + '-' + dashSep[1], DescribeChannels(output), platethick);
            }

            if (isHvacMode == false)
                longModelName = string.Format(HxLogRes.sizingSection.SectionInfo.ModelName_AdaptedModel1, longModelName, NPC, NoOfPlates);
        }


        // Vanersborg names get the location info as a dash suffix, but never Cybera names.
        if ((userProfileLocation.Equals(ProductionLocations.Vanersborg)))
        {
            if (isCybera == false)
                longModelName = longModelName + "-" + output.PriceInfo.LocationInfo;
        }

        return longModelName;
    }

    /// <summary>
    /// Returns only the support-type label, without the pressure-class label that the name builders
    /// put in front of it.
    /// </summary>
    public override string GetModelSuffix()
    {
        return Frame.SupportTypeCode.label;
    }

    /// <summary>
    /// Reads the channel count and channel name for slots 0 and 1 of the rows at PriceInfo.VGEIndex
    /// and VGIIndex, then picks the label by nominal-model family. The side-model family compares
    /// names exactly, and the other families match by prefix.
    /// </summary>
    public static string DescribeChannels(ModelOutput output)
    {
        int numVGEChnlsWithThinPlates = output.Channels.outputOrdering[output.PriceInfo.VGEIndex].NumOfChannels[0];
        int numVGEChnlsWithThickPlates = output.Channels.outputOrdering[output.PriceInfo.VGEIndex].NumOfChannels[1];
        int numVGIChnlWithThinPlates = output.Channels.outputOrdering[output.PriceInfo.VGIIndex].NumOfChannels[0];
        int numVGIChnlWithThickPlates = output.Channels.outputOrdering[output.PriceInfo.VGIIndex].NumOfChannels[1];
        string VGEChnlWithThinPlates = output.Channels.outputOrdering[output.PriceInfo.VGEIndex].ChnlConstantNames[0];
        string VGEChnlWithThickPlates = output.Channels.outputOrdering[output.PriceInfo.VGEIndex].ChnlConstantNames[1];
        string VGIChnlWithThinPlates = output.Channels.outputOrdering[output.PriceInfo.VGIIndex].ChnlConstantNames[0];
        string VGIChnlWithThickPlates = output.Channels.outputOrdering[output.PriceInfo.VGIIndex].ChnlConstantNames[1];
        string nominalModel = output.Quote.ModelComb.nominalModel;

        string NHE = string.Empty;

        // Each slot with a positive count adds flags. An AX name counts as AllSides, and LBX
        // together with AXMicro2 also gives Side1|Side2, which equals AllSides. The tests then run
        // in order: AllSides beats Side1, which beats Side2. Example: one LBX slot and one
        // AXMicro2 slot give the AllSides label, not LBX.
        if (string.Equals(nominalModel, "CBL10") ||
            string.Equals(nominalModel, HxLogRes.CommonMsg.ModelNames.SideModel))
        {
            SideFlags sides = SideFlags.None;

            sides = CalcNHEType(sides, numVGEChnlsWithThinPlates, VGEChnlWithThinPlates);
            sides = CalcNHEType(sides, numVGEChnlsWithThickPlates, VGEChnlWithThickPlates);
            sides = CalcNHEType(sides, numVGIChnlWithThinPlates, VGIChnlWithThinPlates);
            sides = CalcNHEType(sides, numVGIChnlWithThickPlates, VGIChnlWithThickPlates);

            if ((sides & SideFlags.AllSides) == SideFlags.AllSides)
                NHE = HxLogRes.CommonMsg.NHEType.AllSides;
            else if ((sides & SideFlags.Side1) == SideFlags.Side1)
                NHE = HxLogRes.CommonMsg.NHEType.LBX;
            else if ((sides & SideFlags.Side2) == SideFlags.Side2)
                NHE = HxLogRes.CommonMsg.NHEType.AXMicro2;
            else
                NHE = HxLogRes.CommonMsg.NHEType.BX;
        }
        else if (string.Equals(nominalModel, "CBL6") ||
            string.Equals(nominalModel, "CBL12") ||
            string.Equals(nominalModel, "CBL16") ||
            string.Equals(nominalModel, "CBL20") ||
            string.Equals(nominalModel, "CBL22") ||
            string.Equals(nominalModel, "CBL30") ||
            string.Equals(nominalModel, "CBL40") ||
            string.Equals(nominalModel, "CXL6") ||
            string.Equals(nominalModel, "CXL12") ||
            string.Equals(nominalModel, "CXL16") ||
            string.Equals(nominalModel, "CXL20") ||
            string.Equals(nominalModel, HxLogRes.CommonMsg.ModelNames.ThinModel12) ||
            string.Equals(nominalModel, HxLogRes.CommonMsg.ModelNames.ThinModel13))
        {
            // Only the VGE slots are looked at in this family; VGI counts and names are ignored.
            // AXMicro2 is tested before AX so a name matching both prefixes is labelled AXMicro2.
            // The first matching test wins, so a VGE row with one LBX slot and one AX slot gives
            // AX.
            if (numVGEChnlsWithThinPlates > 0 && VGEChnlWithThinPlates.StartsWith(HxLogRes.CommonMsg.NHEType.AXMicro2)
                || numVGEChnlsWithThickPlates > 0 && VGEChnlWithThickPlates.StartsWith(HxLogRes.CommonMsg.NHEType.AXMicro2))
            {
                NHE = HxLogRes.CommonMsg.NHEType.AXMicro2;
            }
            else if (numVGEChnlsWithThinPlates > 0 && VGEChnlWithThinPlates.StartsWith(HxLogRes.CommonMsg.NHEType.AX)
                    || numVGEChnlsWithThickPlates > 0 && VGEChnlWithThickPlates.StartsWith(HxLogRes.CommonMsg.NHEType.AX))
            {
                NHE = HxLogRes.CommonMsg.NHEType.AX;
            }
            else if (numVGEChnlsWithThinPlates > 0 && VGEChnlWithThinPlates.StartsWith(HxLogRes.CommonMsg.NHEType.LBX) ||
                numVGEChnlsWithThickPlates > 0 && VGEChnlWithThickPlates.StartsWith(HxLogRes.CommonMsg.NHEType.LBX))
            {
                NHE = HxLogRes.CommonMsg.NHEType.LBX;
            }
            else
            {
                NHE = HxLogRes.CommonMsg.NHEType.BX;
            }
        }
        else if (string.Equals(nominalModel, "BRL30K") ||
            string.Equals(nominalModel, "BRL40K") ||
			string.Equals(nominalModel, "BRL70K") ||
			string.Equals(nominalModel, "BRL100K") ||
			string.Equals(nominalModel, "BRL110K"))
        {
            // This family reads rows 0 and 1 of outputOrdering and ChnlCombination directly rather
            // than through VGEIndex and VGIIndex. It sums the counts per prefix, including slots
            // whose count is zero.
            int temp_LBX_cnt = 0, temp_AX_cnt = 0, temp_AXMicro2_cnt = 0;
            for (int i = 0; i <= 1; i++)
            {
                for (int j = 0; j <= 1; j++)
                {
                    if (output.Channels.ChnlCombination.ChnlConstantNames[i][j].StartsWith(HxLogRes.CommonMsg.NHEType.LBX))
                    {
                        temp_LBX_cnt = temp_LBX_cnt + output.Channels.outputOrdering[i].NumOfChannels[j];
                    }
                    else if (output.Channels.ChnlCombination.ChnlConstantNames[i][j].StartsWith(HxLogRes.CommonMsg.NHEType.AXMicro2))
                    {
                        temp_AXMicro2_cnt = temp_AXMicro2_cnt + output.Channels.outputOrdering[i].NumOfChannels[j];
                    }
                    else if (output.Channels.ChnlCombination.ChnlConstantNames[i][j].StartsWith(HxLogRes.CommonMsg.NHEType.AX))
                    {
                        temp_AX_cnt = temp_AX_cnt + output.Channels.outputOrdering[i].NumOfChannels[j];
                    }
                }
            }
            // A label is set only when exactly one prefix has a positive sum. Mixed sums, or no
            // positive sum, leave the result as an empty string rather than BX.
            if (temp_LBX_cnt > 0 && temp_AX_cnt == 0 && temp_AXMicro2_cnt == 0)
                NHE = HxLogRes.CommonMsg.NHEType.LBX;
            else if (temp_LBX_cnt == 0 && temp_AX_cnt > 0 && temp_AXMicro2_cnt == 0)
                NHE = HxLogRes.CommonMsg.NHEType.AX;
            else if (temp_LBX_cnt == 0 && temp_AX_cnt == 0 && temp_AXMicro2_cnt > 0)
                NHE = HxLogRes.CommonMsg.NHEType.AXMicro2;
        }
        else
        {
            // For this family the flags are or-ed: LBX sets Stream1, AX sets Stream2 and AXMicro2
            // sets both. Example: 3 LBX channels and 2 AX channels give Stream1|Stream2 and so the
            // AXMicro2 label, the same as a single AXMicro2 channel.
            StreamFlags returnNHEType = StreamFlags.None;

            returnNHEType = CalcNHEType(returnNHEType, numVGEChnlsWithThinPlates, VGEChnlWithThinPlates);
            returnNHEType = CalcNHEType(returnNHEType, numVGEChnlsWithThickPlates, VGEChnlWithThickPlates);
            returnNHEType = CalcNHEType(returnNHEType, numVGIChnlWithThinPlates, VGIChnlWithThinPlates);
            returnNHEType = CalcNHEType(returnNHEType, numVGIChnlWithThickPlates, VGIChnlWithThickPlates);

            if ((returnNHEType & (StreamFlags.Stream1 | StreamFlags.Stream2)) == (StreamFlags.Stream1 | StreamFlags.Stream2))
                NHE = HxLogRes.CommonMsg.NHEType.AXMicro2;
            else if ((returnNHEType & StreamFlags.Stream1) == StreamFlags.Stream1)
                NHE = HxLogRes.CommonMsg.NHEType.LBX;
            else if ((returnNHEType & StreamFlags.Stream2) == StreamFlags.Stream2)
                NHE = HxLogRes.CommonMsg.NHEType.AX;
            else
                NHE = HxLogRes.CommonMsg.NHEType.BX;

        }

        return NHE;
    }

    /// <summary>
    /// A count of zero or less leaves the flags unchanged. Names must equal a label exactly, and a
    /// name matching none of them adds nothing. An AX name sets AllSides, the same as the four
    /// AllSides labels.
    /// </summary>
    private static SideFlags CalcNHEType(SideFlags retType, int count, string chnl)
    {
        if (count > 0)
        {
            if (chnl == HxLogRes.CommonMsg.NHEType.AllSides1 ||
                chnl == HxLogRes.CommonMsg.NHEType.AllSides ||
                chnl == HxLogRes.CommonMsg.NHEType.AllSides2 ||
                chnl == HxLogRes.CommonMsg.NHEType.AllSides3)
                retType |= SideFlags.AllSides;
            else if (chnl == HxLogRes.CommonMsg.NHEType.LBX)
                retType |= SideFlags.Side1;
            else if (chnl == HxLogRes.CommonMsg.NHEType.AXMicro2)
                retType |= SideFlags.Side2;
            else if (chnl == HxLogRes.CommonMsg.NHEType.AX)
                retType |= SideFlags.AllSides;
        }

        return retType;
    }

    /// <summary>
    /// The prefix-matching counterpart, used for the default family. AXMicro2 is checked before AX,
    /// so a name matching both prefixes counts as AXMicro2.
    /// </summary>
    private static StreamFlags CalcNHEType(StreamFlags retType, int count, string chnl)
    {
        if (count > 0)
        {
            if (chnl.StartsWith(HxLogRes.CommonMsg.NHEType.LBX))
                retType |= StreamFlags.Stream1;
            else if (chnl.StartsWith(HxLogRes.CommonMsg.NHEType.AXMicro2))
                retType |= StreamFlags.Stream1 | StreamFlags.Stream2;
            else if (chnl.StartsWith(HxLogRes.CommonMsg.NHEType.AX))
                retType |= StreamFlags.Stream2;
        }

        return retType;
    }

    [Flags]
    private enum SideFlags
    {
        None = 0,
        Side1 = 1,
        Side2 = 2,
        /// <summary>
        /// AllSides is Side1|Side2, so a mask test for AllSides succeeds only when both side bits
        /// are set.
        /// </summary>
        AllSides = 3,
    }

    [Flags]
    private enum StreamFlags
    {
        None = 0,
        Stream1 = 1,
        Stream2 = 2,
    }

    public Length GetOverallLength()
    {
        Length max;

        var tmpVGsI = new
        {
            S = new NozzleLocation[] { NozzleLocation.S1,
                                          NozzleLocation.S2,
                                          NozzleLocation.S3,
                                          NozzleLocation.S4 }
        };
        // The allowance starts at zero and changes only at Southsea.
        max = new Length();

        ProductionLocations prodLoc = ProductionLocation.Location;

        if ((prodLoc == ProductionLocations.Southsea))
        {
            // The allowance is the largest projection among nozzles at S1 to S4. DefaultIfEmpty
            // keeps Max from throwing when there are no such nozzles and yields a zero length
            // instead.
            var tmpSelChnls = Nozzles.Where(nozzle => tmpVGsI.S.Contains(nozzle.Location));
            max = tmpSelChnls.Select(nozzle => nozzle.Projection).DefaultIfEmpty(new Length()).Max();
            // Two inches are subtracted only when the projection is positive, so a 1.5 in
            // projection becomes -0.5 in. That negative value makes the next branch return CDim,
            // but it is added as it stands in the fallback.
            if (max.Value > 0)
                max = max - new Length(LengthType.Inch, 2.0F);
        }

        // Example: a 5 in projection gives 3 in, so with positive C and B dimensions the result is
        // BDim plus 3 in. With no allowance the result is CDim.
        if ((Frame.CDim > new Length(LengthType.Meter, 0)) && (Frame.BDim > new Length(LengthType.Meter, 0)))
        {

            if (max.Value <= 0)
                return Frame.CDim;
            else
                return Frame.BDim + max;
        }
        else
        {
            return Frame.UpperGuidebarLength + Frame.StatFrameThickness + max;
        }
    }

    /// <summary>
    /// Returns BDim when it is positive; otherwise the upper guidebar length plus a fixed 2 inches.
    /// </summary>
    public Length GetLooseLength()
    {
        if (Frame.BDim > new Length(LengthType.Meter, 0))
        {
            return Frame.BDim;
        }
        else
        {
            return Frame.UpperGuidebarLength + new Length(LengthType.Inch, 2.0F);
        }
    }

    public Pricing2 ShroudPrice { get; set; }

    /// <summary>
    /// Mirrors the constructor: each property it reads is written back, with the Pricing2 values
    /// converted via ToComponentPricing. base.FillAnswer runs last, after all of this class's
    /// fields are set.
    /// </summary>
    public override ConstructionAnswer CreateConstructionAnswer()
    {
        SuperchangerAnswer superchangerAnswer = new SuperchangerAnswer();

        superchangerAnswer.ADim = Dimension;

        superchangerAnswer.Frame = Frame.ToFrame();

        superchangerAnswer.LFramePricePerUnit = LFramePrice.ToComponentPricing();

        superchangerAnswer.LFrame = LFrame;

        superchangerAnswer.ADimMax = MaxDimension;

        superchangerAnswer.NoOfGaskets = NoOfGaskets;

        superchangerAnswer.ADimMin = MinDimension;

        superchangerAnswer.NoOfLFrames = NoOfLFrames;

        superchangerAnswer.Gasket = Gasket;

        superchangerAnswer.LooseDimension = LooseDimension;

        superchangerAnswer.ShroudPricePerUnit = ShroudPrice.ToComponentPricing();

        superchangerAnswer.FramePricePerUnit = FramePrice.ToComponentPricing();

        base.FillAnswer(superchangerAnswer);

        return superchangerAnswer;
    }
}
