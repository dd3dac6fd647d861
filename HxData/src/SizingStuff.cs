/*
 * Holds heat-exchanger sizing inputs, per-platecoil costing figures, batches of costings paired
 * with limit conditions, and remark records. ExchangerInputs is a plain property bag whose only
 * derived member is IsUnlocked. PlatecoilCosting reads each dimension, count and price from its
 * secondary stream if one is set, otherwise from its primary stream, otherwise from its own stored
 * field. It prices through PlatecoilCatalog only while ActiveRecord is set. PlatecoilBatch groups
 * existing lists, and PlatecoilRemark converts to and from the remoting Remarks type, substituting
 * a shared static default whenever initials are null or empty.
 */
using System.Collections.Generic;
using System.Linq;
using Measurements;
using Fluids;
using HxData.Model;

/// <summary>
/// Every property except IsUnlocked reads and writes its own backing field with no checks, so
/// nothing here validates or cross-checks the values; callers must fill whatever later code reads.
/// </summary>
public class ExchangerInputs
{
    private bool _isSingleCoil;
    private bool _isDoublePipe;
    private Measurements.Length _shellLength;
    private Measurements.Pressure _designPressure;
    private Measurements.Temperature _designTemperature;
    private ErrorDetail _thermalResults;
    private List<Measurements.Length> _tubeLengths;
    private HxData.Model.MetalMatlCode _platecoilMatlCode;
    private HxData.Model.ProductionLocation _productionLocation;
    private string _description;
    private bool _isLocked;
    private Measurements.Time _duration;
    private Measurements.HeatUnit _heatDuty;
    private Measurements.Length _diameter;
    private Measurements.Velocity _flowVelocity;
    private Fluids.Fluid _shellFluid;
    private Fluids.Fluid _tubeFluid;
    private Measurements.Temperature _shellInletTemperature;
    private Measurements.Temperature _shellOutletTemperature;
    private Measurements.Temperature _tubeInletTemperature;
    private Measurements.Temperature _tubeOutletTemperature;
    private Measurements.Temperature _wallTemperature;
    private int _tubeCount;
    private bool _isFinned;
    private bool _isBaffled;
    private Measurements.MassFlow _massFlowRate;
    private Measurements.Temperature _foulingTemperature;
    private bool _isCleanable;
    private bool _isInsulated;
    private Measurements.HeatUnit _heatLoad;
    private FluidData _fluidData;
    private Measurements.Volume _shellVolume;
    private Measurements.VolumeFlow _volumetricFlow;
    private bool _isHorizontal;
    private AreaCategory _nozzleConfiguration;
    private Measurements.Length _baffleSpacing;
    private Measurements.Length _tubePitch;
    private Measurements.Length _shellThickness;
    private Measurements.Length _tubeWallThickness;
    private Measurements.Length _clearanceLength;
    private bool _isFoulingEnabled;
    private int _passCount;
    private Measurements.Length _finHeight;
    private object _additionalData;
    private List<PlatecoilCatalog.PlateDimension> _shellNozzles;
    private List<PlatecoilCatalog.PlateDimension> _tubeNozzles;
    private Measurements.HxResistance _foulingResistance;
    private bool _isValid;

    /// <summary>
    /// Leaves every field at its language default: bools false, ints zero, and reference-typed
    /// members such as the lists, fluids and Description null until assigned.
    /// </summary>
    public ExchangerInputs()
    {
    }

    /// <summary>
    /// Derived on each read from IsLocked and has no setter, so the two can never disagree; change
    /// the lock state through IsLocked.
    /// </summary>
    public bool IsUnlocked { get { return !this.IsLocked; } }
    public bool IsSingleCoil { get { return this._isSingleCoil; } set { this._isSingleCoil = value; } }
    public bool IsDoublePipe { get { return this._isDoublePipe; } set { this._isDoublePipe = value; } }
    public Measurements.Length ShellLength { get { return this._shellLength; } set { this._shellLength = value; } }
    public Measurements.Pressure DesignPressure { get { return this._designPressure; } set { this._designPressure = value; } }
    public Measurements.Temperature DesignTemperature { get { return this._designTemperature; } set { this._designTemperature = value; } }
    public ErrorDetail ThermalResults { get { return this._thermalResults; } set { this._thermalResults = value; } }
    /// <summary>
    /// Stays null until a list is assigned, because the constructor creates no collections; the
    /// same holds for ShellNozzles and TubeNozzles.
    /// </summary>
    public List<Measurements.Length> TubeLengths { get { return this._tubeLengths; } set { this._tubeLengths = value; } }
    public HxData.Model.MetalMatlCode PlatecoilMatlCode { get { return this._platecoilMatlCode; } set { this._platecoilMatlCode = value; } }
    public HxData.Model.ProductionLocation ProductionLocation { get { return this._productionLocation; } set { this._productionLocation = value; } }
    public string Description { get { return this._description; } set { this._description = value; } }
    public bool IsLocked { get { return this._isLocked; } set { this._isLocked = value; } }
    public Measurements.Time Duration { get { return this._duration; } set { this._duration = value; } }
    public Measurements.HeatUnit HeatDuty { get { return this._heatDuty; } set { this._heatDuty = value; } }
    public Measurements.Length Diameter { get { return this._diameter; } set { this._diameter = value; } }
    public Measurements.Velocity FlowVelocity { get { return this._flowVelocity; } set { this._flowVelocity = value; } }
    public Fluids.Fluid ShellFluid { get { return this._shellFluid; } set { this._shellFluid = value; } }
    public Fluids.Fluid TubeFluid { get { return this._tubeFluid; } set { this._tubeFluid = value; } }
    public Measurements.Temperature ShellInletTemperature { get { return this._shellInletTemperature; } set { this._shellInletTemperature = value; } }
    public Measurements.Temperature ShellOutletTemperature { get { return this._shellOutletTemperature; } set { this._shellOutletTemperature = value; } }
    public Measurements.Temperature TubeInletTemperature { get { return this._tubeInletTemperature; } set { this._tubeInletTemperature = value; } }
    public Measurements.Temperature TubeOutletTemperature { get { return this._tubeOutletTemperature; } set { this._tubeOutletTemperature = value; } }
    public Measurements.Temperature WallTemperature { get { return this._wallTemperature; } set { this._wallTemperature = value; } }
    public int TubeCount { get { return this._tubeCount; } set { this._tubeCount = value; } }
    public bool IsFinned { get { return this._isFinned; } set { this._isFinned = value; } }
    public bool IsBaffled { get { return this._isBaffled; } set { this._isBaffled = value; } }
    public Measurements.MassFlow MassFlowRate { get { return this._massFlowRate; } set { this._massFlowRate = value; } }
    public Measurements.Temperature FoulingTemperature { get { return this._foulingTemperature; } set { this._foulingTemperature = value; } }
    public bool IsCleanable { get { return this._isCleanable; } set { this._isCleanable = value; } }
    public bool IsInsulated { get { return this._isInsulated; } set { this._isInsulated = value; } }
    public Measurements.HeatUnit HeatLoad { get { return this._heatLoad; } set { this._heatLoad = value; } }
    public FluidData FluidData { get { return this._fluidData; } set { this._fluidData = value; } }
    public Measurements.Volume ShellVolume { get { return this._shellVolume; } set { this._shellVolume = value; } }
    public Measurements.VolumeFlow VolumetricFlow { get { return this._volumetricFlow; } set { this._volumetricFlow = value; } }
    public bool IsHorizontal { get { return this._isHorizontal; } set { this._isHorizontal = value; } }
    public AreaCategory NozzleConfiguration { get { return this._nozzleConfiguration; } set { this._nozzleConfiguration = value; } }
    public Measurements.Length BaffleSpacing { get { return this._baffleSpacing; } set { this._baffleSpacing = value; } }
    public Measurements.Length TubePitch { get { return this._tubePitch; } set { this._tubePitch = value; } }
    public Measurements.Length ShellThickness { get { return this._shellThickness; } set { this._shellThickness = value; } }
    public Measurements.Length TubeWallThickness { get { return this._tubeWallThickness; } set { this._tubeWallThickness = value; } }
    public Measurements.Length ClearanceLength { get { return this._clearanceLength; } set { this._clearanceLength = value; } }
    public bool IsFoulingEnabled { get { return this._isFoulingEnabled; } set { this._isFoulingEnabled = value; } }
    public int PassCount { get { return this._passCount; } set { this._passCount = value; } }
    public Measurements.Length FinHeight { get { return this._finHeight; } set { this._finHeight = value; } }
    public object AdditionalData { get { return this._additionalData; } set { this._additionalData = value; } }
    public List<PlatecoilCatalog.PlateDimension> ShellNozzles { get { return this._shellNozzles; } set { this._shellNozzles = value; } }
    public List<PlatecoilCatalog.PlateDimension> TubeNozzles { get { return this._tubeNozzles; } set { this._tubeNozzles = value; } }
    public Measurements.HxResistance FoulingResistance { get { return this._foulingResistance; } set { this._foulingResistance = value; } }
    public bool IsValid { get { return this._isValid; } set { this._isValid = value; } }
}

/// <summary>
/// All the derived getters use the same precedence: SecondaryDimensions, then PrimaryDimensions,
/// then the stored field. While either stream is set, the value written through a setter is not
/// what the getter returns.
/// </summary>
public class PlatecoilCosting
{
    private Money _Platecoil;
    private int _PlatecoilCount;
    private Measurements.Area _Area;
    private Measurements.Length _Width;
    private Measurements.Length _Height;
    private Measurements.Volume _Volume;
    private Measurements.Area _SurfaceArea;
    private Measurements.Length _Thickness;
    private HxData.Model.MetalMatlCode _PlateMatlCode;
    private Measurements.Volume _PlateVolume;
    private Measurements.Mass _PlateMass;
    private Measurements.Mass _TotalMass;
    private ProcessStream _PrimaryDimensions;
    private ExchangerSpecification _PrimaryRecord;
    private ProcessStream _SecondaryDimensions;
    private ExchangerSpecification _SecondaryRecord;
    private ErrorDetail _Results;
    private ExchangerSpecification _ActiveRecord;

    /// <summary>
    /// The constructor stores a zero-valued Money in the US Dollar currency, which is what
    /// Platecoil returns until ActiveRecord and a stream are set.
    /// </summary>
    public PlatecoilCosting()
    {
        CurrencyCatalog testobj = new CurrencyCatalog();
        var currencies = testobj.Currencies;

        // The match is an exact, case-sensitive comparison on the description text.
        var result = currencies.Where(c => c.description == "US Dollar");

        this.Platecoil = new Money();
        this.Platecoil.Value = 0d;
        // First throws InvalidOperationException if the catalog has no currency with that
        // description, so construction fails rather than leaving the price without a currency.
        this.Platecoil.Currency = result.First();
    }

    public Measurements.Length Thickness
    {
        get { return this._Thickness; }
        set { this._Thickness = value; }
    }

    public HxData.Model.MetalMatlCode PlateMatlCode
    {
        get { return this._PlateMatlCode; }
        set { this._PlateMatlCode = value; }
    }

    public Measurements.Volume PlateVolume
    {
        get { return this._PlateVolume; }
        set { this._PlateVolume = value; }
    }

    public Measurements.Mass PlateMass
    {
        get { return this._PlateMass; }
        set { this._PlateMass = value; }
    }

    public Measurements.Mass TotalMass
    {
        get { return this._TotalMass; }
        set { this._TotalMass = value; }
    }

    public ProcessStream PrimaryDimensions
    {
        get { return this._PrimaryDimensions; }
        set { this._PrimaryDimensions = value; }
    }

    public ExchangerSpecification PrimaryRecord
    {
        get { return this._PrimaryRecord; }
        set { this._PrimaryRecord = value; }
    }

    public ProcessStream SecondaryDimensions
    {
        get { return this._SecondaryDimensions; }
        set { this._SecondaryDimensions = value; }
    }

    public ExchangerSpecification SecondaryRecord
    {
        get { return this._SecondaryRecord; }
        set { this._SecondaryRecord = value; }
    }

    public ErrorDetail Results
    {
        get { return this._Results; }
        set { this._Results = value; }
    }

    public ExchangerSpecification ActiveRecord
    {
        get { return this._ActiveRecord; }
        set { this._ActiveRecord = value; }
    }

    /// <summary>
    /// Recomputed from the catalog on every read rather than cached, so repeated reads repeat the
    /// thickness lookup and the price call.
    /// </summary>
    public Money Platecoil
    {
        get
        {
            // Without an active record there is no production location, finish or header
            // orientation to price with, so the stored value is returned unchanged.
            if (this.ActiveRecord == null)
            {
                return this._Platecoil;
            }

            HxData.Model.PlateThickness plateThickness = new HxData.Model.PlateThickness();
            // Thickness is converted to millimetres so that it can be compared with the thickness
            // values held in the ratings.
            plateThickness.thickness = this.Thickness.Convert(Measurements.LengthType.MilliMeter);
            // The id is found by scanning for an exact equality of the thickness values. If
            // several ratings match, the last one wins. If none matches, plateThicknessId keeps
            // whatever value the new PlateThickness started with.
            foreach (HxData.Model.PlateThickness rating in plateThickness.PlatecoilThicknessRatings)
            {
                if (rating.thickness == plateThickness.thickness)
                {
                    plateThickness.plateThicknessId = rating.plateThicknessId;
                }
            }

            // The orientation flag is taken from the active record's header and not from the
            // stream dimensions.
            bool headerFlag = this.ActiveRecord.Header.IsHorizontal;

            // The secondary stream takes precedence. Its TubeLength and ShellLength, in inches,
            // are passed to the catalog in that order, matching Height and Width below.
            if (this.SecondaryDimensions != null)
            {
                // The catalog price is scaled by Sequence, the same number PlatecoilCount reports.
                // For example, a catalog price of 100 with Sequence 3 returns 300.
                return PlatecoilCatalog.GetPlatecoilPrice(this.SecondaryDimensions.TubeLength.Convert(Measurements.LengthType.Inch), this.SecondaryDimensions.ShellLength.Convert(Measurements.LengthType.Inch), plateThickness.plateThicknessId, this.PlateMatlCode.codeId, this.ActiveRecord.ProductionLocation, this.ActiveRecord.Geometry.IsFinned, headerFlag) * (double)this.SecondaryDimensions.Sequence;
            }
            if (this.PrimaryDimensions != null)
            {
                return PlatecoilCatalog.GetPlatecoilPrice(this.PrimaryDimensions.TubeLength.Convert(Measurements.LengthType.Inch), this.PrimaryDimensions.ShellLength.Convert(Measurements.LengthType.Inch), plateThickness.plateThicknessId, this.PlateMatlCode.codeId, this.ActiveRecord.ProductionLocation, this.ActiveRecord.Geometry.IsFinned, headerFlag) * (double)this.PrimaryDimensions.Sequence;
            }
            // Reached when an active record exists but neither stream is set; the thickness lookup
            // above has still run, but its result is unused.
            return this._Platecoil;
        }
        set { this._Platecoil = value; }
    }

    /// <summary>
    /// Sequence from whichever stream wins is treated as the number of platecoils. Only with no
    /// stream set does the stored count apply, and that count is 0 until assigned.
    /// </summary>
    public int PlatecoilCount
    {
        get
        {
            if (this.SecondaryDimensions != null)
            {
                return this.SecondaryDimensions.Sequence;
            }
            if (this.PrimaryDimensions != null)
            {
                return this.PrimaryDimensions.Sequence;
            }
            return this._PlatecoilCount;
        }
        set { this._PlatecoilCount = value; }
    }

    /// <summary>
    /// Taken from the stream's FlowArea, not its SurfaceArea; SurfaceArea has its own property
    /// below.
    /// </summary>
    public Measurements.Area Area
    {
        get
        {
            if (this.SecondaryDimensions != null)
            {
                return this.SecondaryDimensions.FlowArea;
            }
            if (this.PrimaryDimensions != null)
            {
                return this.PrimaryDimensions.FlowArea;
            }
            return this._Area;
        }
        set { this._Area = value; }
    }

    public Measurements.Area AreaPerCoil
    {
        // Divides the flow area by the coil count from the same precedence chain. For example, a
        // FlowArea of 12 with Sequence 4 gives 3 per coil. Whatever this returns when the count is
        // zero depends on the Area division operator.
        get { return this.Area / (double)this.PlatecoilCount; }
    }

    /// <summary>
    /// Width is the stream's ShellLength, the second length argument in the price call.
    /// </summary>
    public Measurements.Length Width
    {
        get
        {
            if (this.SecondaryDimensions != null)
            {
                return this.SecondaryDimensions.ShellLength;
            }
            if (this.PrimaryDimensions != null)
            {
                return this.PrimaryDimensions.ShellLength;
            }
            return this._Width;
        }
        set { this._Width = value; }
    }

    /// <summary>
    /// Height is the stream's TubeLength, the first length argument in the price call.
    /// </summary>
    public Measurements.Length Height
    {
        get
        {
            if (this.SecondaryDimensions != null)
            {
                return this.SecondaryDimensions.TubeLength;
            }
            if (this.PrimaryDimensions != null)
            {
                return this.PrimaryDimensions.TubeLength;
            }
            return this._Height;
        }
        set { this._Height = value; }
    }

    /// <summary>
    /// Volume reports the stream's HoldupVolume.
    /// </summary>
    public Measurements.Volume Volume
    {
        get
        {
            if (this.SecondaryDimensions != null)
            {
                return this.SecondaryDimensions.HoldupVolume;
            }
            if (this.PrimaryDimensions != null)
            {
                return this.PrimaryDimensions.HoldupVolume;
            }
            return this._Volume;
        }
        set { this._Volume = value; }
    }

    public Measurements.Area SurfaceArea
    {
        get
        {
            if (this.SecondaryDimensions != null)
            {
                return this.SecondaryDimensions.SurfaceArea;
            }
            if (this.PrimaryDimensions != null)
            {
                return this.PrimaryDimensions.SurfaceArea;
            }
            return this._SurfaceArea;
        }
        set { this._SurfaceArea = value; }
    }
}

/// <summary>
/// Pairs the costings that were produced with the limit conditions that were recorded for them.
/// </summary>
public class PlatecoilBatch
{
    /// <summary>
    /// Both lists are stored by reference. Later changes made through the caller's lists show up in
    /// Platecoils and Specifications, and the reverse also holds.
    /// </summary>
    public PlatecoilBatch(System.Collections.Generic.List<PlatecoilCosting> goodOnes, System.Collections.Generic.List<LimitCondition> failures)
    { 
        Platecoils = goodOnes;
        Specifications = failures;
    }

    public System.Collections.Generic.List<PlatecoilCosting> Platecoils { get; set; }
    public System.Collections.Generic.List<LimitCondition> Specifications { get; set; }
}

/// <summary>
/// Initials are never stored as null or empty once they pass through the Initials setter; they fall
/// back to DefaultInitials, a single static value shared by every instance.
/// </summary>
public class PlatecoilRemark
{
    /// <summary>
    /// Shared by all instances; its value can be changed through DefaultInitials, and that change
    /// affects every instance created or assigned afterwards.
    /// </summary>
    private static string _emptyStr;
    private string _Remark;
    private string _Intials;
    private string _ItemNumber;

    public PlatecoilRemark()
    { 
        // ResetFields sets the initials to string.Empty, so the next line must run after it for
        // the initials to pick up the shared default instead.
        ResetFields();

        this._Intials = _emptyStr;
    }

    /// <summary>
    /// A non-null source is copied through the properties, so empty or null initials become
    /// DefaultInitials. Remark and ItemNumber are copied as they are, and so may be null.
    /// </summary>
    public PlatecoilRemark(HxRemoting.Input.v2.Remarks remarks)
    {
        if (remarks != null)
        {
            this.Initials = remarks.Intials;
            this.Remark = remarks.Remark;
            this.ItemNumber = remarks.ItemNumber;
        }
        else
        {
            // A null source gives the same state as the parameterless constructor: empty remark
            // and item number, and default initials.
            ResetFields();

            this._Intials = _emptyStr;
        }
    }

    /// <summary>
    /// Runs before any instance is created or any static member is read, so the shared default
    /// starts as an empty string.
    /// </summary>
    static PlatecoilRemark()
    {
        _emptyStr = string.Empty;
    }

    public string Remark
    {
        get { return this._Remark; }
        set { this._Remark = value; }
    }

    public string Initials
    {
        get { return this._Intials; }
        set
        {
            // For example, with DefaultInitials set to "XY", assigning either null or "" stores
            // "XY".
            if (string.IsNullOrEmpty(value))
            {
                this._Intials = _emptyStr;
            }
            else
            {
                this._Intials = value;
            }
        }
    }

    public string ItemNumber
    {
        get { return this._ItemNumber; }
        set { this._ItemNumber = value; }
    }

    /// <summary>
    /// Reassigning this does not alter initials already stored in existing instances; it only
    /// affects later fallbacks.
    /// </summary>
    public static string DefaultInitials
    {
        get { return _emptyStr; }
        set { _emptyStr = value; }
    }

    /// <summary>
    /// Writes string.Empty directly to all three fields, bypassing the Initials setter. After a
    /// call, the initials are empty even when DefaultInitials holds another value.
    /// </summary>
    public void ResetFields()
    {
this._Remark = string.Empty;
_Intials = string.Empty;
this._ItemNumber = string.Empty;
    }

    /// <summary>
    /// Builds a new Remarks object on each call and copies the three values as they stand. A round
    /// trip through the constructor and back therefore turns empty initials into DefaultInitials.
    /// </summary>
    internal HxRemoting.Input.v2.Remarks ToRemarks()
    {
        HxRemoting.Input.v2.Remarks remark = new HxRemoting.Input.v2.Remarks();
         remark.Intials = this.Initials;
         remark.Remark = Remark;
        remark.ItemNumber = ItemNumber;
        return remark;
    }
}
