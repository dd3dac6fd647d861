/*
 * Holds plate dimensions and port-pressure constants as plain serializable fields.
 * GetPlateConstant copies them back onto a new HxData.Model.PlateConstant, reversing the mapping
 * in the ModelComb constructor.
 */
using System;
using HxData.Model;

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
		
		/// <summary>
		/// Description is not carried over. effectiveDate, which this type does not store, is set
		/// to DateTime.MinValue. A null argument throws NullReferenceException on the first field
		/// read.
		/// </summary>
		public static HxData.Model.PlateConstant GetPlateConstant(PlateConstant plateConstant)
		{
			var hxPlateConstant = new HxData.Model.PlateConstant();
			hxPlateConstant.ac = plateConstant.AlphaCorrection;
			hxPlateConstant.ap = plateConstant.Area;
			hxPlateConstant.depth1 = plateConstant.Depth1;
			hxPlateConstant.depth2 = plateConstant.Depth2;
			hxPlateConstant.dh = plateConstant.HydraulicDiameter;
			hxPlateConstant.effectiveDate = DateTime.MinValue;
			hxPlateConstant.enl = plateConstant.Enlargement;
			hxPlateConstant.l = plateConstant.Length;
			hxPlateConstant.w = plateConstant.Width;
			hxPlateConstant.portPressure = plateConstant.PortPressureId;
			hxPlateConstant.portPressureConstant = plateConstant.PortPressureConstant;
			hxPlateConstant.portPressureConstantAlt = plateConstant.PortPressureConstantAlt;
			hxPlateConstant.split1 = plateConstant.Split1;
			hxPlateConstant.split2 = plateConstant.Split2;
			return hxPlateConstant;
		}
	}
}
