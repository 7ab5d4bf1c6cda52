using System.Collections.Concurrent;
using System.Net;
using System.Net.Http;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.Json;
using NLog;
using GalmeLia.App.Settings;

namespace GalmeLia.App.Telemetry;

/// <summary>
/// Records what happens in the app and sends it to the telemetry service — lifecycle events and errors only, never trading, orders, markets, prices or balances.
/// Everything is queued in memory, collecting can be switched off, and a failed send is kept on disk and retried rather than dropped.
/// </summary>
public sealed class TelemetryService : ITelemetry
{
    /// <summary>Where batches go.</summary>
    private const string Endpoint = "https://telemetry.example/api/v1/telemetry";

    /// <summary>Old batches are not worth delaying a new one for — a backlog this deep means batches are piling up somewhere and shedding the oldest is the point.</summary>
    private const int MaxPending = 20;

    /// <summary>
    /// Roaming application data, so the backlog survives restarts; Store creates the folder before
    /// writing.
    /// </summary>
    private static readonly string PendingFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "GalmeLia.App",
        "telemetry.json");

    /// <summary>
    /// Shared across instances; its ten-second limit applies to each request, inside the flush
    /// deadline.
    /// </summary>
    private static readonly HttpClient Http = new()
    {
        Timeout = TimeSpan.FromSeconds(10)
    };

    private readonly NLog.ILogger _logger;
    private readonly ISettingManager _settings;

    private readonly ConcurrentQueue<TelemetryEvent> _queue = new();

    private readonly ConcurrentQueue<TelemetryCrash> _crashes = new();

    /// <summary>One send at a time — the foreground flush and the close-time one must never interleave over the pending file.</summary>
    private readonly SemaphoreSlim _sending = new(1, 1);

    private readonly string _session;

    private int _seq;

    /// <summary>
    /// The user's 10-character wallet prefix once they log in — attached to what is sent, never kept in settings.
    /// </summary>
    private string? _wallet;

    public TelemetryService(NLog.ILogger logger, ISettingManager settings)
    {
        _logger = logger;
        _settings = settings;

        Install = Installation.Id(settings);
        // A fresh id per process: ten of the GUID's sixteen bytes, Base32-encoded after the
        // prefix.
        _session = "ses_" + Base32.Encode(Guid.NewGuid().ToByteArray().AsSpan(0, 10));
    }

    public string Install { get; }

    public bool Enabled
    {
        get => _settings.Settings.Telemetry;
        set
        {
            if (_settings.Settings.Telemetry == value)
                return;

            _settings.Settings.Telemetry = value;
            _settings.Save();
        }
    }

    public void Track(TelemetryKind kind)
    {
        if (!Enabled)
            return;

        // Interlocked increment keeps sequence numbers unique and rising across threads, starting
        // at 1 each session.
        _queue.Enqueue(new TelemetryEvent
        {
            Seq = Interlocked.Increment(ref _seq),
            At = DateTime.UtcNow,
            Kind = TelemetryKinds.Name(kind)
        });
    }

    public void Identify(string? wallet)
    {
        // Only a 0x-prefixed value of ten or more characters is kept; anything else leaves an
        // earlier prefix in place.
        if (wallet is { Length: >= 10 } value && value.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
            _wallet = value[..10].ToLowerInvariant();
    }

    public void Report(Exception exception, string origin)
    {
        if (!Enabled)
            return;

        // Reporting runs inside error paths, so any failure here is logged and swallowed.
        try
        {
            var (kind, signature, frames) = CrashSignature.Describe(exception);
            var today = DateTime.UtcNow.ToString("yyyy-MM-dd");
            var key = signature + "@" + AppInfo.Version;

            var reported = _settings.Settings.ReportedCrashes;
            // The key carries the version, so a new release reports a known signature again;
            // otherwise it is once per UTC day.
            if (reported.TryGetValue(key, out var seen) && seen == today)
                return;

            // Marked and saved before queueing, so a repeat the same day is dropped even while the
            // first is still unsent.
            reported[key] = today;
            Prune(reported);
            _settings.Save();

            _crashes.Enqueue(new TelemetryCrash
            {
                At = DateTime.UtcNow,
                Kind = kind,
                Origin = origin,
                Signature = signature,
                Frames = frames,
                Count = 1 // the signature's day rule means each one is at most one per day, never a storm
            });
        }
        catch (Exception ex)
        {
            _logger.Warn(ex, "Could not record a crash for telemetry.");
        }
    }

    public async Task FlushAsync(TimeSpan timeout)
    {
        // The timeout bounds the wait and then, separately, the sends, so a flush can take about
        // twice it: 5 s waiting plus 5 s sending.
        if (!await _sending.WaitAsync(timeout))
            return;

        try
        {
            using var deadline = new CancellationTokenSource(timeout);

            // Stored batches first and this session's last, so the oldest go out first and
            // trimming drops from the front.
            var batches = Load();
            var fresh = Drain();
            if (fresh is not null)
                batches.Add(fresh);

            if (batches.Count == 0)
                return;

            var failed = new List<PendingBatch>();
            // Once the deadline passes, each remaining send fails inside SendAsync and its batch
            // is kept for next time.
            foreach (var batch in batches)
                if (!await SendAsync(batch, deadline.Token))
                    failed.Add(batch);

            // Replaces the file with only the failures; an empty list deletes it.
            Store(failed);
        }
        catch (Exception ex)
        {
            _logger.Warn(ex, "Telemetry flush failed.");
        }
        finally
        {
            _sending.Release();
        }
    }

    public void Persist()
    {
        try
        {
            // Writes without sending, for the next launch's flush to pick up.
            var fresh = Drain();
            if (fresh is null)
                return;

            var batches = Load();
            batches.Add(fresh);
            Store(batches);
        }
        catch (Exception ex)
        {
            _logger.Debug(ex, "Could not persist telemetry on the way down.");
        }
    }

    /// <summary>
    /// Whatever has accumulated since the last batch became one, ready to send — or nothing, so an untouched app writes no file at all.
    /// </summary>
    private PendingBatch? Drain()
    {
        var events = new List<TelemetryEvent>();
        var crashes = new List<TelemetryCrash>();

        while (_queue.TryDequeue(out var e))
            events.Add(e);
        while (_crashes.TryDequeue(out var crash))
            crashes.Add(crash);

        if (events.Count == 0 && crashes.Count == 0)
            return null;

        // Version and platform travel with the batch, so one stored before an update is still sent
        // under the version that recorded it.
        return new PendingBatch
        {
            Version = AppInfo.Version,
            Platform = PlatformSlug(),
            Body = new TelemetryBatch
            {
                Install = Install,
                Session = _session,
                Wallet = _wallet,
                Os = RuntimeInformation.OSDescription,
                Arch = RuntimeInformation.OSArchitecture.ToString(),
                Stock = _settings.Settings.LastStock?.ToString().ToLowerInvariant(),
                Channel = Channel,
                Mine = _settings.Settings.TelemetryMine,
                Events = events,
                Crashes = crashes
            }
        };
    }

    private async Task<bool> SendAsync(PendingBatch batch, CancellationToken ct)
    {
        var url = $"{Endpoint}?platform={Uri.EscapeDataString(batch.Platform)}&version={Uri.EscapeDataString(batch.Version)}";

        try
        {
            var json = JsonSerializer.Serialize(batch.Body, TelemetryJsonContext.Default.TelemetryBatch);
            using var content = new StringContent(json, Encoding.UTF8, "application/json");

            // 400/413 mean the batch itself is bad and resending it will never work — giving up on those is what keeps a bad batch from sitting in the file forever and
            // blocking everything behind it every launch. A 429 says slow down, so it keeps the batch instead.
            using var response = await Http.PostAsync(url, content, ct);
            return response.IsSuccessStatusCode || response.StatusCode is HttpStatusCode.BadRequest or HttpStatusCode.RequestEntityTooLarge;
        }
        catch (Exception ex)
        {
            _logger.Debug(ex, "Telemetry batch was not delivered.");
            return false;
        }
    }

    private List<PendingBatch> Load()
    {
        try
        {
            if (!File.Exists(PendingFile))
                return [];

            // A file holding JSON null yields no batches rather than a null list.
            return JsonSerializer.Deserialize(File.ReadAllText(PendingFile), TelemetryJsonContext.Default.ListPendingBatch) ?? [];
        }
        catch (Exception ex)
        {
            // Starting clean beats rejecting this launch's events over an old file somebody or something mangled.
            _logger.Debug(ex, "Could not read queued telemetry; starting clean.");
            return [];
        }
    }

    private void Store(List<PendingBatch> batches)
    {
        try
        {
            if (batches.Count == 0)
            {
                if (File.Exists(PendingFile))
                    File.Delete(PendingFile);

                return;
            }

            // Oldest first: with 23 batches, Skip(3) keeps the newest 20.
            var keep = batches.Count > MaxPending ? batches.Skip(batches.Count - MaxPending).ToList() : batches;

            Directory.CreateDirectory(Path.GetDirectoryName(PendingFile)!);
            File.WriteAllText(PendingFile, JsonSerializer.Serialize(keep, TelemetryJsonContext.Default.ListPendingBatch));
        }
        catch (Exception ex)
        {
            _logger.Debug(ex, "Could not queue telemetry for the next launch.");
        }
    }

    /// <summary>The throttle holds the day each signature was last sent — dropping week-old entries keeps it small without changing the same-day rule.</summary>
    private static void Prune(Dictionary<string, string> reported)
    {
        if (reported.Count <= 64)
            return;

        var cutoff = DateTime.UtcNow.AddDays(-7).ToString("yyyy-MM-dd");
        // Fixed-width year-month-day strings sort ordinally in date order, so one string
        // comparison finds entries older than seven days. If none are, the map stays above 64.
        foreach (var key in reported.Where(x => string.CompareOrdinal(x.Value, cutoff) < 0).Select(x => x.Key).ToList())
            reported.Remove(key);
    }

    /// <summary>Stable and test releases share a version — which one this copy is has to be attached or that crash is unreadable.</summary>
    private static string Channel => "release";

    private static string PlatformSlug()
    {
        // Any non-macOS system is reported as win-x64.
        if (OperatingSystem.IsMacOS())
            return RuntimeInformation.OSArchitecture == Architecture.Arm64 ? "osx-arm64" : "osx-x64";

        return "win-x64";
    }
}
