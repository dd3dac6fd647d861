/*
 * Drives a COM object model through reflection alone. LoadAssembly picks the first loadable
 * assembly name, and RegisterComAssembly uses the assembly in ComAssembly to open a source file
 * and save it under a target name. All type names, member names and log lines come from
 * StringTable ids. Failures inside the automation steps are logged and emailed, not thrown, and
 * the source is then moved or copied to a fallback path returned through the ref parameter.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;

internal static class AssemblyLoader
{
    private static string[] _assemblyNames;
    internal static Assembly ComAssembly;
    /// <summary>
    /// Compared against 12 to choose the save-format argument.
    /// </summary>
    private static double _version;
    private static string _defaultExtension;

    public static string DefaultExtension
    {
        get
        {
            return _defaultExtension;
        }

        private set
        {
            _defaultExtension = value;
        }
    }

    /// <summary>
    /// Tries names in array order and returns the first assembly that loads. It returns null when
    /// every name fails or the array is empty.
    /// </summary>
    internal static Assembly LoadAssembly()
    {
        Assembly assy = null;
        int tryCt = 0;
        string[] assemblyNames = _assemblyNames;

        while (tryCt < assemblyNames.Length)
        {
            try
            {
                assy = Assembly.Load(assemblyNames[tryCt]);
                break;
            }
            catch
            {
                assy = null;
            }

            tryCt++;
        }

        return assy;
    }

    /// <summary>
    /// keepOpen decides whether the document and application stay running. On failure, targetName
    /// is overwritten with the fallback path that the source was moved to.
    /// </summary>
    public static void RegisterComAssembly(string sourceName, ref string targetName, bool keepOpen)
    {
        Type appType = ComAssembly.GetType(StringTable.Get(100394), false);
        Type documentsType = ComAssembly.GetType(StringTable.Get(100462), false);
        Type documentType = ComAssembly.GetType(StringTable.Get(100502), false);
        object app = ComAssembly.CreateInstance(appType.FullName);
        bool renamed = false;
        bool succeeded = false;

        // A source with this suffix is first moved to a random name with another suffix in the
        // same folder. This runs before the try, so a failing move throws straight to the caller.
        if (sourceName.EndsWith(StringTable.Get(35436)))
        {
            renamed = true;
            string tempName = string.Concat(Path.GetRandomFileName(), StringTable.Get(14237));
            tempName = Path.Combine(Directory.GetParent(sourceName).FullName, tempName);
            File.Move(sourceName, tempName);
            sourceName = tempName;
        }

        object fileName = sourceName;
        object falseValue = false;
        object trueValue = true;
        object missing = Type.Missing;
        StringBuilder log = new StringBuilder();

        try
        {
            try
            {
                log.AppendLine(StringTable.Get(14544));

                PropertyInfo appProperty = appType.GetProperty(StringTable.Get(100441));
                appProperty.SetValue(app, trueValue, null);
                log.AppendLine(StringTable.Get(100546));

                PropertyInfo documentsProperty = appType.GetProperty(StringTable.Get(100568), BindingFlags.Instance | BindingFlags.Public);
                object documents = documentsProperty.GetValue(app, null);
                MethodInfo openMethod = documentsType.GetMethod(StringTable.Get(16134));
                log.AppendLine(StringTable.Get(100578));

                // Sixteen positional arguments are passed: the file name, false in the third slot
                // and true in the twelfth, with Type.Missing everywhere else.
                object document = openMethod.Invoke(documents, new object[] { fileName, missing, falseValue, missing, missing, missing, missing, missing, missing, missing, missing, trueValue, missing, missing, missing, missing });
                log.AppendLine(StringTable.Get(100600));

                // A _version of 11.5 passes 0; a _version of 12 or more passes 16.
                object format = _version >= 12d ? 16 : 0;
                fileName = targetName;
                log.AppendLine(StringTable.Get(100621));

                MethodInfo saveMethod = documentType.GetMethod(StringTable.Get(100638));
                saveMethod.Invoke(document, new object[] { fileName, format, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing });
                log.AppendLine(StringTable.Get(100645));

                // When kept open, a parameterless method of the same name is invoked on the
                // document and then on the application, instead of closing.
                if (keepOpen)
                {
                    log.AppendLine(StringTable.Get(100661));
                    MethodInfo documentMethod = documentType.GetMethod(StringTable.Get(100674));
                    documentMethod.Invoke(document, null);
                    MethodInfo appMethod = appType.GetMethod(StringTable.Get(100674));
                    appMethod.Invoke(app, null);
                    log.AppendLine(StringTable.Get(100683));
                }
                else
                {
                    MethodInfo closeMethod = documentType.GetMethod(StringTable.Get(57741));
                    closeMethod.Invoke(document, new object[] { missing, missing, missing });
                    log.AppendLine(StringTable.Get(100696));
                }

                succeeded = true;
            }
            catch (Exception ex)
            {
                // Nothing is rethrown. The log so far, which shows how far the steps got, is
                // emailed along with the current user name.
                ErrorReporter.AppendExceptionDetails(ex, log);
                ErrorReporter.SendErrorEmail(string.Concat(StringTable.Get(14644), CredentialStore.SharedInstance.UserName), log.ToString());
            }
        }
        finally
        {
            // The application is quit only when it is not kept open, but its COM reference is
            // released and finalizers are run in every case.
            if (!keepOpen)
            {
                MethodInfo quitMethod = appType.GetMethod(StringTable.Get(100457));
                quitMethod.Invoke(app, new object[] { falseValue, missing, missing });
            }

            Marshal.ReleaseComObject(app);
            GC.Collect();
            GC.WaitForPendingFinalizers();

            if (!succeeded)
            {
                // Example: targetName C:\out\report.x becomes report plus the 14237 suffix inside
                // the source's folder, and the caller sees this path.
                string fallbackName = string.Concat(Path.GetFileNameWithoutExtension(targetName), StringTable.Get(14237));
                fallbackName = Path.Combine(Directory.GetParent(sourceName).FullName, fallbackName);
                targetName = fallbackName;

                try
                {
                    File.Move(sourceName, targetName);
                }
                catch
                {
                    // A failed move falls back to copying, which leaves the source in place.
                    File.Copy(sourceName, targetName);
                }
            }
            else if (renamed)
            {
                // The temporary file made by the earlier move is removed after a successful save.
                File.Delete(sourceName);
            }
        }
    }
}
