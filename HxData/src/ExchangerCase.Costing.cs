using System.Collections.Generic;
using System.Linq;

using Measurements;

/// <summary>
/// The thermal answer under the names the Maxchanger's long model name (ExtendedConstructionAnswer)
/// reads off its WarmAirInletFA and PerformanceFA: the sides with their pass plate counts and
/// channel names, the units and the heat-transfer area they share, and the fewest channels of a
/// side.
/// </summary>
public partial class ExchangerCase
{
    public IList<AnswerSideModel> WarmAirInletPlates { get { return Sides; } }

    public int TotalFin { get { return TotalUnits; } }

    public Area TotalFinAreaFA { get { return HeatTransferArea; } }

    public int MinHeatEx { get { return Sides.Min(s => s.NoOfChannels == null ? 0 : s.NoOfChannels.Sum()); } }
}
