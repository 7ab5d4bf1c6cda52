using GalmeLia.Stock.OrdersTypes;
using GalmeLia.Stock.PersistenceTypes;
using GalmeLia.Stock.TradeTypes;

namespace GalmeLia.App.Managers;

/// <summary>
/// Snapshot-on-read source for the user's OWN account state (cash, value,
/// positions, open orders, trades). Deliberately NOT a cached snapshot the
/// market ticks update — the engine already reconciles its own cache
/// (startup + every Flush) and the market loop rides the generic feed
/// bridge (<see cref="OwnState"/>). The service fetches over the existing
/// metadata connection and short-caches/single-flights concurrent readers
/// so rapid sidebar switches / Home bursts cannot stampede the server
/// (mirrors <see cref="IMarketsMetadataService"/> minus forced-refresh —
/// own data is never an explicit full-refresh use case).
/// </summary>
public interface IOwnStateService
{
    /// <summary>
    /// The freshest data: a warm within-TTL cache if present; else ONE fetch
    /// shared by every concurrent caller (started with a detached CTS). On
    /// failure, fault it for this call and RETRY on the next call rather than
    /// poisoning the account with a permanently-faulted cache entry. Never
    /// used by the live loops (they subscribe, then fetch once).
    /// </summary>
    Task<OwnState> SnapshotAsync(CancellationToken ct = default);

    /// <summary>Always fetches fresh and updates the cache; concurrent
    /// calls share ONE in-flight fetch (never a stampede). Callers
    /// subscribe to <see cref="ITradeTvClient"/> FIRST, then await this
    /// (no fetch-then-subscribe gap). Cancellation only stops the
    /// CALLER's wait — the shared fetch runs on a detached per-entry
    /// CTS. A FAILED fetch EVICTS the entry (the faulted entry never
    /// poisons the shared cache); a concurrent caller shares only ONE
    /// fetch's fate and the next call retries fresh.</summary>
    Task<OwnState> RefreshAsync(CancellationToken ct = default);

    /// <summary>Drops the short-TTL cache so the next
    /// <see cref="SnapshotAsync"/> read re-fetches. Does NOT bump the
    /// epoch — the live loops keep receiving.</summary>
    void Invalidate();

    /// <summary>The whole account lifecycle: cancels the in-flight fetch,
    /// drops the cache, clears the tracked markets and bumps the get-state
    /// epoch so later downlinks supersede stale fetches. The authenticator
    /// calls this on login and BEFORE logout so the next account re-reads.</summary>
    void Clear();
}

/// <summary>
/// Which part of the account a partial engine push supplied
/// (<see cref="ITradeTvClient.PortfolioInstrument.Part"/>). Shared by
/// the own-state service's load state and both page view models so the
/// three never carry parallel enums.
/// </summary>
public enum PortfolioPart
{
    /// <summary>
    /// Each member names the part a partial push filled in, so a push that supplies one part leaves
    /// the others' load state unchanged.
    /// </summary>
    Positions,
    /// <summary>
    /// Open orders are a separate part from trades, since a submission can rest unfilled without
    /// producing any trade.
    /// </summary>
    OpenOrders,
    /// <summary>
    /// Trades follow open orders, the same order the three page view models load them in.
    /// </summary>
    Trades
}
