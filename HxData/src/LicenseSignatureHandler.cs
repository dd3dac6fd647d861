/*
 * Signs and checks a License by serializing it to XML, reducing the document to a canonical
 * string, and tying that string to the license's ValidationCode. Signing stores the verifier's
 * output for the canonical string after passing it through a cipher built from the constructor's
 * key. Verification builds the same canonical string, reverses the cipher on the stored code and
 * asks the verifier whether the two agree. Both paths must canonicalize the same way, or no signed
 * license will pass.
 */
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

internal sealed class LicenseSignatureHandler
{
	private string cipherKey;

	public LicenseSignatureHandler(string key)
	{
		cipherKey = key;
	}

	public void SignDocument(License license)
	{
		string xml = SerializeLicense(license);
		XmlDocument xmlDocument = new XmlDocument();
		xmlDocument.LoadXml(xml);
		string canonical = Canonicalize(xmlDocument.DocumentElement);
		HalfKeyVerifier verifier = new HalfKeyVerifier(HashMode.pph);
		license.ValidationCode = verifier.qqr(canonical);
		PayloadCipher cipher = new PayloadCipher(cipherKey, CipherSettings.xdo);
		// ValidationCode is overwritten twice, and only the ciphered value is kept, which is the
		// form that VerifySignature expects.
		license.ValidationCode = cipher.qqd(license.ValidationCode);
	}

	private string Canonicalize(XmlNode node)
	{
		StringBuilder stringBuilder = new StringBuilder();
		// Returning empty drops this element, its name and its whole subtree from the canonical
		// string.
		if (node.Name == StringTable.GetText2(93162))
		{
			return string.Empty;
		}
		stringBuilder.Append(node.Name);
		if (node.Attributes != null && node.Attributes.Count > 0)
		{
			stringBuilder.Append(Canonicalize(node.Attributes));
		}
		if (node.ChildNodes.Count > 0)
		{
			// Only element and text children add anything, and nothing separates the pieces: a
			// root r holding <a>x</a><b>y</b> becomes "raxby".
			foreach (XmlNode item in node.ChildNodes)
			{
				if (item is XmlElement)
				{
					stringBuilder.Append(Canonicalize(item));
				}
				if (item is XmlText)
				{
					stringBuilder.Append(item.Value);
				}
			}
		}
		return stringBuilder.ToString();
	}

	private string Canonicalize(XmlAttributeCollection attributes)
	{
		StringBuilder stringBuilder = new StringBuilder();
		string text = string.Empty;
		string text2 = string.Empty;
		SortedList<string, string> sortedList = new SortedList<string, string>();
		foreach (XmlAttribute xmlAttribute in attributes)
		{
			// Attributes are sorted by name, so their order in the XML does not change the result.
			sortedList.Add(xmlAttribute.Name, xmlAttribute.Value);
		}
		foreach (KeyValuePair<string, string> item in sortedList)
		{
			if (item.Key == StringTable.GetText2(94770))
			{
				text = StringTable.GetText2(94770) + item.Value;
			}
			else if (item.Key == StringTable.GetText2(94780))
			{
				text2 = StringTable.GetText2(94780) + item.Value;
			}
			else
			{
				stringBuilder.Append(item.Key);
				stringBuilder.Append(item.Value);
			}
		}
		// The two matched attributes go to the front, the first-matched one ahead of the second,
		// whatever their sorted positions. Each keeps its name as a prefix.
		stringBuilder.Insert(0, text2);
		stringBuilder.Insert(0, text);
		return stringBuilder.ToString();
	}

	public bool VerifySignature(License license)
	{
		XmlDocument xmlDocument = new XmlDocument();
		xmlDocument.LoadXml(SerializeLicense(license));
		HalfKeyVerifier verifier = new HalfKeyVerifier(HashMode.pph);
		string canonical = Canonicalize(xmlDocument.DocumentElement);
		PayloadCipher cipher = new PayloadCipher(cipherKey, CipherSettings.xdo);
		try
		{
			// A CryptographicException from either step is reported as a failed check, not as an
			// error.
			return verifier.qqq(canonical, cipher.qqe(license.ValidationCode));
		}
		catch (CryptographicException)
		{
			return false;
		}
	}

	private string SerializeLicense(License license)
	{
		StringBuilder stringBuilder = new StringBuilder();
		using (TextWriter textWriter = new StringWriter(stringBuilder))
		{
			// Uses the runtime type, so fields added by a License subclass also feed the canonical
			// string.
			XmlSerializer xmlSerializer = new XmlSerializer(license.GetType());
			xmlSerializer.Serialize(textWriter, license);
			textWriter.Flush();
		}
		return stringBuilder.ToString();
	}
}
