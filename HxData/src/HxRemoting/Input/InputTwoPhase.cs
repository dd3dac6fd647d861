/*
 * Holds the two-phase settings of a run as a data contract: phase-change temperatures, inlet and
 * outlet vapor quality, and plate and pass choices.
 */
using System;
using System.Runtime.Serialization;

namespace HxRemoting.Input
{
    [Serializable]
    [DataContract]
    public class InputTwoPhase
    {

        /// <summary>
        /// Most members are non-nullable, so they are sent with their default value (0 or false)
        /// even when unset.
        /// </summary>
        [DataMember]
        public int inputId;

        [DataMember]
        public int twoPhaseRunTypeEnumValue;

        [DataMember]
        public double phaseChangeTemp;

        [DataMember]
        public double postPhaseChangeTemp;

        [DataMember]
        public double inVaporQuality;

        [DataMember]
        public double outVaporQuality;

        [DataMember]
        public int totalNumberOfPlates;

        [DataMember]
        public bool isPassOptomized;

        /// <summary>
        /// The three nullable members below start at 0 rather than null on objects built in code.
        /// </summary>
        [DataMember]
        public int? inputTwoPhaseId = 0;

        [DataMember]
        public int? phaseChangeTempUOMEnumValue = 0;

        [DataMember]
        public int? postPhaseChangeTempUOMEnumValue = 0;

        /// <summary>
        /// DataContractSerializer does not run field initializers when it deserializes. If incoming
        /// data omits this member, it ends up false, not true.
        /// </summary>
        [DataMember(IsRequired = false)]
        public bool isMolarVaporQuality = true;
    }
}
