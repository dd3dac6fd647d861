/*
 * Reports whether a remote sizing-program service is reachable to a callback. One check runs at
 * once on the thread pool, and further checks run every 60 seconds from a timer. Each check tries
 * the normal endpoint and then the staging endpoint, and switches MainWindow's staging mode to
 * whichever one answered.
 */
using System;
using System.Timers;
using System.Threading;
using System.ServiceModel;
using IxdeTec.HxSizingProgramIOService;

public sealed class PollingService
{
    #region Nested Classes
    delegate bool ConnectionCheck();
    #endregion

    /// <summary>
    /// Static, so every instance and timer reports to the callback passed to the latest
    /// StartPolling.
    /// </summary>
    private static PollTarget target;

    public PollingService(PollTarget target)
    {
        StartPolling(target);
    }

    public static void StartPolling(PollTarget pollTarget)
    {
        target = pollTarget;
        ThreadPool.QueueUserWorkItem(PollCallback);

        // Each call starts another timer, and earlier timers are not stopped here.
        System.Timers.Timer timer = new System.Timers.Timer(60000d);
        timer.Elapsed += OnTimerElapsed;
        timer.Start();
    }

    private static void OnTimerElapsed(object sender, ElapsedEventArgs e)
    {
        Poll();
    }

    private static void Notify(bool connected)
    {
        target(connected);
    }

    private static void Poll()
    {
        bool connected = CheckConnection(false);
        Notify(connected);
    }

    private static EndpointAddress GetServiceAddress(bool staging)
    {
        string address = MainWindow.ResolveEndpointAddress(staging);
        string service = "HxSizingProgramIOService.svc";
        address = string.Format("{0}/{1}", address, service);
        return new EndpointAddress(address);
    }

    private static bool CheckConnection(bool staging)
    {
        bool connected = false;
        try
        {
            // Closing a client whose call faulted throws too: it takes the same fallback.
            using (HxSizingProgramIOClient client = new HxSizingProgramIOClient(BindingFactory.CreateBinding(AppSettings.UseSecureBinding), GetServiceAddress(staging)))
            {
                if (client.CheckConnection())
                    connected = true;
            }
        }
        catch (Exception)
        {
            // A failed normal check retries once against staging; a failed staging check returns
            // false with no further retry.
            if (!staging)
                connected = CheckConnection(true);
            else
                connected = false;
        }

        // Staging mode changes only on success, so a failed poll leaves it as it was.
        if (connected && MainWindow.IsStagingMode != staging)
            MainWindow.IsStagingMode = staging;

        return connected;
    }

    public void Release()
    {
    }

    private static void PollCallback(object state)
    {
        Poll();
    }
}
