/*
 * Base for persisted model objects: it finds the primary key by reflection and bases equality and
 * hashing on that key's integer value. GetPrimaryKey scans the public properties for the first
 * whose FieldInfoAttribute is marked IsRequired and caches it, and GetPrimaryKeyId converts that
 * property's value to int. Equals, GetHashCode, == and != all route through this id, so two
 * objects of the same runtime type with equal ids are equal.
 */
using System;
using System.Runtime.Serialization;
using System.Reflection;
using System.Xml.Serialization;

namespace HxData.Model
{
    [DataContractAttribute]
    public class DbObject : IEquatable<DbObject>
    {
        [NonSerialized]
        private PropertyInfo primaryKey;

        [NonSerialized]
        private EntityMapper dataQuery;

        protected PropertyInfo GetPrimaryKey()
        {
            if (primaryKey == null)
            {
                foreach (var property in this.GetType().GetProperties())
                {
                    // Only the first FieldInfoAttribute on each property is checked, and
                    // properties are taken in GetProperties order, so the first match wins.
                    FieldInfoAttribute[] attributes = property.GetCustomAttributes(typeof(FieldInfoAttribute), true) as FieldInfoAttribute[];

                    if (attributes.Length > 0)
                    {
                        if (attributes[0].IsRequired)
                        {
                            primaryKey = property;
                            break;
                        }
                    }
                }
            }

            // Types with no required field throw here, which also makes Equals and GetHashCode
            // throw for them.
            if (primaryKey == null)
                throw new Exception("Could not find the Primary Key for class " + this.GetType().Name);

            return this.primaryKey;
        }

        protected int GetPrimaryKeyId()
        {
            return Convert.ToInt32(this.GetPrimaryKey().GetValue(this, null));
        }

        [XmlIgnore]
        [IgnoreDataMember]
        public EntityMapper DataQuery
        {
            get 
            {
                // Created on first use when none was assigned; the setter lets a caller supply its
                // own mapper instead.
                if (this.dataQuery == null)
                    this.dataQuery = EntityMapper.CreateInstance();

                return this.dataQuery;
            }
            set { this.dataQuery = value; }
        }

        public override bool Equals(object obj)
        {
            // Objects of different runtime types fall back to reference equality, even when their
            // ids match.
            if (obj is DbObject && obj.GetType() == this.GetType())
                return this.GetPrimaryKeyId() == (obj as DbObject).GetPrimaryKeyId();

            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            return this.GetPrimaryKeyId().GetHashCode();
        }

        public static bool operator ==(DbObject dbObject1, DbObject dbObject2)
        {
            // Object.Equals handles null operands before calling the virtual Equals, so two nulls
            // are equal and comparing with null needs no key lookup.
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
