/*
 * Turns a configured run into a solver result by choosing a solver path from the run type, and
 * fills in derived tank and duty values before sizing or rating a system. CreateResult dispatches
 * each RunType to its own solver and wraps what comes back in a SolverOutput; InitializeSystem
 * computes any open or missing quantities and then either rates or sizes. ChannelModel keeps a
 * channel's two piecewise correlation tables and lazily builds cumulative coefficient tables from
 * them. ResultSet and Answer are containers that pair inputs, exchanger outputs and calculation
 * settings.
 */
using System;
using System.Collections.Generic;
using Common;
using HxData;
using HxData.Model;

public class RunSolver
{
    /// <summary>
    /// Returns null when no branch produces a result: an unlisted run type, a null temperature
    /// solution, or an empty candidate list. onDone is passed on to the sizing solver and then
    /// marked active on every path, including the default one, before returning.
    /// </summary>
    public static SolverOutput CreateResult(BaseExchanger run, HeatExchangerModel rating, Func<bool> Break, ExchangerSegment onDone = null)
    {
        SolverOutput output = null;
        switch (run.RunType)
        {
            case RunType.Rating:
                {
                    // Rating and back-calculation both build the exchanger geometry from the run's
                    // own parallel, serial, pass and channel settings rather than searching for
                    // one.
                    HeatExchanger exchanger = HeatExchanger.CreateFrom(run, run.NoOfParallelUnits, run.ConnectionFlags, run.Passes, run.ChannelsPerPass, run.NoOfSerialUnits);
                    Calculation result = ExchangerCalculator.CalculateExchanger(exchanger, rating, Break, false, null, true);
                    output = new SolverOutput(result, exchanger, rating);
                    break;
                }
            case RunType.Batch:
            case RunType.Optimization:
                {
                    Measurements.Temperature temperature = new Measurements.Temperature();
                    Measurements.Temperature temperature2 = new Measurements.Temperature();
                    // Resolved inlet temperatures send the run to the bounded temperature solver.
                    // If they cannot be resolved, it falls back to candidate sizing.
                    if (TemperatureSolver.TryResolveInletTemperatures(run, rating, out temperature, out temperature2, out int num))
                    {
                        TemperatureSolver.Solution chDesignSolution = TemperatureSolver.SolveWithTemperatureBounds(run, rating, num, temperature, temperature2, 4, Break);
                        if (chDesignSolution != null)
                        {
                            output = new SolverOutput(chDesignSolution, chDesignSolution.Snapshot);
                        }
                    }
                    else
                    {
                        List<SizingSolver.SolutionCandidate> list = SizingSolver.SolveCandidates(run, rating, Break, true, onDone);
                        if (list.Count > 0)
                        {
                            // Only the first candidate is kept, so any preference between
                            // candidates depends on the order SolveCandidates returns them in.
                            output = new SolverOutput(list[0], rating);
                        }
                    }
                    break;
                }
            case RunType.BackCalculation:
                {
                    HeatExchanger exchanger = HeatExchanger.CreateFrom(run, run.NoOfParallelUnits, run.ConnectionFlags, run.Passes, run.ChannelsPerPass, run.NoOfSerialUnits);
                    HeatExchangerSolver.SolverResult solverResult = HeatExchangerSolver.Solve(exchanger, rating, Break, null);
                    output = new SolverOutput(solverResult.Solution, exchanger, solverResult.Network);
                    break;
                }
            default:
                break;
        }
        if (onDone != null)
        {
            onDone.IsActive = true;
        }
        return output;
    }

    /// <summary>
    /// Each Output quantity and the stage duty is recomputed only when it is null or marked open,
    /// so values the caller has fixed survive. The tank values are computed in a fixed order,
    /// volume first and fill volume last.
    /// </summary>
    public static SizingResult InitializeSystem(RunSettings settings)
    {
        if (settings.Output.Volume == null || settings.Output.Volume.IsValueOpen)
        {
            settings.Output.Volume = Tank.ComputeVolume(settings.Output, false);
        }
        if (settings.Output.Level == null || settings.Output.Level.IsValueOpen)
        {
            settings.Output.Level = Tank.ComputeLevel(settings.Output);
        }
        if (settings.Output.LidArea == null || settings.Output.LidArea.IsValueOpen)
        {
            settings.Output.LidArea = Tank.ComputeWettedArea(settings.Output);
        }
        if (settings.Output.WallArea == null || settings.Output.WallArea.IsValueOpen)
        {
            settings.Output.WallArea = Tank.ComputeSurfaceArea(settings.Output, true, false);
        }
        if (settings.Output.OpeningArea == null || settings.Output.OpeningArea.IsValueOpen)
        {
            settings.Output.OpeningArea = Tank.ComputeBaseArea(settings.Output, false);
        }
        if (settings.Output.FillVolume == null || settings.Output.FillVolume.IsValueOpen)
        {
            settings.Output.FillVolume = Tank.ComputeFullVolume(settings.Output);
        }
        if (settings.Stage.Duty == null || settings.Stage.Duty.IsValueOpen)
        {
            settings.Stage.ExchangeDuty = HeatExchangerSection.CalculateLiquidDuty(settings);
            settings.Stage.ShellDuty = HeatExchangerSection.CalculateTotalDuty(settings);
            // The sign decides whether shell duty adds to or subtracts from exchange duty. For
            // example, an approach temperature of 40 below a second-state outlet of 60 gives sign
            // 1 and Duty = ExchangeDuty + ShellDuty. An approach of 70 gives sign -1 and subtracts
            // it. Equal values also subtract. TemperatureStates needs at least two entries.
            int sign = (settings.Stage.ApproachTemperature < settings.Stage.TemperatureStates[1].Outlet) ? 1 : -1;
            settings.Stage.Duty = settings.Stage.ExchangeDuty + sign * settings.Stage.ShellDuty;
        }
        // Rating keeps the caller's Sequence. Every other mode resets Sequence to 1 before area
        // sizing.
        if (settings.RunMode == RunType.Rating)
        {
            return ExchangerCalculator.CalculateHeatCoefficient(settings, settings.Sequence);
        }
        settings.Sequence = 1;
        return AreaSizing.SolveArea(settings, settings.Sequence, 1);
    }
}

/// <summary>
/// Holds two correlation tables, Fp and Nu. Each has breakpoints (XFp, XNu), per-interval factors
/// (CrossFp, CrNu), a count of intervals and a top coefficient.
/// </summary>
public class ChannelModel
{
    public string ChannelName;

    /// <summary>
    /// FpCount and NuCount are still 0 here, so XFp and XNu start with one element and CrossFp and
    /// CrNu start empty. Real tables come from the setters or the ChnlConstant conversion.
    /// </summary>
    public ChannelModel()
    {
        this.XFp = new double[this.FpCount + 1];
        this.CrossFp = new double[this.FpCount];
        this.XNu = new double[this.NuCount + 1];
        this.CrNu = new double[this.NuCount];
        this.ChamberArea = new Measurements.Area();
        this.BaseLength = new Measurements.Length();
        this.SlitResistance = 0.0;
        this.ChamberWidth = new Measurements.Length();
    }

    public double FpCoefficient
    {
        get
        {
            return this.fpCoefficient;
        }
        set
        {
            this.fpCoefficient = value;
        }
    }

    public double[] CrossFp
    {
        get
        {
            return this.crossFp;
        }
        set
        {
            this.crossFp = value;
        }
    }

    public double[] XFp
    {
        get
        {
            return this.xFp;
        }
        set
        {
            this.xFp = value;
        }
    }

    public int FpCount
    {
        get
        {
            return this.fpCount;
        }
        set
        {
            this.fpCount = value;
        }
    }

    public double NuCoefficient
    {
        get
        {
            return this.nuCoefficient;
        }
        set
        {
            this.nuCoefficient = value;
        }
    }

    public double[] CrNu
    {
        get
        {
            return this.crNu;
        }
        set
        {
            this.crNu = value;
        }
    }

    public double[] XNu
    {
        get
        {
            return this.xNu;
        }
        set
        {
            this.xNu = value;
        }
    }

    public int NuCount
    {
        get
        {
            return this.nuCount;
        }
        set
        {
            this.nuCount = value;
        }
    }

    public Measurements.Area ChamberArea
    {
        get
        {
            return this.chamberArea;
        }
        set
        {
            this.chamberArea = value;
        }
    }

    public Measurements.Length BaseLength
    {
        get
        {
            return this.baseLength;
        }
        set
        {
            this.baseLength = value;
        }
    }

    public double SlitResistance
    {
        get
        {
            return this.slitResistance;
        }
        set
        {
            this.slitResistance = value;
        }
    }

    public Measurements.Length ChamberWidth
    {
        get
        {
            return this.chamberWidth;
        }
        set
        {
            this.chamberWidth = value;
        }
    }

    /// <summary>
    /// Built on first read and cached. Later changes to NuCount, XNu, CrNu or NuCoefficient do not
    /// rebuild it. NuCount must be at least 1, because the top entry reads CrNu[NuCount - 1], and
    /// XNu needs NuCount + 1 entries.
    /// </summary>
    internal ChannelModel.ChannelCalc[] ForwardCalcs
    {
        get
        {
            if (this.forwardCalcs == null)
            {
                // Example: NuCount 2, XNu {0, 1, 3}, CrNu {a, b}, coefficient C. Entry 2 gets C,
                // gradient b, position 3. Entry 1 gets C·b^2, gradient a, position 1. Entry 0 gets
                // C·b^2·a, gradient 0, position 0.
                this.forwardCalcs = new ChannelModel.ChannelCalc[this.NuCount + 1];
                int i = this.NuCount;
                double num = this.NuCoefficient;
                this.forwardCalcs[i].Coefficient = this.NuCoefficient;
                this.forwardCalcs[i].Gradient = this.CrNu[i - 1];
                this.forwardCalcs[i].Position = this.XNu[i];
                // Walks down from the top entry, which holds NuCoefficient itself. Each lower
                // Coefficient is the one above multiplied by that interval's CrNu raised to its
                // width XNu[i + 1] - XNu[i]. Entry 0 gets Gradient 0.0 because it has no interval
                // below it.
                while (i > 0)
                {
                    i--;
                    num *= FloatComparer.Power(this.CrNu[i], this.XNu[i + 1] - this.XNu[i]);
                    this.forwardCalcs[i].Coefficient = num;
                    this.forwardCalcs[i].Gradient = ((i > 0) ? this.CrNu[i - 1] : 0.0);
                    this.forwardCalcs[i].Position = this.XNu[i];
                }
            }
            return this.forwardCalcs;
        }
    }

    /// <summary>
    /// Same lazy, cached build as ForwardCalcs, over the Fp table, with the same need for FpCount
    /// of at least 1.
    /// </summary>
    internal ChannelModel.ChannelCalc[] ReverseCalcs
    {
        get
        {
            if (this.reverseCalcs == null)
            {
                this.reverseCalcs = new ChannelModel.ChannelCalc[this.FpCount + 1];
                int i = this.FpCount;
                double num = this.FpCoefficient;
                this.reverseCalcs[i].Coefficient = this.FpCoefficient;
                this.reverseCalcs[i].Gradient = this.CrossFp[i - 1];
                this.reverseCalcs[i].Position = this.XFp[i];
                while (i > 0)
                {
                    i--;
                    // The exponent is XFp[i] - XFp[i+1], the reverse of the Nu case. With
                    // increasing breakpoints it is negative, so each step down divides by the
                    // factor. Example: FpCount 1, XFp {0, 2}, CrossFp {r}, coefficient F gives
                    // entry 0 a coefficient of F·r^-2.
                    num *= FloatComparer.Power(this.CrossFp[i], this.XFp[i] - this.XFp[i + 1]);
                    this.reverseCalcs[i].Coefficient = num;
                    this.reverseCalcs[i].Gradient = ((i > 0) ? this.CrossFp[i - 1] : 0.0);
                    this.reverseCalcs[i].Position = this.XFp[i];
                }
            }
            return this.reverseCalcs;
        }
    }

    /// <summary>
    /// MemberwiseClone copies every field by reference. The four double arrays are then replaced by
    /// Array.Clone copies, so editing them on the copy leaves the original alone. ChamberWidth and
    /// any already-built forwardCalcs and reverseCalcs arrays stay shared between the copy and the
    /// original.
    /// </summary>
    internal ChannelModel DeepCopy()
    {
        ChannelModel copy = (ChannelModel)this.MemberwiseClone();
        copy.CrossFp = (double[])this.CrossFp.Clone();
        copy.XFp = (double[])this.XFp.Clone();
        copy.XNu = (double[])this.XNu.Clone();
        copy.CrNu = (double[])this.CrNu.Clone();
        copy.ChamberArea = this.ChamberArea.Clone();
        copy.BaseLength = this.BaseLength.Clone();
        return copy;
    }

    /// <summary>
    /// Arrays from cc are assigned by reference, not copied. A missing slit resistance or chamber
    /// width becomes 0, and chamber width is always taken in meters. ChamberArea and BaseLength
    /// keep the empty values set by the constructor.
    /// </summary>
    public static implicit operator ChannelModel(ChnlConstant cc)
    {
        return new ChannelModel
        {
            ChannelName = cc.chnlName,
            FpCount = cc.noFp,
            XFp = cc.xFp,
            CrossFp = cc.crFp,
            NuCoefficient = cc.cNu,
            FpCoefficient = cc.cFp,
            NuCount = cc.noNu,
            XNu = cc.xNu,
            CrNu = cc.crNu,
            SlitResistance = cc.slitResistance.GetValueOrDefault(),
            ChamberWidth = new Measurements.Length(Measurements.LengthType.Meter, cc.chamWidth.GetValueOrDefault())
        };
    }

    private double fpCoefficient;

    private double[] crossFp;

    private double[] xFp;

    private int fpCount;

    private double nuCoefficient;

    private double[] crNu;

    private double[] xNu;

    private int nuCount;

    private Measurements.Area chamberArea;

    private Measurements.Length baseLength;

    private double slitResistance;

    private Measurements.Length chamberWidth;

    private ChannelModel.ChannelCalc[] forwardCalcs;

    private ChannelModel.ChannelCalc[] reverseCalcs;

    /// <summary>
    /// One row of a cumulative table: the breakpoint Position, the Coefficient accumulated down to
    /// it, and the Gradient of the interval just below it (0 for the lowest row).
    /// </summary>
    internal struct ChannelCalc
    {
        public double Gradient
        {
            get
            {
                return this.gradient;
            }
            set
            {
                this.gradient = value;
            }
        }

        public double Coefficient
        {
            get
            {
                return this.coefficient;
            }
            set
            {
                this.coefficient = value;
            }
        }

        public double Position
        {
            get
            {
                return this.position;
            }
            set
            {
                this.position = value;
            }
        }

        private double gradient;

        private double coefficient;

        private double position;
    }
}

/// <summary>
/// Answers is created once in the constructor and its setter is private, so callers add to or
/// remove from the same list rather than swapping it.
/// </summary>
internal sealed class ResultSet : Calculation
{
    public List<Answer> Answers
    {
        get
        {
            return this.answers;
        }
        private set
        {
            this.answers = value;
        }
    }

    public ResultSet()
    {
        this.Answers = new List<Answer>();
    }

    private List<Answer> answers;
}

internal sealed class Answer
{
    /// <summary>
    /// Starts with empty input, exchanger and calculation objects and an unset answer type, so its
    /// properties are non-null until a caller assigns null.
    /// </summary>
    internal Answer()
    {
        this.Input = new HeatExchangerModel();
        this.Output = new HeatExchanger();
        this.Config = new Calculation();
        this.Type = AnswerType.NoSet;
    }

    public HeatExchangerModel Input
    {
        get
        {
            return this.input;
        }
        set
        {
            this.input = value;
        }
    }

    public HeatExchanger Output
    {
        get
        {
            return this.output;
        }
        set
        {
            this.output = value;
        }
    }

    public Calculation Config
    {
        get
        {
            return this.config;
        }
        set
        {
            this.config = value;
        }
    }

    public AnswerType Type
    {
        get
        {
            return this.type;
        }
        set
        {
            this.type = value;
        }
    }

    /// <summary>
    /// Input and Output are cloned, but Config is shared with the original, so changes to the
    /// clone's Config object show up in both.
    /// </summary>
    internal Answer Clone()
    {
        return new Answer
        {
            Input = this.Input.Clone(),
            Output = this.Output.Clone(),
            Config = this.Config,
            Type = this.Type
        };
    }

    private HeatExchangerModel input;

    private HeatExchanger output;

    private Calculation config;

    private AnswerType type;
}
