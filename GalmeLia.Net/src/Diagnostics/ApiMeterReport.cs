/*
 * Renders a metering snapshot as a fixed-width text report, and keeps a lock-guarded per-second
 * event counter. Format writes a header line with the snapshot time and uptime, then turns each of
 * three row lists into string cells and hands them to AppendTable. AppendTable sizes every column
 * to its widest formatted cell, then writes the header, a dash rule and the rows through
 * AppendRow. RateWindow counts events in a ring of one-second slots behind one lock, with a
 * separate atomic running total.
 */
namespace GalmeLia.Net.Diagnostics;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;

/// <summary>
/// Immutable value read by Format; the three lists become the three tables in this same order.
/// </summary>
public sealed record ApiMeterSnapshot(
    DateTime TakenUtc,
    TimeSpan Uptime,
    IReadOnlyList<RestStatRow> Rest,
    IReadOnlyList<SocketStatRow> SocketEvents,
    IReadOnlyList<SocketLinkRow> Links);

public static class ApiMeterReport
{
    /// <summary>
    /// Format a snapshot as plain text: three tables with padded columns,
    /// so the same number always sits on the same character position.
    /// </summary>
    public static string Format(ApiMeterSnapshot snapshot)
    {
        var text = new StringBuilder();
        text.Append("[ApiMeter] ")
            .Append(snapshot.TakenUtc.ToString("yyyy-MM-dd HH:mm:ss"))
            .Append(" UTC")
            .Append(" | measuring for ")
            .Append(FormatUptime(snapshot.Uptime))
            .AppendLine();

        // Err adds HTTP and parse errors into one column; every row must hold as many cells as
        // there are headers, because AppendTable indexes cells by header position.
        AppendTable(
            text,
            "REST endpoints",
            ["Client", "Query name", "1s", "avg/s", "1m", "avg/m", "Total", "Err", "T/out", "Net", "last", "avg", "max"],
            rightAligned: [false, false, true, true, true, true, true, true, true, true, true, true, true],
            rows: snapshot.Rest.Select(r => new[]
            {
                r.Source,
                r.Name,
                r.LastSecond.ToString("N0"),
                r.AveragePerSecond.ToString("N2"),
                r.LastMinute.ToString("N0"),
                r.AveragePerMinute.ToString("N2"),
                r.Total.ToString("N0"),
                (r.HttpErrors + r.ParseErrors).ToString("N0"),
                r.Timeouts.ToString("N0"),
                r.NetworkErrors.ToString("N0"),
                r.LastMs.ToString("N0"),
                r.AverageMs.ToString("N0"),
                r.MaxMs.ToString("N0"),
            }).ToList());

        AppendTable(
            text,
            "Socket events",
            ["Stock", "Channel", "Event type", "1s", "avg/s", "1m", "avg/m", "Total"],
            rightAligned: [false, false, false, true, true, true, true, true],
            rows: snapshot.SocketEvents.Select(r => new[]
            {
                r.Source,
                r.Channel,
                r.EventType,
                r.LastSecond.ToString("N0"),
                r.AveragePerSecond.ToString("N2"),
                r.LastMinute.ToString("N0"),
                r.AveragePerMinute.ToString("N2"),
                r.Total.ToString("N0"),
            }).ToList());

        // A link that is down shows "-" for uptime, and one that has received no message yet shows
        // "never" instead of an age.
        AppendTable(
            text,
            "Sockets",
            ["Socket", "Status", "Uptime", "Try", "Ok", "Fail", "HB", "Frames", "Traffic", "Last msg"],
            rightAligned: [false, false, true, true, true, true, true, true, true, true],
            rows: snapshot.Links.Select(r => new[]
            {
                r.Name,
                r.Status,
                r.Uptime == TimeSpan.Zero ? "-" : FormatUptime(r.Uptime),
                r.ConnectAttempts.ToString("N0"),
                r.ConnectSuccess.ToString("N0"),
                r.ConnectFail.ToString("N0"),
                r.HeartbeatTimeouts.ToString("N0"),
                r.Frames.ToString("N0"),
                FormatBytes(r.Bytes),
                r.SinceLastMessage is { } age ? $"{age.TotalSeconds:N1}s ago" : "never",
            }).ToList());

        return text.ToString();
    }

    /// <summary>
    /// Anything below 1048576 bytes (1 MiB), including 0, prints in KB: 512 gives "0.5 KB" and
    /// 1572864 gives "1.5 MB".
    /// </summary>
    /// <summary>
    /// Whole hours, then minutes and seconds: 25 hours gives "25:00:00".
    /// </summary>
    public static string FormatUptime(TimeSpan uptime) =>
        (int)uptime.TotalHours + uptime.ToString(@"\:mm\:ss");

    private static string FormatBytes(long bytes) =>
        bytes >= 1048576 ? $"{bytes / 1048576D:N1} MB" : $"{bytes / 1024D:N1} KB";

    private static void AppendTable(
        StringBuilder text,
        string title,
        string[] headers,
        bool[] rightAligned,
        IReadOnlyList<string[]> rows)
    {
        // The title always carries the row count, so an empty table still prints one line, such as
        // "Sockets (0)", and nothing else.
        text.Append(title).Append(" (").Append(rows.Count).Append(')').AppendLine();
        if (rows.Count == 0) return;

        // Each column is as wide as its longest cell or header: "Err" with cells "12" and "1,234"
        // gets width 5.
        var widths = new int[headers.Length];
        for (var i = 0; i < headers.Length; i++)
        {
            widths[i] = headers[i].Length;
            foreach (var row in rows) widths[i] = Math.Max(widths[i], row[i].Length);
        }

        AppendRow(text, headers, widths, rightAligned);
        // The dash rule uses the same two-space indent and two-space gap as AppendRow, so the
        // dashes sit under each column.
        text.Append("  ").AppendLine(string.Join("  ", widths.Select(w => new string('-', w))));
        foreach (var row in rows) AppendRow(text, row, widths, rightAligned);
    }

    private static void AppendRow(StringBuilder text, string[] cells, int[] widths, bool[] rightAligned)
    {
        var line = new StringBuilder("  ");
        for (var i = 0; i < cells.Length; i++)
        {
            if (i > 0) line.Append("  ");
            // Numbers pad on the left so their last digits line up; text pads on the right.
            line.Append(rightAligned[i] ? cells[i].PadLeft(widths[i]) : cells[i].PadRight(widths[i]));
        }

        // TrimEnd drops the padding a left-aligned last column would leave at the line end.
        text.AppendLine(line.ToString().TrimEnd());
    }
}

/// <summary>
/// Seconds elapsed, bucketed into one second slots. 62 slots so the minute
/// window still contains 60 complete seconds while the current one fills in.
/// </summary>
internal sealed class RateWindow
{
    /// <summary>
    /// A slot index is the second modulo 62; the stamp array records which second each slot
    /// currently holds, so a slot left over from 62 seconds earlier is told apart from the current
    /// one.
    /// </summary>
    private const int Size = 62;
    private readonly long[] _counts = new long[Size];
    private readonly long[] _stamps = new long[Size];
    private readonly object _gate = new();
    private long _total;

    public long Total => Interlocked.Read(ref _total);

    public void Add(long second)
    {
        var slot = (int)(second % Size);
        lock (_gate)
        {
            // Reusing a slot for a newer second clears its old count first: second 63 lands in
            // slot 1 and discards what second 1 stored.
            if (_stamps[slot] != second)
            {
                _stamps[slot] = second;
                _counts[slot] = 0;
            }

            _counts[slot]++;
        }

        // The total is updated outside the lock with an atomic increment, so Total can be read
        // without taking the lock.
        Interlocked.Increment(ref _total);
    }

    public long InSecond(long second)
    {
        var slot = (int)(second % Size);
        lock (_gate)
        {
            return _stamps[slot] == second ? _counts[slot] : 0;
        }
    }

    /// <summary>Sum over the whole seconds that are still complete: the last 60.</summary>
    public long InLastMinute(long now)
    {
        var sum = 0L;
        lock (_gate)
        {
            // Covers now-60 through now-1, leaving out the second still filling; with now at 100
            // that is seconds 40 to 99, and early on the start is clamped at 0.
            for (var s = Math.Max(0, now - 60); s < now; s++)
            {
                var slot = (int)(s % Size);
                if (_stamps[slot] == s) sum += _counts[slot];
            }
        }

        return sum;
    }

    public void Reset()
    {
        lock (_gate)
        {
            Array.Clear(_counts);
            Array.Clear(_stamps);
        }

        Interlocked.Exchange(ref _total, 0);
    }
}
