/*
 * Holds a license record: install identity, validation state, install limits and two string-keyed
 * property bags, with customer name, trial expiry and trial flag kept as entries in the system bag
 * instead of in fields. The static methods carry it to and from text: SerializeSurety signs the
 * record with a LicenseVerifier built from the password and then writes it as UTF-8 XML, while
 * DeserializeSurety parses the XML and accepts it only if a verifier built from the same password
 * approves it. The copy constructor and the bag setters copy entries into separate dictionaries,
 * so the bags are not shared between instances, but the entry values are the same object
 * references.
 */
using System;
using System.Collections.Generic;
using System.Data.Sql;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Serialization;

namespace ZenvoRix.InstallKey.Common
{
	public class Surety : KeyRecordBase
    {
        #region Private Members

        private Guid _installGuid;
        private string _validationCode;
        private string _keyset;
        private List<InstallIdentifier> _identifiers;
        private EnumValidationStatus _validationStatus;
        private int _installCount;
        private int _maxInstalls;
        private XmlDictionary<string, object> _propertyBag;
        private XmlDictionary<string, object> _systemPropertyBag;

        #endregion

        #region Constructor
        /// <summary>
        /// Sets every field to an empty or zero value and creates the collections, so the list and
        /// bag getters return usable objects on a new instance.
        /// </summary>
        public Surety()
        {
            InstallGuid = Guid.Empty;
            ValidationStatus = EnumValidationStatus.None;
            MaxInstalls = 0;
            ValidationCode = string.Empty;
            Keyset = string.Empty;
            InstallCount = 0;
            _identifiers = new List<InstallIdentifier>();
            _propertyBag = new XmlDictionary<string, object>();
            _systemPropertyBag = new XmlDictionary<string, object>();
        }

        /// <summary>
        /// Builds new list and bag objects but fills them with the source's items and values as
        /// they are. A null source throws NullReferenceException on its first member access.
        /// </summary>
        public Surety(Surety sourceSurety)
        {
            this.InstallGuid = sourceSurety.InstallGuid;
            this.Keyset = sourceSurety.Keyset;
            this.InstallCount = sourceSurety.InstallCount;
            this._identifiers = new List<InstallIdentifier>();
            this.ValidationStatus = sourceSurety.ValidationStatus;
            this.ValidationCode = sourceSurety.ValidationCode;
            this.InstallIdentifiers.AddRange(sourceSurety.InstallIdentifiers);
            this.MaxInstalls = sourceSurety.MaxInstalls;
            this._propertyBag = new XmlDictionary<string, object>();
            foreach(KeyValuePair<String, Object> entry in sourceSurety.PropertyBag)
            {
                this._propertyBag.Add(entry.Key, entry.Value);
            }

            this._systemPropertyBag = new XmlDictionary<string, object>();
            foreach (KeyValuePair<String, Object> entry in sourceSurety.SystemPropertyBag)
            {
                this._systemPropertyBag.Add(entry.Key, entry.Value);
            }
        }

        #endregion

        #region public members

        public string Keyset
        {
            get { return _keyset; }
            set { _keyset = value; }
        }

        public Guid InstallGuid
        {
            get { return _installGuid; }
            set { _installGuid = value; }
        }

        public string ValidationCode
        {
            get { return _validationCode; }
            set { _validationCode = value; }
        }

        /// <summary>
        /// There is no setter, so callers add and remove identifiers on the returned list directly.
        /// </summary>
        public List<InstallIdentifier> InstallIdentifiers
        {
            get { return _identifiers; }
        }

        public EnumValidationStatus ValidationStatus
        {
            get { return _validationStatus; }
            set { _validationStatus = value; }
        }

        public int InstallCount
        {
            get { return _installCount; }
            set { _installCount = value; }
        }

        /// <summary>
        /// Stored in SystemPropertyBag under FN_CustomerName and ignored as its own XML element, so
        /// it travels inside the bag. The getter gives an empty string when the key is missing; the
        /// setter turns null into an empty string.
        /// </summary>
        [XmlIgnore]
        public string CustomerName
        {
            get { return SystemPropertyBag.ContainsKey(Strings.FN_CustomerName) ? this.SystemPropertyBag[Strings.FN_CustomerName].ToString() : string.Empty; }
            set
            {
                var val = value ?? String.Empty;

                if (!SystemPropertyBag.ContainsKey(Strings.FN_CustomerName))
                    SystemPropertyBag.Add(Strings.FN_CustomerName, val);
                else
                    SystemPropertyBag[Strings.FN_CustomerName] = val;
            }
        }

        /// <summary>
        /// A missing entry reads as DateTime.MaxValue, so a record with no expiry stored never
        /// expires by date.
        /// </summary>
        [XmlIgnore]
        public DateTime TrialExpires
        {
            get { return SystemPropertyBag.ContainsKey(Strings.FN_TrialExpires) ? Convert.ToDateTime(SystemPropertyBag[Strings.FN_TrialExpires]) : DateTime.MaxValue; }
            set
            {
                if (!SystemPropertyBag.ContainsKey(Strings.FN_TrialExpires))
                    SystemPropertyBag.Add(Strings.FN_TrialExpires, value);
                else
                    SystemPropertyBag[Strings.FN_TrialExpires] = value;
            }
        }

        /// <summary>
        /// A missing entry reads as false; the stored object is converted with Convert.ToBoolean on
        /// each read.
        /// </summary>
        [XmlIgnore]
        public bool IsTrial
        {
            get
            {
                return SystemPropertyBag.ContainsKey(Strings.FN_IsTrial) ? Convert.ToBoolean(SystemPropertyBag[Strings.FN_IsTrial]) : false;
            }
            set
            {
                if (!SystemPropertyBag.ContainsKey(Strings.FN_IsTrial))
                    SystemPropertyBag.Add(Strings.FN_IsTrial, value);
                else
                    SystemPropertyBag[Strings.FN_IsTrial] = value;
            }
        }

        public int MaxInstalls
        {
            get { return _maxInstalls; }
            set { _maxInstalls = value; }
        }

        /// <summary>
        /// The setter refills the existing dictionary instead of replacing it, so anyone holding
        /// the old reference sees the new contents. A null value throws only after Clear has
        /// already emptied the bag.
        /// </summary>
        public XmlDictionary<String, Object> PropertyBag
        {
            get { return _propertyBag; }
            set
            {
                _propertyBag.Clear();
                foreach (KeyValuePair<String, Object> entry in value)
                    _propertyBag.Add(entry.Key, entry.Value);
            }
        }

        public XmlDictionary<String, Object> SystemPropertyBag
        {
            get { return _systemPropertyBag; }
            set
            {
                _systemPropertyBag.Clear();
                foreach (KeyValuePair<String, Object> entry in value)
                    _systemPropertyBag.Add(entry.Key, entry.Value);
            }
        }

        #endregion

        #region Static MEthods

        /// <summary>
        /// Signing comes first, so the XML written below reflects the record as it stands after
        /// Sign.
        /// </summary>
        public static string SerializeSurety(Surety surety, string password)
        {
            var crypto = new LicenseVerifier(password);
            crypto.Sign(surety);

            using (var stream = new MemoryStream())
            {
                byte[] buffer;
                var serializer = new XmlSerializer(surety.GetType());
                using (var writer = new StreamWriter(stream, Encoding.UTF8))
                {
                    serializer.Serialize(writer, surety);
                    writer.Flush();
                    writer.Close();
                    // Taken inside the using block after Flush; MemoryStream.ToArray still returns
                    // the bytes once the writer has closed the stream. Because Encoding.UTF8
                    // writes a byte-order mark, the returned string begins with U+FEFF, which the
                    // StreamReader in DeserializeSurety consumes again.
                    buffer = stream.ToArray();
                }
                stream.Close();

                return Encoding.UTF8.GetString(buffer);
            }
        }

        /// <summary>
        /// Malformed XML surfaces from XmlSerializer as InvalidOperationException and is rethrown
        /// as a LicenseException, so a caller sees the same exception type and message for
        /// unreadable text and for a failed signature check.
        /// </summary>
        public static Surety DeserializeSurety(string suretyXml, string password)
        {
            Surety surety;
            using (var stream = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(suretyXml)))
            {
                using (var reader = new StreamReader(stream))
                {
                    var serializer = new XmlSerializer(typeof(Surety));
                    try
                    {
                        surety = serializer.Deserialize(reader) as Surety;
                    }
                    catch (InvalidOperationException ex)
                    {
                        throw new LicenseException(Strings.CRYPTO_COULD_NOT_DECRYPT_WRONG_PASSWORD, ex);
                    }
                }
                stream.Close();
            }

            // Verification runs only after parsing succeeds, with a verifier built from the same
            // password that SerializeSurety signs with.
            var crypto = new LicenseVerifier(password);
            if (!crypto.Verify(surety))
                throw new LicenseException(Strings.CRYPTO_COULD_NOT_DECRYPT_WRONG_PASSWORD);

            return surety;


        }
        #endregion

    }
}
