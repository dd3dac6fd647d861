using System;
using System.IO;
using System.Globalization;
using System.Windows.Forms;
using System.Security.Cryptography;

	/// <summary>
	/// There is one process-wide instance, reached through SharedInstance. The private constructor
	/// stops any others.
	/// </summary>
	public sealed class CredentialStore
	{
		#region Private Constants

		/// <summary>
		/// Name of the local file that holds the saved credentials
		/// </summary>
		private const System.String CredentialsFileName = "Credentials.ini";

		#endregion

		#region Private Fields

		/// <summary>
		/// Points to the password that the user has logged in with
		/// </summary>
		private System.String password = String.Empty;

		/// <summary>
		/// Points to the user that has logged in
		/// </summary>
		private System.String userName = String.Empty;

		#endregion

		#region Private Methods

		/// <summary>
		/// Default Constructor
		/// </summary>
		private CredentialStore()
		{
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// Points to the user name that has logged in
		/// </summary>
		public System.String UserName
		{
			get { return userName; }
			set { userName = value; }
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// This is empty until a login succeeds and afterwards holds the password from the most
		/// recent one.
		/// </summary>
		public System.String GetPassword()
		{
			return password;
		}

		/// <summary>
		/// A simple "Log In" method that pops up the login form.
		/// </summary>
		/// <returns>Returns "DialogResult.OK" if the login form exited with a successful login, else "DialogResult.Cancel"</returns>
		public static System.Windows.Forms.DialogResult PromptCredentials(System.String portalName)
		{
			// This uses no owner window and offers no save option, and any saved credentials are
			// still read.
			return PromptCredentials(null, portalName, false);
		}

		/// <summary>
		/// A simple "Login" method that pops up the login form
		/// </summary>
		/// <returns>Returns "DialogResult.OK" if the login form exited with a successful login, else "DialogResult.Cancel"</returns>
		public static System.Windows.Forms.DialogResult PromptCredentials(System.Windows.Forms.IWin32Window owner, System.String portalName, System.Boolean savePassword)
		{
			return PromptCredentials(null, portalName, false, false);
		}

		/// <summary>
		/// A simple "Login" method that pops up the login form
		/// </summary>
		/// <returns>Returns "DialogResult.OK" if the login form exited with a successful login, else "DialogResult.Cancel"</returns>
		public static System.Windows.Forms.DialogResult PromptCredentials(System.Windows.Forms.IWin32Window owner, System.String portalName, System.Boolean savePassword, System.Boolean allowSave)
		{
			return PromptCredentials(null, portalName, false, allowSave, false);
		}

		/// <summary>
		/// A simple "Login" method that pops up the login form
		/// </summary>
		/// <returns>Returns "DialogResult.OK" if the login form exited with a successful login, else "DialogResult.Cancel"</returns>
		public static System.Windows.Forms.DialogResult PromptCredentials(System.Windows.Forms.IWin32Window owner, System.String portalName, System.Boolean savePassword, System.Boolean allowSave, System.Boolean ignoreSaved)
		{
			#region Variable Declaration

			// LocalUserAppDataPath ends in a version folder and is created on access. Taking its
			// parent keeps one credentials file across application versions.
			var IniPath = Path.Combine(Directory.GetParent(Application.LocalUserAppDataPath).FullName, CredentialsFileName);
			CredentialDialog dialog;
			CredentialStore store;
			System.String content = String.Empty;
			System.String line = String.Empty, savedUser = string.Empty, savedPassword = string.Empty;
			System.Boolean sameUser = false;

			#endregion

			if (File.Exists(IniPath))
				if (!ignoreSaved)
					try
					{
						// After LicenseText.ResolveValue the file holds "user|password". Content with
						// no '|' throws on the second split and leaves the password empty, though
						// savedUser may already be set.
						content = LicenseText.ResolveValue(File.ReadAllText(IniPath));
						savedUser = content.Split('|')[0];
						savedPassword = content.Split('|')[1];
						// The names are compared exactly, case included, against the name from the
						// last login in this process.
						sameUser = savedUser == SharedInstance.UserName;
					}
					catch
					{
						savedPassword = String.Empty;
					}

			// Any dialog result other than OK is reported as Cancel.
			var result = DialogResult.Cancel;

			#region Create And Create A "Login Window With Save" Form

			// All form options are set here
			dialog = new CredentialDialog(portalName, String.Format("Please enter your {0} Portal login credentials.", portalName), String.Format("Welcome to the {0} Portal!", portalName));
			// Results go into the shared instance, so every caller sees the most recent successful
			// login.
			store = SharedInstance;
			dialog.ufh = SharedInstance.UserName;
			dialog.ufi = savedPassword;
			dialog.ufj = sameUser;
			dialog.ufk = allowSave;
			dialog.ufd = false;
			dialog.ufe = true;
			dialog.uff = false;

			if (dialog.faq(owner) == DialogResult.OK)
			{
				store.password = dialog.ufi;
				// The name is kept lower-cased for the session, while the file keeps it as typed.
				store.userName = dialog.ufh.ToLower(CultureInfo.CurrentCulture);
				result = DialogResult.OK;

				// The file is rewritten only when ufj is set after the dialog and allowSave was
				// passed, and write failures are not caught. Otherwise, an entered name equal to
				// the saved one removes the file. File.Delete does not throw if the file is
				// already gone.
				if (dialog.ufj && allowSave)
				{
					line = dialog.ufh + "|" + dialog.ufi;
					File.WriteAllText(IniPath, LicenseText.DecodeText(line));
				}
				else if (dialog.ufh == savedUser)
					File.Delete(IniPath);
			}

			#endregion

			return result;
		}

		#endregion

		#region Public Properties (Singleton)

		/// <summary>
		/// Singleton of this class
		/// </summary>
		public static CredentialStore SharedInstance
		{
			get { return SingletonHolder.Instance; }
		}

		#endregion

		#region Public Classes (Singleton)

		/// <summary>
		/// Singleton of this class
		/// </summary>
		private sealed class SingletonHolder
		{
			// Explicit static constructor to tell C# compiler not to mark type as beforefieldinit
			static SingletonHolder()
			{
			}

			/// <summary>
			/// This is built on the first read of SharedInstance. The runtime runs type
			/// initialisation once, even with concurrent first access.
			/// </summary>
			internal static readonly CredentialStore
				Instance = new CredentialStore();

			#region Private Methods (Singleton)

			/// <summary>
			/// Default Constructor
			/// </summary>
			public SingletonHolder()
			{
			}

			#endregion
		}

		#endregion
	}
