using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text;

using Microsoft.VisualBasic.Devices;

using EmailService = Common.EmailService.EmailService;
using Exception = System.Exception;


public class AppException : Exception
{
    // Default...
    public AppException() { }

    // Given error message...
    public AppException(string message)
        : base(message) { }

    // Given the error and an inner error...
    public AppException(string message, Exception exception)
        : base(message, exception) { }
}


public static class ErrorReporter
{
    private static String contactAddress;

    static ErrorReporter()
    {
        // Replace the default callback with our own
        ServicePointManager.CertificatePolicy = new AcceptAllCertificatePolicy();

        // Replace the certificate validation callback with our own so that the auth via cert will succeed.
        ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(AcceptAllCertificatePolicy.AcceptAnyCertificate);
    }

    // Application Information
    public static String ContactAddress
    {
        get { return contactAddress; }
        set { contactAddress = value; }
    }

    /// <summary>
    /// The service endpoint the program talks to; reported with the system status.
    /// </summary>
    public static String EndpointName
    {
        get { return contactAddress; }
        set { contactAddress = value; }
    }

    public static void Report(Exception exception, string subject)
    {
        ReportExceptionWithSubject(exception, subject);
    }

    public static void Report(Exception exception, string subject, string credentials)
    {
        ReportException(exception, subject, credentials);
    }

    public static void Report(Exception exception, StringBuilder text)
    {
        AppendExceptionDetails(exception, text);
    }

    public static void Report(string message, string subject)
    {
        SendErrorEmail(subject, message);
    }

    public static void Report(string message, string subject, string credentials)
    {
        SendDetailedError(subject, message, credentials);
    }

    /// <summary>
    /// Reports the exception under the given subject; the caller goes on (or rethrows).
    /// </summary>
    public static void Show(Exception exception, string subject)
    {
        ReportExceptionWithSubject(exception, subject);
    }

    /// <summary>
    /// Writes the message and the exception's details to the trace log; nothing is sent.
    /// </summary>
    public static void WriteException(Exception exception, string message)
    {
        StringBuilder text = new StringBuilder(message);
        text.AppendLine();
        AppendExceptionDetails(exception, text);
        Trace.TraceError(text.ToString());
    }

    public static void WriteError(Exception exception, string message)
    {
        WriteException(exception, message);
    }

    /// <summary>
    /// Used to email a message from the client pointing out a problem or error
    /// </summary>
    /// <param name="subject">Subject of the email</param>
    /// <param name="message">Message text</param>
    public static void SendErrorEmail(string subject, string message)
    {
        // Using a DIFFERENT service...
        using (EmailService service = new EmailService())
            service.SendErrorMessageAsync(BuildSystemReport(subject), message, Guid.NewGuid());
    }

    /// <summary>
    /// Used to email a message from the client pointing out a problem or error
    /// </summary>
    /// <param name="subject">Subject of the email</param>
    /// <param name="message">Message text</param>
    /// <param name="credentials">Credentials to append to the message</param>
    public static void SendDetailedError(string subject, string message, string credentials)
    {
        // If credentials aren't provided.
        string text = String.IsNullOrEmpty(credentials) ? message : String.Format("{0}\n\n{1}", message, credentials);

        SendErrorEmail(subject, text);
    }

    /// <summary>
    /// Used to email a message from the client pointing out a problem or error
    /// </summary>
    /// <param name="subject">Subject of the email</param>
    /// <param name="exception">Exception information</param>
    /// <param name="credentials">Credentials to append to the message</param>
    public static void ReportException(Exception exception, string subject, string credentials)
    {
        // Get the client machine status
        StringBuilder message = new StringBuilder();

        // Add the data...
        AppendExceptionDetails(exception, message);

        // Send it...
        SendDetailedError(subject, message.ToString(), credentials);
    }

    /// <summary>
    /// Used to email a message from the client pointing out a problem or error
    /// </summary>
    /// <param name="exception">Exception information</param>
    /// <param name="subject">Subject of the email</param>
    public static void ReportExceptionWithSubject(Exception exception, string subject)
    {
        // Log this in the server for safekeeping
        ReportException(exception, subject, CredentialStore.SharedInstance.UserName);
    }

    /// <summary>
    /// Used to obtain a description of the exception
    /// </summary>
    /// <param name="exception">Exception to add to the text message</param>
    /// <param name="text">text to send to the system admin</param>
    public static void AppendExceptionDetails(Exception exception, StringBuilder text)
    {
        // Add first bit...
        text.AppendLine(String.Format(StringTable.tne(2367), exception.Message));

        text.AppendLine();

        text.AppendLine(String.Format(StringTable.tne(2380), exception.Source));

        text.AppendLine();

        // Try it (silly) and catch silliness
        try
        {
            if (exception.TargetSite != null)
            {
                text.AppendLine(String.Format(StringTable.tne(2392), exception.TargetSite.ToString()));

                text.AppendLine();
            }
        }
        catch { }

        // Finish it off...
        text.AppendLine(String.Format(StringTable.tne(2404), exception.StackTrace));

        text.AppendLine();

        // If there IS one...
        if (exception.InnerException != null)
        {

            text.AppendLine();

            text.AppendLine(StringTable.tne(2421));

            text.AppendLine();

            // Add the inner exception
            AppendExceptionDetails(exception.InnerException, text);
        }
    }

    /// <summary>
    /// Used to provide status information about the client machine
    /// </summary>
    /// <param name="text">start of the text message</param>
    public static string BuildSystemReport( string text ) 
    {
        // Add some bits
        StringBuilder status = new StringBuilder(text);

        // Put it together...
        ComputerInfo ci = new ComputerInfo();

        status.AppendLine();

        // Add all kinds of stuff...
        status.AppendLine("System Status");

        status.AppendLine();

        if ( !String.IsNullOrEmpty( ContactAddress ))
            status.AppendLine(string.Concat( "Product Version: ", ContactAddress));

        status.AppendLine(string.Concat( "Common Language Runtime Version: ", Environment.Version ));

        status.AppendLine( "Operating System: " + ci.OSPlatform.Trim() + " - " + ( CredentialHelpers.Is64BitProcess ? "64 Bit " : "32 Bit "));

        status.AppendLine(StringTable.tne(2571) + ci.OSVersion);

        status.AppendLine(string.Concat(StringTable.tne(2584), ToMegabytes(ci.AvailablePhysicalMemory)));

        status.AppendLine(string.Concat(StringTable.tne(2616), ToMegabytes(ci.AvailableVirtualMemory)));

        status.AppendLine(string.Concat(StringTable.tne(2647), ToMegabytes(ci.TotalPhysicalMemory)));

        status.AppendLine(string.Concat(StringTable.tne(2675), ToMegabytes(ci.TotalVirtualMemory)));

        try
        {
            // DISK drive, too...
            DriveInfo d = new DriveInfo( Directory.GetDirectoryRoot( Directory.GetCurrentDirectory() ));

            status.AppendLine("Disk Space (MB): " + ToMegabytes(d.AvailableFreeSpace));

            // Determine the current runtime
            DateTime limit = Process.GetCurrentProcess().StartTime;

            TimeSpan span = DateTime.Now - limit;

            status.AppendLine("Runtime: " + span);
        }
        catch 
        { }

        return status.ToString();
    }

    private static ulong ToMegabytes(ulong unit64)
    {
        // Convert and return
        return unit64 / 1048576;
    }

    private static long ToMegabytes(long number)
    {
        return number / 1048576;
    }
}
