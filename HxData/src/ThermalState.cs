/*
 * Holds a fluid's temperature, vapor fraction and phase model. The setters are internal, so code
 * outside the assembly can only read them after construction. The two-argument constructor sets
 * temperature and vapor fraction and leaves PhaseModel unassigned.
 */
using Measurements;

public class ThermalState {
    private Temperature temperature;
    private VaporFraction vaporFraction;
    private PhaseModel phaseModel;

    public ThermalState()
    {
    }

    public ThermalState(Temperature temperature, VaporFraction vaporFraction)
    {
        this.Temperature = temperature;
        this.VaporFraction = vaporFraction;
    }

    public Temperature Temperature {
        get {
            return this.temperature;
        }
        internal set {
            this.temperature = value;
        }
    }

    public VaporFraction VaporFraction {
        get {
            return this.vaporFraction;
        }
        internal set {
            this.vaporFraction = value;
        }
    }

    public PhaseModel PhaseModel {
        get {
            return this.phaseModel;
        }
        internal set {
            this.phaseModel = value;
        }
    }
}
