/*
 * Caches culture records from a CurrencyCatalog in a static dictionary keyed by LCID. Each record
 * is wrapped in a CultureItem whose display name joins the .NET native and English names.
 * GetCultures loads the full set once through LoadCultures and returns it as a list, while
 * GetCultureById adds single entries on demand. Equality and hashing use only the LCID, but
 * sorting compares display names. ClearCache resets the dictionary and the loaded flag, so the
 * next GetCultures reloads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Globalization;

internal sealed class CultureItem : IComparable<CultureItem>
{
    #region Fields
    /// <summary>
    /// Shared by all the static methods. Entries may come from a full load or from single lookups.
    /// </summary>
    private static Dictionary<int, CultureItem> cultures = new Dictionary<int, CultureItem>();
    /// <summary>
    /// Set to true only after LoadCultures has added every entry, so an exception partway through
    /// leaves it false.
    /// </summary>
    private static bool allLoaded = false;

    private string name;
    private HxData.Model.Culture dbCulture;
    #endregion

    #region Constructors
    internal CultureItem(HxData.Model.Culture dbCulture, string name)
    {
        this.DbCulture = dbCulture;
        this.Name = name;
    }
    #endregion

    #region Properties
    internal string Encoding
    {
        get
        {
            return DbCulture.encoding;
        }
    }
    internal CultureInfo NetCulture
    {
        get
        {
            return CultureInfo.GetCultureInfo(Lcid);
        }
    }
    internal int Lcid
    {
        get
        {
            return DbCulture.lcid;
        }
    }
    internal string Name
    {
        get
        {
            return name;
        }
        private set
        {
            this.name = value;
        }
    }
    internal HxData.Model.Culture DbCulture
    {
        get
        {
            return dbCulture;
        }
        private set
        {
            this.dbCulture = value;
        }
    }
    #endregion

    #region Overrides
    public override string ToString()
    {
        return Name;
    }

    /// <summary>
    /// Two items with the same LCID are equal even when their names or database records differ,
    /// which matches GetHashCode.
    /// </summary>
    public override bool Equals(object obj)
    {
        if (obj == null)
            return false;
        if (obj is CultureItem)
            return this.Lcid.Equals((obj as CultureItem).Lcid);

        return false;
    }

    public override int GetHashCode()
    {
        return this.Lcid.GetHashCode();
    }

    #endregion

    #region IComparable<CultureItem> Members

    int IComparable<CultureItem>.CompareTo(CultureItem other)
    {
        // Sorting uses the display name, not the LCID that equality uses, so two unequal items can
        // still compare as 0.
        return this.Name.CompareTo(other.Name);
    }

    #endregion

    #region Internals
    /// <summary>
    /// Gets a list of available cultures, loading them when the full list is not cached
    /// </summary>
    internal static List<CultureItem> GetCultures()
    {
        // Loading happens unless the full list has been loaded. Entries added earlier by
        // GetCultureById alone do not count as loaded.
        if (!allLoaded)
        {
            LoadCultures();
        }

        // Copies the values into a new list, so callers can sort or change it without touching the
        // cache.
        List<CultureItem> list = new List<CultureItem>();
        foreach (KeyValuePair<int, CultureItem> culture in cultures)
        {
            list.Add(culture.Value);
        }

        return list;
    }

    internal static void LoadCultures()
    {
        // Clearing first keeps entries added earlier by GetCultureById from causing duplicate-key
        // errors in Add below.
        cultures.Clear();
        allLoaded = false;

        string localized = string.Concat(Environment.GetEnvironmentVariable("ProgramFiles(x86)"), "\\HxDataService\\HxData.db3");
        // When the file at this path is missing, records flagged IsBase64 are skipped. For
        // example, three cultures with one flagged yield two items.
        bool localizedExists = File.Exists(localized);

        IEnumerable<HxData.Model.Culture> getAllCultures = new CurrencyCatalog().Cultures.Select(c => c);
        if (!localizedExists)
        {
            getAllCultures = getAllCultures.Where(c => !c.IsBase64);
        }

        foreach (HxData.Model.Culture c in getAllCultures)
        {
            // A repeated lcid in the catalog makes Add throw, and allLoaded then stays false.
            cultures.Add(c.lcid, CreateCulture(c));
        }
        allLoaded = true;
    }

    internal static void ClearCache()
    {
        cultures.Clear();
        allLoaded = false;
    }

    private static CultureItem CreateCulture(HxData.Model.Culture dbCulture)
    {
        // For 1031 the name becomes "Deutsch (Deutschland) (German (Germany))". An LCID that .NET
        // does not know makes GetCultureInfo throw.
        CultureInfo info = CultureInfo.GetCultureInfo(dbCulture.lcid);
        return new CultureItem(dbCulture, string.Format("{0} ({1})", info.NativeName, info.EnglishName));
    }

    internal static CultureItem GetCultureById(int lcid)
    {
        // A cached entry is returned without querying the catalog. Adding it here does not set
        // allLoaded.
        if (!cultures.ContainsKey(lcid))
        {
            CurrencyCatalog service = new CurrencyCatalog();
            var getCultureByLcid = service.Cultures.Where(c => c.lcid == lcid);
            if (getCultureByLcid.Count() > 0)
            {
                cultures.Add(lcid, CreateCulture(getCultureByLcid.First()));
            }
            else
            {
                // If .NET does not know this LCID either, GetCultureInfo throws before the message
                // below is built.
                CultureInfo info = CultureInfo.GetCultureInfo(lcid);

                throw new Exception(string.Format("Culture is not supported, please remove any country reference from you Windows settings, English ({0}), LCID ({1})", info.EnglishName, lcid));
            }
        }
        return cultures[lcid];
    }

    internal static int CompareByDisplayName(CultureInfo x, CultureInfo y)
    {
        // Matches the Comparison<CultureInfo> signature, so it can be passed to List.Sort.
        return x.DisplayName.CompareTo(y.DisplayName);
    }
    #endregion
}
