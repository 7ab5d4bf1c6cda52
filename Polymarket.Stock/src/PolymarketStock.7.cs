/*
 * Connects the betting stock to Polymarket. SetCredentials builds the HTTP clients once.
 * LoginAsync authenticates the signer against the CLOB and settles which wallet and account type
 * to trade from. Balances, markets and the browse tree are then read through those clients, so
 * SetCredentials has to run before any of them. Sports score messages arrive on a socket that
 * opens on first use and are republished as GameUpdated, and status changes from any channel are
 * folded into LinkChanged. Browsing is driven by node ids whose kind ("t", "e" or "m") chooses
 * between categories, grouped tag paths, an event's markets and leaves.
 */
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using Microsoft.Extensions.Logging;
using GalmeLia.Crypto;
using GalmeLia.Net.Models;
using GalmeLia.Net.Sockets.Models;
using GalmeLia.Stock;
using Polymarket.Net;
using Polymarket.Net.Api;
using Polymarket.Net.Signing;
using Polymarket.Stock.Stream;

namespace Polymarket.Stock;

public sealed partial class PolymarketStock : BetStock, IStock
{
    private const string SigningPhase = "Polymarket orders need the signing phase (L1 EIP-712 + L2 HMAC); not implemented yet.";

    private PolymarketGammaClient _gamma;
    private PolymarketClobClient _clob;
    private PolymarketDataClient _data;
    private PolymarketRelayerClient _relayer;
    private string _privateKey;
    private string _funder;

    private const string OurBuilderCode = "YOUR_BUILDER_CODE";
    private string _builderCode = "YOUR_BUILDER_CODE";

    /// <summary>Live CLOB market channel.</summary>
    public const string MarketStreamUri = "wss://ws-subscriptions-clob.polymarket.com/ws/market";
    private PolyNetwork _network = PolyNetwork.Mainnet;
    private PolymarketStreamClient _stream;
    private readonly object _streamLock = new();
    private readonly object _userStreamLock = new();
    private readonly object _bookLock = new();
    private readonly Dictionary<string, string> _tokenToCondition = new();
    private readonly Dictionary<string, List<string>> _conditionTokens = new();
    private readonly Dictionary<string, TokenBook> _books = new();
    private readonly Dictionary<string, PolymarketLegs> _legs = new();
    private readonly object _legsLock = new();

    /// <summary>Your account channel.</summary>
    public const string UserStreamUri = "wss://ws-subscriptions-clob.polymarket.com/ws/user";
    private PolymarketUserStreamClient _userStream;

    /// <summary>Live sports feed — scorecards and event state.</summary>
    public const string SportsStreamUri = "wss://sports-api.polymarket.com/ws";
    private PolymarketSportsStreamClient _sportsStream;
    private readonly object _sportsLock = new();

    /// <summary>Polymarket's account types: 0 EOA, 1 proxy, 2 safe, 3 deposit wallet. Keep aligned with
    /// <see cref="KindOf"/>.</summary>
    private const int EoaAccount = 0;
    private const int ProxyAccount = 1;
    private const int SafeAccount = 2;
    private const int Poly1271 = 3;
    /// <summary>
    /// Starts as the deposit-wallet type. LoginAsync overwrites it, and GetBalancesAsync passes it
    /// as the signature type of the collateral lookup.
    /// </summary>
    private int _accountType = Poly1271;

    private readonly Dictionary<string, List<string>> _relatedTags = new();
    private readonly object _eventLock = new();
    private readonly Dictionary<string, List<EventRunner>> _eventRunners = new();
    private readonly Dictionary<string, string> _eventTitles = new();
    private readonly Dictionary<string, string> _eventGames = new();
    private readonly Dictionary<string, (bool, DateTimeOffset)> _eventLive = new();
    private readonly Dictionary<string, MarketTerms> _terms = new();
    private readonly Dictionary<string, DateTimeOffset> _termsMissed = new();
    private readonly Dictionary<string, string> _outcomeToCondition = new();

    public event Action<StockPriceUpdate>? PriceUpdated;
    public event Action<StockOrderUpdate>? OrderUpdated;
    public event Action<StockGameUpdate>? GameUpdated;
    public event Action<StockLinkStatus>? LinkChanged;

    /// <summary>One place that turns the feed's own drops into the stock event, whatever channel. Error
    /// collapses to down.</summary>
    private void OnSocketStatus(FastWebStatus status, string channel)
    {
        // Connected maps to Up and Reconnecting to Recovering; every other status, errors
        // included, maps to Down. Detail is null only when connected, otherwise it reads like
        // "{channel} feed Reconnecting".
        LinkChanged?.Invoke(new StockLinkStatus
        {
            State = status switch
            {
                FastWebStatus.Connected => StockLink.Up,
                FastWebStatus.Reconnecting => StockLink.Recovering,
                _ => StockLink.Down,
            },
            Detail = status == FastWebStatus.Connected ? null : $"{channel} feed {status}",
        });
    }

    private const int MinIconEvents = 5;
    private const int IconShare = 70;
    private const char PathSeparator = '|';
    private const string UngroupedStep = "!";
    private const string UngroupedLabel = "Ungrouped";
    private const int MaxGroupDepth = 3;
    private const int MinGroups = 2;
    private const int TailShareToMine = 30;
    private const int MinMinedEvents = 3;
    private const int MaxMinedGroups = 12;
    private const double UniversalTagShare = 0.6;

    private (string Kind, List<GammaEvent> List)? _window;

    /// Tag ids the site's nav uses and the sports league registry; null until first load.
    private (HashSet<string> NavTags, Dictionary<string, League> Leagues)? _registry;

    private const string SportsTagId = "1";
    private const int MinLeaguesPerSport = 3;
    private HashSet<string> _navTagIds;

    private const char EventIdSeparator = ',';
    private const string Moneyline = "moneyline";
    private const int TradedScanLimit = 5000;
    private const int EoaSignatureType = 0;

    /// <summary>
    /// The explicit interface events forward to the public events, so a handler added through
    /// IStock and one added directly sit on the same delegate and both fire.
    /// </summary>
    event Action<StockPriceUpdate> IStock.PriceUpdated { add => PriceUpdated += value; remove => PriceUpdated -= value; }
    event Action<StockOrderUpdate> IStock.OrderUpdated { add => OrderUpdated += value; remove => OrderUpdated -= value; }
    event Action<StockGameUpdate> IStock.GameUpdated { add => GameUpdated += value; remove => GameUpdated -= value; }

    public Task SubscribeGamesAsync(IReadOnlyCollection<string> gameIds, CancellationToken ct = default)
    {
        // The stream is created on the first call and reused after that. The returned task is
        // already complete, so it does not wait for the connection or for the subscription to take
        // effect.
        EnsureSportsStream().Watch(gameIds);
        return Task.CompletedTask;
    }

    private PolymarketSportsStreamClient EnsureSportsStream()
    {
        // The lock makes concurrent first callers share a single stream instead of each opening
        // one.
        lock (_sportsLock)
        {
            if (_sportsStream is not null)
            {
                return _sportsStream;
            }

            var stream = new PolymarketSportsStreamClient(new FastWebOptions
            {
                Uri = SportsStreamUri,
                HeartbeatOptions = new FastWebHeartbeatOptions { Enabled = false },
                Logger = new FastWebLogger(
                    "[Polymarket sports WS] ",
                    m => Logger.LogInformation("{Message}", m),
                    m => Logger.LogError("{Message}", m)),
            });
            // The handler is attached before ConnectAsync so no message can arrive unhandled.
            // ConnectAsync's task is not awaited, so the stream is returned while the connection
            // is still being made.
            stream.GameReceived += OnSportsGame;
            _sportsStream = stream;
            stream.ConnectAsync();
            return stream;
        }
    }

    private void OnSportsGame(PolySportsMessage m)
    {
        // GameId is preferred and MetadataGameId is the fallback. A message carrying neither is
        // dropped without an event.
        var id = string.IsNullOrEmpty(m.GameId) ? m.MetadataGameId : m.GameId;
        if (string.IsNullOrEmpty(id)) return;
        var (homeScore, awayScore) = SplitScore(m.Score);
        Logger.LogDebug(
            "ACT Game {Game} {Home} {Score} {Away} period={Period} elapsed={Elapsed} live={Live} ended={Ended} sport={Sport}",
            id, m.HomeTeam, m.Score, m.AwayTeam, m.Period, m.Elapsed, m.Live, m.Ended, m.EventState?.Type);
        // Empty strings become null so consumers see "absent" rather than "". The nullable Live
        // and Ended flags count only an explicit true, and FinishedAt falls back to
        // FinishedTimestamp.
        GameUpdated?.Invoke(new StockGameUpdate
        {
            GameId = id,
            Score = string.IsNullOrEmpty(m.Score) ? null : m.Score,
            Sport = m.EventState?.Type,
            League = m.League,
            HomeTeam = m.HomeTeam,
            AwayTeam = m.AwayTeam,
            HomeScore = homeScore,
            AwayScore = awayScore,
            Period = string.IsNullOrEmpty(m.Period) ? null : m.Period,
            Elapsed = string.IsNullOrEmpty(m.Elapsed) ? null : m.Elapsed,
            IsLive = m.Live == true,
            HasEnded = m.Ended == true,
            FinishedAt = m.FinishedAt ?? m.FinishedTimestamp,
        });
    }

    /// <summary>Polymarket's score line is "home-away", e.g. "4-2"; anything else splits to nothing
    /// rather than guessing which side is which.</summary>
    private static (int? Home, int? Away) SplitScore(string? score)
    {
        if (string.IsNullOrEmpty(score)) return (null, null);
        var dash = score.IndexOf('-');
        // Traces: "4-2" gives (4, 2) and "10-7" gives (10, 7). "-3" has its dash at index 0 and
        // gives (null, null). "4-2-1" fails because "2-1" does not parse, and "4" with no dash has
        // index -1, so it fails too.
        if (dash <= 0 || !int.TryParse(score[..dash], out var home) || !int.TryParse(score[(dash + 1)..], out var away))
        {
            return (null, null);
        }
        return (home, away);
    }

    public override void SetCredentials(string appId, string apiKey, string walletId)
    {
        // The guard keys on _gamma, so credentials can be set only once per instance. A second
        // call throws before anything is replaced.
        if (_gamma is not null)
        {
            throw new InvalidOperationException("Credentials are already set for this stock instance.");
        }

        // An empty key becomes null, which makes LoginAsync return false instead of trying to
        // authenticate. An empty wallet leaves _funder null, so login picks the wallet itself.
        _privateKey = string.IsNullOrEmpty(apiKey) ? null : apiKey;
        _funder = string.IsNullOrEmpty(walletId) ? null : walletId;

        // The network, and with it the chain id and the wallet factory addresses used at login, is
        // chosen by UseSandbox. Only the Gamma client receives BrowseTimeout.
        _network = PolyNetwork.For(UseSandbox);
        _gamma = new(new HttpClient(), "https://gamma-api.polymarket.com", Logger, BrowseTimeout);
        _clob = new(new HttpClient(), "https://clob.polymarket.com", Logger, null);
        _data = new(new HttpClient(), "https://data-api.polymarket.com", Logger, null);
        _relayer = new(new HttpClient(), "https://relayer-v2.polymarket.com", Logger, null);
    }

    public async Task<bool> LoginAsync(CancellationToken ct = default)
    {
        if (_privateKey == null)
        {
            Logger.LogWarning("Polymarket login: no private key");
            return false;
        }

        Logger.LogInformation("Polymarket login: funder={Funder}", _funder ?? "-");
        // AuthenticateAsync reports failure as a non-null error string. A rejected key throws
        // here, whereas a missing key returned false above.
        var error = await _clob.AuthenticateAsync(_privateKey, _network.ChainId, ct: ct);
        if (error != null)
        {
            throw new InvalidOperationException("Polymarket login failed: " + error);
        }

        var derived = await ResolveDepositWalletAsync(_clob.SignerAddress, ct);

        // The account wallet Gamma's public profile names for the signer.
        var profiledWallet = await FetchAccountWalletAsync(_clob.SignerAddress, ct);

        // A configured wallet always wins. Without one, Gamma's profile wallet is used, and the
        // derived deposit wallet is the last resort.
        _funder = string.IsNullOrEmpty(_funder) ? profiledWallet ?? derived : _funder;
        _accountType = await ResolveAccountTypeAsync(_funder, derived, ct);
        // Account is assigned before the type check below, so a refused older account still leaves
        // Account describing that wallet.
        Account = new StockAccount { Address = _funder, Kind = KindOf(_accountType) };
        Logger.LogInformation("Polymarket logged in: signer={Signer} wallet={Wallet} kind={Kind}",
            _clob.SignerAddress, _funder, Account.Kind);

        // Only deposit wallets may place orders; older account types are refused.
        if (_accountType != Poly1271)
        {
            throw new InvalidOperationException("This is an older Polymarket account (" + Account.Kind +
                "). Polymarket only accepts orders from deposit wallets, which accounts created on or after 4 May 2026 use. " +
                "Log in with such an account to trade here.");
        }

        return true;
    }

    /// <summary>The deposit wallet for a signer — the UUPS form when the relayer reports it deployed,
    /// otherwise the Beacon form.</summary>
    private async Task<string> ResolveDepositWalletAsync(string signer, CancellationToken ct)
    {
        // The UUPS address is derived first because it is the one checked against the relayer.
        // Only an explicit true is taken as deployed; false or no answer falls through to the
        // beacon address.
        var uups = PolyWallet.DeriveUupsDepositWallet(
            signer, _network.DepositWalletFactory, _network.DepositWalletImplementation);

        var deployed = await _relayer.IsWalletDeployedAsync(uups, "WALLET", ct);
        if (deployed == true)
        {
            Logger.LogInformation("Polymarket deposit wallet {Wallet} (UUPS, deployed)", uups);
            return uups;
        }

        var beacon = PolyWallet.DeriveBeaconDepositWallet(
            signer, _network.DepositWalletFactory, _network.DepositWalletBeacon);
        Logger.LogInformation("Polymarket deposit wallet {Wallet} (beacon; UUPS {Uups} not deployed)", beacon, uups);
        return beacon;
    }

    /// <summary>Gamma's account wallet for a signer, checksummed; null when the profile names none.</summary>
    private async Task<string> FetchAccountWalletAsync(string signer, CancellationToken ct)
    {
        var profile = await _gamma.FetchPublicProfileAsync(signer, ct);
        // A failed profile fetch, a missing Data object or an empty ProxyWallet all lead to null,
        // with the error or a fixed reason logged.
        var wallet = profile.Data?.ProxyWallet;
        if (string.IsNullOrEmpty(wallet))
        {
            Logger.LogInformation("Polymarket has no account for {Signer}: {Error}", signer, profile.Error ?? "no wallet in the profile");
            return null;
        }

        // The address is returned in checksummed form. The comparisons in ResolveAccountTypeAsync
        // ignore case, so the form does not affect matching there.
        var checksummed = EthCrypto.ToChecksumAddress(wallet);
        Logger.LogInformation("Polymarket account wallet for {Signer} is {Wallet} ({Name})",
            signer, checksummed, profile.Data.Name ?? "-");
        return checksummed;
    }

    /// <summary>Which account type holds the balance. A wallet matching the derived deposit wallet is a
    /// deposit wallet (3), the signer itself an EOA (0); otherwise the legacy types are asked for a
    /// balance in turn, falling back to proxy.</summary>
    private async Task<int> ResolveAccountTypeAsync(string funder, string derived, CancellationToken ct)
    {
        // Order matters. A funder equal to the derived deposit wallet is classed as a deposit
        // wallet before the signer and legacy checks run, and no balance request is made for it.
        if (string.Equals(funder, derived, StringComparison.OrdinalIgnoreCase))
        {
            return Poly1271;
        }

        // The signer alone (EOA) holds the collateral directly.
        if (string.Equals(funder, _clob.SignerAddress, StringComparison.OrdinalIgnoreCase))
        {
            return EoaAccount;
        }

        // The first legacy type reporting a positive balance wins.
        foreach (var candidate in new[] { ProxyAccount, SafeAccount })
        {
            var balance = await _clob.FetchCollateralBalanceAsync(candidate, ct);
            Logger.LogInformation("Polymarket legacy wallet {Wallet}: sigType {Type} reports {Balance}",
                funder, candidate, balance?.ToString() ?? "no answer");
            if (balance > 0)
            {
                return candidate;
            }
        }

        return ProxyAccount;
    }

    /// <summary>
    /// Any value other than 0, 1 or 2 reads as "Deposit Wallet", including the default type 3.
    /// </summary>
    private static string KindOf(int accountType) => accountType switch
    {
        EoaAccount => "EOA",
        ProxyAccount => "Polymarket Proxy",
        SafeAccount => "Safe Wallet",
        _ => "Deposit Wallet",
    };

    public StockAccount Account { get; private set; }

    public async Task<IReadOnlyList<StockBalance>> GetBalancesAsync(CancellationToken ct = default)
    {
        // A read-only session gives an empty list instead of throwing, so callers cannot tell it
        // apart from "no balance reported".
        if (!_clob.IsAuthenticated)
        {
            Logger.LogInformation("Polymarket balances skipped: read-only session");
            return [];
        }

        var balance = await _clob.FetchCollateralBalanceAsync(_accountType, ct);
        // No answer is "no balance reported", not zero.
        if (balance is not decimal value)
        {
            Logger.LogWarning("Polymarket balances: no answer for {Wallet}", _funder ?? "-");
            return [];
        }

        Logger.LogInformation("Polymarket balance {Amount} pUSD for {Wallet}", value, _funder ?? "-");
        // The one collateral figure fills both Available and Total. No split between free and
        // locked funds is made here.
        return [new StockBalance { Currency = "pUSD", Available = value, Total = value }];
    }

    /// <summary>Outcomes only, as outcome rows.</summary>
    public async Task<StockMarketPage> GetMarketsAsync(StockMarketFilter query, CancellationToken ct = default)
    {
        // An event id wins over the paging filters.
        if (query.EventId is { } eventId)
        {
            // An event id makes every other filter irrelevant: Limit, PageToken, dates, closed and
            // in-play are all ignored. Markets without a ConditionId are dropped, and a failed
            // fetch gives an empty page with no next token.
            var event_ = await _gamma.FetchEventByIdAsync(eventId, ct);
            return new StockMarketPage
            {
                Markets = event_.Data?.Markets
                    ?.Where(m => m.ConditionId != null)
                    .Select(m => ToVenueMarket(m, eventId, event_.Data?.Title))
                    .ToList() ?? [],
            };
        }

        // Limit is clamped, so 0 becomes 1 and 500 becomes 100. A missing or non-numeric page
        // token starts at offset 0.
        var limit = Math.Clamp(query.Limit, 1, 100);
        var offset = int.TryParse(query.PageToken, out var o) ? o : 0;

        var parameters = new List<(string, string)>
        {
            ("limit", limit.ToString()),
            ("offset", offset.ToString()),
            ("order", "volumeNum"),
            ("ascending", "false"),
        };
        // Closed markets are excluded only when the filter asks for that. Both closed=false and
        // active=true are then sent to Gamma.
        if (!query.IncludeClosed)
        {
            parameters.Add(("closed", "false"));
            parameters.Add(("active", "true"));
        }

        if (query.From is { } from)
        {
            parameters.Add(("start_date_min", from.UtcDateTime.ToString("o")));
        }

        var page = await _gamma.FetchMarketsAsync(parameters, ct);
        if (!page.IsSuccess || page.Data == null)
        {
            return new StockMarketPage { Markets = [] };
        }

        IEnumerable<StockMarket> markets = page.Data
            .Where(m => m.ConditionId != null)
            .Select(ToVenueMarket);

        // The To bound is applied on the client side. It is strict, so a market starting exactly
        // at To is excluded, and once To is set, markets with no StartAt are excluded as well.
        if (query.To is { } to)
        {
            markets = markets.Where(m => m.StartAt is { } at && at < to);
        }

        if (query.InPlayOnly)
        {
            markets = markets.Where(m => m.InPlay);
        }

        // Materialising here runs the deferred Where and Select chain once, before the count-based
        // paging decision below.
        var list = markets.ToList();

        // A next page is offered only after a full page from Gamma; the client-side filters can't
        // prove a short page is last.
        return new StockMarketPage
        {
            Markets = list,
            NextPageToken = page.Data.Count == limit ? (offset + limit).ToString() : null,
        };
    }

    /// <summary>The site's nav tags, looked up by slug. Fails only when nothing loaded and Gamma refused.</summary>
    public async Task<IReadOnlyList<PolyCategory>> GetCategoriesAsync(CancellationToken ct = default)
    {
        // Every lookup is started before any is awaited, so they run concurrently. Awaiting them
        // in list order keeps the categories in SiteNav order.
        var lookups = SiteNav.Select(slug => _gamma.FetchTagBySlugAsync(slug, ct)).ToList();
        var live = new List<PolyCategory>();
        var refused = false;
        string refusal = null;
        foreach (var lookup in lookups)
        {
            var response = await lookup;
            // A success without a tag id is skipped silently. A failure marks the load as refused,
            // and only the first error message is kept.
            if (response.IsSuccess && response.Data is { Id: not null } tag)
            {
                live.Add(new PolyCategory(tag.Id, tag.Slug, tag.Label ?? tag.Slug));
                continue;
            }

            if (!response.IsSuccess)
            {
                refused = true;
                refusal ??= response.Error;
            }
        }

        // Partial failures are swallowed as long as at least one category loaded. A successful
        // load that found no tags returns an empty list rather than throwing.
        if (live.Count == 0 && refused)
        {
            throw new InvalidOperationException(refusal ?? "Failed to load categories");
        }

        return live;
    }

    public Task<StockNodePage> GetNodesAsync(StockMarketFilter filter, CancellationToken ct = default) =>
        GetNodesAsync(filter, new PolyBrowse { Sort = filter.Sort == StockNodeSort.Volume ? PolySort.Volume : PolySort.Ending }, ct);

    public async Task<StockNodePage> GetNodesAsync(StockMarketFilter filter, PolyBrowse browse,
        CancellationToken ct = default)
    {
        // The parse result is discarded. Any kind other than "m", "e" or "t", including a missing
        // parent, falls through to the top level below.
        _ = StockNodeId.TryParse(filter.ParentId, out var kind, out var value);
        if (kind == "m")
        {
            return new StockNodePage { Nodes = [] }; // leaf
        }

        if (kind == "e")
        {
            return await MarketNodesAsync(value, ct);
        }

        if (kind != "t")
        {
            // No menu open: a search goes over the whole catalogue, otherwise the categories are the
            // top level.
            if (!string.IsNullOrWhiteSpace(filter.Search))
            {
                return await SearchNodesAsync(filter, ct);
            }

            var categories = await GetCategoriesAsync(ct);
            return new StockNodePage
            {
                Nodes = categories.Select(c => new StockNode
                {
                    Id = StockNodeId.Make("t", c.Slug),
                    Name = c.Label,
                    Level = StockNodeLevel.Category,
                    HasChildren = true,
                }).ToList(),
            };
        }

        // The tag path is stored in the node id. For example, "sports|nba" splits into ["sports",
        // "nba"]: the first step picks the window of events, and NarrowAsync applies the path's
        // steps to that window.
        var steps = value.Split(PathSeparator);
        var window = await WindowAsync(steps[0], filter, browse, ct);
        var subset = await NarrowAsync(window, steps, ct);
        if (!string.IsNullOrWhiteSpace(filter.Search))
        {
            var terms = filter.Search.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Every whitespace-separated term must appear in the title, ignoring case. Events with
            // a null title never match.
            bool hit(GammaEvent e) =>
                terms.All(t => e.Title != null && e.Title.Contains(t, StringComparison.OrdinalIgnoreCase));
            // A search inside a menu path lists the matching events of that path.
            return new StockNodePage { Nodes = ToEventNodes(subset.Where(hit).ToList(), filter) };
        }

        // Groups are built only while the path has at most MaxGroupDepth steps. A path like
        // "a|b|c|d" has four steps and lists its events directly.
        var groups = steps.Length <= MaxGroupDepth
            ? await GroupsAsync(subset, steps, ct)
            : new List<(string Step, string Label, int Count)>();
        // With no groups, or only one, the events are listed directly instead of being nested
        // under a single folder.
        if (groups.Count < MinGroups)
        {
            return new StockNodePage { Nodes = ToEventNodes(subset, filter) };
        }

        // Each child id extends the current path by one step. For example, "sports|nba" with the
        // step "east" becomes "sports|nba|east".
        var nodes = groups.Select(g => new StockNode
        {
            Id = StockNodeId.Make("t", value + PathSeparator + g.Step),
            Name = g.Label,
            Level = StockNodeLevel.Category, // one grain: a finite level is always expandable
            ParentId = filter.ParentId,
            HasChildren = true,
            ChildCount = g.Count,
        })
        .ToList();
        // Events no group covers take an "!" step — no real tag slug begins with one.
        var leftover = Uncovered(subset, groups);
        // The ungrouped node is added only when some events are covered by no group. Its count is
        // the number of those events, so it never shows as an empty folder.
        if (leftover.Count > 0)
        {
            nodes.Add(new StockNode
            {
                Id = StockNodeId.Make("t", value + PathSeparator + UngroupedStep),
                Name = UngroupedLabel,
                Level = StockNodeLevel.Category,
                ParentId = filter.ParentId,
                HasChildren = true,
                ChildCount = leftover.Count,
            });
        }

        return new StockNodePage { Nodes = nodes };
    }
}
