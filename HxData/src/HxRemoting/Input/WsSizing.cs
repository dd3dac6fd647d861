/*
 * Defines the data types for fluid property sizing. MultiComponent describes a mixture and its
 * operating conditions, and MultiComponentFluid wraps one with a name, integer-coded condition
 * values and a MultiComponentResult. MultiComponentFluid2 adds an optional group code and a
 * MultiComponentResultRaw. The two result types carry the same scalar results and the same
 * error-code constants: the first groups phase data into Phase objects, and the raw one keeps it
 * in lists of RawProperty and BulkRawProperty. Every property is a pass-through to its field, so
 * no type here enforces ranges or consistency between related values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace HxRemoting.Input
{
	/// <summary>
	/// Marked with both attributes: DataContractSerializer writes the [DataMember] properties,
	/// while formatters that honour [Serializable] write the private fields directly.
	/// </summary>
	[DataContract][Serializable] public class MultiComponent
	{
		/// <summary>
		/// Starts as an empty list when built with new, but DataContractSerializer skips field
		/// initializers, so after deserialization this holds whatever the payload carried and can
		/// be null if the element was absent.
		/// </summary>
		private List<Component> components = new List<Component>();
		/// <summary>
		/// minTemp, maxTemp and operPressure are plain doubles with no unit conversion or range
		/// check; a MinTemp above MaxTemp is accepted as is.
		/// </summary>
		private double minTemp;
		private double maxTemp;
		private double operPressure;
		private bool isMolar;
		/// <summary>
		/// Separate vapor and liquid package names; nothing here checks them against isSinglePhase.
		/// </summary>
		private string packageNameVap;
		private string packageNameLiq;
		private bool isSinglePhase;

		#region Public Properties
		/// <summary>
		/// Get component's minTemp [Datamember] --> from Property Server
		/// </summary>
		[DataMember]
		public double MinTemp
		{
			get { return minTemp; }
			set { minTemp = value; }
		}

		/// <summary>
		/// Get component's maxTemp [Datamember] --> from Property Server
		/// </summary>
		[DataMember]
		public double MaxTemp
		{
			get { return maxTemp; }
			set { maxTemp = value; }
		}

		/// <summary>
		/// Get component's operPressure [Datamember] --> from Property Server
		/// </summary>
		[DataMember]
		public double OperPressure
		{
			get { return operPressure; }
			set { operPressure = value; }
		}

		/// <summary>
		/// Get component's isMolar [Datamember] --> from Property Server
		/// </summary>
		[DataMember]
		public bool IsMolar
		{
			get { return isMolar; }
			set { isMolar = value; }
		}

		/// <summary>
		/// Get Name of Vapor Physical Property Package
		/// </summary>
		[DataMember]
		public string PackageNameVap
		{
			get { return packageNameVap; }
			set { packageNameVap = value; }
		}

		/// <summary>
		/// Get Name of Liquid Physical Property Package
		/// </summary>
		[DataMember]
		public string PackageNameLiq
		{
			get { return packageNameLiq; }
			set { packageNameLiq = value; }
		}

		/// <summary>
		/// Use Single Phase Property Package if true
		/// </summary>
		[DataMember]
		public bool IsSinglePhase
		{
			get { return isSinglePhase; }
			set { isSinglePhase = value; }
		}

		/// <summary>
		/// Get Components List [Datamember] --> to Sizing Program
		/// </summary>
		[DataMember]
		public List<Component> Components
		{
			get { return components; }
			set { components = value; }
		}
		#endregion
	}

	/// <summary>
	/// Carries [Serializable] but no [DataContract], so DataContractSerializer handles this type by
	/// its fields, and the [DataMember] attributes on its properties do not decide what travels.
	/// </summary>
	[Serializable] public class MultiComponentFluid
	{
		private string fluidName;
		private MultiComponent multiComponent;
		private MultiComponentResult multiComponentResult;
		/// <summary>
		/// The enum-coded condition values are stored apart from the numeric MinTemp, MaxTemp and
		/// OperPressure inside multiComponent, and this class does not keep the two in step.
		/// </summary>
		private int minTempEnumValue;
		private int maxTempEnumValue;
		private int operPressureEnumValue;
		/// <summary>
		/// Stored as given; no code here computes it from the components.
		/// </summary>
		private double totalComposition;

		#region Public Properties
        [DataMember] public string FluidName { get { return fluidName; } set { fluidName = value; } }
        [DataMember] public int MinTempEnumValue { get { return minTempEnumValue; } set { minTempEnumValue = value; } }
        [DataMember] public int MaxTempEnumValue { get { return maxTempEnumValue; } set { maxTempEnumValue = value; } }
		/// <summary>
		/// Get component's MultiComponent object [Datamember] --> from Property Server
		/// </summary>
        [DataMember] public MultiComponent MultiComponent { get { return multiComponent; } set { multiComponent = value; } }

		/// <summary>
		/// Get component's MultiComponentResult object[Datamember] --> to sizing program
		/// </summary>
		[DataMember]
		public MultiComponentResult MultiComponentResult
		{
			get { return multiComponentResult; }
			set { multiComponentResult = value; }
		}

		[DataMember]
		public int OperPressureEnumValue
		{
			get { return operPressureEnumValue; }
			set { operPressureEnumValue = value; }
		}
		[DataMember]
		public double TotalComposition
		{
			get { return totalComposition; }
			set { totalComposition = value; }
		}
		#endregion
    }

    /// <summary>
    /// Derives from MultiComponentFluid and adds members marked IsRequired = false, so payloads
    /// without them still deserialize and the new members stay null.
    /// </summary>
    [DataContract]
    public class MultiComponentFluid2 : MultiComponentFluid 
    {
        /// <summary>
        /// The Name arguments fix the element names, so renaming the C# members will not change the
        /// contract.
        /// </summary>
        [DataMember(IsRequired = false, Name = "CeFluidGroup")]
        public int? CeFluidGroup;

        /// <summary>
        /// Backing field for the raw result. The base class's MultiComponentResult is still present
        /// alongside it, and nothing here fills one from the other.
        /// </summary>
        MultiComponentResultRaw multiComponentResultRaw;
        [DataMember(IsRequired = false, Name = "MultiComponentResultRaw")]
        public MultiComponentResultRaw MultiComponentResultRaw 
        { 
            get {return multiComponentResultRaw; } 
            set {multiComponentResultRaw = value; }
        }
    }

    /// <summary>
    /// When built with new, each Phase starts as a fresh object and Components as an empty list;
    /// ErrorNumber starts at 0, which equals NoError.
    /// </summary>
    [DataContract][Serializable] public class MultiComponentResult
	{
		#region Key Error Codes - can be extended as necessary
		/// <summary>
		/// These codes share names and values with those in MultiComponentResultRaw, so an
		/// ErrorNumber can be copied between the two types without translation.
		/// </summary>
		public const int NoError = 0;
		public const int CritPressureFailure = 1;
		public const int CritTemperatureFailure = 2;
		public const int MinTempGreaterBubTemp = 3;
		public const int MaxTempLessDewTemp = 4;
		public const int InvalidSinglePhaseRange = 5;
		public const int UnKnownError = -1;
		#endregion

		#region Member Variables
		/// <summary>
		/// All scalars start at 0, so an unfilled result looks the same as one that reports zero
		/// temperatures with ErrorNumber NoError.
		/// </summary>
		private double minLiqTemp = 0;
		private double dewTemp = 0;
		private double bubTemp = 0;
		private double maxVapTemp = 0;
		private double minVaporQuality = 0;
		private double maxVaporQuality = 0;
		private double criticalPressure = 0;
		private double criticalTemperature = 0;
		private double enthaplyVaporization = 0;
		private double molecularWeight = 0;
		private int numComponentValue = 0;
		private int errorNumber = 0;
		private List<ComponentResult> components = new List<ComponentResult>();
		private Phase liquid = new Phase();
		private Phase bulk = new Phase();
		private Phase vapor = new Phase();
		#endregion

		#region Public Properties
		[DataMember] public double MinLiqTemp { get { return minLiqTemp; } set { minLiqTemp = value; } }
		[DataMember] public double DewTemp { get { return dewTemp; } set { dewTemp = value; } }
		[DataMember] public double BubTemp { get { return bubTemp; } set { bubTemp = value; } }
		[DataMember] public double MaxVapTemp { get { return maxVapTemp; } set { maxVapTemp = value; } }
		[DataMember] public double MinVaporQuality { get { return minVaporQuality; } set { minVaporQuality = value; } }
		[DataMember] public double MaxVaporQuality { get { return maxVaporQuality; } set { maxVaporQuality = value; } }
		[DataMember] public double CriticalPressure { get { return criticalPressure; } set { criticalPressure = value; } }
		[DataMember] public double CriticalTemperature { get { return criticalTemperature; } set { criticalTemperature = value; } }
		[DataMember] public double EnthaplyVaporization { get { return enthaplyVaporization; } set { enthaplyVaporization = value; } }
		[DataMember] public double MolecularWeight { get { return molecularWeight; } set { molecularWeight = value; } }
		/// <summary>
		/// The contract name here is numComponent in lower case, while MultiComponentResultRaw
		/// exposes NumComponent; XML element names are case-sensitive, so the two elements do not
		/// match.
		/// </summary>
		[DataMember] public int numComponent { get { return numComponentValue; } set { numComponentValue = value; } }
		[DataMember] public int ErrorNumber { get { return errorNumber; } set { errorNumber = value; } }
		[DataMember] public Phase Liquid { get { return liquid; } set { liquid = value; } }
		[DataMember] public Phase Bulk { get { return bulk; } set { bulk = value; } }
		[DataMember] public Phase Vapor { get { return vapor; } set { vapor = value; } }
		/// <summary>
		/// Name fixes the element to Components; with IsRequired = false, a payload without it
		/// deserializes and leaves the list null rather than empty, because initializers do not
		/// run.
		/// </summary>
		[DataMember(IsRequired = false, Name = "Components")]
		public List<ComponentResult> Components { get { return components; } set { components = value; } }
		#endregion
	}

    /// <summary>
    /// Holds the same scalar results and error codes as MultiComponentResult, but keeps the phase
    /// data as lists of raw properties instead of Phase objects.
    /// </summary>
    [DataContract] [Serializable] public class MultiComponentResultRaw
    {
        #region Key Error Codes - can be extended as necessary
        public const int NoError = 0;
        public const int CritPressureFailure = 1;
        public const int CritTemperatureFailure = 2;
        public const int MinTempGreaterBubTemp = 3;
        public const int MaxTempLessDewTemp = 4;
        public const int InvalidSinglePhaseRange = 5;
        public const int UnKnownError = -1;
        #endregion

        #region Member Variables
        private double minLiqTemp = 0;
        private double dewTemp = 0;
        private double bubTemp = 0;
        private double maxVapTemp = 0;
        private double minVaporQuality = 0;
        private double maxVaporQuality = 0;
        private double criticalPressure = 0;
        private double criticalTemperature = 0;
        private double enthaplyVaporization = 0;
        private double molecularWeight = 0;
        private int numComponent = 0;
        private int errorNumber = 0;
        /// <summary>
        /// Unlike in MultiComponentResult, none of these four lists is initialized, so each stays
        /// null until it is assigned or deserialized, and callers have to check before iterating.
        /// </summary>
        private List<ComponentResult> components;  //datamember
        private List<RawProperty> liquidProperties;   //datamember
        /// <summary>
        /// Bulk data uses BulkRawProperty, while the liquid and vapor lists share RawProperty.
        /// </summary>
        private List<BulkRawProperty> bulkProperties;   //datamember 
        private List<RawProperty> vaporProperties;  //datamember
        #endregion

        #region Public Properties
        [DataMember] public double MinLiqTemp { get { return minLiqTemp; } set { minLiqTemp = value; } }
        [DataMember] public double DewTemp { get { return dewTemp; } set { dewTemp = value; } }
        [DataMember] public double BubTemp { get { return bubTemp; } set { bubTemp = value; } }
        [DataMember] public double MaxVapTemp { get { return maxVapTemp; } set { maxVapTemp = value; } }
        [DataMember] public double MinVaporQuality { get { return minVaporQuality; } set { minVaporQuality = value; } }
        [DataMember] public double MaxVaporQuality { get { return maxVaporQuality; } set { maxVaporQuality = value; } }
        [DataMember] public double CriticalPressure { get { return criticalPressure; } set { criticalPressure = value; } }
        [DataMember] public double CriticalTemperature { get { return criticalTemperature; } set { criticalTemperature = value; } }
        [DataMember] public double EnthaplyVaporization { get { return enthaplyVaporization; } set { enthaplyVaporization = value; } }
        [DataMember] public double MolecularWeight { get { return molecularWeight; } set { molecularWeight = value; } }
        [DataMember] public int NumComponent { get { return numComponent; } set { numComponent = value; } }
        [DataMember] public int ErrorNumber { get { return errorNumber; } set { errorNumber = value; } }
        [DataMember] public List<ComponentResult> Components { get { return components; } set { components = value; } }
        [DataMember] public List<RawProperty> LiquidProperties { get { return liquidProperties; } set { liquidProperties = value; } }
        [DataMember] public List<BulkRawProperty> BulkProperties { get { return bulkProperties; } set { bulkProperties = value; } }
        [DataMember] public List<RawProperty> VaporProperties { get { return vaporProperties; } set { vaporProperties = value; } }
        #endregion
    }
}
