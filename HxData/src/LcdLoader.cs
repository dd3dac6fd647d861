using System;
using System.Collections.Generic;

/// <summary>
/// A language the labels and fluid names can be shown in (AppSettings2.LcdName): one of the
/// database's cultures (CultureItem), known by its name.
/// </summary>
internal sealed class LcdLoader : IComparable<LcdLoader>
{
    private readonly CultureItem culture;

    private LcdLoader(CultureItem culture)
    {
        this.culture = culture;
    }

    public string Name
    {
        get { return culture.Name; }
    }

    /// <summary>Every language the database holds.</summary>
    public static List<LcdLoader> Load()
    {
        return CultureItem.GetCultures().ConvertAll(c => new LcdLoader(c));
    }

    /// <summary>The language of this name, or null.</summary>
    public static LcdLoader Load(string name)
    {
        return Load().Find(l => l.Name == name);
    }

    public int CompareTo(LcdLoader other)
    {
        return string.Compare(Name, other.Name, StringComparison.CurrentCulture);
    }

    public override bool Equals(object obj)
    {
        LcdLoader other = obj as LcdLoader;
        return other != null && other.Name == Name;
    }

    public override int GetHashCode()
    {
        return Name == null ? 0 : Name.GetHashCode();
    }

    public override string ToString()
    {
        return Name;
    }
}
