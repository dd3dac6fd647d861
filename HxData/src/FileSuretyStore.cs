using System.IO;
using System.Security.AccessControl;

public class FileSuretyStore : SuretyStoreBase
{
    private string _path;
    public FileSuretyStore()
    {
        this._path = null;
    }
    public FileSuretyStore(string path)
    {
        this._path = path;
    }
    static FileSuretyStore()
    {
        CachedAssemblyResolver.RegisterResolver();
    }
    public string FilePath
    {
        get
        {
            return this._path;
        }
        set
        {
            this._path = value;
        }
    }
    protected override void OnPersistSurety(string surety)
    {
        // With FilePath unset, write and read both use BuildFileName, so they resolve the same
        // file.
        string path = this.FilePath ?? this.BuildFileName();
        // FileMode.Create overwrites any existing file, so only the latest surety is kept.
        using (FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write))
        {
            this.WriteSurety(fs, surety);
            fs.Close();
        }
        // Runs after the stream is disposed, so a failed access-rule update still leaves the
        // written file.
        try
        {
            var data = File.GetAccessControl(path);
            data.AddAccessRule(new FileSystemAccessRule("Everyone", FileSystemRights.FullControl, AccessControlType.Allow));
            File.SetAccessControl(path, data);
        }
        catch
        {
        }
    }
    protected override string OnRestoreSurety()
    {
        string path = this.FilePath ?? this.BuildFileName();
        // A missing file yields null rather than an exception.
        if (!File.Exists(path))
        {
            return null;
        }
        string value;
        using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read))
        {
            value = this.ReadSurety(fs);
            fs.Close();
        }
        return value;
    }
}
