/*
 * Holds the measured and computed values of one process stream in a heat-transfer calculation,
 * each as its own Measurements object, along with the limit condition found for that stream. The
 * constructor gives every measurement property a new instance, and each of the four array
 * properties gets two of them. Everything after that is read and replaced through plain getters
 * and setters. CoefficientProduct is not stored; it is computed from the overall and film
 * coefficients each time it is read, and the two internal check methods compare against it or
 * against the operating pressure. LimitCondition turns a limit kind plus an actual and limit value
 * into a message, and ErrorDetail pairs an error code with its text and integer value.
 */
using System;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Windows.Forms;
using System.Xml.Serialization;

public class ProcessStream
{
    public ProcessStream()
    {
        // Each property gets its own new object, so two streams never share a measurement by
        // default. Sequence, IsSaturated and ActiveLimit are left at their field defaults: 0,
        // false and null.
        this.MassFlowRate = new Measurements.MassFlow();
        this.SurfaceArea = new Measurements.Area();
        this.TemperatureDelta = new Measurements.TemperatureInterval();
        this.HeatLoad = new Measurements.HeatUnit();
        this.InletHeat = new Measurements.HeatUnit();
        this.OutletHeat = new Measurements.HeatUnit();
        this.OperatingPressure = new Measurements.Pressure();
        this.FlowArea = new Measurements.Area();
        this.ContactArea = new Measurements.Area();
        this.FilmCoefficient = new Measurements.HeatCoefficient();
        this.OverallCoefficient = new Measurements.HeatCoefficient();
        this.TubeLength = new Measurements.Length();
        this.ShellLength = new Measurements.Length();
        this.VolumeFlowRate = new Measurements.VolumeFlow();
        this.HoldupVolume = new Measurements.Volume();
        this.InletVelocity = new Measurements.Velocity();
        this.OutletVelocity = new Measurements.Velocity();
        this.MeanVelocity = new Measurements.Velocity();
        this.MaxVelocity = new Measurements.Velocity();
        // Each of these arrays starts with two separate elements. The getters return the array
        // itself, so writing through an index changes this stream's stored values. A setter may
        // replace an array with one of any length.
        this.WallTemperatures = new Measurements.Temperature[] { new Measurements.Temperature(), new Measurements.Temperature() };
        this.Viscosities = new Measurements.Viscosity[] { new Measurements.Viscosity(), new Measurements.Viscosity() };
        this.CoefficientSeries = new Measurements.HeatCoefficient[] { new Measurements.HeatCoefficient(), new Measurements.HeatCoefficient() };
        this.BulkTemperatures = new Measurements.Temperature[] { new Measurements.Temperature(), new Measurements.Temperature() };
        // Both entries start at 0.0.
        this.Fractions = new double[2];
    }

    public int Sequence
    {
        get
        {
            return this.sequence;
        }
        set
        {
            this.sequence = value;
        }
    }

    /// <summary>
    /// Like the other setters, this one stores the given object without checks and drops the
    /// instance the constructor created.
    /// </summary>
    public Measurements.MassFlow MassFlowRate
    {
        get
        {
            return this.massFlowRate;
        }
        set
        {
            this.massFlowRate = value;
        }
    }

    public Measurements.Area SurfaceArea
    {
        get
        {
            return this.surfaceArea;
        }
        set
        {
            this.surfaceArea = value;
        }
    }

    public Measurements.TemperatureInterval TemperatureDelta
    {
        get
        {
            return this.temperatureDelta;
        }
        set
        {
            this.temperatureDelta = value;
        }
    }

    public Measurements.HeatUnit HeatLoad
    {
        get
        {
            return this.heatLoad;
        }
        set
        {
            this.heatLoad = value;
        }
    }

    public Measurements.HeatUnit InletHeat
    {
        get
        {
            return this.inletHeat;
        }
        set
        {
            this.inletHeat = value;
        }
    }

    public Measurements.HeatUnit OutletHeat
    {
        get
        {
            return this.outletHeat;
        }
        set
        {
            this.outletHeat = value;
        }
    }

    public Measurements.Pressure OperatingPressure
    {
        get
        {
            return this.operatingPressure;
        }
        set
        {
            this.operatingPressure = value;
        }
    }

    public bool IsSaturated
    {
        get
        {
            return this.isSaturated;
        }
        set
        {
            this.isSaturated = value;
        }
    }

    public Measurements.Area FlowArea
    {
        get
        {
            return this.flowArea;
        }
        set
        {
            this.flowArea = value;
        }
    }

    public Measurements.Area ContactArea
    {
        get
        {
            return this.contactArea;
        }
        set
        {
            this.contactArea = value;
        }
    }

    public Measurements.HeatCoefficient FilmCoefficient
    {
        get
        {
            return this.filmCoefficient;
        }
        set
        {
            this.filmCoefficient = value;
        }
    }

    public Measurements.HeatCoefficient OverallCoefficient
    {
        get
        {
            return this.overallCoefficient;
        }
        set
        {
            this.overallCoefficient = value;
        }
    }

    public double CoefficientProduct
    {
        get
        {
            // Recomputed on every read from the current OverallCoefficient and FilmCoefficient,
            // with the overall coefficient passed first. Replacing either coefficient changes the
            // result at once.
            return CopyHelper.HXRatio(this.OverallCoefficient, this.FilmCoefficient);
        }
    }

    public Measurements.Length TubeLength
    {
        get
        {
            return this.tubeLength;
        }
        set
        {
            this.tubeLength = value;
        }
    }

    public Measurements.Length ShellLength
    {
        get
        {
            return this.shellLength;
        }
        set
        {
            this.shellLength = value;
        }
    }

    public Measurements.VolumeFlow VolumeFlowRate
    {
        get
        {
            return this.volumeFlowRate;
        }
        set
        {
            this.volumeFlowRate = value;
        }
    }

    public Measurements.Volume HoldupVolume
    {
        get
        {
            return this.holdupVolume;
        }
        set
        {
            this.holdupVolume = value;
        }
    }

    public Measurements.Velocity InletVelocity
    {
        get
        {
            return this.inletVelocity;
        }
        set
        {
            this.inletVelocity = value;
        }
    }

    public Measurements.Velocity OutletVelocity
    {
        get
        {
            return this.outletVelocity;
        }
        set
        {
            this.outletVelocity = value;
        }
    }

    public Measurements.Velocity MeanVelocity
    {
        get
        {
            return this.meanVelocity;
        }
        set
        {
            this.meanVelocity = value;
        }
    }

    public Measurements.Velocity MaxVelocity
    {
        get
        {
            return this.maxVelocity;
        }
        set
        {
            this.maxVelocity = value;
        }
    }

    public Measurements.Temperature[] WallTemperatures
    {
        get
        {
            return this.wallTemperatures;
        }
        set
        {
            this.wallTemperatures = value;
        }
    }

    public Measurements.Viscosity[] Viscosities
    {
        get
        {
            return this.viscosities;
        }
        set
        {
            this.viscosities = value;
        }
    }

    public Measurements.HeatCoefficient[] CoefficientSeries
    {
        get
        {
            return this.coefficientSeries;
        }
        set
        {
            this.coefficientSeries = value;
        }
    }

    public Measurements.Temperature[] BulkTemperatures
    {
        get
        {
            return this.bulkTemperatures;
        }
        set
        {
            this.bulkTemperatures = value;
        }
    }

    public double[] Fractions
    {
        get
        {
            return this.fractions;
        }
        set
        {
            this.fractions = value;
        }
    }

    /// <summary>
    /// Stays null until a caller assigns one, because the constructor does not create a
    /// LimitCondition.
    /// </summary>
    public LimitCondition ActiveLimit
    {
        get
        {
            return this.activeLimit;
        }
        set
        {
            this.activeLimit = value;
        }
    }

    internal bool IsPressureAtMost(Measurements.Pressure pressure)
    {
        // An infinite pressure, positive or negative, is rejected with an exception before any
        // comparison is made. Its message is taken from StringTable.
        if (double.IsInfinity(this.OperatingPressure.Value))
        {
            throw new Exception(StringTable.tne(93544));
        }
        // Uses the <= operator defined on Measurements.Pressure. A pressure equal to the argument
        // returns true.
        return this.OperatingPressure <= pressure;
    }

    internal virtual bool IsCoefficientAtLeast(double value)
    {
        // Reads CoefficientProduct, so HXRatio runs on every call. Equality counts as meeting the
        // value. The method is virtual, so a derived stream can replace the test.
        return this.CoefficientProduct >= value;
    }

    private int sequence;

    private Measurements.MassFlow massFlowRate;

    private Measurements.Area surfaceArea;

    private Measurements.TemperatureInterval temperatureDelta;

    private Measurements.HeatUnit heatLoad;

    private Measurements.HeatUnit inletHeat;

    private Measurements.HeatUnit outletHeat;

    private Measurements.Pressure operatingPressure;

    private bool isSaturated;

    private Measurements.Area flowArea;

    private Measurements.Area contactArea;

    private Measurements.HeatCoefficient filmCoefficient;

    private Measurements.HeatCoefficient overallCoefficient;

    private Measurements.Length tubeLength;

    private Measurements.Length shellLength;

    private Measurements.VolumeFlow volumeFlowRate;

    private Measurements.Volume holdupVolume;

    private Measurements.Velocity inletVelocity;

    private Measurements.Velocity outletVelocity;

    private Measurements.Velocity meanVelocity;

    private Measurements.Velocity maxVelocity;

    private Measurements.Temperature[] wallTemperatures;

    private Measurements.Viscosity[] viscosities;

    private Measurements.HeatCoefficient[] coefficientSeries;

    private Measurements.Temperature[] bulkTemperatures;

    private double[] fractions;

    private LimitCondition activeLimit;
}

/// <summary>
/// Records one limit that was crossed. The constructor sets all four values once, and because the
/// properties are private, callers can only read the result as text through Description or
/// ToString.
/// </summary>
public class LimitCondition
{
    /// <summary>
    /// The values are stored as given, with no range checks. The meaning of the two numbers depends
    /// on the kind chosen.
    /// </summary>
    public LimitCondition(LimitCondition.LimitKind kind, double actualValue, double limitValue, bool isTwoPhase)
    {
        this.ActualValue = actualValue;
        this.LimitValue = limitValue;
        this.Kind = kind;
        this.IsTwoPhase = isTwoPhase;
    }

    private double ActualValue
    {
        get
        {
            return this.actualValue;
        }
        set
        {
            this.actualValue = value;
        }
    }

    private double LimitValue
    {
        get
        {
            return this.limitValue;
        }
        set
        {
            this.limitValue = value;
        }
    }

    private LimitCondition.LimitKind Kind
    {
        get
        {
            return this.kind;
        }
        set
        {
            this.kind = value;
        }
    }

    private bool IsTwoPhase
    {
        get
        {
            return this.isTwoPhase;
        }
        set
        {
            this.isTwoPhase = value;
        }
    }

    /// <summary>
    /// Exposes the ToString text as a property. The message is rebuilt on every read.
    /// </summary>
    public string Description
    {
        get
        {
            return this.ToString();
        }
    }

    public override string ToString()
    {
        // Each kind picks its own message template. Values are formatted with "#0.#", which keeps
        // at most one decimal: 3.46 prints as "3.5", 12 as "12" and 0.04 as "0".
        switch (this.Kind)
        {
            case LimitCondition.LimitKind.Range:
                // With ActualValue 1.24, LimitValue 3 and IsTwoPhase false, this reads "Tube
                // Velocity too small: 1.2 fps (out of limits: 3 fps) - Min Velocity Single-phase".
                return string.Format("Tube Velocity too small: {0:#0.#} fps (out of limits: {1:#0.#} fps) - Min Velocity {2}", new object[]
                {
                    this.ActualValue,
                    this.LimitValue,
                    (!this.IsTwoPhase) ? "Single-phase" : "Two-phase"
                });
            case LimitCondition.LimitKind.InvertedRange:
                return string.Format("Tube Velocity too high: {0:#0.#} fps (out of limits: {1:#0.#} fps) - Max Velocity {2}", new object[]
                {
                    this.ActualValue,
                    this.LimitValue,
                    (!this.IsTwoPhase) ? "Single-phase" : "Two-phase"
                });
            case LimitCondition.LimitKind.MinimumOnly:
                // Only the actual value and the phase text are placed here; LimitValue does not
                // appear in this message.
                return string.Format("Tube Velocity too high: {0:#0.#} fps - Max Velocity {1}", new object[]
                {
                    this.ActualValue,
                    (!this.IsTwoPhase) ? "Single-phase" : "Two-phase"
                });
            case LimitCondition.LimitKind.MaximumOnly:
                // This message prints ActualValue, as the other velocity messages do.
                return string.Format("Process flow velocity too high: {0:#0.#} fps - Max Velocity {1}", new object[]
                {
                    this.ActualValue,
                    (!this.IsTwoPhase) ? "Single-phase" : "Two-phase"
                });
            case LimitCondition.LimitKind.MinimumExclusive:
                return string.Format("Pressure drop too high: {0:#0.#} {1}", new object[]
                {
                    this.ActualValue,
                    this.LimitValue,
                    (!this.IsTwoPhase) ? "Single-phase" : "Two-phase"
                });
            case LimitCondition.LimitKind.MaximumExclusive:
                return string.Format("Pressure loss too high: {0:#0.#} {1}", new object[]
                {
                    this.ActualValue,
                    this.LimitValue,
                    (!this.IsTwoPhase) ? "Single-phase" : "Two-phase"
                });
            case LimitCondition.LimitKind.Fixed:
                // Both numbers are shown in psi with one optional decimal, for example 12.5
                // against 10.
                return string.Format("Pressure loss too high: {0:#0.#} psi (limit: {1:#0.#} psi) - reduce passes", new object[]
                {
                    this.ActualValue,
                    this.LimitValue,
                    (!this.IsTwoPhase) ? "Single-phase" : "Two-phase"
                });
            // The platecoil sizing's kinds read as the sizing advisory of the same meaning.
            case LimitCondition.LimitKind.Area:
            case LimitCondition.LimitKind.Coefficient:
            case LimitCondition.LimitKind.PressureDrop:
            case LimitCondition.LimitKind.Other:
            case LimitCondition.LimitKind.HeightExceeded:
            case LimitCondition.LimitKind.WidthExceeded:
                // Passes the same four values to Advisory.FromLimit and returns that object's
                // Description, so a new Advisory is built on every call.
                return Advisory.FromLimit(this.Kind, this.ActualValue, this.LimitValue, this.IsTwoPhase).Description;
            default:
                // Reached only for an integer cast to LimitKind that matches none of the named
                // values, so such a condition prints as an empty string.
                return string.Empty;
        }
    }

    private double actualValue;

    private double limitValue;

    private LimitCondition.LimitKind kind;

    private bool isTwoPhase;

    /// <summary>
    /// The values are numbered implicitly from Range = 0 to WidthExceeded = 12. Reordering or inserting
    /// names changes the number each name maps to.
    /// </summary>
    public enum LimitKind
    {
        Range,
        InvertedRange,
        MinimumOnly,
        MaximumOnly,
        MinimumExclusive,
        MaximumExclusive,
        Fixed,
        // The platecoil sizing's: the area, coefficient, pressure-drop and other checks of a
        // search, and a plate height, or a plate width at a height, that the tank's space can't
        // take.
        Area,
        Coefficient,
        PressureDrop,
        Other,
        HeightExceeded,
        WidthExceeded
    }
}

public partial class ErrorDetail
{
    /// <summary>
    /// The message is stored as given, even if it is null or does not match the code.
    /// </summary>
    public ErrorDetail(ErrorCode2 code, string message)
    {
        this.Code = code;
        this.Message = message;
        // Stores the enum's underlying integer once, at construction. Since every setter is
        // private, Code and NumericCode stay in step for the life of the object.
        this.NumericCode = (int)code;
    }

    public ErrorCode2 Code
    {
        get
        {
            return this.code;
        }
        private set
        {
            this.code = value;
        }
    }

    public string Message
    {
        get
        {
            return this.message;
        }
        private set
        {
            this.message = value;
        }
    }

    public int NumericCode
    {
        get
        {
            return this.numericCode;
        }
        private set
        {
            this.numericCode = value;
        }
    }

    public override string ToString()
    {
        // Returns the message alone, without the code. It is null if the object was built with a
        // null message.
        return this.Message;
    }

    private ErrorCode2 code;

    private string message;

    private int numericCode;
}
