/*
 * Two classes are defined here. BreakDownReport turns pricing data, assigned through its
 * properties, into a table of string rows for a modular unit cost breakdown; ToString resets the
 * shared static table and fills it through GetBreakDown. NozzleInfo mirrors a remoting Nozzle
 * record, copying its fields in through a constructor and back out through ToNozzle. On
 * construction it also looks up fitting records by part number. SetIsExtended compares a
 * horizontal port distance with the average flange outside diameter of two nozzles and may move a
 * staggered projection onto the second nozzle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using HxData.Model;
using Measurements;
using HxRemoting.Output.v2;
using Common;

public class BreakDownReport : ExchangerSummary
{
    #region Private Fields

    /// <summary>
    /// Static, so it is shared by every instance; each ToString call replaces it with a new list,
    /// and only the rows from the most recent call remain.
    /// </summary>
    public static List<List<string>> BreakDownList;
    /// <summary>
    /// Each key carries the cost and price shown in a row, and each value supplies the part number
    /// and description. GetBreakDown enumerates this and the other two dictionaries, so all of them
    /// must be set before it runs, or foreach throws NullReferenceException.
    /// </summary>
    private Dictionary<Pricing2, ModularSPWMaterialCost> _modularSPWMapicsCosts;
    private Dictionary<Pricing2, ModularSPWLaborTime> _modularSPWLaborCosts;
    private Dictionary<Pricing2, MapicsOSPCost> _modularSPWOspCosts;
    private Pricing2 _spoolPieceCost;
    private Pricing2 _pipeCost;
    private Pricing2 _elbowCost;
    private Pricing2 _reducerCost;
    /// <summary>
    /// Each inner list must hold at least two entries, because GetBreakDown reads indexes 0 and 1
    /// and fills both cost columns with "-".
    /// </summary>
    private List<List<string>> _extraCostRows;
    private StringBuilder _totalQuipCostBreakDown = new StringBuilder();
    #endregion

    #region Constructor
    public BreakDownReport()
        : base()
    {
    }


    #endregion

    #region Public Properties
    
    public Dictionary<Pricing2, ModularSPWMaterialCost> modularSPWMaterialCosts 
    {
        get { return _modularSPWMapicsCosts; }
        set { _modularSPWMapicsCosts = value; }
    }

    public Dictionary<Pricing2, ModularSPWLaborTime> modularSPWLaborCosts
    {
        get { return _modularSPWLaborCosts; }
        set { _modularSPWLaborCosts = value; }
    }

    public Dictionary<Pricing2, MapicsOSPCost> OSPCosts
    {
        get { return _modularSPWOspCosts; }
        set { _modularSPWOspCosts = value; }
    }

    public Pricing2 SpoolPieceCost 
    {
        get { return _spoolPieceCost; }
        set { _spoolPieceCost = value; }
    }

    public Pricing2 PipeCost
    {
        get { return _pipeCost; }
        set { _pipeCost = value; }
    }

    public Pricing2 ElbowCost
    {
        get { return _elbowCost; }
        set { _elbowCost = value; }
    }

    public Pricing2 ReducerCost
    {
        get { return _reducerCost; }
        set { _reducerCost = value; }
    }

    public List<List<string>> ExtraCostRows
    {
        get { return _extraCostRows; }
        set { _extraCostRows = value; }
    }

    #endregion

    #region Overriden Methods

    /// <summary>
    /// Creates a new list in the static BreakDownList before filling it, so repeated calls do not
    /// accumulate rows.
    /// </summary>
    public override string ToString(bool includeCost, Currency currency)
    {
        BreakDownList = new List<List<string>>();

        GetBreakDown(currency, BreakDownList);

        return _totalQuipCostBreakDown.ToString();
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Appends rows in a fixed order. First the section title and material header, then material
    /// rows, extra rows and the pipe row. A labor marker and labor header follow, then labor rows,
    /// OSP rows, the optional spool row, the elbow row, a spacer, the reducer row and a final
    /// spacer. Most rows have four cells, but titles, markers and spacers have one or three, so
    /// readers of the list must handle rows of different lengths. PipeCost, ElbowCost, ReducerCost
    /// and ExtraCostRows must be non-null; only SpoolPieceCost is checked.
    /// </summary>
    public void GetBreakDown(Currency currency, List<List<string>> breakDownList)
    {
        List<string> reducerRow;
        List<string> breakDownRow = new List<string>();

        breakDownList.Add(new List<string>(new string[] { "2. MODULAR SPW UNIT" }));
        breakDownList.Add(new List<string>(new string[] { "Part No", "Description", $"Unit Cost in {currency}", $"Total Cost in {currency}"})); 

        // Rows follow the dictionary's enumeration order, which Dictionary does not define, so
        // material rows are not sorted by part number.
        foreach(var kvp in modularSPWMaterialCosts)
        {
            breakDownRow = new List<string>();
            breakDownRow.AddRange(new string[]
            {
                    kvp.Value.partNo, 
                    kvp.Value.Description,
                    kvp.Key.Cost.ToString(currency),
                    kvp.Key.Price.ToString(currency),
            });

            breakDownList.Add(breakDownRow);
        }  

        // The source lists carry no pricing, so these rows get "-" in both cost columns.
        foreach (var extraRow in ExtraCostRows)
        {
            breakDownRow = new List<string>();
            breakDownRow.AddRange(new string[]
            {
                    extraRow[0],
                    extraRow[1],
                    "-",
                    "-",
            });

            breakDownList.Add(breakDownRow);
        }

        breakDownRow = new List<string>();
        breakDownRow.AddRange(new string[]
        {
                "-",
                "Pipe",
                PipeCost.Cost.ToString(currency),
                PipeCost.Price.ToString(currency),
        });
        breakDownList.Add(breakDownRow);

        // The marker row has three cells, unlike the four-column header that follows it.
        breakDownList.Add(new List<string>(new string[] { "Labor", "-", "-" }));
        breakDownList.Add(new List<string>(new string[] { "Operation", "Description", $"Total Labor Cost in {currency}", $"Total Cost in {currency}" }));

        foreach(var kvp in modularSPWLaborCosts)
        {
            breakDownRow = new List<string>();
            breakDownRow.AddRange(new string[]
            {
                    kvp.Value.sequence.ToString(), 
                    kvp.Value.description,
                    kvp.Key.Cost.ToString(currency),
                    kvp.Key.Price.ToString(currency),
            });

            breakDownList.Add(breakDownRow);
        }

        // The OSP rows join the labor rows under the same header, keyed by operation number
        // instead of sequence.
        foreach (var kvp in OSPCosts)
        {
            breakDownRow = new List<string>();
            breakDownRow.AddRange(new string[]
            {
                    kvp.Value.operationNo.ToString(), 
                    kvp.Value.description,
                    kvp.Key.Cost.ToString(currency),
                    kvp.Key.Price.ToString(currency),
            });

            breakDownList.Add(breakDownRow);
        }

        // This is the only cost that may be absent; when it is null, its row is left out and the
        // elbow row follows the OSP rows directly.
        if (SpoolPieceCost != null)
        {
            breakDownRow = new List<string>();
            breakDownRow.AddRange(new string[]
            {
                    "-",
                    @"Additional BOM Items",
                    SpoolPieceCost.Cost.ToString(currency),
                    SpoolPieceCost.Price.ToString(currency),
            });

            breakDownList.Add(breakDownRow);
        }

        // The elbow row is always written and is followed by a single-cell "-" spacer row.
        breakDownRow = new List<string>();
        breakDownRow.AddRange(new string[]
        {
                "-",
                @"801",
                ElbowCost.Cost.ToString(currency),
                ElbowCost.Price.ToString(currency),
        });

        breakDownList.Add(breakDownRow);
        breakDownList.Add(new List<string>(new string[] { "-" }));

        // Priced from ReducerCost and kept in its own variable. It is followed by another
        // single-cell spacer.
        reducerRow = new List<string>();
        reducerRow.AddRange(new string[]
        {
                "-",
                "Additional Modular Side Trays",
                ReducerCost.Cost.ToString(currency),
                ReducerCost.Price.ToString(currency),
        });

        breakDownList.Add(reducerRow);
        breakDownList.Add(new List<string>(new string[] { "-" }));
    }

    #endregion
}

public partial class NozzleInfo
{
    #region Private Fields
    private ConnectionCode _connectionCode;
    private bool _isElbow;
    private MetalMatlCode _metalMatlCode;
    private NominalSize _nominalSize;
    private Measurements.Length _projection;
    private RatingCode _ratingCode;
    private Mass _weight;
    private NozzleFlow _nozzleFlow;
    private NozzleLocation _location;
    private ModularEndConnection _modularEndConnection;
    private ModularReinforcementPad _modularReinforcementPad;
    private ModularFittings _modularFlange;
    private ModularFittings _modularElbow;
    private ModularFittings _modularReducer;
    private string _endConnectionPartnumber;
    private string _flangePartnumber;
    private string _elbowPartnumber;
    private string _reducerPartnumber;
    private string _reinforcementPadPartnumber;
    private bool _spwAdded;
    private Pricing2 _nozzlePrice;
    #endregion

    #region Constructor

    /// <summary>
    /// Only Projection is created here; every other reference, Price included, stays null until it
    /// is assigned. ToNozzle calls ToComponentPricing on Price, so Price must be set before that
    /// call.
    /// </summary>
    public NozzleInfo()
    {
        _projection = new Measurements.Length();
    }

    /// <summary>
    /// Copies each field from the remoting nozzle and wraps its price in a new Pricing2. The
    /// fitting lookups come after the part-number fields are assigned because they read those
    /// fields. A null part number skips its lookup and leaves the matching fitting property null.
    /// An empty string still runs a query.
    /// </summary>
    public NozzleInfo(HxRemoting.Output.v2.Nozzle n)
    {
        this.ConnectionCode = n.ConnectionCode;
        _nozzleFlow = n.Flow;
        _isElbow = n.IsElbow;
        _location = n.Location;
        MatlCode = n.MatlCode;
        NominalSize = n.NominalSize;
        _nozzlePrice = new Pricing2(n.Price);
        _projection = n.Projection;
        RatingCode = n.RatingCode;
        Weight = n.Weight;
        _endConnectionPartnumber = n.EndConnectionPartNo;
        _flangePartnumber = n.FlangePartNo;
        _elbowPartnumber = n.ElbowPartNo;
        _reducerPartnumber = n.ReducerPartNo;
        _reinforcementPadPartnumber = n.ReinforcementPadPartNo;

        // The part number is embedded in a LIKE clause after EscapeQuotes doubles any single
        // quote, so a part number O'B becomes the literal 'O''B' in the query text.
        if (_flangePartnumber != null)
            ModularFlange = new HxData.Model.ModularFittings().DataQuery.GetById<ModularFittings>(" WHERE PARTNO LIKE '" + EscapeQuotes(_flangePartnumber) + "'");

        if (_elbowPartnumber != null)
            ModularElbow = new HxData.Model.ModularFittings().DataQuery.GetById<ModularFittings>(" WHERE PARTNO LIKE '" + EscapeQuotes(_elbowPartnumber) + "'");

        if (_reducerPartnumber != null)
            ModularReducer = new HxData.Model.ModularFittings().DataQuery.GetById<ModularFittings>(" WHERE PARTNO LIKE '" + EscapeQuotes(_reducerPartnumber) + "'");

        if (_endConnectionPartnumber != null)
            ModularEndConnection = new HxData.Model.ModularEndConnection().DataQuery.GetById<ModularEndConnection>(" WHERE PARTNO LIKE '" + EscapeQuotes(_endConnectionPartnumber) + "'");

        // The reinforcement pad is looked up through its own model type, not through
        // ModularFittings like the flange, elbow and reducer.
        if (_reinforcementPadPartnumber != null)
            ModularReinforcementPad = new HxData.Model.ModularReinforcementPad().DataQuery.GetById<ModularReinforcementPad>(" WHERE PARTNO LIKE '" + EscapeQuotes(_reinforcementPadPartnumber) + "'");

        _spwAdded = n.SpoolPieceAdded;

    }
    #endregion

    #region Public Properties

    public ConnectionCode ConnectionCode
    {
        get { return _connectionCode; }
        set { _connectionCode = value; }
    }

    public bool IsElbow
    {
        get { return _isElbow; }
        set { _isElbow = value; }
    }

    public MetalMatlCode MatlCode
    {
        get { return _metalMatlCode; }
        set { _metalMatlCode = value; }
    }

    public NominalSize NominalSize
    {
        get { return _nominalSize; }
        set { _nominalSize = value; }
    }

    public Measurements.Length Projection
    {
        get { return _projection; }
        set { _projection = value; }
    }

    public RatingCode RatingCode
    {
        get { return _ratingCode; }
        set { _ratingCode = value; }
    }

    public Mass Weight
    {
        get { return _weight; }
        set { _weight = value; }
    }

    public NozzleFlow Flow
    {
        get { return _nozzleFlow; }
        set { _nozzleFlow = value; }
    }

    public NozzleLocation Location
    {
        get { return _location; }
        set { _location = value; }
    }

    /// <summary>
    /// Filled by the constructor lookup when an end connection part number is present. ToNozzle
    /// does not copy it back; only the part number goes out.
    /// </summary>
    public ModularEndConnection ModularEndConnection
    {
        get { return _modularEndConnection; }
        set { _modularEndConnection = value; }
    }

    public ModularReinforcementPad ModularReinforcementPad
    {
        get { return _modularReinforcementPad; }
        set { _modularReinforcementPad = value; }
    }

    public ModularFittings ModularFlange
    {
        get { return _modularFlange; }
        set { _modularFlange = value; }
    }

    public ModularFittings ModularElbow
    {
        get { return _modularElbow; }
        set { _modularElbow = value; }
    }

    public ModularFittings ModularReducer
    {
        get { return _modularReducer; }
        set { _modularReducer = value; }
    }
    public string EndConnectionPartNo
    {
        get { return _endConnectionPartnumber; }
        set { _endConnectionPartnumber = value; }
    }

    public string FlangePartNo
    {
        get { return _flangePartnumber; }
        set { _flangePartnumber = value; }
    }

    public string ElbowPartNo
    {
        get { return _elbowPartnumber; }
        set { _elbowPartnumber = value; }
    }

    public string ReducerPartNo
    {
        get { return _reducerPartnumber; }
        set { _reducerPartnumber = value; }
    }

    public string ReinforcementPadPartNo
    {
        get { return _reinforcementPadPartnumber; }
        set { _reinforcementPadPartnumber = value; }
    }
    public bool SpoolPieceAdded
    {
        get { return _spwAdded; }
        set { _spwAdded = value; }
    }

    public Pricing2 Price
    {
        get { return _nozzlePrice; }
        set { _nozzlePrice = value; }
    }
    #endregion

    #region Public Methods

    /// <summary>
    /// Throws whatever GetFlangeInfo throws if either nozzle has no usable flange record. Only
    /// nozzle2 can change; nozzle1 is used only for its diameter.
    /// </summary>
    public static void SetIsExtended(IEnumerable<FlangeInfo> flangeInfos,
        NozzleInfo nozzle1,
        NozzleInfo nozzle2,
        Measurements.Length staggeredProjection,
        Measurements.Length horizontalPortDistance)
    {
        var nozzle1Info = GetFlangeInfo(flangeInfos, nozzle1);
        var nozzle2Info = GetFlangeInfo(flangeInfos, nozzle2);

        // col is the mean of the two outside diameters. For example, 0.2 m and 0.3 m give 0.25 m.
        var col = (nozzle1Info.OutsideDiameter + nozzle2Info.OutsideDiameter) / 2;

        // Both lengths are converted to meters before subtracting. With col at 0.25 m, a distance
        // of 0.26 m exceeds it by 0.01 m, which is more than 0.003175, so the method returns
        // without change. A distance of 0.252 m exceeds it by only 0.002 m, so execution
        // continues.
        if (horizontalPortDistance.Convert(Measurements.LengthType.Meter) - col.Convert(Measurements.LengthType.Meter) > 0.003175)
            return;

        // A zero staggered projection leaves nozzle2's existing projection in place.
        if (staggeredProjection.Value != 0)
            nozzle2.Projection = staggeredProjection;
    }

    /// <summary>
    /// Matches on both nominal size id and rating code id. SingleOrDefault throws
    /// InvalidOperationException if more than one record matches. No match raises
    /// AccessDeniedException, and an OutsideDiameter that reports IsValueOpen raises
    /// QuotaExceededException, so callers get an exception whenever no diameter is available.
    /// </summary>
    private static FlangeInfo GetFlangeInfo(IEnumerable<FlangeInfo> flangeInfos, NozzleInfo nozzle)
    {
        var info = flangeInfos
            .Where(fi => fi.nominalSizeId == nozzle.NominalSize.nominalSizeId
                && fi.ratingCodeId == nozzle.RatingCode.codeId)
            .SingleOrDefault();

        if (info == null)
            throw new AccessDeniedException(
                string.Format(@"No component no. {0} with rating {1} was found.", nozzle.NominalSize, nozzle.RatingCode));

        if (info.OutsideDiameter.IsValueOpen)
            throw new QuotaExceededException(
                string.Format(@"It appears the component no. {0} with rating {1} does not have the components dimensions.", nozzle.NominalSize, nozzle.RatingCode));

        return info;
    }

    /// <summary>
    /// Builds a new remoting Nozzle from this object's fields, reversing the copying done by the
    /// constructor. The looked-up fitting objects are not carried over, only their part-number
    /// strings, and the price is converted with ToComponentPricing.
    /// </summary>
    public HxRemoting.Output.v2.Nozzle ToNozzle()
    {
        HxRemoting.Output.v2.Nozzle return_value = new HxRemoting.Output.v2.Nozzle();

        return_value.ConnectionCode = ConnectionCode;
        return_value.Flow = _nozzleFlow;
        return_value.IsElbow = _isElbow;
        return_value.Location = _location;
        return_value.MatlCode = MatlCode;
        return_value.NominalSize = NominalSize;
        return_value.Price = _nozzlePrice.ToComponentPricing();
        return_value.Projection = _projection;
        return_value.RatingCode = RatingCode;
        return_value.Weight = _weight;
        return_value.EndConnectionPartNo = _endConnectionPartnumber;
        return_value.FlangePartNo = _flangePartnumber;
        return_value.ElbowPartNo = _elbowPartnumber;
        return_value.ReducerPartNo = _reducerPartnumber;
        return_value.ReinforcementPadPartNo = _reinforcementPadPartnumber;
        return_value.SpoolPieceAdded = _spwAdded;

        return return_value;
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Doubles every single quote, for example 12'A becomes 12''A. A null value throws, so the
    /// constructor checks each part number for null before calling this.
    /// </summary>
    private static string EscapeQuotes(string value)
    {
        return value.Replace("'", "''");
    }

    #endregion

}
