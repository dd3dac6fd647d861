using System;
using System.IO;
using System.Text;
using System.Drawing;
#region Asymmetric Tuple Class

/// <summary>
/// An immutable pair with value equality. EqualityComparer.Default handles null members, so two
/// pairs of nulls are equal and hash alike.
/// </summary>
sealed class ValuePair<T0, T1> 
{
    readonly T0 first;
    readonly T1 second;
    public ValuePair (T0 _first, T1 _second) { first = _first; second = _second; }
    public T0 First { get { return first; } }
    public T1 Second { get { return second; } }
    public override string ToString()
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("");
        // A null member appends nothing, so (3, null) prints as "3 - ".
        sb.Append(first);
        sb.Append(" - ");
        sb.Append(second);
        sb.Append("");
        return sb.ToString();
    }
    public override bool Equals(object value) 
    {
        // The `as` cast matches only this exact closed generic type, so a pair with other type
        // arguments is never equal.
        var cast = value as ValuePair<T0, T1>;
        return (cast != null)
            && (System.Collections.Generic.EqualityComparer<T0>.Default.Equals(first, cast.first))
            && (System.Collections.Generic.EqualityComparer<T1>.Default.Equals(second, cast.second));
    }
    public override int GetHashCode()
    {
        // The seed differs from TwoValues, so pairs with equal members usually hash differently
        // across the two types.
        int hash = -548891491;
        hash = hash * -1521134295 + System.Collections.Generic.EqualityComparer<T0>.Default.GetHashCode(first);
        hash = hash * -1521134295 + System.Collections.Generic.EqualityComparer<T1>.Default.GetHashCode(second);
        return hash;
    }
}

#endregion

#region Symmetric Tuple Class

/// <summary>
/// This type matches ValuePair in behaviour, but its instances never compare equal to ValuePair
/// instances.
/// </summary>
sealed class TwoValues<T0, T1> 
{
    readonly T0 first;
    readonly T1 second;
    public TwoValues (T0 _first, T1 _second) { first = _first; second = _second; }
    public T0 First { get { return first; } }
    public T1 Second { get { return second; } }
    public override string ToString()
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("");
        sb.Append(first);
        sb.Append(" - ");
        sb.Append(second);
        sb.Append("");
        return sb.ToString();
    }
    public override bool Equals(object value)
    {
        var cast = value as TwoValues<T0, T1>;
        return (cast != null)
            && (System.Collections.Generic.EqualityComparer<T0>.Default.Equals(first, cast.first))
            && (System.Collections.Generic.EqualityComparer<T1>.Default.Equals(second, cast.second));
    }
    public override int GetHashCode()
    {
        int hash = 73274668;
        hash = hash * -1521134295 + System.Collections.Generic.EqualityComparer<T0>.Default.GetHashCode(first);
        hash = hash * -1521134295 + System.Collections.Generic.EqualityComparer<T1>.Default.GetHashCode(second);
        return hash;
    }
}

#endregion

#region Base64 Encoding

/// <summary>
/// Encoding/decoding utility.
/// </summary>
public static class Base64Files 
{
    /// <summary>Encodes a file as Base64 to a temporary file, then returns the encoded text.</summary>
    /// <param name="filePath">The path of the file to encode.</param>
    /// <returns>Returns the Base64 encoding of the file.</returns>
    public static string ReadFileAsBase64(string filePath) 
    {
        string tempfile = null;
        if (string.IsNullOrEmpty(filePath))
            throw new ArgumentNullException("filePath");
        else if (!File.Exists(filePath))
            throw new ArgumentException("filePath");
        else 
        {
            string inputFile = filePath;
            tempfile = Path.GetTempFileName();
            try { Base64Encode(inputFile, tempfile); }
            catch { try { File.Delete(tempfile); } catch { } throw; }
            StreamReader sr = new StreamReader(tempfile, System.Text.Encoding.ASCII);
            // The file is ASCII, so its byte length equals its character count. An empty input
            // file gives "".
            char[] contents = new char[sr.BaseStream.Length];
            sr.Read(contents, 0, (int)sr.BaseStream.Length);
            sr.Close();
            string text = new string(contents);
            try { File.Delete(tempfile); } catch { };
            return text;
        }
    }

    /// <summary>Decodes Base64 text and saves the decoded data to a file.</summary>
    /// <param name="text">The Base64 text to decode.</param>
    /// <param name="filePath">The file to save the decoded data to.</param>
    /// <returns>Returns true if the file was written.</returns>
    public static bool DecodeBase64TextToFile(string text, string filePath) 
    {
        if (string.IsNullOrEmpty(text))
            throw new ArgumentNullException("text");
        else if (string.IsNullOrEmpty(filePath))
            throw new ArgumentNullException("filePath");
        else
        {
            string temp = Path.GetTempFileName();
            using (StreamWriter sw = new StreamWriter(temp, false, System.Text.Encoding.ASCII))
            {
                sw.Write(text);
                sw.Close();
            }
            try
            {
                // If Base64Decode cannot open the temporary file, it sets stream to null. The
                // resulting NullReferenceException reaches the outer catch, which returns false.
                Stream stream = new FileStream(filePath, FileMode.OpenOrCreate, FileAccess.Write, FileShare.None);
                try
                {
                    Base64Decode(temp, ref stream);
                    stream.Flush();
                    stream.Close();
                    return true;
                }
                finally
                {
                    stream.Dispose();
                }
            }
            catch 
            {
                return false;
            }
            finally 
            {
                try { File.Delete(temp); } catch { }
            }
        }

    }

    /// <summary>Converts a Base64 encoded image to a System.Drawing.Image.</summary>
    /// <param name="base64">The Base64 encoding.</param>
    public static Image DecodeBase64ToImage(string base64)
    {
        if (string.IsNullOrEmpty(base64)) throw new ArgumentNullException("base64");
        Image image = null;
        // The image keeps reading its stream for its whole lifetime, so the stream is not disposed.
        MemoryStream stream = DecodeBase64ToStream(base64);
        image = Image.FromStream(stream);
        return image;
    }

    /// <summary>Converts a Base64 encoded string to a memory stream.</summary>
    public static MemoryStream DecodeBase64ToStream(string base64)
    {
        if (string.IsNullOrEmpty(base64)) throw new ArgumentNullException("base64");
        String temp = Path.GetTempFileName();
        using (StreamWriter sw = new StreamWriter(temp, false, System.Text.Encoding.ASCII))
        {
            sw.Write(base64);
            sw.Close();
        }
        Stream d = new MemoryStream();
        try { Base64Decode(temp, ref d); }
        finally { try { File.Delete(temp); } catch { } }
        // Base64Decode sets d to null when the temporary file cannot be opened, so callers may
        // receive null. Otherwise the stream is rewound so readers start at the first decoded
        // byte.
        if (d != null) d.Position = 0;
        return d as MemoryStream;
    }

    /// <summary>Decodes a Base64 encoded file and writes the result to a stream.</summary>
    /// <param name="filePath">The path of the Base64 encoded file.</param>
    /// <param name="OUTPUT">The stream to write the decoded data to; set to null if the file cannot be opened.</param>
    private static void Base64Decode(string filePath, ref Stream OUTPUT)
    {
        FileStream bmpStream = null;
        try { bmpStream = new System.IO.FileStream(filePath, System.IO.FileMode.Open, System.IO.FileAccess.Read); }
        catch (FileNotFoundException e) { Console.WriteLine(e.Message); OUTPUT = null; return; }
        catch (Exception ex) { Console.WriteLine(ex.Message); if (bmpStream != null) bmpStream.Close(); OUTPUT = null; return; }

        // This truncation is what clears old content from an existing target, because callers open
        // it with OpenOrCreate, which does not truncate.
        OUTPUT.SetLength(0);
        // Each chunk is 288 characters, a multiple of 4, so each one decodes on its own into up to
        // 216 bytes. This holds only when the file contains unbroken Base64 with no line breaks or
        // whitespace.
        const int lineLength = 9;
        const int bytesPerLine = 32 * lineLength;

        byte[] base64Bytes = new byte[bytesPerLine];
        char[] base64Chars = new char[bytesPerLine];
        long base64BytesLength = bmpStream.Length;
        long ctBase64Bytes = 0;
        long outputLen = 0;

        try
        {
            while (ctBase64Bytes < base64BytesLength)
            {
                int c1 = bmpStream.Read(base64Bytes, 0, bytesPerLine);

                for (int i = 0; i < c1; i++)
                    base64Chars[i] = Convert.ToChar(base64Bytes[i]);

                byte[] aBytes = Convert.FromBase64CharArray(base64Chars, 0, c1);

                ctBase64Bytes += c1;
                outputLen += aBytes.Length;
                OUTPUT.Write(aBytes, 0, aBytes.Length);
            }
        }
        catch (FormatException e) { Console.WriteLine(e.Message); throw; }
        catch (IndexOutOfRangeException e) { Console.WriteLine(e.Message); throw; }
        finally { bmpStream.Close(); }
    }

    /// <summary>Encodes a file as Base64 and saves it to another file.</summary>
    /// <param name="filePath">The path of the file to encode.</param>
    /// <param name="outputFile">The file to save the Base64 encoding to.</param>
    private static void Base64Encode(string filePath, string outputFile)
    {
        FileStream bmpStream = null, base64Stream = null;
        try
        {
            bmpStream = new System.IO.FileStream(filePath, FileMode.Open, FileAccess.Read);
            base64Stream = new System.IO.FileStream(outputFile, FileMode.OpenOrCreate, FileAccess.Write);
        }
        catch (FileNotFoundException e) { Console.WriteLine(e.Message); throw; }
        catch (Exception ex) { Console.WriteLine(ex.Message); if (bmpStream != null) bmpStream.Close(); throw; }

        // The temporary file already exists with zero length, and OpenOrCreate keeps any existing
        // bytes, so it is truncated before writing.
        base64Stream.SetLength(0);
        const int lineLength = 12;
        // Each chunk is 288 input bytes, a multiple of 3, so only the last chunk can carry padding
        // and the chunks join into one valid Base64 string. For example, 288 bytes become 384
        // characters.
        const int bytesPerLine = 32 * lineLength;
        const int base64LenPerLine = 24 * lineLength;

        byte[] base64Bytes = new byte[base64LenPerLine];
        char[] base64Chars = new char[bytesPerLine];
        long base64BytesLength = bmpStream.Length;
        long ctBase64Bytes = 0;
        long outputLen = 0;
        int c1 = 0;

        try
        {
            while (ctBase64Bytes < base64BytesLength)
            {
                int bytesRead = bmpStream.Read(base64Bytes, 0, base64LenPerLine);

                c1 = Convert.ToBase64CharArray(base64Bytes, 0, bytesRead, base64Chars, 0);
                // Base64 characters are all ASCII, so each one fits in a single byte.
                for (int i = 0; i < c1; i++)
                    base64Stream.WriteByte(Convert.ToByte(base64Chars[i]));

                ctBase64Bytes += bytesRead;
                outputLen += c1;
            }
        }
        catch (FormatException e) { Console.WriteLine(e.Message); }
        finally 
        {
            bmpStream.Close();
            base64Stream.Close();
        }
    }
}

#endregion
