using System;
using System.Security.Cryptography;

/// <summary>
/// Turns an install GUID into the text the user sees and back, encrypted with the asset key.
/// KeyLine is the IV text the library's ciphers use.
/// </summary>
internal sealed class GuidTranslator : IGuidConverter
{
    public const string KeyLine = "ZenvoRix.InstallKey";

    private readonly string key;

    public GuidTranslator(string key)
    {
        this.key = key;
    }

    public string FormatGuid(Guid guid)
    {
        return new RijndaelCipher(key, KeyLine).Encrypt(guid.ToString("D"));
    }

    /// <summary>
    /// Text that doesn't decrypt to a GUID throws GuidFormatException.
    /// </summary>
    public Guid ParseGuid(string text)
    {
        try
        {
            return new Guid(new RijndaelCipher(key, KeyLine).Decrypt(text));
        }
        catch (Exception ex) when (ex is FormatException || ex is CryptographicException || ex is ArgumentNullException)
        {
            throw new GuidFormatException(ex);
        }
    }
}

public class GuidFormatException : FormatException
{
    public GuidFormatException(Exception innerException)
        : base(innerException.Message, innerException)
    {
    }
}
