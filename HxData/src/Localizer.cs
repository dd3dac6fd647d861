/*
 * Serves interface texts by key for the language named by one process-wide integer id. The first
 * lookup under an id builds a full key-to-entry table from a new CurrencyCatalog: it finds the
 * culture whose lcid equals the id, then gives each catalog translation that culture's own text
 * or, where the culture has no row, the translation's default text. Tables sit in a shared
 * Hashtable keyed by id until ClearCache empties it. Several hundred getters each turn a number
 * into a key through StringTable.tne and hand it to GetText. A few Format methods pass one of
 * those texts to string.Format as its template.
 */
using System.Linq;

/// <summary>
/// Static lookup of interface texts by key, in the language chosen through CurrentLcid. Tables are
/// loaded one language at a time on first use and stay cached until ClearCache.
/// </summary>
public static class Localizer {
    /// <summary>
    /// The id the static constructor selects. LoadTranslations compares CurrentLcid with each
    /// culture's lcid field, so English lookups depend on the catalog holding a culture whose lcid
    /// is exactly 9; without one, the first English lookup throws from First.
    /// </summary>
    internal const int EnglishLcid = 9;
    internal const int SimplifiedChineseLcid = 2052;
    /// <summary>
    /// Maps a language id (a boxed int) to its Dictionary&lt;string, TranslationEntry&gt;. An id
    /// absent from the table has not been loaded yet.
    /// </summary>
    private static System.Collections.Hashtable cache;
    /// <summary>
    /// Backing field for CurrentLcid. Because it is static, it holds one language for the whole
    /// process. Every caller and every thread reads and writes the same value, and nothing in this
    /// class takes a lock around it.
    /// </summary>
    private static int currentLcid;
    /// <summary>
    /// Runs once, before the first access to any member of the class. If it throws, the runtime
    /// wraps the error in TypeInitializationException, and every later access to Localizer throws
    /// as well.
    /// </summary>
    static Localizer() {
        // Called first, so it is in place before any lookup creates a CurrencyCatalog.
        CachedAssemblyResolver.RegisterResolver();
        // Must exist before the CurrentLcid assignment below and before any lookup. GetText and
        // LoadTranslations index it directly, so a null cache would make the first read throw
        // NullReferenceException.
        cache = new System.Collections.Hashtable();
        // Lookups use English until CurrentLcid is set.
        CurrentLcid = EnglishLcid;
    }
    /// <summary>
    /// Changing the id neither clears nor reloads anything. Tables of other languages stay cached,
    /// and the next lookup loads the new language only if it was never loaded before.
    /// </summary>
    public static int CurrentLcid {
        get {
            // GetText reads this property several times in one call: for the cache check, for the
            // check after loading, and again through the recursion. A value changed between those
            // reads can send one lookup to two different ids.
            return currentLcid;
        }
        set {
            // Stores any int, including negative values and ids no culture carries, without
            // checking it against the catalog. A bad id is noticed only at the next lookup, as the
            // InvalidOperationException thrown by the culture query in LoadTranslations.
            currentLcid = value;
        }
    }
    /// <summary>
    /// Drops the tables of all languages, not only the current one. The next lookup in each
    /// language reads the data store again.
    /// </summary>
    internal static void ClearCache() {
        // The Hashtable instance itself is kept and only its entries go. CurrentLcid is left
        // unchanged, so the next lookup reloads that same language from a new CurrencyCatalog.
        cache.Clear();
    }
    /// <summary>
    /// Returns the text for key in the language CurrentLcid names at the moment of the call. The
    /// first lookup in a language loads that language's whole table; later lookups are dictionary
    /// reads.
    /// </summary>
    private static string GetText(string key) {
        // Hashtable returns null for an id that was never loaded, and casting null to the
        // dictionary type succeeds. So null here means "not loaded yet" rather than an error.
        System.Collections.Generic.Dictionary<string, TranslationEntry> translations = (System.Collections.Generic.Dictionary<string, TranslationEntry>)cache[CurrentLcid];
        // Indexing the Hashtable with an int boxes the id. Hashtable compares boxed keys with
        // Equals, so an id stored by LoadTranslations under one boxing is found again under
        // another.
        if (translations != null) {
            // The lookup uses the default comparer of a string-keyed Dictionary, which is ordinal
            // and case-sensitive, so a key that differs only in letter case falls through to the
            // empty result. A null key makes ContainsKey throw ArgumentNullException.
            if (translations.ContainsKey(key)) {
                TranslationEntry entry = translations[key];
                // This path reads only Value. The IsBase64 flag stored with the entry is not
                // checked here, so anything that depends on it happens inside TranslationEntry.
                return entry.Value;
            }
            // A key the data store does not hold gives an empty string, not an exception. Callers
            // cannot tell a missing key from a translation that is really empty.
            return string.Empty;
        }
        // Reached only when the current language has no table yet.
        LoadTranslations();
        // LoadTranslations either caches a table for the current id or throws. This check keeps
        // the recursion below from running when no table is stored.
        if (cache[CurrentLcid] == null) {
            // With a single caller this return is not reached, because LoadTranslations either
            // stores a table under the current id or throws. It matters only when CurrentLcid
            // holds a different id after the load than before it, since the table then sits under
            // the other id.
            return string.Empty;
        }
        // Reached only after a dictionary was cached under the current id, so this second call
        // takes the cached branch above and returns from there.
        return GetText(key);
    }
    /// <summary>
    /// Builds the key-to-entry table for the current language from every translation in the catalog
    /// and stores it under the current id. Each call reads the full catalog, so it should run once
    /// per language until ClearCache empties the cache.
    /// </summary>
    private static void LoadTranslations() {
        // Keeps cache.Add below from throwing for an id that is already present, since
        // Hashtable.Add rejects duplicate keys.
        if (cache[CurrentLcid] != null) {
            // A second guard besides the null test in GetText. Any call that finds a table already
            // stored under the id returns here without building a catalog or reading any
            // translation.
            return;
        }
        // A fresh table for each load. It reaches the cache only after every translation was
        // added, so a load that throws part way leaves no partial table behind.
        System.Collections.Generic.Dictionary<string, TranslationEntry> translations = new System.Collections.Generic.Dictionary<string, TranslationEntry>();
        // The catalog is a local created for this load and is not kept after the method returns.
        CurrencyCatalog catalog = new CurrencyCatalog();
        // First throws InvalidOperationException when no culture in the catalog has the current
        // id. Nothing is cached for that id in that case, so every later lookup in that language
        // tries the whole load again and throws again.
        HxData.Model.Culture culture = catalog.Cultures.Where(c => c.lcid == CurrentLcid).First();
        // Every translation gets an entry, whether or not the current culture has its own text for
        // it. Each language's table thus holds every key of the catalog.
        foreach (HxData.Model.Translation translation in catalog.Translations) {
            // The key is used exactly as stored: nothing trims it or changes its case. A catalog
            // key must therefore match the string StringTable.tne produces character for
            // character. A null key makes the Add below throw ArgumentNullException.
            string key = translation.key;
            // The flag comes from the culture, not from the translation. Every entry of one
            // language therefore carries the same value, including entries that fell back to the
            // default text.
            bool isBase64 = culture.IsBase64;
            // Default text, kept when the current culture has no row of its own.
            string value = translation.value;
            // Only a row whose cultureId matches the current culture counts. If several match, the
            // first one wins. A matching row replaces the default text even when its own value is
            // empty; only a missing row keeps the default.
            HxData.Model.CultureTranslation cultureTranslation = translation.CultureTranslations.Where(ct => ct.cultureId == culture.cultureId).FirstOrDefault();
            // Rows are matched by cultureId, not by lcid. The culture found through its lcid above
            // supplies the id the rows are compared with. For example, a culture with lcid 2052
            // and cultureId 3 picks the first row whose cultureId is 3.
            if (cultureTranslation != null) {
                // The row's value is copied as it is. If that value is null, the entry carries
                // null even though the translation's default text was not null.
                value = cultureTranslation.value;
            }
            // Each translation gets a new entry even when several share the same text. Each load
            // builds its own dictionary, so no entry object is shared between two languages'
            // tables.
            TranslationEntry entry = new TranslationEntry(isBase64, value);
            // Dictionary.Add throws ArgumentException when two translations share a key. The
            // exception leaves the method before cache.Add, so the language stays uncached and the
            // next lookup repeats the whole load.
            translations.Add(key, entry);
        }
        // CurrentLcid must hold the same id for the whole load. The culture query and this Add
        // read it separately, and the table is stored under whatever id it holds at this point.
        cache.Add(CurrentLcid, translations);
    }
    /// <summary>
    /// Each property below reads CurrentLcid on every access, so after a language change it returns
    /// the new language's text without any refresh. A key missing from the store gives an empty
    /// string.
    /// </summary>
    internal static string LocalizedText001 {
        get {
            // StringTable.tne runs on every read, and its result is not kept in this class. The
            // key is therefore worked out again before each dictionary lookup.
            return GetText(StringTable.tne(73731));
        }
    }
    internal static string LocalizedText002 {
        // This works even before any caller has assigned CurrentLcid, because the static
        // constructor has already selected English. The first read of any property then loads the
        // English table.
        get {
            return GetText(StringTable.tne(73740));
        }
    }
    internal static string LocalizedText003 {
        get {
            return GetText(StringTable.tne(73754));
        }
    }
    internal static string LocalizedText004 {
        get {
            return GetText(StringTable.tne(73758));
        }
    }
    internal static string LocalizedText005 {
        get {
            return GetText(StringTable.tne(73773));
        }
    }
    internal static string LocalizedText006 {
        get {
            return GetText(StringTable.tne(73789));
        }
    }
    internal static string LocalizedText007 {
        get {
            return GetText(StringTable.tne(73805));
        }
    }
    internal static string LocalizedText008 {
        get {
            return GetText(StringTable.tne(73820));
        }
    }
    internal static string LocalizedText009 {
        get {
            return GetText(StringTable.tne(73836));
        }
    }
    /// <summary>
    /// Also serves as FormatValue's template. Its stored text in every language may use only {0},
    /// and braces meant literally must be written as {{ and }}.
    /// </summary>
    internal static string LocalizedText010 {
        get {
            return GetText(StringTable.tne(73852));
        }
    }
    internal static string LocalizedText011 {
        get {
            return GetText(StringTable.tne(73876));
        }
    }
    internal static string LocalizedText012 {
        get {
            return GetText(StringTable.tne(73897));
        }
    }
    internal static string LocalizedText013 {
        get {
            return GetText(StringTable.tne(73918));
        }
    }
    internal static string LocalizedText014 {
        get {
            return GetText(StringTable.tne(73937));
        }
    }
    internal static string LocalizedText015 {
        get {
            return GetText(StringTable.tne(73954));
        }
    }
    internal static string LocalizedText016 {
        get {
            return GetText(StringTable.tne(73971));
        }
    }
    internal static string LocalizedText017 {
        get {
            return GetText(StringTable.tne(73992));
        }
    }
    internal static string LocalizedText018 {
        get {
            return GetText(StringTable.tne(74016));
        }
    }
    internal static string LocalizedText019 {
        get {
            return GetText(StringTable.tne(74037));
        }
    }
    internal static string LocalizedText020 {
        get {
            return GetText(StringTable.tne(74057));
        }
    }
    internal static string LocalizedText021 {
        get {
            return GetText(StringTable.tne(74078));
        }
    }
    internal static string LocalizedText022 {
        get {
            return GetText(StringTable.tne(74099));
        }
    }
    /// <summary>
    /// Also FormatItem's template. A caller that reads this property directly gets the raw text,
    /// with placeholders such as {0} left unfilled.
    /// </summary>
    internal static string LocalizedText023 {
        get {
            return GetText(StringTable.tne(74108));
        }
    }
    /// <summary>
    /// Also FormatLabel's template, with the same rule of one placeholder, {0}, as
    /// LocalizedText023.
    /// </summary>
    internal static string LocalizedText024 {
        get {
            return GetText(StringTable.tne(74129));
        }
    }
    internal static string LocalizedText025 {
        get {
            return GetText(StringTable.tne(74149));
        }
    }
    internal static string LocalizedText026 {
        get {
            return GetText(StringTable.tne(74164));
        }
    }
    /// <summary>
    /// Its argument does not continue the rising sequence of its neighbours. The text depends only
    /// on this number, not on where the property sits, so renumbering or reordering properties must
    /// keep each argument with its own property.
    /// </summary>
    internal static string LocalizedText027 {
        get {
            return GetText(StringTable.tne(35860));
        }
    }
    internal static string LocalizedText028 {
        get {
            return GetText(StringTable.tne(74182));
        }
    }
    internal static string LocalizedText029 {
        get {
            return GetText(StringTable.tne(74191));
        }
    }
    internal static string LocalizedText030 {
        get {
            return GetText(StringTable.tne(74213));
        }
    }
    internal static string LocalizedText031 {
        get {
            return GetText(StringTable.tne(74227));
        }
    }
    internal static string LocalizedText032 {
        get {
            return GetText(StringTable.tne(74243));
        }
    }
    internal static string LocalizedText033 {
        get {
            return GetText(StringTable.tne(74259));
        }
    }
    internal static string LocalizedText034 {
        get {
            return GetText(StringTable.tne(74287));
        }
    }
    internal static string LocalizedText035 {
        get {
            return GetText(StringTable.tne(74302));
        }
    }
    internal static string LocalizedText036 {
        get {
            return GetText(StringTable.tne(74328));
        }
    }
    internal static string LocalizedText037 {
        get {
            return GetText(StringTable.tne(74354));
        }
    }
    internal static string LocalizedText038 {
        get {
            return GetText(StringTable.tne(74383));
        }
    }
    internal static string LocalizedText039 {
        get {
            return GetText(StringTable.tne(74421));
        }
    }
    internal static string LocalizedText040 {
        get {
            return GetText(StringTable.tne(74437));
        }
    }
    internal static string LocalizedText041 {
        get {
            return GetText(StringTable.tne(74457));
        }
    }
    internal static string LocalizedText042 {
        get {
            return GetText(StringTable.tne(74470));
        }
    }
    /// <summary>
    /// Another argument outside the rising sequence. If some other member passes the same number to
    /// StringTable.tne, both read the same entry and show the same translation.
    /// </summary>
    internal static string LocalizedText043 {
        get {
            return GetText(StringTable.tne(62295));
        }
    }
    internal static string LocalizedText044 {
        get {
            return GetText(StringTable.tne(74487));
        }
    }
    internal static string LocalizedText045 {
        get {
            return GetText(StringTable.tne(74499));
        }
    }
    internal static string LocalizedText046 {
        get {
            return GetText(StringTable.tne(74518));
        }
    }
    internal static string LocalizedText047 {
        get {
            return GetText(StringTable.tne(74538));
        }
    }
    internal static string LocalizedText048 {
        get {
            return GetText(StringTable.tne(74550));
        }
    }
    internal static string LocalizedText049 {
        get {
            return GetText(StringTable.tne(74567));
        }
    }
    internal static string LocalizedText050 {
        get {
            return GetText(StringTable.tne(74585));
        }
    }
    internal static string LocalizedText051 {
        get {
            return GetText(StringTable.tne(74603));
        }
    }
    internal static string LocalizedText052 {
        get {
            return GetText(StringTable.tne(74619));
        }
    }
    internal static string LocalizedText053 {
        get {
            return GetText(StringTable.tne(74640));
        }
    }
    internal static string LocalizedText054 {
        get {
            return GetText(StringTable.tne(74666));
        }
    }
    internal static string LocalizedText055 {
        get {
            return GetText(StringTable.tne(74695));
        }
    }
    internal static string LocalizedText056 {
        get {
            return GetText(StringTable.tne(74724));
        }
    }
    internal static string LocalizedText057 {
        get {
            return GetText(StringTable.tne(74754));
        }
    }
    internal static string LocalizedText058 {
        get {
            return GetText(StringTable.tne(74788));
        }
    }
    internal static string LocalizedText059 {
        get {
            return GetText(StringTable.tne(74808));
        }
    }
    internal static string LocalizedText060 {
        get {
            return GetText(StringTable.tne(74834));
        }
    }
    internal static string LocalizedText061 {
        get {
            return GetText(StringTable.tne(74846));
        }
    }
    /// <summary>
    /// Also outside the sequence, as with LocalizedText043. The two arguments give separate keys,
    /// and their texts change independently in the data store.
    /// </summary>
    internal static string LocalizedText062 {
        get {
            return GetText(StringTable.tne(62319));
        }
    }
    internal static string LocalizedText063 {
        get {
            return GetText(StringTable.tne(74868));
        }
    }
    internal static string LocalizedText064 {
        get {
            return GetText(StringTable.tne(74889));
        }
    }
    internal static string LocalizedText065 {
        get {
            return GetText(StringTable.tne(74900));
        }
    }
    internal static string LocalizedText066 {
        get {
            return GetText(StringTable.tne(74917));
        }
    }
    internal static string LocalizedText067 {
        get {
            return GetText(StringTable.tne(74933));
        }
    }
    internal static string LocalizedText068 {
        get {
            return GetText(StringTable.tne(74954));
        }
    }
    internal static string LocalizedText069 {
        get {
            return GetText(StringTable.tne(74966));
        }
    }
    internal static string LocalizedText070 {
        get {
            return GetText(StringTable.tne(74982));
        }
    }
    internal static string LocalizedText071 {
        get {
            return GetText(StringTable.tne(74997));
        }
    }
    internal static string LocalizedText072 {
        get {
            return GetText(StringTable.tne(75016));
        }
    }
    internal static string LocalizedText073 {
        get {
            return GetText(StringTable.tne(75030));
        }
    }
    internal static string LocalizedText074 {
        get {
            return GetText(StringTable.tne(75052));
        }
    }
    internal static string LocalizedText075 {
        get {
            return GetText(StringTable.tne(75070));
        }
    }
    internal static string LocalizedText076 {
        get {
            return GetText(StringTable.tne(75095));
        }
    }
    internal static string LocalizedText077 {
        get {
            return GetText(StringTable.tne(75121));
        }
    }
    internal static string LocalizedText078 {
        // If the first read in a language fails inside LoadTranslations, the exception comes out
        // of whichever getter was read first, such as this one, not out of the CurrentLcid setter
        // that chose the language.
        get {
            return GetText(StringTable.tne(75137));
        }
    }
    /// <summary>
    /// Fills a into the LocalizedText023 template, which is fetched in the current language on
    /// every call. An empty template gives an empty result. A template that uses {1} or higher, or
    /// has an unmatched brace, throws FormatException. A null a formats as an empty string. For
    /// example, a template "{0} kW" with a = 12.5 gives "12.5 kW". Numbers are formatted with the
    /// thread's current culture, not with CurrentLcid, so the same call can give "12,5 kW".
    /// </summary>
    internal static string FormatItem(object a) {
        // Because a is typed object, this call binds to the one-argument overload of
        // string.Format. An array passed as a fills {0} with the array's ToString text rather than
        // spreading over {0}, {1}. Reading LocalizedText023 here can itself start the first load
        // for the language.
        return string.Format(LocalizedText023, a);
    }
    internal static string LocalizedText079 {
        get {
            return GetText(StringTable.tne(75150));
        }
    }
    internal static string LocalizedText080 {
        get {
            return GetText(StringTable.tne(75155));
        }
    }
    internal static string LocalizedText081 {
        get {
            return GetText(StringTable.tne(75168));
        }
    }
    internal static string LocalizedText082 {
        get {
            return GetText(StringTable.tne(75189));
        }
    }
    internal static string LocalizedText083 {
        get {
            return GetText(StringTable.tne(75205));
        }
    }
    internal static string LocalizedText084 {
        get {
            return GetText(StringTable.tne(75222));
        }
    }
    internal static string LocalizedText085 {
        get {
            return GetText(StringTable.tne(75233));
        }
    }
    internal static string LocalizedText086 {
        get {
            return GetText(StringTable.tne(75244));
        }
    }
    internal static string LocalizedText087 {
        get {
            return GetText(StringTable.tne(75267));
        }
    }
    internal static string LocalizedText088 {
        get {
            return GetText(StringTable.tne(75281));
        }
    }
    internal static string LocalizedText089 {
        get {
            return GetText(StringTable.tne(75304));
        }
    }
    internal static string LocalizedText090 {
        get {
            return GetText(StringTable.tne(75320));
        }
    }
    internal static string LocalizedText091 {
        get {
            return GetText(StringTable.tne(75341));
        }
    }
    internal static string LocalizedText092 {
        get {
            return GetText(StringTable.tne(75357));
        }
    }
    internal static string LocalizedText093 {
        get {
            return GetText(StringTable.tne(75378));
        }
    }
    internal static string LocalizedText094 {
        get {
            return GetText(StringTable.tne(75398));
        }
    }
    internal static string LocalizedText095 {
        get {
            return GetText(StringTable.tne(75424));
        }
    }
    internal static string LocalizedText096 {
        get {
            return GetText(StringTable.tne(75441));
        }
    }
    internal static string LocalizedText097 {
        get {
            return GetText(StringTable.tne(75458));
        }
    }
    /// <summary>
    /// Same rules as FormatItem, with the LocalizedText010 template.
    /// </summary>
    internal static string FormatValue(object a) {
        // LocalizedText010's placeholders come from the data store, not from this code. A
        // translation that leaves out {0} drops a without an error, because string.Format ignores
        // unused arguments.
        return string.Format(LocalizedText010, a);
    }
    /// <summary>
    /// The LocalizedText157 template may use {0} and {1}, in any order, or leave either one out.
    /// {2} or higher throws FormatException. For example, "{0} of {1}" with 3 and 8 gives "3 of 8",
    /// and "{1}/{0}" with the same values gives "8/3".
    /// </summary>
    internal static string FormatPair(object a, object b) {
        // Both values arrive boxed as object. Numbers and dates are formatted through their own
        // ToString with the thread's current culture. A null in either slot becomes an empty
        // string at that placeholder.
        return string.Format(LocalizedText157, a, b);
    }
    /// <summary>
    /// Same rules as FormatPair, with the LocalizedText159 template.
    /// </summary>
    internal static string FormatItemPair(object a, object b) {
        // Differs from FormatPair only in which template it reads. If one language's
        // LocalizedText159 uses only {0}, b disappears for that language alone, while languages
        // whose template has {1} still show it.
        return string.Format(LocalizedText159, a, b);
    }
    internal static string LocalizedText098 {
        get {
            return GetText(StringTable.tne(75478));
        }
    }
    internal static string LocalizedText099 {
        get {
            return GetText(StringTable.tne(75493));
        }
    }
    internal static string LocalizedText100 {
        get {
            return GetText(StringTable.tne(75508));
        }
    }
    internal static string LocalizedText101 {
        get {
            return GetText(StringTable.tne(75522));
        }
    }
    internal static string LocalizedText102 {
        get {
            return GetText(StringTable.tne(75543));
        }
    }
    internal static string LocalizedText103 {
        get {
            return GetText(StringTable.tne(75556));
        }
    }
    /// <summary>
    /// Same rules as FormatItem, with the LocalizedText024 template.
    /// </summary>
    internal static string FormatLabel(object a) {
        // When LocalizedText024 is empty, because the key is missing or the translation is blank,
        // string.Format returns an empty string whatever a holds.
        return string.Format(LocalizedText024, a);
    }
    internal static string LocalizedText104 {
        get {
            return GetText(StringTable.tne(75575));
        }
    }
    internal static string LocalizedText105 {
        get {
            return GetText(StringTable.tne(75596));
        }
    }
    internal static string LocalizedText106 {
        get {
            return GetText(StringTable.tne(75620));
        }
    }
    /// <summary>
    /// Same rules as FormatItem, with the LocalizedText130 template.
    /// </summary>
    internal static string FormatCaption(object a) {
        // LocalizedText130 is declared further down. The order of declaration has no effect on
        // static property access, so the two members can be placed anywhere in the class without
        // changing results.
        return string.Format(LocalizedText130, a);
    }
    internal static string LocalizedText107 {
        get {
            return GetText(StringTable.tne(75652));
        }
    }
    /// <summary>
    /// Same rules as FormatItem, with the LocalizedText131 template.
    /// </summary>
    internal static string FormatMessage(object a) {
        // If GetText ever yields null for LocalizedText131, string.Format throws
        // ArgumentNullException here instead of returning an empty string.
        return string.Format(LocalizedText131, a);
    }
    internal static string LocalizedText108 {
        get {
            return GetText(StringTable.tne(75669));
        }
    }
    internal static string LocalizedText109 {
        get {
            return GetText(StringTable.tne(75679));
        }
    }
    internal static string LocalizedText110 {
        get {
            return GetText(StringTable.tne(75701));
        }
    }
    internal static string LocalizedText111 {
        get {
            return GetText(StringTable.tne(75726));
        }
    }
    /// <summary>
    /// Same rules as FormatItem, with the LocalizedText132 template.
    /// </summary>
    internal static string FormatHint(object a) {
        // An unmatched brace in LocalizedText132's stored text throws only here, when the text is
        // formatted. The load accepts any text, and a direct read of the property also succeeds.
        return string.Format(LocalizedText132, a);
    }
    internal static string LocalizedText112 {
        get {
            return GetText(StringTable.tne(75760));
        }
    }
    internal static string LocalizedText113 {
        get {
            return GetText(StringTable.tne(75784));
        }
    }
    internal static string LocalizedText114 {
        get {
            return GetText(StringTable.tne(75794));
        }
    }
    internal static string LocalizedText115 {
        get {
            return GetText(StringTable.tne(75806));
        }
    }
    internal static string LocalizedText116 {
        get {
            return GetText(StringTable.tne(75827));
        }
    }
    internal static string LocalizedText117 {
        get {
            return GetText(StringTable.tne(75844));
        }
    }
    internal static string LocalizedText118 {
        get {
            return GetText(StringTable.tne(75860));
        }
    }
    internal static string LocalizedText119 {
        get {
            return GetText(StringTable.tne(75877));
        }
    }
    internal static string LocalizedText120 {
        get {
            return GetText(StringTable.tne(75905));
        }
    }
    internal static string LocalizedText121 {
        get {
            return GetText(StringTable.tne(75916));
        }
    }
    internal static string LocalizedText122 {
        get {
            return GetText(StringTable.tne(75932));
        }
    }
    internal static string LocalizedText123 {
        get {
            return GetText(StringTable.tne(75949));
        }
    }
    internal static string LocalizedText124 {
        get {
            return GetText(StringTable.tne(75967));
        }
    }
    internal static string LocalizedText125 {
        get {
            return GetText(StringTable.tne(75982));
        }
    }
    internal static string LocalizedText126 {
        get {
            return GetText(StringTable.tne(76000));
        }
    }
    internal static string LocalizedText127 {
        get {
            return GetText(StringTable.tne(76019));
        }
    }
    internal static string LocalizedText128 {
        get {
            return GetText(StringTable.tne(76032));
        }
    }
    internal static string LocalizedText129 {
        get {
            return GetText(StringTable.tne(76053));
        }
    }
    /// <summary>
    /// Template of FormatCaption, which is declared earlier in the class, and may use only {0}.
    /// </summary>
    internal static string LocalizedText130 {
        get {
            return GetText(StringTable.tne(76077));
        }
    }
    /// <summary>
    /// Template of FormatMessage. A stored translation that adds {1} makes FormatMessage throw
    /// FormatException in that language only.
    /// </summary>
    internal static string LocalizedText131 {
        get {
            return GetText(StringTable.tne(76098));
        }
    }
    /// <summary>
    /// Template of FormatHint, with the same single-placeholder limit as the other one-argument
    /// templates.
    /// </summary>
    internal static string LocalizedText132 {
        get {
            return GetText(StringTable.tne(76110));
        }
    }
    internal static string LocalizedText133 {
        get {
            return GetText(StringTable.tne(76128));
        }
    }
    internal static string LocalizedText134 {
        get {
            return GetText(StringTable.tne(76142));
        }
    }
    internal static string LocalizedText135 {
        get {
            return GetText(StringTable.tne(76164));
        }
    }
    internal static string LocalizedText136 {
        get {
            return GetText(StringTable.tne(76190));
        }
    }
    internal static string LocalizedText137 {
        get {
            return GetText(StringTable.tne(76204));
        }
    }
    internal static string LocalizedText138 {
        get {
            return GetText(StringTable.tne(76224));
        }
    }
    internal static string LocalizedText139 {
        get {
            return GetText(StringTable.tne(76256));
        }
    }
    internal static string LocalizedText140 {
        get {
            return GetText(StringTable.tne(76286));
        }
    }
    internal static string LocalizedText141 {
        get {
            return GetText(StringTable.tne(76300));
        }
    }
    internal static string LocalizedText142 {
        get {
            return GetText(StringTable.tne(76319));
        }
    }
    internal static string LocalizedText143 {
        get {
            return GetText(StringTable.tne(76355));
        }
    }
    internal static string LocalizedText144 {
        get {
            return GetText(StringTable.tne(76373));
        }
    }
    internal static string LocalizedText145 {
        get {
            return GetText(StringTable.tne(76385));
        }
    }
    internal static string LocalizedText146 {
        get {
            return GetText(StringTable.tne(76401));
        }
    }
    internal static string LocalizedText147 {
        get {
            return GetText(StringTable.tne(76422));
        }
    }
    internal static string LocalizedText148 {
        get {
            return GetText(StringTable.tne(76438));
        }
    }
    internal static string LocalizedText149 {
        get {
            return GetText(StringTable.tne(76455));
        }
    }
    internal static string LocalizedText150 {
        get {
            return GetText(StringTable.tne(76495));
        }
    }
    internal static string LocalizedText151 {
        get {
            return GetText(StringTable.tne(76510));
        }
    }
    internal static string LocalizedText152 {
        get {
            return GetText(StringTable.tne(76542));
        }
    }
    internal static string LocalizedText153 {
        get {
            return GetText(StringTable.tne(76573));
        }
    }
    internal static string LocalizedText154 {
        get {
            return GetText(StringTable.tne(76602));
        }
    }
    internal static string LocalizedText155 {
        get {
            return GetText(StringTable.tne(76631));
        }
    }
    internal static string LocalizedText156 {
        get {
            return GetText(StringTable.tne(76654));
        }
    }
    /// <summary>
    /// Template of FormatPair, so its translations may use {0} and {1} in any order, but nothing
    /// higher.
    /// </summary>
    internal static string LocalizedText157 {
        get {
            return GetText(StringTable.tne(76673));
        }
    }
    internal static string LocalizedText158 {
        get {
            return GetText(StringTable.tne(76693));
        }
    }
    /// <summary>
    /// Template of FormatItemPair, with the same two-placeholder limit as LocalizedText157.
    /// </summary>
    internal static string LocalizedText159 {
        get {
            return GetText(StringTable.tne(76725));
        }
    }
    internal static string LocalizedText160 {
        get {
            return GetText(StringTable.tne(76745));
        }
    }
    internal static string LocalizedText161 {
        get {
            return GetText(StringTable.tne(76758));
        }
    }
    /// <summary>
    /// Template of FormatError, declared a few members below, and limited to {0}.
    /// </summary>
    internal static string LocalizedText162 {
        get {
            return GetText(StringTable.tne(76773));
        }
    }
    internal static string LocalizedText163 {
        get {
            return GetText(StringTable.tne(76787));
        }
    }
    internal static string LocalizedText164 {
        get {
            return GetText(StringTable.tne(76808));
        }
    }
    internal static string LocalizedText165 {
        get {
            return GetText(StringTable.tne(76828));
        }
    }
    internal static string LocalizedText166 {
        get {
            return GetText(StringTable.tne(76838));
        }
    }
    internal static string LocalizedText167 {
        get {
            return GetText(StringTable.tne(76859));
        }
    }
    /// <summary>
    /// Same rules as FormatItem, with the LocalizedText162 template.
    /// </summary>
    internal static string FormatError(object a) {
        // The template is fetched and parsed again on every call. Nothing is precompiled or kept
        // here, so a change to CurrentLcid shows in the very next result.
        return string.Format(LocalizedText162, a);
    }
    /// <summary>
    /// Same rules as FormatItem, with the LocalizedText299 template.
    /// </summary>
    internal static string FormatNotice(object a) {
        // Example: with the template "Saved {0}", a = 7 gives "Saved 7" and a = null gives "Saved
        // " with a trailing space. The placeholder is replaced by nothing; it is not dropped
        // together with the space before it.
        return string.Format(LocalizedText299, a);
    }
    internal static string LocalizedText168 {
        get {
            return GetText(StringTable.tne(76869));
        }
    }
    internal static string LocalizedText169 {
        get {
            return GetText(StringTable.tne(76889));
        }
    }
    internal static string LocalizedText170 {
        get {
            return GetText(StringTable.tne(76911));
        }
    }
    internal static string LocalizedText171 {
        get {
            return GetText(StringTable.tne(76923));
        }
    }
    internal static string LocalizedText172 {
        get {
            return GetText(StringTable.tne(76941));
        }
    }
    internal static string LocalizedText173 {
        get {
            return GetText(StringTable.tne(76957));
        }
    }
    internal static string LocalizedText174 {
        get {
            return GetText(StringTable.tne(76982));
        }
    }
    internal static string LocalizedText175 {
        get {
            return GetText(StringTable.tne(77009));
        }
    }
    internal static string LocalizedText176 {
        get {
            return GetText(StringTable.tne(77022));
        }
    }
    internal static string LocalizedText177 {
        get {
            return GetText(StringTable.tne(77036));
        }
    }
    internal static string LocalizedText178 {
        get {
            return GetText(StringTable.tne(77050));
        }
    }
    internal static string LocalizedText179 {
        get {
            return GetText(StringTable.tne(77069));
        }
    }
    internal static string LocalizedText180 {
        get {
            return GetText(StringTable.tne(77091));
        }
    }
    internal static string LocalizedText181 {
        get {
            return GetText(StringTable.tne(77116));
        }
    }
    internal static string LocalizedText182 {
        get {
            return GetText(StringTable.tne(77150));
        }
    }
    internal static string LocalizedText183 {
        get {
            return GetText(StringTable.tne(77170));
        }
    }
    internal static string LocalizedText184 {
        get {
            return GetText(StringTable.tne(77193));
        }
    }
    internal static string LocalizedText185 {
        get {
            return GetText(StringTable.tne(77211));
        }
    }
    internal static string LocalizedText186 {
        get {
            return GetText(StringTable.tne(77232));
        }
    }
    internal static string LocalizedText187 {
        get {
            return GetText(StringTable.tne(77262));
        }
    }
    internal static string LocalizedText188 {
        get {
            return GetText(StringTable.tne(77280));
        }
    }
    internal static string LocalizedText189 {
        get {
            return GetText(StringTable.tne(77301));
        }
    }
    internal static string LocalizedText190 {
        get {
            return GetText(StringTable.tne(77331));
        }
    }
    internal static string LocalizedText191 {
        get {
            return GetText(StringTable.tne(77342));
        }
    }
    internal static string LocalizedText192 {
        get {
            return GetText(StringTable.tne(77363));
        }
    }
    internal static string LocalizedText193 {
        get {
            return GetText(StringTable.tne(77391));
        }
    }
    /// <summary>
    /// The lowest argument in the class, far from its neighbours. The key it yields is still looked
    /// up in the same per-language table as every other property, so reading it starts no extra
    /// load.
    /// </summary>
    internal static string LocalizedText194 {
        get {
            return GetText(StringTable.tne(22986));
        }
    }
    internal static string LocalizedText195 {
        get {
            return GetText(StringTable.tne(77408));
        }
    }
    internal static string LocalizedText196 {
        get {
            return GetText(StringTable.tne(77433));
        }
    }
    internal static string LocalizedText197 {
        get {
            return GetText(StringTable.tne(77461));
        }
    }
    internal static string LocalizedText198 {
        get {
            return GetText(StringTable.tne(77479));
        }
    }
    internal static string LocalizedText199 {
        get {
            return GetText(StringTable.tne(77499));
        }
    }
    internal static string LocalizedText200 {
        get {
            return GetText(StringTable.tne(77519));
        }
    }
    internal static string LocalizedText201 {
        get {
            return GetText(StringTable.tne(77533));
        }
    }
    /// <summary>
    /// Once a language is loaded, a read costs one call to StringTable.tne plus a ContainsKey and
    /// an indexer call on the cached table. No catalog access takes place.
    /// </summary>
    internal static string LocalizedText202 {
        get {
            return GetText(StringTable.tne(77555));
        }
    }
    internal static string LocalizedText203 {
        get {
            return GetText(StringTable.tne(77580));
        }
    }
    internal static string LocalizedText204 {
        get {
            return GetText(StringTable.tne(77595));
        }
    }
    internal static string LocalizedText205 {
        get {
            return GetText(StringTable.tne(77612));
        }
    }
    internal static string LocalizedText206 {
        get {
            return GetText(StringTable.tne(77645));
        }
    }
    internal static string LocalizedText207 {
        get {
            return GetText(StringTable.tne(77662));
        }
    }
    internal static string LocalizedText208 {
        get {
            return GetText(StringTable.tne(77681));
        }
    }
    internal static string LocalizedText209 {
        get {
            return GetText(StringTable.tne(77703));
        }
    }
    internal static string LocalizedText210 {
        get {
            return GetText(StringTable.tne(77724));
        }
    }
    internal static string LocalizedText211 {
        get {
            return GetText(StringTable.tne(77750));
        }
    }
    internal static string LocalizedText212 {
        get {
            return GetText(StringTable.tne(77766));
        }
    }
    internal static string LocalizedText213 {
        get {
            return GetText(StringTable.tne(77799));
        }
    }
    internal static string LocalizedText214 {
        get {
            return GetText(StringTable.tne(77812));
        }
    }
    internal static string LocalizedText215 {
        get {
            return GetText(StringTable.tne(77825));
        }
    }
    internal static string LocalizedText216 {
        get {
            return GetText(StringTable.tne(77848));
        }
    }
    internal static string LocalizedText217 {
        get {
            return GetText(StringTable.tne(77873));
        }
    }
    internal static string LocalizedText218 {
        get {
            return GetText(StringTable.tne(77887));
        }
    }
    internal static string LocalizedText219 {
        get {
            return GetText(StringTable.tne(77905));
        }
    }
    internal static string LocalizedText220 {
        get {
            return GetText(StringTable.tne(77924));
        }
    }
    internal static string LocalizedText221 {
        get {
            return GetText(StringTable.tne(77948));
        }
    }
    /// <summary>
    /// A read can throw in three ways. TypeInitializationException comes if the static constructor
    /// failed. InvalidOperationException comes if no culture has the current id. ArgumentException
    /// comes if two catalog translations share a key, and the first load in that language then
    /// fails.
    /// </summary>
    internal static string LocalizedText222 {
        get {
            return GetText(StringTable.tne(77971));
        }
    }
    internal static string LocalizedText223 {
        get {
            return GetText(StringTable.tne(78003));
        }
    }
    internal static string LocalizedText224 {
        get {
            return GetText(StringTable.tne(78018));
        }
    }
    internal static string LocalizedText225 {
        get {
            return GetText(StringTable.tne(78028));
        }
    }
    internal static string LocalizedText226 {
        get {
            return GetText(StringTable.tne(78039));
        }
    }
    internal static string LocalizedText227 {
        get {
            return GetText(StringTable.tne(78052));
        }
    }
    internal static string LocalizedText228 {
        get {
            return GetText(StringTable.tne(78074));
        }
    }
    internal static string LocalizedText229 {
        get {
            return GetText(StringTable.tne(78106));
        }
    }
    internal static string LocalizedText230 {
        get {
            return GetText(StringTable.tne(78124));
        }
    }
    internal static string LocalizedText231 {
        get {
            return GetText(StringTable.tne(78158));
        }
    }
    internal static string LocalizedText232 {
        get {
            return GetText(StringTable.tne(78198));
        }
    }
    internal static string LocalizedText233 {
        get {
            return GetText(StringTable.tne(78219));
        }
    }
    internal static string LocalizedText234 {
        get {
            return GetText(StringTable.tne(78243));
        }
    }
    internal static string LocalizedText235 {
        get {
            return GetText(StringTable.tne(78276));
        }
    }
    internal static string LocalizedText236 {
        get {
            return GetText(StringTable.tne(78306));
        }
    }
    internal static string LocalizedText237 {
        get {
            return GetText(StringTable.tne(78332));
        }
    }
    internal static string LocalizedText238 {
        get {
            return GetText(StringTable.tne(78348));
        }
    }
    internal static string LocalizedText239 {
        get {
            return GetText(StringTable.tne(78366));
        }
    }
    internal static string LocalizedText240 {
        get {
            return GetText(StringTable.tne(78385));
        }
    }
    internal static string LocalizedText241 {
        get {
            return GetText(StringTable.tne(78402));
        }
    }
    /// <summary>
    /// If the catalog has this key but the current culture has no row for it, the result is the
    /// translation's default text. A partly translated language therefore mixes its own texts with
    /// default ones.
    /// </summary>
    internal static string LocalizedText242 {
        get {
            return GetText(StringTable.tne(78418));
        }
    }
    internal static string LocalizedText243 {
        get {
            return GetText(StringTable.tne(78437));
        }
    }
    internal static string LocalizedText244 {
        get {
            return GetText(StringTable.tne(78459));
        }
    }
    internal static string LocalizedText245 {
        get {
            return GetText(StringTable.tne(78481));
        }
    }
    internal static string LocalizedText246 {
        get {
            return GetText(StringTable.tne(78506));
        }
    }
    internal static string LocalizedText247 {
        get {
            return GetText(StringTable.tne(78540));
        }
    }
    internal static string LocalizedText248 {
        get {
            return GetText(StringTable.tne(78552));
        }
    }
    internal static string LocalizedText249 {
        get {
            return GetText(StringTable.tne(78577));
        }
    }
    internal static string LocalizedText250 {
        get {
            return GetText(StringTable.tne(78603));
        }
    }
    internal static string LocalizedText251 {
        get {
            return GetText(StringTable.tne(78620));
        }
    }
    internal static string LocalizedText252 {
        get {
            return GetText(StringTable.tne(78638));
        }
    }
    internal static string LocalizedText253 {
        get {
            return GetText(StringTable.tne(78655));
        }
    }
    internal static string LocalizedText254 {
        get {
            return GetText(StringTable.tne(78677));
        }
    }
    internal static string LocalizedText255 {
        get {
            return GetText(StringTable.tne(78697));
        }
    }
    internal static string LocalizedText256 {
        get {
            return GetText(StringTable.tne(78718));
        }
    }
    internal static string LocalizedText257 {
        get {
            return GetText(StringTable.tne(78740));
        }
    }
    internal static string LocalizedText258 {
        get {
            return GetText(StringTable.tne(78758));
        }
    }
    internal static string LocalizedText259 {
        get {
            return GetText(StringTable.tne(78775));
        }
    }
    internal static string LocalizedText260 {
        get {
            return GetText(StringTable.tne(78790));
        }
    }
    internal static string LocalizedText261 {
        get {
            return GetText(StringTable.tne(78809));
        }
    }
    /// <summary>
    /// A key missing from the store gives string.Empty, never null. Whether a key that is present
    /// can yield null depends on the value stored in its entry.
    /// </summary>
    internal static string LocalizedText262 {
        get {
            return GetText(StringTable.tne(78827));
        }
    }
    internal static string LocalizedText263 {
        get {
            return GetText(StringTable.tne(78854));
        }
    }
    internal static string LocalizedText264 {
        get {
            return GetText(StringTable.tne(78872));
        }
    }
    internal static string LocalizedText265 {
        get {
            return GetText(StringTable.tne(78883));
        }
    }
    internal static string LocalizedText266 {
        get {
            return GetText(StringTable.tne(78900));
        }
    }
    internal static string LocalizedText267 {
        get {
            return GetText(StringTable.tne(78925));
        }
    }
    internal static string LocalizedText268 {
        get {
            return GetText(StringTable.tne(78939));
        }
    }
    internal static string LocalizedText269 {
        get {
            return GetText(StringTable.tne(78963));
        }
    }
    internal static string LocalizedText270 {
        get {
            return GetText(StringTable.tne(78984));
        }
    }
    internal static string LocalizedText271 {
        get {
            return GetText(StringTable.tne(78999));
        }
    }
    internal static string LocalizedText272 {
        get {
            return GetText(StringTable.tne(79020));
        }
    }
    internal static string LocalizedText273 {
        get {
            return GetText(StringTable.tne(79036));
        }
    }
    internal static string LocalizedText274 {
        get {
            return GetText(StringTable.tne(79058));
        }
    }
    internal static string LocalizedText275 {
        get {
            return GetText(StringTable.tne(79071));
        }
    }
    internal static string LocalizedText276 {
        get {
            return GetText(StringTable.tne(79088));
        }
    }
    internal static string LocalizedText277 {
        get {
            return GetText(StringTable.tne(79111));
        }
    }
    internal static string LocalizedText278 {
        get {
            return GetText(StringTable.tne(79126));
        }
    }
    internal static string LocalizedText279 {
        get {
            return GetText(StringTable.tne(79148));
        }
    }
    internal static string LocalizedText280 {
        get {
            return GetText(StringTable.tne(79162));
        }
    }
    internal static string LocalizedText281 {
        get {
            return GetText(StringTable.tne(79181));
        }
    }
    /// <summary>
    /// Example of a language switch. With CurrentLcid at 9 this returns the English table's text.
    /// After setting it to 2052, the next read loads that table if it has none yet, then returns
    /// the culture's own row or the default text.
    /// </summary>
    internal static string LocalizedText282 {
        get {
            return GetText(StringTable.tne(79194));
        }
    }
    internal static string LocalizedText283 {
        get {
            return GetText(StringTable.tne(79212));
        }
    }
    internal static string LocalizedText284 {
        get {
            return GetText(StringTable.tne(79233));
        }
    }
    internal static string LocalizedText285 {
        get {
            return GetText(StringTable.tne(79252));
        }
    }
    internal static string LocalizedText286 {
        get {
            return GetText(StringTable.tne(79279));
        }
    }
    internal static string LocalizedText287 {
        get {
            return GetText(StringTable.tne(79298));
        }
    }
    internal static string LocalizedText288 {
        get {
            return GetText(StringTable.tne(79315));
        }
    }
    internal static string LocalizedText289 {
        get {
            return GetText(StringTable.tne(79329));
        }
    }
    internal static string LocalizedText290 {
        get {
            return GetText(StringTable.tne(79353));
        }
    }
    internal static string LocalizedText291 {
        get {
            return GetText(StringTable.tne(79376));
        }
    }
    internal static string LocalizedText292 {
        get {
            return GetText(StringTable.tne(79389));
        }
    }
    internal static string LocalizedText293 {
        get {
            return GetText(StringTable.tne(79402));
        }
    }
    internal static string LocalizedText294 {
        get {
            return GetText(StringTable.tne(79414));
        }
    }
    internal static string LocalizedText295 {
        get {
            return GetText(StringTable.tne(79434));
        }
    }
    internal static string LocalizedText296 {
        get {
            return GetText(StringTable.tne(79452));
        }
    }
    internal static string LocalizedText297 {
        get {
            return GetText(StringTable.tne(79464));
        }
    }
    internal static string LocalizedText298 {
        get {
            return GetText(StringTable.tne(79484));
        }
    }
    /// <summary>
    /// Template of FormatNotice, which is declared far above it, and may use only {0}.
    /// </summary>
    internal static string LocalizedText299 {
        get {
            return GetText(StringTable.tne(79505));
        }
    }
    internal static string LocalizedText300 {
        get {
            return GetText(StringTable.tne(79526));
        }
    }
    internal static string LocalizedText301 {
        get {
            return GetText(StringTable.tne(79559));
        }
    }
    internal static string LocalizedText302 {
        get {
            return GetText(StringTable.tne(79582));
        }
    }
    internal static string LocalizedText303 {
        get {
            return GetText(StringTable.tne(79602));
        }
    }
    internal static string LocalizedText304 {
        get {
            return GetText(StringTable.tne(79618));
        }
    }
    internal static string LocalizedText305 {
        get {
            return GetText(StringTable.tne(79641));
        }
    }
    internal static string LocalizedText306 {
        get {
            return GetText(StringTable.tne(79669));
        }
    }
    internal static string LocalizedText307 {
        get {
            return GetText(StringTable.tne(79699));
        }
    }
    internal static string LocalizedText308 {
        get {
            return GetText(StringTable.tne(79723));
        }
    }
    internal static string LocalizedText309 {
        get {
            return GetText(StringTable.tne(79761));
        }
    }
    internal static string LocalizedText310 {
        get {
            return GetText(StringTable.tne(79777));
        }
    }
    internal static string LocalizedText311 {
        get {
            return GetText(StringTable.tne(79800));
        }
    }
    internal static string LocalizedText312 {
        get {
            return GetText(StringTable.tne(79824));
        }
    }
    internal static string LocalizedText313 {
        get {
            return GetText(StringTable.tne(79845));
        }
    }
    internal static string LocalizedText314 {
        get {
            return GetText(StringTable.tne(79854));
        }
    }
    internal static string LocalizedText315 {
        get {
            return GetText(StringTable.tne(79884));
        }
    }
    internal static string LocalizedText316 {
        get {
            return GetText(StringTable.tne(79902));
        }
    }
    internal static string LocalizedText317 {
        get {
            return GetText(StringTable.tne(79933));
        }
    }
    internal static string LocalizedText318 {
        get {
            return GetText(StringTable.tne(79955));
        }
    }
    internal static string LocalizedText319 {
        get {
            return GetText(StringTable.tne(79983));
        }
    }
    internal static string LocalizedText320 {
        get {
            return GetText(StringTable.tne(80008));
        }
    }
    internal static string LocalizedText321 {
        get {
            return GetText(StringTable.tne(80028));
        }
    }
    /// <summary>
    /// After ClearCache, the next read of this property or of any other reloads the current
    /// language from a new CurrencyCatalog before it returns.
    /// </summary>
    internal static string LocalizedText322 {
        get {
            return GetText(StringTable.tne(80048));
        }
    }
    internal static string LocalizedText323 {
        get {
            return GetText(StringTable.tne(80075));
        }
    }
    internal static string LocalizedText324 {
        get {
            return GetText(StringTable.tne(80104));
        }
    }
    internal static string LocalizedText325 {
        get {
            return GetText(StringTable.tne(80137));
        }
    }
    internal static string LocalizedText326 {
        get {
            return GetText(StringTable.tne(80165));
        }
    }
    internal static string LocalizedText327 {
        get {
            return GetText(StringTable.tne(80177));
        }
    }
    internal static string LocalizedText328 {
        get {
            return GetText(StringTable.tne(80190));
        }
    }
    internal static string LocalizedText329 {
        get {
            return GetText(StringTable.tne(80211));
        }
    }
    internal static string LocalizedText330 {
        get {
            return GetText(StringTable.tne(80237));
        }
    }
    internal static string LocalizedText331 {
        get {
            return GetText(StringTable.tne(80266));
        }
    }
    internal static string LocalizedText332 {
        get {
            return GetText(StringTable.tne(80285));
        }
    }
    internal static string LocalizedText333 {
        get {
            return GetText(StringTable.tne(80323));
        }
    }
    internal static string LocalizedText334 {
        get {
            return GetText(StringTable.tne(80335));
        }
    }
    internal static string LocalizedText335 {
        get {
            return GetText(StringTable.tne(80349));
        }
    }
    internal static string LocalizedText336 {
        get {
            return GetText(StringTable.tne(80365));
        }
    }
    internal static string LocalizedText337 {
        get {
            return GetText(StringTable.tne(80383));
        }
    }
    internal static string LocalizedText338 {
        get {
            return GetText(StringTable.tne(80405));
        }
    }
    internal static string LocalizedText339 {
        get {
            return GetText(StringTable.tne(80433));
        }
    }
    internal static string LocalizedText340 {
        get {
            return GetText(StringTable.tne(80454));
        }
    }
    internal static string LocalizedText341 {
        get {
            return GetText(StringTable.tne(80470));
        }
    }
    /// <summary>
    /// When the key is missing from the store, every language returns an empty string for it,
    /// because every language's table holds exactly the catalog's set of keys.
    /// </summary>
    internal static string LocalizedText342 {
        get {
            return GetText(StringTable.tne(80485));
        }
    }
    internal static string LocalizedText343 {
        get {
            return GetText(StringTable.tne(80499));
        }
    }
    internal static string LocalizedText344 {
        get {
            return GetText(StringTable.tne(80521));
        }
    }
    internal static string LocalizedText345 {
        get {
            return GetText(StringTable.tne(80539));
        }
    }
    internal static string LocalizedText346 {
        get {
            return GetText(StringTable.tne(80552));
        }
    }
    internal static string LocalizedText347 {
        get {
            return GetText(StringTable.tne(80570));
        }
    }
    internal static string LocalizedText348 {
        get {
            return GetText(StringTable.tne(80588));
        }
    }
    internal static string LocalizedText349 {
        get {
            return GetText(StringTable.tne(80614));
        }
    }
    internal static string LocalizedText350 {
        get {
            return GetText(StringTable.tne(80643));
        }
    }
    internal static string LocalizedText351 {
        get {
            return GetText(StringTable.tne(80668));
        }
    }
    internal static string LocalizedText352 {
        get {
            return GetText(StringTable.tne(80693));
        }
    }
    internal static string LocalizedText353 {
        get {
            return GetText(StringTable.tne(80721));
        }
    }
    internal static string LocalizedText354 {
        get {
            return GetText(StringTable.tne(80744));
        }
    }
    internal static string LocalizedText355 {
        get {
            return GetText(StringTable.tne(80770));
        }
    }
    internal static string LocalizedText356 {
        get {
            return GetText(StringTable.tne(80782));
        }
    }
    internal static string LocalizedText357 {
        get {
            return GetText(StringTable.tne(80797));
        }
    }
    internal static string LocalizedText358 {
        get {
            return GetText(StringTable.tne(80817));
        }
    }
    internal static string LocalizedText359 {
        get {
            return GetText(StringTable.tne(80834));
        }
    }
    internal static string LocalizedText360 {
        get {
            return GetText(StringTable.tne(80855));
        }
    }
    internal static string LocalizedText361 {
        get {
            return GetText(StringTable.tne(80882));
        }
    }
    /// <summary>
    /// Two reads of this property can return different strings if CurrentLcid changes between them.
    /// Texts read for one screen share a language only while the id stays the same.
    /// </summary>
    internal static string LocalizedText362 {
        get {
            return GetText(StringTable.tne(80904));
        }
    }
    internal static string LocalizedText363 {
        get {
            return GetText(StringTable.tne(80925));
        }
    }
    internal static string LocalizedText364 {
        get {
            return GetText(StringTable.tne(80944));
        }
    }
    internal static string LocalizedText365 {
        get {
            return GetText(StringTable.tne(80960));
        }
    }
    internal static string LocalizedText366 {
        get {
            return GetText(StringTable.tne(80979));
        }
    }
    internal static string LocalizedText367 {
        get {
            return GetText(StringTable.tne(80990));
        }
    }
    internal static string LocalizedText368 {
        get {
            return GetText(StringTable.tne(81009));
        }
    }
    internal static string LocalizedText369 {
        get {
            return GetText(StringTable.tne(81025));
        }
    }
    internal static string LocalizedText370 {
        get {
            return GetText(StringTable.tne(81042));
        }
    }
    internal static string LocalizedText371 {
        get {
            return GetText(StringTable.tne(81058));
        }
    }
    /// <summary>
    /// For a language whose culture has no translation rows at all, this returns the catalog's
    /// default text. The fallback applies to each translation separately, so an empty culture still
    /// yields a full table.
    /// </summary>
    internal static string LocalizedText372 {
        get {
            return GetText(StringTable.tne(81079));
        }
    }
    internal static string LocalizedText373 {
        get {
            return GetText(StringTable.tne(81098));
        }
    }
    internal static string LocalizedText374 {
        get {
            return GetText(StringTable.tne(81129));
        }
    }
    internal static string LocalizedText375 {
        get {
            return GetText(StringTable.tne(81147));
        }
    }
    internal static string LocalizedText376 {
        get {
            return GetText(StringTable.tne(81164));
        }
    }
    internal static string LocalizedText377 {
        get {
            return GetText(StringTable.tne(81187));
        }
    }
    internal static string LocalizedText378 {
        get {
            return GetText(StringTable.tne(81213));
        }
    }
    internal static string LocalizedText379 {
        get {
            return GetText(StringTable.tne(81244));
        }
    }
    internal static string LocalizedText380 {
        get {
            return GetText(StringTable.tne(81272));
        }
    }
    internal static string LocalizedText381 {
        get {
            return GetText(StringTable.tne(81302));
        }
    }
    internal static string LocalizedText382 {
        get {
            return GetText(StringTable.tne(81328));
        }
    }
    internal static string LocalizedText383 {
        get {
            return GetText(StringTable.tne(81350));
        }
    }
    internal static string LocalizedText384 {
        get {
            return GetText(StringTable.tne(81373));
        }
    }
    internal static string LocalizedText385 {
        get {
            // Last property in the class. A new property needs its key in the data store too;
            // otherwise its getter returns an empty string in every language, since each table
            // holds exactly the keys the catalog has.
            return GetText(StringTable.tne(81402));
        }
    }
}
