/*
 * Tracks calculation progress as a fraction of a grid of sets by passes and notifies listeners on
 * each position update. SetGridSize supplies the divisor that SetPosition uses to compute the
 * fraction before it fires Changed asynchronously. Setting IsComplete makes the reported progress
 * 1.
 */
using System;
using Measurements;
using MelnoNia.Tuning;
using Common;

// This stores the current progress of a calculation.
public class ProgressTracker
{
    double PercentageComplete;   // the percentage of completion
    int TotalPasses;             // the number of passes in each set
    int CurrentPass;             // the number of sets
    bool mProgressShow = false;
    public event EventHandler Changed;

    internal void SetGridSize(int ASet, int totalPasses)
    {
        TotalPasses = totalPasses;
        CurrentPass = ASet;
    }

    internal void SetPosition(int currentPass, int amountDone)
    {
        // CurrentPass holds the set count from SetGridSize; e.g. 4 sets of 10 passes, with
        // currentPass 2 and amountDone 5, give 15 / 40 = 0.375.
        int totalPasses = CurrentPass * TotalPasses;
        int totalAmountDone = (currentPass - 1) * TotalPasses + amountDone;
        PercentageComplete = (double)totalAmountDone / totalPasses;
        ProgressUpdated();
    }

    public bool IsComplete
    {
        get
        {
            return mProgressShow;
        }
        set
        {
            mProgressShow = value;
        }
    }
    public double GetProgress()
    {
        // Once IsComplete is set, the stored percentage is ignored and 1.0 is reported.
        if (IsComplete)
        {
            return 1.00;
        }
        else
        {
            return PercentageComplete;
        }
    }

    void ProgressUpdated()
    {
        EventHandler temp = Changed;
        if (temp != null) // If somebody is listening
        {
            // Fire event asynchronously
            foreach (EventHandler handler in temp.GetInvocationList())
            {
                // Each handler gets its own asynchronous call and is passed as the state, so
                // SendComplete can call EndInvoke on that same delegate.
                handler.BeginInvoke(this, EventArgs.Empty, new AsyncCallback(SendComplete), handler);
            }
        }
    }

    private string PercentCompleteString
    {
        get
        {
            int lIntCharCount = 0;
            double PerCom = GetProgress();
            return PerCom.ToString(MiscString.StringOfCharacter(lIntCharCount));
        }
    }

    public override string ToString() => PercentCompleteString;

    static void SendComplete(IAsyncResult cookie)
    {
        (cookie.AsyncState as EventHandler).EndInvoke(cookie);
    }
}
