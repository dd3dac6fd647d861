using System;
using System.Linq;
using SEQ_GUI;

public static partial class ModelExtensions
{
    /// <summary>
    /// Gets HXMODEL enumeration equivalent
    /// </summary>
    /// <param name="Instrument">Instrument types from Sequencing.dll</param>
    /// <param name="Family">HX series</param>
    /// <returns>Equivalent enumeration</returns>
    public static SEQ_GUI.HxModels ToHxModelByNumber(this Sequencing.Model Instrument, int Family)
    {
        // Only two characters are kept, so HiRes and LowRes members that share a prefix map to the
        // same HxModels.
        string sPrefix = Instrument.ToString().Substring(0, 2);
        // Pads to three digits: 7 becomes "007", while 1234 stays "1234".
        string sSufix = (Family).ToString().PadLeft((3), '0');
        string s = sPrefix + sSufix;

        return (SEQ_GUI.HxModels)Enum.Parse(typeof(SEQ_GUI.HxModels), s);

    }

    /// <summary>
    /// What is insturment?
    /// </summary>
    /// <param name="Instrument">Instrument type</param>
    /// <param name="Model">Model type</param>
    /// <returns>Enum equivalent</returns>
    public static SEQ_GUI.HxModels ToHxModelByName(this Sequencing.Model Instrument, string Model)
    {
        string sPrefix = Instrument.ToString().Substring(0, 2);
        // Model is appended unpadded. Enum.Parse throws if the combined name is not a member.
        string s = sPrefix + Model;

        return (SEQ_GUI.HxModels)Enum.Parse(typeof(SEQ_GUI.HxModels), s);
    }
}
