/// <summary>
/// Holds one performance factor: three ratios, an integer id, a level, a weight and a label. Values
/// arrive through the field-by-field constructor or from a remoting v2 PerformanceFactor, and
/// ToPerformanceFactor writes them back. Only the three factors and the id survive that round trip,
/// and Clone carries the same four. Level and PerformanceValue can be set only inside the class.
/// The factors can be set within the assembly, while Weight and Label are public.
/// </summary>
public class PerformanceFactorSet
{
    private double factorA;
    private double factorB;
    private double factorC;
    private int level;
    private double weight;
    private string label;
    private int performanceValue;
    /// <summary>
    /// Level is not assigned here, so it keeps the field default of 0.
    /// </summary>
    public PerformanceFactorSet()
    {
        FactorA = default(double);
        FactorB = default(double);
        Label = "";
        Weight = default(double);
        FactorC = default(double);
        PerformanceValue = 0;
        return;
    }
    public PerformanceFactorSet(double factorA, double factorB, double factorC, int performanceValue, int level, double weight, string label)
    {
        FactorA = factorA;
        PerformanceValue = performanceValue;
        FactorB = factorB;
        FactorC = factorC;
        Level = level;
        Weight = weight;
        Label = label;
        return;
    }
    /// <summary>
    /// Null A, B or C become 0.0, so a missing ratio reads as zero rather than failing. Level and
    /// Weight stay 0 and Label stays null, not the empty string the parameterless constructor
    /// gives.
    /// </summary>
    public PerformanceFactorSet(HxRemoting.Input.v2.PerformanceFactor factor)
    {
        FactorA = factor.A.GetValueOrDefault(default(double));
        {
            var b = factor.B;
            FactorB = b.GetValueOrDefault(default(double));
        }
        {
            var c = factor.C;
            FactorC = c.GetValueOrDefault(default(double));
        }
        PerformanceValue = factor.PerformanceFactorValue;
        return;
    }
    /// <summary>
    /// Runs once, before the first instance or static member is used, so RegisterResolver has been
    /// called before any PerformanceFactorSet exists.
    /// </summary>
    static PerformanceFactorSet()
    {
        CachedAssemblyResolver.RegisterResolver();
        return;
    }
    public double FactorA
    {
        get
        {
            return this.factorA;
        }
        internal set
        {
            this.factorA = value;
            return;
        }
    }
    public double FactorB
    {
        get
        {
            return this.factorB;
        }
        internal set
        {
            this.factorB = value;
            return;
        }
    }
    public double FactorC
    {
        get
        {
            return this.factorC;
        }
        internal set
        {
            this.factorC = value;
            return;
        }
    }
    public int Level
    {
        get
        {
            return this.level;
        }
        private set
        {
            this.level = value;
            return;
        }
    }
    public double Weight
    {
        get
        {
            return this.weight;
        }
        set
        {
            this.weight = value;
            return;
        }
    }
    public string Label
    {
        get
        {
            return this.label;
        }
        set
        {
            this.label = value;
            return;
        }
    }
    /// <summary>
    /// The bounds are exposed as constants only; no setter or constructor here checks values
    /// against them.
    /// </summary>
    public static double MaxFactor
    {
        get
        {
            return 1.7;
        }
    }
    public static double MinFactor
    {
        get
        {
            return 0.5;
        }
    }
    public int PerformanceValue
    {
        get
        {
            return this.performanceValue;
        }
        private set
        {
            this.performanceValue = value;
            return;
        }
    }
    /// <summary>
    /// The cost calculators' names: PartID is the chosen factor's id (PerformanceValue, the list's
    /// selected value) and Value its ratio (FactorA, the ratio the sizing form shows).
    /// </summary>
    public int PartID
    {
        get
        {
            return PerformanceValue;
        }
    }
    public double Value
    {
        get
        {
            return FactorA;
        }
    }
    /// <summary>
    /// Starts from the parameterless constructor, so the copy has Level 0, Weight 0 and Label ""
    /// whatever the source held.
    /// </summary>
    public PerformanceFactorSet Clone()
    {
        var v = new PerformanceFactorSet();
        v.FactorA = this.FactorA;
        v.FactorB = this.FactorB;
        v.FactorC = this.FactorC;
        v.PerformanceValue = this.PerformanceValue;
        return v;
    }
    /// <summary>
    /// A, B and C are always written as non-null values, so a null read in by the conversion
    /// constructor returns as 0.0.
    /// </summary>
    public HxRemoting.Input.v2.PerformanceFactor ToPerformanceFactor()
    {
        var v = new HxRemoting.Input.v2.PerformanceFactor();
        v.PerformanceFactorValue = PerformanceValue;
        v.C = this.FactorC;
        v.B = this.FactorB;
        v.A = this.FactorA;
        return v;
    }
}
