/*
 * Collects per-pass measurements of a process segment as caller-assigned lists and exposes
 * aggregates over them. Each aggregate property computes its value on first read by averaging,
 * summing or taking the maximum. It then caches the result in a private field that nothing resets,
 * so replacing a list afterwards leaves the aggregate unchanged. Pair lists hold arrays whose
 * first and second entries are aggregated separately into a new two-element array. The remaining
 * properties only store and return what they are given, and CoefficientRatio combines the assigned
 * default coefficient with the cached average on every read.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Measurements;
using Common;

public class ProcessSegment
{
    /// <summary>
    /// Assigned through DefaultCoefficient and read only by CoefficientRatio, alongside the
    /// average.
    /// </summary>
    private HeatCoefficient hcCond;
    /// <summary>
    /// Cache for AverageCoefficientPair, where null means not yet computed; tpiEvap, evapFactor,
    /// maxVelocity, pressureDrop and viscosity play the same role for their aggregate properties.
    /// </summary>
    private HeatCoefficient[] hcEvap;
    private TemperatureInterval tpiCond;
    private double[] tpiEvap;
    private double[] evapFactor;
    /// <summary>
    /// Cache for TotalArea, filled from areaPass on first read.
    /// </summary>
    private Area area_Total;
    private Velocity[] maxVelocity;
    private Pressure[] pressureDrop;
    private Viscosity[] viscosity;
    private List<HeatCoefficient> hcCondPass;
    /// <summary>
    /// Cache for AverageCoefficient; set once and then returned as is.
    /// </summary>
    private HeatCoefficient hcCondAvg;
    private double hcRatio;
    private List<HeatCoefficient[]> hcEvapPass;
    private List<Temperature[]> temperaturePass;
    private List<Viscosity[]> viscosityPass;
    private Temperature[] temperatureAir_Avg;
    private List<TemperatureInterval> tpiCondPass;
    private TemperatureInterval tpiCondAvg;
    private List<Area> areaPass;
    private DoubleSeries build;
    private List<StreamProperties[]> pollutantPass;
    private int[][] exceedBarriers;
    private List<double[]> hrFactorPass;
    private List<double[]> evapFactorPass;
    private List<Velocity[]> maxVelocityPass;
    private IList<Pressure[]> pressureDropPass;
    private HeatUnit heat_Simulated;
    private InOut<Temperature>[] temperature_Sim;
    private InOut<VaporFraction>[] vaporFraction_Sim;
    public List<HeatCoefficient> HeatCoefficients
    {
        get
        {
            return hcCondPass;
        }
        set
        {
            hcCondPass = value;
        }
    }
    public HeatCoefficient AverageCoefficient
    {
        get
        {
            // A null cache means not computed yet, so hcCondPass must be assigned before this
            // first read, since later changes to the list are not picked up.
            if (hcCondAvg == null)
            {
                hcCondAvg = Measurement.Average(hcCondPass);
            }
            return hcCondAvg;
        }
    }
    public HeatCoefficient DefaultCoefficient
    {
        get
        {
            return hcCond;
        }
        set
        {
            hcCond = value;
        }
    }
    public double ScaleFactor
    {
        get
        {
            return hcRatio;
        }
        set
        {
            hcRatio = value;
        }
    }
    public double CoefficientRatio
    {
        get
        {
            // Not cached: each read passes the current default coefficient and the cached average
            // to CopyHelper.HXRatio, so reading it also fills the average cache.
            return CopyHelper.HXRatio(DefaultCoefficient, AverageCoefficient);
        }
    }
    public List<HeatCoefficient[]> CoefficientPairs
    {
        get
        {
            return hcEvapPass;
        }
        set
        {
            hcEvapPass = value;
        }
    }
    public HeatCoefficient[] AverageCoefficientPair
    {
        get
        {
            if (hcEvap == null)
            {
                // Each position is averaged over all pairs on its own, so pairs [a0, a1] and [b0,
                // b1] give [average of a0 and b0, average of a1 and b1]; every array in the list
                // needs at least two entries.
                hcEvap = new HeatCoefficient[2];
                hcEvap[0] = Measurement.Average(hcEvapPass, pair => pair[0]);
                hcEvap[1] = Measurement.Average(hcEvapPass, pair => pair[1]);
            }
            return hcEvap;
        }
    }
    public List<Temperature[]> TemperaturePairs
    {
        get
        {
            return temperaturePass;
        }
        set
        {
            temperaturePass = value;
        }
    }
    public List<Viscosity[]> ViscosityPairs
    {
        get
        {
            return viscosityPass;
        }
        set
        {
            viscosityPass = value;
        }
    }
    public Viscosity[] AverageViscosityPair
    {
        get
        {
            if (viscosity == null)
            {
                viscosity = new Viscosity[2];
                viscosity[0] = Measurement.Average(viscosityPass, pair => pair[0]);
                viscosity[1] = Measurement.Average(viscosityPass, pair => pair[1]);
            }
            return viscosity;
        }
    }
    public Temperature[] Temperatures
    {
        get
        {
            return temperatureAir_Avg;
        }
        set
        {
            temperatureAir_Avg = value;
        }
    }
    public List<TemperatureInterval> TemperatureIntervals
    {
        get
        {
            return tpiCondPass;
        }
        set
        {
            tpiCondPass = value;
        }
    }
    public TemperatureInterval AverageTemperatureInterval
    {
        get
        {
            if (tpiCondAvg == null)
            {
                tpiCondAvg = Measurement.Average(tpiCondPass);
            }
            return tpiCondAvg;
        }
    }
    public TemperatureInterval IntervalValue
    {
        get
        {
            return tpiCond;
        }
        set
        {
            tpiCond = value;
        }
    }
    public double[] AverageRatioPair
    {
        get
        {
            if (tpiEvap == null)
            {
                tpiEvap = new double[2];
                // Enumerable.Average throws on an empty list; for RatioPairs [1, 4] and [3, 8]
                // this gives [2, 6].
                tpiEvap[0] = hrFactorPass.Average(pair => pair[0]);
                tpiEvap[1] = hrFactorPass.Average(pair => pair[1]);
            }
            return tpiEvap;
        }
    }
    public List<double[]> RatioPairs
    {
        get
        {
            return hrFactorPass;
        }
        set
        {
            hrFactorPass = value;
        }
    }
    public double[] AverageDeltaPair
    {
        get
        {
            if (evapFactor == null)
            {
                evapFactor = new double[2];
                // Same per-position averaging as AverageRatioPair: DeltaPairs [0.5, 2] and [1.5,
                // 4] give [1, 3].
                evapFactor[0] = evapFactorPass.Average(pair => pair[0]);
                evapFactor[1] = evapFactorPass.Average(pair => pair[1]);
            }
            return evapFactor;
        }
    }
    public List<double[]> DeltaPairs
    {
        get
        {
            return evapFactorPass;
        }
        set
        {
            evapFactorPass = value;
        }
    }
    public List<Area> Areas
    {
        get
        {
            return areaPass;
        }
        set
        {
            areaPass = value;
        }
    }
    public Area TotalArea
    {
        get
        {
            if (area_Total == null)
            {
                // Sum over all pass areas, computed once and kept even if Areas is later replaced.
                area_Total = Measurement.Sum(areaPass);
            }
            return area_Total;
        }
    }
    internal DoubleSeries Series
    {
        get
        {
            return build;
        }
        set
        {
            build = value;
        }
    }
    internal List<StreamProperties[]> SampleLists
    {
        get
        {
            return pollutantPass;
        }
        set
        {
            pollutantPass = value;
        }
    }
    /// <summary>
    /// Jagged array stored and returned as given; nothing here reads its contents.
    /// </summary>
    internal int[][] IndexGrid
    {
        get
        {
            return exceedBarriers;
        }
        set
        {
            exceedBarriers = value;
        }
    }
    public List<Velocity[]> VelocityPairs
    {
        get
        {
            return maxVelocityPass;
        }
        set
        {
            maxVelocityPass = value;
        }
    }
    public Velocity[] PeakVelocityPair
    {
        get
        {
            if (maxVelocity == null)
            {
                maxVelocity = new Velocity[2];
                // Takes the largest value at each position across all pairs rather than an
                // average; Enumerable.Max compares Velocity values with the default comparer.
                maxVelocity[0] = maxVelocityPass.Max(a => a[0]);
                maxVelocity[1] = maxVelocityPass.Max(a => a[1]);
            }
            return maxVelocity;
        }
    }
    public IList<Pressure[]> PressurePairs
    {
        get
        {
            return pressureDropPass;
        }
        set
        {
            pressureDropPass = value;
        }
    }
    public Pressure[] TotalPressurePair
    {
        get
        {
            if (pressureDrop == null)
            {
                pressureDrop = new Pressure[2];
                // Sums per position, so pairs [p0, p1] and [q0, q1] give [p0 + q0, p1 + q1]; it
                // reads through PressurePairs, which returns the same field.
                pressureDrop[0] = Measurement.Sum(PressurePairs, a => a[0]);
                pressureDrop[1] = Measurement.Sum(PressurePairs, a => a[1]);
            }
            return pressureDrop;
        }
    }
    public HeatUnit HeatUnit
    {
        get
        {
            return heat_Simulated;
        }
        set
        {
            heat_Simulated = value;
        }
    }
    public InOut<Temperature>[] TemperatureInOuts
    {
        get
        {
            return temperature_Sim;
        }
        set
        {
            temperature_Sim = value;
        }
    }
    public InOut<VaporFraction>[] VaporInOuts
    {
        get
        {
            return vaporFraction_Sim;
        }
        set
        {
            vaporFraction_Sim = value;
        }
    }
}
