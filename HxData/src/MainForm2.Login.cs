/*
 * Handles sign-in and the lifecycle of the main form's document windows. RunLoginFlow sets the
 * icon and title, checks for another running instance, points DatabaseSync at its local and remote
 * sources, then runs the trial check, the optional credential prompt and the data load, and
 * finally requests release info unless offline. ValidateUser can re-enter RunLoginFlow with no
 * prompt and no data load. The document form kept in activeReport is built by CreateDocumentForm
 * and shown by ShowDocumentWindow beside a TargetForm in secondaryForm, which receives its
 * ResultsChanged results; OnMainFormClosed tears both down and builds a new document form unless
 * isClosed is set.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Data.SQLite;
using Measurements.UnitSystems;

/// <summary>
/// The main form for this application.
/// </summary>
public partial class MainForm2 : CustomForms.StdMainForm
{
	/// <summary>
	/// Returns the per-user local copy of a database file, refreshing it when the shipped file is newer.
	/// </summary>
	private static string GetDatabasePath(string userName, string fileName)
	{
		string prefix = string.Empty;
		if (IxdeTec.Properties.Settings.Instance.EndpointAddress.Length > 0)
		{
			// A non-empty endpoint address, cleaned and followed by a string-table text, starts
			// the file name, giving each endpoint its own copy.
			prefix = StripInvalidChars(IxdeTec.Properties.Settings.Instance.EndpointAddress) + StringTable.GetText2(3536);
		}

		// The stored settings user gets no user part; any other name is cleaned and added, so with
		// no endpoint the stored user's copy is LocalUserAppDataPath plus the bare fileName.
		if (!IxdeTec.Properties.Settings.Instance.User.Equals(userName, StringComparison.OrdinalIgnoreCase))
		{
			userName = StripInvalidChars(userName) + StringTable.GetText2(3536);
		}
		else
		{
			userName = string.Empty;
		}

		string localPath = string.Concat(Application.LocalUserAppDataPath, Path.DirectorySeparatorChar, prefix + userName + fileName);

		// This builder is only used to read the local schema version below, after the file is
		// known to exist.
		SQLiteConnectionStringBuilder localBuilder = new SQLiteConnectionStringBuilder();
		localBuilder.DataSource = localPath;
		localBuilder.FailIfMissing = true;
		localBuilder.UseUTF16Encoding = true;
		localBuilder.Pooling = true;
		localBuilder.Password = StringTable.GetText2(13237);

		// On first use the shipped file is copied and no version comparison is made.
		if (!File.Exists(localPath))
		{
			File.Copy(fileName, localPath);
			return localPath;
		}

		int localVersion = ComputeHash(localBuilder.ToString());

		SQLiteConnectionStringBuilder sourceBuilder = new SQLiteConnectionStringBuilder();
		sourceBuilder.DataSource = fileName;
		sourceBuilder.FailIfMissing = true;
		sourceBuilder.UseUTF16Encoding = true;
		sourceBuilder.Password = StringTable.GetText2(13237);

		int sourceVersion = ComputeHash(sourceBuilder.ToString());

		// Only a strictly higher shipped version replaces the local copy: shipped 5 against local
		// 4 overwrites it, 5 against 5 keeps the local file.
		if (sourceVersion > localVersion)
		{
			File.Copy(fileName, localBuilder.DataSource, true);
		}

		return localPath;
	}

	/// <summary>
	/// Returns the schema version DatabaseSync reads through the given connection string;
	/// GetDatabasePath compares these numbers.
	/// </summary>
	private static int ComputeHash(string connectionString)
	{
		return DatabaseSync.GetSchemaVersion(connectionString);
	}

	private bool LoginWithPrompt(bool promptLogin)
	{
		return RunLoginFlow(promptLogin, true);
	}

	/// <summary>
	/// Returns false when the trial check fails, the prompt is cancelled, or the duplicate-instance
	/// dialog closes the form; loadData false skips LoadApplicationData.
	/// </summary>
	private bool RunLoginFlow(bool promptLogin, bool loadData)
	{
		UseWaitCursor = true;

		if (IsGuestUser)
		{
			Icon = IxdeTec.Properties.Resources.IconResource03;
			logoButton.Image = IxdeTec.Properties.Resources.IconResource03.ToBitmap();
		}
		else
		{
			Icon = IxdeTec.Properties.Resources.IconResource51;
			logoButton.Image = IxdeTec.Properties.Resources.IconResource51.ToBitmap();
		}

		aboutMenuItem.Text = string.Format(StringTable.GetText2(12187), LicenseStatusText);

		// Tools stay disabled here; within this file only CreateDocumentForm's finally block
		// enables them again.
		SetToolsEnabled(false);
		RegisterFactory(CredentialStore.SharedInstance.UserName);
		FluidRepository.UseDatabase = false;
		UpdateTitle();

		#region Double Instance Program Detect

		// The count includes this process, so a value above 1 means another copy with the same
		// process name is running.
		int instanceCount = Process.GetProcessesByName(Process.GetCurrentProcess().ProcessName).Length;

		if (!AccessControl2.CheckAccess())
		{
			if (instanceCount > 1)
			{
				FileWatchDialog warning = new FileWatchDialog();
				warning.ShowInTaskbar = false;
				warning.StartPosition = FormStartPosition.CenterParent;
				warning.ShowDialog(this);

				// When the dialog reports FileDeleted the form closes and login stops before any
				// database setup.
				if (warning.FileDeleted)
				{
					Close();
					return false;
				}
			}
			else
			{
				AccessControl2.RequestAccess();
				AccessControl2.CheckAccess();
			}
		}

		#endregion

		// DatabaseSync is configured before the trial check and data load, with
		// ResolveEndpoint(true) supplying the fallback address.
		DatabaseSync.LocalConnectionString = (EntityMapper.CreateInstance() as SessionData).ConnectionString;
		DatabaseSync.IsEnabled = IxdeTec.Properties.Settings.Instance.UseSQLite;
		DatabaseSync.PrimaryServiceUrl = ResolveEndpoint(false);
		DatabaseSync.FallbackServiceUrl = ResolveEndpoint(true);
		DatabaseSync.UseSecureBinding = AppSettings2.UseSecureBinding;

		try
		{
			// A NullReferenceException while resetting the progress bar is ignored so login
			// continues.
			sbarPrg0.Value = 0;
		}
		catch (NullReferenceException)
		{
		}

		activeReport = null;
		bool return_value = true;

		LoginPromptBase loginPrompt = new CredentialValidator();
		if (CheckTrialPeriod())
		{
			if (!promptLogin || ValidateUser(loginPrompt))
			{
				if (loadData)
				{
					LoadApplicationData();
				}
			}
			else
			{
				return_value = false;
			}
		}
		else
		{
			return_value = false;
		}

		// The release check runs whatever return_value is; any exception is reported through
		// ErrorReporter instead of being thrown.
		if (ClientConfiguration.OfflineMode)
		{
			SetStatusText(StringTable.GetText2(13274));
		}
		else
		{
			try
			{
				// fetch the current version info
				string releaseInfo = ClientConfiguration.RequestInstallKey(AppSettings2.ProductCode);
				ClientConfiguration.ValidateAsync(releaseInfo, null);
			}
			catch (Exception ex)
			{
				ErrorReporter.Report(ex, StringTable.GetText2(13247));
			}
		}

		return return_value;
	}

	/// <summary>
	/// Builds the title from the license text, the signed-in user when it differs from the stored
	/// user, and either the region name or the custom endpoint, which also becomes
	/// ErrorReporter.EndpointName.
	/// </summary>
	private void UpdateTitle()
	{
		string title = LicenseStatusText;
		title = title + StringTable.GetText2(13276);

		// show who is logged in when it is not the stored user
		if (CredentialStore.SharedInstance.UserName != IxdeTec.Properties.Settings.Instance.User)
		{
			title += StringTable.GetText2(9797) + CredentialStore.SharedInstance.UserName;
		}

		ErrorReporter.EndpointName = AppSettings2.Region.ToString();

		if (string.IsNullOrEmpty(IxdeTec.Properties.Settings.Instance.EndpointAddress))
		{
			title += StringTable.GetText2(13285) + CredentialHelpers.RegionName(AppSettings2.Region);
		}
		else
		{
			title += StringTable.GetText2(13285) + IxdeTec.Properties.Settings.Instance.EndpointAddress;
			ErrorReporter.EndpointName = IxdeTec.Properties.Settings.Instance.EndpointAddress;
		}

		Text = title;
	}

	/// <summary>
	/// If CheckUserName asks for no prompt, a prompt is still shown unless the Windows domain is in
	/// allowedDomains, differs from the machine name, and the stored user matches the Windows user
	/// ignoring case.
	/// </summary>
	private bool ValidateUser(LoginPromptBase loginPrompt)
	{
		bool cancelled = false;

		bool promptRequired = loginPrompt.CheckUserName(CredentialStore.SharedInstance.UserName);
		if (!promptRequired)
		{
			bool trustedDomain = allowedDomains.Contains(Environment.UserDomainName)
				&& Environment.UserDomainName != Environment.MachineName;

			promptRequired = !trustedDomain
				|| !IxdeTec.Properties.Settings.Instance.User.Equals(Environment.UserName, StringComparison.OrdinalIgnoreCase);
		}

		if (promptRequired)
		{
			loginPrompt.PromptForLogin(this, out cancelled);
		}

		// After a login that was not cancelled, when the stored user differs from the Windows
		// user, the flow re-runs without prompting or loading, refreshing icon, title and
		// DatabaseSync; its return value is not used.
		if (!cancelled && !IxdeTec.Properties.Settings.Instance.User.Equals(Environment.UserName, StringComparison.OrdinalIgnoreCase))
		{
			RunLoginFlow(false, false);
		}

		return !cancelled;
	}

	/// <summary>
	/// Only a change of lock state refreshes the title and forwards it to the report and data
	/// service; RefreshState is sent to the UI context on every call.
	/// </summary>
	internal void SetOnlineState(bool locked)
	{
		if (IsLocked != locked)
		{
			IsLocked = locked;

			try
			{
				// Send runs RefreshTitle on the UI context and waits; any exception from it is
				// ignored.
				UIContext.Send(new SendOrPostCallback(RefreshTitle), null);
			}
			catch
			{
			}

			if (activeReport != null)
			{
				activeReport.PostUiRefresh(IsLocked);
			}

			if (dataService != null)
			{
				dataService.SetBusyState(IsLocked);
			}
		}

		UIContext.Send(new SendOrPostCallback(RefreshState), null);
	}

	private void HandleMainEvent(object sender, EventArgs e)
	{
		CloseActiveDocument(sender, e);
	}

	/// <summary>
	/// Disables tools before handing over to CloseActiveDocument.
	/// </summary>
	private void HandleRefresh(object sender, EventArgs e)
	{
		SetToolsEnabled(false);
		HandleMainEvent(sender, e);
	}

	/// <summary>
	/// File and arrange menus stay disabled while a document is shown; OnMainFormClosed enables
	/// them again.
	/// </summary>
	private void ShowDocumentWindow()
	{
		fileMenuItem.Enabled = false;
		arrangeMenuItem.Enabled = false;

		Application.DoEvents();
		CreateDocumentForm();

		activeReport.MdiParent = this;
		// The report stays hidden while it is configured and is made visible only after the
		// results window exists.
		activeReport.Visible = false;
		activeReport.SelectedUnitSystem = UnitSystem.CreateInstance(AppSettings2.DefaultUnitSystem);
		windowManager.HookForm(activeReport);
		activeReport.Show();

		// The results window is created here when none exists yet.
		if (secondaryForm == null)
		{
			secondaryForm = new TargetForm();
			secondaryForm.Visible = false;
			secondaryForm.MdiParent = this;
			secondaryForm.ControlBox = false;
			// The results window sits 10 pixels right of the report, matching its top and height.
			secondaryForm.Left = activeReport.Right + 10;
			secondaryForm.Top = activeReport.Top;
			secondaryForm.Height = activeReport.Height;
			secondaryForm.Show();
		}

		// Unhooking first keeps ResultsChanged from being hooked twice.
		activeReport.Inputs.ResultsChanged -= HandleChildEvent;
		activeReport.Inputs.ResultsChanged += HandleChildEvent;

		activeReport.Visible = true;
		secondaryForm.Visible = true;
		activeReport.Focus();

		isLoaded = true;
	}

	/// <summary>
	/// Does nothing when a document form already exists.
	/// </summary>
	private void CreateDocumentForm()
	{
		if (activeReport == null)
		{
			try
			{
				SetToolsEnabled(false);
				Application.DoEvents();

				// Empty initials leave PageModel.CompanyInitials unchanged.
				if (!string.IsNullOrEmpty(IxdeTec.Data.Company.Companies[CompanyId.Default].initials))
				{
					PageModel.CompanyInitials = IxdeTec.Data.Company.Companies[CompanyId.Default].initials;
				}

				activeReport = new HeatExchangerForm();
				activeReport.PostUiRefresh(IsLocked);
				// FormClosed leads to OnMainFormClosed, which builds the next document form.
				activeReport.DataChanged += UpdateReportNumber;
				activeReport.StateChanged += HandleWindowActivated;
				activeReport.FormClosed += OnMainFormClosed;
				activeReport.FormClosing += OnMainFormClosing;
			}
			finally
			{
				// Tools are re-enabled even when building the form throws; the exception still
				// propagates.
				SetToolsEnabled(true);
				Application.DoEvents();
			}
		}
	}

	/// <summary>
	/// Re-registers the sender with windowManager by unhooking before hooking.
	/// </summary>
	private void HandleWindowActivated(object sender, EventArgs e)
	{
		windowManager.UnhookForm(sender as Form);
		windowManager.HookForm(sender as Form);
	}

	private void UpdateReportNumber(object sender, EventArgs e)
	{
		// Runs only while the active MDI child is a HeatExchangerForm and both forms exist; the
		// number is padded to six digits, so 42 shows as 000042.
		if ((ActiveMdiChild as HeatExchangerForm) != null && detailsForm != null && activeReport != null)
		{
			detailsForm.LayoutIndex = activeReport.DisplayedNumber;
			detailsForm.Text = string.Format(StringTable.GetText2(13290), activeReport.DisplayedNumber.ToString().PadLeft(6, '0'));
		}

		UpdateMenuStates();
	}

	private void OnMainFormClosing(object sender, FormClosingEventArgs e)
	{
		// The save prompt appears only for a ready, undisposed report while editCommand is enabled
		// and IsLocked is true.
		if (activeReport == null || activeReport.IsDisposed || editCommand == null)
		{
			return;
		}

		if (!activeReport.IsReady || !editCommand.Enabled || !IsLocked)
		{
			return;
		}

		DialogResult prompt_result = MessageBox.Show(StringTable.GetText2(13314), StringTable.GetText2(13403),
			MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

		// Yes resets the selection for report number 0 and otherwise applies the selected units;
		// No closes without either.
		if (prompt_result == DialogResult.Yes)
		{
			if (activeReport.DisplayedNumber.Equals(0))
			{
				activeReport.ResetSelection();
			}
			else
			{
				activeReport.ApplySelectedUnits();
			}
		}
		else if (prompt_result == DialogResult.Cancel)
		{
			// Cancel stops the close and records it in isCloseCancelled.
			e.Cancel = true;
			isCloseCancelled = true;
		}
	}

	private void OnMainFormClosed(object sender, FormClosedEventArgs e)
	{
		windowManager.UnhookForm(activeReport);

		if (activeReport != null && !activeReport.IsDisposed)
		{
			activeReport.Dispose();
		}

		activeReport = null;
		isLoaded = false;
		isCloseCancelled = false;

		if (detailsForm != null)
		{
			detailsForm.Close();
		}

		if (secondaryForm != null)
		{
			// The form is closed and disposed through a local reference before the field is
			// cleared.
			TargetForm closingForm = secondaryForm;
			if (!closingForm.IsDisposed)
			{
				closingForm.Close();
				closingForm.Dispose();
			}

			secondaryForm = null;
		}

		// When isClosed is set no replacement document form is created.
		if (isClosed)
		{
			return;
		}

		CreateDocumentForm();

		logoButton.Enabled = true;
		fileMenuItem.Enabled = true;
		arrangeMenuItem.Enabled = true;

		UpdateMenuStates();
	}

	/// <summary>
	/// Results arriving with no results window are dropped.
	/// </summary>
	private void HandleChildEvent(object sender, CalculationResult e)
	{
		if (secondaryForm != null)
		{
			secondaryForm.ApplyTarget(sender, e);
		}
	}

	/// <summary>
	/// Only one results window is opened; newWindowButton stays disabled until it closes.
	/// </summary>
	private void OpenSecondaryForm(object sender, EventArgs e)
	{
		if (secondaryForm != null)
		{
			return;
		}

		secondaryForm = new TargetForm();
		secondaryForm.MdiParent = this;
		secondaryForm.FormClosed += OnSecondaryFormClosed;
		secondaryForm.Show();

		newWindowButton.Enabled = false;

		if (activeReport != null)
		{
			// Subscribing before Recalculate lets results it raises reach the new window.
			activeReport.Inputs.ResultsChanged += HandleChildEvent;
			activeReport.Recalculate();
		}
	}

	/// <summary>
	/// Unsubscribes from the report, disposes the window and re-enables newWindowButton so another
	/// can be opened.
	/// </summary>
	private void OnSecondaryFormClosed(object sender, FormClosedEventArgs e)
	{
		if (activeReport != null)
		{
			activeReport.Inputs.ResultsChanged -= HandleChildEvent;
		}

		if (!secondaryForm.IsDisposed)
		{
			secondaryForm.Dispose();
		}

		secondaryForm = null;

		newWindowButton.Enabled = true;
	}
}
