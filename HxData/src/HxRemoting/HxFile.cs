/*
 * Describes a file on disk by its name, last write time and assembly version, and scans one
 * directory for such files. GetVersionFiles runs GetFiles once for each of two extension patterns
 * taken from resources, and both runs append to the same list, so the first pattern's matches come
 * first. Equality compares only the file name, ignoring case, and Clone copies name, state, date
 * and version but leaves Base64 empty.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace HxRemoting
{
    /// <summary>
    /// Binary serialization stores all five fields, Base64 content included.
    /// </summary>
    [Serializable]
    public class HxFile
    {
        private Version version;
        private DateTime dateModified;
        private string fileName;
        private FileState fileState;
        private string base64;

        public HxFile(string fileName)
        {
            this.fileName = fileName;
            // The parameterless Version is 0.0; it stays that way for any file whose assembly name
            // cannot be read.
            version = new Version();
            // DateTime.MinValue remains until GetFiles or a caller sets a real date.
            dateModified = DateTime.MinValue;
            base64 = String.Empty;
            fileState = FileState.None;
        }

        public string Base64
        {
            get { return base64; }
            set { base64 = value; }
        }

        public string FileName
        {
            get { return fileName; }
        }

        public FileState FileState
        {
            get { return fileState; }
            set { fileState = value; }
        }

        public Version Version
        {
            get { return version; }
            set { version = value; }
        }

        public DateTime DateModified
        {
            get { return dateModified; }
            set { dateModified = value; }
        }

        /// <summary>
        /// Base64 is not copied, so the clone starts with an empty string; the Version instance is
        /// shared with the original.
        /// </summary>
        public HxFile Clone()
        {
            HxFile file = new HxFile(fileName);
            file.FileState = this.FileState;
            file.DateModified = DateModified;
            file.Version = Version;
            return file;
        }

        public override string ToString()
        {
            return fileName;
        }

        public override bool Equals(object obj)
        {
            // Only the name decides equality, so "A.DLL" equals "a.dll" even when date or version
            // differ.
            return obj is HxFile && (obj as HxFile).fileName.Equals(fileName, StringComparison.InvariantCultureIgnoreCase);
        }

        public static List<HxFile> GetVersionFiles(string dir)
        {
            List<HxFile> result = new List<HxFile>();
            // These resource strings are used as Directory.GetFiles search patterns.
            GetFiles(dir, result, global::MelnoNia.Properties.Resources.HxFileDllExt);
            GetFiles(dir, result, global::MelnoNia.Properties.Resources.HxFileOcxExt);
            return result;
        }

        private static void GetFiles(string dir, List<HxFile> hxFiles, string fileExt)
        {
            HxFile file;
            // Subfolders are not searched.
            string[] fileList = Directory.GetFiles(dir, fileExt, SearchOption.TopDirectoryOnly);
            foreach (string fullFileName in fileList)
            {
                // Only the bare name is kept; the directory is needed again to reach the file.
                file = new HxFile(System.IO.Path.GetFileName(fullFileName));
                file.DateModified = File.GetLastWriteTime(fullFileName);
                try
                {
                    // GetAssemblyName throws for files that are not managed assemblies; the empty
                    // catch keeps the 0.0 version and the file is still added.
                    AssemblyName assmName = AssemblyName.GetAssemblyName(fullFileName);
                    file.Version = assmName.Version;
                }
                catch { }
                hxFiles.Add(file);
            }
        }
    }
}
