/*
 * Gives database entities equality by primary key, found by reflection as the first public
 * property whose first Column attribute is marked as the primary key. The key property is cached
 * per instance and its value is read as an int. Equals, GetHashCode and both operators all rest on
 * that id.
 */
using System;
using System.Reflection;
using System.Runtime.Serialization;
namespace HxData.Model
{
    [DataContract]
    public class DbObject : IEquatable<DbObject>
    {
        [NonSerialized]
        private PropertyInfo primaryKey = null;       
		
        public DbObject() { }

        /// <summary>
        /// Caches the first match. A type with no such property throws here on every call, so its
        /// Equals and GetHashCode throw as well.
        /// </summary>
        protected PropertyInfo GetPrimaryKey()
        {
            if (primaryKey == null)
            {
                foreach (PropertyInfo property in GetType().GetProperties())
                {
                    var primaryKeys = property.GetCustomAttributes(typeof(ColumnAttribute), true) as ColumnAttribute[];
                    if (primaryKeys.Length > 0 && primaryKeys[0].isPrimaryKey)
                    {
                        primaryKey = property;
                        break;
                    }
                }
            }

            if (primaryKey == null)
            {
                throw new Exception(string.Format("Couldn't Determine {0} Primary Key", GetType().Name));
            }
            return primaryKey;
        }
        /// <summary>
        /// Converts the key value to int, so a long key of 42 gives 42, and a key beyond the int
        /// range throws.
        /// </summary>
        protected int GetPrimaryKeyId()
        {
            return Convert.ToInt32(GetPrimaryKey().GetValue(this, null));
        }
        [IgnoreDataMember]
        [System.Xml.Serialization.XmlIgnore]
        public EntityQueryBase DataQuery
        {
            // Falls back to EntityQueryBase.GetAll() on first read when nothing has been set.
            get
            {
                if (dataQuery == null)
                {
                    dataQuery = EntityQueryBase.GetAll();
                }
                return dataQuery;
            }
            set
            {
                dataQuery = value;
            }
        }
        [NonSerialized]
        private EntityQueryBase dataQuery = null; 
        /// <summary>
        /// Objects of the exact same runtime type compare by key id; any other pairing, such as a
        /// subclass against its base, falls back to reference equality.
        /// </summary>
        public override bool Equals(Object obj)
        {
            if ((obj as DbObject) != null)
            {
                if (obj.GetType() == this.GetType())
                {
                    return GetPrimaryKeyId() == (obj as DbObject).GetPrimaryKeyId();
                }
            }
            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            return GetPrimaryKeyId().GetHashCode();
        }

        /// <summary>
        /// Object.Equals handles nulls first: two nulls are equal and one null is not; otherwise
        /// the Equals override decides.
        /// </summary>
        public static bool operator ==(DbObject dbObject1, DbObject dbObject2)
        {
            return Object.Equals(dbObject1, dbObject2);
        }
        public static bool operator !=(DbObject dbObject1, DbObject dbObject2)
        {
            return !Object.Equals(dbObject1, dbObject2);
        }

        #region IEquatable<DbObject> Members

        bool IEquatable<DbObject>.Equals(DbObject other)
        {
            return this.Equals(other);
        }

        #endregion
    }
}
