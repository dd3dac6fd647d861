using System.Collections.Generic;

namespace SEQ_GUI.Properties
{
    /// <summary>
    /// The tool's settings are read and written under keys from the string table, which stay
    /// hidden: a key that names none of the declared settings keeps its value here, unset at first.
    /// </summary>
    internal sealed partial class Settings
    {
        private readonly Dictionary<string, object> otherValues = new Dictionary<string, object>();

        public override object this[string propertyName]
        {
            get
            {
                if (Properties[propertyName] != null)
                    return base[propertyName];
                object value;
                otherValues.TryGetValue(propertyName, out value);
                return value;
            }
            set
            {
                if (Properties[propertyName] != null)
                    base[propertyName] = value;
                else
                    otherValues[propertyName] = value;
            }
        }
    }
}
