using System;
using System.Text;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Globalization;
using System.Drawing;
using System.Security.AccessControl;

	/// <summary>
	/// Global object that is used to store tokens that need to be referenced by any and all forms of the project.
	/// </summary>
	public static class CredentialHelpers
	{
		#region Internal Constants

		internal const double ScaleFactor = 8.020833333;

		#endregion

		#region Public Constants

		/// <summary>
		/// Invalid index value
		/// </summary>
		public const Int32 InvalidIndex = -1;
		/// <summary>
		/// Custom name for a "best fit" selection.
		/// </summary>
		public const System.String BestFitMode = "Best Fit";

		#endregion

		#region Private Fields

		private static System.String tag;

		#endregion

		#region Public Fields (Color)

		/// <summary>
		/// Because this changes throughout the project, it is set here.
		/// </summary>
		public static System.Drawing.Color AccentColor = System.Drawing.Color.Tomato;
		/// <summary>
		/// Because this changes throughout the project, it is set here.
		/// </summary>
		public static System.Drawing.Color HighlightColor = System.Drawing.Color.RoyalBlue;

		#endregion

		#region Private Fields (.NET Verions)

		private static readonly System.Version OldestVersion = new System.Version("3.0.0.0");
		private static readonly System.Version MiddleVersion = new System.Version("3.5.0.0");
		private static readonly System.Version NewestVersion = new System.Version("4.0.0.0");

		#endregion

		#region Public Properties (Tag)

		/// <summary>
		/// Free-form value shared across the project
		/// </summary>
		public static System.String Tag
		{
			// This is a static with no initial value, so it is null until set and holds one value
			// for the whole process.
			get { return tag; }
			set { tag = value; }
		}

		#endregion

		#region Public Methods (Region String Extractor)

		/// <summary>
		/// Allows for simple string retrieval based on region
		/// </summary>
		/// <param name="region"></param>
		/// <returns></returns>
		public static System.String RegionName(this Common.Regions region)
		{
			// Any region without a case, including values outside the enum, falls back to the
			// generic notice.
			switch (region) 
			{
				case Common.Regions.US:
					return "Copyright \u00A9 2012-2014, Fabrikam Labs, Inc. All rights reserved.";
				case Common.Regions.EU:
					return "Copyright \u00A9 2012-2014, Fabrikam Labs (Deutschland). All rights reserved.";
				case Common.Regions.IN:
					return "Copyright \u00A9 2012-2014, Fabrikam Labs (India). All rights reserved.";
				case Common.Regions.CN:
					return "Copyright \u00A9 2012-2014, Fabrikam Labs (China). All rights reserved.";
				default:
					return "Copyright \u00A9 2013-2014, Fabrikam Labs. All rights reserved.";
			}
		}

		/// <summary>
		/// Allows for simple string retrieval based on region
		/// </summary>
		/// <param name="region"></param>
		/// <returns></returns>
		public static System.String RegionHostName(this Common.Regions region)
		{
			// Unlisted regions get an empty string, so callers must cope with having no address.
			switch (region) 
			{
				case Common.Regions.US:
					return "support@fabrikam.example";
				case Common.Regions.EU:
					return "support(at)fabrikam-eu(dot)example";
				case Common.Regions.IN:
					return "support@fabrikam-in.example";
				case Common.Regions.CN:
					return "support@fabrikam-cn.example";
				default:
					return String.Empty;
			}
		}

		/// <summary>
		/// Allows for simple string retrieval based on region
		/// </summary>
		/// <param name="region"></param>
		/// <returns></returns>
		public static System.String RegionEndpoint(this Common.Regions region)
		{
			// Each text starts with "-or-" and uses Windows line breaks, so it reads as an
			// alternative after other contact text. The selected region's own number comes first.
			switch (region) 
			{
				case Common.Regions.US:
					return "-or-\r\nCall US (toll-free) at 800-555-0100.\r\nCall EUROPE at +49 (0) 30-5550100.";
				case Common.Regions.EU:
					return "-or-\r\nCall EUROPE at +49 (0) 30-5550100.\r\nCall US (toll-free) at 800-555-0100.";
				case Common.Regions.IN:
					return "-or-\r\nCall INDIA at 80 5550 0100.\r\nCall US (toll-free) at 800-555-0100. or +49 (0) 30-5550100.";
				case Common.Regions.CN:
					return "-or-\r\nCall ASIAN at 0731-5550100.\r\nCall US (toll-free) at 800-555-0100. or +49 (0) 30-5550100.";
				default:
					return String.Empty;
			}
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// The fixed culture used by the application
		/// </summary>
		public static CultureInfo DefaultCulture
		{
			// GetCultureInfo returns a cached read-only instance, so callers cannot alter the
			// shared culture.
			get { return CultureInfo.GetCultureInfo("en-US"); }
		}

		/// <summary>
		/// Returns true if the runtime version is equal to or exceeds the middle reference version.
		/// </summary>
		public static bool IsVersion4OrLater
		{
			get
			{
				// Environment.Version reports the version of the running common language runtime.
				// The comparison goes component by component.
				return System.Environment.Version >= MiddleVersion;
			}
		}

		/// <summary>
		/// Returns true if the runtime version is equal to or exceeds the newest reference version.
		/// </summary>
		public static bool IsVersion45OrLater
		{
			get
			{
				// The 4.5 runtime keeps CLR version 4.0, so look for a type that only 4.5 and later provide.
				return System.Environment.Version >= NewestVersion && System.Type.GetType("System.Reflection.ReflectionContext", false) != null;
			}
		}

		/// <summary>
		/// Returns true if the registry value is set to 1, else false
		/// </summary>
		public static bool IsRegistryFlagSet
		{
			get
			{
				try
				{
					// The key is opened with ExecuteKey rights, so values can be read without
					// write access to HKLM.
					var root = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SYSTEM\\CurrentControlSet\\Control\\Session Manager\\Memory Management", Microsoft.Win32.RegistryKeyPermissionCheck.ReadSubTree, RegistryRights.ExecuteKey);

					// GetValue returns null when the value is missing, and that exception is
					// swallowed below, so a missing key or value reads as false. Equals(1) matches
					// only a DWORD holding 1; a string value "1" does not match.
					if (root != null)
						return
							root.GetValue("UserPolicyArguments").Equals(1);
				}
				catch
				{
				}

				return false;
			}
		}

		/// <summary>
		/// Returns the string version of the version that is sent through.
		/// </summary>
		/// <param name="version"></param>
		/// <param name="format"></param>
		/// <returns></returns>
		public static System.String FormatVersion(this System.Version version, System.String format)
		{
			var parts = format.Split('.');
			var widths = new List<Int32>(4);

			for (var i = 0; i < parts.Length; i++)
				// Add the width of each version part to a list of integers
				widths.Add(parts[i].Length);
			while (widths.Count < 4)
				// Insert zero's at the front of the list for string padding
				widths.Insert(0, 0);

			var builder = new StringBuilder();

			#region Build String

			builder.Append(version.Major.ToString().PadLeft(widths[0], '0'));
			builder.Append(".");
			builder.Append(version.Minor.ToString().PadLeft(widths[1], '0'));
			builder.Append(".");
			builder.Append(version.Build.ToString().PadLeft(widths[2], '0'));
			builder.Append(".");
			builder.Append(version.Revision.ToString().PadLeft(widths[3], '0'));

			#endregion

			return builder.ToString();
		}

		/// <summary>
		/// Determines if the running application is x86 (32-bit) or x64 (64-bit)
		/// </summary>
		public static bool Is64BitProcess { get { return IntPtr.Size == 8; } /* 64-bit */ }

		#endregion
	}
