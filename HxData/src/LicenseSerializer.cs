/*
 * Converts license records of type T0 to and from XML text, tying each conversion to the public
 * key string given at construction. Serialize first signs the record, which overwrites its
 * ValidationCode, and then writes it with XmlSerializer through a UTF-8 stream. Deserialize parses
 * the text back and rejects it unless LicenseVerifier accepts the signature.
 */
using System;
using System.IO;
using System.Text;
using System.Xml.Serialization;

internal sealed class LicenseSerializer<T0> where T0 : KeyRecordBase
{
    private string publicKeyString;

    public LicenseSerializer(string publicKeyString)
    {
        this.publicKeyString = publicKeyString;
    }

    public string Serialize(T0 record)
    {
        LicenseVerifier verifier = new LicenseVerifier(this.publicKeyString);
        verifier.Sign((KeyRecordBase)record);
        byte[] bytes;
        using (MemoryStream memoryStream = new MemoryStream())
        {
            using (StreamWriter streamWriter = new StreamWriter((Stream)memoryStream, Encoding.UTF8))
            {
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(T0));
                xmlSerializer.Serialize((TextWriter)streamWriter, (object)record);
                streamWriter.Flush();
                bytes = memoryStream.ToArray();
                streamWriter.Close();
            }
            memoryStream.Close();
        }
        return Encoding.UTF8.GetString(bytes);
    }

    public T0 Deserialize(string text)
    {
        T0 record;
        using (MemoryStream input = new MemoryStream(Encoding.UTF8.GetBytes(text)))
        {
            using (StreamReader streamReader = new StreamReader((Stream)input))
            {
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(T0));
                try
                {
                    record = (T0)xmlSerializer.Deserialize((TextReader)streamReader);
                }
                catch (InvalidOperationException ex)
                {
                    // XML that is malformed or does not match T0 surfaces from XmlSerializer as
                    // InvalidOperationException and is rethrown as LicenseException. A parsed
                    // record with a bad signature gets the same message below, so callers see a
                    // single kind of failure.
                    throw new LicenseException(StringTable.tne(96247), (Exception)ex);
                }
            }
            input.Close();
        }
        LicenseVerifier verifier = new LicenseVerifier(this.publicKeyString);
        if (!verifier.Verify((KeyRecordBase)record))
            throw new LicenseException(StringTable.tne(96247));
        return record;
    }
}
