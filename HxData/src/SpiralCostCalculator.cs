/*
 * Runs an exchanger cost calculation and turns any failure into entries in the returned
 * MessageCollection, using the inherited CalculationBase workflow, where DoWork hands the input to
 * Calculate. ReportFailure and IsTransientFailure sort failures into those that are only recorded
 * and those that still propagate. The static helpers read plate limits, shell cover plates and
 * lookup lists from a Model and need no instance. Static fields such as currentModel,
 * selectedFrame and ElapsedSeconds are shared by every instance and thread in the process.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Common;
using HxData;
using HxData.Model;
using Measurements;
using System.Threading.Tasks;
using System.Collections.Concurrent;

public partial class SpiralCostCalculator : CalculationBase<ExchangerModel, MessageCollection>
{
    #region Class Properties

    internal const int DefaultBatchSize = 5;

    /// <summary>
    /// Determine the number of CPUs and set the MaxDegreeOfParallellism accordingly
    /// </summary>
    private static int degreeOfParallelism = System.Environment.ProcessorCount == 1 ? -1 : Environment.ProcessorCount - 1;

    public static double ElapsedSeconds = 0;


    /// <summary>
    /// Selected Model
    /// </summary>
    private static Model currentModel;

    /// <summary>
    /// Static, so setting it on one calculator changes the model seen by all of them.
    /// </summary>
    public static Model selectedModel
    {
        get { return currentModel; }
        set { currentModel = value; }
    }

    public static FrameAssy selectedFrame = null;

    private static bool parallelEnabled;

    internal const String NtuUpperLimitKey = "NtuUpperLimit";
    internal const String NtuUpperLimitIsErrorKey = "NtuUpperLimitIsError";
    /// <summary>
    /// Written as 5.0/9 so the division is done in floating point; integer 5/9 would give 0. For
    /// example (212 - 32) * 5.0/9 = 100.
    /// </summary>
    internal const double FahrenheitToCelsiusFactor = 5.0/9;

    private IHxModelSource context;
    private ParallelOptions parallelOptions;
    public SpiralCostCalculator(IHxModelSource ik)
    {
        context = ik;

        // The options carry the instance's cancelToken, so parallel loops that use them stop when
        // the calculation is cancelled.
        parallelOptions = new ParallelOptions();
        parallelOptions.CancellationToken = this.cancelToken;            
        // On a single-CPU machine degreeOfParallelism is -1, so no limit is set and the
        // ParallelOptions default of -1 (no limit) remains.
        if (degreeOfParallelism > 0)
        {
            parallelOptions.MaxDegreeOfParallelism = degreeOfParallelism;
        }
    }

 
    #endregion

   

    #region Mapping Lists
    /// <summary>
    /// Pairs each choice kind with the code resolved through HxDataHelper.GetCode, giving a new
    /// list on every call.
    /// </summary>
    public static List<SpiralCostCalculator.LookupItem> BuildNozzleEntries()
    {
        List<LookupItem> inspCodeMapping = new List<LookupItem>();
        inspCodeMapping.Add(new LookupItem(ChoiceKind.SupplierFurniished, HxDataHelper.GetCode(Codes.ZZZZZ)));
        inspCodeMapping.Add(new LookupItem(ChoiceKind.SingleMultiPiece, HxDataHelper.GetCode(Codes.COVPL)));
        return inspCodeMapping;
    }

    public static List<SpiralCostCalculator.CodeEntry> BuildCodeEntries()
    {
        List<CodeEntry> codeEntries = new List<CodeEntry>();
        // One entry for each kind from Code1 to Code15, added in order.
        codeEntries.Add(new CodeEntry(CodeKind.Code1, ""));
        codeEntries.Add(new CodeEntry(CodeKind.Code2, ""));
        codeEntries.Add(new CodeEntry(CodeKind.Code3, ""));
        codeEntries.Add(new CodeEntry(CodeKind.Code4, ""));
        codeEntries.Add(new CodeEntry(CodeKind.Code5, ""));
        codeEntries.Add(new CodeEntry(CodeKind.Code6, ""));
        codeEntries.Add(new CodeEntry(CodeKind.Code7, ""));
        codeEntries.Add(new CodeEntry(CodeKind.Code8, ""));
        codeEntries.Add(new CodeEntry(CodeKind.Code9, ""));
        codeEntries.Add(new CodeEntry(CodeKind.Code10, ""));
        codeEntries.Add(new CodeEntry(CodeKind.Code11, ""));
        codeEntries.Add(new CodeEntry(CodeKind.Code12, ""));
        codeEntries.Add(new CodeEntry(CodeKind.Code13, ""));
        codeEntries.Add(new CodeEntry(CodeKind.Code14, ""));
        codeEntries.Add(new CodeEntry(CodeKind.Code15, ""));
        return codeEntries;
    }
    #endregion

    #region Static Inspection Function
    /// <summary>
    /// Picks the frame that matches all four keys, preferring the highest ShellID, and takes the
    /// largest MaximumPlate of its active assemblies. The result is capped by
    /// modelControl.maxNoPlates and falls back to 600. Examples: frame gives 700 and the cap is
    /// 500, so the result is 500; no matching frame and a null modelControl gives 600; frame gives
    /// 300 with a cap of 0, so it is clamped to 0 and then becomes 600.
    /// </summary>
    internal static int GetMaxNoOfPlates(Model model, ModelControl modelControl,TighteningDimension tighteningDimension, ProductionLocation productionLocation, EngineeringStandard engineeringStandard)
    {
        int maxNoOfPlates = 0;

        if (model.ModelFrames.Count > 0)
        {
            // The null check applies only when the model has frames; with no frames, a null
            // tighteningDimension is accepted.
            if (tighteningDimension == null)
                throw new ArgumentNullException(I18N.I18N.GetMessage("adjacent_shell.cs", 127ul));

            Frame frame = model.ModelFrames.Where(m => m.tighteningDimension == tighteningDimension 
            && m.modelControl == modelControl && m.productionLocation == productionLocation && m.engineeringStandard == engineeringStandard)
                .OrderByDescending(m => m.Shell.ShellID)
                .Select(m => m.Frame)
                .FirstOrDefault();
            if (frame != null)
            {
                maxNoOfPlates = frame.FrameAssies.Where(p => p.UseThisRecord).Select(p => p.MaximumPlate).Max();
            }

        }

        if (maxNoOfPlates == 0 && modelControl != null)
            maxNoOfPlates = modelControl.maxNoPlates;

        int maxNoPlates = modelControl != null ? modelControl.maxNoPlates : maxNoOfPlates;
        if (maxNoOfPlates > maxNoPlates)
            maxNoOfPlates = maxNoPlates;
        
        if (maxNoOfPlates == 0)
            maxNoOfPlates = 600;
        
    

        return maxNoOfPlates;
    }

    /// <summary>
    /// Returns the first active record that matches the location and both material codes, or null
    /// when none matches.
    /// </summary>
    public static ShellCoverPlate GetShellCoverPlate(Model modelId, ProductionLocation productionLocation, MetalMatlCode shellMatlCode, MetalMatlCode coverPlateMatlCode)
    {
        return modelId.ShellCoverPlates.Where(p => p.UseThisRecord
            && p.productionLocation == productionLocation
            && p.ShellMatlCode == shellMatlCode
            && p.CoverPlateMatlCode == coverPlateMatlCode)
            .FirstOrDefault();
    }
    #endregion

    #region Implementation
    /// <summary>
    /// If Calculate throws, the assignment never happens, so ReportFailure writes into the fresh,
    /// empty collection and not into any partial result.
    /// </summary>
    protected override MessageCollection DoWork(ExchangerModel input)
    {
        MessageCollection theResult = new MessageCollection();
        try
        {

            theResult = Calculate(input, false);
        }
        catch (Exception e)
        {
            ReportFailure(e, theResult);
        }
        return theResult;
    }
    

    /// <summary>
    /// Always returns true. For an AggregateException, Handle rethrows a new AggregateException
    /// holding the inner exceptions that IsTransientFailure rejects, so those still escape DoWork.
    /// Cancellation adds nothing, known application errors add their message, and any other
    /// exception is sent to ErrorReporter.
    /// </summary>
    private static bool ReportFailure(Exception e, MessageCollection result)
    {
        if (e is AggregateException)
        {
            AggregateException aggrException = e as AggregateException;
            (aggrException).Flatten().Handle(IsTransientFailure);
        }
        else if (e is OperationCanceledException)
        {
            // Stop workflow but take no further action.
        }
        else if (e is BaseAppException || e is ProcessException)
        {
            result.Add(new OutputMessageEntry[] { new OutputMessageEntry(e.Message) });
            // Nothing to do, control passes normally to caller.
        }
        else
        {
            ErrorReporter.ReportExceptionWithSubject(e, I18N.I18N.GetMessage("adjacent_shell.cs", 348ul));
            result.Add(new OutputMessageEntry[] { new OutputMessageEntry("") });
            return true;
        }

        return true;
    }

    /// <summary>
    /// A nested aggregate counts as transient only if every inner exception does; an aggregate with
    /// no inner exceptions counts as transient, because All over an empty list is true. For
    /// BaseAppException, four severities count as transient: NTU upper limit, XL plates, sizing
    /// warning and OSP error.
    /// </summary>
    private static bool IsTransientFailure(Exception e)
    {
        if (e is AggregateException)
        {
            AggregateException aggrException = e as AggregateException;
            var aggrList = new List<bool>();
            foreach (Exception aExc in aggrException.InnerExceptions)
            {
                aggrList.Add(IsTransientFailure(aExc));
            }
            return aggrList.All(v => v);
        }
        else if (e is BaseAppException)
        {
            if (((BaseAppException)e).Severity == ErrorSeverity.NTU_UPPERLIMIT_EXCEEDS)
            {
                return true;
            }
            if (((BaseAppException)e).Severity == ErrorSeverity.XL_PLATES)
            {
                return true;
            }
            if (((BaseAppException)e).Severity == ErrorSeverity.SIZING_WARNING)
            {
                return true;
            }
            return (((BaseAppException)e).Severity == ErrorSeverity.OSP_ERROR);
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Unlike IsTransientFailure, a single cancelled inner exception makes the whole aggregate
    /// count as a cancellation, whether it is a user-cancelled BaseAppException or an
    /// OperationCanceledException.
    /// </summary>
    private static bool IsCancellationFailure(Exception e)
    {
        if (e is AggregateException)
        {
            AggregateException aggrException = e as AggregateException;
            foreach (Exception aExc in aggrException.InnerExceptions)
            {
                if (IsCancellationFailure(aExc))
                {
                    return true;
                }
            }
            return false;
        }
        else if (e is BaseAppException)
        {
            return ((BaseAppException)e).Severity == ErrorSeverity.USER_CANCELLED;
        }
        else if (e is OperationCanceledException)
        {
            return true;
        }
        else
        {
            return false;
        }
    }


    #endregion
}
