/*
 * Types a Code row as PressureClassCodes: the hiding Code property casts the inherited code value,
 * and the implicit conversion returns that cast.
 */
using System.Data.Common;
using System.Windows.Forms;
using System.Runtime.Serialization;
using HxData;

namespace HxData.Model
{
	[DataContract()]
	[DbTable(Name = "Part")]
	public class PressureClassCode : Code
	{
		public PressureClassCode()
		{
		}

		public static implicit operator PressureClassCodes(PressureClassCode code)
		{
			return code.Code;
		}

		public new PressureClassCodes Code
		{
			get { return (PressureClassCodes) code;}
		}
	}
}
