/*
 * Holds a plate constant in serializable form and turns it back into an
 * HxData.Model.PlateConstant. The conversion is the exact inverse of the field mapping in the
 * ModelComb constructor.
 */
using System;

namespace IxdeTec.LiteWeight.Serialize
{
    [Serializable]
    public class PlateConstant
    {
        public double Length;
        public double Width;
        public double Area;
        public double Enlargement;
        public double HydraulicDiameter;
        public double AlphaCorrection;
        public int PortPressureId;
        public double PortPressureConstant;
        public double PortPressureConstantAlt;
        public int Split1;
        public int Depth1;
        public int Split2;
        public int Depth2;
        public string Description;


        public static HxData.Model.PlateConstant GetPlateConstant(PlateConstant plateConstant)
        {
            var tempPlateConstant = new HxData.Model.PlateConstant();
            {
                // The crossed names match the ModelComb constructor: AlphaCorrection goes back to
                // AreaCoefficient, Area to AllowablePressure and HydraulicDiameter to DepthHeight.
                tempPlateConstant.AreaCoefficient = plateConstant.AlphaCorrection;
                tempPlateConstant.AllowablePressure = plateConstant.Area;
                tempPlateConstant.depth1 = plateConstant.Depth1;
                tempPlateConstant.depth2 = plateConstant.Depth2;
                // The serialized form stores no effective date, so every rebuilt constant gets
                // DateTime.MinValue.
                tempPlateConstant.effectiveDate = DateTime.MinValue;
                tempPlateConstant.EnlargedLength = plateConstant.Enlargement;
                tempPlateConstant.DepthHeight = plateConstant.HydraulicDiameter;
                tempPlateConstant.Length = plateConstant.Length;
                tempPlateConstant.portPressureConstant = plateConstant.PortPressureConstant;
                // The value is copied as stored. A missing alternate value that was saved as -1
                // comes back as -1, not null.
                tempPlateConstant.portPressureConstantAlt = plateConstant.PortPressureConstantAlt;
                tempPlateConstant.portPressure = plateConstant.PortPressureId;
                tempPlateConstant.split1 = plateConstant.Split1;
                tempPlateConstant.split2 = plateConstant.Split2;
                tempPlateConstant.Width = plateConstant.Width;

            }
            return tempPlateConstant;
        }
    }
}
