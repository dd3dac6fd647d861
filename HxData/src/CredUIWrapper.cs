/*
 * Declares platform-invoke entry points for the Windows credential prompt and confirmation calls
 * in credui, and for the gdi32 DeleteObject call. It also declares the structure, result codes and
 * flag values those calls take or return. Both classes have private constructors and only static
 * members, so callers use them without creating instances.
 */
#pragma warning disable 1591

using System;
using System.Runtime.InteropServices;
using System.Text;

internal sealed class CredentialUi
{
    /// <summary>
    /// PromptForCredentials fills caller-supplied StringBuilder buffers, and each is bounded by its
    /// matching max count argument; these constants give 100 characters per field.
    /// </summary>
    public const int MaxUserNameLength = 100;
    public const int MaxPasswordLength = 100;
    public const int MaxDomainLength = 100;
    public const int MaxCaptionLength = 100;
    public const int MaxMessageLength = 100;
    public const int MaxTargetLength = 100;

    /// <summary>
    /// The W entry point with CharSet.Unicode marshals strings as UTF-16, and iSave is passed by
    /// reference so the dialog can report the save choice back.
    /// </summary>
    [DllImport("credui", EntryPoint = "CredUIPromptForCredentialsW", CharSet = CharSet.Unicode)]
    public static extern CredUiResult PromptForCredentials(ref CredUiInfo creditUR, string targetName, IntPtr reserved1, int iError, StringBuilder userName, int maxUserName, StringBuilder password, int maxPassword, ref int iSave, CredUiFlags flags);

    [DllImport("credui", EntryPoint = "CredUIConfirmCredentialsW", CharSet = CharSet.Unicode)]
    public static extern CredUiResult ConfirmCredentials(string targetName, bool confirm);

    private CredentialUi()
    {
    }

    /// <summary>
    /// Field order mirrors the native layout, and Size must hold the marshaled size of this struct
    /// before the call.
    /// </summary>
    public struct CredUiInfo
    {
        public int Size;

        public IntPtr OwnerHandle;

        [MarshalAs(UnmanagedType.LPWStr)] public string CaptionText;

        [MarshalAs(UnmanagedType.LPWStr)] public string MessageText;

        public IntPtr BannerHandle;
    }

    /// <summary>
    /// Success is zero; the other members carry the numeric codes the native calls return.
    /// </summary>
    public enum CredUiResult
    {
        Success = 0,
        Code87 = 87,
        Code122 = 122,
        Code1004 = 1004,
        Code1168 = 1168,
        Code1223 = 1223,
        Code1312 = 1312,
        Code1315 = 1315
    }

    /// <summary>
    /// The Flags member describes the behavior of the dialog box. Flags are optional.
    /// </summary>
    [
    Flags
    ]
    public enum CredUiFlags
    {
        /// <summary>
        /// Each member is a single bit, so members combine with bitwise OR; for example Flag2 |
        /// Flag64 gives 0x42.
        /// </summary>
        Flag1 = 0x1,

        Flag2 = 0x2,

        Flag4 = 0x4,

        Flag8 = 0x8,

        Flag16 = 0x10,

        Flag64 = 0x40,

        Flag128 = 0x80,

        Flag256 = 0x100,

        Flag512 = 0x200,

        Flag1024 = 0x400,

        Flag2048 = 0x800,

        Flag4096 = 0x1000,

        Flag16384 = 0x4000,

        Flag131072 = 0x20000,

        Flag262144 = 0x40000,

        Flag524288 = 0x80000,

        Flag1048576 = 0x100000,
    }
}

/// <summary>
/// This class is the wrapper to unmanaged win32 code gdi32.dll that was not available elsewhere.
/// </summary>
internal sealed class GdiNative
{
    /// <summary>
    /// DLL Import statement.
    /// </summary>
    /// <param name="hObject">Object to delete.</param>
    /// <returns>Returns true if succesful, false otherwise.</returns>
    [DllImport("gdi32.dll", EntryPoint = "DeleteObject")]
    public static extern bool DeleteObject(IntPtr hObject);

    private GdiNative()
    {
    }
}
