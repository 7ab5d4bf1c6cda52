/*
 * Base for HTTP clients that send JSON requests and turn every outcome into an ApiResponse<T>
 * instead of letting the handled exceptions escape. A subclass supplies auth, and can also supply
 * a source-generated type resolver, a venue-specific error parser and the meter source name.
 * SendAsync builds the URL and request, enforces the timeout, logs the raw traffic, and
 * deserializes the body. It records each attempt with ApiMeter under the normalized path, tagged
 * with one outcome (Ok, HttpError, Timeout, Canceled, NetworkError or ParseError) and the elapsed
 * time. The single read-only JsonSerializerOptions built in the constructor is reused by every
 * call.
 */
using GalmeLia.Net.Diagnostics;
using GalmeLia.Net.Models;

using Microsoft.Extensions.Logging;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Net;
using System.Net.Http.Headers;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;

namespace GalmeLia.Net.RestClients
{
    public abstract class RestClientBase
    {
        protected readonly HttpClient Http;
        protected readonly string BaseUri;
        protected readonly TimeSpan Timeout;

        private readonly ILogger _logger;
        private readonly JsonSerializerOptions _json;

        protected RestClientBase(HttpClient http, string baseUri, ILogger logger, TimeSpan? timeout = null)
        {
            Http = http;
            BaseUri = baseUri;
            _logger = logger;
            // A null, zero or negative timeout falls back to 30 seconds, so TimeSpan.Zero still
            // gives a 30 s limit rather than one that cancels at once.
            Timeout = timeout is { } t && t > TimeSpan.Zero ? t : TimeSpan.FromSeconds(30);
            // TypeInfoResolver is virtual and is read here, before a derived constructor body
            // runs, so an override must not rely on derived instance fields.
            _json = BuildOptions(TypeInfoResolver);
        }

        private static JsonSerializerOptions BuildOptions(IJsonTypeInfoResolver? resolver)
        {
            JsonSerializerOptions options = new()
            {
                DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
                PropertyNameCaseInsensitive = true,
                NumberHandling = JsonNumberHandling.AllowReadingFromString
            };

            // A resolver from the subclass is used as given; only without one does the reflection
            // resolver with string enums come in.
            if (resolver is not null)
            {
                options.TypeInfoResolver = resolver;
            }
            else
            {
                ApplyReflectionFallback(options);
            }

            // Freezes the options so the shared instance cannot be changed by a later caller.
            options.MakeReadOnly();
            return options;
        }

        [UnconditionalSuppressMessage("Trimming", "IL2026",
            Justification = "Reflection fallback for non-AOT clients only")]
        [UnconditionalSuppressMessage("AOT", "IL3050",
            Justification = "Reflection fallback for non-AOT clients only")]
        private static void ApplyReflectionFallback(JsonSerializerOptions o)
        {
            o.Converters.Add(new JsonStringEnumConverter());
            o.TypeInfoResolver = new DefaultJsonTypeInfoResolver();
        }

        protected abstract void ApplyAuth(HttpRequestMessage request);

        protected virtual IJsonTypeInfoResolver? TypeInfoResolver => null;

        protected JsonSerializerOptions JsonOptions => _json;
        protected ILogger Logger => _logger;

        protected virtual string MeterSource => GetType().Name;

        /// <summary>
        /// Returning a value turns a non-success response into a failure carrying that message and
        /// code; returning null falls back to the generic HTTP status message.
        /// </summary>
        protected virtual (string Error, string? ErrorCode)? ParseError(string body, HttpStatusCode status) => null;
        
        protected async Task<ApiResponse<T>> SendAsync<T>(
                    HttpMethod method,
                    string path,
                    object? body = null,
                    IEnumerable<(string name, string value)>? query = null,
                    bool auth = true,
                    IEnumerable<(string name, string value)>? headers = null,
                    CancellationToken ct = default)
        {
            // Taken before the try so every catch path below records the full time spent,
            // including body reading and parsing.
            long started = Stopwatch.GetTimestamp();
            string metricName = ApiMeter.NormalizePath(path);
            try
            {
                // This early failure returns before any request is made and records nothing in the
                // meter.
                if (string.IsNullOrWhiteSpace(BaseUri))
                    return ApiResponse<T>.Fail("Base URI is not configured");

                using var cts = CancellationTokenSource.CreateLinkedTokenSource(ct);
                // The linked source fires on either the caller's token or the timeout; the
                // exception filters below tell the two apart.
                cts.CancelAfter(Timeout);

                string url = BuildUrl(path, query);
                using var request = new HttpRequestMessage(method, url);
                request.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

                if (auth) ApplyAuth(request);

                // Added after ApplyAuth, and TryAddWithoutValidation just returns false on a
                // header it cannot add, so a rejected header is skipped without an error.
                if (headers is not null)
                    foreach ((string name, string value) in headers)
                        request.Headers.TryAddWithoutValidation(name, value);

                string? payload = null;
                if (body is not null)
                {
                    JsonTypeInfo bodyInfo = _json.GetTypeInfo(body.GetType());
                    payload = JsonSerializer.Serialize(body, bodyInfo);
                    request.Content = new StringContent(payload, Encoding.UTF8, "application/json");
                }

                _logger.LogDebug("RAW → {Venue} {Method} {Url} body={Body}",
                    GetType().Name, method, url, RawSecrets.Mask(payload));

                // ResponseHeadersRead returns once headers arrive, and the body read below uses
                // the same token, so the whole exchange stays within Timeout.
                using var response = await Http.SendAsync(request, HttpCompletionOption.ResponseHeadersRead, cts.Token);
                string responseBody = await response.Content.ReadAsStringAsync(cts.Token);

                _logger.LogDebug("RAW ← {Venue} {Method} {Path} {Status} body={Body}",
                    GetType().Name, method, path, (int)response.StatusCode, RawSecrets.Mask(responseBody));

                if (!response.IsSuccessStatusCode)
                {
                    // The subclass parser gets the first chance to turn the body into a venue
                    // error and code.
                    var err = ParseError(responseBody, response.StatusCode);
                    if (err is not null)
                    {
                        _logger.LogError("{Venue} API error {Status} on {Method} {Path}: {Error}",
                            GetType().Name, (int)response.StatusCode, method, path, err.Value.Error);

                        Record(RestOutcome.HttpError, method, metricName, started);
                        return ApiResponse<T>.Fail(err.Value.Error, err.Value.ErrorCode);
                    }
                    string trimmedBody = string.IsNullOrWhiteSpace(responseBody)
                                            ? "No body"
                                            : responseBody.Trim();

                    // Truncate very long error bodies (e.g. HTML error pages)
                    if (trimmedBody.Length > 500)
                    {
                        // Example: a 2,000-character HTML error page is cut to its first 500
                        // characters for both the log and the failure message.
                        trimmedBody = trimmedBody.Substring(0, 500);
                    }

                    _logger.LogError("HTTP {Status} on {Method} {Path}. Body: {Body}",
                        (int)response.StatusCode, method, path, trimmedBody);

                    Record(RestOutcome.HttpError, method, metricName, started);
                    return ApiResponse<T>.Fail($"HTTP {(int)response.StatusCode} {response.StatusCode}. {trimmedBody}");
                }

                // The cast needs the options to yield a typed JsonTypeInfo<T>, whether from the
                // subclass resolver or the reflection fallback.
                var typeInfo = (JsonTypeInfo<T>)_json.GetTypeInfo(typeof(T));

                T? data = JsonSerializer.Deserialize(responseBody, typeInfo);
                // Recorded as Ok as soon as deserialization succeeds, so a body that deserializes
                // to null still counts as Ok in the meter even though the caller gets an "Empty
                // JSON" failure.
                Record(RestOutcome.Ok, method, metricName, started);

                if (data is null)
                {
                    _logger.LogWarning("Empty JSON on {Method} {Path}", method, path);
                    return ApiResponse<T>.Fail("Empty JSON");
                }
                return ApiResponse<T>.Success(data);
            }
            catch (JsonException je)
            {
                _logger.LogError(je, "JSON parse error on {Method} {Path}", method, path);
                Record(RestOutcome.ParseError, method, metricName, started);
                return ApiResponse<T>.Fail("JSON parse error: " + je.Message);
            }
            catch (OperationCanceledException) when (!ct.IsCancellationRequested)
            {
                _logger.LogWarning("Timed out after {Seconds:0.#}s on {Method} {Path}",
                    Timeout.TotalSeconds, method, path);
                Record(RestOutcome.Timeout, method, metricName, started);
                return ApiResponse<T>.Fail("Request timed out");
            }
            catch (OperationCanceledException)
            {
                _logger.LogWarning("Canceled on {Method} {Path}", method, path);
                Record(RestOutcome.Canceled, method, metricName, started);
                return ApiResponse<T>.Fail("Request canceled");
            }
            catch (HttpRequestException hre)
            {
                _logger.LogError(hre, "Network error on {Method} {Path}", method, path);
                Record(RestOutcome.NetworkError, method, metricName, started);
                return ApiResponse<T>.Fail("Network error: " + hre.Message);
            }
        }

        private string BuildUrl(string path, IEnumerable<(string name, string value)>? query)
        {
            // Exactly one slash joins the two parts: base "host/" with path "/v5/order" gives
            // "host/v5/order".
            string url = BaseUri.TrimEnd('/') + "/" + path.TrimStart('/');
            if (query is null) return url;

            // Pairs whose value is null or empty are dropped, and names and values are
            // percent-escaped; if none remain, no "?" is appended.
            List<string> pairs = query
                .Where(q => !string.IsNullOrEmpty(q.value))
                .Select(q => Uri.EscapeDataString(q.name) + "=" + Uri.EscapeDataString(q.value))
                .ToList();

            return pairs.Count == 0 ? url : url + "?" + string.Join("&", pairs);
        }

        private void Record(RestOutcome outcome, HttpMethod method, string path, long started)
        {
            // The source defaults to the concrete client type name, and path is the normalized
            // form, so distinct ids share one meter row.
            ApiMeter.RecordRest(MeterSource, method.Method, path, outcome,
                                Stopwatch.GetElapsedTime(started).TotalMilliseconds);
        }
    }
}
