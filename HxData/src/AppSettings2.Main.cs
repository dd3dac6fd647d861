using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Common;
using Measurements.UnitSystems;
using Settings = IxdeTec.Properties.Settings;

/// <summary>
/// The settings the main window reads and writes (MainForm2): region, bindings, units, the
/// recalled run numbers shown in the recall box, and the options the data load applies.
/// </summary>
internal static partial class AppSettings2
{
    private const int RecalledRunNumbers = 10;

    /// <summary>
    /// Raised to end a login dialog's loop (MainForm2.ProcessDialogResult subscribes).
    /// </summary>
    public static event ClosingHandler lta;

    /// <summary>Whether the unit drop-downs of measurement inputs take the Tab key.</summary>
    public static bool TabStopComboBox
    {
        get { return Settings.Instance.TabStopComboBox; }
    }

    /// <summary>How many candidate models a sizing run keeps.</summary>
    public static int CalculationMode
    {
        get { return Settings.Instance.MaxCandidates; }
    }

    public static Regions Region
    {
        get { return Settings.Instance.Region; }
        set { Settings.Instance.Region = value; }
    }

    public static Regions CurrentRegion
    {
        get { return Region; }
        set { Region = value; }
    }

    public static Regions DefaultRegion
    {
        get { return Settings.Instance.DefaultRegion; }
    }

    public static string ProductCode
    {
        get { return Settings.Instance.ProductCode; }
    }

    public static bool UseAltEndpoint
    {
        get { return UseSecureBinding; }
    }

    public static bool UseEnterKeyAsTab
    {
        get { return Settings.Instance.UseEnterKeyAsTab; }
    }

    /// <summary>
    /// The style of the long model name the results window shows (GetLongModelName's fourth
    /// argument: set, the name leaves out the pressure and support code).
    /// </summary>
    public static bool ModelNameFormat
    {
        get { return Settings.Instance.ModelNameFormat; }
    }

    public static bool UseMetricPrefixes
    {
        get { return Settings.Instance.UseMetricPrefixes; }
        set { Settings.Instance.UseMetricPrefixes = value; }
    }

    public static bool MetricPrefixes
    {
        get { return Settings.Instance.MetricPrefixes; }
        set { Settings.Instance.MetricPrefixes = value; }
    }

    public static string UnitSystemFilePath
    {
        get { return Settings.Instance.UnitSystemFilePath; }
        set { Settings.Instance.UnitSystemFilePath = value; }
    }

    /// <summary>The input unit system, as the windows that open with it read it.</summary>
    public static UnitSystems EditUnitSystem
    {
        get { return UnitSystem; }
        set { UnitSystem = value; }
    }

    public static UnitSystems DefaultUnitSystem
    {
        get { return UnitSystem; }
    }

    public static UnitSystems UnitSystemId
    {
        get { return UnitSystem; }
    }

    public static UnitSystems UnitSystemName
    {
        get { return UnitSystem; }
    }

    /// <summary>The unit system the user chose; the custom choice opens the platecoil form first.</summary>
    public static UnitSystemChoice UnitChoice
    {
        get { return Settings.Instance.UnitChoice; }
        set { Settings.Instance.UnitChoice = value; }
    }

    public static string Currency
    {
        get { return Settings.Instance.Currency; }
        set { Settings.Instance.Currency = value; }
    }

    /// <summary>
    /// Whether the user settings hold a value under this name.
    /// </summary>
    public static bool HasValue(string name)
    {
        if (Settings.Instance.Properties[name] == null)
        {
            return false;
        }
        object value = Settings.Instance[name];
        return value != null && value.ToString().Length > 0;
    }

    /// <summary>
    /// Keeps the settings the data load changed.
    /// </summary>
    public static void ApplySettings()
    {
        Save();
    }

    public static object[] PlatecoilOptions
    {
        get { return ReadRunNumbers(Settings.Instance.PlatecoilRunNumbers); }
    }

    public static object[] ConductorIIOptions
    {
        get { return ReadRunNumbers(Settings.Instance.ConductorIIRunNumbers); }
    }

    public static object[] DefaultOptions
    {
        get { return ReadRunNumbers(Settings.Instance.ConductorIIIRunNumbers); }
    }

    public static void SetConductorIIRunNumber(int runNumber)
    {
        Settings.Instance.ConductorIIRunNumbers = AddRunNumber(Settings.Instance.ConductorIIRunNumbers, runNumber);
        Save();
    }

    public static void SetConductorIIIRunNumber(int runNumber)
    {
        Settings.Instance.ConductorIIIRunNumbers = AddRunNumber(Settings.Instance.ConductorIIIRunNumbers, runNumber);
        Save();
    }

    /// <summary>Keeps a saved platecoil run number first in the platecoil run list.</summary>
    public static void Store(int runNumber)
    {
        Settings.Instance.PlatecoilRunNumbers = AddRunNumber(Settings.Instance.PlatecoilRunNumbers, runNumber);
        Save();
    }

    public static void Store(bool runNumberUsed)
    {
        SetRunNumberUsed(runNumberUsed);
    }

    public static void SetRunNumberUsed(bool used)
    {
        Settings.Instance.RunNumberUsed = used;
        Save();
    }

    private static object[] ReadRunNumbers(string stored)
    {
        return stored.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Cast<object>().ToArray();
    }

    /// <summary>
    /// Puts the run number first in the stored list, once, keeping the latest ten.
    /// </summary>
    private static string AddRunNumber(string stored, int runNumber)
    {
        List<string> numbers = stored.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).ToList();
        string number = runNumber.ToString();
        numbers.Remove(number);
        numbers.Insert(0, number);
        return string.Join(",", numbers.Take(RecalledRunNumbers));
    }

    /// <summary>
    /// The results window's side colours (ExchangerDataForm): the hot side's and the other side's,
    /// the colours the sizing form gives them.
    /// </summary>
    public static System.Drawing.Color AccentColor { get { return CredentialHelpers.AccentColor; } }
    public static System.Drawing.Color HighlightColor { get { return CredentialHelpers.HighlightColor; } }
}

/// <summary>
/// Handles the end of a dialog loop: result is set to end it, prompt asks for a new prompt.
/// </summary>
internal delegate void ClosingHandler(ref DialogResult result, bool prompt);
