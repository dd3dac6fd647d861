/*
 * Pulls changed tables from a remote service into a local SQLite database and keeps a small
 * key/value settings store beside them. SynchronizeTables first reads the stored per-table
 * checksums and gets a progress id through CreateProgressGuid. It then starts an asynchronous
 * download and polls a second service for percent progress until the download ends. Each returned
 * table is decompressed, deserialized through DataTableBinder and written by SaveTableToSqlite
 * inside a transaction, which also records the table's checksum. Per-table failures collect in the
 * shared pendingErrors list and mark the run as failed; the static log writer, the progress events
 * and the HasRetried host switch are shared by every call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.ServiceModel;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using HxDBSync.HxDataSyncService;
using HxDBSync.HxProgressService;
using ICSharpCode.SharpZipLib.BZip2;
using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.GZip;

/// <summary>
/// Synchronizes the local database with the server.
/// </summary>
public static class DataSync
{
    /// <summary>
    /// Writer for the current run's log file; null when no file is open or it could not be created,
    /// in which case WriteLine falls back to the console.
    /// </summary>
    static StreamWriter log;

    /// <summary>
    /// Result of the current SynchronizeTables run; it starts true and any failure path sets it to
    /// false.
    /// </summary>
    internal static bool syncSucceeded;
    /// <summary>
    /// Set when a run begins; the error report and the final log line both subtract it from the
    /// current time to show elapsed time.
    /// </summary>
    internal static DateTime syncStartTime;
    /// <summary>
    /// Messages from tables that failed to save, cleared at the start of each run and inspected
    /// once all tables are processed.
    /// </summary>
    internal static List<string> pendingErrors;
    /// <summary>
    /// Guards additions to pendingErrors in SaveTableToSqlite.
    /// </summary>
    static readonly object errorLock;

    /// <summary>
    /// Set when errors were collected during the last synchronization.
    /// </summary>
    public static bool HasWarnings;

    static bool isEnabled;
    static string connectionString;
    static string defaultServerHost;
    static string serverHost;
    /// <summary>
    /// Chooses which host the endpoint properties use: false selects defaultServerHost, true
    /// selects serverHost.
    /// </summary>
    static bool hasRetried;
    static bool useHttps;

    /// <summary>
    /// Registers the assembly resolver before any other member runs, and starts with no warnings,
    /// an empty error list and a successful result.
    /// </summary>
    static DataSync()
    {
        CachedAssemblyResolver.RegisterResolver();
        syncSucceeded = true;
        pendingErrors = new List<string>();
        errorLock = new object();
        HasWarnings = false;
    }

    /// <summary>
    /// Raised when a log message is written.
    /// </summary>
    public static event LogEventHandler LogWritten;

    /// <summary>
    /// Raised when the progress changes.
    /// </summary>
    public static event ProgressEventHandler ProgressChanged;

    public static bool IsEnabled
    {
        get
        {
            return isEnabled;
        }
        set
        {
            isEnabled = value;
        }
    }

    /// <summary>
    /// Connection string of the local database.
    /// </summary>
    public static string ConnectionString
    {
        get
        {
            return connectionString;
        }
        set
        {
            connectionString = value;
        }
    }

    /// <summary>
    /// Server host used by default.
    /// </summary>
    public static string DefaultServerHost
    {
        get
        {
            return defaultServerHost;
        }
        set
        {
            defaultServerHost = value;
        }
    }

    /// <summary>
    /// Server host used after a failed attempt.
    /// </summary>
    public static string ServerHost
    {
        get
        {
            return serverHost;
        }
        set
        {
            serverHost = value;
        }
    }

    /// <summary>
    /// Whether the alternative server host is used.
    /// </summary>
    public static bool HasRetried
    {
        get
        {
            return hasRetried;
        }
        set
        {
            hasRetried = value;
        }
    }

    /// <summary>
    /// Synchronization service endpoint.
    /// </summary>
    public static EndpointAddress SyncServiceAddress
    {
        get
        {
            // The address is rebuilt on every read, so once HasRetried flips, every client created
            // afterwards targets ServerHost instead of DefaultServerHost.
            string host = HasRetried ? ServerHost : DefaultServerHost;
            string path = StringTable.tne(10568);

            return new EndpointAddress(string.Format(StringTable.tne(10583), host, path));
        }
    }

    /// <summary>
    /// Progress service endpoint.
    /// </summary>
    public static EndpointAddress ProgressServiceAddress
    {
        get
        {
            // Uses the same host choice as SyncServiceAddress, so both services always switch
            // hosts together.
            string host = HasRetried ? ServerHost : DefaultServerHost;
            string path = StringTable.tne(10614);

            return new EndpointAddress(string.Format(StringTable.tne(10629), host, path));
        }
    }

    /// <summary>
    /// Whether the service bindings use HTTPS.
    /// </summary>
    public static bool UseHttps
    {
        get
        {
            return useHttps;
        }
        set
        {
            useHttps = value;
        }
    }

    /// <summary>
    /// Creates or overwrites the log file in the current working directory. AutoFlush pushes each
    /// line to disk as soon as it is written, and any failure leaves log null so output goes to the
    /// console instead.
    /// </summary>
    internal static void OpenLogFile()
    {
        try
        {
            string path = Path.Combine(Directory.GetCurrentDirectory(), StringTable.tne(10665));

            log = File.CreateText(path);
            log.AutoFlush = true;
        }
        catch
        {
            log = null;
        }
    }

    /// <summary>
    /// Close log
    /// </summary>
    internal static void CloseLogFile()
    {
        // The writer is closed but the field keeps its reference.
        if (log != null)
        {
            log.Close();
            log.Dispose();
        }
    }

    /// <summary>
    /// Gets the Cache filename from a Data Source.
    /// </summary>
    /// <param name="dataSource">Data Source</param>
    /// <returns>Cache filename</returns>
    public static string GetLocalDatabasePath(string dataSource)
    {
        string fileName;
        string directory;

        // The argument is parsed as a connection string, and only its Data Source path is used.
        // For a Data Source of C:\data\app.db, the result is C:\data plus "app" followed by the
        // fixed suffix from the string table.
        SQLiteConnectionStringBuilder builder = new SQLiteConnectionStringBuilder(dataSource);

        fileName = Path.GetFileNameWithoutExtension(builder.DataSource) + StringTable.tne(10678);
        directory = Path.GetDirectoryName(builder.DataSource);

        return Path.Combine(directory, fileName);
    }

    /// <summary>
    /// Downloads the changed tables from the server and stores them in the local database.
    /// </summary>
    /// <param name="username">Username to use.</param>
    /// <param name="clientGuid">Client guid to log after a successful synchronization.</param>
    /// <param name="updateDone">Set when at least one table was stored.</param>
    /// <returns>True if the synchronization succeeded, false if not.</returns>
    public static bool SynchronizeTables(string username, string clientGuid, out bool updateDone)
    {
        Guid progressGuid;

        GetTableDataInput input;

        DataTable tableData;

        // Progress is reset to zero before anything else, so listeners start from 0 even if the
        // run fails at once.
        LogProgressPercent(0);

        syncSucceeded = true;

        string extraInfo = string.Empty;

        updateDone = false;

        // The log file is opened before the try block, and the finally block always closes it.
        OpenLogFile();

        try
        {
            pendingErrors.Clear();
            syncStartTime = DateTime.Now;

            OutputResult result = null;

            // Maps each locally stored table name to its checksum; it is sent to the server as
            // CheckSumTable.
            Dictionary<string, string> checksums = new Dictionary<string, string>();

            // The checksum table is prepared before it is read, so the query below can run even on
            // a fresh database.
            EnsureChecksumTable();

            using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(StringTable.tne(10684), ConnectionString))
            {
                using (DataTable checksumTable = new DataTable())
                {
                    adapter.Fill(checksumTable);

                    foreach (DataRow row in checksumTable.Rows)
                    {
                        // Add throws on a repeated first-column value; the outer catch then ends
                        // the run as a failure.
                        checksums.Add(row[0].ToString(), row[1].ToString());
                    }
                }
            }

            Stopwatch stopwatch = Stopwatch.StartNew();

            WriteLog(StringTable.tne(10725));
            // -1 is raised to listeners while a step has no measurable percentage.
            RaiseProgress(-1);

            // This may switch HasRetried to the alternative host, and then the sync client created
            // below uses that host too.
            progressGuid = CreateProgressGuid();

            input = new GetTableDataInput();
            input.AppVersion = Assembly.GetEntryAssembly().GetName().Version;
            input.CheckSumTable = checksums;
            // The level and ZipType are sent to the server; the same input.ZipType is later passed
            // to DecompressTable, so both sides agree on the format.
            input.CompressionLevel = 6;
            input.ProgressGuid = progressGuid;
            input.SchemaVersion = GetSchemaVersion(ConnectionString);
            input.Username = username;
            input.ZipType = ZipType.GZIP;

            using (HxSyncronizeClient syncClient = new HxSyncronizeClient(BindingFactory.CreateBinding(UseHttps), SyncServiceAddress))
            {
                // The download runs asynchronously so that this thread can poll the progress
                // service while the server works.
                IAsyncResult asyncResult = syncClient.BeginGetTableData(input, null, null);

                bool started = false;
                // -1 marks that no reading has been taken yet; the first successful reading
                // becomes the baseline, so it is not reported as a change.
                int lastProgress = -1;

                using (HxProgressClient progressClient = new HxProgressClient(BindingFactory.CreateBinding(UseHttps), ProgressServiceAddress))
                {
                    while (!asyncResult.IsCompleted)
                    {
                        try
                        {
                            int progress = progressClient.GetProgress(progressGuid);

                            if (lastProgress == -1)
                            {
                                lastProgress = progress;
                            }

                            // Once progress has risen above 0, a reading of 0 ends the polling.
                            // EndGetTableData below then blocks until the download completes.
                            if (started && progress == 0)
                            {
                                break;
                            }

                            if (lastProgress != progress)
                            {
                                LogProgressPercent(progress);
                                lastProgress = progress;
                            }

                            // Example: readings of 0, 0, 15 log only the 15; a later 0 then stops
                            // the loop.
                            if (progress > 0)
                            {
                                started = true;
                            }
                        }
                        catch
                        {
                        }
                    }

                    // The progress entry on the server is removed once polling stops, whether the
                    // loop ended by completion or by the 0 reading.
                    progressClient.RemoveProgress(progressGuid);
                }

                WriteLog(StringTable.tne(10749));
                RaiseProgress(-1);

                result = syncClient.EndGetTableData(asyncResult);

                stopwatch.Stop();

                WriteLine(StringTable.tne(10772), stopwatch.Elapsed.TotalSeconds);
            }

            // Only tables with a non-empty payload are processed, in table-name order. Entries
            // with empty bytes are skipped.
            List<GetTableDataOutput> tables = result.TableData.Where(p => p.Bytes.Length > 0).OrderBy(p => p.TableName).ToList();

            if (tables.Count > 0)
            {
                WriteLog(StringTable.tne(10806));
                // Lets the UI process pending messages before the long save loop starts.
                Application.DoEvents();

                double total = tables.Count;

                for (int index = 0; index < tables.Count; index++)
                {
                    GetTableDataOutput table = tables[index];

                    tableData = DecompressTable(input.ZipType, table.Bytes);
                    WriteLine(StringTable.tne(10826), table.TableName);
                    SaveTableToSqlite(tableData, table.TableName, table.Checksum);
                    updateDone = true;
                    // The index is passed before it is incremented. With 4 tables, the reports are
                    // 0, 25, 50 and 75 percent.
                    ReportProgress(total, index);
                }

                // One further fixed statement runs after all tables are stored, and only when at
                // least one table was stored.
                using (SQLiteCommand command = new SQLiteCommand(StringTable.tne(10836), new SQLiteConnection(ConnectionString)))
                {
                    command.Connection.Open();
                    command.ExecuteNonQuery();
                    command.Connection.Close();
                }
            }
            else if (result.TableData.Length == 0)
            {
                syncSucceeded = false;
            }

            // Errors recorded by SaveTableToSqlite do not throw. They are reported here in one
            // message, which sets HasWarnings and fails the run.
            if (pendingErrors.Count > 0)
            {
                string message = string.Format(StringTable.tne(10843), username, Environment.MachineName, extraInfo, string.Join(StringTable.tne(10940), pendingErrors.ToArray()));

                ErrorReporter.SendErrorEmail(string.Format(StringTable.tne(10944), Assembly.GetEntryAssembly().GetName().Version), message);

                HasWarnings = true;
                syncSucceeded = false;
            }
            else if (syncSucceeded)
            {
                // The sync date and the client guid are stored only when there are no pending
                // errors and the run succeeded. The date is today's UTC date without a time.
                LogSyncDate(DateTime.UtcNow.Date);
                LogInfo(clientGuid);
            }
        }
        catch (Exception ex)
        {
            ErrorReporter.ReportException(ex, string.Format(StringTable.tne(10944), Assembly.GetEntryAssembly().GetName().Version), string.Format(StringTable.tne(10962), username, DateTime.Now - syncStartTime));
            WriteLine(StringTable.tne(10981), ex.Message);
            syncSucceeded = false;
        }
        finally
        {
            // This release and the final log line run on every outcome, including exceptions.
            FileLock.Release();

            WriteLine(StringTable.tne(10996), DateTime.Now - syncStartTime);
            CloseLogFile();
        }

        return syncSucceeded;
    }

    /// <summary>
    /// Inflates a table payload with BZip2 or GZip into memory, rewinds it and deserializes it as
    /// one DataTable. The binder limits which types the payload may name.
    /// </summary>
    static DataTable DecompressTable(ZipType zipType, byte[] bytes)
    {
        DataTable table = null;

        MemoryStream output = null;

        byte[] buffer = new byte[4096];

        using (MemoryStream input = new MemoryStream(bytes))
        {
            if (zipType == ZipType.BZIP)
            {
                using (BZip2InputStream zipStream = new BZip2InputStream(input))
                {
                    output = new MemoryStream();
                    // The payload is copied through a 4 KB buffer into a new memory stream; the
                    // compressed input stream is closed when the using block ends.
                    StreamUtils.Copy(zipStream, output, buffer);
                }
            }
            else if (zipType == ZipType.GZIP)
            {
                using (GZipInputStream zipStream = new GZipInputStream(input))
                {
                    output = new MemoryStream();
                    StreamUtils.Copy(zipStream, output, buffer);
                }
            }
        }

        using (output)
        {
            output.Position = 0;

            BinaryFormatter formatter = new BinaryFormatter();
            formatter.Binder = new DataTableBinder();

            table = (DataTable)formatter.Deserialize(output);
        }

        return table;
    }

    /// <summary>
    /// Lets deserialization resolve only the types in an explicit allow-list. It accepts
    /// primitives, enums, the listed framework types, the core library's UnitySerializationHolder,
    /// and any System.Data type from the DataTable assembly. Arrays are judged by their innermost
    /// element type. For example, System.Int32[][] reduces to Int32 and is accepted, while
    /// System.IO.FileInfo or a name that does not resolve throws SerializationException.
    /// </summary>
    internal sealed class DataTableBinder : SerializationBinder
    {
        static readonly Type[] allowed = { typeof(object), typeof(string), typeof(decimal), typeof(DateTime), typeof(TimeSpan), typeof(Guid), typeof(DateTimeOffset), typeof(ArrayList), typeof(BitArray), typeof(Hashtable), typeof(Version) };

        public override Type BindToType(string assemblyName, string typeName)
        {
            // The false argument makes an unresolvable name return null instead of throwing, and
            // the check below then rejects it.
            Type type = Type.GetType(typeName + ", " + assemblyName, false);
            Type element = type;

            while (element != null && element.IsArray)
            {
                element = element.GetElementType();
            }

            if (element == null || !(element.IsPrimitive || element.IsEnum || Array.IndexOf(allowed, element) >= 0 || (element.Assembly == typeof(object).Assembly && element.FullName == "System.UnitySerializationHolder") || (element.Assembly == typeof(DataTable).Assembly && element.Namespace != null && element.Namespace.StartsWith("System.Data", StringComparison.Ordinal))))
            {
                throw new SerializationException("Type not permitted: " + typeName);
            }

            return type;
        }
    }

    /// <summary>
    /// Asks the sync service for a new id used to track download progress. On the first failure it
    /// sets HasRetried, which switches both endpoints to ServerHost, and calls itself once. A
    /// failure after the switch is rethrown to the caller.
    /// </summary>
    static Guid CreateProgressGuid()
    {
        Guid guid;

        try
        {
            using (HxSyncronizeClient client = new HxSyncronizeClient(BindingFactory.CreateBinding(UseHttps), SyncServiceAddress))
            {
                guid = new Guid(client.CreateGuid());
                client.Close();
            }
        }
        catch
        {
            if (HasRetried)
            {
                throw;
            }

            HasRetried = true;
            guid = CreateProgressGuid();
        }

        return guid;
    }

    /// <summary>
    /// Reports the fraction done as a log line and as an integer percentage; a total of zero or
    /// less reports 0. For example, total 8 and current 3 gives 0.375 and then 38, since
    /// Convert.ToInt32 rounds to the nearest integer.
    /// </summary>
    internal static void ReportProgress(double total, int current)
    {
        if (total > 0)
        {
            WriteLog(string.Format(StringTable.tne(11010), current / total));
            RaiseProgress(Convert.ToInt32(current / total * 100));
        }
        else
        {
            WriteLog(StringTable.tne(10806));
            RaiseProgress(0);
        }
    }

    internal static void LogProgressPercent(int newValue)
    {
        WriteLog(string.Format(StringTable.tne(11036), newValue));

        RaiseProgress(newValue);
    }

    /// <summary>
    /// The percent listeners receive no sender; -1 is also passed through to them unchanged.
    /// </summary>
    internal static void RaiseProgress(int newValue)
    {
        if (ProgressChanged != null)
        {
            ProgressChanged(newValue);
        }
    }

    /// <summary>
    /// Listeners receive a null sender because the class is static.
    /// </summary>
    internal static void RaiseLogWritten(TextEventArgs args)
    {
        if (LogWritten != null)
        {
            LogWritten(null, args);
        }
    }

    internal static void WriteLog(string message)
    {
        TextEventArgs args = new TextEventArgs(message);

        RaiseLogWritten(args);
    }

    /// <summary>
    /// Writes one downloaded table and its checksum on one connection, trying up to three times.
    /// Only a Busy error is retried, after a 500 ms pause; any other error, or Busy on the third
    /// attempt, ends the loop. Failures are logged and added to pendingErrors, and nothing is
    /// thrown to the caller. Example: Busy, Busy, Busy gives sleeps after attempts 1 and 2, then
    /// records the error with attempt 3.
    /// </summary>
    internal static void SaveTableToSqlite(DataTable data, string packageName, string checksum)
    {
        int attempt = 0;
        int maxAttempts = 3;

        try
        {
            // The post-increment makes attempt 1 on the first pass, so the message below shows how
            // many attempts were made.
            while (attempt++ < maxAttempts)
            {
                try
                {
                    using (SQLiteConnection connection = new SQLiteConnection(ConnectionString))
                    {
                        connection.Open();
                        ApplyDataTableUpdates(new SQLiteFactory(), connection, data, packageName);
                        // The checksum is written only after the table's rows are committed, on
                        // the same connection.
                        StoreChecksum(packageName, checksum, connection);
                        connection.Close();
                    }

                    break;
                }
                catch (SQLiteException ex)
                {
                    if (ex.ResultCode == SQLiteErrorCode.Busy && attempt < maxAttempts)
                    {
                        Thread.Sleep(500);
                        continue;
                    }
                    throw;
                }
            }
        }
        catch (Exception ex)
        {
            WriteLine(StringTable.tne(11064), attempt, ex.Message);

            lock (errorLock)
            {
                pendingErrors.Add(string.Format(StringTable.tne(11117), attempt, packageName, ex.Message));
            }
        }
    }

    /// <summary>
    /// Counts rows matching the checksum and package parameters, then runs one of two statements
    /// depending on whether that count is positive. Both statements reuse the same two parameters
    /// already on the command.
    /// </summary>
    static void StoreChecksum(string packageName, string checksum, SQLiteConnection connection)
    {
        int count;

        using (SQLiteCommand command = connection.CreateCommand())
        {
            command.Parameters.AddWithValue(StringTable.tne(11166), checksum);
            command.Parameters.AddWithValue(StringTable.tne(11176), packageName);

            command.CommandText = StringTable.tne(11187);
            count = Convert.ToInt32(command.ExecuteScalar());

            if (count > 0)
            {
                command.CommandText = StringTable.tne(11253);
            }
            else
            {
                command.CommandText = StringTable.tne(11323);
            }

            command.ExecuteNonQuery();
        }
    }

    /// <summary>
    /// Loads a DataTable into the named local table inside one transaction. The name is checked
    /// first, because it is joined directly into the command text.
    /// </summary>
    internal static void ApplyDataTableUpdates(DbProviderFactory factory, DbConnection dataBaseConnection, DataTable dataTable, string packageName)
    {
        int updatedRows;

        // Only letters, digits, underscores and dots are allowed. For example, "Orders_2" passes,
        // while "Orders x" or a null name throws ArgumentException before any statement runs.
        if (packageName == null || !Regex.IsMatch(packageName, @"^[A-Za-z0-9_.]+$"))
        {
            throw new ArgumentException("Invalid table name.", "packageName");
        }

        using (DbTransaction transaction = dataBaseConnection.BeginTransaction())
        {
            using (DbDataAdapter adapter = factory.CreateDataAdapter())
            {
                using (DbCommand command = dataBaseConnection.CreateCommand())
                {
                    command.Transaction = transaction;

                    // This first statement runs within the same transaction as the inserts, so
                    // both are committed together.
                    command.CommandText = StringTable.tne(11397) + packageName;
                    command.ExecuteNonQuery();

                    command.CommandText = string.Format(StringTable.tne(11410), packageName);
                    // The command builder derives the insert statement from this select; the
                    // adapter's select command shares the transaction set above.
                    adapter.SelectCommand = command;

                    using (DbCommandBuilder builder = factory.CreateCommandBuilder())
                    {
                        builder.DataAdapter = adapter;

                        // The generated insert is cloned and the builder is detached, so the
                        // adapter keeps this fixed command rather than one the builder
                        // regenerates.
                        using (DbCommand insertCommand = (DbCommand)((ICloneable)builder.GetInsertCommand()).Clone())
                        {
                            adapter.InsertCommand = insertCommand;
                            builder.DataAdapter = null;

                            // Only an InsertCommand is set, so Update applies only to rows in the
                            // Added state. If anything throws before Commit, disposing the
                            // transaction rolls back both statements.
                            updatedRows = adapter.Update(dataTable);
                            WriteLine(StringTable.tne(11440), updatedRows);
                            transaction.Commit();
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Goes to the log file while one is open, otherwise to the console, using composite-format
    /// arguments.
    /// </summary>
    internal static void WriteLine(string format, params object[] args)
    {
        if (log != null)
        {
            log.WriteLine(format, args);
            return;
        }

        Console.WriteLine(format, args);
    }

    /// <summary>
    /// Get the stored timestamp when it belongs to the given user.
    /// </summary>
    /// <param name="username">User to compare with the stored user.</param>
    /// <returns>Stored timestamp in UTC, or DateTime.MinValue.</returns>
    public static DateTime FindStoredTimestamp(string username)
    {
        DateTime result;

        try
        {
            // Any exception in this block, including a null username, is caught below and returns
            // DateTime.MinValue.
            EnsureSettingsTable();

            using (SQLiteConnection connection = new SQLiteConnection(ConnectionString))
            {
                connection.Open();

                string timestamp = string.Empty;
                string storedUser = string.Empty;

                using (SQLiteCommand command = new SQLiteCommand(StringTable.tne(11462), connection))
                {
                    object value = command.ExecuteScalar();

                    // Without a stored timestamp the stored user is not read, and the method
                    // returns MinValue.
                    if (IsNullOrDbNull(value))
                    {
                        return DateTime.MinValue;
                    }

                    timestamp = value.ToString();
                }

                using (SQLiteCommand command = new SQLiteCommand(StringTable.tne(11527), connection))
                {
                    object value = command.ExecuteScalar();

                    if (!IsNullOrDbNull(value))
                    {
                        storedUser = value.ToString();
                    }
                }

                // The stored user is trimmed and compared without regard to case; a timestamp
                // saved for another user is treated as absent.
                if (username.Equals(storedUser.Trim(), StringComparison.InvariantCultureIgnoreCase))
                {
                    result = Convert.ToDateTime(timestamp).ToUniversalTime();
                }
                else
                {
                    result = DateTime.MinValue;
                }
            }
        }
        catch
        {
            result = DateTime.MinValue;
        }

        return result;
    }

    /// <summary>
    /// Get the last time the data was synchronized.
    /// </summary>
    /// <returns>Last synchronization time in UTC, or the current time.</returns>
    public static DateTime GetLastSyncTime()
    {
        DateTime result;

        try
        {
            EnsureSettingsTable();

            // Returns the current UTC time when the value is missing or cannot be read, so callers
            // never receive MinValue from this method.
            using (SQLiteConnection connection = new SQLiteConnection(ConnectionString))
            {
                connection.Open();

                using (SQLiteCommand command = new SQLiteCommand(StringTable.tne(11590), connection))
                {
                    object value = command.ExecuteScalar();

                    if (IsNullOrDbNull(value))
                    {
                        result = DateTime.UtcNow;
                    }
                    else
                    {
                        result = Convert.ToDateTime(value).ToUniversalTime();
                    }
                }
            }
        }
        catch
        {
            result = DateTime.UtcNow;
        }

        return result;
    }

    /// <summary>
    /// Sets the time of the last date synced.
    /// </summary>
    /// <param name="date">Date to set.</param>
    public static void LogSyncDate(DateTime date)
    {
        // The date is stored as text in a fixed format under its own key; LogTimestamp uses the
        // same format under a different key.
        StoreValue(date.ToString(StringTable.tne(11667)), StringTable.tne(11658));
    }

    /// <summary>
    /// Stores a value in the local settings.
    /// </summary>
    /// <param name="v">What to store</param>
    public static void LogInfo(string v)
    {
        StoreValue(v, StringTable.tne(11669));
    }

    /// <summary>
    /// Stores a timestamp in the local settings.
    /// </summary>
    /// <param name="v">What to store</param>
    public static void LogTimestamp(DateTime v)
    {
        StoreValue(v.ToString(StringTable.tne(11667)), StringTable.tne(11676));
    }

    /// <summary>
    /// Creates or replaces one settings row for the key, using the row count to choose between two
    /// statements. It also stores the current local time in the same text format. A Busy error is
    /// retried up to three times, 500 ms apart; after the third it is reported and the method
    /// returns without throwing. Any other SQLite error propagates.
    /// </summary>
    static void StoreValue(string value, string key)
    {
        int attempt = 0;
        int maxAttempts = 3;

        while (attempt++ < maxAttempts)
        {
            try
            {
                // The settings table is prepared again on every attempt, on a separate connection.
                EnsureSettingsTable();

                using (SQLiteConnection connection = new SQLiteConnection(ConnectionString))
                {
                    connection.Open();

                    int count;

                    using (SQLiteCommand command = new SQLiteCommand(StringTable.tne(11688), connection))
                    {
                        command.Parameters.AddWithValue(StringTable.tne(11754), key);
                        count = Convert.ToInt32(command.ExecuteScalar());
                    }

                    string commandText = count > 0 ? StringTable.tne(11763) : StringTable.tne(11884);

                    using (SQLiteCommand command = new SQLiteCommand(commandText, connection))
                    {
                        command.Parameters.AddWithValue(StringTable.tne(11754), key);
                        command.Parameters.AddWithValue(StringTable.tne(11864), value);
                        command.Parameters.AddWithValue(StringTable.tne(11871), DateTime.Now.ToString(StringTable.tne(11667)));
                        command.ExecuteNonQuery();
                    }
                }

                break;
            }
            catch (SQLiteException ex)
            {
                if (ex.ResultCode == SQLiteErrorCode.Busy)
                {
                    if (attempt < maxAttempts)
                    {
                        Thread.Sleep(500);
                    }
                    else
                    {
                        ErrorReporter.ReportExceptionWithSubject(ex, StringTable.tne(11982));
                    }
                }
                else
                {
                    throw;
                }
            }
        }
    }

    /// <summary>
    /// Determines whether a value is null or DBNull.
    /// </summary>
    /// <param name="value">Value to check.</param>
    /// <returns>True if the value is null or DBNull, false otherwise.</returns>
    public static bool IsNullOrDbNull(object value)
    {
        // Covers both a missing result (null) and an SQL NULL (DBNull) from ExecuteScalar.
        return value == null || Convert.IsDBNull(value);
    }

    /// <summary>
    /// Get the schema version of the current installed database.
    /// </summary>
    /// <param name="connectionString">Connection string to the current database.</param>
    /// <returns>Version number of the current schema in the database.</returns>
    public static int GetSchemaVersion(string connectionString)
    {
        using (SQLiteConnection connection = new SQLiteConnection(connectionString))
        {
            connection.Open();

            using (SQLiteCommand command = new SQLiteCommand(StringTable.tne(12016), connection))
            {
                // A null scalar converts to 0, while DBNull makes Convert.ToInt32 throw
                // InvalidCastException.
                return Convert.ToInt32(command.ExecuteScalar());
            }
        }
    }

    /// <summary>
    /// Runs one fixed statement on a fresh connection. Every settings read and write calls it
    /// first, so it runs many times per session.
    /// </summary>
    static void EnsureSettingsTable()
    {
        using (SQLiteConnection connection = new SQLiteConnection(ConnectionString))
        {
            connection.Open();

            using (SQLiteCommand command = connection.CreateCommand())
            {
                command.CommandText = StringTable.tne(12036);
                command.ExecuteNonQuery();
            }

            connection.Close();
        }
    }

    /// <summary>
    /// Called at the start of each SynchronizeTables run, before the checksum query.
    /// </summary>
    static void EnsureChecksumTable()
    {
        using (SQLiteConnection connection = new SQLiteConnection(ConnectionString))
        {
            connection.Open();

            using (SQLiteCommand command = connection.CreateCommand())
            {
                command.CommandText = StringTable.tne(12126);
                command.ExecuteNonQuery();
            }

            connection.Close();
        }
    }
}
