/*
 * Wraps channel constant and plate constant model records as serializable objects with flat
 * get/set properties, copying each value once at construction. ChnlConstantDisplay turns every
 * nullable model value into -1 and a missing flow diverter into an empty string, so readers see
 * only plain numbers and strings. It identifies a channel constant by channel name plus flow
 * diverter, and its ToString, Equals and GetHashCode all use that pair. PlateConstantDisplay only
 * copies values and can only be built from a model record.
 */
using System;

namespace IxdeTec.LiteWeight
{
    /// <summary>
    /// One channel constant shown as plain values. The sets of critical values (1 to 4) and
    /// exponents (0 to 4) are kept as separate scalar properties rather than arrays.
    /// </summary>
    [Serializable]
    public class ChnlConstantDisplay
    {
        /// <summary>
        /// Sets FlowDiverter to empty rather than leaving it null, matching what the model
        /// constructor stores when there is no diverter. With the empty string, ToString prints
        /// "None" and GetHashCode skips the diverter.
        /// </summary>
        public ChnlConstantDisplay()
        { 
            FlowDiverter = string.Empty;
        }

        /// <summary>
        /// Copies one model record. Each nullable model value becomes -1 when null, so -1 stands
        /// for "not given": a null portDiameterAlt gives PortDiameterAlt = -1. Values copied
        /// without ?? are taken from the model directly.
        /// </summary>
        public ChnlConstantDisplay(HxData.Model.ChnlConstant chnlConstant)
        {
            ChannelName = chnlConstant.chnlName;

            PortDiameter = chnlConstant.portDiameter;
            PortDiameterAlt = chnlConstant.portDiameterAlt ?? -1;
            SlitResistance = chnlConstant.slitResistance ?? -1;
            // With no related flow diverter record, the empty string is stored, which ToString
            // reports as "None".
            FlowDiverter = chnlConstant.FlowDiverter != null ?
                chnlConstant.FlowDiverter.flowDiverter : string.Empty;

            // The Nu group (count, coefficient, four critical values, five exponents) and the Fp
            // group below are laid out the same way.
            NoNuPr = chnlConstant.noNu;
            CNuPr = chnlConstant.cNu;
            CritNuPr1 = chnlConstant.crNu1 ?? -1;
            CritNuPr2 = chnlConstant.crNu2 ?? -1;
            CritNuPr3 = chnlConstant.crNu3 ?? -1;
            CritNuPr4 = chnlConstant.crNu4 ?? -1;
            ExpNuPr0 = chnlConstant.xNu0 ?? -1;
            ExpNuPr1 = chnlConstant.xNu1 ?? -1;
            ExpNuPr2 = chnlConstant.xNu2 ?? -1;
            ExpNuPr3 = chnlConstant.xNu3 ?? -1;
            ExpNuPr4 = chnlConstant.xNu4 ?? -1;

            NoFp = chnlConstant.noFp;
            CFp = chnlConstant.cFp;
            CritFp1 = chnlConstant.crFp1 ?? -1;
            CritFp2 = chnlConstant.crFp2 ?? -1;
            CritFp3 = chnlConstant.crFp3 ?? -1;
            CritFp4 = chnlConstant.crFp4 ?? -1;
            ExpFp0 = chnlConstant.xFp0 ?? -1;
            ExpFp1 = chnlConstant.xFp1 ?? -1;
            ExpFp2 = chnlConstant.xFp2 ?? -1;
            ExpFp3 = chnlConstant.xFp3 ?? -1;
            ExpFp4 = chnlConstant.xFp4 ?? -1;

            // Volume is copied directly, while chamber width falls back to -1 like the other
            // optional values.
            Volume = chnlConstant.volume;
            ChamberWidth = chnlConstant.chamWidth ?? -1;
        }

        /// <summary>
        /// Backing fields for the properties below. Each property reads and writes its own field
        /// with no checks, so values such as -1 pass through unchanged.
        /// </summary>
        private string chNm;
        private double pDia;
        private double pDiaA;
        private double slRes;
        private string fType;
        private int noNuPr;
        private double cNuPr;
        private double cPrNu1;
        private double cPrNu2;
        private double cPrNu3;
        private double cPrNu4;
        private double exNu0;
        private double exNu1;
        private double exNu2;
        private double exNu3;
        private double exNu4;
        private int noFp;
        private double cFp;
        private double cFpNu1;
        private double cFpNu2;
        private double cFpNu3;
        private double cFpNu4;
        private double exFp0;
        private double exFp1;
        private double exFp2;
        private double exFp3;
        private double exFp4;
        private double vol;
        private double chamWdth;

        public string ChannelName
        {
            get { return chNm; }
            set { chNm = value; }
        }
        public double PortDiameter
        {
            get { return pDia; }
            set { pDia = value; }
        }
        public double PortDiameterAlt
        {
            get { return pDiaA; }
            set { pDiaA = value; }
        }
        public double SlitResistance
        {
            get { return slRes; }
            set { slRes = value; }
        }
        public string FlowDiverter
        {
            get { return fType; }
            set { fType = value; }
        }
        public int NoNuPr
        {
            get { return noNuPr; }
            set { noNuPr = value; }
        }
        public double CNuPr
        {
            get { return cNuPr; }
            set { cNuPr = value; }
        }
        public double CritNuPr1
        {
            get { return cPrNu1; }
            set { cPrNu1 = value; }
        }
        public double CritNuPr2
        {
            get { return cPrNu2; }
            set { cPrNu2 = value; }
        }
        public double CritNuPr3
        {
            get { return cPrNu3; }
            set { cPrNu3 = value; }
        }
        public double CritNuPr4
        {
            get { return cPrNu4; }
            set { cPrNu4 = value; }
        }
        public double ExpNuPr0
        {
            get { return exNu0; }
            set { exNu0 = value; }
        }
        public double ExpNuPr1
        {
            get { return exNu1; }
            set { exNu1 = value; }
        }
        public double ExpNuPr2
        {
            get { return exNu2; }
            set { exNu2 = value; }
        }
        public double ExpNuPr3
        {
            get { return exNu3; }
            set { exNu3 = value; }
        }
        public double ExpNuPr4
        {
            get { return exNu4; }
            set { exNu4 = value; }
        }
        public int NoFp
        {
            get { return noFp; }
            set { noFp = value; }
        }
        public double CFp
        {
            get { return cFp; }
            set { cFp = value; }
        }
        public double CritFp1
        {
            get { return cFpNu1; }
            set { cFpNu1 = value; }
        }
        public double CritFp2
        {
            get { return cFpNu2; }
            set { cFpNu2 = value; }
        }
        public double CritFp3
        {
            get { return cFpNu3; }
            set { cFpNu3 = value; }
        }
        public double CritFp4
        {
            get { return cFpNu4; }
            set { cFpNu4 = value; }
        }
        public double ExpFp0
        {
            get { return exFp0; }
            set { exFp0 = value; }
        }
        public double ExpFp1
        {
            get { return exFp1; }
            set { exFp1 = value; }
        }
        public double ExpFp2
        {
            get { return exFp2; }
            set { exFp2 = value; }
        }
        public double ExpFp3
        {
            get { return exFp3; }
            set { exFp3 = value; }
        }
        public double ExpFp4
        {
            get { return exFp4; }
            set { exFp4 = value; }
        }
        public double Volume
        {
            get { return vol; }
            set { vol = value; }
        }
        public double ChamberWidth
        {
            get { return chamWdth; }
            set { chamWdth = value; }
        }
        /// <summary>
        /// Builds a label from name and diverter. Name "A" with FlowDiverter "" or null gives "A /
        /// None", and with "X" gives "A / X".
        /// </summary>
        public override string ToString()
        {
            return ChannelName + " / " + (string.IsNullOrEmpty(FlowDiverter) ? "None" : FlowDiverter);
        }
        /// <summary>
        /// Hashes the same two values that Equals compares. With no diverter, the hash is the
        /// channel name's hash alone. Otherwise the two string hashes are combined with XOR, so
        /// equal name and diverter pairs always hash the same.
        /// </summary>
        public override int GetHashCode()
        {
            // ChannelName must be set before hashing, because its GetHashCode is called directly.
            int z = ChannelName.GetHashCode();

            if (!string.IsNullOrEmpty(FlowDiverter))
            {
                z = z ^ FlowDiverter.GetHashCode();
            }

            return z;

        }
        /// <summary>
        /// Two displays are equal when channel name and flow diverter match as strings, ignoring
        /// every numeric value. The strings are compared with ==, so a null diverter and an empty
        /// one count as different here, though ToString and GetHashCode treat both as no diverter.
        /// </summary>
        public override bool Equals(object obj)
        {
            var that = obj as ChnlConstantDisplay;

            if (that != null)
            {
                return
                    that.ChannelName == this.ChannelName &&
                    that.FlowDiverter == this.FlowDiverter;
            }

            // Any other object, or null, goes to object.Equals, which compares references, so the
            // result is false unless it is this same instance.
            return base.Equals(obj);
        }
    }

    /// <summary>
    /// Plate dimensions and port pressure settings copied from one model record. The properties
    /// take their values from the model fields named in the constructor, which do not always share
    /// their names.
    /// </summary>
    [Serializable]
    public class PlateConstantDisplay
    {
        /// <summary>
        /// Copies each value once. Only the alternate port pressure constant is nullable in the
        /// model, and it becomes -1 when null. All other values are taken as they are.
        /// </summary>
        public PlateConstantDisplay(HxData.Model.PlateConstant plateConstant)
        {
            Length = plateConstant.Length;
            Width = plateConstant.Width;
            Area = plateConstant.AllowablePressure;
            Enlargement = plateConstant.EnlargedLength;
            HydraulicDiameter = plateConstant.DepthHeight;
            AlphaCorrection = plateConstant.AreaCoefficient;
            PortPressureId = plateConstant.portPressure;
            PortPressureConstant = plateConstant.portPressureConstant;
            PortPressureConstantAlt = plateConstant.portPressureConstantAlt ?? -1;
            Split1 = plateConstant.split1;
            Depth1 = plateConstant.depth1;
            Split2 = plateConstant.split2;
            Depth2 = plateConstant.depth2;
        }

        /// <summary>
        /// Backing fields for the properties below. Each is read and written only through its
        /// property, with no checks.
        /// </summary>
        private double len;
        private double wdth;
        private double area;
        private double enlr;
        private double h2oDiam;
        private double aCor;
        private int pPrsId;
        private double pPrsCon;
        private double pPrsConA;
        private int d1s1;
        private int d1d1;
        private int d1s2;
        private int d1d2;

        public double Length
        {
            get { return len; }
            set { len = value; }
        }
        public double Width
        {
            get { return wdth; }
            set { wdth = value; }
        }
        public double Area
        {
            get { return area; }
            set { area = value; }
        }
        public double Enlargement
        {
            get { return enlr; }
            set { enlr = value; }
        }
        public double HydraulicDiameter
        {
            get { return h2oDiam; }
            set { h2oDiam = value; }
        }
        public double AlphaCorrection
        {
            get { return aCor; }
            set { aCor = value; }
        }
        /// <summary>
        /// An id, kept as an int next to the double constants that follow.
        /// </summary>
        public int PortPressureId
        {
            get { return pPrsId; }
            set { pPrsId = value; }
        }
        public double PortPressureConstant
        {
            get { return pPrsCon; }
            set { pPrsCon = value; }
        }
        public double PortPressureConstantAlt
        {
            get { return pPrsConA; }
            set { pPrsConA = value; }
        }
        /// <summary>
        /// Split and depth values come in two pairs, (Split1, Depth1) and (Split2, Depth2), all
        /// stored as ints.
        /// </summary>
        public int Split1
        {
            get { return d1s1; }
            set { d1s1 = value; }
        }
        public int Depth1
        {
            get { return d1d1; }
            set { d1d1 = value; }
        }
        public int Split2
        {
            get { return d1s2; }
            set { d1s2 = value; }
        }
        public int Depth2
        {
            get { return d1d2; }
            set { d1d2 = value; }
        }
    }
}
