/*
 * Holds the events and tags from a search; each list is null when absent.
 */
namespace Polymarket.Net.Api.Models;

/// <summary>Envelope returned by <c>GET /public-search?q=</c>.</summary>
public sealed class GammaSearchResult
{
    public List<GammaEvent>? Events { get; init; }

    public List<GammaTag>? Tags { get; init; }

    /// <summary>
    /// Stays -1 when the response omits this field.
    /// </summary>
    public int Pagination { get; init; } = -1;
}
