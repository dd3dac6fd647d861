/*
 * A SizingProgram culture row holding an LCID, an English name, an encoding and integer flags. It
 * loads its culture translations and fluid translations by cultureId on first access and caches
 * both lists, so DataQuery must be set before they are read. ToString shows englishName.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HxData.Model;
using System.Xml.Serialization;

namespace HxData.Model
{
    [Table(Database = "SizingProgram")]
    public class Culture : DbObject
    {
        public Culture() { }

        #region columns

        /// <summary>
        /// The field: target puts NonSerialized on the backing fields, so the cached lists are not
        /// serialized. After deserialization they are null and reload on next access.
        /// </summary>
        [field: NonSerialized]
        private List<CultureTranslation> cultureTranslations;
        [field: NonSerialized]
        private List<FluidTranslation> fluidTranslations;

        private Int32 cultureValue;
        [Column(isPrimaryKey = true)] public Int32 cultureId { get { return cultureValue; } set { cultureValue = value; } }

        private Int32 lcidValue;
        [Column()]
        public Int32 lcid { get { return lcidValue; } set { lcidValue = value; } }

        private String englishNameValue;
        [Column()]
        public String englishName { get { return englishNameValue; } set { englishNameValue = value; } }


        private String encodingValue;
        [Column()]
        public String encoding { get { return encodingValue; } set { encodingValue = value; } }

        private Int32 isBase64Value;
        [Column()]
        public Int32 isBase64 { get { return isBase64Value; } set { isBase64Value = value; } }

        /// <summary>
        /// Availability is stored as an integer flag, and unlike isBase64 it has no Boolean
        /// wrapper.
        /// </summary>
        private Int32 isAvailableValue;
        [Column()]
        public Int32 isAvailable { get { return isAvailableValue; } set { isAvailableValue = value; } }
        #endregion


        /// <summary>
        /// Only the value 1 counts as true, so 2 or -1 read as false.
        /// </summary>
        public Boolean IsBase64 { get { return isBase64 == 1; } }


        public ICollection<CultureTranslation> CultureTranslations 
        {
            get
            {
                // The list is loaded once; translations added to the database afterwards are not
                // seen by this instance.
                if (cultureTranslations == null)
                { cultureTranslations = DataQuery.GetWhereIn<CultureTranslation>("cultureId", cultureId).ToList(); }

                return cultureTranslations;
            }
        }

        public ICollection<FluidTranslation> FluidTranslations
        {
            get
            {
                if (fluidTranslations == null)
                { fluidTranslations = DataQuery.GetWhereIn<FluidTranslation>("cultureId", cultureId).ToList(); }

                return fluidTranslations;
            }
        }

        public override string ToString() { return englishName; }
    }
}
