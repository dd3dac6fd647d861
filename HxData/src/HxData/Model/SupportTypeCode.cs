/*
 * Types a Code row as SupportTypeCodes: the hiding Code property casts the inherited code value,
 * and the implicit conversion returns it.
 */
using System.Data.Common;
using System.Windows.Forms;
using System.Runtime.Serialization;

namespace HxData.Model
{
	[DataContract()]
	[DbTable(Name = "Part")]
	public class SupportTypeCode : Code
	{
		public SupportTypeCode()
		{
		}

		public static implicit operator SupportTypeCodes(SupportTypeCode code)
		{
			return code.Code;
		}

		public new SupportTypeCodes Code
		{
			get { return (SupportTypeCodes)code; }
		}
	}
}
