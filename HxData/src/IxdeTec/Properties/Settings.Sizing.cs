using System.Configuration;

namespace IxdeTec.Properties
{
    /// <summary>The user settings the sizing form keeps.</summary>
    internal sealed partial class Settings
    {
        /// <summary>The parallel units a new sizing starts with.</summary>
        [UserScopedSetting]
        [DefaultSettingValue("1")]
        public int DefaultParallelUnits
        {
            get { return (int)this["DefaultParallelUnits"]; }
            set { this["DefaultParallelUnits"] = value; }
        }

        /// <summary>The flow type the sizing form's flow choice starts on.</summary>
        [UserScopedSetting]
        [DefaultSettingValue("Optimum")]
        public Common.ModelFlowType DefaultFlowType
        {
            get { return (Common.ModelFlowType)this["DefaultFlowType"]; }
            set { this["DefaultFlowType"] = value; }
        }

        /// <summary>Whether the user has put the fouling-resistance group away (the automatic check).</summary>
        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool ResistanceGroupHidden
        {
            get { return (bool)this["ResistanceGroupHidden"]; }
            set { this["ResistanceGroupHidden"] = value; }
        }
    }
}
