/*
 * Runs an updater process with settings read from the machine registry, and unpacks zip packages
 * into a program folder. InstallUpdate reads a region and user name from HKLM\Software under a
 * subkey chosen by process bitness. It starts HxInstall.exe from the parent of the program folder
 * and returns its process id, or -1 after logging the exception to an error file. UnZip clears the
 * target folder through DeleteFiles, which keeps each top-level file's bytes and metadata in
 * memory so they can be restored if a delete fails. It then streams out each entry, picking .32 or
 * .64 variants with the same Is64Bit check used for the registry subkey.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

using ICSharpCode.SharpZipLib.GZip;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Core;
using Microsoft.Win32;
using System.Diagnostics;

namespace MelnoNia
{
    /// <summary>
    /// Remote object to listen for incoming connections from the HelioQuery client app.
    /// </summary>
    public class MelnoNia : MarshalByRefObject
    {
        #region Constants
        /// <summary>
        /// Subkey for 32 bit systems
        /// </summary>
        private const string SUBKEY32 = "HX_III";
        /// <summary>
        /// Subkey for 64 bit system
        /// </summary>
        private const string SUBKEY64 = @"Wow6432Node\HX_III";
        /// <summary>
        /// Subkey depending on system
        /// </summary>
        public static string SUBKEY
        {
            get
            {
                // Is64Bit tests the pointer size of the running process, so a 32-bit process on a
                // 64-bit OS reads the plain HX_III subkey rather than the Wow6432Node one.
                if (!Is64Bit)
                {
                    return SUBKEY32;
                }
                else
                {
                    return SUBKEY64;
                }
            }
        }
        /// <summary>
        /// The port to use to communicate between the HelioQuery client and this remoting object.
        /// </summary>
        public const int Port = 22014;
        #endregion
        /// <summary>
        /// Installs an update.
        /// </summary>
        /// <param name="install"></param>
        /// <returns></returns>
        public int InstallUpdate( Install install )
        {
            int retVal = 1;
            // The error file sits in the parent of the current directory, worked out before the
            // current directory is changed below. Deleting it first leaves only this call's error
            // in it. This line is outside the try, so a failure here reaches the caller.
            string errorFile = Path.Combine(Directory.GetParent(Directory.GetCurrentDirectory()).FullName, "MelnoNia.err");
            File.Delete(errorFile);

            try
            {
                // If either subkey is missing, OpenSubKey yields null and the GetValue call below
                // throws, which lands in the catch and returns -1.
                RegistryKey key = Registry.LocalMachine.OpenSubKey("Software").OpenSubKey(SUBKEY);

                string region = "/region:" + (key.GetValue("RegionInstalled")).ToString().Trim();
                string userName = (key.GetValue("Username")).ToString().Trim();

                // Set the current directory to the parent of the program location.
                string programsDir = Directory.GetParent(install.ProgramLocation).FullName;
                // This changes the current directory for the whole process, so the error file path
                // of the next call is computed from this new folder.
                Directory.SetCurrentDirectory(programsDir);

                DirectoryInfo dir = new DirectoryInfo(install.ProgramLocation);
                string startUpdateString = "HxInstall.exe";
                // Example: with ProgramLocation C:\Apps\HQ, programsDir is C:\Apps and dir.Name is
                // HQ, so only the folder name is passed as /program_location:"HQ" and the
                // installer resolves it against its working directory.
                string argument = string.Format("/install:\"{0}\" {1} /program_location:\"{2}\" /restart_service2", userName, region, dir.Name);
                ProcessStartInfo info = new ProcessStartInfo(startUpdateString, argument);
                info.WorkingDirectory = programsDir;
                // The process id of the started installer is returned at once; its exit code is
                // not awaited.
                retVal = Process.Start(info).Id;
            }
            catch (Exception ex)
            {
                StringBuilder errorMessage = new StringBuilder();
                BuildException(ex, errorMessage);
                WriteToLog(errorMessage.ToString(), errorFile);
                retVal = -1;
            }

            return retVal;
        }
        /// <summary>
        /// Returns false only when the old files could not be removed. A file not ending in ".zip"
        /// is opened but nothing is extracted, and the result is still true. Exceptions from
        /// opening or extracting reach the caller, after the old folder is already deleted.
        /// </summary>
        public bool UnZip(string zipFile, string location)
        {
            bool retVal = true;

            // Remove old files.
            if (Directory.Exists(location))
            {
                retVal = DeleteFiles(location);
            }

            if (retVal)
            {
                Directory.CreateDirectory(location);
                using (FileStream fs = new FileStream(zipFile, FileMode.Open))
                {
                    if (zipFile.EndsWith(".zip"))
                    {
                        UnZip(location, fs);
                    }
                }
            }

            return retVal;
        }
        private static void UnZip(string location, FileStream fs)
        {
            using (ZipInputStream s = new ZipInputStream(fs))
            {
                ZipEntry theEntry;
                while ((theEntry = s.GetNextEntry()) != null)
                {
                    string fileName = theEntry.Name;
                    bool gzip = false;

                    // Handle compressed files.
                    if (fileName.EndsWith(".gz"))
                    {
                        gzip = true;
                        // The ".gz" suffix is stripped before the bitness check, so
                        // "lib.dll.64.gz" becomes "lib.dll.64". A 32-bit process skips it, and a
                        // 64-bit one writes it as "lib.dll".
                        fileName = fileName.Remove(fileName.Length - 3, 3);
                    }

                    if (Is64Bit && fileName.EndsWith(".32"))
                        continue;
                    if (!Is64Bit && fileName.EndsWith(".64"))
                        continue;

                    if (fileName.EndsWith(".64") || fileName.EndsWith(".32"))
                    {
                        fileName = fileName.Remove(fileName.Length - 3, 3);
                    }
                        
                    string filePath = Path.Combine(location, fileName);

                    // Only write entries that resolve to a path inside the extraction folder.
                    if (!IsWithinDirectory(location, filePath))
                        continue;

                    // A folder entry only makes its folder; a file in a subfolder gets its folder.
                    Directory.CreateDirectory(Path.GetDirectoryName(filePath));
                    // Folder entries stop here, after their folder has been created.
                    if (theEntry.IsDirectory)
                        continue;

                    // Special handling for applications that modify themselves.
                    // Will get replaced on next update.
                    if (fileName.Equals("HxStart.exe") || fileName.Equals("HxInstall.exe"))
                    {
                        // These two files go next to the program folder rather than inside it,
                        // which is the working directory InstallUpdate starts HxInstall.exe from.
                        // The exact, case-sensitive match on the full entry name means copies in
                        // subfolders are not redirected.
                        filePath = Path.Combine(Directory.GetParent(location).FullName, fileName);
                    }

                    using (FileStream streamWriter = new FileStream(filePath, FileMode.Create))
                    {
                        byte[] data = new byte[4096];

                        if (gzip)
                        {
                            // IsStreamOwner is false so disposing the gzip wrapper leaves the zip
                            // stream open for the next GetNextEntry call.
                            using (GZipInputStream gzipStream = new GZipInputStream(s) { IsStreamOwner = false })
                            {
                                StreamUtils.Copy(gzipStream, streamWriter, data);
                            }
                        }
                        else
                        {
                            StreamUtils.Copy(s, streamWriter, data);
                        }
                    }
                    // The timestamp is set after the writer is closed, so closing the file does
                    // not overwrite the entry's time.
                    File.SetLastWriteTime(filePath, theEntry.DateTime);                 
                }
            }
        }
        /// <summary>
        /// The separator is appended so that a base of C:\App does not accept C:\AppX\file.
        /// GetFullPath resolves ".." segments before the case-insensitive prefix test.
        /// </summary>
        private static bool IsWithinDirectory(string baseDir, string path)
        {
            string fullBase = Path.GetFullPath(baseDir);
            if (!fullBase.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                fullBase += Path.DirectorySeparatorChar;
            }
            string fullPath = Path.GetFullPath(path);
            return fullPath.StartsWith(fullBase, StringComparison.OrdinalIgnoreCase);
        }
        /// <summary>
        /// Only files directly in the folder are backed up, each read fully into memory before it
        /// is deleted. Subfolders are removed by the recursive Directory.Delete without any backup,
        /// and an exception from that call reaches the caller.
        /// </summary>
        private static bool DeleteFiles(string location)
        {
            List<DeletedFile> deleted = new List<DeletedFile>();
            bool returnVal1 = true;
            bool returnVal2 = true;
            string[] nameList = Directory.GetFiles(location);

            foreach (string name in nameList)
            {
                DeletedFile delFile = new DeletedFile()
                {
                    FileName = name,
                    FileAttributes = File.GetAttributes(name),
                    Bytes = File.ReadAllBytes(name),
                    CreationTime = File.GetCreationTime(name),
                    LastWriteTime = File.GetLastWriteTime(name)
                };

                bool success = false;
                try
                {
                    File.Delete(name);
                    success = true;
                }
                catch
                {
                    returnVal1 = false;
                    // The loop stops at the first file that cannot be deleted, leaving later files
                    // untouched, so only those already deleted need restoring.
                    break;
                }

                if (success)
                {
                    deleted.Add(delFile);
                }
            }

            if (returnVal1)
            {
                Directory.Delete(location, true);
            }
            else
            {
                returnVal2 = false;

                // Unable to delete old files, go back to original state.
                foreach (DeletedFile delFile in deleted)
                {
                    delFile.ReCreate();
                }
            }

            return returnVal2;
        }
        /// <summary>
        /// The message, source, method and stack trace are appended, then the inner exceptions
        /// recursively, each after a separator line.
        /// </summary>
        private static void BuildException(Exception exception, StringBuilder fullMessage)
        {
            fullMessage.AppendLine(String.Format("Message: {0}", exception.Message));
            fullMessage.AppendLine();

            fullMessage.AppendLine(String.Format("Source: {0}", exception.Source));
            fullMessage.AppendLine();
            try
            {
                // A failure while reading the target method is ignored so the stack trace and
                // inner exceptions are still written.
                if (exception.TargetSite != null)
                {
                    fullMessage.AppendLine(String.Format("Method: {0}", exception.TargetSite.ToString()));
                    fullMessage.AppendLine();
                }
            }
            catch
            {
                // Nothing to do.
            }
            fullMessage.AppendLine(String.Format("Stack Trace: {0}", exception.StackTrace));
            fullMessage.AppendLine();

            if (exception.InnerException != null)
            {
                fullMessage.AppendLine();
                fullMessage.AppendLine("---------------INNER EXCEPTION---------------");
                fullMessage.AppendLine();

                BuildException(exception.InnerException, fullMessage);
            }
        }
        private static void WriteToLog(string text, string errFile)
        {
            // The text is appended; since InstallUpdate deletes the file first, the file holds one
            // call's error.
            File.AppendAllText(errFile, text);
            File.AppendAllText(errFile, Environment.NewLine);
        }
        private static bool Is64Bit
        {
            get
            {
                if (IntPtr.Size == 8)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
    }
    /// <summary>
    /// An in-memory snapshot of one deleted file, enough to write it back with its attributes and
    /// times.
    /// </summary>
    internal class DeletedFile
    {
        public string FileName { get; set; }
        public FileAttributes FileAttributes { get; set; }
        public byte[] Bytes { get; set; }
        public DateTime CreationTime { get; set; }
        public DateTime LastWriteTime { get; set; }

        public void ReCreate()
        {
            // The bytes are written first, because attributes such as read-only would block the
            // write. The times are set last, because writing updates the last write time.
            File.WriteAllBytes(FileName, Bytes);
            File.SetAttributes(FileName, FileAttributes);
            File.SetCreationTime(FileName, CreationTime);
            File.SetLastWriteTime(FileName, LastWriteTime);
        }
    }
    /// <summary>
    /// Serializable class to pass install information to the MelnoNia app.
    /// </summary>
    [Serializable]
    public class Install
    {
        /// <summary>
        /// Full path to the shared instance of HelioQuery
        /// </summary>
        public string ProgramLocation { get; set; }

        /// <summary>
        /// Required database version.
        /// </summary>
        public string DbVersionReq { get; set; }
    }
}
