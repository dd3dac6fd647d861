// Stand-in for the protector's hidden string table (StringTable). The program's texts are hidden
// and stay hidden: every lookup returns a placeholder made from its id alone, so the same id gives
// the same text and different ids give different texts. It holds no text and decodes nothing.
internal static class StringTable
{
    public static string Customer_NotSpecified
    {
        get { return "[Customer_NotSpecified]"; }
    }

    public static string GetText2(int id) { return Placeholder(id); }
    public static string tne(int id) { return Placeholder(id); }
    public static string Tne(int id) { return Placeholder(id); }
    public static string tej(int id) { return Placeholder(id); }
    public static string Get(int id) { return Placeholder(id); }
    public static string GetString(int id) { return Placeholder(id); }
    public static string GetText(int id) { return Placeholder(id); }
    public static string getText(int id) { return Placeholder(id); }
    public static string Lookup(int id) { return Placeholder(id); }

    private static string Placeholder(int id)
    {
        return "[" + id + "]";
    }
}
