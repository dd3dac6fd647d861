/*
 * Flattens a HxData.Model.ChnlConstant into a serializable object of plain numeric and string
 * properties. Each absent nullable value becomes -1, and a missing flow diverter becomes an empty
 * string. The model constructor copies each field once, and after that the object keeps no link to
 * the model. Equals, GetHashCode and ToString read only ChannelName and FlowDiverter, so two
 * objects whose coefficients differ still count as equal.
 */
using System;
using System.Collections.Generic;

namespace IxdeTec.LiteWeight
{
    [Serializable]
    public class ChnlConstantDisplay
    {
        /// <summary>
        /// Leaves ChannelName null and every number at zero. Only FlowDiverter starts as an empty
        /// string, so Equals can match this object against ones built from a model without a
        /// diverter, which also hold an empty string.
        /// </summary>
        public ChnlConstantDisplay()
        {
            FlowDiverter = string.Empty;
        }

        /// <summary>
        /// chnlConstant is dereferenced with no null check, so it must not be null.
        /// </summary>
        public ChnlConstantDisplay(HxData.Model.ChnlConstant chnlConstant)
        {
            ChannelName = chnlConstant.chnlName;
            PortDiameter =
                (double)chnlConstant.portDiameter;
            // -1 marks an absent value here and in each GetValueOrDefault(-1) below, so a stored
            // -1 cannot be told apart from a missing one.
            PortDiameterAlt =
                (double)chnlConstant.portDiameterAlt.GetValueOrDefault(-1);
            SlitResistance =
                (double)chnlConstant.slitResistance.GetValueOrDefault(-1);
            // When the related diverter object is null, the empty string keeps FlowDiverter
            // non-null, the same as the parameterless constructor.
            if (chnlConstant.FlowDiverter != null)
            {
                FlowDiverter = chnlConstant.FlowDiverter.flowDiverter;
            }
            else
            {
                FlowDiverter = string.Empty;
            }

            NoNuPr =
                (int)chnlConstant.noNu;
            CNuPr =
                (double)chnlConstant.cNu;
            // The thresholds fill properties numbered 1 to 4, while the exponents below run from 0
            // to 4, giving five exponents per group.
            CritNuPr1 =
                (double)chnlConstant.crNu1.GetValueOrDefault(-1);
            CritNuPr2 =
                (double)chnlConstant.crNu2.GetValueOrDefault(-1);
            CritNuPr3 =
                (double)chnlConstant.crNu3.GetValueOrDefault(-1);
            CritNuPr4 =
                (double)chnlConstant.crNu4.GetValueOrDefault(-1);
            ExpNuPr0 =
                (double)chnlConstant.xNu0.GetValueOrDefault(-1);
            ExpNuPr1 =
                (double)chnlConstant.xNu1.GetValueOrDefault(-1);
            ExpNuPr2 =
                (double)chnlConstant.xNu2.GetValueOrDefault(-1);
            ExpNuPr3 =
                (double)chnlConstant.xNu3.GetValueOrDefault(-1);
            ExpNuPr4 =
                (double)chnlConstant.xNu4.GetValueOrDefault(-1);

            NoFp =
                (int)chnlConstant.noFp;
            CFp =
                (double)chnlConstant.cFp;
            CritFp1 =
                (double)chnlConstant.crFp1.GetValueOrDefault(-1);
            CritFp2 =
                (double)chnlConstant.crFp2.GetValueOrDefault(-1);
            CritFp3 =
                (double)chnlConstant.crFp3.GetValueOrDefault(-1);
            CritFp4 =
                (double)chnlConstant.crFp4.GetValueOrDefault(-1);
            ExpFp0 =
                (double)chnlConstant.xFp0.GetValueOrDefault(-1);
            ExpFp1 =
                (double)chnlConstant.xFp1.GetValueOrDefault(-1);
            ExpFp2 =
                (double)chnlConstant.xFp2.GetValueOrDefault(-1);
            ExpFp3 =
                (double)chnlConstant.xFp3.GetValueOrDefault(-1);
            ExpFp4 =
                (double)chnlConstant.xFp4.GetValueOrDefault(-1);

            Volume =
                (double)chnlConstant.volume;
            ChamberWidth =
                (double)chnlConstant.chamWidth.GetValueOrDefault(-1);
        }

        public string ChannelName             { get; set; }
        public double PortDiameter            { get; set; }
        public double PortDiameterAlt         { get; set; }
        public double SlitResistance          { get; set; }
        public string FlowDiverter            { get; set; }

        public int    NoNuPr                  { get; set; }
        public double CNuPr                   { get; set; }
        public double CritNuPr1               { get; set; }
        public double CritNuPr2               { get; set; }
        public double CritNuPr3               { get; set; }
        public double CritNuPr4               { get; set; }
        public double ExpNuPr0                { get; set; }
        public double ExpNuPr1                { get; set; }
        public double ExpNuPr2                { get; set; }
        public double ExpNuPr3                { get; set; }
        public double ExpNuPr4                { get; set; }

        public int    NoFp                    { get; set; }
        public double CFp                     { get; set; }
        public double CritFp1                 { get; set; }
        public double CritFp2                 { get; set; }
        public double CritFp3                 { get; set; }
        public double CritFp4                 { get; set; }
        public double ExpFp0                  { get; set; }
        public double ExpFp1                  { get; set; }
        public double ExpFp2                  { get; set; }
        public double ExpFp3                  { get; set; }
        public double ExpFp4                  { get; set; }

        public double Volume                  { get; set; }
        public double ChamberWidth            { get; set; }

        /// <summary>
        /// Joins the name and the diverter with a dash, and the dash stays even without a diverter:
        /// name "A" with diverter "B" gives "A-B", and with an empty diverter it gives "A-".
        /// </summary>
        public override string ToString()
        {
            return ChannelName + @"-" + ((string.IsNullOrEmpty(FlowDiverter)) ? "" : FlowDiverter);
        }

        public override int GetHashCode()
        {
            // ChannelName must be set before hashing, because its GetHashCode is called directly.
            int hashCode = ChannelName.GetHashCode();
            // A null or empty diverter adds nothing, so "A" with no diverter hashes like the name
            // alone. Objects that Equals calls equal hold the same two strings and so share this
            // hash.
            if (!string.IsNullOrEmpty(FlowDiverter))
            {
                hashCode ^= FlowDiverter.GetHashCode();
            }
            return hashCode;
        }

        public override bool Equals(object obj)
        {
            var chn = obj as ChnlConstantDisplay;
            if (chn != null)
            {
                // Compares only the two identity strings using ordinal string equality. Port
                // sizes, coefficients, volume and chamber width are ignored.
                return ((chn.ChannelName == ChannelName) &&
                        (chn.FlowDiverter == FlowDiverter));
            }
            // At this point obj is null or not a ChnlConstantDisplay, so object's reference
            // comparison returns false.
            return base.Equals(obj);
        }
    }
}
