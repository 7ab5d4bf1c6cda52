using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;
using NLog;

namespace GalmeLia.App.Cloud;

/// Talks to the GalmeLia cloud over HTTP. Every failure, including an
/// unreachable network, comes back as a CloudReply; only the caller's own
/// cancel surfaces as an exception.
public sealed class CloudConnectClient : ICloudConnectClient
{
    /// <summary>
    /// Request paths start with "/", so they resolve against the host root; any path added here
    /// would be dropped.
    /// </summary>
    private const string Endpoint = "https://api.cloud-service.example";
    private const string AppKeyHeader = "X-GalmeLia-Key";

    // One client for the life of the app, as HttpClient is meant to be
    // used. The app key rides along on every request.
    private static readonly HttpClient Http = new()
    {
        BaseAddress = new Uri(Endpoint),
        Timeout = TimeSpan.FromSeconds(30),
        DefaultRequestHeaders = { { AppKeyHeader, CloudAppKey.Value } }
    };

    private readonly ILogger _logger;

    public CloudConnectClient(ILogger logger)
    {
        _logger = logger;
    }

    /// <summary>
    /// Each call hands SendAsync a lambda rather than a started task, so a fault while serializing
    /// or sending is thrown inside its try.
    /// </summary>
    public Task<CloudReply<CloudStartResponse>> StartAsync(CloudStartRequest request, CancellationToken ct = default)
        => SendAsync(() => Http.PostAsJsonAsync("/v1/connect/start", request, CloudJsonContext.Default.CloudStartRequest, ct),
            CloudJsonContext.Default.CloudStartResponse, ct);

    public Task<CloudReply<CloudStatus>> SignAsync(CloudSignRequest request, CancellationToken ct = default)
        => SendAsync(() => Http.PostAsJsonAsync("/v1/connect/sign", request, CloudJsonContext.Default.CloudSignRequest, ct),
            CloudJsonContext.Default.CloudStatus, ct);

    public Task<CloudReply<CloudStatus>> CancelAsync(CloudCancelRequest request, CancellationToken ct = default)
        => SendAsync(() => Http.PostAsJsonAsync("/v1/connect/cancel", request, CloudJsonContext.Default.CloudCancelRequest, ct),
            CloudJsonContext.Default.CloudStatus, ct);

    /// <summary>
    /// Escaping keeps a code containing "/" or "?" as a single path segment.
    /// </summary>
    public Task<CloudReply<CloudStatus>> StatusAsync(string code, CancellationToken ct = default)
        => SendAsync(() => Http.GetAsync($"/v1/connect/status/{Uri.EscapeDataString(code)}", ct),
            CloudJsonContext.Default.CloudStatus, ct);

    public Task<CloudReply<CloudStreamGrant>> StreamAsync(CloudStreamRequest request, CancellationToken ct = default)
        => SendAsync(() => Http.PostAsJsonAsync("/v1/session/stream", request, CloudJsonContext.Default.CloudStreamRequest, ct),
            CloudJsonContext.Default.CloudStreamGrant, ct);
    public Task<CloudReply<CloudStockKeySaved>> SendStockKeyAsync(CloudStockKeyRequest request, CancellationToken ct = default)
        => SendAsync(() => Http.PostAsJsonAsync("/v1/account/stock-key", request, CloudJsonContext.Default.CloudStockKeyRequest, ct),
            CloudJsonContext.Default.CloudStockKeySaved, ct);

    public Task<CloudReply<CloudBetDexSession>> SendBetDexSessionAsync(CloudBetDexSessionRequest request, CancellationToken ct = default)
        => SendAsync(() => Http.PostAsJsonAsync("/v1/connect/betdex", request, CloudJsonContext.Default.CloudBetDexSessionRequest, ct),
            CloudJsonContext.Default.CloudBetDexSession, ct);
    public Task<CloudReply<CloudTennisLive>> GetTennisMatchesAsync(CloudTennisLiveRequest request, CancellationToken ct = default)
        => SendAsync(() => Http.PostAsJsonAsync("/v1/tennis/betfair/matches", request, CloudJsonContext.Default.CloudTennisLiveRequest, ct),
            CloudJsonContext.Default.CloudTennisLive, ct);

    public Task<CloudReply<CloudTennisLive>> GetTennisScoresAsync(CloudTennisLiveRequest request, CancellationToken ct = default)
        => SendAsync(() => Http.PostAsJsonAsync("/v1/tennis/betfair/scores", request, CloudJsonContext.Default.CloudTennisLiveRequest, ct),
            CloudJsonContext.Default.CloudTennisLive, ct);

    public Task<CloudReply<CloudTennisHistory>> GetTennisHistoryAsync(CloudTennisHistoryRequest request, CancellationToken ct = default)
        => SendAsync(() => Http.PostAsJsonAsync("/v1/tennis/history", request, CloudJsonContext.Default.CloudTennisHistoryRequest, ct),
            CloudJsonContext.Default.CloudTennisHistory, ct);

    /// One request, whatever the outcome: a 2xx becomes a reply, anything
    /// else a reply carrying the cloud's own message, and a network fault a
    /// reply too. Only the caller's own cancel propagates as a cancellation.
    private async Task<CloudReply<T>> SendAsync<T>(Func<Task<HttpResponseMessage>> send, JsonTypeInfo<T> typeInfo, CancellationToken ct)
        where T : class
    {
        // The 30-second timeout also surfaces as a cancellation, but with ct untouched, so the
        // filter below lets it through to the general catch and it becomes the unreachable-cloud
        // reply.
        try
        {
            using var response = await send().ConfigureAwait(false);
            // The body is read before the status check so a failing reply can be both logged and
            // searched for the cloud's message.
            var body = await response.Content.ReadAsStringAsync(ct).ConfigureAwait(false);
            if (response.IsSuccessStatusCode)
            {
                // A 2xx body that is not valid JSON throws here and ends in the general catch,
                // giving the unreachable-cloud message rather than an empty-answer one.
                var value = JsonSerializer.Deserialize(body, typeInfo);
                // A body of literal JSON null deserializes to null and lands here; only non-2xx
                // replies carry a status code.
                return value is null
                    ? new CloudReply<T>(null, "The cloud sent an empty answer.", null)
                    : new CloudReply<T>(value, null, null);
            }

            _logger.Warn($"[CCC][SendAsync] Cloud answered {(int)response.StatusCode}: {body}");
            return new CloudReply<T>(
                null,
                ReadError(body) ?? $"The cloud answered {(int)response.StatusCode}.",
                (int)response.StatusCode);
        }
        catch (OperationCanceledException) when (ct.IsCancellationRequested)
        {
            // The caller asked to stop; that is not our network having failed.
            throw;
        }
        catch (Exception exception)
        {
            _logger.Warn(exception, "[CCC][SendAsync] Cloud request failed");
            return new CloudReply<T>(null, "Could not reach the cloud. Check your connection and try again.", null);
        }
    }

    /// <summary>
    /// Static, so it logs through the class logger rather than the injected one.
    /// </summary>
    private static string? ReadError(string body)
    {
        try
        {
            // A JSON null body also yields null here, so the caller uses its status-code message.
            return JsonSerializer.Deserialize(body, CloudJsonContext.Default.CloudError)?.Error;
        }
        catch (JsonException exception)
        {
            // A body that is not JSON carries no readable message; the caller
            // then falls back to its generic message.
            LogManager.GetCurrentClassLogger().Warn(exception, "[CCC][ParseError] Cloud error body is not JSON");
            return null;
        }
    }
}
