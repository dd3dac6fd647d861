using System;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using Measurements.UnitSystems;

/// <summary>
/// The start-up work of the main window that runs off the UI thread, and the progress steps of
/// LoadApplicationData.
/// </summary>
public partial class MainForm2
{
  /// <summary>
  /// Queued by the static constructor; runs while the splash shows. It prepares the XML
  /// serializers of the input files and the company file, so that opening and loading them later
  /// does not wait for their generation.
  /// </summary>
  private static void RunStartupTasks(object state)
  {
    try
    {
      new XmlSerializer(typeof(HxRemoting.Input.v2.Input));
      new XmlSerializer(typeof(HxRemoting.Input.v2.plateCoilInput));
      new XmlSerializer(typeof(IxdeTec.Data.Company));
    }
    catch (Exception ex) when (!(ex is System.Threading.ThreadAbortException))
    {
      // A program closing within seconds aborts this warm-up (Mono aborts pool threads at exit):
      // that is no error to report, and reporting it would hold the exit on the mail call.
      ErrorReporter.Report(ex, "Start-up tasks");
    }
  }

  /// <summary>
  /// Queued when the window loads, once CustomUnitSystem.FilePath is set: loads the custom input
  /// and output unit systems from that folder.
  /// </summary>
  private void BackgroundInitialize(object state)
  {
    try
    {
      UnitSystem.CreateInstance(UnitSystems.CustomInput);
      UnitSystem.CreateInstance(UnitSystems.CustomOutput);
    }
    catch (Exception ex)
    {
      ErrorReporter.Report(ex, "Custom unit systems");
    }
  }

  /// <summary>
  /// Moves the status-bar progress on by one step (clamped to the bar's maximum) and returns the
  /// new progress.
  /// </summary>
  private double AdvanceProgress(double progress, double step)
  {
    progress += step;
    sbarPrg0.Value = (int)Math.Min(progress, sbarPrg0.Maximum);
    Application.DoEvents();
    return progress;
  }

  /// <summary>
  /// Posted at the end of LoadApplicationData when PostToUiContext is set: opens the sizing window
  /// once the data is in.
  /// </summary>
  private void HandlePostedStartup(object state)
  {
    ShowDocumentWindow();
  }

  /// <summary>Sent to the UI thread when the lock state changes: the title shows it.</summary>
  private void RefreshTitle(object state)
  {
    UpdateTitle();
  }

  /// <summary>Sent to the UI thread after each lock update: the menus follow the active window.</summary>
  private void RefreshState(object state)
  {
    UpdateMenuStates();
  }

  /// <summary>The currency the settings name (AppSettings2.Currency).</summary>
  private static bool IsCurrencySelected(CurrencyItem item)
  {
    return item.Description == AppSettings2.Currency;
  }

  /// <summary>The models the model-count button counts: the user's duplicated models.</summary>
  private static bool IsCountedModel(HxData.Model.Model model)
  {
    return model.IsDuplicate;
  }

  /// <summary>
  /// The database sync of the start-up check (CheckTrialPeriod), sent to the UI thread: it brings
  /// the user's local database up to date, which records the sync time that the check reads back.
  /// </summary>
  private sealed class LicenseCheckState
  {
    public MainForm2 Owner;
    public string UserName;

    public void RunCheck(object state)
    {
      bool tablesUpdated;
      Owner.UseWaitCursor = true;
      try
      {
        DatabaseSync.RunSync(UserName, UserName, out tablesUpdated);
      }
      finally
      {
        Owner.UseWaitCursor = false;
      }
    }
  }
}
