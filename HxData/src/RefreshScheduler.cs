using System;

/// <summary>
///Raises StatusChanged once a minute while the timer is running
/// </summary>
public class RefreshScheduler
{
    #region Members

    /// <summary>
    /// One minute, so the interval is 60000 ms.
    /// </summary>
    private static readonly TimeSpan hideTime = TimeSpan.FromMinutes(1);
    /// <summary>
    /// A single static timer, so every caller starts and stops the same instance.
    /// </summary>
    private static readonly System.Timers.Timer timer = new System.Timers.Timer();

    #endregion
    #region Constructors

    /// <summary>
    /// Init
    /// </summary>
    static RefreshScheduler()
    {
        timer.Interval = RefreshScheduler.hideTime.TotalMilliseconds;
        timer.Elapsed += new System.Timers.ElapsedEventHandler(Timer_Elapsed);
    }

    #endregion
    #region Properties

    public static event EventHandler StatusChanged;

    #endregion
    #region Methods

    #region Public - Static

    /// <summary>
    ///Activates timer
    /// </summary>
    public static void StartTimer()
    {
        RefreshScheduler.timer.Start();
    }

    #endregion
    #region Events

    /// <summary>
    /// Raises StatusChanged
    /// </summary>
    private static void Timer_Elapsed(object sender, EventArgs e)
    {
        // Elapsed runs on a thread-pool thread, so handlers that touch controls must marshal to
        // the UI thread.
        if (StatusChanged != null)
        {
            // Sender is always null because the event is static.
            StatusChanged(null, EventArgs.Empty);
        }
    }

    /// <summary>
    ///Turns Timer off
    /// </summary>
    public static void StopTimer()
    {
        RefreshScheduler.timer.Stop();
    }

    #endregion

    #endregion
}
