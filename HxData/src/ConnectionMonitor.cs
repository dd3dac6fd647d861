using System;
using System.ServiceModel;
using System.Threading;
using IxdeTec.HxSizingProgramIOService;

/// <summary>
/// Checks once a minute whether the program service can be reached and
/// passes the result to the registered callback.
/// </summary>
public sealed class ConnectionMonitor
{
    /// <summary>
    /// Static, so every monitor reports to the callback registered last.
    /// </summary>
    private static ActionCallback statusCallback;

    public ConnectionMonitor(ActionCallback callback)
    {
        StartMonitoring(callback);
    }

    /// <summary>
    /// Each call starts another timer. The first check is queued at once so the status is not a
    /// minute late.
    /// </summary>
    public static void StartMonitoring(ActionCallback callback)
    {
        statusCallback = callback;

        ThreadPool.QueueUserWorkItem(OnWorkItem);

        // Elapsed runs on thread-pool threads, so the callback must marshal to the UI itself.
        System.Timers.Timer timer = new System.Timers.Timer(60000d);
        timer.Elapsed += new System.Timers.ElapsedEventHandler(OnTimerElapsed);
        timer.Start();
    }

    private static void OnTimerElapsed(object sender, System.Timers.ElapsedEventArgs e)
    {
        CheckConnection();
    }

    private static void NotifyCallback(bool connected)
    {
        statusCallback(connected);
    }

    private static void CheckConnection()
    {
        bool connected = TestConnection(false);
        NotifyCallback(connected);
    }

    private static EndpointAddress BuildEndpointAddress(bool useRegional)
    {
        string address = MainForm2.ResolveEndpoint(useRegional);
        string serviceName = StringTable.GetText2(12733);

        address = string.Format(StringTable.GetText2(12755), address, serviceName);

        return new EndpointAddress(address);
    }

    /// <summary>
    /// On any exception the default endpoint is retried once on the regional one; the regional call
    /// recurses no further. A plain false answer gets no retry.
    /// </summary>
    private static bool TestConnection(bool useRegional)
    {
        bool connected = false;

        // The address is built and the client closed inside the try, so a failure there (an
        // address that isn't a URI, a channel faulted by the call) takes the same fallback as the
        // call itself instead of escaping on the pool thread.
        try
        {
            using (HxSizingProgramIOClient client = new HxSizingProgramIOClient(
                WcfBindingFactory.CreateHttpBinding(AppSettings2.UseSecureBinding), BuildEndpointAddress(useRegional)))
            {
                if (client.CheckConnection())
                {
                    connected = true;
                }
            }
        }
        catch (Exception)
        {
            if (!useRegional)
            {
                connected = TestConnection(true);
            }
            else
            {
                connected = false;
            }
        }

        // The endpoint choice is stored only after a successful probe.
        if (connected && MainForm2.UseRegionalEndpoint != useRegional)
        {
            MainForm2.UseRegionalEndpoint = useRegional;
        }

        return connected;
    }

    public void Refresh()
    {
    }

    private static void OnWorkItem(object state)
    {
        CheckConnection();
    }

    private delegate bool ConnectionProbe();
}
