/*
 * Holds a list-box wrapper for recall versions and the runtime half of FileWatchDialog. The
 * constructor points a FileSystemWatcher at the selected version file. A deletion posts a close to
 * the UI context. The close button sets FileDeleted and then closes.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using IxdeTec;
using Common;
using HxData;
using CustomForms;

/// <summary>
///  Object we use to bind to a list box. 
/// </summary>
internal sealed class RecallVersionHolder
{ 
    private RecallVersion _selectedVersion;

    public RecallVersionHolder( RecallVersion selectedVersion )
    {
        Version = selectedVersion;
    }

    public RecallVersion Version
    {
        get
        {
            return _selectedVersion;
        }

        set
        {
            _selectedVersion = value;
        }
    }

    public override string ToString()
    {
        // The list box shows the name that ReportHelpers.ToDisplayName gives for the wrapped
        // version.
        return ReportHelpers.ToDisplayName(Version);
    }

    public override int GetHashCode()
    {
        return Version.GetHashCode();
    }
}

/// <summary>
/// Dialog that stays open until the selected version file is deleted or the button is pressed. 
/// </summary>
public partial class FileWatchDialog : PersistStateForm
{
    public FileWatchDialog()
    {
        InitializeComponent();
        this.SaveLocation = false;
        this.SaveSize = false;
        FileSystemWatcher watcher = new FileSystemWatcher();
        // InitializeComponent leaves components null, so the container is created here; Dispose
        // then also disposes the watcher.
        components = new System.ComponentModel.Container();
        components.Add(watcher);
        FileDeleted = false;
        // FileSystemWatcher watches a directory, so the parent folder is used here and the filter
        // narrows it to the one file.
        watcher.Path = System.IO.Directory.GetParent(AccessControl2.SELECTED_VERSION_FILE).FullName;

        /* Watch the selected version file */
        watcher.Filter = System.IO.Path.GetFileName(AccessControl2.SELECTED_VERSION_FILE);

        watcher.Deleted += new FileSystemEventHandler(deleteHandler);
        /* Begin watching */
        watcher.EnableRaisingEvents = true;
    }

    public bool FileDeleted
    {
        get
        {
            return _exitByFileCreation;
        }

        set
        {
            _exitByFileCreation = value;
        }
    }

    private void closeButton_Click(Object sender, EventArgs e)
    {
        // Only the button sets the flag; a close caused by deletion leaves it false.
        this.FileDeleted = true;
        Close();
    }

    private void deleteHandler(Object sender, FileSystemEventArgs e)
    {
        // The watcher raises events off the UI thread, so closing is posted through UIContext
        // instead of being called here.
        UIContext.Post(new SendOrPostCallback(closeCallback), null);
    }

    private void closeCallback(object state)
    {
        // The dialog may already be closed and disposed when the posted callback runs.
        if (!IsDisposed)
            Close();
    }
}
