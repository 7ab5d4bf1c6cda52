using System.Collections.Concurrent;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;
using Microsoft.Extensions.Logging;
using GalmeLia.Net.Models;
using GalmeLia.Net.RestClients;

namespace Betfair.Net.Score;

/// <summary>
/// Client for the unauthed Betfair InPlayService — live event scores and timelines. No authentication:
/// anonymous JSON.
/// </summary>
public sealed class BetfairScoreClient : RestClientBase
{
    /// <summary>Base URL of the Betfair InPlayService.</summary>
    public const string Uri = "https://ips.betfair.com/inplayservice/v1/";

    /// <summary>
    /// Upper bound on event ids sent in one scores request; larger sets are split into successive
    /// requests of at most this many.
    /// </summary>
    private const int Chunk = 40;

    /// <summary>
    /// Creates a score client over the supplied <paramref name="http"/> client.
    /// </summary>
    public BetfairScoreClient(HttpClient http, ILogger logger, TimeSpan? timeout = null)
        : base(http, Uri, logger, timeout)
    {
    }

    /// <inheritdoc/>
    protected override IJsonTypeInfoResolver TypeInfoResolver => ScoreJsonContext.Default;

    /// <inheritdoc/>
    protected override void ApplyAuth(HttpRequestMessage request)
    {
        // No authentication required.
    }

    /// <summary>Scores for several events at once. Chunks requests when given more than 40 ids.</summary>
    public async Task<ApiResponse<List<ScoreState>>> GetScoresAsync(IReadOnlyCollection<string> eventIds, CancellationToken ct = default)
    {
        var acc = new List<ScoreState>();
        // Chunks run one after another, so results keep the order of the input ids; an empty
        // collection sends no request and succeeds with an empty list.
        foreach (var chunk in eventIds.Chunk(Chunk))
        {
            var r = await SendAsync<List<ScoreState>>(HttpMethod.Get, "scores", null, Common.Concat(new[] { ("eventIds", string.Join(",", chunk)) }), ct: ct);
            if (!r.IsSuccess)
            {
                // The first failing chunk ends the call and its error is returned; scores gathered
                // from earlier chunks are dropped rather than returned partially.
                return r;
            }

            // A successful chunk with no body contributes nothing instead of failing the whole
            // batch.
            acc.AddRange(r.Data ?? new List<ScoreState>());
        }

        return ApiResponse<List<ScoreState>>.Success(acc);
    }

    /// <summary>Score plus play-by-play timeline for a single event.</summary>
    public Task<ApiResponse<ScoreState>> GetTimelineAsync(string eventId, CancellationToken ct = default) =>
        SendAsync<ScoreState>(HttpMethod.Get, "eventTimeline", null, Common.Concat(new[] { ("eventId", eventId) }), ct: ct);

    /// <summary>
    /// Sent with every request ahead of the call-specific parameter, e.g. a scores call carries
    /// these four pairs plus eventIds.
    /// </summary>
    private static readonly (string, string)[] Common =
    {
        ("alt", "json"),
        ("locale", "en"),
        ("productType", "EXCHANGE"),
        ("regionCode", "UK"),
    };
}
