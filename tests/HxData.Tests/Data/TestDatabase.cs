using System;
using System.Collections.Generic;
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
        // The currency list this database's LoadCurrencies replaced, put back on Dispose.
        private List<CurrencyItem> storedCurrencies;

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

        /// <summary>
        /// Loads the program's currency list from this database, as its start does (MainForm2):
        /// the list is static and otherwise holds whichever database's currencies loaded first.
        /// </summary>
        public void LoadCurrencies()
        {
            storedCurrencies = new List<CurrencyItem>(CurrencyItem.AllCurrencies);
            CurrencyItem.AllCurrencies.Clear();
            CurrencyItem.LoadCurrencies();
        }

        public void Dispose()
        {
            if (storedCurrencies != null)
            {
                CurrencyItem.AllCurrencies.Clear();
                CurrencyItem.AllCurrencies.AddRange(storedCurrencies);
            }
            EntityMapper.SetFactory(null);
            SQLiteConnection.ClearAllPools();
            File.Delete(Path);
        }
    }
}
