using System.Collections.Generic;

namespace SEQ_GUI.Properties
{
    /// <summary>
    /// The tool's settings are read and written under keys from the string table; each key is the
    /// key of one setting property, as its getter names it. The store looks a setting up by its
    /// property, so each key is taken to the property that uses it.
    /// </summary>
    internal sealed partial class Settings
    {
        private static readonly Dictionary<string, string> propertyOfKey = new Dictionary<string, string>
        {
            { StringTable.tne(101397), "outputType" },
            { StringTable.tne(10547), "Location" },
            { StringTable.tne(63045), "USEndpointAddress" },
            { StringTable.tne(63063), "EuEndpointAddress" },
            { StringTable.tne(63081), "IndiaEndpointAddress" },
            { StringTable.tne(63102), "USIpAddress" },
            { StringTable.tne(63114), "EuIpAddress" },
            { StringTable.tne(63126), "IndiaIpAddress" },
            { StringTable.tne(63029), "EndpointAddress" },
            { StringTable.tne(63141), "ChinaIpAddress" },
            { StringTable.tne(63156), "ChinaEndpointAddress" },
        };

        public override object this[string propertyName]
        {
            get { return base[PropertyOf(propertyName)]; }
            set { base[PropertyOf(propertyName)] = value; }
        }

        private static string PropertyOf(string key)
        {
            string property;
            return propertyOfKey.TryGetValue(key, out property) ? property : key;
        }
    }
}
