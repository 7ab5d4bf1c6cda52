/*
 * Collects usage events and crash reports in in-memory queues while telemetry is enabled, and
 * sends them as JSON batches by HTTP POST. Drain empties both queues into one batch stamped with
 * install, session, wallet prefix and system details. FlushAsync merges that batch with the
 * batches saved on disk, sends each one, and writes back only the ones that failed. Persist saves
 * the drained batch to disk without sending it, so a later flush retries it. Crash reports are
 * limited to one per signature and app version per UTC day through the settings.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using NLog;
using GalmeLia.App.Hosting;
using GalmeLia.App.Managers.Settings;
using GalmeLia.App.Settings;

namespace GalmeLia.App.Telemetry;

public sealed class TelemetryService : ITelemetry
{
    private const string Endpoint = "https://telemetry.example/api/v1/telemetry";
    /// <summary>
    /// Cap on batches kept in the pending file; Store keeps only the newest this many.
    /// </summary>
    private const int MaxPending = 20;

    /// <summary>
    /// SpecialFolderOption.Create makes the application data folder if it does not exist.
    /// </summary>
    private static readonly string PendingFile = Path.Combine(
        Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.Create),
        "GalmeLia.App", "telemetry.json"
    );

    /// <summary>
    /// Shared by every send; the 10-second limit applies to each request on top of the flush
    /// deadline.
    /// </summary>
    private static readonly HttpClient Http = new()
    {
        Timeout = TimeSpan.FromSeconds(10),
    };

    private readonly ConcurrentQueue<TelemetryEvent> _queue = new();
    private readonly ConcurrentQueue<TelemetryCrash> _crashes = new();
    /// <summary>
    /// One slot, so only one FlushAsync runs at a time.
    /// </summary>
    private readonly SemaphoreSlim _sending = new(1, 1);
    private readonly ILogger _logger;
    private readonly ISettingManager _settings;
    private readonly string _session;

    /// <summary>
    /// Raised atomically per tracked event, so the first event of this instance gets Seq 1.
    /// </summary>
    private int _seq;
    private string? _wallet;

    public TelemetryService(ILogger logger, ISettingManager settings)
    {
        _logger = logger;
        _settings = settings;
        Install = Installation.Id(settings);
        // New for each instance: "ses_" plus the first 10 bytes of a fresh Guid, passed through
        // Base32.Encode.
        _session = "ses_" + Base32.Encode(Guid.NewGuid().ToByteArray().AsSpan(0, 10));
    }

    /// <summary>The anonymous installation id, stable across launches.</summary>
    public string Install { get; }

    public bool Enabled
    {
        get => _settings.Settings.Telemetry.On;
        set
        {
            // Skips the settings write when the value is unchanged.
            if (_settings.Settings.Telemetry.On == value)
            {
                return;
            }

            _settings.Settings.Telemetry.On = value;
            _settings.Save(AppSettingType.Telemetry);
        }
    }

    public void Track(TelemetryKind kind)
    {
        // A dropped event does not advance _seq.
        if (!Enabled)
        {
            return;
        }

        _queue.Enqueue(new TelemetryEvent
        {
            Seq = Interlocked.Increment(ref _seq),
            At = DateTime.UtcNow,
            Kind = TelemetryKinds.Name(kind),
        });
    }

    public void Identify(string? wallet)
    {
        // Null, short or non-"0x" input returns early and leaves any earlier wallet in place.
        if (wallet is not { Length: >= 10 } address || !address.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
        {
            return;
        }

        // Keeps only the prefix, for example "0xABCDEF1234" becomes "0xabcdef12".
        _wallet = address[..10].ToLowerInvariant();
    }

    public void Report(Exception exception, string origin)
    {
        if (!Enabled)
        {
            return;
        }

        try
        {
            var (kind, signature, frames) = CrashSignature.Describe(exception);

            // Once a day per crash the client will tell us about.
            var today = DateTime.UtcNow.ToString("yyyy-MM-dd");
            // Adding the version means the same crash is reported again after an upgrade.
            var key = $"{signature}@{AppInfo.Version}";

            var reported = _settings.Settings.Telemetry.ReportedCrashes;
            // Dates are compared as "yyyy-MM-dd" strings, so a crash seen on an earlier day is
            // reported again.
            if (reported.TryGetValue(key, out var seen) && seen == today)
            {
                return;
            }

            // The day is recorded and saved before the crash is queued.
            reported[key] = today;
            Prune(reported);
            _settings.Save(AppSettingType.Telemetry);

            _crashes.Enqueue(new TelemetryCrash
            {
                At = DateTime.UtcNow,
                Kind = kind,
                Origin = origin,
                Signature = signature,
                Frames = frames,
                Count = 1,
            });
        }
        catch (Exception err)
        {
            // If describing the crash or saving the settings throws, the crash is not queued.
            _logger.Warn(err, "[TLS][Report] Could not record a crash for telemetry.");
        }
    }

    /// <summary>
    /// Sends everything queued, bounded by the timeout. Whatever cannot be
    /// delivered is written to disk and retried by a later flush; telemetry
    /// never holds a process open.
    /// </summary>
    public async Task FlushAsync(TimeSpan timeout)
    {
        // One flush at a time. A caller that waits out the timeout gives up.
        if (!await _sending.WaitAsync(timeout))
        {
            // The queues are left untouched, so a later flush or Persist still picks them up.
            return;
        }

        try
        {
            // Timing starts after the semaphore is acquired, so the whole call can take up to
            // twice the timeout.
            using var deadline = new CancellationTokenSource(timeout);

            // Batches from disk come first, so older batches are sent before the new one.
            var batches = Load();
            var pending = Drain();
            if (pending is not null)
            {
                batches.Add(pending);
            }

            if (batches.Count == 0)
            {
                return;
            }

            var failed = new List<PendingBatch>();
            foreach (var batch in batches)
            {
                // After the deadline, SendAsync catches the cancellation and returns false, so the
                // remaining batches are kept.
                if (!await SendAsync(batch, deadline.Token))
                {
                    failed.Add(batch);
                }
            }

            // Rewrites the file with only the failed batches; an empty list deletes the file.
            Store(failed);
        }
        catch (Exception err)
        {
            _logger.Warn(err, "[TLS][FlushAsync] Telemetry flush failed.");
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
            // Nothing is sent; with empty queues the file is left as it is.
            var pending = Drain();
            if (pending is null)
            {
                return;
            }

            var batches = Load();
            batches.Add(pending);
            Store(batches);
        }
        catch (Exception err)
        {
            _logger.Debug(err, "[TLS][Persist] Could not persist telemetry on the way down.");
        }
    }

    private PendingBatch? Drain()
    {
        var events = new List<TelemetryEvent>();
        var crashes = new List<TelemetryCrash>();

        while (_queue.TryDequeue(out var item))
        {
            events.Add(item);
        }

        while (_crashes.TryDequeue(out var item))
        {
            crashes.Add(item);
        }

        if (events.Count == 0 && crashes.Count == 0)
        {
            return null;
        }

        // Version and Platform stay outside Body because SendAsync puts them in the query string.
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
                Stock = _settings.Settings.General.LastStock?.ToString().ToLowerInvariant(),
                Channel = Channel,
                Mine = _settings.Settings.Telemetry.Mine,
                Events = events,
                Crashes = crashes,
            },
        };
    }

    private async Task<bool> SendAsync(PendingBatch batch, CancellationToken ct)
    {
        var url = $"{Endpoint}?platform={Uri.EscapeDataString(batch.Platform)}&version={Uri.EscapeDataString(batch.Version)}";

        try
        {
            var json = JsonSerializer.Serialize(batch.Body, TelemetryJsonContext.Default.TelemetryBatch);
            using var content = new StringContent(json, Encoding.UTF8, "application/json");
            using var response = await Http.PostAsync(url, content, ct);

            // A 400 or 413 means the server will never take this batch;
            // keeping it queued would wedge the disk forever.
            if (!response.IsSuccessStatusCode)
            {
                // A true result means the batch is dropped, not that it was delivered; other
                // errors such as 500 return false and are retried.
                var code = (int)response.StatusCode;
                return code == 400 || code == 413;
            }

            return true;
        }
        catch (Exception err)
        {
            // Network errors, the HttpClient timeout and deadline cancellation all end up here.
            _logger.Debug(err, "[TLS][SendAsync] Telemetry batch was not delivered.");
            return false;
        }
    }

    private List<PendingBatch> Load()
    {
        try
        {
            if (!File.Exists(PendingFile))
            {
                return [];
            }

            var json = File.ReadAllText(PendingFile);
            // A JSON null yields an empty list; a file that cannot be parsed is treated as empty
            // and is overwritten by the next Store.
            return JsonSerializer.Deserialize(json, TelemetryJsonContext.Default.ListPendingBatch) ?? [];
        }
        catch (Exception err)
        {
            _logger.Debug(err, "[TLS][Load] Could not read queued telemetry; starting clean.");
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
                {
                    File.Delete(PendingFile);
                }

                return;
            }

            // Older unsent days go first when we are over the cap.
            var keep = batches.Count > MaxPending
                ? batches.Skip(batches.Count - MaxPending).ToList()
                : batches;

            // With 25 batches, the first 5 are skipped and the last 20 are written.
            Directory.CreateDirectory(Path.GetDirectoryName(PendingFile)!);
            var json = JsonSerializer.Serialize(keep, TelemetryJsonContext.Default.ListPendingBatch);
            File.WriteAllText(PendingFile, json);
        }
        catch (Exception err)
        {
            _logger.Debug(err, "[TLS][Store] Could not queue telemetry for the next launch.");
        }
    }

    private static void Prune(Dictionary<string, string> reported)
    {
        // Pruning runs only past 64 entries; recent entries are never removed, so the count can
        // stay above 64.
        if (reported.Count <= 64)
        {
            return;
        }

        // Ordinal comparison of "yyyy-MM-dd" strings follows date order; an entry dated exactly on
        // the cutoff is kept.
        var cutoff = DateTime.UtcNow.AddDays(-7).ToString("yyyy-MM-dd");
        // ToList collects the keys first, so the dictionary is not changed while it is being
        // enumerated.
        foreach (var key in reported
            .Where(pair => string.CompareOrdinal(pair.Value, cutoff) < 0)
            .Select(pair => pair.Key)
            .ToList())
        {
            reported.Remove(key);
        }
    }

    private static string Channel => "release";

    /// <summary>
    /// Any system that is not macOS, Linux included, is reported as "win-x64".
    /// </summary>
    private static string PlatformSlug()
    {
        if (OperatingSystem.IsMacOS())
        {
            return RuntimeInformation.OSArchitecture == Architecture.Arm64 ? "osx-arm64" : "osx-x64";
        }

        return "win-x64";
    }
}
