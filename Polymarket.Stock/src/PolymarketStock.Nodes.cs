/*
 * Resolves a single market or its event from a condition id, and builds the browse tree of nodes
 * for this stock. Both lookups take the first event of the first market that the gamma client
 * returns. GetNodesAsync reads a tier and a path from the parent node id. At the root it lists
 * categories. A "t" path is windowed, narrowed by its '|' segments, and then either split into
 * group nodes or flattened to event nodes. Nodes of tier "m" or "e" get an empty page.
 */
using GalmeLia.Stock;
using Microsoft.Extensions.Logging;
using GalmeLia.Stock.Discovery;
using GalmeLia.Stock.Markets;
using Polymarket.Stock.Browse;
using Polymarket.Net.Api.Models;
using Polymarket.Stock.Market;
using System.Linq;

namespace Polymarket.Stock;

public sealed partial class PolymarketStock : BetStock
{
    /// <inheritdoc />
    public override async Task<StockMarket?> GetMarketAsync(string marketId, CancellationToken ct = default)
    {
        // The condition lookup only yields the event id, so the full event is loaded next and the
        // overload picks the market from it.
        var res = await _gamma.FetchMarketByConditionAsync(marketId, ct);
        var eventId = res.Data?.FirstOrDefault()?.Events?.FirstOrDefault()?.Id;
        if (string.IsNullOrEmpty(eventId)) return null;

        var ev = await GetEventAsync(eventId, ct);
        if (ev == null) return null;
        return await GetMarketAsync(ev, marketId, ct);
    }

    /// <inheritdoc />
    public override async Task<StockEvent?> GetMarketEventAsync(string marketId, CancellationToken ct = default)
    {
        var res = await _gamma.FetchMarketByConditionAsync(marketId, ct);
        // A failed response and an empty list both end as null, so a single warning covers either
        // case.
        var e = res is { IsSuccess: true, Data: { } list } ? list.FirstOrDefault()?.Events?.FirstOrDefault() : null;
        if (e is null || string.IsNullOrEmpty(e.Id))
        {
            Logger.LogWarning("[PM][GetMarketEvent] market {market}: event not read: {err}", marketId, res.Error);
            return null;
        }
        return e.ToStockEvent();
    }

    public async Task<StockNodePage> GetNodesAsync(StockMarketFilter filter, PolyBrowse browse, CancellationToken ct = default)
    {
        // The parse result is ignored, so any tier other than m, e or t, including whatever a
        // failed parse leaves, is served as the root.
        GalmeLia.Stock.Discovery.StockNodeId.TryParse(filter.ParentId, out var tier, out var value);
        if (tier is "m" or "e") return new StockNodePage { Nodes = [] };
        if (tier != "t")
        {
            if (!string.IsNullOrWhiteSpace(filter.Search)) return await SearchNodesAsync(filter, ct);

            var categories = await GetCategoriesAsync(ct);
            return new StockNodePage
            {
                Nodes = categories.Select(c =>
                    new StockNode
                    {
                        Id = GalmeLia.Stock.Discovery.StockNodeId.Make("t", c.Slug),
                        Name = c.Name,
                        Level = StockNodeLevel.Group,
                        HasChildren = true,
                    }).ToList()
            };
        }

        // The first segment selects the category window and the remaining segments narrow it; for
        // example, a value a|b windows by a and narrows by b.
        var parts = value.Split('|');
        var subset = await WindowAsync(parts[0], filter, browse, ct);

        subset = await NarrowAsync(subset, parts, ct);

        if (!string.IsNullOrWhiteSpace(filter.Search))
        {
            // Every space-separated term must occur in the title, ignoring case, and events
            // without a title are dropped.
            var terms = filter.Search.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            return new StockNodePage
            {
                Nodes = ToEventNodes([.. subset.Where(e =>
                        e.Title is { } title && terms.All(t => title.Contains(t, StringComparison.OrdinalIgnoreCase)))], filter)
            };
        }
        // With more than three segments no further grouping is offered, so the events are listed
        // directly.
        if (parts.Length > 3) return new StockNodePage { Nodes = ToEventNodes(subset, filter) };

        var groups = await GroupsAsync(subset, parts, ct);
        // Fewer than two groups would only add an empty level, so the events are listed instead.
        if (groups.Count < 2) return new StockNodePage { Nodes = ToEventNodes(subset, filter) };
        var nodes = groups.Select(g =>
        {
            // A league with a country gets no logo because Country is set, a league without a
            // country uses its own logo, and a non-league group uses the icon its events share.
            var league = LeagueOf(g.Item1);
            return new StockNode
            {
                Id = GalmeLia.Stock.Discovery.StockNodeId.Make("t", value + '|' + g.Item1),
                Name = g.Item2,
                Level = StockNodeLevel.Group,
                ParentId = filter.ParentId,
                HasChildren = true,
                ChildCount = g.Item3,
                Country = league?.Country,
                LogoUrl = league is not null ? (league.Country is null ? league.Logo : null) : subset.SharedIcon(g.Item1),
            };
        }).ToList();

        // Events matched by no group are collected under a "!" segment so they stay reachable.
        var uncovered = subset.Uncovered(groups);
        if (uncovered.Count > 0)
            nodes.Add(new StockNode
            {
                Id = GalmeLia.Stock.Discovery.StockNodeId.Make("t", value + "|!"),
                Name = UngroupedLabel,
                Level = StockNodeLevel.Group,
                ParentId = filter.ParentId,
                HasChildren = true,
                ChildCount = uncovered.Count,
            });
        return new StockNodePage { Nodes = nodes };
    }
}
