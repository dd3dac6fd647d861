/*
 * Copies a HxData.Model.PlateConstant into a serializable object with one property per source
 * field: plate dimensions, port pressure values, and split and depth values.
 */
using System;
using System.Collections.Generic;

namespace IxdeTec.LiteWeight
{
    [Serializable]
    public class PlateConstantDisplay
    {
        /// <summary>
        /// plateConstant has no null check and must be non-null. There is no parameterless
        /// constructor, so every instance is built from a model object.
        /// </summary>
        public PlateConstantDisplay(HxData.Model.PlateConstant plateConstant)
        {
            Length = plateConstant.Length;
            Width = plateConstant.Width;
            // Area takes the model's AllowablePressure. The next three lines likewise fill
            // properties from source fields with other names: EnlargedLength, DepthHeight and
            // AreaCoefficient.
            Area = plateConstant.AllowablePressure;
            Enlargement = plateConstant.EnlargedLength;
            HydraulicDiameter = plateConstant.DepthHeight;
            AlphaCorrection = plateConstant.AreaCoefficient;
            PortPressureId = plateConstant.portPressure;
            PortPressureConstant = plateConstant.portPressureConstant;
            // An absent alternate port pressure constant becomes -1, as in the channel classes.
            PortPressureConstantAlt = plateConstant.portPressureConstantAlt.GetValueOrDefault(-1);
            Split1 = plateConstant.split1;
            Depth1 = plateConstant.depth1;
            Split2 = plateConstant.split2;
            Depth2 = plateConstant.depth2;
        }

        public double Length                  { get; set; }
        public double Width                   { get; set; }
        public double Area                    { get; set; }
        public double Enlargement             { get; set; }
        public double HydraulicDiameter       { get; set; }
        public double AlphaCorrection         { get; set; }
        public int    PortPressureId          { get; set; }
        public double PortPressureConstant    { get; set; }
        public double PortPressureConstantAlt { get; set; }
        public int Split1 { get; set; }
        public int Depth1 { get; set; }
        public int Split2 { get; set; }
        public int Depth2 { get; set; }
    }
}
