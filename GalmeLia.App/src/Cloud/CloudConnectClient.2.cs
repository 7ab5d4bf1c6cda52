/*
 * Every cloud call goes through SendAsync, which sends JSON to a fixed path on one shared
 * HttpClient and turns success, an error status or a transport failure into a CloudReply instead
 * of an exception. Each public method only picks the path, the request's generated serialiser
 * metadata from CloudJsonContext and the reply type. SendAsync then runs the call, reads the body
 * and decides the outcome. Only cancellation through the caller's own token escapes as an
 * exception.
 */
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using NLog;

namespace GalmeLia.App.Cloud
{
    /// <summary>
    /// Talks to the cloud's connection service.  Network and server failures
    /// are logged and handed back to the caller as a reply.
    /// </summary>
    public sealed class CloudConnectClient : ICloudConnectClient
    {
        private const string Endpoint = "https://api.galmelia.example";
        /// <summary>
        /// One static client serves every instance, so the base address and the 30-second
        /// per-request timeout are shared, and the relative paths below resolve against Endpoint.
        /// </summary>
        private static readonly HttpClient Http = new()
        {
            BaseAddress = new Uri(Endpoint),
            Timeout = TimeSpan.FromSeconds(30),
        };

        private readonly ILogger _logger;

        public CloudConnectClient(ILogger logger) => _logger = logger;

        public Task<CloudReply<CloudStartResponse>> StartAsync(
            CloudStartRequest request, CancellationToken ct = default) =>
            SendAsync(() => Http.PostAsJsonAsync("/v1/connect/start", request, CloudJsonContext.Default.CloudStartRequest, ct),
                CloudJsonContext.Default.CloudStartResponse, ct);

        public Task<CloudReply<CloudStatus>> SignAsync(
            CloudSignRequest request, CancellationToken ct = default) =>
            SendAsync(() => Http.PostAsJsonAsync("/v1/connect/sign", request, CloudJsonContext.Default.CloudSignRequest, ct),
                CloudJsonContext.Default.CloudStatus, ct);

        public Task<CloudReply<CloudStatus>> CancelAsync(
            CloudCancelRequest request, CancellationToken ct = default) =>
            SendAsync(() => Http.PostAsJsonAsync("/v1/connect/cancel", request, CloudJsonContext.Default.CloudCancelRequest, ct),
                CloudJsonContext.Default.CloudStatus, ct);

        /// <summary>
        /// The code is escaped so it stays a single path segment; for example, "a/b" is sent as
        /// "a%2Fb".
        /// </summary>
        public Task<CloudReply<CloudStatus>> StatusAsync(string code, CancellationToken ct = default) =>
            SendAsync(() => Http.GetAsync($"/v1/connect/status/{Uri.EscapeDataString(code)}", ct),
                CloudJsonContext.Default.CloudStatus, ct);

        public Task<CloudReply<CloudStreamGrant>> StreamAsync(
            CloudStreamRequest request, CancellationToken ct = default) =>
            SendAsync(() => Http.PostAsJsonAsync("/v1/session/stream", request, CloudJsonContext.Default.CloudStreamRequest, ct),
                CloudJsonContext.Default.CloudStreamGrant, ct);

        /// <summary>
        /// Runs one request and turns the answer into a reply.  A deserialised
        /// body is only handed back as-is; anything else becomes the sentence
        /// the cloud sent, or the status code when there is none.
        /// </summary>
        private async Task<CloudReply<T>> SendAsync<T>(
            Func<Task<HttpResponseMessage>> send,
            System.Text.Json.Serialization.Metadata.JsonTypeInfo<T> typeInfo,
            CancellationToken ct)
            where T : class
        {
            try
            {
                // send is a factory, so the request starts inside the try and its failures are
                // caught here; the response is disposed when the method returns.
                using var response = await send();
                var body = await response.Content.ReadAsStringAsync(ct);

                if (response.IsSuccessStatusCode)
                {
                    // A success body that is not valid JSON throws here and ends in the general
                    // catch below, while the JSON literal null yields null.
                    var value = JsonSerializer.Deserialize(body, typeInfo);
                    return value is null
                        ? new CloudReply<T>(null, "The cloud sent an empty answer.")
                        : new CloudReply<T>(value);
                }

                _logger.Warn("Cloud answered {0}: {1}", (int)response.StatusCode, body);
                // ReadError yields null for a body that is not JSON, so a plain-text 503 becomes
                // "The cloud answered 503.". The numeric status code is also carried in the reply.
                return new CloudReply<T>(null, ReadError(body) ?? $"The cloud answered {(int)response.StatusCode}.",
                    (int)response.StatusCode);
            }
            catch (OperationCanceledException) when (ct.IsCancellationRequested)
            {
                // An HttpClient timeout also raises OperationCanceledException, but with ct not
                // cancelled it skips this clause and becomes a reply below.
                throw;
            }
            catch (Exception ex)
            {
                _logger.Warn(ex, "Cloud request failed");
                return new CloudReply<T>(null, "Could not reach the cloud. Check your connection and try again.");
            }
        }

        private static string? ReadError(string body)
        {
            try
            {
                // Empty or non-JSON bodies throw JsonException and are caught below, so the caller
                // falls back to the status-code sentence.
                return JsonSerializer.Deserialize(body, CloudJsonContext.Default.CloudError)?.Error;
            }
            catch (JsonException)
            {
                return null;
            }
        }
    }
}
