/*
 * Types a Code row as SurfaceColorCodes, casting the inherited code value in the hiding Code
 * property and the implicit conversion.
 */
using System.Data.Common;
using System.Windows.Forms;
using HxData;

namespace HxData.Model
{
	[DbTable(Name = "Part")]
	public class SurfaceColorCode : Code
	{
		public SurfaceColorCode()
		{
		}

		public static implicit operator SurfaceColorCodes(SurfaceColorCode code)
		{
			return code.Code;
		}

		public new SurfaceColorCodes Code
		{
			get { return (SurfaceColorCodes) code; }
		}
	}
}
