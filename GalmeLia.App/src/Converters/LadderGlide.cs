using System;
using System.Collections.Generic;
using Avalonia.Controls;
using Avalonia.Threading;

namespace GalmeLia.App.Converters;

/// <summary>Eased scrolling for the ladder's own scroll animators — one timer drives every eased scroll, each
/// ladder's animators being single-threaded on the UI dispatcher.</summary>
public static class LadderGlide
{
    private const double DurationMs = 220;
    private const int FrameMs = 16;

    /// <summary>
    /// Keyed by scroller, so a new Start replaces a running glide from the current offset.
    /// </summary>
    private static readonly Dictionary<ScrollViewer, GlideRun> Runs = new();
    /// <summary>
    /// Finished scrollers are collected here because the dictionary cannot change while it is
    /// enumerated.
    /// </summary>
    private static readonly List<ScrollViewer> Done = new();

    private static readonly DispatcherTimer Timer = Build();

    public static void Start(ScrollViewer scroll, double to)
    {
        Runs[scroll] = new GlideRun(scroll.Offset.Y, to);
        if (!Timer.IsEnabled)
            Timer.Start();
    }

    /// <summary>An eased slide in flight for this scroller — the ladder's viewport scroll watches this so it
    /// knows the offset already belongs to the animator, rather than chasing the Viewport.Y being driven.</summary>
    public static bool IsSliding(ScrollViewer scroll) => Runs.ContainsKey(scroll);

    private static DispatcherTimer Build()
    {
        var timer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(FrameMs) };
        timer.Tick += (_, _) => Tick();
        return timer;
    }

    private static void Tick()
    {
        foreach (var (scroll, run) in Runs)
        {
            // An unloaded scroller drops its run without touching its offset.
            if (!scroll.IsLoaded)
            {
                Done.Add(scroll);
                continue;
            }

            var t = Math.Clamp(run.Clock.Elapsed.TotalMilliseconds / DurationMs, 0, 1);
            // Cubic ease-out: at t 0.5 the scroll has covered 87.5% of the distance.
            var eased = 1 - Math.Pow(1 - t, 3);
            scroll.Offset = scroll.Offset.WithY(run.From + (run.To - run.From) * eased);
            if (t >= 1)
            {
                // Lands exactly on the target so rounding never leaves it short.
                scroll.Offset = scroll.Offset.WithY(run.To);
                Done.Add(scroll);
            }
        }

        foreach (var scroll in Done)
            Runs.Remove(scroll);
        Done.Clear();

        // The timer only runs while some glide is in flight.
        if (Runs.Count == 0)
            Timer.Stop();
    }
}
