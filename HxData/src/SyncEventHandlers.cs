/// <summary>Raised with each line the database sync logs.</summary>
public delegate void LogEventHandler(object sender, System.EventArgs e);

/// <summary>Raised with the database sync's progress (a record count or a percentage; -1 while waiting).</summary>
public delegate void ProgressEventHandler(int progress);
