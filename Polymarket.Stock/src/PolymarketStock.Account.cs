using System.Globalization;
using System.Linq.Expressions;
using System.Numerics;
using Microsoft.Extensions.Logging;
using Polymarket.Net;
using Polymarket.Net.Api;
using Polymarket.Net.Api.Enums;
using Polymarket.Net.Api.Models;
using Polymarket.Net.Signing;
using Polymarket.Stock.Account;
using Polymarket.Stock.Market;
using Polymarket.Stock.Orders;
using Polymarket.Stock.Stream;
using Polymarket.Stock.Trades;
using GalmeLia.Crypto;
using GalmeLia.Net.Models;
using GalmeLia.Net.Sockets.Models;
using GalmeLia.Stock;
using GalmeLia.Stock.Account;
using GalmeLia.Stock.Markets;
using GalmeLia.Stock.Orders;
using GalmeLia.Stock.Stream;

namespace Polymarket.Stock
{
    public sealed partial class PolymarketStock : BetStock, IStock, IDisposable
    {
        /// <summary>
        /// Builds the authorization that makes this wallet trust a session key: a batch of one call
        /// to the keychain, <c>authorize(sessionSigner, validUntil)</c>, with no value attached.
        /// </summary>
        /// <param name="wallet">The wallet making the batch (must be this Polymarket account).</param>
        /// <param name="sessionSigner">The session key's address, the one that will trade.</param>
        /// <param name="validUntil">When the session stops being valid, in Unix seconds.</param>
        /// <param name="nonce">The batch's nonce, given by Polymarket (which keeps one per wallet).</param>
        /// <param name="deadline">When the batch stops being acceptable, in Unix seconds.</param>
        /// <param name="chainId">The chain both are on; it goes into the signature so one chain's can not play on the other.</param>
        public string SignSessionAuthorization(string wallet, string sessionSigner, long validUntil,
            BigInteger nonce, long deadline, long chainId)
        {
            if (this.OwnerAddress is null || this.Account?.Address is not { Length: > 0 } owner)
                throw new InvalidOperationException("Only the wallet owner, logged in, can authorize a session key.");

            // Hex addresses may arrive checksummed or in lower case, so letter case is ignored
            // here.
            if (!string.Equals(wallet, owner, StringComparison.OrdinalIgnoreCase))
                throw new InvalidOperationException($"The authorization is for {wallet}, not for this wallet {owner}.");

            // The chain id goes into the signature, so one that differs from the connected network
            // is refused before anything is signed.
            if (chainId != this._network.ChainId)
                throw new InvalidOperationException($"The authorization is for chain {chainId}, not {this._network.ChainId}.");

            var now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            // validUntil must be strictly after now, and at most 15534000 + 3600 seconds ahead. A
            // value equal to now is rejected.
            if (validUntil <= now || validUntil > now + 15534000L + 3600)
                throw new InvalidOperationException("The session key validity is out of range.");

            // The deadline must fall within the next hour: with now = 1000, deadlines from 1001 to
            // 4600 pass.
            if (deadline <= now || deadline > now + 3600)
                throw new InvalidOperationException("The signing deadline is out of range.");

            var data = PolySessionAuthorization.AuthorizeCalldata(sessionSigner, validUntil);
            // The digest is built over the logged-in account's address rather than the caller's
            // string, and it covers the nonce, the deadline, the calldata and the chain.
            var digest = PolySessionAuthorization.BatchDigest(owner, nonce, deadline, data, chainId);
            return PolySessionAuthorization.Sign(digest, this._privateKey!);
        }

        public async Task<bool> LoginAsync(CancellationToken ct = default)
        {
            // A missing key returns false, while every other login failure throws.
            if (this._privateKey is null)
            {
                this.Logger.LogWarning("Polymarket login: no private key");
                return false;
            }

            // This is checked before authenticating, so a misconfigured session key makes no
            // network call.
            if (this._isSessionLogin && this._funder is null)
            {
                //A session key trades from a wallet the owner authorized it for, and that can not
                //be worked out from the key: a key belongs to no single wallet.
                throw new InvalidOperationException(
                    "A Polymarket session key needs the deposit wallet it was authorized for.");
            }

            this.Logger.LogInformation("Polymarket login: funder={Funder} session={Session}", this._funder ?? "-", this._isSessionLogin);
            var error = await this._clob.AuthenticateAsync(this._privateKey, this._network.ChainId, ct);
            if (error is not null)
            {
                throw new InvalidOperationException("Polymarket login failed: " + error);
            }

            // The session path returns before any wallet lookup, and its account type is always
            // DepositWallet.
            if (this._isSessionLogin)
            {
                //A session key never gets an account on Polymarket, and the signer of an order is
                //never where its money comes from, so there is nothing to look up but the wallet.
                this._sessionSigner = this._clob.SignerAddress;
                this._accountType = PolyAccountKinds.DepositWallet;
                this.Account = new StockAccount { Address = this._funder, Kind = PolyAccountKinds.Name(this._accountType) };
                this.Logger.LogInformation("Polymarket logged in with a session key: signer={Signer} wallet={Wallet}",
                    this._sessionSigner, this._funder);
                this.EnsureUserStream();
                return true;
            }

            //Accounts created on or after 4 May 2026 trade from a deposit wallet.
            var derived = await this.ResolveDepositWalletAsync(this._clob.SignerAddress, ct);
            var api = await this.FetchAccountWalletAsync(this._clob.SignerAddress, ct);
            // A configured funder wins, then the wallet Polymarket reports, then the derived
            // deposit wallet.
            this._funder = this._funder is { Length: > 0 } ? this._funder : api ?? derived;
            this._accountType = await this.ResolveAccountTypeAsync(this._funder, derived, ct);
            this.Account = new StockAccount { Address = this._funder, Kind = PolyAccountKinds.Name(this._accountType) };
            this.Logger.LogInformation("Polymarket logged in: signer={Signer} wallet={Wallet} kind={Kind}",
                this._clob.SignerAddress, this._funder, this.Account.Kind);
            // Account is already set when this throws, so it still names the older account's kind.
            if (this._accountType != PolyAccountKinds.DepositWallet)
            {
                //Accounts created before 4 May 2026 trade from their EOA or a Gnosis Safe,
                //and Polymarket rejects orders on those wallets.
                //https://docs.polymarket.com/llms/trading/deposit-wallets-migration-guide.md
                throw new InvalidOperationException(
                    "This is an older Polymarket account (" + this.Account.Kind + "). Polymarket only accepts orders from deposit wallets, which accounts created on or after 4 May 2026 use. Log in with such an account to trade here.");
            }

            // Own order and trade updates come from here on.
            this.EnsureUserStream();
            return true;
        }

        /// <summary>
        /// The signer's deposit wallet: the UUPS one when it is deployed, the beacon one otherwise.
        /// </summary>
        private async Task<string?> ResolveDepositWalletAsync(string signer, CancellationToken ct)
        {
            var uups = PolyWallet.DeriveUupsDepositWallet(signer, this._network.DepositWalletFactory, this._network.DepositWalletImplementation);
            // Only an explicit true counts as deployed, so a relayer that gives no answer falls
            // through to the beacon address.
            if (await this._relayer.IsWalletDeployedAsync(uups, "WALLET", ct) == true)
            {
                this.Logger.LogInformation("Polymarket deposit wallet {Wallet} (UUPS, deployed)", uups);
                return uups;
            }

            var beacon = PolyWallet.DeriveBeaconDepositWallet(signer, this._network.DepositWalletFactory, this._network.DepositWalletBeacon);
            this.Logger.LogInformation("Polymarket deposit wallet {Wallet} (beacon; UUPS {Uups} not deployed)", beacon, uups);
            return beacon;
        }

        /// <summary>The wallet Polymarket tells the key belongs to, or null when it tells no wallet at all.</summary>
        private async Task<string?> FetchAccountWalletAsync(string signer, CancellationToken ct)
        {
            var profile = await this._gamma.FetchPublicProfileAsync(signer, ct);
            var wallet = profile.Data?.ProxyWallet;
            if (wallet is not { Length: > 0 })
            {
                this.Logger.LogInformation("Polymarket has no account for {Signer}: {Error}", signer, profile.Error ?? "no wallet in the profile");
                return null;
            }

            // The reported wallet is put into checksum form before it becomes the funder.
            var address = EthCrypto.ToChecksumAddress(wallet);
            this.Logger.LogInformation("Polymarket account wallet for {Signer} is {Wallet} ({Name})",
                signer, address, profile.Data!.Name ?? "-");
            return address;
        }

        /// <summary>
        /// Which signature type this wallet trades with: the deposit wallet, the signer itself,
        /// or else the first legacy wallet type that reports a balance.
        /// </summary>
        private async Task<int> ResolveAccountTypeAsync(string funder, string? derived, CancellationToken ct)
        {
            if (string.Equals(funder, derived, StringComparison.OrdinalIgnoreCase))
            {
                return PolyAccountKinds.DepositWallet;
            }

            if (string.Equals(funder, this._clob.SignerAddress, StringComparison.OrdinalIgnoreCase))
            {
                return PolyAccountKinds.Eoa;
            }

            // ProxyWallet is tried before GnosisSafe, and the first to report a positive balance
            // wins. A balance of null compares as not positive.
            foreach (var candidate in new[] { PolyAccountKinds.ProxyWallet, PolyAccountKinds.GnosisSafe })
            {
                var balance = await this._clob.FetchCollateralBalanceAsync(candidate, ct);
                this.Logger.LogInformation("Polymarket legacy wallet {Wallet}: sigType {Type} reports {Balance}",
                    funder, candidate, balance?.ToString() ?? "no answer");
                if (balance > 0)
                {
                    return candidate;
                }
            }

            // When neither type reports a balance, ProxyWallet is assumed.
            return PolyAccountKinds.ProxyWallet;
        }


        public StockAccount Account { get; private set; }

        public async Task<IReadOnlyList<StockMarket>> GetTennisMatchesAsync(decimal minVolume,
            TimeSpan lead, CancellationToken ct = default)

        {
            var now = DateTimeOffset.UtcNow;

            var until = now + lead;

            var monitors = new List<StockMarket>();

            for (var page = 0; page < SeriesPages; page++)
            {
                // end_date_min set to now leaves out events already over. The offset is page ×
                // SeriesPageSize, so with pages of 50, page 2 starts at 100.
                var parameters = new List<(string key, string value)>

                {
                    ("tag_slug", TennisTag),
                    ("active", "true"),
                    ("closed", "false"),

                    ("end_date_min", PolyTimes.Iso(now.ToUnixTimeMilliseconds())),
                    ("order", "volume"), ("ascending", "false"), ("limit", SeriesPageSize.ToString(CultureInfo.InvariantCulture)),
                    ("offset", (page * SeriesPageSize).ToString(CultureInfo.InvariantCulture))
                };

                var events = await this._gamma.FetchEventsAsync(parameters, ct);

                if (!events.IsSuccess || events.Data is null)
                {
                    this.Logger.LogWarning("[PM][GetTennisMatches] page {Page} failed: {Error}", page, events.Error);
                    // A failed page ends the paging, and the matches from earlier pages are still
                    // returned.
                    break;
                }

                // This counts every event at or above minVolume before any filter, so ended events
                // and events without a game id still keep the paging going.
                var withMargin = 0;
                foreach (var polyEvent in events.Data)
                {
                    if ((polyEvent.Volume ?? 0) >= minVolume) withMargin++;

                    if (polyEvent.GameId is not { Length: > 0 } || polyEvent.Ended == true)
                    {
                        continue;
                    }
                    var monitor = polyEvent.ToStockEvent();
                    foreach (var market in polyEvent.Markets ?? new List<GammaMarket>())
                    {
                        if (market.SportsMarketType != MoneylineType || market.Closed == true || market.ConditionId is not { Length: > 0 })
                        {
                            continue;
                        }

                        // The event's volume only steers paging. Each moneyline market must reach
                        // minVolume on its own.
                        if ((market.VolumeNum ?? 0) < minVolume) continue;

                        // A market with no start time is kept. Only markets starting after now +
                        // lead are dropped.
                        if (market.StartTime() is { } starting && starting > until) continue;

                        // The market's terms are stored before it is returned, so fees on its
                        // fills can be worked out later.
                        RememberTerms(market);
                        var monitorMarket = market.ToStockMarket(monitor);
                        monitor.Add(monitorMarket);
                        monitors.Add(monitorMarket);
                    }
                }

                // Events come sorted by volume, highest first, so a page with no event reaching
                // minVolume means later pages hold none either. A short page is the last one.
                if (events.Data.Count < SeriesPageSize || withMargin == 0)
                {
                    break;
                }
            }

            this.Logger.LogInformation("[PM][GetTennisMatches] {Count} matches from {Min} volume", monitors.Count, minVolume);
            return monitors;
        }

        public Task<IReadOnlyList<GalmeLia.Stock.Account.StockTrade>> GetTradeHistoryAsync(int limit = 100, CancellationToken ct = default)
        {
            return this.ReadTradesAsync(limit, null, null, ct);
        }

        /// <summary>The shared trade read, optionally narrowed to one market or one outcome token.</summary>

        private async Task<IReadOnlyList<GalmeLia.Stock.Account.StockTrade>> ReadTradesAsync(int limit, string? onlyMarket,
            string? onlyAsset, CancellationToken ct)

        {
            // Before login this returns an empty list instead of throwing.
            if (!this._clob.IsAuthenticated)
            {
                return Array.Empty<GalmeLia.Stock.Account.StockTrade>();
            }

            List<GalmeLia.Stock.Account.StockTrade> trades = [];

            foreach (var fill in await this.ReadFillsAsync(limit, onlyMarket, onlyAsset, ct))
            {
                // Fills that ToTrade can not map are left out.
                if (fill.ToTrade() is { } trade)
                {
                    trades.Add(trade);
                }
            }

            return trades;
        }

        /// <summary>
        /// Our own fills read from the CLOB: a taker trade is ours whole, a maker trade only
        /// the legs our own orders matched.
        /// </summary>

        private async Task<List<PolyFill>> ReadFillsAsync(int limit, string? onlyMarket,
            string? onlyAsset, CancellationToken ct)
        {
            // The limit is clamped to 1..500, so 0 reads 1 trade and 1000 reads 500.
            var read = await this._clob.FetchUserTradesAsync(
                Math.Clamp(limit, 1, 500), onlyMarket, onlyAsset, ct);
            // A failed read returns an empty list, which looks the same as having no trades.
            if (!read.IsSuccess || read.Data is null)
            {
                return [];
            }

            // Terms for every market in the batch are loaded in one pass before the loop, which
            // reads them through Terms.
            await this.WarmTermsAsync(read.Data.Select(t => t.Market), ct);
            List<PolyFill> fills = new(read.Data.Count);
            foreach (var trade in read.Data)
            {
                // Only failed trades are dropped. Every other status counts as a fill.
                if (trade.Status == PolyTradeStatus.Failed)
                {
                    continue;
                }

                var at = DateTimeOffset.FromUnixTimeSeconds(trade.MatchTime);
                var terms = this.Terms(trade.Market);

                if (trade.TraderSide == PolyTraderSide.Taker)
                {
                    fills.Add(PolyFills.Make(trade.Id, trade.TakerOrderId, trade.Market, trade.AssetId,
                        trade.Outcome, trade.Side, trade.Price, trade.Size, true, terms, at));
                    continue;
                }

                //We were resting: our part is the maker legs made with our own credentials (a
                //self-match would list more than one), each on its own outcome token

                List<PolyMakerOrder> ours = [];
                // Maker legs with another owner belong to the counterparties.
                foreach (var leg in trade.MakerOrders ?? new List<PolyMakerOrder>())
                {
                    if (this.IsOurApiKey(leg.Owner)) ours.Add(leg);
                }

                foreach (var leg in ours)
                {
                    // Here a leg of ours with no side throws and fails the whole read, whereas
                    // ReadOwnFillsAsync and the stream handler skip such a leg.
                    var side = leg.Side ?? throw new InvalidDataException($"Trade {trade.Id} has a maker order of ours without side");
                    // An id gets the order id appended only when more than one maker leg is ours,
                    // as in a self-match, so each fill id stays unique: trade T with our legs O1
                    // and O2 gives "T:O1" and "T:O2", while a single leg keeps "T".
                    var id = ours.Count > 1 ? trade.Id + ":" + leg.OrderId : trade.Id;
                    fills.Add(PolyFills.Make(id, leg.OrderId, trade.Market, leg.AssetId,
                        leg.Outcome, side, leg.Price, leg.MatchedAmount, false, terms, at));
                }
            }

            return fills;
        }

        /// <summary>
        /// Our own fills of one market read from the CLOB: a taker leg is ours whole, a maker
        /// leg is only the part our own orders matched.
        /// </summary>

        private async Task<List<StockFillUpdate>> ReadOwnFillsAsync(string marketId, CancellationToken ct)
        {
            List<StockFillUpdate> fills = new();

            // At most 500 trades of this one market are read.
            var trades = await this._clob.FetchUserTradesAsync(500, marketId, null, ct);
            if (!trades.IsSuccess || trades.Data is null)
            {
                this.Logger.LogWarning($"[PM][ReadOwnFills] market {marketId}: own trades not read: {trades.Error}");
                return fills;
            }

            await this.WarmTermsAsync(trades.Data.Select(t => t.Market), ct);
            foreach (var trade in trades.Data)
            {
                this.Logger.LogDebug($"[PM][ReadOwnFills] {trade}");
                if (trade.Status == PolyTradeStatus.Failed)
                {
                    continue;
                }

                if (trade.TraderSide == PolyTraderSide.Taker)
                {
                    // Size is a notional amount, shares × probability: 10 shares at 0.40 give 4.
                    // The price becomes odds, and is 0 when FromProb gives none. MatchedAt turns
                    // seconds into milliseconds.
                    fills.Add(new StockFillUpdate
                    {
                        MarketId = trade.Market,
                        RunnerId = trade.AssetId,
                        OrderId = trade.TakerOrderId,
                        Trade = new StockTradeUpdate
                        {
                            TradeId = trade.Id,
                            Side = trade.Side.ToStockSide(),
                            Price = PolyOdds.FromProb(trade.Price).GetValueOrDefault(),
                            Size = trade.Size * trade.Price,
                            Fee = this.FillFee(trade.Market, true, trade.Size, trade.Price),
                            IsMaker = false,
                            MatchedAt = trade.MatchTime * 1000L
                        }
                    });
                    continue;
                }

                //We were resting: our part is the maker legs made with our own credentials (a
                //self-match would list more than one), each on its own outcome token
                if (trade.MakerOrders is null) continue;
                foreach (var leg in trade.MakerOrders)
                {
                    if (!this.IsOurApiKey(leg.Owner))
                        continue;

                    // A leg with no side is skipped silently. Every leg of ours keeps the plain
                    // trade id, and its order id tells the legs apart.
                    if (!leg.Side.HasValue) continue;
                    fills.Add(new StockFillUpdate
                    {
                        MarketId = trade.Market,
                        RunnerId = leg.AssetId,
                        OrderId = leg.OrderId,
                        Trade = new StockTradeUpdate
                        {
                            TradeId = trade.Id,
                            Side = leg.Side.Value.ToStockSide(),
                            Price = PolyOdds.FromProb(leg.Price).GetValueOrDefault(),
                            Size = leg.MatchedAmount * leg.Price,
                            Fee = this.FillFee(trade.Market, false, leg.MatchedAmount, leg.Price),
                            IsMaker = true,
                            MatchedAt = trade.MatchTime * 1000L
                        }
                    });
                }
            }

            this.Logger.LogInformation($"[PM][ReadOwnFills] market {marketId}: {trades.Data.Count} trades read, {fills.Count} own fills");
            return fills;
        }

        private bool IsOurApiKey(string owner)
        {
            // With no credentials, no leg counts as ours.
            return this._clob.Credentials is { } credentials && credentials.ApiKey == owner;
        }

        /// <summary>The fee of our done portion, by the amount that counted for it.</summary>

        private decimal? FillFee(string marketId, bool weAreTaker, decimal shares, decimal prob)
        {
            var terms = this.Terms(marketId);
            // An unknown fee is null, not zero, so a caller can tell the two apart.
            return !terms.IsKnown ? null : PolyFills.Fee(terms, weAreTaker, shares, prob);
        }

        /// <summary>Connects the user stream once and only once.</summary>
        private void EnsureUserStream()
        {
            // The lock makes the check and the assignment one step, so two callers can never
            // create two streams.
            using (this._userStreamLock.EnterScope())
            {
                if (this._userStream is not null)
                {
                    return;
                }

                PolymarketUserStreamClient stream = new(new FastWebOptions
                {
                    Uri = UserStreamUri,
                    HeartbeatOptions = new FastWebHeartbeatOptions { Enabled = true },
                    Logger = new FastWebLogger("[Polymarket user WS] ",
                        m => this.Logger.LogInformation("{Message}", m),
                        (m, ex) => this.Logger.LogError(ex, "{Message}", m),
                        this.LogRaw)
                }, this._clob.Credentials!);
                // Handlers are attached before connecting, so no early message arrives without a
                // listener.
                stream.OrderReceived += this.OnUserOrder;
                stream.TradeReceived += this.OnUserTrade;
                // The reconcile runs on every Subscribed event, not only the first one.
                stream.Subscribed += () => this.ReconcileOwnStateAsync();
                this._userStream = stream;
                // ConnectAsync is not awaited, so the lock is held only while the connect starts.
                stream.ConnectAsync();
            }
        }

        /// <summary>
        /// Catches up our own orders with the remote after the user stream subscribes: an order
        /// may have filled or cancelled while the stream was down, so the open orders are read
        /// once and reported as they stand.
        /// </summary>
        private async Task ReconcileOwnStateAsync()
        {
            // A failed read is only logged, and the stream goes on.
            try
            {
                foreach (var own in await this.GetOpenOrdersAsync())
                {
                    this.OrderUpdated?.Invoke(own);
                }
            }
            catch (Exception ex)
            {
                this.Logger.LogWarning(ex, "Failed to reconcile own orders after user stream subscribe");
            }
        }

        /// <summary>A pushed own-order message, reported as an update like every worker's own report.</summary>
        private void OnUserOrder(PolyUserOrderMessage message)
        {
            this.Logger.LogDebug($"[PM][OnUserOrder] {message}");
            // Size and Matched are notional, shares × price. CreatedAt turns from seconds into
            // milliseconds.
            this.OrderUpdated?.Invoke(new StockOrderUpdate
            {
                OrderId = message.Id,
                MarketId = message.Market,
                RunnerId = message.AssetId,
                Side = message.Side.ToStockSide(),
                Status = message.Status?.ToStockStatus(),
                Price = PolyOdds.FromProb(message.Price).GetValueOrDefault(),
                Size = message.OriginalSize * message.Price,
                Matched = message.SizeMatched * message.Price,
                PlacedAt = message.CreatedAt * 1000L
            });
        }

        /// <summary>
        /// A pushed own trade: the traded outcome's allowance is queued for a refresh and, once
        /// the trade is matched, our fills are reported.
        /// </summary>
        private void OnUserTrade(PolyUserTradeMessage message)
        {
            this.Logger.LogDebug($"[PM][OnUserTrade] {message}");
            // The allowance refresh is queued for every status message, but a fill is reported
            // only once the trade is Matched.
            if (message.TraderSide == PolyTraderSide.Taker)
            {
                this.QueueAllowanceRefresh(message.Market, message.AssetId);
            }
            else if (message.MakerOrders is not null)
            {
                //We rested: only the legs of our own orders matter
                foreach (var leg in message.MakerOrders)
                {
                    if (this.IsOurApiKey(leg.Owner))
                    {
                        this.QueueAllowanceRefresh(message.Market, leg.AssetId);
                    }
                }
            }

            //Polymarket sends a message for each trade status, so the fill is reported once, when matched
            if (message is not { Status: PolyTradeStatus.Matched }) return;
            // A matched message with no match time or trader side reports no fill.
            if (message.MatchTime is not { } execTime) return;
            if (message.TraderSide is null) return;

            if (message.TraderSide == PolyTraderSide.Taker)
            {
                this.FillUpdated?.Invoke(new StockFillUpdate
                {
                    MarketId = message.Market,
                    RunnerId = message.AssetId,
                    OrderId = message.TakerOrderId,
                    Trade = new StockTradeUpdate
                    {
                        TradeId = message.Id,
                        Side = message.Side.ToStockSide(),
                        Price = PolyOdds.FromProb(message.Price).GetValueOrDefault(),
                        Size = message.Size * message.Price,
                        Fee = this.FillFee(message.Market, true, message.Size, message.Price),
                        IsMaker = false,
                        MatchedAt = execTime * 1000L
                    }
                });
            }
            else if (message.MakerOrders is not null)
            {
                //Our own part is the legs that carry our api key
                this.Logger.LogDebug($"[PM][OnUserTrade] {string.Join(", ", message.MakerOrders.Select(leg => leg))}");
                foreach (var leg in message.MakerOrders)
                {
                    if (!this.IsOurApiKey(leg.Owner))
                        continue;

                    if (!leg.Side.HasValue) continue;
                    this.FillUpdated?.Invoke(new StockFillUpdate
                    {
                        MarketId = message.Market,
                        RunnerId = leg.AssetId,
                        OrderId = leg.OrderId,
                        Trade = new StockTradeUpdate
                        {
                            TradeId = message.Id,
                            Side = leg.Side.Value.ToStockSide(),
                            Price = PolyOdds.FromProb(leg.Price).GetValueOrDefault(),
                            Size = leg.MatchedAmount * leg.Price,
                            Fee = this.FillFee(message.Market, false, leg.MatchedAmount, leg.Price),
                            IsMaker = true,
                            MatchedAt = execTime * 1000L
                        }
                    });
                }
            }
        }

        /// <summary>How often the balance backstop re-reads the owner's balance and allowance.</summary>
        private static readonly TimeSpan BalanceCheck = TimeSpan.FromSeconds(30);

        /// <summary>The site's Markets-menu categories.</summary>
        private static readonly string[] SiteNav =
        [
            "politics", "sports", "crypto", "finance", "geopolitics", "earnings", "tech",
            "pop-culture", "world", "economy", "science", "elections",
        ];

        /// <summary>How long a browse waits.</summary>
        private static readonly TimeSpan BrowseTimeout = TimeSpan.FromSeconds(30);

        /// <summary>How long an event stays back after a page came up without its rules, before the page is asked again.</summary>
        private static readonly TimeSpan TermsRetry = TimeSpan.FromMinutes(5);

        /// <summary>How often a redeem checks for our CTF balance after its trade matched.</summary>
        private static readonly TimeSpan RedeemPoll = TimeSpan.FromSeconds(3);

        /// <summary>How long after a fill matched on the CLOB the winning tokens are expected to be redeemed.</summary>
        private static readonly TimeSpan RedeemWait = TimeSpan.FromMinutes(3);

        /// <summary>
        /// The explicit interface member forwards to the base implementation.
        /// </summary>
        string IStock.GetCustomOrderId()
        {
            return base.GetCustomOrderId();
        }
    }
}
