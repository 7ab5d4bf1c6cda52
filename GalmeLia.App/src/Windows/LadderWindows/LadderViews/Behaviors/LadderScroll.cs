using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Threading;
using Avalonia.VisualTree;

namespace GalmeLia.App.Windows.LadderWindows.LadderViews.Behaviors;

/// <summary>
/// One running glide of a scroll offset along its vertical track: where it started,
/// where it ends and how long it has been running.
/// </summary>
public sealed class GlideRun
{
   public GlideRun(double from, double to)
   {
      From = from;
      To = to;
      Clock = System.Diagnostics.Stopwatch.StartNew();
   }

   public double From { get; }

   public double To { get; }

   public System.Diagnostics.Stopwatch Clock { get; }
}

public static class LadderGlide
{
   private const double DurationMs = 220;
   private const int FrameMs = 16;

   private static readonly Dictionary<ScrollViewer, GlideRun> Runs = new();
   private static readonly List<ScrollViewer> Done = new();

   private static readonly DispatcherTimer Timer = Build();

   /// <summary>
   /// Eases the viewer's vertical offset from where it is now to <paramref name="to"/>.
   /// </summary>
   public static void Start(ScrollViewer scroll, double to)
   {
      // Replaces any glide already running on this viewer; the new one starts from the current
      // offset, so a retarget continues without a jump.
      Runs[scroll] = new GlideRun(scroll.Offset.Y, to);
      if (!Timer.IsEnabled) Timer.Start();
   }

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
         // A viewer that is no longer loaded is dropped without touching its offset.
         if (!scroll.IsLoaded)
         {
            Done.Add(scroll);
            continue;
         }

         var progress = Math.Clamp(run.Clock.Elapsed.TotalMilliseconds / DurationMs, 0, 1);
         var eased = 1 - Math.Pow(1 - progress, 3);
         scroll.Offset = scroll.Offset.WithY(run.From + (run.To - run.From) * eased);
         if (progress >= 1)
         {
            scroll.Offset = scroll.Offset.WithY(run.To);
            Done.Add(scroll);
         }
      }

      // Removal waits until the loop ends, because changing a Dictionary while enumerating it
      // throws.
      foreach (var scroll in Done) Runs.Remove(scroll);
      Done.Clear();
      if (Runs.Count == 0) Timer.Stop();
   }
}

/// <summary>
/// Keeps price rows whole and aligns a named row appropriately.
/// </summary>
public abstract class LadderScroll
{
   private const double RowHeight = 20;

   /// <summary>
   /// Closer than this to the right spot, the ladder is left exactly where it is.
   /// </summary>
   private const double DeadbandRows = 1;

   private const int Attempts = 25;

   public static readonly AttachedProperty<object?> CenterOnProperty =
       AvaloniaProperty.RegisterAttached<ItemsControl, object?>("CenterOn", typeof(LadderScroll));

   private static readonly AttachedProperty<bool> SnappedProperty =
       AvaloniaProperty.RegisterAttached<ScrollViewer, bool>("Snapped", typeof(LadderScroll));

   private static readonly AttachedProperty<ScrollViewer?> ViewerProperty =
       AvaloniaProperty.RegisterAttached<ItemsControl, ScrollViewer?>("Viewer", typeof(LadderScroll));

   static LadderScroll() =>
       CenterOnProperty.Changed.AddClassHandler<ItemsControl>((list, e) =>
           Center(list, e.NewValue, Attempts));

   public static void SetCenterOn(ItemsControl element, object? value) =>
       element.SetValue(CenterOnProperty, value);

   public static object? GetCenterOn(ItemsControl element) =>
       element.GetValue(CenterOnProperty);

   /// <summary>
   /// Every row has the same height, so the target row's position is its index times
   /// the row height; no heights are measured. Retries while the list is not laid out.
   /// </summary>
   private static void Center(ItemsControl list, object? target, int left)
   {
      if (target is null || left <= 0) return;

      Dispatcher.UIThread.Post(() =>
      {
         // A newer CenterOn value supersedes this one, so stale posts stop here.
         if (list.GetValue(CenterOnProperty) != target) return;

         var sc = Viewer(list);

         // Each price stands on one whole line from border to border.
         if (sc is not null) KeepRowsWhole(sc);

         if (sc is null || sc.Viewport.Height <= 0 || sc.Extent.Height <= sc.Viewport.Height)
         {
            // Not laid out yet.
            Center(list, target, left - 1);
            return;
        }

         // If ItemsSource is not an IList, the index stays -1 and this retries until the attempts
         // run out.
         var rows = list.ItemsSource as IList;
         var index = rows?.IndexOf(target) ?? -1;
         if (index < 0)
         {
            Center(list, target, left - 1);
            return;
         }

         // Example: index 10, viewport 210: want = 200 − 105 + 10 = 105, which snaps to 100.
         var want = (index * RowHeight) - (sc.Viewport.Height / 2) + (RowHeight / 2);
         var y = Snap(want, sc.Extent.Height - sc.Viewport.Height);

         // Already close enough: stop here, so nothing eases a few pixels.
         if (Math.Abs(sc.Offset.Y - y) <= RowHeight) return;

         LadderGlide.Start(sc, y);
      }, DispatcherPriority.Background);
   }

   /// <summary>
   /// Found once and remembered. Prefers the first viewer that can actually scroll,
   /// otherwise the first one found.
   /// </summary>
   private static ScrollViewer? Viewer(ItemsControl list)
   {
      var cached = list.GetValue(ViewerProperty);
      // The cached viewer is searched for again once it is no longer loaded.
      if (cached is not null && cached.IsLoaded) return cached;

      var viewers = list.GetVisualDescendants().OfType<ScrollViewer>();
      ScrollViewer? first = null;
      foreach (var sv in viewers)
      {
         first ??= sv;
         // A viewer that cannot scroll is kept only as the fallback.
         if (sv.Extent.Height <= sv.Viewport.Height) continue;

         list.SetValue(ViewerProperty, sv);
         return sv;
      }

      if (first is not null) list.SetValue(ViewerProperty, first);
      return first;
   }

   /// <summary>
   /// The ladder's rows sit at a fixed height, so keeping one whole means clamping
   /// the offset to the nearest row boundary – and nothing else. Position is left to
   /// <see cref="Center"/>.
   /// </summary>
   private static void KeepRowsWhole(ScrollViewer scroll)
   {
      // The flag ensures the handler is attached once per viewer, however often Center runs.
      if (scroll.GetValue(SnappedProperty)) return;
      scroll.SetValue(SnappedProperty, true);

      scroll.ScrollChanged += (sender, _) =>
      {
         var sv = sender as ScrollViewer;
         // Snapping is skipped during a glide, or every step of the ease would be pulled onto a
         // row boundary.
         if (sv is null || LadderGlide.IsSliding(sv)) return;

         var y = Snap(sv.Offset.Y, sv.Extent.Height - sv.Viewport.Height);
         if (Math.Abs(sv.Offset.Y - y) > 0.01) sv.Offset = sv.Offset.WithY(y);
      };
   }

   private static double Snap(double y, double max)
   {
      var rounded = Math.Round(y / RowHeight) * RowHeight;
      if (rounded < 0) rounded = 0;
      // Flooring keeps the limit on a row boundary; for example, max 130 gives 120.
      if (max > 0 && rounded > max) rounded = Math.Floor(max / RowHeight) * RowHeight;
      return rounded;
   }
}
