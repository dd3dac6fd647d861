/*
 * Pairs an identifier type with a SHA1 hash of an install-specific value, kept as a Base64 string,
 * so the unhashed value is not stored. Both properties reject null and enforce a length cap, 32
 * characters for the type and 44 for the hash. The parameterless constructor leaves both as empty
 * strings.
 */
namespace ZenvoRix.InstallKey.Common
{
    public class InstallIdentifier
    {
        private string _identifierType;
        private string _hashedValue;

        public InstallIdentifier()
        {
            this.IdentifierType = string.Empty;
            this.HashedValue = string.Empty;
        }

        /// <summary>
        /// Goes through the validating setters, so a type longer than 32 characters throws
        /// ArgumentException here.
        /// </summary>
        public InstallIdentifier(string identifierType, string unhashedValue)
        {
            this.IdentifierType = identifierType;
            this.SetHashedValue(unhashedValue);
        }

        static InstallIdentifier()
        {
            CachedAssemblyResolver.RegisterResolver();
        }

        public string IdentifierType
        {
            get
            {
                return this._identifierType;
            }
            set
            {
                if (value == null)
                    throw new System.ArgumentNullException(StringTable.tne(95383));

                if (value.Length > 32)
                    throw new System.ArgumentException(StringTable.tne(95413));

                this._identifierType = value;
            }
        }

        public string HashedValue
        {
            get
            {
                return this._hashedValue;
            }
            set
            {
                if (value == null)
                    throw new System.ArgumentNullException(StringTable.tne(95476));

                if (value.Length > 44)
                    throw new System.ArgumentException(StringTable.tne(95503));

                this._hashedValue = value;
            }
        }

        /// <summary>
        /// Replaces the hash through the HashedValue setter, so a result longer than 44 characters
        /// would throw. The unhashed input is only passed to the hasher and is not kept.
        /// </summary>
        public void SetHashedValue(string unhashedValue)
        {
            var hasher = new PasswordHasher(HashAlgorithm2.SHA1);
            this.HashedValue = hasher.ComputeHashBase64(unhashedValue);
        }
    }
}
