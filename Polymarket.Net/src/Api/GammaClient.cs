/*
 * Builds request paths for the Gamma REST endpoints and passes each one to the inherited GetAsync,
 * together with the matching source-generated type info from PolymarketJsonContext, returning the
 * deserialized models. The list methods start from a fixed query string and append only the
 * optional filters that were supplied. The single-item and related-tag methods put an escaped id
 * or slug into the path instead. The HttpClient and optional logger go straight to the ApiClient
 * base, and every call awaits with ConfigureAwait(false).
 */
using Polymarket.Net.Api.Models;
using Polymarket.Net.Internal;

using GalmeLia.Net;

using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

namespace Polymarket.Net.Api;

/// <inheritdoc cref="IGammaClient"/>
public sealed class GammaClient : ApiClient, IGammaClient
{
    private static readonly HttpMethod Get = HttpMethod.Get;

    /// <inheritdoc cref="GammaClient"/>
    public GammaClient(HttpClient http, ILogger? log = null) : base (http, log)
    {
    }

    /// <inheritdoc/>
    public async Task<List<GammaEvent>> GetEventsAsync(
        int?     limit,
        int?     offset,
        bool     active,
        string?  slug,
        string?  sportsMarketType,
        CT       ct)
    {
        // Events always come newest id first and exclude closed ones, so later parameters can all
        // start with "&".
        var q = "?order=id&ascending=false&closed=false";
        if (active) q += "&active=true";
        // The property pattern unwraps the nullable, so a limit of 0 is still sent while null
        // omits the parameter.
        if (limit is { } lim)                   q += $"&limit={lim}";
        if (offset is { } off)                  q += $"&offset={off}";
        // Escaping keeps reserved characters in the value from splitting the query: active true,
        // limit 20 and slug "a b" produce
        // "?order=id&ascending=false&closed=false&active=true&limit=20&slug=a%20b".
        if (slug is not null)                   q += $"&slug={Uri.EscapeDataString(slug)}";
        // The single value is sent under the plural key sports_market_types.
        if (sportsMarketType is not null)       q += $"&sports_market_types={Uri.EscapeDataString(sportsMarketType)}";

        // The List type info must match the endpoint's array response, and it only exists because
        // List<GammaEvent> is registered in PolymarketJsonContext.
        return await GetAsync("/events" + q, PolymarketJsonContext.Default.ListGammaEvent, ct).ConfigureAwait(false);
    }

    /// <inheritdoc/>
    public async Task<List<GammaSportRow>> GetSportsAsync(CT ct)
        => await GetAsync("/sports", PolymarketJsonContext.Default.ListGammaSportRow, ct).ConfigureAwait(false);

    /// <inheritdoc/>
    public async Task<List<GammaTag>> GetAllTagsAsync(
        int?    limit,
        CT      ct)
    {
        // Tags are listed oldest id first, unlike events and markets.
        var q = "?order=id&ascending=true";
        if (limit is { } lim) q += $"&limit={lim}";
        return await GetAsync("/tags" + q, PolymarketJsonContext.Default.ListGammaTag, ct).ConfigureAwait(false);
    }

    /// <inheritdoc/>
    public async Task<GammaEvent> GetEventByIdAsync(
        string  eventId,
        CT      ct)
        => await GetAsync($"/events/{Uri.EscapeDataString(eventId)}", PolymarketJsonContext.Default.GammaEvent, ct).ConfigureAwait(false);

    /// <inheritdoc/>
    public async Task<GammaEvent> GetEventBySlugAsync(
        string  slug,
        CT      ct)
        => await GetAsync($"/events/slug/{Uri.EscapeDataString(slug)}", PolymarketJsonContext.Default.GammaEvent, ct).ConfigureAwait(false);

    /// <inheritdoc/>
    public async Task<List<GammaMarket>> GetMarketsAsync(
        int?          limit,
        int?          offset,
        string?       conditionId,
        bool?         active,
        string?       tagId,
        CT            ct)
    {
        // Unlike the other list methods, markets have no fixed base filter, so the query starts
        // empty.
        var q = "?";
        // A null active adds no ordering or closed filter; true asks for open active markets and
        // false asks only for closed ones, with no active flag.
        if (active is bool act)
            q += "order=id&ascending=false&" + (act ? "closed=false&active=true" : "closed=true");
        
        // With active null the first appended filter follows "?" directly, e.g. limit 10 alone
        // gives "/markets?&limit=10", and no filters at all give "/markets?".
        if (limit is { } lim) q += $"&limit={lim}";
        if (offset is { } off) q += $"&offset={off}";
        // A single condition id is sent under the plural key condition_ids.
        if (conditionId is not null) q += $"&condition_ids={Uri.EscapeDataString(conditionId)}";
        if (tagId is not null) q += $"&tag_id={Uri.EscapeDataString(tagId)}";

        return await GetAsync("/markets" + q, PolymarketJsonContext.Default.ListGammaMarket, ct).ConfigureAwait(false);
    }

    /// <inheritdoc/>
    public async Task<GammaMarket> GetMarketByIdAsync(
        string  marketId,
        CT      ct)
        => await GetAsync($"/markets/{Uri.EscapeDataString(marketId)}", PolymarketJsonContext.Default.GammaMarket, ct).ConfigureAwait(false);

    /// <inheritdoc/>
    public async Task<GammaMarket> GetMarketBySlugAsync(
        string  slug,
        CT      ct)
        => await GetAsync($"/markets/slug/{Uri.EscapeDataString(slug)}", PolymarketJsonContext.Default.GammaMarket, ct).ConfigureAwait(false);

    /// <inheritdoc/>
    public async Task<GammaTag> GetTagByIdAsync(
        string  tagId,
        CT      ct)
        => await GetAsync($"/tags/{Uri.EscapeDataString(tagId)}", PolymarketJsonContext.Default.GammaTag, ct).ConfigureAwait(false);

    /// <inheritdoc/>
    public async Task<GammaTag> GetTagBySlugAsync(
        string  slug,
        CT      ct)
        => await GetAsync($"/tags/slug/{Uri.EscapeDataString(slug)}", PolymarketJsonContext.Default.GammaTag, ct).ConfigureAwait(false);

    /// <inheritdoc/>
    public async Task<List<GammaTag>> GetRelatedTagsByTagIdAsync(
        string  tagId,
        CT      ct)
        => await GetAsync($"/tags/{Uri.EscapeDataString(tagId)}/related-tags", PolymarketJsonContext.Default.ListGammaTag, ct).ConfigureAwait(false);

    /// <inheritdoc/>
    public async Task<List<GammaTag>> GetRelatedTagsBySlugAsync(
        string  slug,
        CT      ct)
        => await GetAsync($"/tags/slug/{Uri.EscapeDataString(slug)}/related-tags", PolymarketJsonContext.Default.ListGammaTag, ct).ConfigureAwait(false);

    /// <inheritdoc/>
    public async Task<List<GammaTag>> GetTagsRelatedToTagIdAsync(
        string  tagId,
        CT      ct)
        => await GetAsync($"/tags/{Uri.EscapeDataString(tagId)}/related-tags/tags", PolymarketJsonContext.Default.ListGammaTag, ct).ConfigureAwait(false);

    /// <inheritdoc/>
    public async Task<List<GammaTag>> GetTagsRelatedToTagSlugAsync(
        string  slug,
        CT      ct)
        => await GetAsync($"/tags/slug/{Uri.EscapeDataString(slug)}/related-tags/tags", PolymarketJsonContext.Default.ListGammaTag, ct).ConfigureAwait(false);
}
