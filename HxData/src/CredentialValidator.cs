using System;
using System.Runtime.InteropServices;

/// <summary>
/// The sign-in of the main window: a user name and password are valid locally when they log on
/// to this machine's Windows account (LogonUser). Where there is no Windows logon, nothing is
/// valid locally and the sign-in service decides.
/// </summary>
internal sealed class CredentialValidator : LoginPromptBase
{
    private const int LOGON32_LOGON_NETWORK = 3;
    private const int LOGON32_PROVIDER_DEFAULT = 0;

    [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
    private static extern bool LogonUser(string userName, string domain, string password, int logonType, int logonProvider, out IntPtr token);

    [DllImport("kernel32.dll")]
    private static extern bool CloseHandle(IntPtr handle);

    public static bool IsValid(string userName, string password)
    {
        if (string.IsNullOrEmpty(userName) || password == null)
            return false;
        try
        {
            IntPtr token;
            if (!LogonUser(userName, Environment.UserDomainName, password, LOGON32_LOGON_NETWORK, LOGON32_PROVIDER_DEFAULT, out token))
                return false;
            CloseHandle(token);
            return true;
        }
        catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
        {
            return false;
        }
    }

    protected override bool ValidUser(string userName, string password)
    {
        return IsValid(userName, password);
    }

    /// <summary>
    /// A prompt is needed when no user name is known yet.
    /// </summary>
    public override bool CheckUserName(string userName)
    {
        return string.IsNullOrEmpty(userName);
    }
}
