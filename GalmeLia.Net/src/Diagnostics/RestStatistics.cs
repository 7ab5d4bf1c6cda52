/*
 * Declares three immutable positional records that carry diagnostic snapshot rows: REST request
 * counts, rates, error tallies and timings; socket event counts grouped by channel and type; and
 * socket link connection state.
 */
using System.Collections.Concurrent;
using System.Net.Http;

namespace GalmeLia.Net.Diagnostics;

/// <summary>
/// Record value equality compares all fourteen fields, so two rows are equal only when every count
/// and timing matches.
/// </summary>
public sealed record RestStatRow(
    string Source,
    string Name,
    long Total,
    long LastSecond,
    long LastMinute,
    double AveragePerSecond,
    double AveragePerMinute,
    long HttpErrors,
    long Timeouts,
    long NetworkErrors,
    long ParseErrors,
    double LastMs,
    double AverageMs,
    double MaxMs
);

/// <summary>
/// Identifies a row by source, channel and event type together rather than by one name.
/// </summary>
public sealed record SocketStatRow(
    string Source,
    string Channel,
    string EventType,
    long Total,
    long LastSecond,
    long LastMinute,
    double AveragePerSecond,
    double AveragePerMinute
);

/// <summary>
/// SinceLastMessage is nullable, so a link can report no elapsed time, unlike the non-nullable
/// Uptime.
/// </summary>
public sealed record SocketLinkRow(
    string Name,
    string Status,
    TimeSpan Uptime,
    long ConnectAttempts,
    long ConnectSuccess,
    long ConnectFail,
    long HeartbeatTimeouts,
    long Frames,
    long Bytes,
    TimeSpan? SinceLastMessage
);
