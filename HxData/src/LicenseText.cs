/// <summary>
/// Wraps three calls made through AssemblyLocator.Invoke, each passing fname as the only argument
/// and casting the result to string or bool. TryDecodeText calls ResolveValue, not DecodeText, and
/// turns any exception into a false result with an empty company.
/// </summary>
public static class LicenseText
{
    private const string msCompanyName = "Ralriro, Inc.";

    public static string DecodeText(string fname)
    {
        return (string)AssemblyLocator.Invoke("\uE009", new object[] { fname });
    }

    public static bool CheckFlag(string fname)
    {
        return (bool)AssemblyLocator.Invoke("\uE00A", new object[] { fname });
    }

    public static string ResolveValue(string fname)
    {
        return (string)AssemblyLocator.Invoke("\uE00B", new object[] { fname });
    }

    public static bool TryDecodeText(string fname, out string company)
    {
        bool result = false;

        try
        {
            company = ResolveValue(fname);
            result = true;
        }
        catch
        {
            company = string.Empty;
            result = false;
        }

        return result;
    }
}
