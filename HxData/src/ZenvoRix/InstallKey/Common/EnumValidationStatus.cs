namespace ZenvoRix.InstallKey.Common {
    /// <summary>
    /// Define all keys status result of the validation.
    /// </summary>
    public enum EnumValidationStatus {
        /// <summary>
        /// Not defined value.
        /// </summary>
        None = 0,
        /// <summary>
        /// Confirm that key is valid.
        /// </summary>
        OK = 1,
        /// <summary>
        /// Confirm that keys is valid, but a license has violable.
        /// </summary>
        Violation = 2,
        /// <summary>
        /// Confirm that keys is invalid.
        /// </summary>
        InvalidKey = 3,
        /// <summary>
        /// A license has revoked.
        /// </summary>
        Revoked = 4,
        /// <summary>
        /// A error is occurred during the validation process.
        /// </summary>
        Failed = 5
    }
}
