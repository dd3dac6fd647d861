/*
 * Computes and checks a surety's protection code. The surety is serialized to XML, and that XML is
 * flattened into one string of element names, attribute names and values, and text, skipping one
 * excluded element. ApplyHash hashes that string with SHA-1, encrypts the hash with the stored
 * password, and writes it to ValidationCode. IsValid rebuilds the string, decrypts the stored code
 * and verifies the string against it.
 */
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Text;
using System.Security.Cryptography;

namespace ZenvoRix.InstallKey.Common
{
    /// <summary>
    /// инструмент для расчета и проверки кода защиты поручительства
    /// </summary>
    internal sealed class SuretyHasher
    {
        /// <summary>
        /// Key material for the cipher, so hashing and checking must use the same password.
        /// </summary>
        private string _password;

        /// <summary>
        /// конструктор с заданием пароля
        /// </summary>
        public SuretyHasher(string password)
        {
            _password = password;
        }

        /// <summary>
        /// рассчитывает код защиты и заполняет поле ValidationCode поручительства surety
        /// </summary>
        public void ApplyHash(Surety surety)
        {
            var xml = GetSuretyXml(surety);
            var xmlDocument = new XmlDocument();
            xmlDocument.LoadXml(xml);
            var uniqueStr = GetUniqueString(xmlDocument.DocumentElement);
            var sha = new PasswordHasher(HashAlgorithm2.Sha1);
            // ValidationCode first holds the plain hash and is then overwritten with its encrypted
            // form.
            surety.ValidationCode = sha.HashPassword(uniqueStr);
            var simple = new RijndaelCipher(_password, GuidTranslator.KeyLine);
            surety.ValidationCode = simple.Encrypt(surety.ValidationCode);
        }

        /// <summary>
        /// рекурсивно формирует строку из текста элементов и аттрибутов, рассматриваемой ветки
        /// </summary>
        /// <param name="node">корень ветки для формирования строки</param>
        private string GetUniqueString(XmlNode node)
        {
			// An element with this string-table name contributes nothing, and neither does its
			// subtree.
			if (node.Name == StringTable.GetString(94619))
			{
				return string.Empty;
			}
			// Parts are joined with no separators; for example <a x="1">hi</a> yields "ax1hi".
			var uniqueString = new StringBuilder();
            uniqueString.Append(node.Name);
			if (node.Attributes != null)
			{
				foreach (XmlAttribute attribute in node.Attributes)
				{
					uniqueString.Append(attribute.Name);
					uniqueString.Append(attribute.Value);
				}
			}
            if (node.ChildNodes.Count > 0)
			{
				foreach (XmlNode childNode in node.ChildNodes)
				{
					// Only child elements and text nodes are used, so CDATA sections and comments
					// add nothing.
					if (childNode is XmlElement)
					{
						uniqueString.Append(GetUniqueString(childNode));
					}
					if (childNode is XmlText)
					{
						uniqueString.Append(childNode.Value);
					}
				}
			}
			return uniqueString.ToString();
        }

        /// <summary>
        /// рассчитывает правильность кода защиты данного поручительства
        /// </summary>
        public bool IsValid(Surety surety)
        {
            var xml = GetSuretyXml(surety);
            var xmlDocument = new XmlDocument();
            xmlDocument.LoadXml(xml);
            var uniqueStr = GetUniqueString(xmlDocument.DocumentElement);
            var sha = new PasswordHasher(HashAlgorithm2.Sha1);
            var simple = new RijndaelCipher(_password, GuidTranslator.KeyLine);
            // Decrypt can throw if the password differs or the code is damaged.
            try
            {
                return sha.VerifyPassword(uniqueStr, simple.Decrypt(surety.ValidationCode));
            }
            catch (CryptographicException)
            {
                // Only cryptographic failures count as invalid; other exceptions propagate.
                return false;
            }
        }

        /// <summary>
        /// возвращает xml строку поручительства
        /// </summary>
        private string GetSuretyXml(Surety surety)
        {
            var xmlText = new StringBuilder();
			using (TextWriter writer = new StringWriter(xmlText))
			{
				// The runtime type is used, so members of a derived surety type are serialized
				// too.
				var dataSerializer = new XmlSerializer(surety.GetType());
				dataSerializer.Serialize(writer, surety);
				writer.Flush();
			}
            return xmlText.ToString();
        }
    }
}
