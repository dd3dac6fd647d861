/*
 * Defines an abstract query surface for loading DbObject-derived entities, plus a static,
 * lock-guarded cache of reflected table and column metadata per entity type. A static factory
 * delegate registered through SetProvider supplies the concrete query instance that GetAll
 * returns. GetMetadata reads the TableAttribute from the type or its direct base type and maps
 * each property carrying a ColumnAttribute by name. GetByOptionalId forwards non-null ids to the
 * abstract GetById(int) overload.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using HxData.Model;
using System.Data.Common;


/// <summary>
/// Contains datastore specific information about entities
/// </summary>
public abstract class EntityQueryBase
{
    /// <summary>
    /// A gateway to a Db.
    /// </summary>
    static Func<EntityQueryBase> DbAppGateway;


    public abstract IEnumerable<T> GetAll<T>() where T : DbObject, new();

    public abstract IEnumerable<T> GetWhere<T>(string cmd, int limit) where T : DbObject, new();

    public abstract IEnumerable<T> GetWhereIn<T>(string cmd, params int[] keys) where T : DbObject, new();

    public abstract T GetById<T>(string cmd, params int[] keys) where T : DbObject, new();
    public abstract T GetById<T>(string sql) where T : DbObject, new();
    public abstract T GetById<T>(int id) where T : DbObject, new();

    #region retrieve <DbEntry> Information

    /// <summary>
    /// Cache keyed by entity Type; it is only read and written inside the lock on _infoLock, so
    /// each type's metadata is built once and then reused.
    /// </summary>
    private static Dictionary<Type, EntityMetadata> dbEntryInformation = new Dictionary<Type, EntityMetadata>();
    private static readonly Object _infoLock = new Object();
    public class EntityMetadata
    {
        public EntityMetadata()
        {
            Columns = new Dictionary<string, ColumnMetadata>();
        }

        public Type EntityType { get; set; }
        public TableAttribute TableAttribute { get; set; }
        public Dictionary<string, ColumnMetadata> Columns { get; set; }
    }

    public class ColumnMetadata
    {
        public ColumnAttribute ColumnAttribute { get; set; }
        public PropertyInfo Property { get; set; }
    }

    /// <summary>
    /// Retrieves Database information for classes which are stored in a DB.
    /// </summary>
    public static EntityMetadata GetMetadata(Type dataObj)
    {
        EntityMetadata execInfo;
        // Lookup and build share one lock, so two threads can't both build and Add the same type,
        // which would throw on the duplicate key.
        lock (_infoLock)
        {
            if (!dbEntryInformation.TryGetValue(dataObj, out execInfo))
            {
                execInfo = new EntityMetadata();
                execInfo.EntityType = dataObj;
                TableAttribute[] tblInfo = dataObj.GetCustomAttributes(typeof(TableAttribute), true) as TableAttribute[];
                // The fallback looks only at the direct base type; deeper ancestors are not
                // consulted here.
                if (tblInfo.Length == 0)
                {
                    // Can be of the derived class.
                    tblInfo = dataObj.BaseType.GetCustomAttributes(typeof(TableAttribute), true) as TableAttribute[];
                }

                // Nothing is cached before this throw, so every later call for an unmapped type
                // repeats the reflection and throws again.
                if (tblInfo.Length == 0)
                {
                    throw new System.NotImplementedException("Need CommandTable info to be set");
                }

                execInfo.TableAttribute = tblInfo[0];

                // Non-public instance properties are included so private mapped properties become
                // columns too; properties without a ColumnAttribute are filtered out.
                var dbProps = dataObj.GetProperties(
                        BindingFlags.Instance
                        | BindingFlags.Public
                        | BindingFlags.NonPublic
                    ).Where(a => HasDbColInfo(a));

                foreach (var dbProp in dbProps)
                {
                    ColumnAttribute[] colInfo = dbProp.GetCustomAttributes(typeof(ColumnAttribute), true) as ColumnAttribute[];
                    // Columns are keyed by property name, not by the database column name, and
                    // only the first ColumnAttribute found is kept.
                    execInfo.Columns.Add(dbProp.Name, new ColumnMetadata()
                    {
                        ColumnAttribute = colInfo[0],
                        Property = dbProp
                    });
                }
                // The entry is cached only once it is fully built, so an exception earlier leaves
                // the cache unchanged.
                dbEntryInformation.Add(dataObj, execInfo);
            }
        }
        return execInfo;
    }
    #endregion

    public static void SetProvider(Func<EntityQueryBase> gateway)
    {
        DbAppGateway = gateway;
    }

    /// <summary>
    /// Invokes the registered delegate on every call and returns its result, or null if SetProvider
    /// has not been called yet.
    /// </summary>
    public static EntityQueryBase GetAll()
    {
        if (DbAppGateway != null)
        {
            return DbAppGateway();
        }
        return null;
    }

    private static bool HasDbColInfo(PropertyInfo a)
    {
        return a.GetCustomAttributes(typeof(ColumnAttribute), true).Length > 0;
    }

    /// <summary>
    /// Only retrieve an entity from the Db, if it has an int or nullable int value.
    /// This can happen when wanting to get an object by its ID.
    /// </summary>
    public T GetByOptionalId<T>(int? id) where T : DbObject, new()
    {
        // A null id returns null without running any query; a value is passed to GetById(int).
        if (id != null)
        {
            return GetById<T>(id.Value);
        }
        return null;
    }

    public abstract IEnumerable<T> GetWithParameters<T>(string cmd, params DbParameter[] keys) where T : DbObject, new();
}
