/*
 * Holds a date-time value together with a validation code and a keyset string, and converts it to
 * and from a string with LicenseSerializer. Each static method builds its own serializer from the
 * password it is given. Apart from the password, both methods depend only on the object or string
 * passed in.
 */
namespace ZenvoRix.InstallKey.Common
{
    public class DateTimeTransferObject : KeyRecordBase
    {
        private System.DateTime _value;
        private string _validationCode;
        private string _keyset;

        public DateTimeTransferObject()
        {

        }

        /// <summary>
        /// A static constructor runs once before the type is first used, so
        /// CachedAssemblyResolver.RegisterResolver is called before any instance is built or either
        /// static method runs.
        /// </summary>
        static DateTimeTransferObject()
        {
            CachedAssemblyResolver.RegisterResolver();
        }

        public string Keyset
        {
            get { return this._keyset; }
            set { this._keyset = value; }
        }

        public System.DateTime Value
        {
            get { return this._value; }
            set { this._value = value; }
        }

        public string ValidationCode
        {
            get { return this._validationCode; }
            set { this._validationCode = value; }
        }

        public static string Serialize(DateTimeTransferObject dtto, string password)
        {
            var dttoSerializer = new LicenseSerializer<ZenvoRix.InstallKey.Common.DateTimeTransferObject>(password);
            return dttoSerializer.Serialize(dtto);
        }

        public static ZenvoRix.InstallKey.Common.DateTimeTransferObject Deserialize(string dttoXml, string password)
        {
            var dttoSerializer = new LicenseSerializer<ZenvoRix.InstallKey.Common.DateTimeTransferObject>(password);
            return dttoSerializer.Deserialize(dttoXml);
        }

       
    }
}
