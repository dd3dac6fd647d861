/*
 * Types a Code row as SurfaceTypeCodes, casting the inherited code value in the hiding Code
 * property and the implicit conversion.
 */
using System.Data.Common;
using System.Windows.Forms;
using HxData;

namespace HxData.Model
{
	[DbTable(Name = "Part")]
	public class SurfaceTypeCode : Code
	{
		public SurfaceTypeCode()
		{
		}

		public static implicit operator SurfaceTypeCodes(SurfaceTypeCode code)
		{
			return code.Code;
		}

		public new SurfaceTypeCodes Code
		{
			get { return (SurfaceTypeCodes) code; }
		}
	}
}
