/*
 * Types a Code row as RatingCodes, casting the inherited code value in the hiding Code property
 * and in the implicit conversion.
 */
using System.Data.Common;
using System.Windows.Forms;
using HxData;

namespace HxData.Model
{
	[DbTable(Name = "Part")]
	public class RatingCode : Code
	{
		public RatingCode()
		{
		}

		public static implicit operator RatingCodes(RatingCode code)
		{
			return code.Code;
		}

		public new RatingCodes Code
		{
			get { return (RatingCodes) code; }
		}
	}
}
