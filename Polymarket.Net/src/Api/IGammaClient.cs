using Polymarket.Net.Api.Models;

using System.Collections.Generic;
using System.Threading.Tasks;

namespace Polymarket.Net.Api;

/// <summary>
/// Gamma API client - events, sports, tags.
/// </summary>
public interface IGammaClient
{
    /// <summary>GET /events</summary>
    /// <param name="limit">Max number of events to return.</param>
    /// <param name="offset">Number of events to skip.</param>
    /// <param name="active">Only active events if true.</param>
    /// <param name="slug">Filter by event slug.</param>
    /// <param name="sportsMarketType">Sports market type filter (moneyline, spreads, totals, child_moneyline).</param>
    Task<List<GammaEvent>> GetEventsAsync(int? limit, int? offset, bool active, string? slug, string? sportsMarketType, CT ct);

    /// <summary>GET /sports</summary>
    Task<List<GammaSportRow>> GetSportsAsync(CT ct);

    /// <summary>GET /tags</summary>
    /// <param name="limit">Max number of tags to return.</param>
    Task<List<GammaTag>> GetAllTagsAsync(int? limit, CT ct);

    /// <summary>GET /events/{id}</summary>
    Task<GammaEvent> GetEventByIdAsync(string eventId, CT ct);

    /// <summary>GET /events/slug/{slug}</summary>
    Task<GammaEvent> GetEventBySlugAsync(string slug, CT ct);

    /// <summary>GET /markets</summary>
    /// <param name="limit">Max number of markets to return.</param>
    /// <param name="offset">Number of markets to skip.</param>
    /// <param name="conditionId">Filter by condition id.</param>
    /// <param name="active">Only active markets if true.</param>
    /// <param name="tagId">Filter by tag id.</param>
    Task<List<GammaMarket>> GetMarketsAsync(int? limit, int? offset, string? conditionId, bool? active, string? tagId, CT ct);

    /// <summary>GET /markets/{id}</summary>
    Task<GammaMarket> GetMarketByIdAsync(string marketId, CT ct);

    /// <summary>GET /markets/slug/{slug}</summary>
    Task<GammaMarket> GetMarketBySlugAsync(string slug, CT ct);

    /// <summary>GET /tags/{id}</summary>
    Task<GammaTag> GetTagByIdAsync(string tagId, CT ct);

    /// <summary>GET /tags/slug/{slug}</summary>
    Task<GammaTag> GetTagBySlugAsync(string slug, CT ct);

    /// <summary>GET /tags/{id}/related-tags</summary>
    Task<List<GammaTag>> GetRelatedTagsByTagIdAsync(string tagId, CT ct);

    /// <summary>GET /tags/slug/{slug}/related-tags</summary>
    Task<List<GammaTag>> GetRelatedTagsBySlugAsync(string slug, CT ct);

    /// <summary>GET /tags/{id}/related-tags/tags</summary>
    Task<List<GammaTag>> GetTagsRelatedToTagIdAsync(string tagId, CT ct);

    /// <summary>GET /tags/slug/{slug}/related-tags/tags</summary>
    Task<List<GammaTag>> GetTagsRelatedToTagSlugAsync(string slug, CT ct);
}
