using System;
using System.Text;
using Fluids;
using Measurements;

public class ThermalSpecs : ComponentSpecs {
	public double PrimaryValue { get; set; }

	public double SecondaryValue { get; set; }
}

/// <summary>
/// Holds the start, peak and final latent heat and the difference between peak and start.
/// </summary>
public class LatentHeatProfile {
	protected LatentHeatProfile() {
	}

	public LatentHeatProfile(LatentHeat start, LatentHeat peak, LatentHeat final) {
		StartHeat = start;
		PeakHeat = peak;
		FinalHeat = final;
		// The delta is always in kJ/kg and never negative. For example, a start of 200 and a peak
		// of 150 kJ/kg give 50. The final heat plays no part.
		HeatDelta = new LatentHeat(LatentHeatType.KJ_KG,
			Math.Abs(peak.Convert(LatentHeatType.KJ_KG) - start.Convert(LatentHeatType.KJ_KG)));
	}

	public virtual LatentHeat StartHeat { get; protected set; }

	public virtual LatentHeat PeakHeat { get; protected set; }

	public virtual LatentHeat FinalHeat { get; protected set; }

	public virtual LatentHeat HeatDelta { get; protected set; }
}
