/*
 * Checks RestClientBase through TokenClient, which fakes an auth flow. PrepareAuthAsync sets the
 * token to old only when none is set, RenewAuthAsync always switches it to new, and ApplyAuth puts
 * the current token in a Bearer header. A Loopback server records each request and answers 401 to
 * anything but the new token, so one call shows the prepare, refuse, renew and retry order. Every
 * call sends the same query filters and extra header. The tests also check masking in the raw logs
 * and how error bodies become ApiResponse errors.
 */
using System.Collections.Concurrent;
using System.Net;
using System.Text;
using GalmeLia.Net.Models;
using GalmeLia.Net.RestClients;
using Microsoft.Extensions.Logging;
using Xunit;

namespace GalmeLia.Tests.Net;

public class RestClientBaseTests
{
    public sealed record Reply(string Value);

    private sealed class TokenClient(HttpClient http, string baseUri, ILogger logger) : RestClientBase(http, baseUri, logger)
    {
        public string? Token;
        public int Prepared, Renewed;

        protected override void ApplyAuth(HttpRequestMessage request) =>
            request.Headers.TryAddWithoutValidation("Authorization", "Bearer " + Token);

        protected override Task PrepareAuthAsync(CancellationToken ct)
        {
            Prepared++;
            Token ??= "old";
            return Task.CompletedTask;
        }

        protected override Task<bool> RenewAuthAsync(CancellationToken ct)
        {
            Renewed++;
            Token = "new";
            return Task.FromResult(true);
        }

        /// <summary>
        /// Only bodies that start with an error object are parsed; returning null leaves the base
        /// class to build its own message from the status and body.
        /// </summary>
        protected override (string Error, string Detail)? ParseError(string body, HttpStatusCode status) =>
            body.StartsWith("{\"error\"") ? ("bad order", "E42") : null;

        /// <summary>
        /// The empty filter is left out of the query string, since the recorded paths carry only
        /// q=1.
        /// </summary>
        public Task<ApiResponse<Reply>> Call(HttpMethod method, string path, object? body = null, bool auth = true) =>
            SendAsync<Reply>(method, path, body, filters: [("q", "1"), ("empty", "")], auth: auth,
                extraHeaders: [("X-Test", "yes")], ct: TestContext.Current.CancellationToken);
    }

    private static async Task Answer(HttpListenerContext c, int status, string body)
    {
        c.Response.StatusCode = status;
        var bytes = Encoding.UTF8.GetBytes(body);
        await c.Response.OutputStream.WriteAsync(bytes);
        c.Response.Close();
    }

    [Fact]
    public async Task SendAsync_prepares_renews_on_401_retries_once_and_masks_secrets_in_raw_logs()
    {
        var seen = new ConcurrentQueue<string>();
        using var server = new Loopback(async c =>
        {
            var body = await new StreamReader(c.Request.InputStream).ReadToEndAsync();
            var auth = c.Request.Headers["Authorization"];
            seen.Enqueue($"{c.Request.HttpMethod} {c.Request.Url!.PathAndQuery} {auth} {c.Request.Headers["X-Test"]} {body}");
            // Anything without the renewed token is refused, and /always401 is refused even with
            // it, so the test can check the single retry.
            if (c.Request.Url.AbsolutePath == "/always401" || auth != "Bearer new")
                await Answer(c, 401, "{}");
            else
                await Answer(c, 200, "{\"value\":\"ok\",\"secret\":\"s3cr3t\"}");
        });
        var log = new ListLogger();
        // LogRaw makes the client log raw bodies, and the checks below expect secret values to be
        // masked in them.
        var client = new TokenClient(new HttpClient(), server.Url, log) { LogRaw = true };

        var ok = await client.Call(HttpMethod.Post, "/orders", new { apiKey = "k-123", size = 2 });

        Assert.True(ok.IsSuccess);
        Assert.Equal("ok", ok.Data!.Value);
        // One call: prepare sets old, the first request gets 401, renew sets new, and the retry
        // with the same body succeeds.
        Assert.Equal((1, 1), (client.Prepared, client.Renewed));
        Assert.Equal(
            ["POST /orders?q=1 Bearer old yes {\"apiKey\":\"k-123\",\"size\":2}",
             "POST /orders?q=1 Bearer new yes {\"apiKey\":\"k-123\",\"size\":2}"],
            seen);
        // The values of apiKey and secret are replaced by *** in every logged line, both in the
        // request body and in the response.
        Assert.DoesNotContain(log.Lines, l => l.Contains("k-123") || l.Contains("s3cr3t"));
        Assert.Contains(log.Lines, l => l.Contains("\"apiKey\":\"***\""));
        Assert.Contains(log.Lines, l => l.Contains("\"secret\":\"***\""));

        // A second 401 after renewal is final: one renewal, two requests.
        seen.Clear();
        var refused = await client.Call(HttpMethod.Get, "/always401");
        Assert.False(refused.IsSuccess);
        Assert.StartsWith("HTTP 401", refused.Error);
        // Prepare runs again on each authenticated call but keeps the new token. The retry also
        // gets 401 and is returned as the failure with no further renewal, which gives 2 prepares
        // and 2 renewals in total and 2 requests in this call.
        Assert.Equal((2, 2, 2), (client.Prepared, client.Renewed, seen.Count));
    }

    [Fact]
    public async Task SendAsync_reports_parsed_and_unparsed_errors_and_skips_auth_when_asked()
    {
        using var server = new Loopback(c => c.Request.Url!.AbsolutePath == "/bad"
            ? Answer(c, 400, "{\"error\":\"bad order\",\"code\":\"E42\"}")
            : Answer(c, 503, "  down for maintenance  "));
        var client = new TokenClient(new HttpClient(), server.Url, new ListLogger());

        // With auth false, neither prepare nor renew runs, as the zero counters below show.
        var parsed = await client.Call(HttpMethod.Get, "/bad", auth: false);
        var plain = await client.Call(HttpMethod.Get, "/down", auth: false);

        Assert.Equal(("bad order", "E42"), (parsed.Error, parsed.ErrorCode));
        // An unparsed error reads as HTTP, the status code and its name, then the body with its
        // surrounding spaces trimmed.
        Assert.Equal("HTTP 503 ServiceUnavailable. down for maintenance", plain.Error);
        Assert.Null(plain.ErrorCode);
        Assert.Equal((0, 0), (client.Prepared, client.Renewed));
    }
}
