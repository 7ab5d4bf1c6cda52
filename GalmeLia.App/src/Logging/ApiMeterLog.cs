/*
 * Every ten minutes, writes a formatted snapshot of the API statistics to the "ApiMeter" logger on
 * a background loop. Start may be called any number of times, and only the first call launches the
 * loop.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using NLog;
using GalmeLia.Net.Diagnostics;

namespace GalmeLia.App.Logging;

public static class ApiMeterLog
{
    private static readonly Logger Log = LogManager.GetLogger("ApiMeter");
    private static readonly TimeSpan Interval = TimeSpan.FromMinutes(10);

    private static int _started;

    public static void Start()
    {
        // The atomic exchange makes check-and-set one step, so concurrent callers cannot start two
        // loops.
        if (Interlocked.Exchange(ref _started, 1) == 1)
            return;

        _ = Task.Run(LoopAsync);
    }

    private static async Task LoopAsync()
    {
        using var timer = new PeriodicTimer(Interval);

        while (await timer.WaitForNextTickAsync())
        {
            try
            {
                // A failure while formatting one report is logged, and the loop carries on to the
                // next tick.
                Log.Info("[AML][LoopAsync] " + ApiMeterReport.Format(ApiMeter.Snapshot()));
            }
            catch (Exception ex)
            {
                Log.Error(ex, "[AML][LoopAsync] Failed to write the API statistics report");
            }
        }
    }
}
