/*
 * Redeems a settled market's redeemable position by submitting a signed, single-call wallet batch
 * through a relayer, and turns event search results into nodes. RedeemAsync first checks for an
 * owner, a wallet and a relayer key. It then looks up the market by condition id and confirms the
 * wallet holds a matching redeemable position. Next it signs a digest built from the wallet nonce
 * and a deadline, submits the batch, and polls the relayer until the batch is confirmed, fails or
 * a time limit passes. SearchNodesAsync runs a search with a clamped limit and converts the
 * returned events into nodes.
 */
using System.Collections.Concurrent;
using System.Linq;
using System.Net.WebSockets;
using System.Numerics;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;
using Microsoft.Extensions.Logging;
using Polymarket.Net.Api.Data;
using Polymarket.Net.Api.Enums;
using Polymarket.Net.Api.Models;
using Polymarket.Net.Api.Sessions;
using Polymarket.Net.Signing;
using GalmeLia.Net.Models;
using GalmeLia.Stock;
using GalmeLia.Stock.Account;
using GalmeLia.Stock.Discovery;

namespace Polymarket.Stock;

public sealed partial class PolymarketStock : BetStock
{
    /// <summary>
    /// Redeems the winning side of an ended market.
    /// </summary>
    public override async Task<StockRedeem> RedeemAsync(string marketId, CancellationToken ct = default)
    {
        string owner = OwnerAddress;
        string? wallet = Account?.Address;
        // A missing owner or an empty wallet yields Unsupported, while a missing relayer key
        // yields Missing; both return before any network call is made.
        if (owner == null || wallet == null || wallet.Length == 0)
            return StockRedeem.Of(StockRedeemStatus.Unsupported, null);
        if (_relayerApiKey == null)
            return StockRedeem.Of(StockRedeemStatus.Missing, null);

        ApiResponse<List<GammaMarket>> found = await _gamma.FetchMarketByConditionAsync(marketId, ct);
        // A failed response and an empty result list are handled the same way, as not found, and
        // the error text falls back to "market not found".
        GammaMarket? market = found.IsSuccess ? found.Data?.FirstOrDefault() : null;
        if (market == null)
        {
            Logger.LogWarning(
                "Polymarket redeem {Market}: market not found ({Error})",
                marketId,
                found.Error);
            return StockRedeem.Of(StockRedeemStatus.Failed, found.Error ?? "market not found");
        }

        // An absent or empty version passes through as v1, and any other non-empty version returns
        // Unsupported.
        if (market.Version is { Length: > 0 } version && version != "v1")
        {
            Logger.LogWarning(
                "Polymarket redeem {Market}: version {Version} is not handled",
                marketId,
                version);
            return StockRedeem.Of(StockRedeemStatus.Unsupported, null);
        }

        List<PolyDataPosition>? positions = await FetchAllPositionsAsync(wallet, ct);
        // Null means the positions could not be read, which fails the redeem; an empty list
        // instead reaches the NoPosition branch.
        if (positions == null)
            return StockRedeem.Of(StockRedeemStatus.Failed, "positions could not be read");
        // A single position must match all three conditions at once: redeemable, positive size and
        // this condition id.
        if (!positions.Any(position => position.Redeemable && position.CurrentSize > 0 && position.ConditionId == marketId))
        {
            Logger.LogInformation(
                "Polymarket redeem {Market}: nothing redeemable on {Wallet}",
                marketId,
                wallet);
            return StockRedeem.Of(StockRedeemStatus.NoPosition, null);
        }

        // The nonce is fetched for the owner address, not for the deposit wallet.
        BigInteger? nonce = await _relayer.FetchWalletNonceAsync(owner, "WALLET", ct);
        if (nonce == null)
            return StockRedeem.Of(StockRedeemStatus.Failed, "no wallet nonce");
        string checksumWallet = PolySessionAuthorization.ToChecksumAddress(wallet);
        // Only NegRisk == true selects the neg-risk adapter, so a null or false value uses the
        // standard adapter.
        string target = market.NegRisk == true
            ? _network.NegRiskCtfCollateralAdapter
            : _network.CtfCollateralAdapter;
        byte[] calldata = PolyPositionCalls.RedeemCalldata(_network.Collateral, marketId);
        // The deadline is ten minutes ahead: now 1,000,000 gives 1,000,600. The same value is
        // signed and also sent in the request, so the two must match.
        long deadline = DateTimeOffset.UtcNow.ToUnixTimeSeconds() + 600L;
        // The signature covers wallet, nonce, deadline, target, calldata and chain id, so the
        // request below must carry exactly these values.
        byte[] digest = PolyWalletBatch.Digest(
            checksumWallet,
            nonce.Value,
            deadline,
            target,
            calldata,
            _network.ChainId);

        _relayer.SetRelayerKey(_relayerApiKey, owner);
        ApiResponse<PolyWalletSubmitResponse> submit = await _relayer.SubmitWalletBatchAsync(
            new PolyWalletSubmitRequest
            {
                Type = "WALLET",
                From = owner,
                To = _network.DepositWalletFactory,
                Nonce = nonce.Value.ToString(),
                Signature = PolySessionAuthorization.Sign(digest, _privateKey),
                Metadata = "Redeem position",
                DepositWalletParams = new PolyWalletParams
                {
                    DepositWallet = checksumWallet,
                    Deadline = deadline.ToString(),
                    Calls =
                    [
                        new PolyWalletCall
                        {
                            Target = target,
                            Value = "0",
                            Data = PolySessionAuthorization.ToHex(calldata),
                        },
                    ],
                },
            },
            ct);
        // A successful response without a transaction id is treated as a refusal.
        string? transactionId = submit.IsSuccess ? submit.Data?.TransactionId : null;
        if (transactionId is not { Length: > 0 })
        {
            Logger.LogWarning(
                "Polymarket redeem {Market}: relayer refused ({Error})",
                marketId,
                submit.Error);
            return StockRedeem.Of(StockRedeemStatus.Failed, submit.Error ?? "relayer refused");
        }

        Logger.LogInformation(
            "Polymarket redeem {Market}: submitted {Transaction} via {Target}",
            marketId,
            transactionId,
            target);

        DateTimeOffset until = DateTimeOffset.UtcNow + RedeemWait;
        PolyRelayerTransaction? transaction = null;
        while (DateTimeOffset.UtcNow < until)
        {
            // The delay runs before each fetch, so the first status check happens one RedeemPoll
            // after submission.
            await Task.Delay(RedeemPoll, ct);
            transaction = await _relayer.FetchTransactionAsync(transactionId, ct);
            if (transaction?.State == PolyRelayerState.Confirmed)
            {
                Logger.LogInformation(
                    "Polymarket redeem {Market}: confirmed {Hash}",
                    marketId,
                    transaction.TransactionHash);
                // Balances are pushed without awaiting and with CancellationToken.None, so the
                // caller's token cannot cancel the push.
                _ = PushBalancesAsync("redeem", true, CancellationToken.None);
                return new StockRedeem
                {
                    Status = StockRedeemStatus.Confirmed,
                    TransactionHash = transaction.TransactionHash,
                };
            }

            // Failed and Invalid end polling early, while any other state, or no transaction,
            // keeps polling until the time limit.
            if (transaction?.State is PolyRelayerState.Failed or PolyRelayerState.Invalid)
                break;
        }

        Logger.LogWarning(
            "Polymarket redeem {Market}: {Transaction} ended {State} {Error}",
            marketId,
            transactionId,
            transaction?.State?.ToString() ?? "unconfirmed",
            transaction?.ErrorMessage);
        // The error prefers the relayer's message, then the state name, then "not confirmed" when
        // no transaction was ever read.
        return new StockRedeem
        {
            Status = StockRedeemStatus.Failed,
            Error = transaction?.ErrorMessage ?? transaction?.State?.ToString() ?? "not confirmed",
            TransactionHash = transaction?.TransactionHash,
        };
    }

    // ═══════════════════════════════════════════════════════════════
    // Nodes
    // ═══════════════════════════════════════════════════════════════

    /// <inheritdoc />
    public override async Task<StockNodePage> SearchNodesAsync(StockMarketFilter filter, CancellationToken ct = default)
    {
        // The limit is clamped, so 0 becomes 1 and any value above SeriesPageSize becomes
        // SeriesPageSize.
        ApiResponse<GammaSearchResult> batch = await _gamma.SearchAsync(filter.Search, Math.Clamp(filter.Limit, 1, SeriesPageSize), ct);
        List<GammaEvent>? events = batch.IsSuccess ? batch.Data?.Events : null;
        // A failed search returns an empty page rather than throwing.
        return events == null
            ? new StockNodePage { Nodes = Array.Empty<StockNode>() }
            : new StockNodePage { Nodes = ToEventNodes(events, filter) };
    }
}
