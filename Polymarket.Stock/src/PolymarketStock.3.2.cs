using System.Text.Json;
using Polymarket.Net;
using Polymarket.Net.Api;
using Polymarket.Net.Orders;
using GalmeLia.Net.Models;
using GalmeLia.Stock;

namespace Polymarket.Stock;

public sealed partial class PolymarketStock : BetStock
{
    /// <summary>
    /// Folds one CLOB market onto GalmeLia's <see cref="StockMarket"/>.
    /// </summary>
    private static StockMarket ToVenueMarket(ClobMarket m, decimal takerFeeRate,
        string? eventId = null, string? eventName = null, string? gameId = null, string? iconUrl = null)
    {
        // An unparseable or missing start time leaves the market never in play.
        var start = ParseGameTime(m.GameStartTime);
        var market = new PolymarketMarket
        {
            Id = m.ConditionId,
            Name = m.Question,
            EventId = eventId,
            EventName = eventName,
            GameId = gameId,
            IconUrl = iconUrl,
            State = m.Active == true && m.Closed != true && (m.AcceptingOrders == true || (m.AcceptingOrders == null && m.EnableOrderBook == true))
                ? StockMarketState.Active : StockMarketState.Suspended,
            BetDelaySeconds = m.SecondsDelay,
            FeeRate = takerFeeRate,
            InPlay = start.HasValue && start.Value <= DateTimeOffset.UtcNow && m.Closed != true,
            StartAt = start,
            EndAt = m.EndDateIso,
            Runners = Runners((m.Tokens ?? []).Where(t => t.TokenId != null)
                .Select(t => (StockRunner)new PolymarketRunner { Id = t.TokenId!, Title = t.Outcome ?? "" }).ToList()),
        };
        return market;
    }

    /// <summary>
    /// Gamma's two parallel string-encoded-JSON arrays, paired by index; a
    /// parse failure yields no runners, never a crash.
    /// </summary>
    private static IReadOnlyList<StockRunner> BuildOutcomes(string? outcomesJson, string? tokenIdsJson)
    {
        var names = ParseJsonStringArray(outcomesJson);
        var ids = ParseJsonStringArray(tokenIdsJson);
        // A count mismatch means the name and id arrays cannot be paired by index, so the market
        // gets no runners rather than misnamed ones.
        if (ids.Count == 0 || ids.Count != names.Count) return [];

        var outcomes = new List<StockRunner>(ids.Count);
        for (var i = 0; i < ids.Count; i++)
            outcomes.Add(new PolymarketRunner { Id = ids[i], Title = names[i] });
        return Runners(outcomes);
    }

    /// <summary>
    /// Turns a market's outcomes into its runners. A two-outcome market pairs
    /// each outcome with the other as its complement; a yes/no pair then
    /// collapses to its first outcome. Any other market keeps every outcome.
    /// </summary>
    private static IReadOnlyList<StockRunner> Runners(List<StockRunner> outcomes)
    {
        // Only exactly two outcomes are paired; one outcome or three and more stay as given, with
        // no complement.
        if (outcomes.Count == 2)
            outcomes = [Paired(outcomes[0], outcomes[1]), Paired(outcomes[1], outcomes[0])];
        // After pairing, both outcomes carry each other's id as complement, so keeping only the
        // first of a yes/no pair loses no leg; a pair of any other names keeps both rows, each
        // pointing at the other.
        return IsYesNo(outcomes.Select(o => o.Title))
            ? [outcomes[0]]
            : outcomes;
    }

    private static StockRunner Paired(StockRunner outcome, StockRunner other) => new PolymarketRunner
    {
        Id = outcome.Id,
        Title = outcome.Title,
        IconUrl = outcome.IconUrl,
        ComplementId = other.Id,
    };

    /// <summary>
    /// A yes/no pair is one runner — the market's first token, never its
    /// complement as a separate row; everything else passes through whole.
    /// </summary>
    private static List<ClobToken> RunnerTokens(List<ClobToken> tokens)
    {
        // Any other set of tokens, including one or three and more, passes through unchanged.
        if (!IsYesNo(tokens.Select(t => t.Outcome))) return tokens;
        // Only the first token stays as the row; its complement is still reachable through the
        // remembered legs.
        return [tokens[0]];
    }

    /// <summary>
    /// Two outcomes deciding one condition are complements — the (Yes, No) and
    /// (Up, Down) pairs Polymarket prices as p and 1-p.
    /// </summary>
    private static bool IsYesNo(IEnumerable<string?> names) => PolymarketLegs.IsYesNo(names);

    /// <summary>
    /// Remembers what a market's token legs mean, for trading.
    /// </summary>
    private void Remember(string? conditionId, List<ClobToken>? tokens)
    {
        // An empty id or an empty token list leaves any earlier legs for that market untouched.
        if (conditionId is null or { Length: 0 } || tokens is not { Count: > 0 }) return;
        // Tokens without an id are dropped, as they cannot be traded.
        var legs = PolymarketLegs.Of(tokens.Where(t => t.TokenId is { Length: > 0 })
            .Select(t => (TokenId: t.TokenId!, Outcome: t.Outcome)));
        // The dictionary is shared across calls, so writes go under the same lock as reads; a
        // later call for the same condition replaces the earlier legs.
        lock (_legsLock) _legs[conditionId] = legs;
    }

    private PolymarketLegs? KnownLegs(string? conditionId)
    {
        if (conditionId is not { Length: > 0 }) return null;
        lock (_legsLock)
            return _legs.TryGetValue(conditionId, out var legs) ? legs : null;
    }

    private async Task<PolymarketLegs?> LegsAsync(string? conditionId, CancellationToken ct)
    {
        // Memory is checked first so a known market costs no venue call.
        var legs = KnownLegs(conditionId);
        if (legs is not null) return legs;
        if (conditionId is not { Length: > 0 } id) return null;
        // A trade can outlive the client that placed it — a stock reloaded — so
        // an unknown market is asked the venue once, and answered from memory
        // afterwards.
        var market = await _clob!.FetchMarketAsync(id, ct);
        // Remembered before returning, so the next lookup for this id is answered from memory; a
        // reply with no tokens stores nothing and the result is null.
        Remember(id, market.Data?.Tokens);
        // Read back through memory so the answer is the same legs any later caller gets.
        return KnownLegs(id);
    }

    private static List<string> ParseJsonStringArray(string? json)
    {
        if (string.IsNullOrWhiteSpace(json)) return [];
        try
        {
            // A JSON null literal deserializes to null and becomes an empty list.
            return JsonSerializer.Deserialize(json, PolymarketJsonContext.Default.ListString) ?? [];
        }
        catch (JsonException)
        {
            // Malformed JSON gives an empty list, which makes the caller return no runners.
            return [];
        }
    }

    /// <summary>A probability strictly between 0 and 1 as decimal odds; anything else has none.</summary>
    private static decimal? ToDecimalOdds(decimal prob)
    {
        // Written as negated comparisons so 0, 1 and anything outside the open interval all yield
        // null; 1/0 would throw and 1/1 gives odds of 1, which pays nothing.
        if (!(prob > 0m) || !(prob < 1m)) return null;
        // A price of 0.4 gives 1/0.4 = 2.5; 0.3 gives 3.333333 after rounding to six places.
        return Math.Round(1m / prob, 6);
    }

    private static decimal ToMoney(decimal shares, decimal prob) => PolyStake.Stake(shares, prob);

    private static decimal ToShares(decimal money, decimal odds) => PolyStake.Shares(money, odds);

    private static DateTimeOffset? ParseGameTime(string? iso)
    {
        // Null and unparseable text both give null instead of throwing.
        if (!DateTimeOffset.TryParse(iso, out var time)) return null;
        return time;
    }

    /// <summary>A positive number is Unix seconds; anything else parses as a date string.</summary>
    private static DateTimeOffset? ParseMatchTime(string? raw)
    {
        // Zero, negative and non-numeric input fall through to date parsing, so "0" is read as a
        // date string, not the Unix epoch.
        if (!long.TryParse(raw, out var seconds) || seconds <= 0) return ParseGameTime(raw);
        return DateTimeOffset.FromUnixTimeSeconds(seconds);
    }

    /// <summary>Timeout for browse reads.</summary>
    private static readonly TimeSpan BrowseTimeout = TimeSpan.FromSeconds(12);

    /// <summary>
    /// Polymarket's site navigation slugs, which carry no venue meaning.
    /// </summary>
    private static readonly string[] SiteNav = ["politics", "sports", "crypto", "finance", "geopolitics", "earnings", "tech", "pop-culture", "world", "economy", "science", "elections"];

    /// <summary>
    /// Generic top-level domains.
    /// </summary>
    private static readonly string[] GenericDomains = ["com", "org", "net", "tv", "io", "co", "info", "app", "gg", "me", "us", "int"];

    /// <summary>
    /// How fresh a token's book must be.
    /// </summary>
    private static readonly TimeSpan LivenessAge = TimeSpan.FromSeconds(30);

    /// <summary>
    /// Re-check cadence for an event's terms.
    /// </summary>
    private static readonly TimeSpan TermsRetry = TimeSpan.FromMinutes(5);

    /// <summary>
    /// One outcome token's order book: bid and ask levels keyed by price.
    /// </summary>
    private sealed class TokenBook
    {
        public readonly SortedDictionary<decimal, decimal> Bids = new();
        public readonly SortedDictionary<decimal, decimal> Asks = new();
    }

    /// <summary>
    /// One Gamma competition as the browse tree makes it.
    /// <see cref="Logo"/> is Gamma's badge.
    /// </summary>
    private sealed record League(string Name, string? Sport, string? Country, string? Logo);

    /// <summary>One liveness tag as the probe's diagnostic makes it.</summary>
    private sealed record TagTally(string Label, bool Published, HashSet<string> Events)
    {
        public int Count => Events.Count;
    }

    /// <summary>
    /// One parsed runner of an event, with the complement leg's token
    /// (<see cref="NoTokenId"/>).
    /// </summary>
    private sealed class EventRunner
    {
        public required string ConditionId { get; init; }
        public required string TokenId { get; init; }
        public string? NoTokenId { get; init; }
        public required string Title { get; init; }
        public string? IconUrl { get; init; }
        public decimal Price { get; init; }
    }

    /// <summary>
    /// One market's rows off the wallet's portfolio: the largest holding as
    /// the lead, value and cost summed over the legs, P&amp;L as
    /// <see cref="PolyPosition.CashPnl"/> plus <see cref="PolyPosition.RealizedPnl"/>.
    /// </summary>
    private sealed class MarketPosition
    {
        /// <summary>The row the section is drawn from: the largest holding.</summary>
        public PolyPosition? Lead { get; private set; }
        public string? LeadAsset { get; private set; }
        public decimal Value { get; private set; }
        public decimal Cost { get; private set; }
        public decimal Pnl { get; private set; }

        /// <summary>Every leg redeemable.</summary>
        public bool Settled { get; private set; } = true;

        public void Add(PolyPosition leg, string? asset)
        {
            // A strictly larger size replaces the lead, so on equal sizes the earlier leg stays
            // lead; a missing size counts as 0.
            if (Lead is null || (leg.Size ?? 0) > (Lead.Size ?? 0))
            {
                Lead = leg;
                LeadAsset = asset;
            }
            Value += leg.CurrentValue ?? 0;
            Cost += leg.InitialValue ?? 0;
            // Each leg adds cash P&L and realized P&L; a missing figure counts as 0.
            Pnl += (leg.CashPnl ?? 0) + (leg.RealizedPnl ?? 0);
            // Starts true and any non-redeemable leg clears it, so a market with no legs added
            // reads as settled.
            Settled &= leg.Redeemable;
        }
    }
}
