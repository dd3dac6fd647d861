/*
 * Mutable holder for an exchanger's geometric and thermal settings, mostly Length values from
 * Measurements, plus a pass count, a fouling number, a wall resistance and a volume. Setters store
 * values exactly as given, without validation or unit conversion, and callers in the assembly read
 * and write them directly.
 */
using Measurements;

internal sealed class ExchangerParameters
{
    private int passCount;
    private Measurements.HxResistance wallResistance;
    private double fouling;
    private Length tubeInnerDiameter;
    private Length tubeOuterDiameter;
    private Length plateSpacing;
    private Length[] headerDiameters;
    private Length pitch;
    private Length thickness;
    private Volume volume;

    /// <summary>
    /// Creates default Length objects and a default HxResistance so those properties start
    /// non-null. PassCount and Fouling stay 0, and Volume is left unassigned.
    /// </summary>
    public ExchangerParameters()
    {
        this.TubeInnerDiameter = new Length();
        this.TubeOuterDiameter = new Length();
        this.PlateSpacing = new Length();
        this.Pitch = new Length();
        this.Thickness = new Length();
        // HeaderDiameters starts with exactly two entries.
        this.HeaderDiameters = new Length[] { new Length(), new Length() };
        this.WallResistance = new Measurements.HxResistance();
    }

    internal int PassCount {
        get {
            return this.passCount;
        }
        set {
            this.passCount = value;
        }
    }

    internal Measurements.HxResistance WallResistance {
        get {
            return this.wallResistance;
        }
        set {
            this.wallResistance = value;
        }
    }

    /// <summary>
    /// Fouling is a raw double with no unit type attached, unlike the neighbouring Length and
    /// resistance values.
    /// </summary>
    internal double Fouling {
        get {
            return this.fouling;
        }
        set {
            this.fouling = value;
        }
    }

    internal Length TubeInnerDiameter {
        get {
            return this.tubeInnerDiameter;
        }
        set {
            this.tubeInnerDiameter = value;
        }
    }

    internal Length TubeOuterDiameter {
        get {
            return this.tubeOuterDiameter;
        }
        set {
            this.tubeOuterDiameter = value;
        }
    }

    internal Length PlateSpacing {
        get {
            return this.plateSpacing;
        }
        set {
            this.plateSpacing = value;
        }
    }

    internal Length[] HeaderDiameters {
        get {
            return this.headerDiameters;
        }
        set {
            this.headerDiameters = value;
        }
    }

    internal Length Pitch {
        get {
            return this.pitch;
        }
        set {
            this.pitch = value;
        }
    }

    internal Length Thickness {
        get {
            return this.thickness;
        }
        set {
            this.thickness = value;
        }
    }

    internal Volume Volume {
        get {
            return this.volume;
        }
        set {
            this.volume = value;
        }
    }
}
