/*
 * Maps a translation key to a default value and lazily loads its CultureTranslation rows by
 * translationId; ToString shows the key.
 */
using System;
using System.Data.Common;
using System.Windows.Forms;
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

		[Column(isPrimaryKey = true)] public Int32 translationId { get; set; }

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
                // Queries once per instance and caches the list, empty or not, so rows added to
                // CultureTranslation later are not seen by this object.
                return cultureTranslations = cultureTranslations ?? DataQuery.GetWhereIn<CultureTranslation>("select * from CultureTranslation where translationId = ?", translationId).ToList();
			}
		}

		public override string ToString()
		{
			return key;
		}
	}
}
