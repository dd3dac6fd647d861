/*
 * Signs and checks license records by hashing a canonical text form of their XML. Sign and Verify
 * both serialize the record and reduce the document to a string of element names, sorted attribute
 * pairs and text. They hash that string with SHA-256 through PasswordHasher. Sign stores the hash
 * in ValidationCode, encrypted with RijndaelCipher under the public key string. Verify decrypts
 * that field and checks it against the hash of the current text.
 */
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

internal sealed class LicenseVerifier
{
    private string publicKeyString;

    public LicenseVerifier(string publicKeyString)
    {
        this.publicKeyString = publicKeyString;
    }

    public void Sign(KeyRecordBase record)
    {
        string xml = this.ToXml(record);
        XmlDocument xmlDocument = new XmlDocument();
        xmlDocument.LoadXml(xml);
        string canonicalText = this.Canonicalize((XmlNode)xmlDocument.DocumentElement);
        PasswordHasher hasher = new PasswordHasher(HashAlgorithm2.SHA256);
        record.ValidationCode = hasher.HashPassword(canonicalText);
        RijndaelCipher cipher = new RijndaelCipher(this.publicKeyString, GuidTranslator.KeyLine);
        record.ValidationCode = cipher.Encrypt(record.ValidationCode);
    }

    private string Canonicalize(XmlNode xmlNode)
    {
        StringBuilder stringBuilder = new StringBuilder();
        // An element with this name contributes nothing, and neither does anything beneath it.
        if (xmlNode.Name == StringTable.tne(94619))
            return string.Empty;
        stringBuilder.Append(xmlNode.Name);
        if (xmlNode.Attributes != null && xmlNode.Attributes.Count > 0)
            stringBuilder.Append(this.Canonicalize(xmlNode.Attributes));
        if (xmlNode.ChildNodes.Count > 0)
        {
            // Only elements and text nodes count; comments, whitespace nodes and CDATA sections
            // are skipped, so <R a="1"><N>x</N></R> becomes "Ra1Nx".
            foreach (XmlNode childNode in xmlNode.ChildNodes)
            {
                if (childNode is XmlElement)
                    stringBuilder.Append(this.Canonicalize(childNode));
                if (childNode is XmlText)
                    stringBuilder.Append(childNode.Value);
            }
        }
        return stringBuilder.ToString();
    }

    private string Canonicalize(XmlAttributeCollection xmlAttributeCollection)
    {
        StringBuilder stringBuilder = new StringBuilder();
        string firstPart = string.Empty;
        string secondPart = string.Empty;
        // Attributes are ordered by name so that their order in the source does not change the
        // hash; b="2" a="1" gives "a1b2".
        SortedList<string, string> sortedAttributes = new SortedList<string, string>();
        foreach (XmlAttribute attribute in xmlAttributeCollection)
            sortedAttributes.Add(attribute.Name, attribute.Value);
        foreach (KeyValuePair<string, string> pair in sortedAttributes)
        {
            if (pair.Key == StringTable.tne(96227))
            {
                firstPart = StringTable.tne(96227) + pair.Value;
            }
            else if (pair.Key == StringTable.tne(96237))
            {
                secondPart = StringTable.tne(96237) + pair.Value;
            }
            else
            {
                stringBuilder.Append(pair.Key);
                stringBuilder.Append(pair.Value);
            }
        }
        // Inserting secondPart and then firstPart at index 0 puts the two named attributes ahead
        // of all others, with firstPart first, whatever their sort position.
        stringBuilder.Insert(0, secondPart);
        stringBuilder.Insert(0, firstPart);
        return stringBuilder.ToString();
    }

    public bool Verify(KeyRecordBase record)
    {
        string xml = this.ToXml(record);
        XmlDocument xmlDocument = new XmlDocument();
        xmlDocument.LoadXml(xml);
        string canonicalText = this.Canonicalize((XmlNode)xmlDocument.DocumentElement);
        PasswordHasher hasher = new PasswordHasher(HashAlgorithm2.SHA256);
        RijndaelCipher cipher = new RijndaelCipher(this.publicKeyString, GuidTranslator.KeyLine);
        bool isValid;
        try
        {
            // A ValidationCode that fails to decrypt raises CryptographicException and counts as
            // invalid; other exceptions still propagate.
            isValid = hasher.VerifyPassword(canonicalText, cipher.Decrypt(record.ValidationCode));
        }
        catch (CryptographicException)
        {
            isValid = false;
        }
        return isValid;
    }

    private string ToXml(KeyRecordBase value)
    {
        StringBuilder stringBuilder = new StringBuilder();
        using (TextWriter textWriter = new StringWriter(stringBuilder))
        {
            // Serializing with the runtime type rather than KeyRecordBase puts the derived type's
            // members into the signed text.
            XmlSerializer xmlSerializer = new XmlSerializer(value.GetType());
            xmlSerializer.Serialize(textWriter, (object)value);
            textWriter.Flush();
        }
        return stringBuilder.ToString();
    }
}
