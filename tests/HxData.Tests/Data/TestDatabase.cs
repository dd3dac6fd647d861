using System;
using System.Data.SQLite;
using System.IO;

namespace HxData.Tests.Data
{
    /// <summary>
    /// A fresh database file made from the shipped schema (HxData.schema.sql), opened with a
    /// password as the program opens its own, and registered the way MainForm2 registers it.
    /// </summary>
    internal sealed class TestDatabase : IDisposable
    {
        public string Path { get; }
        public string ConnectionString { get; }

        public TestDatabase()
        {
            Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "hxdata-test-" + Guid.NewGuid().ToString("N") + ".db");
            var builder = new SQLiteConnectionStringBuilder { DataSource = Path, UseUTF16Encoding = true, Password = "test-key" };
            ConnectionString = builder.ToString();
            string schema = File.ReadAllText(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "HxData.schema.sql"));
            Execute(schema);
            EntityMapper.SetFactory(() => new SessionData(SQLiteFactory.Instance, ConnectionString, false));
            // The fluid lists read this database, as the login sets them up in the program.
            FluidRepository.UseDatabase = true;
            FluidRepository.UseDatabase = false;
        }

        public void Execute(string sql, params object[] values)
        {
            using (var cn = new SQLiteConnection(ConnectionString))
            {
                cn.Open();
                using (var cmd = cn.CreateCommand())
                {
                    cmd.CommandText = sql;
                    foreach (var v in values)
                        cmd.Parameters.Add(new SQLiteParameter { Value = v });
                    cmd.ExecuteNonQuery();
                }
            }
        }

        public void Dispose()
        {
            EntityMapper.SetFactory(null);
            SQLiteConnection.ClearAllPools();
            File.Delete(Path);
        }
    }
}
