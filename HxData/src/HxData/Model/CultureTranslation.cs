/*
 * A single translated string that ties a Translation to a Culture through their ids, with the text
 * itself in value. The Translation and Culture objects are fetched through DataQuery on first
 * access and then cached.
 */
using System;
using System.Linq;
using HxData.Model;

namespace HxData.Model
{
    [Table(Database = "SizingProgram")]
    public class CultureTranslation : DbObject
    {
        public CultureTranslation() { }

        #region Columns
        private Translation translation;
        private Culture culture;

        private Int32 cultureTranslationValue;
        [Column(isPrimaryKey = true)] public Int32 cultureTranslationId { get { return cultureTranslationValue; } set { cultureTranslationValue = value; } }

        private Int32 translationIdValue;
        [Column()]
        public Int32 translationId { get { return translationIdValue; } set { translationIdValue = value; } }

        private Int32 cultureIdValue;
        [Column()] 
        public Int32 cultureId { get { return cultureIdValue; } set { cultureIdValue = value; } }

        private String valueValue;
        /// <summary>
        /// The property named value holds the translated text; inside its setter, value is the
        /// assigned argument.
        /// </summary>
        [Column()]
        public String value { get { return valueValue; } set { valueValue = value; } }
        #endregion

        #region Derived Properties
        /// <summary>
        /// Both lookups cache their first result, so changing translationId or cultureId later does
        /// not refresh them.
        /// </summary>
        public Translation Translation { get { return translation ?? ( translation = DataQuery.GetById<Translation>(this.translationId) );  } }
        public Culture Culture { get { return culture ?? (culture = DataQuery.GetById<Culture>(this.cultureId)); } }
        #endregion
    }
}
