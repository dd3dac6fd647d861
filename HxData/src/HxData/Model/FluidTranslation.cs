/*
 * Localized text for a fluid. Each row pairs a fluidName and a cultureId with the translated
 * value, and Culture loads the culture record on first read and caches it.
 */
using System;
using System.Data.SqlClient;
using System.Data.SQLite;

namespace HxData.Model
{
    [DbTable(QueryView = "SizingProgram")]
    public class FluidTranslation : DbObject
    {
        #region Constructor
        #endregion

        #region Properties
        private Culture culture;

        [Column(isPrimaryKey = true)] public Int32 fluidTranslationId { get; set; }

        /// <summary>
        /// Keyed by the fluid's name string rather than by a numeric fluid id.
        /// </summary>
        [ForeignKey]
        public String fluidName { get; set; }

        [ForeignKey]
        public Int32 cultureId { get; set; }

        [ForeignKey]
        public String value { get; set; }

        public Culture Culture
        {
            get { return (this.culture != null) ? this.culture : this.culture = DataQuery.GetById<Culture>(this.cultureId); }
        }
        #endregion

        #region Methods
        #endregion
    }
}
