/*
 * Sends REST calls for subclasses and turns each result into an ApiResponse. SendAsync prepares
 * auth, sends once and, if the server answered 401 and RenewAuthAsync returns true, sends exactly
 * once more. SendOnceAsync builds the URL and serializes the body with one frozen set of JSON
 * options. It applies auth and headers under a per-attempt timeout linked to the caller's token.
 * JSON, timeout, cancellation, network and HTTP-status failures become failed responses instead of
 * exceptions, each recorded to ApiMeter with its elapsed time.
 */
using System.Diagnostics.CodeAnalysis;
using System.Net;
using System.Net.Http.Headers;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;
using GalmeLia.Net.Diagnostics;
using GalmeLia.Net.Models;
using Microsoft.Extensions.Logging;

namespace GalmeLia.Net.RestClients;

public abstract class RestClientBase
{
    /// <summary>
    /// Used for every attempt; this class never disposes it.
    /// </summary>
    protected readonly HttpClient Http;
    protected readonly string BaseUri;
    /// <summary>
    /// Applies to each single attempt, so a call that is retried after a 401 can take up to twice
    /// this long.
    /// </summary>
    protected readonly TimeSpan Timeout;

    private readonly ILogger _logger;

    // Built once per client, not per request.
    private readonly JsonSerializerOptions _json;

    /// <summary>
    /// When true, both request and response bodies are logged at Debug level after passing through
    /// RawSecrets.Mask.
    /// </summary>
    public bool LogRaw { get; set; }

    // Optional source-generated metadata. Null = reflection fallback.
    protected virtual IJsonTypeInfoResolver TypeInfoResolver => null;
    protected JsonSerializerOptions JsonOptions => _json;
    protected ILogger Logger => _logger;

    /// <summary>
    /// Called on every authenticated attempt, including the retry, so it must read whatever
    /// credentials RenewAuthAsync just refreshed.
    /// </summary>
    protected abstract void ApplyAuth(HttpRequestMessage request);

    protected virtual Task PrepareAuthAsync(CancellationToken ct) => Task.CompletedTask;
    /// <summary>
    /// Returning true is the only thing that triggers the single retry; the default false means a
    /// 401 is returned as is.
    /// </summary>
    protected virtual Task<bool> RenewAuthAsync(CancellationToken ct) => Task.FromResult(false);

    protected RestClientBase(HttpClient http, string baseUri, ILogger logger, TimeSpan? timeout = null)
    {
        Http = http;
        BaseUri = baseUri;
        _logger = logger;
        // Null, zero or negative falls back to 30 seconds, because the lifted comparison null >
        // Zero is false.
        Timeout = timeout > TimeSpan.Zero ? timeout.Value : TimeSpan.FromSeconds(30);
        // TypeInfoResolver is a virtual call made here, before the derived constructor body runs,
        // so an override must not depend on state set there.
        _json = BuildOptions(TypeInfoResolver);
    }

    /// <summary>
    /// Writes skip null properties, reads match names case-insensitively, and numbers may arrive as
    /// strings, so "42" reads into an int.
    /// </summary>
    private static JsonSerializerOptions BuildOptions(IJsonTypeInfoResolver resolver)
    {
        JsonSerializerOptions o = new()
        {
            DefaultIgnoreCondition = System.Text.Json.Serialization.JsonIgnoreCondition.WhenWritingNull,
            PropertyNameCaseInsensitive = true,
            NumberHandling =
                System.Text.Json.Serialization.JsonNumberHandling.AllowReadingFromString,
        };

        // Only the reflection path below adds the string enum converter.
        if (resolver is not null)
        {
            // AOT path: every referenced type is known at compile time. No reflection.
            o.TypeInfoResolver = resolver;
        }
        else
        {
            // Reflection fallback for the non-AOT build.
            ApplyReflectionFallback(o);
        }

        // Freeze it.
        o.MakeReadOnly();
        return o;
    }

    [UnconditionalSuppressMessage("Trimming", "IL2026",
        Justification = "Reflection fallback for non-AOT clients only")]
    [UnconditionalSuppressMessage("AOT", "IL3050",
        Justification = "Reflection fallback for non-AOT clients only")]
    private static void ApplyReflectionFallback(JsonSerializerOptions o)
    {
        // Enums are read and written by name rather than by number.
        o.Converters.Add(new System.Text.Json.Serialization.JsonStringEnumConverter());
        o.TypeInfoResolver = new System.Text.Json.Serialization.Metadata.DefaultJsonTypeInfoResolver();
    }

    /// <summary>
    /// Defaults to the runtime class name, so each subclass reports under its own meter source.
    /// </summary>
    protected virtual string MeterSource => GetType().Name;

    /// <summary>
    /// Returning null makes SendOnceAsync fall back to a generic message built from the status and
    /// a body snippet.
    /// </summary>
    protected virtual (string Error, string Detail)? ParseError(string body, HttpStatusCode status) => null;

    // ────────────────────────────────────────────────────────────────────────
    // The one call every REST method goes through.
    // ────────────────────────────────────────────────────────────────────────

    protected async Task<ApiResponse<T>> SendAsync<T>(
        HttpMethod method, string path,
        object body = null,
        IEnumerable<(string Key, string Value)> filters = null,
        bool auth = true,
        IEnumerable<(string Key, string Value)> extraHeaders = null,
        CancellationToken ct = default,
        bool emptyOk = false)
    {
        // Unauthenticated calls skip PrepareAuthAsync and 401 tracking, so they are never retried.
        if (!auth)
            return await SendOnceAsync<T>(method, path, body, filters, false, extraHeaders, null, emptyOk, ct).ConfigureAwait(false);

        await PrepareAuthAsync(ct).ConfigureAwait(false);

        // Async methods cannot take out or ref parameters, so the 401 flag comes back through this
        // box.
        System.Runtime.CompilerServices.StrongBox<bool> unauthorized = new();
        ApiResponse<T> result = await SendOnceAsync<T>(method, path, body, filters, true, extraHeaders, unauthorized, emptyOk, ct).ConfigureAwait(false);

        // The retry passes no box, so a second 401 is not retried again; if renewal returns false,
        // the first failed result is returned.
        if (unauthorized.Value && await RenewAuthAsync(ct).ConfigureAwait(false))
            result = await SendOnceAsync<T>(method, path, body, filters, true, extraHeaders, null, emptyOk, ct).ConfigureAwait(false);

        return result;
    }

    private async Task<ApiResponse<T>> SendOnceAsync<T>(
        HttpMethod method, string path,
        object body, IEnumerable<(string Key, string Value)> query,
        bool auth, IEnumerable<(string Key, string Value)> headers,
        System.Runtime.CompilerServices.StrongBox<bool> unauthorized,
        bool emptyOk, CancellationToken ct)
    {
        long started = System.Diagnostics.Stopwatch.GetTimestamp();
        string metricName = ApiMeter.NormalizePath(path);
        try
        {
            // Returns before any metric is recorded.
            if (string.IsNullOrWhiteSpace(BaseUri))
                return ApiResponse<T>.Fail("Base URI is not configured");

            using CancellationTokenSource cts = CancellationTokenSource.CreateLinkedTokenSource(ct);
            // The linked source fires on either the caller's token or the timeout; the catch
            // filters below use ct to tell the two apart.
            cts.CancelAfter(Timeout);

            string url = BuildUrl(path, query);
            using HttpRequestMessage request = new(method, url);

            request.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

            if (auth)
                ApplyAuth(request);

            if (headers is not null)
                foreach ((string k, string v) in headers)
                    request.Headers.TryAddWithoutValidation(k, v);

            string requestBody = null;
            if (body is not null)
            {
                // Uses the runtime type rather than object, so the options' resolver must provide
                // metadata for the concrete body type.
                JsonTypeInfo typed = _json.GetTypeInfo(body.GetType());
                requestBody = JsonSerializer.Serialize(body, typed);
                request.Content = new StringContent(requestBody, Encoding.UTF8, "application/json");
            }

            if (LogRaw)
                _logger.LogDebug("RAW → {Stock} {Method} {Url} body={Body}",
                    GetType().Name, method, url, RawSecrets.Mask(requestBody));

            using HttpResponseMessage response = await Http.SendAsync(
                request, HttpCompletionOption.ResponseHeadersRead, cts.Token).ConfigureAwait(false);

            // Headers-only completion means the body is read here, still under the same timeout
            // token.
            string responseBody = await response.Content.ReadAsStringAsync(cts.Token).ConfigureAwait(false);

            // Set on every authenticated first attempt, true only for 401.
            if (unauthorized is not null)
                unauthorized.Value = response.StatusCode == HttpStatusCode.Unauthorized;

            if (LogRaw)
                _logger.LogDebug("RAW ← {Stock} {Method} {Path} {Status} body={Body}",
                    GetType().Name, method, path, (int)response.StatusCode, RawSecrets.Mask(responseBody));

            if (!response.IsSuccessStatusCode)
            {
                (string Error, string Detail)? parsed = ParseError(responseBody, response.StatusCode);
                if (parsed is { } err)
                {
                    _logger.LogError("{Stock} API error {Status} on {Method} {Path}: {Error}",
                        GetType().Name, (int)response.StatusCode, method, path, err.Error);
                    Record<T>(RestOutcome.HttpError, method, metricName, started);
                    return ApiResponse<T>.Fail(err.Error, err.Detail);
                }

                // The snippet is capped at 500 characters, so a 1200-character error body is
                // logged and returned as its first 500.
                string snippet = string.IsNullOrWhiteSpace(responseBody)
                    ? "No body"
                    : responseBody.Trim();
                if (snippet.Length > 500)
                    snippet = snippet.Substring(0, 500);

                _logger.LogError("HTTP {Status} on {Method} {Path}. Body: {Body}",
                    (int)response.StatusCode, method, path, snippet);
                Record<T>(RestOutcome.HttpError, method, metricName, started);
                return ApiResponse<T>.Fail($"HTTP {(int)response.StatusCode} {response.StatusCode}. {snippet}");
            }

            // Without emptyOk, a blank body reaches the deserializer, throws JsonException and is
            // reported as a parse error.
            if (emptyOk && string.IsNullOrWhiteSpace(responseBody))
            {
                Record<T>(RestOutcome.Ok, method, metricName, started);
                return ApiResponse<T>.Success(default);
            }

            // The cast holds because metadata requested for typeof(T) is a JsonTypeInfo<T>.
            JsonTypeInfo<T> typedResponse = (JsonTypeInfo<T>)_json.GetTypeInfo(typeof(T));
            T model = JsonSerializer.Deserialize<T>(responseBody, typedResponse);

            // Recorded as Ok before the null check, so a body of the JSON literal null counts as
            // Ok in metrics yet returns a failure.
            Record<T>(RestOutcome.Ok, method, metricName, started);

            if (model is null)
            {
                _logger.LogWarning("Empty JSON on {Method} {Path}", method, path);
                return ApiResponse<T>.Fail("Empty JSON");
            }

            return ApiResponse<T>.Success(model);
        }
        catch (JsonException jex)
        {
            _logger.LogError(jex, "JSON parse error on {Method} {Path}", method, path);
            Record<T>(RestOutcome.ParseError, method, metricName, started);
            return ApiResponse<T>.Fail($"JSON parse error: {jex.Message}");
        }
        catch (OperationCanceledException) when (!ct.IsCancellationRequested)
        {
            _logger.LogWarning("Timed out after {Seconds:0.#}s on {Method} {Path}",
                Timeout.TotalSeconds, method, path);
            Record<T>(RestOutcome.Timeout, method, metricName, started);
            return ApiResponse<T>.Fail("Request timed out");
        }
        catch (OperationCanceledException)
        {
            _logger.LogWarning("Canceled on {Method} {Path}", method, path);
            Record<T>(RestOutcome.Canceled, method, metricName, started);
            return ApiResponse<T>.Fail("Request canceled");
        }
        catch (HttpRequestException httpEx)
        {
            _logger.LogError(httpEx, "Network error on {Method} {Path}", method, path);
            Record<T>(RestOutcome.NetworkError, method, metricName, started);
            return ApiResponse<T>.Fail($"Network error: {httpEx.Message}");
        }
    }

    private string BuildUrl(string path, IEnumerable<(string Key, string Value)> query)
    {
        string url = BaseUri.TrimEnd('/') + "/" + path.TrimStart('/');
        if (query is null)
            return url;

        // Pairs with a null or empty value are dropped, so [("a","1"),("b","")] yields "?a=1", and
        // if every value is empty no "?" is added.
        List<string> parameters = query
            .Where(q => !string.IsNullOrEmpty(q.Value))
            .Select(q => Uri.EscapeDataString(q.Key) + "=" + Uri.EscapeDataString(q.Value))
            .ToList();

        return parameters.Count > 0 ? url + "?" + string.Join("&", parameters) : url;
    }

    /// <summary>
    /// The path passed here is the normalized metric name, not the raw request path.
    /// </summary>
    private void Record<T>(RestOutcome outcome, HttpMethod method, string path, long started) =>
        ApiMeter.RecordRest(MeterSource, method.Method, path, outcome,
            System.Diagnostics.Stopwatch.GetElapsedTime(started).TotalMilliseconds);
}
