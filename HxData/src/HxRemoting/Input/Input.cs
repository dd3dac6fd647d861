/*
 * Holds one run's input as nullable public fields, where null means no value was given. Input is
 * marked [Serializable], so a serializer that honors that attribute carries every public field. It
 * takes two InputSide records in its sides array, plus optional model, customer, two-phase,
 * performance-factor and remarks parts. InputSide is a data contract, so only its [DataMember]
 * fields travel. Some of those fields are typed as objects defined in the other files.
 */
using System;
using System.Runtime.Serialization;
using Fluids;

namespace HxRemoting.Input 
{
    [Serializable]
	public class Input
	{
		/// <summary>
		/// Only version, modelFlowType, flowDiverter and sides get values here. Every other field
		/// starts as null.
		/// </summary>
		public Input()
		{
			version                         = "Version3_0_0";
			modelFlowType                   = 0;
            flowDiverter                    = string.Empty;
        }
	    public string userName;
	    public int? runTypeId;
	    public int? flowDirection;
	    public int? engineeringStandardEnumValue;
        public int? userModelOptions;
		/// <summary>
		/// The array has length 2, but both elements start null. A caller must create each
		/// InputSide before setting its fields.
		/// </summary>
		public InputSide[] sides               = new InputSide[2];
	    /// <summary>
	    /// Each measured double? is followed by an int? field ending in EnumValue, and the two are
	    /// set together. The same pairing repeats below, for example batchTime with
	    /// batchTimeEnumValue.
	    /// </summary>
	    public double? heatLoad;
	    public int? heatLoadEnumValue;
	    public double? foulingFactor;
	    public int? foulingFactorEnumValue;
		public int? frameMatlId;	
	    public int? plateMatlId;
	    public int? plateThicknessId;
	    public int? parallel;
	    public int? series;
	    public string channelCombination;
	    public double? overSurfacing;
	    public double? plateExpansion;
        public int? overridePressureDropAllowance;
        public int? overrideMaxNumberOfPlates;
        public int? overrideTemperatureLimits;
        public int? overridePressureLimits;
        /// <summary>
        /// The velocity limits come in a gas set and a liquid set. Each set covers nozzle, port and
        /// channel, and each limit has its own EnumValue companion.
        /// </summary>
        public double? maxNozzleVelocityGas;
        public int? maxNozzleVelocityGasVelocityEnumValue;
        public double? maxPortVelocityGas;
        public int? maxPortVelocityGasVelocityEnumValue;
        public double? maxChnlVelocityGas;
        public int? maxChnlVelocityGasVelocityEnumValue;
        public double? maxNozzleVelocityLiquid;
        public int? maxNozzleVelocityLiquidVelocityEnumValue;
        public double? maxPortVelocityLiquid;
        public int? maxPortVelocityLiquidVelocityEnumValue;
        public double? maxChnlVelocityLiquid;
        public int? maxChnlVelocityLiquidVelocityEnumValue;
        public int? considerDoubleSteamInlet;
        public DateTime? costEffectiveDate;
        public int? intendedUse;
        public int? optimizeField;
        public int? batchSide;
        public double? batchTime;
        public int? batchTimeEnumValue;
        public double? batchSize;
        public int? batchSizeEnumValue;
        public int? inputId;
        /// <summary>
        /// The constructor leaves models, customers, twoPhase, performanceFactor and remarks null,
        /// unlike sides. Readers of this object need to handle their absence.
        /// </summary>
        public InputModel[] models;
        public InputCustomer[] customers;
        public InputTwoPhase twoPhase;
        public InputPerformanceFactor performanceFactor;
        public Remarks remarks;
        public string version;
        public int? modelFlowType;
        public string flowDiverter;
    }

    /// <summary>
    /// Only DataMember fields are sent, named after the field with its case, so IsSeldalixFluid must
    /// keep its capital.
    /// </summary>
    [DataContract]
    public class InputSide
    {
        #region Concentration
        [DataMember]
        public double? concentration;
        #endregion

		[DataMember]
		public int? fluidId;

        /// <summary>
        /// The field type is InputFluid2, so the contract carries the ceFluidGroup member along
        /// with the InputFluid fields.
        /// </summary>
        [DataMember]
        public InputFluid2 fluid = null;
        #region IsAccessLevelRun
        [DataMember]
        public int? isAccessLevelRun;
        #endregion

        #region RalriroFluidNumber
        [DataMember]
        public int? ralriroFluidNumber;
        #endregion

        #region VmgThermoFluidId
        [DataMember]
        public int? vmgThermoFluidId;
        #endregion

        #region IsSeldalixFluid
        [DataMember]
        public int? IsSeldalixFluid;
        #endregion

		#region Properties
		/// <summary>
		/// Each double? below is paired with the int? EnumValue field that follows it, matching the
		/// pattern used on Input.
		/// </summary>
		[DataMember]
        public double? tempIn;
	    [DataMember]
		public int?	tempInEnumValue;
		[DataMember]
		public double? tempOut;
		[DataMember]
		public int? tempOutEnumValue;
		[DataMember]
		public double? flowRate;
		[DataMember]
		public int? flowRateEnumValue;
		[DataMember]
		public double? maxPressureDrop;
		[DataMember]
		public int? maxPressureDropEnumValue;
		[DataMember]
		public double? operPressure;
		[DataMember]
		public int? operPressureEnumValue;
		[DataMember]
		public double? designPressureDrop;
		[DataMember]
		public int? designPressureDropEnumValue;
		[DataMember]
		public double? testPressureDrop;
		[DataMember]
		public int? testPressureDropEnumValue;
		[DataMember]
		public double? designTemp;
		[DataMember]
		public int? designTempEnumValue;
		#endregion

		#region SideIsWelded
		[DataMember]
		public int? sideIsWelded;
		#endregion

		[DataMember]
		public int? gasketMatlId;
		[DataMember]
		public int? nozzleMatlId;
		[DataMember]
		public int? nozzleTypeId;
		[DataMember]
		public string nozzleNominalSize;
		[DataMember]
		public int? totalPassesSplit1;
		[DataMember]
		public int? totalPassesSplit2;
		[DataMember]
		public int? channelsSplit1;
		[DataMember]
		public int? channelsSplit2;
		[DataMember]
		public int? sideInputId;
        /// <summary>
        /// Like fluid, this starts null and stays null unless a caller or the incoming data fills
        /// it.
        /// </summary>
        [DataMember]
        public MultiComponentFluid2 multiComponentFluid = null;

        #region multiple nozzles
        /// <summary>
        /// With IsRequired false, data that omits these two members still deserializes, and the
        /// fields are left null.
        /// </summary>
        [DataMember(IsRequired = false)]
        public int? considerDoubleInlet;
        [DataMember(IsRequired = false)]
        public int? considerDoubleOutlet;
        #endregion
    }
}
