/*
 * Maps entity types to table names, runs SQL queries and turns each result row into an entity that
 * is shared through a per-type cache keyed by an integer primary key. QueryObjects opens its own
 * connection and streams rows to ReadEntity, which returns the cached instance for a key or
 * creates and caches a new one. GetCachedById only finds entities that ReadEntity has already
 * cached. A host class wraps an accessor, and two membership providers decide logins from
 * configuration or fixed answers.
 */
using HxData.Model;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Reflection;
public class DatabaseAccessor : DataAccessBase {
    /// <summary>
    /// Static, so a single lock covers every accessor instance and every entity type.
    /// </summary>
    private static object syncLock = new object();

    public DatabaseAccessor(DbProviderFactory providerFactory, string connectionString, bool isFilterNameSpace = true) {
        this.ProviderFactory = providerFactory;
        this.ConnectionString = connectionString;
        // The isFilterNameSpace flag controls whether GetQualifiedTableName adds the schema
        // prefix.
        this.IncludeSchema = isFilterNameSpace;
    }
    public DbProviderFactory ProviderFactory { get; private set; }
    public string ConnectionString { get; private set; }
    public bool IncludeSchema { get; private set; }

    public string GetTableName(Type type) {
        var t = DataAccessBase.GetTable(type);
        return this.GetQualifiedTableName(t);
    }

    /// <summary>
    /// Falls back to the entity type name when no table name is mapped; with schema "dbo", table
    /// "Orders" and IncludeSchema on, the result is "dbo.Orders".
    /// </summary>
    public string GetQualifiedTableName(EntityDescriptor descriptor) {
        string tableName = string.Empty;
        string schemaName = string.Empty;
        tableName = descriptor.Table.Name;
        schemaName = descriptor.Table.Schema;
        if (string.IsNullOrEmpty(tableName)) {
            tableName = descriptor.EntityType.Name;
        }
        if (this.IncludeSchema && schemaName.Length > 0) {
            return schemaName + "." + tableName;
        }
        return tableName;
    }
    public bool IsCacheableType(Type type) {
        var t = DataAccessBase.GetTable(type);
        return IsCacheableDescriptor(t);
    }

    public bool IsCacheableDescriptor(EntityDescriptor t) {
        return t.Table.IsCacheable;
    }

    /// <summary>
    /// As an iterator, nothing runs until enumeration starts, and the connection stays open until
    /// enumeration ends or the enumerator is disposed.
    /// </summary>
    public override IEnumerable<T> QueryObjects<T>(string commandText, params DbParameter[] parameters) {
        using (var cn = this.ProviderFactory.CreateConnection()) {
            cn.ConnectionString = this.ConnectionString;
            cn.Open();
            using (var cmd = this.ProviderFactory.CreateCommand()) {
                cmd.Connection = cn;
                cmd.CommandText = commandText;
                if (parameters.Length > 0) {
                    cmd.Parameters.AddRange(parameters);
                }
                // CloseConnection closes the connection as soon as the reader closes, before the
                // outer using disposes it.
                using (var reader = cmd.ExecuteReader(CommandBehavior.CloseConnection)) {
                    while (reader.Read()) {
                        yield return this.ReadEntity<T>(reader);
                    }
                }
            }
        }
    }
    /// <summary>
    /// The key column must hold an Int32 value, because GetInt32 reads it.
    /// </summary>
    public T ReadEntity<T>(DbDataReader reader) where T : DbObject,new() {
        string colum;
        int keyval;
        T entity;
        var cache = CacheRegistry.GetCache<T>();
        // The lookup and the insert share one lock, so two threads reading the same key cannot
        // each create and cache a separate instance.
        lock (syncLock) {
            colum = GetPrimaryKeyColumn<T>();
            keyval = reader.GetInt32(reader.GetOrdinal(colum));
            if (cache.tDictionary.ContainsKey(keyval)) {
                entity = cache.GetCache(keyval);
            } else {
                entity = this.CreateEntity<T>(reader);
                cache.SetCache(keyval, entity);
            }
            return entity;
        }
    }
    /// <summary>
    /// Returns the first primary-key column found and throws if the type has none.
    /// </summary>
    static string GetPrimaryKeyColumn<T>() {
        var table = DataAccessBase.GetTable(typeof(T));
        foreach (var kvp in table.Columns) {
            if (kvp.Value.Column.IsPrimaryKey) {
                // Raw mode returns the alias when one is set, because the reader names that column
                // by its alias.
                return GetString(kvp.Value.PropertyInfo, kvp.Value.Column, true);
            }
        }
        throw new Exception(string.Format("cache不支持不指定主键的dbobject类型{0}.", typeof(T).Name));
    }
    /// <summary>
    /// With Name "user_id" and Alias "Id", the result is "user_id AS Id", or "Id" when isRaw is
    /// set; with neither set, the property name is used.
    /// </summary>
    static string GetString(PropertyInfo propertyInfo, ColumnSpec column, bool isRaw = false) {
        string columnName;
        if (string.IsNullOrEmpty(column.Name)) {
            columnName = propertyInfo.Name;
        } else {
            columnName = column.Name;
        }
        if (string.IsNullOrEmpty(column.Alias)) {
            return columnName;
        }
        if (isRaw) {
            return column.Alias;
        }
        return columnName + " AS " + column.Alias;
    }
    /// <summary>
    /// Returns null (default) when the id has not been cached.
    /// </summary>
    public static T GetCachedById<T>(int ID) where T : DbObject,new() {
        T entitys;
        var cache = CacheRegistry.GetCache<T>();
        cache.tDictionary.TryGetValue(ID, out entitys);
        return entitys;
    }
}
public class DatabaseAccessorHost : InstanceHolder<DatabaseAccessor> {
    /// <summary>
    /// The as-cast gives null when the current accessor is not a DatabaseAccessor.
    /// </summary>
    public DatabaseAccessorHost() : this(DataAccessBase.GetCurrent() as DatabaseAccessor) {
    }
    public DatabaseAccessorHost(DatabaseAccessor accessor) : base(accessor) {
    }
} 
internal sealed class SettingsMembershipProvider : MembershipProviderBase {
    public SettingsMembershipProvider() {
    }
    protected override bool ValidUser(string userName, string password) {
        return IsPasswordValid(userName, password);
    }
    /// <summary>
    /// The user name is ignored; only the password is compared, against the trimmed configuration
    /// value.
    /// </summary>
    internal static bool IsPasswordValid(string userName, string password) {
        return ConfigurationStore.Instance["BaseCenterKeyValue:key"].value.Trim().Equals(password);
    }
    public override bool IsUserAllowed(string userName) {
        return ConfigurationStore.Instance["BaseCenterAdmin:pwd"].Matches("00iz");
    }
}
internal sealed class AllowAllMembershipProvider : MembershipProviderBase {
    public AllowAllMembershipProvider() {
    }
    /// <summary>
    /// Every credential check fails here, while IsUserAllowed accepts every user.
    /// </summary>
    protected override bool ValidUser(string userName, string password) {
        return false;
    }
    public override bool IsUserAllowed(string userName) {
        return true;
    }
}
