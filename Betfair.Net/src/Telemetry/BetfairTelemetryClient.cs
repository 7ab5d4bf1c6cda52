using System.Diagnostics;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

using Microsoft.Extensions.Logging;
using GalmeLia.Net.RestClients;

namespace Betfair.Net.Telemetry;

/// <summary>
/// Client for the telemetry service, which records the start, steps and faults of each run.
/// </summary>
public sealed class BetfairTelemetryClient : RestClientBase
{
    public BetfairTelemetryClient(HttpClient http, string baseUri, ILogger logger, TimeSpan? timeout = null)
        : base(http, baseUri, logger, timeout)
    {
    }

    protected override IJsonTypeInfoResolver TypeInfoResolver => RunJsonContext.Default;

    // Telemetry signs nothing and presents no key.
    protected override void ApplyAuth(HttpRequestMessage request) { }

    /// <summary>
    /// The run id for this run, or 0 for any reason that there is not one: the service did
    /// not answer, answered with an error, or answered with what is not a run.
    /// </summary>
    public async Task<long> StartAsync(RunStart start, CancellationToken ct = default)
    {
        string? body = await PostAsync("run/start", start, RunJsonContext.Default.RunStart, ct);
        if (body is null) return 0;

        try
        {
            // A JSON null body or a missing run id both give 0, the same as a failed call.
            return JsonSerializer.Deserialize(body, RunJsonContext.Default.RunStarted)?.RunId ?? 0;
        }
        catch (JsonException error)
        {
            Logger.LogWarning("TELEMETRY run/start answered what is not a run: {Error}", error.Message);
            return 0;
        }
    }

    /// <summary>Whether the step was recorded against that run.</summary>
    public async Task<bool> StepAsync(RunStep step, CancellationToken ct = default)
        => await PostAsync("run/step", step, RunJsonContext.Default.RunStep, ct) is not null;

    /// <summary>Whether the fault was recorded against that run.</summary>
    public async Task<bool> FaultAsync(RunFault fault, CancellationToken ct = default)
        => await PostAsync("run/fault", fault, RunJsonContext.Default.RunFault, ct) is not null;

    private async Task<string?> PostAsync<T>(string path, T body, JsonTypeInfo<T> input, CancellationToken ct)
    {
        // Linking to the caller's token lets either a caller cancel or the Timeout stop the
        // request, and the two stay apart by checking ct in the catch below.
        using var cts = CancellationTokenSource.CreateLinkedTokenSource(ct);
        cts.CancelAfter(Timeout);

        using var request = new HttpRequestMessage(HttpMethod.Post, BaseUri + path)
        {
            Content = new StringContent(JsonSerializer.Serialize(body, input), System.Text.Encoding.UTF8, "application/json")
        };
        request.Headers.Accept.Add(new("application/json"));

        long started = Stopwatch.GetTimestamp();
        try
        {
            using HttpResponseMessage response = await Http.SendAsync(request, cts.Token);
            // The body is read before the status check so its time is included in the logged
            // milliseconds, even when it is discarded on an error status.
            string text = await response.Content.ReadAsStringAsync(cts.Token);
            double ms = Stopwatch.GetElapsedTime(started).TotalMilliseconds;
            if (!response.IsSuccessStatusCode)
            {
                Logger.LogWarning("TELEMETRY {Path} answered {Status} in {Ms:0} ms", path, (int)response.StatusCode, ms);
                return null;
            }
            Logger.LogInformation("TELEMETRY {Path} {What} sent in {Ms:0} ms", path, Describe(body!), ms);
            return text;
        }
        catch (OperationCanceledException) when (ct.IsCancellationRequested)
        {
            // Only the caller's own token was cancelled, so the run is ending on purpose and no
            // warning is logged; a cancel that comes from the timeout falls through to the next
            // handler.
            return null;
        }
        catch (Exception error) when (error is HttpRequestException or OperationCanceledException)
        {
            // A timeout reaches here as an OperationCanceledException from the linked source, so
            // it is logged the same as an unreachable service rather than thrown into the run.
            Logger.LogWarning("TELEMETRY {Path} did not answer in {Ms:0} ms: {Error}", path, Stopwatch.GetElapsedTime(started).TotalMilliseconds, error.Message);
            return null;
        }
    }

    /// <summary>
    /// Any body type not listed logs as an empty description.
    /// </summary>
    private static string Describe(object body) => body switch
    {
        RunStart start => $"{start.Product} {start.Version}",
        RunStep step => $"run {step.RunId} {step.Stage} {step.Reason}".TrimEnd(),
        RunFault fault => $"run {fault.RunId} {fault.Kind} {fault.Type}",
        _ => string.Empty
    };
}
