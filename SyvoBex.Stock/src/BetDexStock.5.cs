/*
 * Reads the public catalogue: filtered market pages, browse-tree nodes (sport, then event, then
 * market), a cached catalogue of sports, leagues and events, single-market detail, and ladder and
 * book snapshots. Market responses carry related events, event groups and subcategories, and
 * Summaries joins them so each StockMarket gets its event and sport. The browse catalogue is
 * loaded once and shared as a task, and it is loaded again after InvalidateBrowse or after a
 * failed or cancelled load.
 */
using SyvoBex.Net.Api;
using SyvoBex.Stock.Discovery;
using Microsoft.Extensions.Logging;
using R=GalmeLia.Stock.Discovery;
using GalmeLia.Net.Models;
using GalmeLia.Stock.Discovery;
using GalmeLia.Stock.Markets;
using GalmeLia.Stock.Prices;
using GalmeLia.Stock.Stream;

namespace SyvoBex.Stock;

/// <summary>Reads the public BetDEX market catalogue and price data.</summary>
public sealed partial class BetDexStock
{
  public async Task<StockMarketPage> GetMarketsAsync(StockMarketFilter query, CancellationToken ct = default)
  {
    // Closed markets are left out unless IncludeClosed is set. Dates are sent in UTC round-trip
    // format, and PageToken is sent as the page number.
    var items = new List<(string Key, string? Value)>
    {
      ("size", query.Limit.ToString())
    };
    if (!query.IncludeClosed) items.Add(("statuses", nameof(Status.Open)));
    if (query.EventId is { } e) items.Add(("eventIds", e));
    if (query.InPlayOnly) items.Add(("inPlayStatuses", nameof(InPlayStatus.InPlay)));
    if (query.From is { } from) items.Add(("fromDateTime", from.ToUniversalTime().ToString("o")));
    if (query.To is { } to) items.Add(("toDateTime", to.ToUniversalTime().ToString("o")));
    if (query.PageToken is { } p) items.Add(("page", p));
    // TypeId is used only when there is no EventId. The active events of that category are fetched
    // first and each one is added as an eventIds filter. No events gives an empty page without
    // calling the markets endpoint.
    if (query.TypeId is { } t && query.EventId == null)
    {
      var eventsResponse = await _rest.FetchEventsAsync([("categoryIds", t), ("active", "true")], ct);
      var eventIds = (eventsResponse.Data ?? []).Where(e => e.Id != null).Select(e => e.Id!).ToList();
      if (eventIds.Count == 0) return new StockMarketPage { Markets = [] };
      items.AddRange(eventIds.Select(id => ("eventIds", id)));
    }
    var response = await _rest.FetchMarketsEnvelopeAsync(items, ct);
    // Unlike GetSectionsAsync, a failure here returns an empty page instead of throwing.
    if (!response.IsSuccess || response.Data?.Markets == null)
      return new StockMarketPage { Markets = [] };
    var summaries = Summaries(response.Data);
    var meta = response.Data.Meta?.Page;
    // The next token is PageNumber + 1 while that is below TotalPages: page 0 of 3 gives "1", and
    // page 2 of 3 gives no token.
    var hasNext = meta?.PageNumber is { } number && meta.TotalPages is { } pages && number + 1 < pages;
    return new StockMarketPage
    {
      Markets = summaries,
      NextPageToken = hasNext ? (meta!.PageNumber!.Value + 1).ToString() : null
    };
  }
  /// <summary>
  /// Each market is joined to event, event group and subcategory through the first id at each step,
  /// with the subcategory used as the sport. A missing link leaves the later fields null. A market
  /// not Open is Closed, Open and suspended is Suspended, and otherwise Open. Runners are left
  /// empty here and only GetMarketAsync fills them.
  /// </summary>
  private static List<StockMarket> Summaries(PagedMarketResponse data)
  {
    var eventsById = (data.Events ?? []).Where(e => e.Id != null).ToDictionary(e => e.Id!);
    var groupsById = (data.EventGroups ?? []).Where(g => g.Id != null).ToDictionary(g => g.Id!);
    var subcategoriesById = (data.Subcategories ?? []).Where(s => s.Id != null).ToDictionary(s => s.Id!);
    return (data.Markets ?? [])
      .Where(m => m.Id != null)
      .Select(m =>
      {
        var eventId = m.Event?.Ids?.FirstOrDefault();
        var ev = eventId is null ? null : eventsById.GetValueOrDefault(eventId);
        var groupId = ev?.EventGroup?.Ids?.FirstOrDefault();
        var group = groupId is null ? null : groupsById.GetValueOrDefault(groupId);
        var subId = group?.Subcategory?.Ids?.FirstOrDefault();
        var sp = subId is null ? null : subcategoriesById.GetValueOrDefault(subId);
        return new StockMarket
        {
          Id = m.Id!,
          Name = m.Name,
          EventId = m.Event?.Ids?.FirstOrDefault(),
          EventName = ev?.Name,
          State = m.Status != Status.Open ? StockMarketState.Closed : m.Suspended == true ? StockMarketState.Suspended : StockMarketState.Open,
          InPlay = m.InPlayStatus == InPlayStatus.InPlay,
          BetDelaySeconds = m.InPlayDelay,
          SportId = sp?.Id,
          SportName = sp?.Name,
          StartAt = ev?.ExpectedStartTime,
          Runners = []
        };
      })
      .ToList();
  }
  public async Task<StockNodePage> GetNodesAsync(StockMarketFilter filter, CancellationToken ct = default)
  {
    // The parent id gives a kind and an id. Kind "m" is a leaf with no children. Kind "e" lists
    // that event's markets, kind "t" or any search text lists events, and anything else lists the
    // categories as top-level sport nodes.
    R.StockNodeId.TryParse(
      filter.ParentId,
      out var kind,
      out var id);
    if (kind == "m")
      return new StockNodePage { Nodes = [] };
    if (kind == "e")
    {
      // The filter passed on omits IncludeClosed, so only open markets become child nodes.
      var page = await GetMarketsAsync(new StockMarketFilter
      {
        EventId = id,
        Limit = filter.Limit,
        InPlayOnly = filter.InPlayOnly
      }, ct);
      return new StockNodePage
      {
        Nodes = page.Markets.Select(m => new R.StockNode
        {
          Id = R.StockNodeId.Make("m", m.Id),
          Name = m.Name ?? m.Id,
          Level = R.StockNodeLevel.Market,
          ParentId = filter.ParentId,
          StartAt = m.StartAt,
          InPlay = m.InPlay,
          State = m.State,
          Market = m
        }).ToList()
      };
    }
    // A search without a "t" parent searches active events across all categories.
    if (kind == "t" || !string.IsNullOrWhiteSpace(filter.Search))
      return await EventNodesAsync(filter, kind == "t" ? id : null, ct);
    var response = await _rest.FetchCategoriesAsync(ct);
    return new StockNodePage
    {
      Nodes = (response.Data ?? [])
        .Where(c => c.Id != null)
        .Select(c => new R.StockNode
        {
          Id = R.StockNodeId.Make("t", c.Id!),
          Name = c.Name ?? c.Id!,
          Level = R.StockNodeLevel.Sport,
          HasChildren = true
        })
        .ToList()
    };
  }
  /// <summary>
  /// All active events are fetched, and the filters are then applied in memory.
  /// </summary>
  private async Task<StockNodePage> EventNodesAsync(
    StockMarketFilter filter,
    string? categoryId,
    CancellationToken ct)
  {
    var items = new List<(string Key, string? Value)> { ("active", "true") };
    if (categoryId is not null) items.Add(("categoryIds", categoryId));
    var response = await _rest.FetchEventsAsync(items, ct);
    var nodes = (response.Data ?? [])
      .Where(e => e.Id != null)
      .Select(e => new R.StockNode
      {
        Id = R.StockNodeId.Make("e", e.Id!),
        Name = e.Name ?? e.Id!,
        Level = R.StockNodeLevel.Event,
        ParentId = filter.ParentId,
        HasChildren = true,
        StartAt = e.ExpectedStartTime,
        InPlay = e.ActualStartTime.HasValue && !e.ActualEndTime.HasValue
      });
    // The date filters treat undated events differently: From keeps events with no start time, but
    // To drops them. With both set, an undated event is dropped.
    if (filter.From is { } from) nodes = nodes.Where(e => e.StartAt is null || e.StartAt >= from);
    if (filter.To is { } to) nodes = nodes.Where(e => e.StartAt is { } start && start < to);
    if (filter.InPlayOnly) nodes = nodes.Where(e => e.InPlay);
    if (filter.Search is { Length: > 0 } text)
      nodes = nodes.Where(e => e.Name.Contains(text, StringComparison.OrdinalIgnoreCase));
    // With time sorting, undated events go last; otherwise the API's order is kept.
    if (filter.Sort == R.StockNodeSort.Time) nodes = nodes.OrderBy(e => e.StartAt ?? DateTimeOffset.MaxValue);
    return new StockNodePage { Nodes = nodes.ToList() };
  }
  public void InvalidateBrowse() => _catalog = null;
  /// <summary>
  /// Callers share the load that is running or already finished. A faulted or cancelled load is
  /// replaced, so a failure is not cached. The first caller's token drives the shared load.
  /// </summary>
  private Task<BetDexCatalog> CatalogAsync(CancellationToken ct)
  {
    var task = _catalog;
    if (task is null || task.IsFaulted || task.IsCanceled)
      task = _catalog = LoadCatalogAsync(ct);
    return task;
  }
  /// <summary>
  /// Active events are read page by page for every category, up to MaxEventPages pages each. Event
  /// groups and subcategories are merged by id, and a later copy replaces an earlier one. Any
  /// failed page throws and faults the shared catalogue task.
  /// </summary>
  private async Task<BetDexCatalog> LoadCatalogAsync(CancellationToken ct)
  {
    var response = await _rest.FetchCategoriesAsync(ct);
    if (!response.IsSuccess) throw new InvalidOperationException(response.Error ?? "Failed to load sports");
    var events = new List<SyvoBex.Net.Api.Event>();
    var groups = new Dictionary<string, EventGroupSummaryWithDates>();
    var subcategories = new Dictionary<string, SubcategorySummaryWithDates>();
    foreach (var category in (response.Data ?? []).Where(c => c.Id != null))
    {
      for (var page = 0; page < MaxEventPages; page++)
      {
        var envelope = await _rest.FetchEventsEnvelopeAsync([("categoryIds", category.Id), ("active", "true"), ("size", EventPageSize.ToString()), ("page", page.ToString())], ct);
        if (!envelope.IsSuccess || envelope.Data is not { } data)
          throw new InvalidOperationException(envelope.Error ?? "Failed to load events");
        events.AddRange((data.Events ?? []).Where(e => e.Id != null));
        foreach (var g in (data.EventGroups ?? []).Where(g => g.Id != null)) groups[g.Id!] = g;
        foreach (var x in (data.Subcategories ?? []).Where(x => x.Id != null)) subcategories[x.Id!] = x;
        if (data.Meta?.Page?.TotalPages is not { } pages || page + 1 >= pages) break;
      }
    }
    // Event groups become leagues, and a league's sport is the first id of its subcategory.
    var leagues = groups.Values.ToDictionary(g => g.Id!, g => new BetDexLeague(g.Id!, g.Name ?? g.Id!, g.Subcategory?.Ids?.FirstOrDefault()));
    var betdexEvents = events.Select(e => new BetDexEvent(e.Id!, e.Name ?? e.Id!, e.EventGroup?.Ids?.FirstOrDefault(), e.ExpectedStartTime, e.ActualStartTime.HasValue && !e.ActualEndTime.HasValue)).ToList();
    // Only subcategories reached by at least one loaded event through its league are listed as
    // sports, sorted by name ignoring case.
    var played = betdexEvents.Select(e => e.LeagueId is { } id && leagues.TryGetValue(id, out var l) ? l.SportId : null).Where(id => id != null).ToHashSet();
    var sports = subcategories.Values.Where(x => played.Contains(x.Id!)).Select(x => new BetDexSport(x.Id!, x.Name ?? x.Id!)).OrderBy(x => x.Name, StringComparer.OrdinalIgnoreCase).ToList();
    return new BetDexCatalog(sports, leagues, betdexEvents);
  }
  public async Task<IReadOnlyList<BetDexSport>> GetSportsAsync(CancellationToken ct = default) => (await CatalogAsync(ct)).Sports;
  public async Task<BetDexEventPage> GetEventsAsync(BetDexBrowse browse, CancellationToken ct = default)
  {
    var catalog = await CatalogAsync(ct);
    // An event belongs to the sport of its league. Events with no league, or an unknown one, never
    // match.
    IEnumerable<BetDexEvent> rows = catalog.Events.Where(e => (e.LeagueId is { } id && catalog.Leagues.TryGetValue(id, out var l) ? l : null)?.SportId == browse.SportId);
    rows = rows.Where(e => BetDexDateWindows.Holds(browse.Dates, e));
    if (browse.Search is { Length: > 0 } text) rows = rows.Where(e => e.Name.Contains(text, StringComparison.OrdinalIgnoreCase));
    var list = rows.ToList();
    // The league list is taken before the LeagueId filter, so it still offers every league of the
    // sport and date window. Events are then ordered in-play first and by start time, with undated
    // events last.
    var leagues = list.Select(e => e.LeagueId is { } id && catalog.Leagues.TryGetValue(id, out var l) ? l : null).OfType<BetDexLeague>().DistinctBy(l => l.Id).OrderBy(l => l.Name, StringComparer.OrdinalIgnoreCase).ToList();
    if (browse.LeagueId is { } leagueId) list = list.Where(e => e.LeagueId == leagueId).ToList();
    list = list.OrderByDescending(e => e.InPlay).ThenBy(e => e.StartAt ?? DateTimeOffset.MaxValue).ToList();
    return new BetDexEventPage(leagues, list);
  }
  public async Task<StockMarket?> GetMarketAsync(string marketId, CancellationToken ct = default)
  {
    // Returns null on failure or when no market comes back. Runners come from the outcomes, and
    // event and sport names come from the first entries of the envelope.
    var response = await _rest.FetchMarketEnvelopeAsync(marketId, ct);
    var m = response.Data?.Markets?.FirstOrDefault();
    if (!response.IsSuccess || m == null) return null;
    var runners = (response.Data?.MarketOutcomes ?? [])
      .Where(o => o.Id != null)
      .Select(o => new StockRunner
      {
        Id = o.Id!,
        Title = o.Title
      })
      .ToList();
    return new StockMarket
    {
      Id = m.Id!,
      Name = m.Name,
      EventId = m.Event?.Ids?.FirstOrDefault(),
      EventName = response.Data?.Events?.FirstOrDefault()?.Name,
      StartAt = response.Data?.Events?.FirstOrDefault()?.ExpectedStartTime,
      SportId = response.Data?.Subcategories?.FirstOrDefault()?.Id,
      SportName = response.Data?.Subcategories?.FirstOrDefault()?.Name,
      State = m.Status != Status.Open ? StockMarketState.Closed : m.Suspended == true ? StockMarketState.Suspended : StockMarketState.Open,
      InPlay = m.InPlayStatus == InPlayStatus.InPlay,
      BetDelaySeconds = m.InPlayDelay,
      Runners = runners
    };
  }
  public async Task<StockLadder?> GetLadderAsync(string marketId, CancellationToken ct = default)
  {
    // Uses the first price group returned. The result is null if the call fails or no group or
    // price list comes back.
    var response = await _rest.FetchLadderAsync(marketId, ct);
    var group = response.Data?.FirstOrDefault();
    var prices = group?.Prices;
    return response.IsSuccess && prices != null ? new StockLadder(marketId, prices) : null;
  }
  public Task<IReadOnlyList<StockTradedLevel>> GetTradedAsync(string marketId, CancellationToken ct = default)
  {
    return Task.FromResult<IReadOnlyList<StockTradedLevel>>(Array.Empty<StockTradedLevel>());
  }
  public async Task<StockPriceUpdate?> GetBookAsync(string marketId, CancellationToken ct = default)
  {
    // Builds a snapshot in the same shape as a streamed price update, so it can be applied the
    // same way. Size here comes from Amount, while the stream uses Liquidity, and missing values
    // become 0.
    var response = await _rest.FetchMarketPricesAsync(marketId, ct);
    var liquidities = response.Data?.FirstOrDefault()?.Prices;
    if (!response.IsSuccess || liquidities == null) return null;
    return new StockPriceUpdate
    {
      MarketId = marketId,
      IsSnapshot = true,
      Levels = liquidities
        .Where(p => p.RunnerId != null)
        .Select(p => new StockPriceLevel
        {
          RunnerId = p.RunnerId!,
          Side = ToNeutralSide(p.Side),
          Price = p.Price ?? decimal.Zero,
          Size = p.Amount ?? decimal.Zero
        })
        .ToList(),
    };
  }
}
