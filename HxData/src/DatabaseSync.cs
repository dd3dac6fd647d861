/*
 * Pulls table data from a remote WCF sync service into a local SQLite database and keeps sync
 * bookkeeping in that database. RunSync first reads the locally stored per-table checksums. It
 * sends them with the user name and schema version in an asynchronous request, and polls a
 * separate progress service while it waits. It then decompresses each returned table, bulk-inserts
 * its rows and stores its new checksum. The static state is shared by all callers: the URLs and
 * the UseFallback flag choose the endpoints, Failures gathers per-table save errors for the
 * current run, and progress and log text leave through the two events and an optional log file.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.Linq;
using System.ServiceModel;

public static class DatabaseSync
{
    /// <summary>
    /// Null when the log file could not be created; WriteLogLine then writes to the console
    /// instead.
    /// </summary>
    private static System.IO.StreamWriter logWriter;

    public static event LogEventHandler LogMessage;

    public static event ProgressEventHandler ProgressChanged;

    /// <summary>
    /// Reset to true at the start of each RunSync. It becomes false on an empty reply, on any
    /// recorded table failure, or on an exception.
    /// </summary>
    internal static bool SyncSucceeded;

    internal static DateTime StartTime;

    /// <summary>
    /// Cleared at the start of each RunSync and filled by SaveTable under failuresLock; a non-empty
    /// list makes the run fail.
    /// </summary>
    internal static List<string> Failures;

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

    public static string LocalConnectionString
    {
        get
        {
            return localConnectionString;
        }
        set
        {
            localConnectionString = value;
        }
    }

    public static string PrimaryServiceUrl
    {
        get
        {
            return primaryServiceUrl;
        }
        set
        {
            primaryServiceUrl = value;
        }
    }

    public static string FallbackServiceUrl
    {
        get
        {
            return fallbackServiceUrl;
        }
        set
        {
            fallbackServiceUrl = value;
        }
    }

    /// <summary>
    /// Both address properties read this flag on every access. CreateProgressGuid sets it to true
    /// when the primary endpoint fails, and nothing in this class sets it back to false.
    /// </summary>
    public static bool UseFallback
    {
        get
        {
            return useFallback;
        }
        set
        {
            useFallback = value;
        }
    }

    /// <summary>
    /// Builds a fresh address on every read from the base URL chosen by UseFallback and a service
    /// path, joined by a format string. A change to UseFallback between reads therefore switches
    /// endpoints.
    /// </summary>
    public static EndpointAddress SyncServiceAddress
    {
        get
        {
            string address = (UseFallback ? FallbackServiceUrl : PrimaryServiceUrl);
            string servicePath = StringTable.GetText2(10562);
            address = string.Format(StringTable.GetText2(10577), address, servicePath);
            return new EndpointAddress(address);
        }
    }

    /// <summary>
    /// Uses the same base URL choice as SyncServiceAddress but a different service path and format,
    /// so both clients always point at the same host.
    /// </summary>
    public static EndpointAddress ProgressServiceAddress
    {
        get
        {
            string address = (UseFallback ? FallbackServiceUrl : PrimaryServiceUrl);
            string servicePath = StringTable.GetText2(10608);
            address = string.Format(StringTable.GetText2(10623), address, servicePath);
            return new EndpointAddress(address);
        }
    }

    /// <summary>
    /// Assigned in the static constructor, so it exists before any SaveTable call can lock on it.
    /// </summary>
    private static readonly object failuresLock;

    /// <summary>
    /// Set to true after the aggregated failure report is sent; this class never resets it.
    /// </summary>
    public static bool ErrorNotified;

    private static bool isEnabled;

    private static string localConnectionString;

    private static string primaryServiceUrl;

    private static string fallbackServiceUrl;

    private static bool useFallback;

    private static bool useSecureBinding;

    /// <summary>
    /// Passed to WcfBindingFactory for every client created here, in RunSync and in
    /// CreateProgressGuid alike.
    /// </summary>
    public static bool UseSecureBinding
    {
        get
        {
            return useSecureBinding;
        }
        set
        {
            useSecureBinding = value;
        }
    }

    /// <summary>
    /// CreateText replaces any existing file in the current directory. AutoFlush pushes each line
    /// to disk as it is written. Any failure leaves logWriter null, which makes logging go to the
    /// console.
    /// </summary>
    internal static void OpenLogFile()
    {
        try
        {
            logWriter = System.IO.File.CreateText(System.IO.Path.Combine(System.IO.Directory.GetCurrentDirectory(), StringTable.GetText2(10659)));
            logWriter.AutoFlush = true;
        }
        catch
        {
            logWriter = null;
        }
    }

    /// <summary>
    /// RunSync calls this in its finally block, pairing it with the OpenLogFile call made at its
    /// start.
    /// </summary>
    internal static void CloseLogFile()
    {
        if (logWriter != null)
        {
            logWriter.Close();
            logWriter.Dispose();
        }
    }

    /// <summary>
    /// Keeps the directory of the connection string's Data Source and swaps the extension for a
    /// string-table suffix. For example, a Data Source of C:\data\app.db gives the directory
    /// C:\data and the base name app, and the result is C:\data\app followed by that suffix.
    /// </summary>
    public static string BuildLocalDbPath(string connectionString)
    {
        SQLiteConnectionStringBuilder builder = new SQLiteConnectionStringBuilder(connectionString);
        string directory = System.IO.Path.GetDirectoryName(builder.DataSource);
        string fileName = System.IO.Path.GetFileNameWithoutExtension(builder.DataSource) + StringTable.GetText2(10672);
        return System.IO.Path.Combine(directory, fileName);
    }

    static DatabaseSync()
    {
        SyncSucceeded = true;
        Failures = new List<string>();
        failuresLock = new object();
        ErrorNotified = false;
    }

    /// <summary>
    /// Returns SyncSucceeded. tablesUpdated becomes true after the first SaveTable call, even when
    /// that save only recorded a failure, because SaveTable catches its own errors.
    /// </summary>
    public static bool RunSync(string userName, string syncTag, out bool tablesUpdated)
    {
        Guid progressGuid = default;
        HxDBSync.HxDataSyncService.GetTableDataInput request = default;
        DataTable table = default;
        // Sends 0 to progress listeners before anything else happens in the run.
        LogRecordCount(0);
        SyncSucceeded = true;
        string details = string.Empty;
        tablesUpdated = false;
        // The log is opened before the try block, so the finally block always closes whatever was
        // opened.
        OpenLogFile();
        try
        {
            Failures.Clear();
            StartTime = DateTime.Now;
            HxDBSync.HxDataSyncService.OutputResult result = null;
            var checksums = new Dictionary<string, string>();
            // The checksum table is ensured before it is read, so the query below has a table to
            // read from on a database that has never been synced.
            EnsureChecksumTable();
            SQLiteDataAdapter adapter = new SQLiteDataAdapter(StringTable.GetText2(10678), LocalConnectionString);
            try
            {
                var checksumTable = new DataTable();
                try
                {
                    adapter.Fill(checksumTable);
                    // The first column becomes the key and the second the value. A repeated key
                    // makes Dictionary.Add throw, and the run then ends in the outer catch with
                    // SyncSucceeded false.
                    foreach (DataRow row in checksumTable.Rows)
                        checksums.Add(row[0].ToString(), row[1].ToString());
                }
                finally
                {
                    if (checksumTable != null)
                        checksumTable.Dispose();
                }
            }
            finally
            {
                if (adapter != null)
                    adapter.Dispose();
            }
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            WriteLog(StringTable.GetText2(10719));
            // Passes -1, a value no percentage can take, to listeners while the request is being
            // prepared.
            RaiseProgress(-1);
            // Runs before the sync client is built. If the primary endpoint fails here,
            // UseFallback flips and the client at 223 targets the fallback host.
            progressGuid = CreateProgressGuid();
            HxDBSync.HxDataSyncService.GetTableDataInput input = new HxDBSync.HxDataSyncService.GetTableDataInput();
            input.AppVersion = System.Reflection.Assembly.GetEntryAssembly().GetName().Version;
            input.CheckSumTable = checksums;
            // The ZipType set below is read back from request when each table is decompressed, so
            // the request and DecompressTable agree on the format.
            input.CompressionLevel = 6;
            input.ProgressGuid = progressGuid;
            input.SchemaVersion = GetSchemaVersion(LocalConnectionString);
            input.Username = userName;
            input.ZipType = HxDBSync.HxDataSyncService.ZipType.GZIP;
            request = input;
            using (var syncClient = new HxDBSync.HxDataSyncService.HxSyncronizeClient(WcfBindingFactory.CreateHttpBinding(UseSecureBinding), SyncServiceAddress))
            {
                // The call is asynchronous so that this thread can poll the progress service until
                // the reply arrives.
                var asyncResult = syncClient.BeginGetTableData(request, null, null);
                bool progressStarted = false;
                int lastProgress = -1;
                using (var progressClient = new HxDBSync.HxProgressService.HxProgressClient(WcfBindingFactory.CreateHttpBinding(UseSecureBinding), ProgressServiceAddress))
                {
                    // Polling stops when the request completes, or when progress returns to 0
                    // after having been positive. For readings 0, 0, 15, 40, 0: the first 0 seeds
                    // lastProgress, 15 is logged and sets progressStarted, 40 is logged, and the
                    // last 0 breaks the loop. Errors from the progress service are swallowed, so
                    // polling problems never abort the sync.
                    while (!asyncResult.IsCompleted)
                    {
                        try
                        {
                            int progress = progressClient.GetProgress(progressGuid);
                            if (lastProgress == -1)
                                lastProgress = progress;
                            if (progressStarted && progress == 0)
                                break;
                            if (lastProgress != progress)
                            {
                                LogRecordCount(progress);
                                lastProgress = progress;
                            }
                            if (progress > 0)
                                progressStarted = true;
                        }
                        catch
                        {
                        }
                    }
                    // Runs once the loop ends, whether by completion or by the break.
                    progressClient.RemoveProgress(progressGuid);
                }
                WriteLog(StringTable.GetText2(10743));
                RaiseProgress(-1);
                // Blocks until the request finishes if the loop broke early, and rethrows any
                // service fault into the outer catch.
                result = syncClient.EndGetTableData(asyncResult);
                stopwatch.Stop();
                WriteLogLine(StringTable.GetText2(10766), stopwatch.Elapsed.TotalSeconds);
            }
            // Drops outputs whose byte arrays are empty and sorts the rest by table name, so
            // tables are saved in alphabetical order.
            var outputs = new List<HxDBSync.HxDataSyncService.GetTableDataOutput>(from output in result.TableData where HasData(output) orderby GetTableName(output) select output);
            if (outputs.Count > 0)
            {
                WriteLog(StringTable.GetText2(10800));
                // Lets the Windows Forms message loop process pending messages before the saving
                // loop, which runs on this thread.
                System.Windows.Forms.Application.DoEvents();
                double total = outputs.Count;
                // Progress is reported after each save with the zero-based index. With 4 tables
                // the reports are 0, 25, 50 and 75; 100 is never reported from here.
                for (int index = 0; index <= outputs.Count - 1; index++)
                {
                    HxDBSync.HxDataSyncService.GetTableDataOutput output = outputs[index];
                    table = DecompressTable(request.ZipType, output.Bytes);
                    WriteLogLine(StringTable.GetText2(10820), output.TableName);
                    SaveTable(table, output.TableName, output.Checksum);
                    tablesUpdated = true;
                    ReportProgress(total, index);
                }
                // Runs one string-table statement on a new connection, only when at least one
                // table carried data.
                using (var command = new SQLiteCommand(StringTable.GetText2(10830), new SQLiteConnection(LocalConnectionString)))
                {
                    command.Connection.Open();
                    command.ExecuteNonQuery();
                    command.Connection.Close();
                }
            }
            else if (result.TableData.Length == 0)
                SyncSucceeded = false;
            // All table failures of the run are joined into one message and reported once,
            // together with the user and machine names.
            if (Failures.Count > 0)
            {
                string message = string.Format(StringTable.GetText2(10837), userName, Environment.MachineName, details, string.Join(StringTable.GetText2(10934), Failures.ToArray()));
                ErrorReporter.Report(message, string.Format(StringTable.GetText2(10938), System.Reflection.Assembly.GetEntryAssembly().GetName().Version));
                ErrorNotified = true;
                SyncSucceeded = false;
            }
            else if (SyncSucceeded)
            {
                LogTimestamp(DateTime.UtcNow.Date);
                LogText(syncTag);
            }
        }
        catch (Exception ex)
        {
            // Reports the exception together with the user name and the time elapsed since
            // StartTime.
            ErrorReporter.Report(ex, string.Format(StringTable.GetText2(10938), System.Reflection.Assembly.GetEntryAssembly().GetName().Version),
                string.Format(StringTable.GetText2(10956), userName, (DateTime.Now - StartTime)));
            WriteLogLine(StringTable.GetText2(10975), ex.Message);
            SyncSucceeded = false;
        }
        finally
        {
            // These steps run whether the sync succeeded, failed or threw.
            AccessControl2.Refresh();
            WriteLogLine(StringTable.GetText2(10990), (DateTime.Now - StartTime));
            CloseLogFile();
        }
        return SyncSucceeded;
    }

    /// <summary>
    /// Inflates the bytes into a memory stream and deserializes a DataTable from it. Only BZIP and
    /// GZIP are handled. Any other value leaves decompressed null, so setting its Position throws
    /// and the error reaches RunSync's catch.
    /// </summary>
    private static DataTable DecompressTable(HxDBSync.HxDataSyncService.ZipType zipType, byte[] bytes)
    {
        DataTable table = default;
        System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter = default;
        System.IO.MemoryStream decompressed = null;
        // The compressed stream is disposed when the copy ends, while the decompressed stream
        // stays alive past this block.
        using (System.IO.MemoryStream compressed = new System.IO.MemoryStream(bytes))
        {
            byte[] buffer = new byte[4096];
            if (zipType == HxDBSync.HxDataSyncService.ZipType.BZIP)
            {
                using (ICSharpCode.SharpZipLib.BZip2.BZip2InputStream bzipStream = new ICSharpCode.SharpZipLib.BZip2.BZip2InputStream(compressed))
                {
                    decompressed = new System.IO.MemoryStream();
                    ICSharpCode.SharpZipLib.Core.StreamUtils.Copy(bzipStream, decompressed, buffer);
                }
            }
            else if (zipType == HxDBSync.HxDataSyncService.ZipType.GZIP)
            {
                using (ICSharpCode.SharpZipLib.GZip.GZipInputStream gzipStream = new ICSharpCode.SharpZipLib.GZip.GZipInputStream(compressed))
                {
                    decompressed = new System.IO.MemoryStream();
                    ICSharpCode.SharpZipLib.Core.StreamUtils.Copy(gzipStream, decompressed, buffer);
                }
            }
        }
        var stream = decompressed;
        try
        {
            // The copy left the stream's position at its end, so it is rewound before
            // deserializing.
            decompressed.Position = 0L;
            formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            // Type names found in the stream are resolved through DataSync.DataTableBinder.
            formatter.Binder = new DataSync.DataTableBinder();
            table = (DataTable)formatter.Deserialize(decompressed);
        }
        finally
        {
            if (stream != null)
                stream.Dispose();
        }
        return table;
    }

    /// <summary>
    /// Asks the sync service for a GUID string. If the primary endpoint fails, it sets UseFallback
    /// and calls itself once, and that call targets the fallback address. A failure there is
    /// rethrown, because the flag is already true, so the recursion goes at most two levels deep.
    /// </summary>
    private static Guid CreateProgressGuid()
    {
        Guid progressGuid;
        try
        {
            using (var client = new HxDBSync.HxDataSyncService.HxSyncronizeClient(WcfBindingFactory.CreateHttpBinding(UseSecureBinding), SyncServiceAddress))
            {
                progressGuid = new Guid(client.CreateGuid());
                client.Close();
            }
        }
        catch
        {
            if (!UseFallback)
            {
                UseFallback = true;
                progressGuid = CreateProgressGuid();
            }
            else
            {
                throw;
            }
        }
        return progressGuid;
    }

    /// <summary>
    /// Logs the fraction index / total and raises it as a percentage. For total 4 and index 1 it
    /// logs 0.25 and raises 25. Convert.ToInt32 rounds half to even, so total 8 and index 1 gives
    /// 12.5, which becomes 12. A total of 0 or less raises 0.
    /// </summary>
    internal static void ReportProgress(double total, int index)
    {
        double count = total;
        double zero = 0d;
        if (count > zero)
        {
            WriteLog(string.Format(StringTable.GetText2(11004), index / total));
            RaiseProgress(Convert.ToInt32(index / total * 100d));
            return;
        }
        WriteLog(StringTable.GetText2(10800));
        RaiseProgress(0);
    }

    /// <summary>
    /// Raises the raw count itself as the progress value. During polling this is the number the
    /// progress service returned.
    /// </summary>
    internal static void LogRecordCount(int count)
    {
        WriteLog(string.Format(StringTable.GetText2(11030), count));
        RaiseProgress(count);
    }

    /// <summary>
    /// Does nothing when no handler is subscribed.
    /// </summary>
    internal static void RaiseProgress(int progress)
    {
        if (ProgressChanged != null)
            ProgressChanged(progress);
    }

    /// <summary>
    /// The sender is null because the class is static and has no instance to pass.
    /// </summary>
    internal static void RaiseLogMessage(MessageEventArgs args)
    {
        if (LogMessage != null)
            LogMessage(null, args);
    }

    /// <summary>
    /// Goes only to LogMessage subscribers, never to the log file; WriteLogLine is the path that
    /// writes to the file.
    /// </summary>
    internal static void WriteLog(string message)
    {
        MessageEventArgs args = new MessageEventArgs(message);
        RaiseLogMessage(args);
    }

    /// <summary>
    /// Makes up to three attempts. A Busy error sleeps 500 ms and retries. Any other error, or Busy
    /// on the third attempt, is thrown to the outer catch, which logs it and adds it to Failures
    /// instead of rethrowing, so RunSync goes on to the next table. For example, Busy three times
    /// in a row is logged with attempt equal to 3.
    /// </summary>
    internal static void SaveTable(DataTable table, string tableName, string checksum)
    {
        int attempt = 0;
        int maxAttempts = 3;
        try
        {
            while (attempt++ < maxAttempts)
            {
                try
                {
                    SQLiteConnection connection = new SQLiteConnection(LocalConnectionString);
                    try
                    {
                        connection.Open();
                        BulkUpdateTable(new SQLiteFactory(), connection, table, tableName);
                        // Runs only if the bulk update did not throw, so a table that failed keeps
                        // its old stored checksum.
                        UpdateChecksum(tableName, checksum, connection);
                        connection.Close();
                    }
                    finally
                    {
                        if (connection != null)
                            connection.Dispose();
                    }
                    break;
                }
                catch (SQLiteException ex)
                {
                    if (ex.ResultCode == SQLiteErrorCode.Busy && attempt < maxAttempts)
                        System.Threading.Thread.Sleep(500);
                    else
                        throw;
                }
            }
        }
        catch (Exception ex)
        {
            WriteLogLine(StringTable.GetText2(11058), attempt, ex.Message);
            lock (failuresLock)
            {
                Failures.Add(string.Format(StringTable.GetText2(11111), attempt, tableName, ex.Message));
            }
        }
    }

    /// <summary>
    /// Counts the existing rows for the table, then reuses the same command and its two parameters
    /// for either the update or the insert statement. The parameters stay attached when CommandText
    /// changes.
    /// </summary>
    private static void UpdateChecksum(string tableName, string checksum, SQLiteConnection connection)
    {
        int count = default;
        SQLiteCommand command = connection.CreateCommand();
        try
        {
            command.Parameters.AddWithValue(StringTable.GetText2(11160), checksum);
            command.Parameters.AddWithValue(StringTable.GetText2(11170), tableName);
            command.CommandText = StringTable.GetText2(11181);
            count = Convert.ToInt32(command.ExecuteScalar());
            if (count > 0)
                command.CommandText = StringTable.GetText2(11247);
            else
                command.CommandText = StringTable.GetText2(11317);
            command.ExecuteNonQuery();
        }
        finally
        {
            if (command != null)
                command.Dispose();
        }
    }

    /// <summary>
    /// Inside one transaction, it first runs a statement built from string-table text followed by
    /// the table name. It then points a select at the table so the command builder can generate an
    /// insert command, which is cloned. If any step throws before Commit, disposing the transaction
    /// rolls it back.
    /// </summary>
    internal static void BulkUpdateTable(DbProviderFactory factory, DbConnection connection, DataTable table, string tableName)
    {
        int updated = default;
        using (DbTransaction transaction = connection.BeginTransaction())
        {
            using (DbDataAdapter adapter = factory.CreateDataAdapter())
            {
                DbCommand command = connection.CreateCommand();
                try
                {
                    command.Transaction = transaction;
                    command.CommandText = StringTable.GetText2(11391) + tableName;
                    command.ExecuteNonQuery();
                    command.CommandText = string.Format(StringTable.GetText2(11404), tableName);
                    adapter.SelectCommand = command;
                    DbCommandBuilder builder = factory.CreateCommandBuilder();
                    try
                    {
                        builder.DataAdapter = adapter;
                        DbCommand clonedInsert;
                        adapter.InsertCommand = clonedInsert = (DbCommand)((ICloneable)builder.GetInsertCommand()).Clone();
                        DbCommand insertCommand = clonedInsert;
                        try
                        {
                            // Detaching the builder stops it from acting on the adapter during
                            // Update, while the cloned insert command stays assigned.
                            builder.DataAdapter = null;
                            // Only InsertCommand is set, so the returned count covers the inserted
                            // rows.
                            updated = adapter.Update(table);
                            WriteLogLine(StringTable.GetText2(11434), updated);
                            transaction.Commit();
                        }
                        finally
                        {
                            if (insertCommand != null)
                                insertCommand.Dispose();
                        }
                    }
                    finally
                    {
                        if (builder != null)
                            builder.Dispose();
                    }
                }
                finally
                {
                    if (command != null)
                        command.Dispose();
                }
            }
        }
    }

    /// <summary>
    /// Uses composite formatting with args. The text goes to the log file when it is open and to
    /// the console otherwise, and never to the LogMessage event.
    /// </summary>
    internal static void WriteLogLine(string format, params object[] args)
    {
        if (logWriter != null)
            logWriter.WriteLine(format, args);
        else
            Console.WriteLine(format, args);
    }

    /// <summary>
    /// Returns DateTime.MinValue when no time is stored, when the stored tag differs from syncTag,
    /// or on any error. The stored time is parsed with Convert.ToDateTime and converted to UTC as
    /// if it were local time.
    /// </summary>
    public static DateTime GetLastSyncTime(string syncTag)
    {
        string storedTag = default;
        string storedTime;
        DateTime lastSync;
        try
        {
            EnsureSettingsTable();
            using (SQLiteConnection connection = new SQLiteConnection(LocalConnectionString))
            {
                connection.Open();
                storedTag = "";
                storedTime = "";
                using (SQLiteCommand timeCommand = new SQLiteCommand(StringTable.GetText2(11456), connection))
                {
                    object timeValue = timeCommand.ExecuteScalar();
                    // ExecuteScalar gives null when no row matches and DBNull for a NULL column;
                    // either case means no recorded sync.
                    if (IsNullValue(timeValue))
                        return DateTime.MinValue;
                    storedTime = timeValue.ToString();
                }
                using (SQLiteCommand tagCommand = new SQLiteCommand(StringTable.GetText2(11521), connection))
                {
                    object tagValue = tagCommand.ExecuteScalar();
                    if (!IsNullValue(tagValue))
                        storedTag = tagValue.ToString();
                }
                // The stored tag is trimmed and compared without regard to case. A null syncTag
                // throws here, and the catch turns that into MinValue.
                if (syncTag.Equals(storedTag.Trim(), StringComparison.InvariantCultureIgnoreCase))
                {
                    DateTime localTime = Convert.ToDateTime(storedTime);
                    lastSync = localTime.ToUniversalTime();
                }
                else
                {
                    lastSync = DateTime.MinValue;
                }
            }
        }
        catch
        {
            lastSync = DateTime.MinValue;
        }
        return lastSync;
    }

    /// <summary>
    /// Unlike GetLastSyncTime, a missing value or any error yields the current UTC time rather than
    /// MinValue.
    /// </summary>
    public static DateTime GetStoredTimestamp()
    {
        DateTime timestamp;
        try
        {
            EnsureSettingsTable();
            using (SQLiteConnection connection = new SQLiteConnection(LocalConnectionString))
            {
                connection.Open();
                using (SQLiteCommand command = new SQLiteCommand(StringTable.GetText2(11584), connection))
                {
                    object value = command.ExecuteScalar();
                    if (IsNullValue(value))
                    {
                        timestamp = DateTime.UtcNow;
                    }
                    else
                    {
                        DateTime localTime = Convert.ToDateTime(value);
                        timestamp = localTime.ToUniversalTime();
                    }
                }
            }
        }
        catch
        {
            timestamp = DateTime.UtcNow;
        }
        return timestamp;
    }

    /// <summary>
    /// LogTimestamp and LogUtcTimestamp format the time the same way but store it under different
    /// keys.
    /// </summary>
    public static void LogTimestamp(DateTime time)
    {
        SaveSetting(time.ToString(StringTable.GetText2(11661)), StringTable.GetText2(11652));
    }

    public static void LogText(string text)
    {
        SaveSetting(text, StringTable.GetText2(11663));
    }

    public static void LogUtcTimestamp(DateTime time)
    {
        SaveSetting(time.ToString(StringTable.GetText2(11661)), StringTable.GetText2(11670));
    }

    /// <summary>
    /// Counts the rows for the key, then updates or inserts the value along with the current local
    /// time. Busy errors are retried twice after 500 ms each; on the third Busy the error is
    /// reported and the method returns without throwing. Other SQLite errors propagate to the
    /// caller.
    /// </summary>
    private static void SaveSetting(string value, string key)
    {
        int attempt = 0, maxAttempts = 3;
        while (attempt++ < maxAttempts)
        {
            try
            {
                // Runs again on every attempt, each time on its own connection.
                EnsureSettingsTable();
                using (SQLiteConnection connection = new SQLiteConnection(LocalConnectionString))
                {
                    connection.Open();
                    int count = 0;
                    using (SQLiteCommand countCommand = new SQLiteCommand(StringTable.GetText2(11682), connection))
                    {
                        countCommand.Parameters.AddWithValue(StringTable.GetText2(11748), key);
                        count = Convert.ToInt32(countCommand.ExecuteScalar());
                    }
                    if (count > 0)
                    {
                        using (SQLiteCommand updateCommand = new SQLiteCommand(StringTable.GetText2(11757), connection))
                        {
                            updateCommand.Parameters.AddWithValue(StringTable.GetText2(11748), key);
                            updateCommand.Parameters.AddWithValue(StringTable.GetText2(11858), value);
                            updateCommand.Parameters.AddWithValue(StringTable.GetText2(11865), DateTime.Now.ToString(StringTable.GetText2(11661)));
                            updateCommand.ExecuteNonQuery();
                        }
                    }
                    else
                    {
                        using (SQLiteCommand insertCommand = new SQLiteCommand(StringTable.GetText2(11878), connection))
                        {
                            insertCommand.Parameters.AddWithValue(StringTable.GetText2(11748), key);
                            insertCommand.Parameters.AddWithValue(StringTable.GetText2(11858), value);
                            insertCommand.Parameters.AddWithValue(StringTable.GetText2(11865), DateTime.Now.ToString(StringTable.GetText2(11661)));
                            insertCommand.ExecuteNonQuery();
                        }
                    }
                }
                break;
            }
            catch (SQLiteException ex)
            {
                if (ex.ResultCode == SQLiteErrorCode.Busy)
                {
                    if (attempt < maxAttempts)
                        System.Threading.Thread.Sleep(500);
                    else
                        ErrorReporter.Report(ex, StringTable.GetText2(11976));
                }
                else
                    throw;
            }
        }
    }

    /// <summary>
    /// Treats both forms of an absent scalar as empty: null for no row and DBNull for a NULL
    /// column.
    /// </summary>
    public static bool IsNullValue(object value)
    {
        return value == null || Convert.IsDBNull(value);
    }

    /// <summary>
    /// Convert.ToInt32 turns a null result into 0 but throws for DBNull, so a NULL value fails the
    /// RunSync that called this.
    /// </summary>
    public static int GetSchemaVersion(string connectionString)
    {
        using (SQLiteConnection connection = new SQLiteConnection(connectionString))
        {
            connection.Open();
            using (SQLiteCommand command = new SQLiteCommand(StringTable.GetText2(12010), connection))
            {
                return Convert.ToInt32(command.ExecuteScalar());
            }
        }
    }

    /// <summary>
    /// Executes one fixed string-table statement on its own connection. Callers invoke it before
    /// every read or write of settings.
    /// </summary>
    private static void EnsureSettingsTable()
    {
        using (SQLiteConnection connection = new SQLiteConnection(LocalConnectionString))
        {
            connection.Open();
            using (SQLiteCommand command = connection.CreateCommand())
            {
                command.CommandText = StringTable.GetText2(12030);
                command.ExecuteNonQuery();
            }

            connection.Close();
        }
    }

    /// <summary>
    /// Runs one fixed string-table statement on its own connection, once per RunSync, before the
    /// checksums are read.
    /// </summary>
    private static void EnsureChecksumTable()
    {
        using (SQLiteConnection connection = new SQLiteConnection(LocalConnectionString))
        {
            connection.Open();
            using (SQLiteCommand command = connection.CreateCommand())
            {
                command.CommandText = StringTable.GetText2(12120);
                command.ExecuteNonQuery();
            }

            connection.Close();
        }
    }

    /// <summary>
    /// A null Bytes array would throw here and abort the filtering in RunSync.
    /// </summary>
    private static bool HasData(HxDBSync.HxDataSyncService.GetTableDataOutput output)
    {
        return output.Bytes.Length > 0;
    }

    /// <summary>
    /// Supplies the sort key for RunSync's ordered query.
    /// </summary>
    private static string GetTableName(HxDBSync.HxDataSyncService.GetTableDataOutput output)
    {
        return output.TableName;
    }
}
