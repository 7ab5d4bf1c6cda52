using System;
using System.Collections.Generic;
using System.Linq;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using GalmeLia.Net.Diagnostics;

namespace GalmeLia.App.Windows.DiagnosticsWindows;

/// <summary>
/// The API statistics window: GalmeLia.Net's <see cref="ApiMeter"/> counts of REST calls, socket events
/// and socket links since the measurement began (program start, or the last reset).
/// </summary>
public partial class ApiStatsViewModel : ObservableObject
{
    [ObservableProperty] private string _measuringFor = "";
    [ObservableProperty] private string _updatedAt = "";
    [ObservableProperty] private IReadOnlyList<RestStatItem> _restStats = [];
    [ObservableProperty] private IReadOnlyList<SocketStatItem> _socketStats = [];
    [ObservableProperty] private IReadOnlyList<SocketLinkItem> _socketLinks = [];

    /// <summary>Reads a fresh snapshot; the window calls it once a second while open.</summary>
    public void Refresh()
    {
        var snapshot = ApiMeter.Snapshot();
        MeasuringFor = ApiMeterReport.FormatUptime(snapshot.Uptime);
        UpdatedAt = snapshot.TakenUtc.ToLocalTime().ToString("HH:mm:ss");
        RestStats = snapshot.Rest.Select(r => new RestStatItem(r)).ToList();
        SocketStats = snapshot.SocketEvents.Select(r => new SocketStatItem(r)).ToList();
        SocketLinks = snapshot.Links.Select(r => new SocketLinkItem(r)).ToList();
    }

    [RelayCommand]
    private void Reset()
    {
        ApiMeter.Reset();
        Refresh();
    }
}

/// <summary>One REST endpoint row; errors count HTTP and parse errors, as the logged report does.</summary>
public sealed class RestStatItem(RestStatRow row)
{
    public string Api => row.Source;
    public string QueryName => row.Name;
    public long PerSecond => row.LastSecond;
    public double AvgPerSecond => row.AveragePerSecond;
    public long PerMinute => row.LastMinute;
    public double AvgPerMinute => row.AveragePerMinute;
    public long Total => row.Total;
    public long Errors => row.HttpErrors + row.ParseErrors;
    public long Timeouts => row.Timeouts;
    public long NetErrors => row.NetworkErrors;
    public double LastMs => row.LastMs;
    public double AvgMs => row.AverageMs;
    public double MaxMs => row.MaxMs;
}

/// <summary>One socket event type of one stock and channel.</summary>
public sealed class SocketStatItem(SocketStatRow row)
{
    public string Stock => row.Source;
    public string Channel => row.Channel;
    public string EventType => row.EventType;
    public long PerSecond => row.LastSecond;
    public double AvgPerSecond => row.AveragePerSecond;
    public long PerMinute => row.LastMinute;
    public double AvgPerMinute => row.AveragePerMinute;
    public long Total => row.Total;
}

/// <summary>One socket link's integrity counters, formatted as the logged report formats them.</summary>
public sealed class SocketLinkItem(SocketLinkRow row)
{
    public string Socket => row.Name;
    public string Status => row.Status;
    public string Uptime => row.Uptime == TimeSpan.Zero ? "-" : ApiMeterReport.FormatUptime(row.Uptime);
    public long Tries => row.ConnectAttempts;
    public long Ok => row.ConnectSuccess;
    public long Fail => row.ConnectFail;
    public long Heartbeats => row.HeartbeatTimeouts;
    public long Frames => row.Frames;
    public string Traffic => row.Bytes >= 1048576 ? $"{row.Bytes / 1048576D:N1} MB" : $"{row.Bytes / 1024D:N1} KB";
    public string LastMessage => row.SinceLastMessage is { } age ? $"{age.TotalSeconds:N1}s ago" : "never";
}
