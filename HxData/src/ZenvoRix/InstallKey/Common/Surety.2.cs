/*
 * Surety holds one install's licence record: install GUID, validation code, keyset, identifiers,
 * status, install counts and two string-keyed property bags. It turns into XML and back through
 * XmlSerializer. SerializeSurety calls LicenseVerifier.Sign on the object before writing it, and
 * DeserializeSurety reads the XML and then calls LicenseVerifier.Verify, so both need the same
 * password. SuretyHasher builds a validation code from the serialized XML. It joins element names,
 * attributes and text into one string, leaves out the ValidationCode element, hashes the string
 * and encrypts the result with the password; IsValid repeats these steps to check a stored code.
 */
using System;
using System.Text;
using System.Xml;
using System.IO;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Security.Cryptography;
using System.Reflection;

namespace ZenvoRix.InstallKey.Common
{
	[Obfuscation(Exclude = true, ApplyToMembers = false)]
	public class Surety : KeyRecordBase
	{
		private Guid _installGuid;
		private String _validationCode;
		private String _keyset;
		private List<InstallIdentifier> _identifiers;
		private EnumValidationStatus _validationStatus;
		private Int32 _installCount;
		private Int32 _maxInstalls;
		XmlDictionary<string, object> _propertyBag;
		XmlDictionary<string, object> _systemPropertyBag;

		public Surety()
		{
			_identifiers = new List<InstallIdentifier>();
			InstallGuid = Guid.Empty;
			ValidationCode = String.Empty;
			ValidationStatus = EnumValidationStatus.None;
			MaxInstalls = 0;
			Keyset = String.Empty;
			InstallCount = 0;
			_propertyBag = new XmlDictionary<string, object>();
			_systemPropertyBag = new XmlDictionary<string, object>();
		}

		/// <summary>
		/// Builds new lists and bags, so adding or removing entries here leaves the source
		/// unchanged; the entries and bag values are added as they are, not cloned.
		/// </summary>
		public Surety(Surety sourceSurety)
		{
			InstallGuid = sourceSurety.InstallGuid;
			ValidationCode = sourceSurety.ValidationCode;
			_identifiers = new List<InstallIdentifier>();
			InstallIdentifiers.AddRange(sourceSurety.InstallIdentifiers);
			ValidationStatus = sourceSurety.ValidationStatus;
			InstallCount = sourceSurety.InstallCount;
			MaxInstalls = sourceSurety.MaxInstalls;
			Keyset = sourceSurety.Keyset;
			_propertyBag = new XmlDictionary<string, object>();
			foreach (KeyValuePair<string, object> kvp in sourceSurety.PropertyBag)
				_propertyBag.Add(kvp.Key, kvp.Value);
			_systemPropertyBag = new XmlDictionary<string, object>();
			foreach (KeyValuePair<string, object> kvp in sourceSurety.SystemPropertyBag)
				_systemPropertyBag.Add(kvp.Key, kvp.Value);
		}

		/// <summary>
		/// Non-encrypted keyset.
		/// </summary>
		public String Keyset
		{
			get { return _keyset; }
			set { _keyset = value; }
		}

		/// <summary>
		/// Install GUID.
		/// </summary>
		public Guid InstallGuid
		{
			get { return _installGuid; }
			set { _installGuid = value; }
		}

		/// <summary>
		/// Validation Code.
		/// </summary>
		public String ValidationCode
		{
			get { return _validationCode; }
			set { _validationCode = value; }
		}

		/// <summary>
		/// Install Identifiers.
		/// </summary>
		public List<InstallIdentifier> InstallIdentifiers
		{
			get { return _identifiers; }
		}

		/// <summary>
		/// Validation status.
		/// </summary>
		public EnumValidationStatus ValidationStatus
		{
			get { return _validationStatus; }
			set { _validationStatus = value; }
		}

		/// <summary>
		/// Install count.
		/// </summary>
		public Int32 InstallCount
		{
			get { return _installCount; }
			set { _installCount = value; }
		}

		/// <summary>
		/// Customer name.
		/// </summary>
		[XmlIgnore]
		public String CustomerName
		{
			// Reads from SystemPropertyBag and returns an empty string when the key is absent; the
			// setter turns null into an empty string, so the getter's ToString call never meets a
			// stored null.
			get { return SystemPropertyBag.ContainsKey(EnumSystemBagKeys.CustomerName) ? SystemPropertyBag[EnumSystemBagKeys.CustomerName].ToString() : String.Empty; }
			set
			{
				if (value == null)
					value = String.Empty;
				// Checks for the key first so that only the first set uses Add and later sets
				// overwrite the entry.
				if (!SystemPropertyBag.ContainsKey(EnumSystemBagKeys.CustomerName))
					SystemPropertyBag.Add(EnumSystemBagKeys.CustomerName, value);
				else
					SystemPropertyBag[EnumSystemBagKeys.CustomerName] = value;
			}
		}

		/// <summary>
		/// Trial expiration date.
		/// </summary>
		[XmlIgnore]
		public DateTime TrialExpires
		{
			// The value is XmlIgnore and lives only in SystemPropertyBag; when the key is absent
			// it reads as DateTime.MaxValue, so a record without the key never appears expired.
			get { return SystemPropertyBag.ContainsKey(EnumSystemBagKeys.TrialExpires) ? Convert.ToDateTime(SystemPropertyBag[EnumSystemBagKeys.TrialExpires]) : DateTime.MaxValue; }
			set
			{
				if (!SystemPropertyBag.ContainsKey(EnumSystemBagKeys.TrialExpires))
					SystemPropertyBag.Add(EnumSystemBagKeys.TrialExpires, value);
				else
					SystemPropertyBag[EnumSystemBagKeys.TrialExpires] = value;
			}
		}

		/// <summary>
		/// Returns true if surety is trial installation.
		/// </summary>
		[XmlIgnore]
		public Boolean IsTrial
		{
			// Reads as false when the key is absent; a stored value goes through
			// Convert.ToBoolean.
			get { return SystemPropertyBag.ContainsKey(EnumSystemBagKeys.IsTrial) ? Convert.ToBoolean(SystemPropertyBag[EnumSystemBagKeys.IsTrial]) : false; }
			set
			{
				if (!SystemPropertyBag.ContainsKey(EnumSystemBagKeys.IsTrial))
					SystemPropertyBag.Add(EnumSystemBagKeys.IsTrial, value);
				else
					SystemPropertyBag[EnumSystemBagKeys.IsTrial] = value;
			}
		}

		/// <summary>
		/// Maximum installs.
		/// </summary>
		public Int32 MaxInstalls
		{
			get { return _maxInstalls; }
			set { _maxInstalls = value; }
		}

		/// <summary>
		/// Surety property bag.
		/// </summary>
		public XmlDictionary<string, object> PropertyBag
		{
			get { return _propertyBag; }
			set
			{
				// Keeps the same dictionary instance and copies the given entries into it, so
				// references that callers already hold stay valid; a null value throws at the
				// foreach after the bag has been cleared.
				_propertyBag.Clear();
				foreach (KeyValuePair<string, object> kvp in value)
					_propertyBag.Add(kvp.Key, kvp.Value);
			}
		}

		public XmlDictionary<string, object> SystemPropertyBag
		{
			get { return _systemPropertyBag; }
			set
			{
				_systemPropertyBag.Clear();
				foreach (KeyValuePair<string, object> kvp in value)
					_systemPropertyBag.Add(kvp.Key, kvp.Value);
			}
		}

		/// <summary>
		/// Serializes the supplied surety into XML.
		/// </summary>		
		/// <param name="surety">Current surety object.</param>
		/// <param name="password">Validation password.</param>
		/// <returns>Surety XML.</returns>
		public static String SerializeSurety(Surety surety, String password)
		{
			var hasher = new LicenseVerifier(password);
			// Sign is called before serialization, so whatever it sets on the object goes into the
			// XML.
			hasher.Sign(surety);
			var stream = new MemoryStream();
			using (var writer = new StreamWriter(stream, System.Text.Encoding.UTF8))
			{
				var ser = new XmlSerializer(surety.GetType());
				ser.Serialize(writer, surety);
				writer.Flush();
			}
			// MemoryStream.ToArray still returns the buffer after the stream is closed, so the
			// bytes can be read here.
			stream.Close();
			var suretyXml = System.Text.Encoding.UTF8.GetString(stream.ToArray());
			return suretyXml;
		}

		/// <summary>
		/// Deserializes XML into a Surety object.
		/// </summary>
		/// <param name="suretyXml">Surety XML.</param>
		/// <param name="password">Validation password.</param>
		/// <returns>New surety object.</returns>
		public static Surety DeserializeSurety(String suretyXml, String password)
		{
			var stream = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(suretyXml));
			Surety surety;
			using (var reader = new StreamReader(stream))
			{
				var ser = new XmlSerializer(typeof(Surety));
				// Prohibits DTDs and sets no resolver, so the input cannot pull in external
				// entities.
				var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
				try
				{
					surety = ser.Deserialize(XmlReader.Create(reader, settings)) as Surety;
				}
				catch (InvalidOperationException ex)
				{
					// Wraps XmlSerializer's failure on malformed or mismatched XML in the same
					// exception type that a failed check throws.
					throw new LicenseValidationException("Surety Validation Failed.", ex);
				}
			}
			stream.Close();
			var hasher = new LicenseVerifier(password);
			// The object is fully read before Verify runs, and a failed check throws instead of
			// returning the object.
			if (!hasher.Verify(surety))
				throw new LicenseValidationException("Surety Validation Failed.");
			return surety;
		}
	}

	internal sealed class SuretyHasher
	{
		private String _password;

		public SuretyHasher(String password)
		{
			_password = password;
		}

		public void ApplyHash(Surety surety)
		{
			String suretyXml = GetSuretyXml(surety);
			var xmlDocument = new XmlDocument();
			xmlDocument.LoadXml(suretyXml);
			var sha = new PasswordHasher(HashAlgorithm2.Sha1);
			var rsa = new RijndaelCipher(_password, GuidTranslator.KeyLine);
			String uniqueString = GetUniqueString(xmlDocument.DocumentElement);
			// The hash input leaves out the ValidationCode element, so the old code has no effect
			// on the new one and setting the code does not change what a later check hashes.
			surety.ValidationCode = sha.HashPassword(uniqueString);
			surety.ValidationCode = rsa.Encrypt(surety.ValidationCode);
		}

		private String GetUniqueString(XmlNode node)
		{
			var uniqueString = new StringBuilder();
			// Skipping this element keeps the code from feeding into its own hash.
			if (node.Name == "ValidationCode")
				return String.Empty;
			uniqueString.Append(node.Name);
			// Attributes are added as name followed by value, including the namespace declarations
			// that the serializer writes on the root.
			if (node.Attributes != null)
			{
				foreach (XmlAttribute xa in node.Attributes)
				{
					uniqueString.Append(xa.Name);
					uniqueString.Append(xa.Value);
				}
			}
			if (node.ChildNodes.Count > 0)
			{
				foreach (XmlNode child in node.ChildNodes)
				{
					// Only element and text children count; for example, <A x="1"><B>5</B></A>
					// gives "Ax1B5".
					if (child is XmlElement)
						uniqueString.Append(GetUniqueString(child));
					if (child is XmlText)
						uniqueString.Append(child.Value);
				}
			}
			return uniqueString.ToString();
		}

		public Boolean IsValid(Surety surety)
		{
			String suretyXml = GetSuretyXml(surety);
			var xmlDocument = new XmlDocument();
			xmlDocument.LoadXml(suretyXml);
			var sha = new PasswordHasher(HashAlgorithm2.Sha1);
			String uniqueString = GetUniqueString(xmlDocument.DocumentElement);
			var rsa = new RijndaelCipher(_password, GuidTranslator.KeyLine);
			try
			{
				// The stored code is decrypted first and then checked against the rebuilt string;
				// a CryptographicException during this reads as invalid, while other exceptions
				// propagate.
				return sha.VerifyPassword(uniqueString, rsa.Decrypt(surety.ValidationCode));
			}
			catch (CryptographicException)
			{
				return false;
			}
		}

		private String GetSuretyXml(Surety surety)
		{
			var sb = new StringBuilder();
			// Writes to a StringWriter, so the string holds the XML text with no byte-order mark
			// before LoadXml reads it.
			using (TextWriter writer = new StringWriter(sb))
			{
				var ser = new XmlSerializer(surety.GetType());
				ser.Serialize(writer, surety);
				writer.Flush();
			}
			return sb.ToString();
		}
	}
}
