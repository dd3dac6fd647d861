using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text.RegularExpressions;
using HxData.Model;

/// <summary>
/// The database provider the program registers through EntityMapper.SetFactory: reads the entity
/// tables over an ADO.NET provider (SQLite at run time). Each entity class maps to the table of
/// its own name and each [Column] property to the column of the same name. A command is either
/// full SQL (anything before its SELECT is a tag and is skipped), a WHERE clause, or a bare column
/// name that the keys are matched against; '?' marks take the keys in order.
/// </summary>
public class SessionData : EntityMapper
{
    public SessionData(DbProviderFactory factory, string connectionString, bool qualifyNames)
    {
        this.Factory = factory;
        this.ConnectionString = connectionString;
        this.QualifyNames = qualifyNames;
    }

    public DbProviderFactory Factory { get; private set; }

    public string ConnectionString { get; private set; }

    /// <summary>When set, a table is named with its logical database first (Part.Model).</summary>
    public bool QualifyNames { get; private set; }

    public string TableName(Type type)
    {
        var table = GetMetadata(type).TableAttribute;
        // A table with no logical database name stays unqualified even when QualifyNames is set.
        if (QualifyNames && !string.IsNullOrEmpty(table.Name))
        {
            return "[" + table.Name + "].[" + type.Name + "]";
        }
        return "[" + type.Name + "]";
    }

    private string KeyColumn(Type type)
    {
        // Only the first column marked as primary key is used. A type with none throws.
        var key = GetMetadata(type).Columns.Values.FirstOrDefault(c => c.ColumnAttribute.isPrimaryKey);
        if (key == null)
        {
            throw new Exception(string.Format("Couldn't Determine {0} Primary Key", type.Name));
        }
        return key.Property.Name;
    }

    private static readonly Regex Identifier = new Regex(@"^\s*\[?\w+\]?\s*$");

    /// <summary>Turns the command forms the callers use into one SELECT over T's table.</summary>
    private string ToSql<T>(string cmd)
    {
        // Text before the first "select" is dropped. For example, "q1 SELECT * FROM [A]" runs as
        // "SELECT * FROM [A]".
        int select = cmd.IndexOf("select", StringComparison.OrdinalIgnoreCase);
        if (select >= 0)
        {
            return cmd.Substring(select);
        }
        // A single word, bracketed or not, is a column name. For example, "Id" becomes "SELECT *
        // FROM [Model] WHERE Id = ?".
        if (Identifier.IsMatch(cmd))
        {
            return "SELECT * FROM " + TableName(typeof(T)) + " WHERE " + cmd.Trim() + " = ?";
        }
        // Anything else is appended after the table name, so it has to start with a clause such as
        // WHERE.
        return "SELECT * FROM " + TableName(typeof(T)) + " " + cmd;
    }

    private DbParameter[] Keys(int[] keys)
    {
        return keys.Select(k =>
        {
            // The parameters have no names and bind by position to the '?' marks, in the order the
            // keys are given.
            var p = Factory.CreateParameter();
            p.Value = k;
            return p;
        }).ToArray();
    }

    public override IEnumerable<T> GetWithParameters<T>(string cmd, params DbParameter[] keys)
    {
        var rows = new List<T>();
        using (var cn = Factory.CreateConnection())
        {
            cn.ConnectionString = ConnectionString;
            cn.Open();
            using (var command = cn.CreateCommand())
            {
                command.CommandText = cmd;
                command.Parameters.AddRange(keys);
                using (var reader = command.ExecuteReader())
                {
                    var columns = GetMetadata(typeof(T)).Columns.Values.ToList();
                    while (reader.Read())
                    {
                        rows.Add(ReadEntity<T>(reader, columns));
                    }
                }
                // Detaches the caller's parameters from this command, so the same DbParameter
                // objects can be added to another command later.
                command.Parameters.Clear();
            }
        }
        // Every row is read before returning, so the connection is already closed when the caller
        // enumerates the list.
        return rows;
    }

    private T ReadEntity<T>(DbDataReader reader, List<ColumnMetadata> columns) where T : DbObject, new()
    {
        var entity = new T();
        entity.DataQuery = this;
        for (int i = 0; i < reader.FieldCount; i++)
        {
            string field = reader.GetName(i);
            var column = columns.FirstOrDefault(c => string.Equals(c.Property.Name, field, StringComparison.OrdinalIgnoreCase));
            // Names match case-insensitively. A result column with no property, a read-only
            // property or a NULL value is skipped, so the property keeps its default.
            if (column == null || !column.Property.CanWrite || reader.IsDBNull(i))
            {
                continue;
            }
            column.Property.SetValue(entity, ToType(reader.GetValue(i), column.Property.PropertyType), null);
        }
        return entity;
    }

    private static object ToType(object value, Type type)
    {
        // Nullable properties convert to their underlying type, since a NULL never reaches this
        // method.
        type = Nullable.GetUnderlyingType(type) ?? type;
        if (type.IsEnum)
        {
            // Enums are stored as integers, so a stored 2 becomes the member whose value is 2.
            return Enum.ToObject(type, Convert.ToInt64(value));
        }
        if (type == typeof(DateTime) && value is string)
        {
            return DateTime.Parse((string)value, System.Globalization.CultureInfo.InvariantCulture);
        }
        if (type == typeof(Guid))
        {
            return value is Guid ? value : new Guid(value.ToString());
        }
        // SQLite returns integers as Int64. An Int64 of 5 becomes 5 for an int property, and a
        // value out of the target's range throws OverflowException.
        return Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
    }

    public override IEnumerable<T> GetAll<T>()
    {
        return GetWithParameters<T>("SELECT * FROM " + TableName(typeof(T)));
    }

    public override IEnumerable<T> GetWhere<T>(string cmd, int limit)
    {
        // For example, a limit of 1 ends the query in " LIMIT 1".
        return GetWithParameters<T>(ToSql<T>(cmd) + " LIMIT " + limit);
    }

    public override IEnumerable<T> GetWhereIn<T>(string cmd, params int[] keys)
    {
        return GetWithParameters<T>(ToSql<T>(cmd), Keys(keys));
    }

    public override T GetById<T>(string cmd, params int[] keys)
    {
        // Only the first row counts. The result is null when nothing matches.
        return GetWhereIn<T>(cmd, keys).FirstOrDefault();
    }

    public override T GetById<T>(string sql)
    {
        return GetWithParameters<T>(ToSql<T>(sql)).FirstOrDefault();
    }

    public override T GetById<T>(int id)
    {
        return GetWhereIn<T>(KeyColumn(typeof(T)), id).FirstOrDefault();
    }

    public override IEnumerable<T> Query<T>()
    {
        return GetAll<T>();
    }

    public override IEnumerable<T> Query<T>(string sql, int a)
    {
        return GetWhereIn<T>(sql, a);
    }

    public override IEnumerable<T> Query<T>(string sql, params int[] a)
    {
        return GetWhereIn<T>(sql, a);
    }

    public override T SelectDbObject<T>(string sql, params int[] a)
    {
        return GetById<T>(sql, a);
    }

    public override T SelectDbObject<T>(string sql)
    {
        return GetById<T>(sql);
    }

    public override IEnumerable<T> Query<T>(string sql, params DbParameter[] a)
    {
        return GetWithParameters<T>(sql, a);
    }

    public override T SelectDbObject<T>(int key)
    {
        return GetById<T>(key);
    }
}
