/*
 * Data contracts carrying the inputs for a two-sided heat exchanger calculation, along with the
 * descriptions of multi-component fluids that those inputs can point to. Input holds the run
 * settings, customer records, a two-phase block and a two-element array of InputSide, where each
 * side can reference an InputFluid2 or a MultiComponentFluid2. Older types are [Serializable] with
 * plain public fields, while the "2" subclasses add optional [DataMember] fields so older payloads
 * still load. Most numbers are nullable, so null stands for "not supplied", and a value is usually
 * paired with an int? field named after it with an EnumValue suffix.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace HxRemoting.Input
{
    /// <summary>
    /// Root request object; every field is public and nothing is validated here, so callers decide
    /// which combinations are meaningful.
    /// </summary>
    [Serializable]
    public class Input
    {
        /// <summary>
        /// Only version, modelFlowType, flowDiverter and sides get values; every other reference
        /// and nullable field starts as null.
        /// </summary>
        public Input()
        {
            version = "4.0.0.0"; // hardcode a version number here
            modelFlowType = 0; // default: crossflow
            flowDiverter = String.Empty; // must supply a non-null value
            // The array is created with two slots, but both slots stay null until a caller assigns
            // InputSide objects to them.
            sides = new InputSide[2];
        }

        public string userName;

        public int? runTypeId;

        public int? flowDirection;

        public int? engineeringStandardEnumValue;

        public int? userModelOptions;

        /// <summary>
        /// Sized to two by the constructor; code reading sides[0] and sides[1] must still check
        /// each slot for null.
        /// </summary>
        public InputSide[] sides;

        /// <summary>
        /// Numeric inputs such as this one travel with the EnumValue field that follows them, and
        /// the two should be set or cleared together.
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

        /// <summary>
        /// Unlike most numeric inputs here, overSurfacing and plateExpansion have no EnumValue
        /// companion.
        /// </summary>
        public double? overSurfacing;
        public double? plateExpansion;

        public int? overridePressureDropAllowance;

        public int? overrideMaxNumberOfPlates;

        public int? overrideTemperatureLimits;

        public int? overridePressureLimits;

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
        /// models and customers are not created by the constructor, so they are null rather than
        /// empty until assigned.
        /// </summary>
        public InputModel[] models;

        public InputCustomer[] customers;

        /// <summary>
        /// Left null by the constructor; the two-phase block exists only when a caller supplies
        /// one.
        /// </summary>
        public InputTwoPhase twoPhase;

        //Performance Factor
        public InputPerformanceFactor performanceFactor;

        public Remarks remarks;
        public string version;

        /// <summary>
        /// The constructor sets this to 0, so it is never null on a freshly built Input.
        /// </summary>
        public int? modelFlowType;
        public string flowDiverter;
    }


    /// <summary>
    /// Adds four optional members; with IsRequired = false, a payload that lacks them still
    /// deserializes, and the missing fields stay null.
    /// </summary>
    [DataContract]
    public class Input2 : Input
    {
        [DataMember(IsRequired = false, Name = "pressureClassCode")]
        public int? pressureClassCode;

        [DataMember(IsRequired = false, Name = "supportTypeCode")]
        public int? supportTypeCode;

        [DataMember(IsRequired = false, Name = "isRemovableCore")]
        public int? isRemovableCore;

        [DataMember(IsRequired = false, Name = "isSpringLoaded")]
        public int? isSpringLoaded;
    }

    /// <summary>
    /// The constructor gives every one of the fifteen string fields string.Empty and sets
    /// inputCustomerId to 0, so a new customer has no null members.
    /// </summary>
    [Serializable]
    public class InputCustomer
    {
        public InputCustomer()
        {
            inputCustomerId = 0;
            companyName = string.Empty;
            firstName = string.Empty;
            middleName = string.Empty;
            lastName = string.Empty;
            addressLine1 = string.Empty;
            addressLine2 = string.Empty;
            city = string.Empty;
            state = string.Empty;
            zip = string.Empty;
            country = string.Empty;
            phone = string.Empty;
            fax = string.Empty;
            email = string.Empty;
            customerReferenceNumber = string.Empty;
            ralriroPHEReferenceNumber = string.Empty;
            isMapicsReferenceNumber = false;
        }

        public int? inputCustomerId;

        public string companyName;

        public string firstName;

        public string middleName;

        public string lastName;

        public string addressLine1;

        public string addressLine2;

        public string city;

        public string state;

        public string zip;

        public string country;

        public string phone;

        public string fax;

        public string email;

        public string customerReferenceNumber;

        public string ralriroPHEReferenceNumber;

        public bool isMapicsReferenceNumber;
    }


    /// <summary>
    /// Describes a single fluid, either from a library or custom, with optional per-temperature
    /// property rows in properties.
    /// </summary>
    [Serializable]
    public class InputFluid
    {
        public InputFluid()
        {
            isCustomFluid = false;
        }

        public bool isCustomFluid;

        public int? isSinglePhaseFluid;

        public double? minConcentration;

        public double? maxConcentration;

        public string fluidName;

        public int? isGas;

        public int? fluidAccessLevel;

        public string comment;

        public string userName;

        public int? fluidId;

        /// <summary>
        /// A read-only view over fluidState; because it has no setter, the int field is what gets
        /// stored, and this property is only recomputed from it.
        /// </summary>
        public CustomFluidState FluidState
        {
            // An enum cast does not check range, so any stored int comes back as a
            // CustomFluidState value, even one with no named member.
            get { return (CustomFluidState)fluidState; }
        }

        /// <summary>
        /// Null until assigned, because the constructor sets only isCustomFluid.
        /// </summary>
        public InputFluidProperty[] properties;

        public int fluidState;
    }


    /// <summary>
    /// Extends InputFluid with one optional contract member for payloads that carry a fluid group.
    /// </summary>
    [DataContract]
    public class InputFluid2 : InputFluid
    {
        public InputFluid2()
        {
            // DataContractSerializer does not run constructors when it deserializes, so a payload
            // without ceFluidGroup gives null, not this 0.
            ceFluidGroup = 0;
        }


        [DataMember(IsRequired = false, Name = "ceFluidGroup")]
        public int? ceFluidGroup;
    }



    /// <summary>
    /// One row of fluid properties, where each value is paired with its EnumValue field and a state
    /// code.
    /// </summary>
    [Serializable]
    public class InputFluidProperty
    {
        public InputFluidProperty()
        {
        }

        public double? density;

        public int? densityEnumValue;

        public double? specificHeat;

        public int? specificHeatEnumValue;

        public double? temperature;

        public int? temperatureEnumValue;

        public double? thermalConductivity;

        public int? thermalConductivityEnumValue;

        public double? viscosity;

        public int? viscosityEnumValue;

        /// <summary>
        /// The same unchecked int-to-enum cast as InputFluid.FluidState, here applied to
        /// propertyState.
        /// </summary>
        public CustomFluidState PropertyState
        {
            get { return (CustomFluidState)propertyState; }
        }

        public int propertyState;
    }


    /// <summary>
    /// Wrapper that carries one saved or recalled input together with its run metadata.
    /// </summary>
    [DataContract]
    public class InputInfo
    {
        //Input ID.  If saved, this should be the savedInputId.
        [DataMember]
        public int InputId { get; set; }

        //Run number.  Identifies which run in the session this was.
        [DataMember]
        public int RunNumber { get; set; }

        //User who owns this input.
        [DataMember]
        public string UserName { get; set; }

        //Indicates whether it's a fin-based or a plate-based input.  If true, hxInput is NULL, and the plateCoilInput is not.
        [DataMember]
        public bool isPlateCoil { get; set; }

        //Type of input.  1: Fin-Based.  2: Plate-Based.
        [DataMember]
        public int inputType { get; set; }

        //Recalled input state of this input.
        [DataMember]
        public int RecallStatus { get; set; }

        //Version of VMG Thermo that generated this input.  Used by LEGACY to set value of hx.app_version_number attribute.
        [DataMember]
        public Version AppVersion { get; set; }

        //Fin-based input.
        [DataMember]
        public HxRemoting.Input.v2.Input Input { get; set; }

        //plate-based input
        [DataMember]
        public HxRemoting.Input.v2.plateCoilInput plateCoilInput { get; set; }

        //Indicates whether there is an output zip file attached.
        [DataMember(IsRequired = false)]
        public bool HasOutputAttached { get; set; }

    }

    /// <summary>
    /// Links an input to a model entry through three nullable identifiers, none of which is set by
    /// the constructor.
    /// </summary>
    [Serializable]
    public class InputModel
    {
        public InputModel()
        {
        }

        public int? modelCombId;

        public int? inputModelId;

        public int? optionBit;

    }

    /// <summary>
    /// Holds five coefficients plus an integer value; the constructor sets all six to 0, so the
    /// nullable coefficients start non-null.
    /// </summary>
    [Serializable]
    public class InputPerformanceFactor
    {
        public InputPerformanceFactor()
        {
            CoefficientA = 0;
            CoefficientB = 0;
            CoefficientC = 0;
            CoefficientD = 0;
            CoefficientE = 0;
            performanceFactorValue = 0;
        }
        /// <summary>
        /// Despite its name, this is an ordinary method and not a constructor. For example,
        /// PerformanceFactor(1, 2, 3, 4, 5) sets CoefficientA through CoefficientE to 1 through 5
        /// and leaves performanceFactorValue unchanged.
        /// </summary>
        public void PerformanceFactor(double A, double B, double C, double D, double E)
        {
            this.CoefficientA = A;
            this.CoefficientB = B;
            this.CoefficientC = C;
            this.CoefficientD = D;
            this.CoefficientE = E;
        }

        public double? CoefficientA;

        public double? CoefficientB;

        public double? CoefficientC;

        public double? CoefficientD;

        public double? CoefficientE;

        public int performanceFactorValue;
        
    }

    /// <summary>
    /// Class to store Input's sides.
    /// </summary>
    [DataContract]
    public class InputSide
    {
        public InputSide()
        {
            //Initialize these to NULL, if these are not NULL they will overwrite the data in Vmg
            fluid = null;
            multiComponentFluid = null;
        }

        [DataMember]
        public double? concentration;

        [DataMember]
        public int? fluidId;

        /// <summary>
        /// Refers to the derived InputFluid2 type, so a side can carry ceFluidGroup along with the
        /// base fluid data.
        /// </summary>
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

        /// <summary>
        /// Each side's temperatures, flow, pressures and design limits follow the same
        /// value-plus-EnumValue pattern as Input.
        /// </summary>
        [DataMember]
        public double? tempIn;

        [DataMember]
        public int? tempInEnumValue;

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

        [DataMember]
        public int? sideIsWelded;

        [DataMember]
        public int? gasketMatlId;

        [DataMember]
        public int? nozzleMatlId;

        [DataMember]
        public int? nozzleTypeId;

        [DataMember]
        public string nozzleNominalSize;

        /// <summary>
        /// The split counts come in pairs with suffixes 1 and 2; neither is set by default.
        /// </summary>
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
        /// This contains the multiComponentFluid defination.Only added after 3.5.5
        /// </summary>
        [DataMember]
        public Fluids.MultiComponentFluid2 multiComponentFluid;

        /// <summary>
        /// considerDoubleInlet and considerDoubleOutlet are optional, so payloads without them
        /// deserialize with null.
        /// </summary>
        [DataMember(IsRequired = false)]
        public int? considerDoubleInlet;

        [DataMember(IsRequired = false)]
        public int? considerDoubleOutlet;
    }

    /// <summary>
    /// Two-phase settings; some members are non-nullable, so a missing element leaves 0 or false
    /// rather than null.
    /// </summary>
    [Serializable]
    [DataContract]
    
    public class InputTwoPhase
    {
        /// <summary>
        /// Field initializers such as this 0 run only through the constructor;
        /// DataContractSerializer skips them when deserializing, so an absent element leaves null.
        /// </summary>
        [DataMember]
        public int? inputTwoPhaseId = 0; //Not applicable - starts with 0
        
        [DataMember]
        public int inputId;
        
        [DataMember]
        public int twoPhaseRunTypeEnumValue;


        [DataMember]
        public double phaseChangeTemp;

        [DataMember]
        public int? phaseChangeTempUOMEnumValue = 0;//Not applicable - starts with 0

        [DataMember]
        public double postPhaseChangeTemp; 

        [DataMember]
        public int? postPhaseChangeTempUOMEnumValue = 0; //No option available - starts with 0


        [DataMember]
        public double inVaporQuality;

        [DataMember]
        public double outVaporQuality;

        [DataMember]
        public int totalNumberOfPlates;

        [DataMember]
        public bool isPassOptomized;

        /// <summary>
        /// Starts as true when built in code, but a deserialized payload that omits this optional
        /// member yields false, because the initializer is not run.
        /// </summary>
        [DataMember(IsRequired = false)]
        public bool isMolarVaporQuality = true;

        public InputTwoPhase()
        {
        }
    }

}

// The multi-component fluid contracts belong to the fluid service, and their callers name them
// in Fluids.
namespace Fluids
{
    using HxRemoting.Input;

    /// <summary>
    /// Defines a mixture by its temperature range, operating pressure, basis flags, two package
    /// names and a list of components.
    /// </summary>
    [Serializable]
    [DataContract]
    public class MultiComponent
    {
        [DataMember]
        public double MinTemp { get; set; }

        [DataMember]
        public double MaxTemp { get; set; }

        [DataMember]
        public double OperPressure { get; set; }

        [DataMember]
        public bool IsMolar { get; set; }

        [DataMember]
        public string PackageNameVap { get; set; }

        [DataMember]
        public string PackageNameLiq { get; set; }

        [DataMember]
        public bool IsSinglePhase { get; set; }

        /// <summary>
        /// Starts as an empty list when built in code; after DataContract deserialization it can be
        /// null if Components is absent, and the setter also accepts null.
        /// </summary>
        private List<Component> components = new List<Component>();
        [DataMember]
        public List<Component> Components
        {
            get
            {
                return components;
            }
            set
            {
                components = value;
            }
        }
    }
    /// <summary>
    /// Combines a fluid name, temperature and pressure EnumValue codes, the mixture definition and
    /// its computed result.
    /// </summary>
    [Serializable]
    public class MultiComponentFluid
    {
        /// <summary>
        /// Fluid name in case of non-fluidlibary type
        /// </summary>
        [DataMember]
        public string FluidName { get; set; }

        /// <summary>
        /// Min Temperature Enum
        /// </summary>
        [DataMember]
        public int MinTempEnumValue{ get; set; }

        /// <summary>
        /// Max Temperature Enum
        /// </summary>
        [DataMember]
        public int MaxTempEnumValue { get; set; }
        [DataMember]
        public MultiComponent MultiComponent { get; set; }

        [DataMember]
        public MultiComponentResult MultiComponentResult { get; set; }

        /// <summary>
        /// OperPressure Enum value
        /// </summary>
        [DataMember]
        public int OperPressureEnumValue { get; set; }

        /// <summary>
        /// A single stored total, which nothing in this file recomputes from the components.
        /// </summary>
        [DataMember]
        public double TotalComposition { get; set; }
    }
    /// <summary>
    /// Adds an optional fluid group and an optional raw result alongside the processed
    /// MultiComponentResult.
    /// </summary>
    [DataContract]
    public class MultiComponentFluid2 : MultiComponentFluid
    {
        [DataMember(IsRequired = false, Name = "CeFluidGroup")]
        public int? CeFluidGroup;

        [DataMember(IsRequired = false, Name = "MultiComponentResultRaw")]
        public MultiComponentResultRaw MultiComponentResultRaw { get; set; }
    }

    /// <summary>
    /// Calculated properties of a mixture, such as dew and bubble temperatures, critical point and
    /// molecular weight, plus per-phase data and an error code.
    /// </summary>
    [Serializable]
    [DataContract]
    public class MultiComponentResult
    {
        /// <summary>
        /// Named codes running from NoError 0 to InvalidSinglePhaseRange 5, plus UnKnownError -1;
        /// MultiComponentResultRaw repeats the same values, so both sets must change together.
        /// </summary>
        public const int NoError = 0;
        public const int CritPressureFailure = 1;
        public const int CritTemperatureFailure = 2;
        public const int MinTempGreaterBubTemp = 3;
        public const int MaxTempLessDewTemp = 4;
        public const int InvalidSinglePhaseRange = 5;
        public const int UnKnownError = -1;
        [DataMember]
        public double MinLiqTemp { get; set; }

        [DataMember]        
        public double DewTemp { get; set; }

        [DataMember]        
        public double BubTemp { get; set; }

        [DataMember]
        public double MaxVapTemp { get; set; }

        [DataMember]        
        public double MinVaporQuality { get; set; }

        [DataMember]        
        public double MaxVaporQuality { get; set; }

        [DataMember]        
        public double CriticalPressure { get; set; }

        [DataMember]        
        public double CriticalTemperature { get; set; }

        [DataMember]        
        public double EnthaplyVaporization { get; set; }

        [DataMember]
        public double MolecularWeight { get; set; }

        [DataMember]        
        public int numComponent { get; set; }

        [DataMember]        
        public int ErrorNumber { get; set; }

        /// <summary>
        /// Each phase starts as a new Phase instance when built in code, so Liquid, Bulk and Vapor
        /// are non-null unless a setter or a deserialized payload assigns null.
        /// </summary>
        private Phase liquid = new Phase();
        [DataMember]
        public Phase Liquid
        {
            get { return liquid; }
            set { liquid = value; }
        }

        private Phase bulk = new Phase();
        [DataMember]        
        public Phase Bulk
        {
            get { return bulk; }
            set { bulk = value; }
        }

        private Phase vapor = new Phase();
        [DataMember]
        public Phase Vapor
        {
            get { return vapor; }
            set { vapor = value; }
        }

        /// <summary>
        /// The contract name is set explicitly to Components, and the member is optional, so older
        /// result payloads without it still load.
        /// </summary>
        private List<ComponentResult> components = new List<ComponentResult>();
        [DataMember(IsRequired = false, Name = "Components")]
        public List<ComponentResult> Components
        {
            get
            {
                return components;
            }
            set
            {
                components = value;
            }
        }
    }
    /// <summary>
    /// Unprocessed counterpart of MultiComponentResult, with the same scalar fields but per-phase
    /// property lists instead of Phase objects.
    /// </summary>
    [Serializable]
    [DataContract]
    public class MultiComponentResultRaw
    {
        public const int NoError = 0;
        public const int CritPressureFailure = 1;
        public const int CritTemperatureFailure = 2;
        public const int MinTempGreaterBubTemp = 3;
        public const int MaxTempLessDewTemp = 4;
        public const int InvalidSinglePhaseRange = 5;
        public const int UnKnownError = -1;

        [DataMember]
        public double MinLiqTemp { get; set; }

        [DataMember]
        public double DewTemp { get; set; }

        [DataMember]
        public double BubTemp { get; set; }

        [DataMember]
        public double MaxVapTemp { get; set; }

        [DataMember]
        public double MinVaporQuality { get; set; }

        [DataMember]
        public double MaxVaporQuality { get; set; }

        [DataMember]
        public double CriticalPressure { get; set; }

        [DataMember]
        public double CriticalTemperature { get; set; }

        [DataMember]
        public double EnthaplyVaporization { get; set; }

        [DataMember]
        public double MolecularWeight { get; set; }

        /// <summary>
        /// Spelled NumComponent here and numComponent in MultiComponentResult; neither member sets
        /// a Name, so the two contracts use different element names.
        /// </summary>
        [DataMember]
        public int NumComponent { get; set; }

        [DataMember]
        public int ErrorNumber { get; set; }

        /// <summary>
        /// None of these lists has an initializer, so each one is null until it is assigned or
        /// deserialized.
        /// </summary>
        [DataMember]
        public List<ComponentResult> Components { get; set; }

        /// <summary>
        /// The liquid and vapor lists use RawProperty, while the bulk list uses BulkRawProperty.
        /// </summary>
        [DataMember]
        public List<RawProperty> LiquidProperties { get; set; }

        [DataMember]
        public List<BulkRawProperty> BulkProperties { get; set; }

        [DataMember]
        public List<RawProperty> VaporProperties { get; set; }
    }
}
