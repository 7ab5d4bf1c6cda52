/*
 * Loads prediction markets and wallet positions by combining three APIs: _clob for a market's
 * trading state, _gamma for descriptive and event data, and _data for positions. A market id is
 * either a single condition, turned into one market by ToVenueMarket, or an event whose binary
 * markets become the runners of one combined market. Event runners are fetched once and cached
 * under _eventLock, together with the event's title, game id, live flag and a token-to-condition
 * map. Positions are grouped by condition, and realized profit from closed positions is added to
 * them.
 */
using System.Net.Http;
using System.Text.Json;
using Microsoft.Extensions.Logging;
using Polymarket.Net.Api;
using GalmeLia.Net.Models;
using GalmeLia.Net.Websockets;
using GalmeLia.Stock;

namespace Polymarket.Stock;

/// <summary>
/// Polymarket prediction market client.
/// </summary>
public sealed partial class PolymarketStock : BetStock, IStock
{
	/// <summary>Loads a market by its condition id, or the combined market of an
	/// event when given an event id.</summary>
	///  <param name="marketId">A condition id or an event id.</param>
	public override async Task<StockMarket?> GetMarketAsync(
		string marketId, CancellationToken ct = default)
	{
		// Event ids take a separate path, and the rest treats the id as a condition id.
		if (IsEventId(marketId))
			return await GetEventMarketAsync(marketId, ct);
		var resp = await _clob.FetchMarketAsync(marketId, ct);
		// A failed lookup, or a reply without a condition id, yields null rather than a partial
		// market.
		if (!resp.IsSuccess || resp.Data?.ConditionId == null) return null;

		var gammaResp = await _gamma.FetchMarketByConditionAsync(marketId, ct);
		var g = gammaResp.Data?.FirstOrDefault();
		// Runs before Terms(marketId) is read for the fee rate below.
		if (g != null) RememberTerms(g);

		var gEvent = gammaResp.Data?.FirstOrDefault()?.Events?.FirstOrDefault();
		// Uses the icon, and falls back to the image when the icon is empty.
		var icon = gammaResp.Data?.FirstOrDefault() is { } ge
			? (string.IsNullOrEmpty(ge.Icon) ? ge.Image : ge.Icon) : null;
		var live = ToVenueMarket(resp.Data!, Terms(marketId).FeeRate,
			gEvent?.Id, gEvent?.Title, gEvent?.GameId, icon);
		Logger.LogDebug("ACT GetMarket {Market} -> '{Name}' event={Event} outcomes={Outcomes}", marketId,
			live.Name, live.EventId ?? "-", live.Runners.Count);
		return live;
	}

	/// <summary>Builds one market from all runners of an event.</summary>
	private async Task<StockMarket?> GetEventMarketAsync(string eventId, CancellationToken ct)
	{
		var runners = await LoadEventRunnersAsync(eventId, ct);
		// Null covers a failed fetch, an event whose markets are not runners, or an event with no
		// usable runner.
		if (runners == null) return null;

		var title = EventTitle(eventId);
		// The first runner's condition supplies state, bet delay, start and end times and the fee
		// rate for the whole event. runners is never empty here, because LoadEventRunnersAsync
		// returns null on zero runners.
		var resp = await _clob.FetchMarketAsync(runners[0].ConditionId, ct);
		var startAt = ParseGameTime(resp.Data?.GameStartTime);
		var live = await EventLiveAsync(eventId, ct);

		return new PolymarketMarket
		{
			Id = eventId,
			Name = title ?? eventId,
			EventId = eventId,
			EventName = title,
			GameId = EventGame(eventId),
			State = resp.Data?.Closed != true && resp.Data?.Active != false
				? StockMarketState.Open : StockMarketState.Closed,
			BetDelaySeconds = resp.Data?.SecondsDelay,
			FeeRate = Terms(runners[0].ConditionId).FeeRate,
			IconUrl = runners.Select(r => r.IconUrl).FirstOrDefault(u => !string.IsNullOrEmpty(u)),
			InPlay = live && resp.Data?.Closed != true,
			StartAt = startAt,
			EndAt = resp.Data?.EndDateIso,
			Runners = runners.Select(r => new PolymarketRunner
			{
				Id = r.TokenId,
				Title = r.Title,
				IconUrl = r.IconUrl,
				ComplementId = r.NoTokenId,
			}).ToList(),
		};
	}

	public override async Task<IReadOnlyList<StockPosition>> GetPositionsAsync(CancellationToken ct = default)
	{
		var addr = Account?.Address;
		// Without a wallet address there is nothing to query, so an empty list is returned.
		if (addr == null || addr.Length == 0) return Array.Empty<StockPosition>();

		// Open positions and closed ones; closed ones carry `realizedPnl`.
		var openResp = await _data.FetchPositionsAsync(addr, 100, ct);
		// A failed open-positions call empties the result, while a failed closed call only drops
		// realized P/L.
		if (!openResp.IsSuccess || openResp.Data == null) return Array.Empty<StockPosition>();
		var closedResp = await _data.FetchClosedPositionsAsync(addr, 100, ct);

		// Realized P/L per condition, added to the open P/L of the same
		// market, so a winning leg sold early still books its profit.
		var realized = new Dictionary<string, decimal>();
		foreach (var c in closedResp.Data ?? [])
		{
			if (string.IsNullOrEmpty(c.ConditionId)) continue;
			// Sums per condition, so two closed legs of +3 and -1 give 2.
			realized[c.ConditionId] = realized.GetValueOrDefault(c.ConditionId) + (c.RealizedPnl ?? 0);
		}

		var markets = new Dictionary<string, MarketPosition>();
		// Keeps conditions in the order they first appear, which sets the output order.
		var order = new List<string>();
		foreach (var p in openResp.Data)
			if (!string.IsNullOrEmpty(p.ConditionId) && p.Asset != null)
			{
				if (!markets.TryGetValue(p.ConditionId, out var mp))
				{
					markets[p.ConditionId] = mp = new MarketPosition();
					order.Add(p.ConditionId);
				}
				// Gathers every open leg of one condition, and Lead and LeadAsset give the leg
				// whose details are shown.
				mp.Add(p, p.Asset);
			}

		var list = new List<StockPosition>(order.Count);
		foreach (var id in order)
		{
			var m = markets[id];
			var p = m.Lead;
			list.Add(new StockPosition
			{
				MarketId = id,
				OutcomeId = m.LeadAsset,
				MarketName = p.Title,
				OutcomeTitle = p.Outcome,
				IconUrl = p.Icon,
				Size = p.Size ?? 0,
				AvgPrice = PolymarketStock.ToDecimalOdds(p.AvgPrice ?? 0) ?? 0, CurrentPrice = PolymarketStock.ToDecimalOdds(p.CurPrice ?? 0) ?? 0,
				Value = m.Value,
				Cost = m.Cost,
				Pnl = m.Pnl + realized.GetValueOrDefault(id),
				IsSettled = m.Settled,
				EndAt = PolymarketStock.ParseGameTime(p.EndDate),
			});
		}
		return list;
	}

	/// <summary>Loads the runners of an event, once per event; the result is cached.</summary>
	private async Task<List<EventRunner>?> LoadEventRunnersAsync(string eventId, CancellationToken ct)
	{
		// Only the cache check is locked and the fetch runs outside it, so concurrent callers for
		// one event may each fetch, and the last one to store wins.
		lock (_eventLock)
			if (_eventRunners.TryGetValue(eventId, out var cached))
				return cached;

		var resp = await _gamma.FetchEventByIdAsync(eventId, ct);
		if (!resp.IsSuccess || resp.Data?.Markets == null) return null;
		// If AreRunners rejects the event's markets, no combined market is built.
		if (!AreRunners(resp.Data.Markets)) return null;

		var runners = new List<EventRunner>();
		foreach (var m in resp.Data.Markets)
		{
			// Terms are recorded for every market, even one skipped below.
			RememberTerms(m);
			if (string.IsNullOrEmpty(m.ConditionId)) continue;
			var outcomes = BuildOutcomes(m.Outcomes, m.ClobTokenIds);
			// The first outcome is taken as the yes side, and its complement id is kept as the no
			// token.
			var yes = outcomes.FirstOrDefault();
			if (yes == null) continue;
			runners.Add(new EventRunner
			{
				ConditionId = m.ConditionId,
				TokenId = yes.Id,
				NoTokenId = (yes as PolymarketRunner)?.ComplementId,
				Title = !string.IsNullOrEmpty(m.GroupItemTitle) ? m.GroupItemTitle : m.Question ?? m.ConditionId,
				IconUrl = !string.IsNullOrEmpty(m.Icon) ? m.Icon : m.Image,
				Price = YesPrice(m),
			});
		}
		// An empty result is not cached, so a later call fetches again.
		if (runners.Count == 0) return null;

		runners = OrderRunners(runners, resp.Data.Title);

		lock (_eventLock)
		{
			_eventRunners[eventId] = runners;
			if (!string.IsNullOrEmpty(resp.Data.Title)) _eventTitles[eventId] = resp.Data.Title;
			if (!string.IsNullOrEmpty(resp.Data.GameId)) _eventGames[eventId] = resp.Data.GameId;
			// The live flag is stored with the time it was read.
			_eventLive[eventId] = (IsLive(resp.Data), DateTimeOffset.UtcNow);
			// Maps each yes token back to its condition.
			foreach (var r in runners) _outcomeToCondition[r.TokenId] = r.ConditionId;
		}
		Logger.LogDebug("ACT Event {Event} -> {Count} runners: {Runners}", eventId, runners.Count,
			string.Join(", ", runners.Select(r => r.Title)));
		return runners;
	}
}
