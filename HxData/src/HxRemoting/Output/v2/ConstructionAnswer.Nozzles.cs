using System.Collections.Generic;
using System.Runtime.Serialization;

namespace HxRemoting.Output.v2
{
    /// <summary>
    /// The nozzles of a construction answer.
    /// </summary>
    public partial class ConstructionAnswer
    {
        [DataMember] public List<Nozzle> Nozzles { get; set; }
    }

    /// <summary>
    /// One nozzle of a construction answer, the form NozzleInfo takes there: its connection, flow
    /// and location, material, size and rating, projection, weight and price, and the part numbers
    /// of its modular fittings.
    /// </summary>
    [DataContract]
    public class Nozzle
    {
        [DataMember] public HxData.Model.ConnectionCode ConnectionCode { get; set; }
        [DataMember] public Common.NozzleFlow Flow { get; set; }
        [DataMember] public bool IsElbow { get; set; }
        [DataMember] public Common.NozzleLocation Location { get; set; }
        [DataMember] public HxData.Model.MetalMatlCode MatlCode { get; set; }
        [DataMember] public HxData.Model.NominalSize NominalSize { get; set; }
        [DataMember] public ComponentPricing Price { get; set; }
        [DataMember] public Measurements.Length Projection { get; set; }
        [DataMember] public HxData.Model.RatingCode RatingCode { get; set; }
        [DataMember] public Measurements.Mass Weight { get; set; }
        [DataMember] public string EndConnectionPartNo { get; set; }
        [DataMember] public string FlangePartNo { get; set; }
        [DataMember] public string ElbowPartNo { get; set; }
        [DataMember] public string ReducerPartNo { get; set; }
        [DataMember] public string ReinforcementPadPartNo { get; set; }
        [DataMember] public bool SpoolPieceAdded { get; set; }
    }
}
