/*
 * Holds the inputs for a heat exchanger calculation as plain get/set storage, with no checks or
 * derived values. HeatExchangerGeometry keeps each dimension, count and flag in its own private
 * field behind a property, and often the field's name differs from the property's. Its static
 * CreateNozzles builds the choice list of ErrorCode2 values paired with display text from
 * StringTable. ExchangerSpecification groups the streams, geometry, tank, count and run mode into
 * one object for the rest of the program.
 */
using System.Collections.Generic;
using System.Text;
using Common;
using Measurements;

public class HeatExchangerGeometry
{
    /// <summary>
    /// The Area and Length fields built with new start as default instances, so their getters
    /// return a value before any setter runs. _IRC and _REC have no initialiser and start at their
    /// type's default.
    /// </summary>
    Area _fmass = new Area();
    Area _IRC;
    Length _pitch = new Length();
    Length _ColDepth = new Length();
    Length _Thickness = new Length();
    ErrorCode2 _REC;
    /// <summary>
    /// _Row backs Passes and _FPI backs Tubes. Both read zero until set, and no setter rejects zero
    /// or negative counts.
    /// </summary>
    int _Row = 0;
    int _FPI = 0;
    Length _Heigth = new Length();
    Length _InnerMin = new Length();
    Length _InnerMax = new Length();
    Length _DP = new Length();
    Length _DPAC = new Length();
    Length _Length = new Length();
    HxResistance _Rth = new HxResistance();
    /// <summary>
    /// _COL, _Circuit_CAL and _LT_CAL back IsCounterFlow, HasBaffles and IsFinned, so all three
    /// flags read false until a caller sets them.
    /// </summary>
    bool _COL = false;
    bool _Circuit_CAL = false;
    bool _LT_CAL = false;
    Length _LT = new Length();

    public Area FlowArea
    {
        get
        {
            return _fmass;
        }
        set
        {
            _fmass = value;
        }
    }

    public Area TubeSideArea
    {
        get
        {
            return _IRC;
        }
        set
        {
            _IRC = value;
        }
    }

    public ErrorCode2 NozzleType
    {
        get
        {
            return _REC;
        }
        set
        {
            _REC = value;
        }
    }

    public int Tubes
    {
        get
        {
            return _FPI;
        }
        set
        {
            _FPI = value;
        }
    }

    /// <summary>
    /// ShellLength is stored in _pitch, while Pitch uses _DP. Setting one of these properties never
    /// changes the other.
    /// </summary>
    public Length ShellLength
    {
        get
        {
            return _pitch;
        }
        set
        {
            _pitch = value;
        }
    }

    public int Passes
    {
        get
        {
            return _Row;
        }
        set
        {
            _Row = value;
        }
    }

    public Length TubeLength
    {
        get
        {
            return _ColDepth;
        }
        set
        {
            _ColDepth = value;
        }
    }

    public Length BaffleSpacing
    {
        get
        {
            return _Thickness;
        }
        set
        {
            _Thickness = value;
        }
    }

    public Length Diameter
    {
        get
        {
            return _Heigth;
        }
        set
        {
            _Heigth = value;
        }
    }

    public Length Thickness
    {
        get
        {
            return _InnerMin;
        }
        set
        {
            _InnerMin = value;
        }
    }

    public Length Clearance
    {
        get
        {
            return _InnerMax;
        }
        set
        {
            _InnerMax = value;
        }
    }

    public Length Pitch
    {
        get
        {
            return _DP;
        }
        set
        {
            _DP = value;
        }
    }

    public Length Width
    {
        get
        {
            return _DPAC;
        }
        set
        {
            _DPAC = value;
        }
    }

    public Length Height
    {
        get
        {
            return _Length;
        }
        set
        {
            _Length = value;
        }
    }

    public HxResistance FoulingResistance
    {
        get
        {
            return _Rth;
        }
        set
        {
            _Rth = value;
        }
    }

    public bool IsCounterFlow
    {
        get
        {
            return _COL;
        }
        set
        {
            _COL = value;
        }
    }

    public bool HasBaffles
    {
        get
        {
            return _Circuit_CAL;
        }
        set
        {
            _Circuit_CAL = value;
        }
    }

    public bool IsFinned
    {
        get
        {
            return _LT_CAL;
        }
        set
        {
            _LT_CAL = value;
        }
    }

    public Length WallThickness
    {
        get
        {
            return _LT;
        }
        set
        {
            _LT = value;
        }
    }

    /// <summary>
    /// Builds a new list on each call, so a caller may add or remove entries without affecting
    /// later calls. The five entries always come in the same order, each pairing one ErrorCode2
    /// value with the text StringTable returns for its id. Their order decides which list index
    /// maps to which code.
    /// </summary>
    public static List<ErrorDetail> CreateNozzles()
    {
        List<ErrorDetail> items = new List<ErrorDetail>();
        items.Add(new ErrorDetail(ErrorCode2.FixDpDepth2Length, StringTable.GetString(93474)));
        items.Add(new ErrorDetail(ErrorCode2.FixDpDepth2Frontal, StringTable.GetString(93488)));
        items.Add(new ErrorDetail(ErrorCode2.FixDpLengthFrontal, StringTable.GetString(93502)));
        items.Add(new ErrorDetail(ErrorCode2.FixDepth2LengthFrontal, StringTable.GetString(93516)));
        items.Add(new ErrorDetail(ErrorCode2.FixDepth1Depth2OrLengthFrontal, StringTable.GetString(93530)));
        return items;
    }
}

public partial class ExchangerSpecification
{
    public ExchangerStreams Header { get; set; }

    /// <summary>
    /// Geometry has no initialiser and starts null. Reading a member through it, such as
    /// Geometry.Pitch, before assignment throws NullReferenceException.
    /// </summary>
    public HeatExchangerGeometry Geometry { get; set; }

    public Tank Material { get; set; }

    /// <summary>
    /// Count starts at zero and is stored as given, without range checks.
    /// </summary>
    public int Count { get; set; }

    public RunType Mode { get; set; }
}
