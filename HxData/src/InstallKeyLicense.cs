/*
 * Checks and stores a product license for one install. The constructor verifies a product key and
 * keyset against a split key token. A surety is then built from a parsed install GUID, the
 * machine's current install identifiers and a property bag, and is either sent to a validation
 * service (synchronously or asynchronously) or exported and later imported offline. An accepted
 * surety is cached in mLocalSurety and written to a text store. When nothing is cached,
 * IsLicenseValid reads and checks the stored token, and the trial, install and customer accessors
 * throw when it returns false.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Text;
using System.Threading;

using ZenvoRix;
using ZenvoRix.InstallKey;
using ZenvoRix.InstallKey.ClientSide.InstallKeyValidator;
using ZenvoRix.InstallKey.Common;

public class InstallKeyLicense {
    private string mServerAddress;
    /// <summary>
    /// Cached surety. While it is null, IsLicenseValid tries to load one from storage, and once it
    /// is set the install identifiers are not compared again.
    /// </summary>
    private Surety mLocalSurety;
    private string mProductKey;
    private int mTimeout;
    /// <summary>
    /// Bag returned by PropertyBag while no valid license exists, so properties can be gathered
    /// before the first validation and sent with the request.
    /// </summary>
    private Dictionary<string, object> mTrialProperties;
    private string mLibraryKeyToken;
    private string mKeyset;
    private string mKeyToken;
    private ITextStore mKeyStorage;
    private bool mOfflineMode;
    private ITimestamped mInstallSource;
    private ExpiryTimer mExpiryChecker;
    private IList<INamed> mInstallIdentifiers;
    /// <summary>
    /// Decides whether stored identifiers still match this machine's identifiers. The constructor
    /// sets it and callers may replace it.
    /// </summary>
    private IInstallKeyComparer mIdentifierMatcher;

    public event EventHandler<ValidationEventArgs> ValidationCompleted;

    public InstallKeyLicense(string productKey, string settingsXml) {
        // Each element name comes from the string table. A missing element yields null, which
        // later fails inside Initialize and is rethrown as an ArgumentException.
        string lLibraryKeyToken = ReadXmlElement(settingsXml, StringTable.GetText2(93151));
        string lKeyset = ReadXmlElement(settingsXml, StringTable.GetText2(1280));
        string lKeyToken = ReadXmlElement(settingsXml, StringTable.GetText2(93162));
        Initialize(productKey, lKeyset, lKeyToken, lLibraryKeyToken);
    }
    public InstallKeyLicense(string productKey, string keyset, string keyToken, string libraryKeyToken) {
        Initialize(productKey, keyset, keyToken, libraryKeyToken);
    }

    /// <summary>
    /// Set-up order matters: identifier sources and service defaults are prepared first, then the
    /// keyset and product key are checked against the key token, and the library key token is
    /// test-decrypted last, so a bad argument fails construction.
    /// </summary>
    private void Initialize(string productKey, string keyset, string keyToken, string libraryKeyToken) {
        mInstallSource = null;
        mExpiryChecker = new ExpiryTimer(this);
        mInstallIdentifiers = null;
        LoadingAssetList();
        mIdentifierMatcher = new IdentifierMatchRule(3);
        mOfflineMode = false;

        // A throwaway Validator is created only to copy its default service URL and timeout into
        // the settable properties.
        using (Validator svOnlineSide = new Validator()) {
            mServerAddress = svOnlineSide.ServiceUrl;
            mTimeout = svOnlineSide.Timeout;
        }
        mLocalSurety = null;

        mKeyset = keyset;
        mKeyToken = keyToken;
        mLibraryKeyToken = libraryKeyToken;
        mProductKey = productKey;

        PasswordHasher keyVerifier = new PasswordHasher(HashAlgorithm2.Sha1);
        bool lIsValid;
        try {
            // The key token is split at Length / 2. Its second half verifies the keyset and its
            // first half the product key; for an 11-character token the keyset is checked against
            // characters 5 to 10 and the product key against characters 0 to 4. A null token
            // raises NullReferenceException, a SystemException, so it is rethrown as an
            // ArgumentException.
            lIsValid = keyVerifier.VerifyPassword(mKeyset, mKeyToken.Substring(mKeyToken.Length / 2));
        }
        catch (SystemException ex) {
            throw new ArgumentException(StringTable.GetText2(93177), StringTable.GetText2(93201), ex);
        }
        if (!lIsValid) {
            throw new ArgumentException(StringTable.GetText2(93177), StringTable.GetText2(93201));
        }
        try {
            lIsValid = keyVerifier.VerifyPassword(mProductKey, mKeyToken.Substring(0, mKeyToken.Length / 2));
        }
        catch (SystemException ex) {
            throw new ArgumentException(StringTable.GetText2(93212), StringTable.GetText2(93249), ex);
        }
        if (!lIsValid) {
            throw new ArgumentException(StringTable.GetText2(93212), StringTable.GetText2(93249));
        }
        try {
            // The decrypted asset key is discarded here. The call only proves that the library key
            // token decrypts with this product key before any GUID work relies on it.
            GetAssetKey();
        }
        catch (SystemException ex) {
            throw new ArgumentException(StringTable.GetText2(93258), StringTable.GetText2(93282), ex);
        }

        mTrialProperties = new Dictionary<string, object>();
        mKeyStorage = null;
    }

    /// <summary>
    /// Created on first read. Assigning a different instance resets the expiry checker, while
    /// assigning the same reference changes nothing.
    /// </summary>
    public ITimestamped InstallSource {
        get {
            if (mInstallSource == null) {
                mInstallSource = new ServerTimeReader(this, mProductKey);
            }
            return mInstallSource;
        }
        set {
            if (mInstallSource == value) return;
            mInstallSource = value;
            mExpiryChecker.Reset();
        }
    }

    public IInstallKeyComparer IdentifierMatcher {
        get {
            return mIdentifierMatcher;
        }
        set {
            mIdentifierMatcher = value;
        }
    }

    /// <summary>
    /// Reads to the end of the document, so when the element occurs more than once the inner XML of
    /// the last occurrence wins. Returns null when it is absent. External resources are not
    /// resolved because XmlResolver is null.
    /// </summary>
    private string ReadXmlElement(string xml, string elementName) {
        string tokenResult = null;
        using (MemoryStream lMemoryStream = new MemoryStream(Encoding.UTF8.GetBytes(xml))) {
            using (XmlTextReader lXmlTextReader = new XmlTextReader(lMemoryStream)) {
                lXmlTextReader.XmlResolver = null;
                while (lXmlTextReader.Read()) {
                    if (lXmlTextReader.IsStartElement(elementName)) {
                        tokenResult = lXmlTextReader.ReadInnerXml();
                    }
                }
                lXmlTextReader.Close();
            }
            lMemoryStream.Close();
        }
        return tokenResult;
    }

    /// <summary>
    /// Decrypts the library key token with the product key. The result keys every GuidTranslator
    /// that parses or formats install GUIDs.
    /// </summary>
    private string GetAssetKey() {
        RijndaelCipher lCipher = new RijndaelCipher(mProductKey, GuidTranslator.KeyLine);
        return lCipher.Decrypt(mLibraryKeyToken);
    }

    public string ServerUrl {
        get {
            return mServerAddress;
        }
        set {
            mServerAddress = value;
        }
    }

    public int ValidationTimeout {
        get {
            return mTimeout;
        }
        set {
            mTimeout = value;
        }
    }

    public string Keyset {
        get {
            return mKeyset;
        }
    }

    /// <summary>
    /// An empty ServerUrl keeps the Validator's own default address, and the timeout is always
    /// copied over.
    /// </summary>
    public string RequestInstallKey(string installGuid) {
        string lInstallKey;
        using (Validator lValidator = new Validator()) {
            if (!string.IsNullOrEmpty(ServerUrl)) {
                lValidator.ServiceUrl = ServerUrl;
            }
            lValidator.Timeout = ValidationTimeout;
            lInstallKey = lValidator.GetInstallKey(Keyset, installGuid);
        }
        return lInstallKey;
    }

    /// <summary>
    /// Only a GuidFormatException maps to false. Other exceptions, including one from GetAssetKey,
    /// propagate.
    /// </summary>
    public bool IsGuidValid(string installGuid) {
        GuidTranslator lSettings = new GuidTranslator(GetAssetKey());
        try {
            lSettings.ParseGuid(installGuid);
        }
        catch (GuidFormatException) {
            return false;
        }
        return true;
    }

    /// <summary>
    /// The status comes from the service's reply, not from the request. The reply is deserialized
    /// with the product key, re-serialized and stored before its status is returned.
    /// </summary>
    public EnumValidationStatus ValidateLicense(string installGuid) {
        string lValidatedToken;
        string lRequestToken = CreateSuretyRequest(installGuid);
        using (Validator lValidator = new Validator()) {
            if (!string.IsNullOrEmpty(ServerUrl)) {
                lValidator.ServiceUrl = ServerUrl;
            }
            lValidator.Timeout = ValidationTimeout;
            lValidatedToken = lValidator.ValidateSurety(lRequestToken);
        }
        mLocalSurety = Surety.DeserializeSurety(lValidatedToken, mProductKey);
        SetSuretyTokenStrict(Surety.SerializeSurety(mLocalSurety, mProductKey));
        return mLocalSurety.ValidationStatus;
    }

    /// <summary>
    /// Returns right after starting the request. The result arrives through
    /// OnValidateAgainstServerCompleted, which raises ValidationCompleted.
    /// </summary>
    public void ValidateAsync(string installGuid, object userState = null) {
        string lRequestToken = CreateSuretyRequest(installGuid);
        Validator lValidator = new Validator();
        if (!string.IsNullOrEmpty(ServerUrl)) {
            lValidator.ServiceUrl = ServerUrl;
        }
        lValidator.Timeout = ValidationTimeout;
        lValidator.ValidateSuretyCompleted += new ServerValidationHandler(OnValidateAgainstServerCompleted);
        lValidator.ValidateSuretyAsync(lRequestToken, userState);
    }

    protected virtual void OnValidateAgainstServerCompleted(object sender, SuretyValidatedArgs e) {
        ValidationEventArgs lArgs;
        // On success the returned surety replaces the cached one and is stored. On error nothing
        // is stored, and subscribers get Failed together with the error.
        if (e.Error == null) {
            string lSuretyToken = e.SuretyToken;
            mLocalSurety = Surety.DeserializeSurety(lSuretyToken, mProductKey);
            SetSuretyTokenStrict(Surety.SerializeSurety(mLocalSurety, mProductKey));
            lArgs = new ValidationEventArgs(mLocalSurety.ValidationStatus, e.UserState, e.Error);
        } else {
            lArgs = new ValidationEventArgs(EnumValidationStatus.Failed, e.UserState, e.Error);
        }
        if (ValidationCompleted != null) {
            ValidationCompleted(this, lArgs);
        }
    }

    /// <summary>
    /// Produces the same serialized request that ValidateLicense sends, so it can be carried to the
    /// service by other means and its answer passed to ImportLicense.
    /// </summary>
    public string GetSerializedSurety(string installGuid) {
        string lSuretyToken = CreateSuretyRequest(installGuid);
        return lSuretyToken;
    }

    /// <summary>
    /// Checks run in order: keyset, parsed install GUID, then current machine identifiers, and each
    /// mismatch returns Failed. A matching surety whose status is not OK returns that status and is
    /// neither cached nor stored.
    /// </summary>
    public EnumValidationStatus ImportLicense(string installGuid, string suretyToken) {
        Surety lSurety = Surety.DeserializeSurety(suretyToken, mProductKey);
        if (mKeyset != lSurety.Keyset) {
            return EnumValidationStatus.Failed;
        }
        GuidTranslator lSettings = new GuidTranslator(GetAssetKey());
        if (lSettings.ParseGuid(installGuid) != lSurety.InstallGuid) {
            return EnumValidationStatus.Failed;
        }
        if (CompareInstallIdentifiers(lSurety) == false) {
            return EnumValidationStatus.Failed;
        }
        if (lSurety.ValidationStatus != EnumValidationStatus.OK) {
            return lSurety.ValidationStatus;
        }
        mLocalSurety = lSurety;
        SetSuretyTokenStrict(Surety.SerializeSurety(mLocalSurety, mProductKey));
        return mLocalSurety.ValidationStatus;
    }

    private string CreateSuretyRequest(string installGuid) {
        GuidTranslator lSettings = new GuidTranslator(GetAssetKey());
        Surety lSurety = new Surety();
        lSurety.InstallGuid = lSettings.ParseGuid(installGuid);
        lSurety.Keyset = mKeyset;
        // Identifiers are collected afresh from the sources in InstallIdentifiers on every
        // request.
        CompositeIdentifierSource lCollector = new CompositeIdentifierSource(InstallIdentifiers);
        lCollector.PopulateInstallIdentifiers();
        lSurety.InstallIdentifiers.AddRange(lCollector.InstallIdentifiers);
        // Reading PropertyBag calls IsLicenseValid, so the request carries the trial bag when no
        // valid license exists and otherwise the cached surety's bag.
        foreach (KeyValuePair<string, object> lEntry in PropertyBag) {
            lSurety.PropertyBag.Add(lEntry.Key, lEntry.Value);
        }
        return Surety.SerializeSurety(lSurety, mProductKey);
    }

    public IList<INamed> InstallIdentifiers {
        get {
            return mInstallIdentifiers;
        }
    }

    /// <summary>
    /// Clears the list before adding the five sources, so a repeated call does not duplicate them.
    /// The order of sources is fixed.
    /// </summary>
    private void LoadingAssetList() {
        if (mInstallIdentifiers == null) { mInstallIdentifiers = new List<INamed>(); }
        mInstallIdentifiers.Clear();
        mInstallIdentifiers.Add(new WmiPrimarySource());
        mInstallIdentifiers.Add(new WmiSecondarySource());
        mInstallIdentifiers.Add(new WmiTertiarySource());
        mInstallIdentifiers.Add(new InstallIdentifierLoader());
        mInstallIdentifiers.Add(new MachineNameSource());
    }

    public bool IsLicenseValid {
        get {
            Surety lSurety = mLocalSurety;
            if (lSurety == null) {
                string lSuretyToken;

                // Any failure reading storage counts as no license. During deserialization only
                // LicenseValidationException is caught, so other exceptions leave this getter.
                try {
                    lSuretyToken = GetSuretyToken();
                }
                catch (Exception) {
                    return false;
                }
                if (lSuretyToken == null) { return false; }
                try {
                    lSurety = Surety.DeserializeSurety(lSuretyToken, mProductKey);
                }
                catch (LicenseValidationException) {
                    return false;
                }
                // A stored surety from another machine is rejected and not cached, so the next
                // call reads storage again.
                if (CompareInstallIdentifiers(lSurety) == false) {
                    return false;
                }
                mLocalSurety = lSurety;
            }
            if (mLocalSurety.ValidationStatus != EnumValidationStatus.OK) {
                return false;
            }
            return true;
        }
    }

    public bool IsTrial {
        get {
            if ((IsLicenseValid) == false) throw new NotActivatedException(StringTable.GetText2(93293));
            return mLocalSurety.IsTrial;
        }
    }

    public DateTime TrialExpires {
        get {
            if ((IsLicenseValid) == false) throw new NotActivatedException(StringTable.GetText2(93293));
            return mLocalSurety.TrialExpires;
        }
    }

    /// <summary>
    /// Throws when no valid license exists, returns false for a full license, and for a trial
    /// defers to the expiry checker.
    /// </summary>
    public bool CheckTrialPeriod() {
        if ((IsLicenseValid) == false) throw new NotActivatedException(StringTable.GetText2(93293));
        if ((IsTrial) == false) return false;
        return mExpiryChecker.IsStillValid();
    }

    public string InstallGuidText {
        get {
            if ((IsLicenseValid) == false) throw new NotActivatedException(StringTable.GetText2(93293));

            // The stored GUID is formatted with the same asset-key translator that parsed it.
            GuidTranslator lSettings = new GuidTranslator(GetAssetKey());
            return lSettings.FormatGuid(mLocalSurety.InstallGuid);
        }
    }

    public int InstallCount {
        get {
            if ((IsLicenseValid) == false) throw new NotActivatedException(StringTable.GetText2(93293));
            return mLocalSurety.InstallCount;
        }
    }

    public int MaxInstalls {
        get {
            if ((IsLicenseValid) == false) throw new NotActivatedException(StringTable.GetText2(93293));
            return mLocalSurety.MaxInstalls;
        }
    }

    public string CustomerName {
        get {
            if ((IsLicenseValid) == false) throw new NotActivatedException(StringTable.GetText2(93293));
            return mLocalSurety.CustomerName;
        }
    }

    /// <summary>
    /// Unlike the other accessors this does not throw. The trial bag is returned until a valid
    /// license exists.
    /// </summary>
    public Dictionary<string, object> PropertyBag {
        get {
            if ((IsLicenseValid) == false) return mTrialProperties;
            return mLocalSurety.PropertyBag;
        }
    }

    /// <summary>
    /// Compares the identifiers recorded in the surety with ones freshly gathered from this
    /// machine, using IdentifierMatcher.
    /// </summary>
    private bool CompareInstallIdentifiers(Surety surety) {
        CompositeIdentifierSource lCollector = new CompositeIdentifierSource(InstallIdentifiers);
        lCollector.PopulateInstallIdentifiers();
        bool flag = IdentifierMatcher.AreEquivalent(surety.InstallIdentifiers, lCollector.InstallIdentifiers);
        return flag;
    }

    public ITextStore KeyStorage {
        get {
            return mKeyStorage;
        }
        set {
            mKeyStorage = value;
        }
    }

    public bool OfflineMode {
        get {
            return mOfflineMode;
        }
        set {
            mOfflineMode = value;
        }
    }

    private string GetSuretyToken() {
        ITextStore lKeyStorage;
        // When no storage is set, a new FileSuretyStore is created on every call.
        if (mKeyStorage != null) {
            lKeyStorage = mKeyStorage;
        } else {
            lKeyStorage = new FileSuretyStore();
        }
        // The keyset is appended to the store in the same way as in SetSuretyTokenStrict, so reads
        // and writes address the same keyset.
        lKeyStorage.Append(Keyset);
        return RevealSuretyToken(lKeyStorage.GetText());
    }

    /// <summary>
    /// Whether the stored form is encrypted depends on OfflineMode at the moment of writing.
    /// </summary>
    private void SetSuretyTokenStrict(string suretyToken) {
        ITextStore lKeyStorage;
        if (mKeyStorage != null) {
            lKeyStorage = mKeyStorage;
        } else {
            lKeyStorage = new FileSuretyStore();
        }
        lKeyStorage.Append(Keyset);
        lKeyStorage.SetText(PrivatizeSuretyToken(suretyToken));
    }

    private string PrivatizeSuretyToken(string token) {
        // Online tokens are stored unchanged. Offline tokens are encrypted with the product key
        // and written as the text of a single XML element.
        if (!mOfflineMode) {
            return token;
        }
        RijndaelCipher lCipher = new RijndaelCipher(mProductKey, GuidTranslator.KeyLine);
        byte[] lBytes;
        using (MemoryStream lMemoryStream = new MemoryStream()) {
            using (StreamWriter streamWriter = new StreamWriter(lMemoryStream, Encoding.UTF8)) {
                using (XmlWriter writer = XmlWriter.Create(streamWriter)) {
                    writer.WriteStartDocument();
                    writer.WriteStartElement(StringTable.GetText2(93322));
                    writer.WriteString(lCipher.Encrypt(token));
                    writer.WriteEndElement();
                    writer.WriteEndDocument();
                    writer.Flush();
                    writer.Close();
                }
                streamWriter.Flush();
                streamWriter.Close();
            }
            lBytes = lMemoryStream.ToArray();
        }
        return Encoding.UTF8.GetString(lBytes);
    }

    /// <summary>
    /// Null passes through as null, which IsLicenseValid treats as no license. Only a root element
    /// with the wrapper name is decrypted; any other content is returned unchanged, so tokens
    /// written in either mode can be read back whatever OfflineMode is now.
    /// </summary>
    private string RevealSuretyToken(string suretyToken) {
        if (suretyToken == null) return null;
        string lResult = suretyToken;
        using (MemoryStream memoryStream = new MemoryStream(Encoding.UTF8.GetBytes(suretyToken))) {
            using (XmlReader reader = XmlReader.Create(memoryStream)) {
                XmlNodeType lXmlNodeType = reader.MoveToContent();
                if (lXmlNodeType == XmlNodeType.Element && reader.Name == StringTable.GetText2(93322)) {
                    RijndaelCipher lCipher = new RijndaelCipher(mProductKey, GuidTranslator.KeyLine);
                    lResult = lCipher.Decrypt(reader.ReadElementContentAsString());
                }
                reader.Close();
            }
            memoryStream.Close();
        }
        return lResult;
    }
}
