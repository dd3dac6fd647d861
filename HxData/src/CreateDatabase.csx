// Build step (mono's csharp, run in the output folder): makes the database file the program opens at
// start from the shipped schema, under the file name and password the program's string table gives
// MainForm2.GetDatabasePath (ids 13218 and 13237), so it lies where the program looks for it.
var dir = System.IO.Directory.GetCurrentDirectory();
var table = System.Reflection.Assembly.LoadFrom(System.IO.Path.Combine(dir, "HxData.exe")).GetType("StringTable");
System.Func<int, string> text = id => (string)table.GetMethod("GetText2").Invoke(null, new object[] { id });
var builder = new System.Data.SQLite.SQLiteConnectionStringBuilder();
builder.DataSource = System.IO.Path.Combine(dir, text(13218));
builder.UseUTF16Encoding = true;
builder.Password = text(13237);
if (System.IO.File.Exists(builder.DataSource)) System.IO.File.Delete(builder.DataSource);
using (var cn = new System.Data.SQLite.SQLiteConnection(builder.ToString())) { cn.Open(); using (var cmd = cn.CreateCommand()) { cmd.CommandText = System.IO.File.ReadAllText(System.IO.Path.Combine(dir, "HxData.schema.sql")); cmd.ExecuteNonQuery(); } }
