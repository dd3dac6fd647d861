using System;
using System.Threading;
using System.Threading.Tasks;

/// <summary>
/// A calculation that runs on a worker thread: RunAsync starts DoWork with the input, CancelAsync
/// asks it to stop (cancelToken), and Completed reports the result, the error or the cancellation.
/// </summary>
public abstract class CalculationBase<TIn, TOut>
{
    private CancellationTokenSource cancelSource = new CancellationTokenSource();

    public event EventHandler<ResultEventArgs<TIn, TOut>> Completed;

    /// <summary>
    /// Signalled once CancelAsync is called; parallel loops of DoWork run with it.
    /// </summary>
    protected CancellationToken cancelToken
    {
        get { return cancelSource.Token; }
    }

    protected abstract TOut DoWork(TIn input);

    protected bool IsCancellationRequested()
    {
        return cancelSource.IsCancellationRequested;
    }

    /// <summary>
    /// Runs DoWork on the thread pool; Completed is raised on the caller's context (a form's UI
    /// thread, whose handlers touch their controls directly), or on the worker when it has none.
    /// </summary>
    public void RunAsync(TIn input, Guid id)
    {
        SynchronizationContext caller = SynchronizationContext.Current;
        Task.Factory.StartNew(() =>
        {
            ResultEventArgs<TIn, TOut> e = Run(input, id);
            if (caller != null)
                caller.Post(state => OnCompleted(e), null);
            else
                OnCompleted(e);
        }, CancellationToken.None, TaskCreationOptions.LongRunning, TaskScheduler.Default);
    }

    // The platecoil form starts its sizer under this name.
    public void BeginInvoke(TIn input, Guid id)
    {
        RunAsync(input, id);
    }

    public void CancelAsync()
    {
        cancelSource.Cancel();
    }

    /// <summary>
    /// Runs DoWork on the calling thread.
    /// </summary>
    public TOut Calculate(TIn input)
    {
        return DoWork(input);
    }

    private ResultEventArgs<TIn, TOut> Run(TIn input, Guid id)
    {
        try
        {
            TOut result = DoWork(input);
            return new ResultEventArgs<TIn, TOut>(id, input, result, null, cancelSource.IsCancellationRequested);
        }
        catch (OperationCanceledException)
        {
            return new ResultEventArgs<TIn, TOut>(id, input, default(TOut), null, true);
        }
        catch (Exception ex)
        {
            return new ResultEventArgs<TIn, TOut>(id, input, default(TOut), ex, cancelSource.IsCancellationRequested);
        }
    }

    protected virtual void OnCompleted(ResultEventArgs<TIn, TOut> e)
    {
        EventHandler<ResultEventArgs<TIn, TOut>> handler = Completed;
        if (handler != null)
        {
            handler(this, e);
        }
    }
}

/// <summary>
/// A calculation whose parallel parts poll ShouldCancel between steps.
/// </summary>
public abstract class CalculatorBase<TIn, TOut> : CalculationBase<TIn, TOut>
{
    /// <summary>
    /// Raised from the worker with what the run has produced so far and how far it has come.
    /// </summary>
    public event EventHandler<PartialResultEventArgs<TOut>> PartialResult;

    protected bool ShouldCancel()
    {
        return IsCancellationRequested();
    }

    public bool IsCancelled()
    {
        return IsCancellationRequested();
    }

    public void ReportPartialResult(TOut result, int percent)
    {
        EventHandler<PartialResultEventArgs<TOut>> handler = PartialResult;
        if (handler != null)
        {
            handler(this, new PartialResultEventArgs<TOut>(result, percent));
        }
    }
}

/// <summary>
/// What a run has produced so far, and the percentage of its work done.
/// </summary>
public class PartialResultEventArgs<TOut> : EventArgs
{
    public PartialResultEventArgs(TOut result, int percent)
    {
        Result = result;
        Percent = percent;
    }

    public TOut Result { get; private set; }

    public int Percent { get; private set; }
}

/// <summary>
/// The outcome of one run of a calculation.
/// </summary>
public class ResultEventArgs<TIn, TOut> : EventArgs
{
    public ResultEventArgs(Guid id, TIn input, TOut result, Exception error, bool cancelled)
    {
        Id = id;
        Input = input;
        Result = result;
        Error = error;
        Cancelled = cancelled;
    }

    public Guid Id { get; private set; }

    public TIn Input { get; private set; }

    public TOut Result { get; private set; }

    public Exception Error { get; private set; }

    public bool Cancelled { get; private set; }
}
