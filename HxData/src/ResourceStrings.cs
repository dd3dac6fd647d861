using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;

internal struct TranslationEntry
{
    private bool base64;
    private string text;

    internal TranslationEntry(bool isBase64, string value)
    {
        this.base64 = isBase64;
        this.text = value;
    }

    internal string Value
    {
        get
        {
            // Decoded again on every read. The bytes are read as little-endian UTF-32, so "A" is
            // stored as "QQAAAA==". Invalid base64 throws FormatException.
            return base64 ? Encoding.UTF32.GetString(Convert.FromBase64String(text)) : text;
        }
    }
}
public static class TranslationCache
{
    /// <summary>
    /// Maps a boxed LCID to a Dictionary&lt;string, TranslationEntry&gt;. The indexer returns null
    /// for an LCID that is not loaded.
    /// </summary>
    private static Hashtable cultures;
    private readonly static object lockObject;

    static TranslationCache()
    {
        CachedAssemblyResolver.RegisterResolver();
        lockObject = new object();
        cultures = new Hashtable();
    }

    private static int lcid;

    /// <summary>
    /// Holds the LCID that GetTranslation uses.
    /// </summary>
    public static int CacheVersion
    {
        get { return lcid; }
        set { lcid = value; }
    }

    #region Loading/Unloading translation
    /// <summary>
    /// Removes all loaded translations.
    /// </summary>
    internal static void ClearAll()
    {
        lock (lockObject)
        {
            cultures.Clear();
        }
    }

    /// <summary>
    /// Feed this function a culture, and if the culture isn't loaded it will be loaded.
    /// </summary>
    /// <param name="lcid"></param>
    private static void loadCulture(int lcid)
    {
        lock (lockObject)
        {
            if (cultures[lcid] == null)
            {
                Dictionary<string, TranslationEntry> translation = new Dictionary<string, TranslationEntry>();

                //Get the db
                CurrencyCatalog service = new CurrencyCatalog();
                // If the catalog is empty, nothing is cached, so every lookup tries to load again.
                // An absent LCID is not cached either. A duplicate fluidName throws before
                // anything is cached.
                if (service.Cultures.Count() > 0)
                {
                    HxData.Model.Culture culture = service.Cultures.Where(c => c.lcid == lcid).FirstOrDefault();
                    if (culture == null)
                        return;
                    foreach (HxData.Model.FluidTranslation t in culture.FluidTranslations)
                    {
                        TranslationEntry b = new TranslationEntry(culture.IsBase64, t.value);
                        translation.Add(t.fluidName, b);
                    }

                    cultures.Add(lcid, translation);
                }
            }
        }
    }
    #endregion

    #region Performing the translation lookup
    /// <summary>
    /// Use this function to get a localized string.
    /// </summary>
    /// <param name="key">The string key of the string to translate.</param>
    /// <returns>Translation</returns>
    internal static string GetTranslation(string key)
    {
        return GetTranslationForLcid(key, CacheVersion);
    }

    /// <summary>
    /// Gets a string by it's key in a specific lcid
    /// </summary>
    internal static string GetTranslationForLcid(string key, int lcid)
    {
        // Monitor locks are re-entrant, so the nested loadCulture call and the recursive call
        // below take this lock again without blocking.
        lock (lockObject)
        {
            Dictionary<string, TranslationEntry> transLookup = (Dictionary<string, TranslationEntry>)cultures[lcid];

            if (transLookup != null)
            {
                if (transLookup.ContainsKey(key))
                {
                    TranslationEntry entry = transLookup[key];
                    return entry.Value;
                }
            }
            else
            {
                loadCulture(lcid);
                if (cultures[lcid] != null)
                {
                    // Recurses at most once, because the culture is now cached.
                    return GetTranslationForLcid(key, lcid);
                }
            }
            // An unknown key or an LCID that cannot be loaded both give an empty string, not an
            // exception.
            return string.Empty;
        }
    }
    #endregion

    /// <summary>
    /// Sets the text of an item to the translation of its resource key.
    /// </summary>
    internal static void ApplyTranslation(object sender, NameEventArgs item)
    {
        item.Note = GetTranslation(item.Key);
    }
}
