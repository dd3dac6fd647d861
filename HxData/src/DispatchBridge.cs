using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

/// <summary>
/// Runs the Launcher entry named by each key (Launcher.cs): the static constructor (\uE000), Main
/// (\uE001), the thread and domain exception handlers (\uE002, \uE003) and the part they share
/// (\uE004), ShowMessage (\uE005) and queued work (\uE006). It decodes nothing.
/// </summary>
internal static partial class DispatchBridge
{
    private const string DirectorySwitch = "/dir:";

    public static object tdq(string key, object[] args)
    {
        switch (key)
        {
            case "\uE000":
                // The protector's hooks have run; the launcher has nothing more to prepare.
                return null;
            case "\uE001":
                RunMain((string[])args[0]);
                return null;
            case "\uE002":
                Exception exception = ((ThreadExceptionEventArgs)args[1]).Exception;
                if (exception is ThreadAbortException)
                {
                    // The splash thread is aborted to close the splash (MainForm2's constructor):
                    // its message loop ends here, closing the splash.
                    Application.ExitThread();
                    return null;
                }
                HandleShared(exception, false);
                return null;
            case "\uE003":
                UnhandledExceptionEventArgs u = (UnhandledExceptionEventArgs)args[1];
                HandleShared(u.ExceptionObject as Exception, u.IsTerminating);
                return null;
            case "\uE004":
                HandleShared((Exception)args[0], (bool)args[1]);
                return null;
            case "\uE005":
                MessageBox.Show((string)args[0]);
                return null;
            case "\uE006":
                // A queued work item is run on the pool thread that took it.
                WaitCallback work = args[0] as WaitCallback;
                if (work != null)
                {
                    work(null);
                }
                return null;
        }
        throw new ArgumentException("Unknown launcher entry", "key");
    }

    /// <summary>
    /// Sets the launcher's exception handlers and runs the main window. "/dir:path" makes path the
    /// working folder, where the program's data files are read from.
    /// </summary>
    private static void RunMain(string[] args)
    {
        foreach (string arg in args ?? new string[0])
        {
            if (arg.StartsWith(DirectorySwitch, StringComparison.OrdinalIgnoreCase))
            {
                Directory.SetCurrentDirectory(arg.Substring(DirectorySwitch.Length).Trim('"'));
            }
        }

        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);
        Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
        Application.ThreadException += (ThreadExceptionEventHandler)LauncherHandler(
            typeof(ThreadExceptionEventHandler), typeof(object), typeof(ThreadExceptionEventArgs));
        AppDomain.CurrentDomain.UnhandledException += (UnhandledExceptionEventHandler)LauncherHandler(
            typeof(UnhandledExceptionEventHandler), typeof(object), typeof(UnhandledExceptionEventArgs));

        Application.Run(new MainForm2());
    }

    /// <summary>
    /// The launcher's own handler (HxHandleThreadException or HxHandleGeneralException) for the
    /// event, so the events come back here through their Launcher entries.
    /// </summary>
    private static Delegate LauncherHandler(Type handlerType, params Type[] parameters)
    {
        string name = parameters[1] == typeof(ThreadExceptionEventArgs) ? "HxHandleThreadException" : "HxHandleGeneralException";
        MethodInfo method = typeof(Launcher).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Static, null, parameters, null);
        return Delegate.CreateDelegate(handlerType, method);
    }

    /// <summary>
    /// Reports the exception, then shows it in the error window.
    /// </summary>
    private static void HandleShared(Exception e, bool isTerminating)
    {
        if (e == null || e is ThreadAbortException)
        {
            return;
        }
        try
        {
            ErrorReporter.Report(e, isTerminating ? "Unhandled exception (terminating)" : "Unhandled exception");
        }
        catch (Exception)
        {
        }
        using (CustomForms.ErrorForm form = new CustomForms.ErrorForm(e))
        {
            form.ShowDialog();
        }
    }
}
