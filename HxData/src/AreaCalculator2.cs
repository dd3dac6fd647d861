/*
 * Computes a CalculationResult3 from an ExchangerSpecification through the DoWork override, which
 * calls CalculateAreas and turns any exception into validation messages on the result instead of
 * letting it escape. Static helpers build fixed lists of summary and detail entries, find the
 * plate limit for a model's frames and the shell cover plate for a material pair, and sort
 * exceptions into retryable or cancellation. A static constructor sets the parallelism limit once
 * per process, and each instance copies that limit and the cancellation token into its
 * ParallelOptions. The selected model, selected frame and cached factor are static, so every
 * instance shares them.
 */
using HxData.Model;
using Measurements;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

public partial class AreaCalculator2 : CalculatorBase<ExchangerSpecification, CalculationResult3>
{
    public static double CachedFactor = 0.0;

    internal const int DefaultParallelDegree = 5;
    internal const string NtuUpperLimitKey = "NtuUpperLimit";
    internal const string NtuUpperLimitIsErrorKey = "NtuUpperLimitIsError";

    private DataContext dataContext;

    public static FrameAssy selectedFrame;

    private ParallelOptions parallelOptions;

    /// <summary>
    /// Maximum degree of parallelism for the parallel loops.
    /// -1 leaves it unlimited; otherwise one less than the processor count.
    /// </summary>
    private static int maxDegreeOfParallelism;

    /// <summary>
    /// Both operands are cast to double so the division is not integer division, which would give
    /// 0; the value is about 0.5556.
    /// </summary>
    internal const double DefaultNtuRatio = (double)50 / (double)90;

    private static HxData.Model.Model model;

    /// <summary>
    /// Keeps one processor out of the parallel loops: with 8 processors the limit is 7, and with 1
    /// processor it stays at -1.
    /// </summary>
    static AreaCalculator2()
    {
        maxDegreeOfParallelism = -1;
        if (Environment.ProcessorCount > 1)
        {
            maxDegreeOfParallelism = Environment.ProcessorCount - 1;
        }
    }

    public AreaCalculator2(DataContext dataContext)
    {
        this.dataContext = dataContext;
        parallelOptions = new ParallelOptions();
        // Loops that run with these options stop when this token is cancelled.
        parallelOptions.CancellationToken = cancelToken;

        // At -1 the options keep their default, so the loops have no fixed limit.
        if (maxDegreeOfParallelism > 0)
        {
            parallelOptions.MaxDegreeOfParallelism = maxDegreeOfParallelism;
        }
    }

    /// <summary>
    /// Reads and writes the static model field, so a value set here is seen by every instance.
    /// </summary>
    public static HxData.Model.Model selectedModel
    {
        get { return model; }
        set { model = value; }
    }

    /// <summary>
    /// Builds a new list on each call, with one entry each for the primary and secondary kinds and
    /// text taken from the string table by numeric id.
    /// </summary>
    public static List<ConfigurationHolder> GetSummaryItems()
    {
        List<ConfigurationHolder> items = new List<ConfigurationHolder>();
        items.Add(new ConfigurationHolder(EntryKind.Primary, StringTable.GetText2(86726)));
        items.Add(new ConfigurationHolder(EntryKind.Secondary, StringTable.GetText2(86739)));
        return items;
    }

    /// <summary>
    /// Returns a new list of fifteen detail entries, Size1 through Size15 in that order, each with
    /// its text from the string table.
    /// </summary>
    public static List<DetailItem> GetDetailItems()
    {
        List<DetailItem> items = new List<DetailItem>();
        items.Add(new DetailItem(DetailKind.Size1, StringTable.GetText2(4018)));
        items.Add(new DetailItem(DetailKind.Size2, StringTable.GetText2(86747)));
        items.Add(new DetailItem(DetailKind.Size3, StringTable.GetText2(4010)));
        items.Add(new DetailItem(DetailKind.Size4, StringTable.GetText2(4002)));
        items.Add(new DetailItem(DetailKind.Size5, StringTable.GetText2(3994)));
        items.Add(new DetailItem(DetailKind.Size6, StringTable.GetText2(86751)));
        items.Add(new DetailItem(DetailKind.Size7, StringTable.GetText2(86753)));
        items.Add(new DetailItem(DetailKind.Size8, StringTable.GetText2(46204)));
        items.Add(new DetailItem(DetailKind.Size9, StringTable.GetText2(21649)));
        items.Add(new DetailItem(DetailKind.Size10, StringTable.GetText2(54936)));
        items.Add(new DetailItem(DetailKind.Size11, StringTable.GetText2(54939)));
        items.Add(new DetailItem(DetailKind.Size12, StringTable.GetText2(54942)));
        items.Add(new DetailItem(DetailKind.Size13, StringTable.GetText2(81807)));
        items.Add(new DetailItem(DetailKind.Size14, StringTable.GetText2(81810)));
        items.Add(new DetailItem(DetailKind.Size15, StringTable.GetText2(86755)));
        return items;
    }

    /// <summary>
    /// Picks the longest of the model's frames whose length is at least the tightening dimension's
    /// minimum A dimension. It returns the largest plate count among that frame's assemblies that
    /// match the tightening dimension, production location and engineering standard. If that count
    /// is zero, it uses modelControl.maxNoPlates, and if that is still zero it returns 600.
    /// </summary>
    internal static int GetMaxNoOfPlates(HxData.Model.Model model, HxData.Model.ModelControl modelControl, HxData.Model.TighteningDimension tighteningDimension, HxData.Model.ProductionLocation productionLocation, HxData.Model.EngineeringStandard engineeringStandard)
    {
        int maxNoPlates = 0;

        if (model.ModelFrames.Count > 0){
            // The null check runs only when the model has frames, because a model with no frames
            // never reads the tightening dimension.
            if (tighteningDimension == null)
            {
                throw new ArgumentNullException("tighteningDimension");
            }

            var query = from m in model.ModelFrames where m.Frame.Length >= tighteningDimension.ADimensionMin orderby m.Frame.Length descending select m.Frame;

            Frame frame = query.AsEnumerable().Select(m => m).FirstOrDefault();

            if (frame != null)
            {
                maxNoPlates = frame.FrameAssies.Where(f => f.TighteningDimension == tighteningDimension && f.HasProductionLocation(productionLocation) && f.EngineeringStandard == engineeringStandard).Select(f => f.GetMaxNoOfPlates(modelControl, tighteningDimension, productionLocation)).Max();
            }
        }
        if ((maxNoPlates == 0) && (modelControl != null))
        {
            maxNoPlates = modelControl.maxNoPlates;
        }


        if (maxNoPlates == 0)
        {
            maxNoPlates = 600;
        }
        return maxNoPlates;
    }

    /// <summary>
    /// Returns the first shell cover plate that matches the production location and both material
    /// codes, or null when none matches.
    /// </summary>
    public static ShellCoverPlate GetShellCoverPlate(HxData.Model.Model modelId, HxData.Model.ProductionLocation productionLocation, HxData.Model.MetalMatlCode shellMatlCode, HxData.Model.MetalMatlCode coverPlateMatlCode)
    {
        return (from s in modelId.ShellCoverPlates
                where s.HasProductionLocation(productionLocation) && s.ShellMatlCode == shellMatlCode && s.CoverPlateMatlCode == coverPlateMatlCode
                select s).FirstOrDefault();
    }

    protected override CalculationResult3 DoWork(ExchangerSpecification input)
    {
        // When CalculateAreas throws, this empty result is what gets returned, carrying only the
        // messages that HandleFailure adds.
        var output = new CalculationResult3();
        try
        {
            output = CalculateAreas(input);
        }
        catch (Exception ex)
        {
            HandleFailure(ex, output);
        }

        return output;
    }

    /// <summary>
    /// Always returns true, so when it is used as the Handle callback every inner exception counts
    /// as handled and nothing is rethrown.
    /// </summary>
    private static bool HandleFailure(Exception ex, CalculationResult3 output)
    {
        AggregateException aggEx = ex as AggregateException;
        if (aggEx != null)
        {
            // Flattening removes nested aggregates, and each inner exception then goes through the
            // same rules.
            aggEx.Flatten().Handle(e => HandleFailure(e, output));
        }
        else
        {
            // A cancellation adds no message, so a cancelled run returns a result with no messages
            // at all.
            if (!(ex is OperationCanceledException))
            {
                if (ex is CalculationException2 || ex is ModelException)
                {
                    output.AddMessage(new ValidationMessage(ex.Message));
                }
                else
                {
                    // Unexpected exceptions are reported, and only a generic text reaches the user
                    // instead of the exception message.
                    ErrorReporter.Report(ex, "IE30.DoWork");
                    output.AddMessage(new ValidationMessage("Unexpected Error: "));
                }
            }
        }
        return true;
    }




    /// <summary>
    /// A CalculationException2 is retryable when its code is ModelErr, InputErr, Exception or
    /// OptErr, and any other exception type is not.
    /// </summary>
    private static bool IsRetryableException(Exception ex)
    {
        if (ex is CalculationException2)
        {
            if ((ex as CalculationException2).Code == ErrorCode.ModelErr || (ex as CalculationException2).Code == ErrorCode.InputErr || (ex as CalculationException2).Code == ErrorCode.Exception)
            {
                return true;
            }
            else if ((ex as CalculationException2).Code == ErrorCode.OptErr)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else if (ex is AggregateException)
        {
            var aggEx = ex as AggregateException;
            List<bool> z = new List<bool>();
            foreach (var e in aggEx.InnerExceptions)
            {
                z.Add(IsRetryableException(e));
            }

            // An aggregate is retryable only if every inner exception is: for inner codes InputErr
            // and OptErr the result is true, and adding one OperationCanceledException makes it
            // false. An aggregate with no inner exceptions gives true.
            return z.All(n => n);
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Searches nested aggregates and returns true as soon as any inner exception is an
    /// OperationCanceledException or a CalculationException2 with code InterupptErr.
    /// </summary>
    private static bool IsCancellationException(Exception ex)
    {
        if (ex is AggregateException)
        {
            var aggEx = ex as AggregateException;
            foreach (var e in aggEx.InnerExceptions)
            {
                if (IsCancellationException(e))
                {
                    return true;
                }
            }

            return false;
        }
        else if (ex is CalculationException2)
        {
            return (ex as CalculationException2).Code == ErrorCode.InterupptErr;
        }
        else if (ex is OperationCanceledException)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
}
