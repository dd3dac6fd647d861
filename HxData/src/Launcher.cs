#region Using Directives

using System;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

#endregion

/// <summary>
/// Every entry point forwards to DispatchBridge.tdq with a key string and its arguments packed into
/// an object array.
/// </summary>
internal static class Launcher
{
	#region Fields

	private const string _mTesting = "/testing";
	private const string _mDirectory = "/dir:";
	private const string _mCheckUpdate = "/check_update";
	private const string _mRebootFile = "/require_reboot:";
	private const string _mRebootHxExe = "Hx.rbt";
	private const Int32 _mPipeTimeout = 4;
	private static ManualResetEvent _mStartupComplete;

	private static readonly string _mHxConnectionInvalid;
	private static WaitCallback _mWaitCallback;
	#endregion

	#region Win32

	/// <summary>
	/// Win32 MoveFileEx, declared here for moving or replacing files by path with the given flags.
	/// </summary>
	[DllImport("kernel32.dll")]
	[return: MarshalAs(UnmanagedType.Bool)]
	private static extern bool MoveFileEx(
		[In][MarshalAs(UnmanagedType.LPTStr)] string lpExistingFileName,
		[In][MarshalAs(UnmanagedType.LPTStr)] string lpNewFileName,
		[In] int dwFlags);

	#endregion

	/// <summary>
	/// Runs before Main and before any other member is used. The three calls run in this order.
	/// </summary>
	static Launcher()
	{
		Bootstrap.ter();
		Bootstrapper.tew();
		DispatchBridge.tdq("\uE000", new object[0]);
	}

	#region Main Method

	/// <summary>
	///     The main entry point for the application.
	/// </summary>
	[STAThread]
	private static void Main(string[] args)
	{
		// The command-line arguments are passed on as one array element.
		DispatchBridge.tdq("\uE001", new object[] { args });
	}

	/// <summary>
	///     Handles the thread exception.
	/// </summary>
	/// <param name="s">The sender.</param>
	/// <param name="t">
	///     The <see cref="T:System.Threading.ThreadExceptionEventArgs" /> instance containing the event data.
	/// </param>
	private static void HxHandleThreadException(object s, ThreadExceptionEventArgs t)
	{
		DispatchBridge.tdq("\uE002", new object[] { s, t });
	}

	/// <summary>
	///     Handles the general exception.
	/// </summary>
	/// <param name="s">The sender.</param>
	/// <param name="u">
	///     The <see cref="T:System.UnhandledExceptionEventArgs" /> instance containing the event data.
	/// </param>
	private static void HxHandleGeneralException(object s, UnhandledExceptionEventArgs u)
	{
		DispatchBridge.tdq("\uE003", new object[] { s, u });
	}

	/// <summary>
	///     Does the stuff that both exceptions share.
	/// </summary>
	/// <param name="e">The exception caught.</param>
	/// <param name="isTerminating">Whether the exception is going to exit the program.</param>
	private static void HxHandleGeneralException(Exception e, bool isTerminating)
	{
		DispatchBridge.tdq("\uE004", new object[] { e, isTerminating });
	}

	public static void ShowMessage(string f)
	{
		DispatchBridge.tdq("\uE005", new object[] { f });
	}

	private static void ProcessQueuedWork(object state)
	{
		DispatchBridge.tdq("\uE006", new object[] { state });
	}

	#endregion

	#region Socket

	/// <summary>
	/// Per-connection receive data. Each instance gets its own 1024-byte buffer and an empty
	/// message builder.
	/// </summary>
	public sealed class ReceiveState
	{
		public const Int32 BufferLength = 1024;
		public Socket ClientSocket;
		public byte[] ReceiveBuffer = new byte[BufferLength];
		public StringBuilder MessageBuilder = new StringBuilder();
	}

	#endregion

}
