using System.Configuration;
using Measurements.UnitSystems;

namespace IxdeTec.Properties
{
    /// <summary>The unit systems the options pages of the ui part keep.</summary>
    internal sealed partial class Settings
    {
        /// <summary>Unit system of the inputs.</summary>
        [UserScopedSetting]
        [DefaultSettingValue("US")]
        public UnitSystems UnitSystem
        {
            get { return (UnitSystems)this["UnitSystem"]; }
            set { this["UnitSystem"] = value; }
        }

        /// <summary>Unit system of the outputs.</summary>
        [UserScopedSetting]
        [DefaultSettingValue("US")]
        public UnitSystems ActiveUnitSystem
        {
            get { return (UnitSystems)this["ActiveUnitSystem"]; }
            set { this["ActiveUnitSystem"] = value; }
        }
    }
}
