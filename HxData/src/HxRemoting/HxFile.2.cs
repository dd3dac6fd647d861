/*
 * Describes one file by name, version, last-write time, state and Base64 content, and scans a
 * directory for such files. GetVersionFiles runs GetFiles once for each of two search patterns
 * taken from StringTable and gathers both results into one list. GetFiles reads each file's
 * assembly version where it can. Equality compares only file names, ignoring case.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace HxRemoting
{
    [Serializable]
    public class HxFile
    {
        private Version version;
        private DateTime dateModified;
        private string fileName;
        private FileState fileState;
        private string base64;

        /// <summary>
        /// All other fields start empty: Version 0.0, DateTime.MinValue, FileState.None and an
        /// empty Base64 string.
        /// </summary>
        public HxFile(string fileName)
        {
            this.fileName = fileName;
            this.version = new Version();
            this.dateModified = DateTime.MinValue;
            this.fileState = FileState.None;
            this.base64 = string.Empty;
        }

        public string Base64
        {
            get { return this.base64; }
            set { this.base64 = value; }
        }

        public string FileName
        {
            get { return this.fileName; }
        }

        public FileState FileState
        {
            get { return this.fileState; }
            set { this.fileState = value; }
        }

        public Version Version
        {
            get { return this.version; }
            set { this.version = value; }
        }

        public DateTime DateModified
        {
            get { return this.dateModified; }
            set { this.dateModified = value; }
        }

        /// <summary>
        /// Copies name, version, date and state but not Base64, so the copy's Base64 is the empty
        /// string set by the constructor.
        /// </summary>
        public HxFile Clone()
        {
            HxFile copy = new HxFile(this.fileName);
            copy.Version = this.Version;
            copy.DateModified = this.DateModified;
            copy.FileState = this.FileState;
            return copy;
        }

        public override string ToString()
        {
            return this.fileName;
        }

        /// <summary>
        /// Two instances with the same name in different letter case, such as "A.dll" and "a.DLL",
        /// are equal even if their versions differ.
        /// </summary>
        public override bool Equals(object obj)
        {
            HxFile other = obj as HxFile;
            return other != null && other.fileName.Equals(this.fileName, StringComparison.InvariantCultureIgnoreCase);
        }

        public static List<HxFile> GetVersionFiles(string dir)
        {
            List<HxFile> files = new List<HxFile>();
            // Results from both patterns go into one list in call order, with no duplicate check
            // between them.
            GetFiles(dir, files, StringTable.GetText2(92968));
            GetFiles(dir, files, StringTable.GetText2(92974));
            return files;
        }

        private static void GetFiles(string dir, List<HxFile> hxFiles, string fileExt)
        {
            // Only the given directory is searched, not its subdirectories.
            foreach (string path in Directory.GetFiles(dir, fileExt, SearchOption.TopDirectoryOnly))
            {
                HxFile file = new HxFile(Path.GetFileName(path));
                file.DateModified = File.GetLastWriteTime(path);
                try
                {
                    // GetAssemblyName throws for files that are not readable assemblies; the empty
                    // catch keeps the 0.0 default Version, and the file is still added.
                    AssemblyName assemblyName = AssemblyName.GetAssemblyName(path);
                    file.Version = assemblyName.Version;
                }
                catch
                {
                }
                hxFiles.Add(file);
            }
        }
    }
}
