/*
 * Carries a platecoil sizing request across the remoting boundary as data contracts. The root
 * class holds tank geometry, operating conditions, heating or cooling targets, construction
 * choices, requester details and reference numbers. Two instances of the per-side class describe
 * the fluid in the tank and in the platecoil. Only fields marked DataMember are serialized, and
 * neither class holds any logic.
 */
using System;
using System.Runtime.Serialization;

using Fluids;

namespace HxRemoting.Input
{
	[DataContract]
    public class PlatecoilInput
	{
		/// <summary>
		/// Flags are plain Boolean, so when a message omits one, deserialization leaves it false,
		/// while the nullable fields come back null.
		/// </summary>
		[DataMember]
		public Boolean isImmersion;
		[DataMember]
		public Boolean isTankCovered;
        /// <summary>
        /// Each measured value is a nullable number followed by a nullable int field of matching
        /// name ending in UnitEnum, so the pair has to be read together; the int codes are not
        /// interpreted here.
        /// </summary>
        [DataMember]
        public int? tankTypeEnum;
        [DataMember]
        public double? dim1;
        [DataMember]
        public int? dim1UnitEnum;
        [DataMember]
        public double? dim2;
        [DataMember]
        public int? dim2UnitEnum;
        [DataMember]
        public double? dim3;
        [DataMember]
        public int? dim3UnitEnum;
        [DataMember]
        public double? fluidVolume;
        [DataMember]
        public int? fluidVolumeUnitEnum;
        [DataMember]
        public double? fluidHeight;
        [DataMember]
        public int? fluidHeightUnitEnum;
        [DataMember]
        public Boolean isInsulated;
        [DataMember]
        public double? ambientTemperature;
        [DataMember]
        public int? ambientTemperatureUnitEnum;
        [DataMember]
        public double? airVelocity;
        [DataMember]
        public int? airVelocityUnitEnum;
        [DataMember]
        public double? tankEndingTemperature;
        [DataMember]
        public int? tankEndingTemperatureUnitEnum;
        [DataMember]
        public Boolean isMaintain;
        [DataMember]
        public double? thruputMassFlowRate;
        [DataMember]
        public int? thruputMassFlowRateUnitEnum;
        [DataMember]
        public double? thruputTemperature;
        [DataMember]
        public int? thruputTemperatureUnitEnum;
        [DataMember]
        public Boolean isHeatCoolApplication;
        [DataMember]
        public double? heatUpCoolDownPeriod;
        [DataMember]
        public int? heatUpCoolDownPeriodUnitEnum;
        [DataMember]
        public double? startingTemperature;
        [DataMember]
        public int? startingTemperatureUnitEnum;
        [DataMember]
        public double? platecoilInletTemperature;
        [DataMember]
        public int? platecoilInletTemperatureUnitEnum;
        [DataMember]
        public double? platecoilOutletTemperature;
        [DataMember]
        public int? platecoilOutletTemperatureUnitEnum;
        [DataMember]
        public double? loadOverride;
        [DataMember]
        public int? loadOverrideUnitEnum;
        [DataMember]
        public double? additionaload;
        [DataMember]
        public int? additionaloadUnitEnum;
        [DataMember]
        public Boolean isAgitated;
        [DataMember]
        public double? impellerDiameter;
        [DataMember]
        public int? impellerDiameterUnitEnum;
        /// <summary>
        /// Unlike the other measured values, rotation speed is an int and has no UnitEnum partner.
        /// </summary>
        [DataMember]
        public int? impellerRotationSpeed;
        [DataMember]
        public int? platecoilMatlCode;
        [DataMember]
        public int? platecoilThicknessId;
        [DataMember]
        public int? certificationEnumValue;
        [DataMember]
        public double? designTemperature;
        [DataMember]
        public int? designTemperatureUnitEnum;
        [DataMember]
        public double? designPressure;
        [DataMember]
        public int? designPressureUnitEnum;
        [DataMember]
        public int? styleEnumValue;

        /// <summary>
        /// Both sides share the PlatecoilInputSide shape; each is a separate object, and either can
        /// be null when the sender leaves it out.
        /// </summary>
        [DataMember]
        public PlatecoilInputSide tankSide;
        [DataMember]
        public PlatecoilInputSide platecoilSide;
        [DataMember]
        public string userName;
        [DataMember]
        public string version;

        /// <summary>
        /// Nullable&lt;int&gt; is the same type as the int? fields, so the contract treats it
        /// identically.
        /// </summary>
        [DataMember]
        public Nullable<int> inputId;

        //Company Info
        [DataMember]
        public string companyName;
        [DataMember]
        public string firstName;
        [DataMember]
        public string middleName;
        [DataMember]
        public string lastName;
        [DataMember]
        public string addressLine1;
        [DataMember]
        public string addressLine2;
        [DataMember]
        public string city;
        [DataMember]
        public string state;
        [DataMember]
        public string zip;
        [DataMember]
        public string country;
        [DataMember]
        public string phone;
        [DataMember]
        public string fax;
        [DataMember]
        public string email;

        [DataMember]
        public string customerReferenceNumber;
        [DataMember]
        public string ralriroPHEReferenceNumber;
        [DataMember]
        public int? isMapicsReferenceNumber;

		/* Additional properties required for the platecoil sizer. */
		[DataMember(IsRequired=false, Order=0)]
		public int? platecoilLength;
		/// <summary>
		/// IsRequired=false lets messages without these members still deserialize. Setting an
		/// explicit Order places them after every member that has none in the serialized element
		/// sequence.
		/// </summary>
		[DataMember(IsRequired=false, Order=0)]
		public int? platecoilWidth;
		
		[DataMember(IsRequired = false, Order = 0)]
		public double? foulingFactor;
		[DataMember(IsRequired = false, Order = 0)]
		public int? foulingFactorUnitEnum;

	}

    /// <summary>
    /// Describes the fluid on one side of the exchanger; the root request holds one of these for
    /// the tank and one for the platecoil.
    /// </summary>
    [DataContract]
    public class PlatecoilInputSide
    {
        [DataMember]
        public double? concentration;
        /// <summary>
        /// A side's fluid can be given by several optional ids or by the embedded fluid objects,
        /// and nothing here checks that exactly one is set or that they agree.
        /// </summary>
        [DataMember]
        public int? fluidId;
        [DataMember]
        public InputFluid2 fluid;
        [DataMember]
        public int? isAccessLevelRun;
        [DataMember]
        public int? ralriroFluidNumber;
        [DataMember]
        public int? vmgThermoFluidId;

       [DataMember]
        public int? IsSeldalixFluid;
       [DataMember]
       public MultiComponentFluid2 multiComponentFluid;

    }
}
