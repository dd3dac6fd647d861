using System.Data.Common;
using System.Windows.Forms;
using HxSizing.UserControls;
using HxSizing.Utilities;
using MiscUtility;
using MiscUtility.DBSync;
using MiscUtility.Linq.Extensions;
using MiscUtility.Reflection;
using MiscUtility.UndoSupport;
using MiscUtility.Xml;
using HxDataEnums;
using HxDataUnits;
using HxData;

namespace HxData.Model
{
	[DbTable(Name = "Part")]
	public class SurfaceColorCode : Code
	{
		public SurfaceColorCode()
		{
		}

		/// <summary>
		/// Lets the record stand in for its SurfaceColorCodes value; converting null throws.
		/// </summary>
		public static implicit operator SurfaceColorCodes(SurfaceColorCode code)
		{
			return code.Code;
		}

		public new SurfaceColorCodes Code
		{
			// Unchecked cast; undefined stored values are returned as is.
			get { return (SurfaceColorCodes) code; }
		}
	}
}
