/*
 * Uses a marker file in the per-user local application data folder as a lock. TryAcquire succeeds
 * only when the file is absent and keeps its stream open; Release closes that stream and deletes
 * the file.
 */
using System.Windows.Forms;
using System;
using System.IO;

public static class FileLock
{
    private static FileStream lockStream;

    /// <summary>
    /// Registers the resolver before any member of the class runs.
    /// </summary>
    static FileLock()
    {
        CachedAssemblyResolver.RegisterResolver();
    }

    public static string LockFilePath {
        get {
            string text = Application.LocalUserAppDataPath;
            // Creates the folder so the later File.Create does not fail on a missing directory.
            if (Directory.Exists(text) == false) {
                Directory.CreateDirectory(text);
            }
            string text2 = "HRZON.SBP";
            return Path.Combine(text, text2);
        }
    }

    public static bool TryAcquire()
    {
        bool exists = File.Exists(LockFilePath);
        // An existing file, whether held by another holder or left over, makes acquisition fail.
        if ((!exists)) {
            try {
                lockStream = File.Create(LockFilePath);
                return true;
            } catch (Exception) {
                lockStream = null;
                return false;
            }
        } else {
            lockStream = null;
        }

        return false;
    }

    public static void Release()
    {
        if ((lockStream != null)) {
            try {
                lockStream.Close();
                lockStream.Dispose();
                lockStream = null;
            }
            catch
            {
            }

        }
        // The file is deleted whether or not a stream was held, and errors are ignored.
        try {
            File.Delete(LockFilePath);
        } catch {
        }
    }
}
