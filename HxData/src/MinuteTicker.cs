/*
 * Raises a process-wide Tick event about once a minute: a shared static timer fires on a
 * thread-pool thread and passes each elapse to every subscriber, with null as sender. Nothing
 * fires until Start is called, and Stop pauses it.
 */
using System;
using System.Threading;

public class MinuteTicker {
    private static EventHandler tick;
    private static System.Timers.Timer timer;
    static MinuteTicker() {
        CachedAssemblyResolver.RegisterResolver();
        timer = new System.Timers.Timer();
        // One minute is 60000 milliseconds, and with AutoReset left at its default the timer
        // repeats at that interval until stopped.
        timer.Interval = System.TimeSpan.FromMinutes(1).TotalMilliseconds;
        timer.Elapsed += new System.Timers.ElapsedEventHandler(timer_Elapsed);
    }
    public static event EventHandler Tick {
        add {
            EventHandler handler2;
            EventHandler handler = MinuteTicker.tick;
            // Retries until no other thread changed the handler list between the read and the
            // compare-exchange, so concurrent subscribers are not lost.
            do {
                handler2 = handler;
                EventHandler handler3 = (EventHandler) Delegate.Combine(handler2, value);
                handler = Interlocked.CompareExchange<EventHandler>(ref MinuteTicker.tick, handler3, handler2);
            }
            while (handler != handler2);
        }
        remove {
            EventHandler handler2;
            EventHandler handler = MinuteTicker.tick;
            do {
                handler2 = handler;
                EventHandler handler3 = (EventHandler) Delegate.Remove(handler2, value);
                handler = Interlocked.CompareExchange<EventHandler>(ref MinuteTicker.tick, handler3, handler2);
            }
            while (handler != handler2);
        }
    }
    public static void Start() {
        timer.Start();
    }
    private static void timer_Elapsed(object sender, EventArgs e) {
        if (tick != null) {
            tick(null, EventArgs.Empty);
        }
    }
    public static void Stop() {
        timer.Stop();
    }
}
