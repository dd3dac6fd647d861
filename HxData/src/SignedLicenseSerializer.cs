/*
 * Converts a license to signed XML text and back. SerializeSigned signs the license in place, so
 * the caller's object gets its ValidationCode, then writes it as UTF-8 XML and returns the decoded
 * string. DeserializeVerified parses the text into TLicense and checks the signature again with
 * the same key. Malformed XML and a bad signature raise the same exception message.
 */
using System;
using System.IO;
using System.Text;
using System.Xml.Serialization;

internal sealed class SignedLicenseSerializer<TLicense> where TLicense : License
{
	private string cipherKey;

	public SignedLicenseSerializer(string key)
	{
		cipherKey = key;
	}

	public string SerializeSigned(TLicense license)
	{
		LicenseSignatureHandler handler = new LicenseSignatureHandler(cipherKey);
		handler.SignDocument(license);
		byte[] result;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			using (StreamWriter streamWriter = new StreamWriter(memoryStream, Encoding.UTF8))
			{
				XmlSerializer xmlSerializer = new XmlSerializer(typeof(TLicense));
				xmlSerializer.Serialize(streamWriter, license);
				streamWriter.Flush();
				// The bytes are copied after Flush and before the writer closes. Encoding.UTF8
				// writes a byte-order mark, and GetString keeps it as a leading character.
				result = memoryStream.ToArray();
				streamWriter.Close();
			}
			memoryStream.Close();
		}
		return Encoding.UTF8.GetString(result);
	}

	public TLicense DeserializeVerified(string text)
	{
		TLicense result;
		using (MemoryStream memoryStream = new MemoryStream(Encoding.UTF8.GetBytes(text)))
		{
			using (StreamReader streamReader = new StreamReader(memoryStream))
			{
				XmlSerializer xmlSerializer = new XmlSerializer(typeof(TLicense));
				try
				{
					result = (TLicense)xmlSerializer.Deserialize(streamReader);
				}
				catch (InvalidOperationException innerException)
				{
					// XmlSerializer reports parse failures as InvalidOperationException, which is
					// wrapped here.
					throw new LicenseValidationException(StringTable.GetText2(94790), innerException);
				}
			}
			memoryStream.Close();
		}
		LicenseSignatureHandler handler = new LicenseSignatureHandler(cipherKey);
		// The signature is checked on the rebuilt object, so a field that changes or is lost in
		// the round trip also fails.
		if (!handler.VerifySignature(result))
		{
			throw new LicenseValidationException(StringTable.GetText2(94790));
		}
		return result;
	}
}
