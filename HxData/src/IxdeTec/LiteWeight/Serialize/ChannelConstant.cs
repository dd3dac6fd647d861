/*
 * Holds serializable channel data. ChannelComb is a field-only record of a channel combination.
 * ChannelConstant carries the model's channel constants but keeps thresholds and exponents in
 * arrays. A ChannelConstant is built either empty, with arrays of four and five elements, or from
 * a HxData.Model.ChnlConstant. GetChannelConst turns one back into a new model object, spreading
 * array positions onto numbered model fields and resolving the flow diverter name to an id through
 * the IHxModelSource.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace IxdeTec.LiteWeight.Serialize
{
    /// <summary>
    /// Names the channel for each of two sides by two splits, alongside the calc method. Nothing
    /// here reads or checks these values.
    /// </summary>
    [Serializable]
    public class ChannelComb
    {
        public int ChnlCombinationId;
        public string ChnlType;
        public string ChnlCombination;
        public int CalcMethodId;
        public string CalcMethod;
        public string Side1Split1ChnlName;
        public string Side1Split2ChnlName;
        public string Side2Split1ChnlName;
        public string Side2Split2ChnlName;
        public bool IsLowPressureSteamValid;
        public bool ChannelConstantsSet;
    }

    [Serializable]
    public class ChannelConstant
    {
        public int ChannelConstantId;

        public string ChannelName;

        public string Description;

        public double PortDiameter;

        public double PortDiameterAlt;

        public double SlitResistance;

        public int NoNuPr;

        public double CNuPr;

        /// <summary>
        /// These arrays take their lengths from the model's arrays when built from a model.
        /// Otherwise they take the sizes set by the parameterless constructor.
        /// </summary>
        public double[] CritNuPr;

        public double[] ExpNuPr;

        public int NoFp;

        public double CFp;

        public double[] CritFp;

        public double[] ExpFp;

        public double Volume;

        public double ChamberWidth;

        public string FlowDiverter;

        /// <summary>
        /// Sizes the arrays to match the numbered model fields that GetChannelConst fills: four
        /// thresholds and five exponents, indexed 0 to 4.
        /// </summary>
        public ChannelConstant()
        {
            CritNuPr = new double[4];
            ExpNuPr = new double[5];
            CritFp = new double[4];
            ExpFp = new double[5];
        }
        /// <summary>
        /// Unlike ChnlConstantDisplay, FlowDiverter stays null when the model has no diverter.
        /// Thresholds and exponents are read from the model's arrays rather than its numbered
        /// fields.
        /// </summary>
        public ChannelConstant(HxData.Model.ChnlConstant chnlConstant)
        {
            ChannelConstantId = chnlConstant.chnlConstantId;
            ChannelName = chnlConstant.chnlName;
            PortDiameter = chnlConstant.portDiameter;
            // An absent alternate value becomes -1, and GetChannelConst later writes that -1 back
            // as a value instead of leaving the model field empty.
            PortDiameterAlt =
                chnlConstant.portDiameterAlt.GetValueOrDefault(-1);
            SlitResistance =
                chnlConstant.slitResistance.GetValueOrDefault(-1);
            if (chnlConstant.FlowDiverter != null)
            {
                FlowDiverter = chnlConstant.FlowDiverter.flowDiverter;
            }

            NoNuPr = chnlConstant.noNu;
            CNuPr = chnlConstant.cNu;
            // Clone gives this object its own array, so later edits here do not change the model's
            // array.
            CritNuPr = (double[])chnlConstant.crNu.Clone();
            ExpNuPr = (double[])chnlConstant.xNu.Clone();
            
            NoFp = chnlConstant.noFp;
            CFp = chnlConstant.cFp;
            CritFp = (double[])chnlConstant.crFp.Clone();
            ExpFp = (double[])chnlConstant.xFp.Clone();

            Volume = chnlConstant.volume;
            ChamberWidth = chnlConstant.chamWidth.GetValueOrDefault(-1);
        }

        /// <summary>
        /// Builds a new model object from a serialized ChannelConstant. context is used only to
        /// look up the flow diverter id.
        /// </summary>
        internal static HxData.Model.ChnlConstant GetChannelConst(
            IHxModelSource context, ChannelConstant chnlConstant)
        {
            HxData.Model.ChnlConstant chnlConst = new HxData.Model.ChnlConstant();
            // The id is negated, so an id of 7 becomes -7.
            chnlConst.chnlConstantId = -chnlConstant.ChannelConstantId;
            chnlConst.chnlName = chnlConstant.ChannelName;
            chnlConst.portDiameter = chnlConstant.PortDiameter;
            chnlConst.portDiameterAlt = chnlConstant.PortDiameterAlt;
            chnlConst.slitResistance = chnlConstant.SlitResistance;
            // A null or empty name leaves flowDiverterId untouched. Otherwise First throws
            // InvalidOperationException when no diverter in context has exactly that name, and it
            // takes the first match when several do.
            if (!string.IsNullOrEmpty(chnlConstant.FlowDiverter))
            {
                chnlConst.flowDiverterId = context.FlowDiverters
                    .Where(f => f.flowDiverter ==
                                chnlConstant.FlowDiverter).First().flowDiverterId;
            }
            chnlConst.noNu = chnlConstant.NoNuPr;
            chnlConst.cNu = chnlConstant.CNuPr;
            // Index i goes to crNu(i+1): with a 4-element array, [0] goes to crNu1 through [3] to
            // crNu4. Elements past index 3 are skipped, and a shorter array leaves the higher
            // fields untouched.
            for (int i = 0; i < chnlConstant.CritNuPr.Length; i++)
            {
                if (i == 0)
                {
                    chnlConst.crNu1 = chnlConstant.CritNuPr[i];
                }
                else if (i == 1)
                {
                    chnlConst.crNu2 = chnlConstant.CritNuPr[i];
                }
                else if (i == 2)
                {
                    chnlConst.crNu3 = chnlConstant.CritNuPr[i];
                }
                else if (i == 3)
                {
                    chnlConst.crNu4 = chnlConstant.CritNuPr[i];
                }
            }
            // Each exponent index maps to the same number, [0] to xNu0 through [4] to xNu4. A
            // sixth or later element is ignored.
            for (int i = 0; i < chnlConstant.ExpNuPr.Length; i++)
            {
                if (i == 0)
                {
                    chnlConst.xNu0 = chnlConstant.ExpNuPr[i];
                }
                else if (i == 1)
                {
                    chnlConst.xNu1 = chnlConstant.ExpNuPr[i];
                }
                else if (i == 2)
                {
                    chnlConst.xNu2 = chnlConstant.ExpNuPr[i];
                }
                else if (i == 3)
                {
                    chnlConst.xNu3 = chnlConstant.ExpNuPr[i];
                }
                else if (i == 4)
                {
                    chnlConst.xNu4 = chnlConstant.ExpNuPr[i];
                }
            }

            chnlConst.noFp = chnlConstant.NoFp;
            chnlConst.cFp = chnlConstant.CFp;
            // Uses the same mapping as the CritNuPr loop, onto crFp1 to crFp4.
            for (int i = 0; i < chnlConstant.CritFp.Length; i++)
            {
                if (i == 0)
                {
                    chnlConst.crFp1 = chnlConstant.CritFp[i];
                }
                else if (i == 1)
                {
                    chnlConst.crFp2 = chnlConstant.CritFp[i];
                }
                else if (i == 2)
                {
                    chnlConst.crFp3 = chnlConstant.CritFp[i];
                }
                else if (i == 3)
                {
                    chnlConst.crFp4 = chnlConstant.CritFp[i];
                }
            }
            // Uses the same mapping as the ExpNuPr loop, onto xFp0 to xFp4.
            for (int i = 0; i < chnlConstant.ExpFp.Length; i++)
            {
                if (i == 0)
                {
                    chnlConst.xFp0 = chnlConstant.ExpFp[i];
                }
                else if (i == 1)
                {
                    chnlConst.xFp1 = chnlConstant.ExpFp[i];
                }
                else if (i == 2)
                {
                    chnlConst.xFp2 = chnlConstant.ExpFp[i];
                }
                else if (i == 3)
                {
                    chnlConst.xFp3 = chnlConstant.ExpFp[i];
                }
                else if (i == 4)
                {
                    chnlConst.xFp4 = chnlConstant.ExpFp[i];
                }
            }

            chnlConst.volume = chnlConstant.Volume;
            chnlConst.chamWidth = chnlConstant.ChamberWidth;
            // effectiveDate is always set to DateTime.MinValue, because ChannelConstant carries no
            // date of its own.
            chnlConst.effectiveDate = DateTime.MinValue;

            return chnlConst;
        }
    }

}
