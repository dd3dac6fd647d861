/*
 * Holds a channel constant in serializable form and converts it back into a model record. The
 * constructor copies a model record, cloning its critical and exponent arrays and storing -1 for
 * nullable values that are null. GetChannelConst does the reverse: it spreads the arrays over
 * numbered model fields, negates the id, and looks up the flow diverter id by name in the given
 * DataContext. ChannelComb is a plain record of a channel combination with its four side and split
 * channel names.
 */
using System;
using System.Linq;
using HxData.Model;

namespace IxdeTec.LiteWeight.Serialize
{
    [Serializable]
    public class ChannelConstant
    {
        // Constructors
        public ChannelConstant()
        { 
            // Allocates 4 critical and 5 exponent slots for each group, so the loops in
            // GetChannelConst have arrays to walk even when nothing was loaded.
            CritNuPr = new double[4];
            CritFp = new double[4];
            ExpNuPr = new double[5];
            ExpFp = new double[5];
        }

        /// <summary>
        /// Unlike the display class, FlowDiverter stays null when the model has no diverter.
        /// </summary>
        public ChannelConstant(HxData.Model.ChnlConstant chnlConstant)
        {
            ChannelConstantId = chnlConstant.chnlConstantId;
            ChannelName = chnlConstant.chnlName;

            PortDiameter = chnlConstant.portDiameter;
            PortDiameterAlt = chnlConstant.portDiameterAlt ?? -1;
            SlitResistance = chnlConstant.slitResistance ?? -1;
            FlowDiverter = chnlConstant.FlowDiverter != null ?
                chnlConstant.FlowDiverter.flowDiverter : null;

            NoNuPr = (int)chnlConstant.noNu;
            CNuPr = (double)chnlConstant.cNu;
            // Clone gives this object its own arrays of doubles, so later changes to CritNuPr or
            // ExpNuPr do not affect the model's arrays, and the same holds for the model side.
            CritNuPr = (double[])chnlConstant.crNu.Clone();
            ExpNuPr = (double[])chnlConstant.xNu.Clone();

            NoFp = (int)chnlConstant.noFp;
            CFp = (double)chnlConstant.cFp;
            CritFp = (double[])chnlConstant.crFp.Clone();
            ExpFp = (double[])chnlConstant.xFp.Clone();

            Volume = (double)chnlConstant.volume;
            ChamberWidth = chnlConstant.chamWidth ?? -1;
        }

        public int ChannelConstantId;
        public string ChannelName;
        public string Description;

        public double PortDiameter;
        public double PortDiameterAlt;
        public double SlitResistance;
        public int NoNuPr;
        public double CNuPr;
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
        /// Builds a new model record from the serialized values and returns it. Only the flow
        /// diverter lookup uses the context. Values of -1 are written back as they are, not as
        /// null.
        /// </summary>
        internal static HxData.Model.ChnlConstant GetChannelConst(DataContext context, ChannelConstant chnlConstant)
        {
            var temp = new HxData.Model.ChnlConstant();
            // The id is stored negated: 12 becomes -12, and 0 stays 0.
            temp.chnlConstantId = -chnlConstant.ChannelConstantId;
            temp.chnlName = chnlConstant.ChannelName;

            temp.portDiameter = chnlConstant.PortDiameter;
            temp.portDiameterAlt = chnlConstant.PortDiameterAlt;
            temp.slitResistance = chnlConstant.SlitResistance;
            // With a non-empty name, First throws InvalidOperationException if the context has no
            // flow diverter of that name. With null or empty, flowDiverterId is left unset.
            if (!string.IsNullOrEmpty(chnlConstant.FlowDiverter))
            {
                temp.flowDiverterId =
                    context.FlowDiverters.First(
                        f => f.flowDiverter == chnlConstant.FlowDiverter).flowDiverterId;
            }

            temp.noNu = chnlConstant.NoNuPr;
            temp.cNu = chnlConstant.CNuPr;
            // Maps array index i to numbered field i + 1, so CritNuPr[0] goes to crNu1. Indexes
            // past 3 are ignored, and a shorter array leaves the remaining fields unset: a
            // length-2 array fills only crNu1 and crNu2.
            for (int i = 0; i < chnlConstant.CritNuPr.Length; i++)
            {
                if (i == 0)
                {
                    temp.crNu1 = chnlConstant.CritNuPr[i];
                }
                else if (i == 1)
                {
                    temp.crNu2 = chnlConstant.CritNuPr[i];
                }
                else if (i == 2)
                {
                    temp.crNu3 = chnlConstant.CritNuPr[i];
                }
                else if (i == 3)
                {
                    temp.crNu4 = chnlConstant.CritNuPr[i];
                }
            }
            // Exponents map index i to field xNu{i} from 0 to 4, so a sixth element is ignored.
            for (int i = 0; i < chnlConstant.ExpNuPr.Length; i++)
            {
                if (i == 0)
                {
                    temp.xNu0 = chnlConstant.ExpNuPr[i];
                }
                else if (i == 1)
                {
                    temp.xNu1 = chnlConstant.ExpNuPr[i];
                }
                else if (i == 2)
                {
                    temp.xNu2 = chnlConstant.ExpNuPr[i];
                }
                else if (i == 3)
                {
                    temp.xNu3 = chnlConstant.ExpNuPr[i];
                }
                else if (i == 4)
                {
                    temp.xNu4 = chnlConstant.ExpNuPr[i];
                }
            }

            temp.noFp = chnlConstant.NoFp;
            temp.cFp = chnlConstant.CFp;
            // Uses the same index-to-field mapping as the Nu group, here for crFp1 to crFp4 and
            // xFp0 to xFp4.
            for (int i = 0; i < chnlConstant.CritFp.Length; i++)
            {
                if (i == 0)
                {
                    temp.crFp1 = chnlConstant.CritFp[i];
                }
                else if (i == 1)
                {
                    temp.crFp2 = chnlConstant.CritFp[i];
                }
                else if (i == 2)
                {
                    temp.crFp3 = chnlConstant.CritFp[i];
                }
                else if (i == 3)
                {
                    temp.crFp4 = chnlConstant.CritFp[i];
                }
            }
            for (int i = 0; i < chnlConstant.ExpFp.Length; i++)
            {
                if (i == 0)
                {
                    temp.xFp0 = chnlConstant.ExpFp[i];
                }
                else if (i == 1)
                {
                    temp.xFp1 = chnlConstant.ExpFp[i];
                }
                else if (i == 2)
                {
                    temp.xFp2 = chnlConstant.ExpFp[i];
                }
                else if (i == 3)
                {
                    temp.xFp3 = chnlConstant.ExpFp[i];
                }
                else if (i == 4)
                {
                    temp.xFp4 = chnlConstant.ExpFp[i];
                }
            }

            temp.volume = chnlConstant.Volume;
            temp.chamWidth = chnlConstant.ChamberWidth;

            // The record gets the earliest possible DateTime as its effective date.
            temp.effectiveDate = DateTime.MinValue;

            return temp;
        }
    }

    /// <summary>
    /// A channel combination with its type, calculation method and the channel name used for each
    /// split on each side.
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

        /// <summary>
        /// A flag kept with the combination. Nothing in this class sets or reads it.
        /// </summary>
        public bool ChannelConstantsSet;
    }
}
