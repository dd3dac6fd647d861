/*
 * Builds and caches, per entity type, a map of its table attribute and its attributed properties,
 * and holds a process-wide factory for concrete mappers. The first GetTypeMap call for a type
 * reflects over it under a lock and stores the result, and later calls reuse that map.
 * CreateInstance returns null until SetFactory has run. Subclasses supply the queries, and
 * FindById passes an optional key to SelectDbObject.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Data.Common;
using System.Linq;
using HxData.Model;
using System.Reflection;

/// <summary>
/// DB 메타데이터 (DB 클래스 속성 정보를 사전 수집하여 캐싱합니다.)
/// </summary>
public abstract class EntityMapper : EntityQueryBase
{
    private static Func<EntityMapper> func;

    /// <summary>
    /// This is a plain Dictionary shared by all mappers, so every read and write goes through
    /// lock1.
    /// </summary>
    private static Dictionary<Type, TypeMap> storage = new Dictionary<Type, TypeMap>();

    private static readonly object lock1 = new object();

    public abstract IEnumerable<T> Query<T>() where T : DbObject, new();

    public abstract IEnumerable<T> Query<T>(string sql, int a) where T : DbObject, new();

    public abstract IEnumerable<T> Query<T>(string sql, params int[] a) where T : DbObject, new();

    public abstract T SelectDbObject<T>(string sql, params int[] a) where T : DbObject, new();

    public abstract T SelectDbObject<T>(string sql) where T : DbObject, new();

    public abstract IEnumerable<T> Query<T>(string sql, params DbParameter[] a) where T : DbObject, new();

    public abstract T SelectDbObject<T>(int key) where T : DbObject, new();

    public static TypeMap GetTypeMap(Type type)
    {
        TypeMap result;
        // The lookup and the build run under one lock, so two threads cannot both build a map and
        // then collide on Add for the same type.
        lock (lock1)
        {
            if (storage.TryGetValue(type, out result))
            {
                return result;
            }

            result = new TypeMap();
            // caching to storage
            {
                var attr = type.GetCustomAttributes(typeof(TypeInfoAttribute), true) as TypeInfoAttribute[];
                // If the type itself yields no table attribute, only its direct base type is tried
                // before giving up.
                if (attr.Length == 0)
                {
                    attr = type.BaseType.GetCustomAttributes(typeof(TypeInfoAttribute), true) as TypeInfoAttribute[];
                }

                if (attr.Length == 0)
                {
                    throw new NotImplementedException("DbMetaData 는 DbObject 에서 테이블이 지정되어 있지 않으면 지원하지 않습니다.");
                }

                result.MappedType = type;
                result.TableAttribute = attr[0];

                // Only properties carrying a FieldInfoAttribute become columns, including
                // non-public ones, and they are keyed by property name.
                var properties = type.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .Where(a => a.GetCustomAttributes(typeof(FieldInfoAttribute), true).Length > 0);

                foreach (var propertyInfo in properties)
                {
                    var colAttr = propertyInfo.GetCustomAttributes(typeof(FieldInfoAttribute), true) as FieldInfoAttribute[];
                    result.Columns.Add(propertyInfo.Name, new ColumnMap { Attribute = colAttr[0], Property = propertyInfo });
                }

                // If anything above throws, nothing is stored, and the next call for that type
                // tries again.
                storage.Add(type, result);
            }
            return result;
        }
    }

    public static void SetFactory(Func<EntityMapper> a)
    {
        func = a;
        // The entities reach their rows through EntityQueryBase, so the same factory serves them.
        SetProvider(a);
    }

    public static EntityMapper CreateInstance()
    {
        if (func != null)
        {
            return func();
        }

        return null;
    }

    public T FindById<T>(int? val) where T : DbObject, new()
    {
        if (val == null)
        {
            // A null key returns null without running a query.
            return null;
        }

        return this.SelectDbObject<T>(val.Value);
    }

    public class TypeMap
    {
        public TypeMap()
        {
            this.Columns = new Dictionary<string, ColumnMap>();
        }
        public Type MappedType { get; set; }
        public TypeInfoAttribute TableAttribute { get; set; }
        public Dictionary<string, ColumnMap> Columns { get; set; }
    }

    public class ColumnMap
    {
        public FieldInfoAttribute Attribute { get; set; }
        public PropertyInfo Property { get; set; }
    }
}
