using System;
using System.Threading.Tasks;
using Avalonia.Threading;
using GalmeLia.App.Telemetry;

namespace GalmeLia.App.Diagnostics;

/// <summary>
/// Catches what nothing else caught: unhandled exceptions of any thread, unobserved task
/// exceptions and exceptions escaping the UI dispatcher. Each is logged (and so reaches the
/// exception feed) and, once a telemetry is attached, reported.
/// </summary>
public static class CrashGuard
{
    private static ITelemetry? _telemetry;
    private static bool _installed;
    private static bool _watching;

    /// <summary>Hooks the process-wide handlers; runs before Avalonia starts.</summary>
    public static void Install()
    {
        if (_installed)
            return;
        _installed = true;

        AppDomain.CurrentDomain.UnhandledException += (_, e) =>
        {
            if (e.ExceptionObject is Exception exception)
                Record(exception, "AppDomain");
            // The process ends after this event; queued telemetry is kept for the next start.
            _telemetry?.Persist();
        };

        TaskScheduler.UnobservedTaskException += (_, e) =>
        {
            Record(e.Exception, "Task");
            e.SetObserved();
        };
    }

    /// <summary>Hooks the UI dispatcher, so an exception in a handler does not end the program.</summary>
    public static void WatchDispatcher()
    {
        if (_watching)
            return;
        _watching = true;

        Dispatcher.UIThread.UnhandledException += (_, e) =>
        {
            Record(e.Exception, "Dispatcher");
            e.Handled = true;
        };
    }

    /// <summary>From now on every caught exception is also reported to the telemetry.</summary>
    public static void Attach(ITelemetry telemetry) => _telemetry = telemetry;

    private static void Record(Exception exception, string origin)
    {
        try
        {
            Program.Logger.Error(exception, $"[CRG][{origin}] Unhandled exception.");
            _telemetry?.Report(exception, origin);
        }
        catch
        {
            // The guard itself must never throw.
        }
    }
}
