using System;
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
using System.Collections.Generic;
using System.Linq;

namespace HxData.Model
{
	[DbTable(Name = "SizingProgram")]
	public class Translation : DbObject
	{
		public Translation()
		{
		}

		public Int32 translationId { get; set; }

		[ForeignKey]
		public String key { get; set; }

		[ForeignKey]
		public String value { get; set; }

		[NonSerialized]
		private List<CultureTranslation> cultureTranslations;

		public ICollection<CultureTranslation> CultureTranslations
		{
			get
			{
                // Queried once by translationId and cached. An empty result is kept as an empty
                // list, so it is not queried again.
                return cultureTranslations = cultureTranslations ?? DataQuery.Query<CultureTranslation>("select * from CultureTranslation where translationId = ?", translationId).ToList();
			}
		}

		public override string ToString()
		{
			return key;
		}
	}
}
