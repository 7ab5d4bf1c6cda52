using GalmeLia.Net.Json;
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace BetSx.Net.Api {

    /// <summary>The <c>{ "status": ..., "data": ... }</c> wrapper of every REST reply.</summary>
    public class SxEnvelope<T> {
        [JsonPropertyName("status"), JsonConverter(typeof(LooseEnumConverter<Enums.SxEnvelopeStatus>))]
        public Enums.SxEnvelopeStatus? Status { get; set; }
        [JsonPropertyName("data")] public T? Data { get; set; }
    }

    /// <summary>The EIP-712 domain orders are signed in, within <see cref="SxMetadata"/>.</summary>
    public class SxDomain {
        [JsonPropertyName("name")] public string? Name { get; set; }
        [JsonPropertyName("version")] public string? Version { get; set; }
        [JsonPropertyName("chainId")] public long ChainId { get; set; }
        [JsonPropertyName("verifyingContract")] public string? VerifyingContract { get; set; }
    }

    /// <summary>The collateral token, within <see cref="SxMetadata"/>.</summary>
    public class SxActiveAsset {
        [JsonPropertyName("symbol")] public string? Symbol { get; set; }
        [JsonPropertyName("baseToken")] public string? BaseToken { get; set; }
        [JsonPropertyName("decimals")] public int Decimals { get; set; }
    }

    /// <summary>The caller's balances, as returned by <c>GET /user/balance-v3</c>.</summary>
    public class SxBalances {
        [JsonPropertyName("balances")] public List<SxBalance>? Balances { get; set; }
    }

    /// <summary>One token balance, in base units.</summary>
    public class SxBalance {
        [JsonPropertyName("tokenAddress")] public string? TokenAddress { get; set; }
        [JsonPropertyName("userAddress")] public string? UserAddress { get; set; }
        [JsonPropertyName("availableAmount")] public decimal AvailableAmount { get; set; }
        [JsonPropertyName("pendingAvailableAmount")] public decimal PendingAvailableAmount { get; set; }
        [JsonPropertyName("escrowedAmount")] public decimal EscrowedAmount { get; set; }
        [JsonPropertyName("pendingEscrowAmount")] public decimal PendingEscrowAmount { get; set; }
    }

    /// <summary>The order book of a market, from the snapshot and the <c>orderbook_v3</c> channel.</summary>
    public class SxBook {
        [JsonPropertyName("marketHash")] public string MarketHash { get; set; } = string.Empty;
        [JsonPropertyName("version")] public string? Version { get; set; }
        /// <summary>Makers staking outcome one.</summary>
        [JsonPropertyName("outcomeOne")] public List<SxBookLevel>? OutcomeOne { get; set; }
        /// <summary>Makers staking outcome two.</summary>
        [JsonPropertyName("outcomeTwo")] public List<SxBookLevel>? OutcomeTwo { get; set; }
    }

    /// <summary>One level of a <see cref="SxBook"/>: the maker's percentage odds and stake in base units.</summary>
    public class SxBookLevel {
        [JsonPropertyName("percentageOdds")] public decimal PercentageOdds { get; set; }
        [JsonPropertyName("size")] public decimal Size { get; set; }
    }

    /// <summary>The orders to cancel, sent with <c>DELETE /orders-v3</c>.</summary>
    public class SxCancelRequest {
        [JsonPropertyName("orders")] public List<SxCancelId> Orders { get; set; } = new();
    }

    /// <summary>One order of a cancel, with the reason when it was not cancelled.</summary>
    public class SxCancelId {
        [JsonPropertyName("orderId")] public string? OrderId { get; set; }
        [JsonPropertyName("reason")] public string? Reason { get; set; }
    }

    /// <summary>What a cancel did, per order.</summary>
    public class SxCancelResult {
        [JsonPropertyName("cancelled")] public List<SxCancelId>? Cancelled { get; set; }
        [JsonPropertyName("notCancelled")] public List<SxCancelId>? NotCancelled { get; set; }
    }

    /// <summary>A page of the caller's fills, as returned by <c>GET /fills-v3</c>.</summary>
    public class SxFillsPage {
        [JsonPropertyName("fills")] public List<SxFill>? Fills { get; set; }
        [JsonPropertyName("nextKey")] public string? NextKey { get; set; }
    }

    /// <summary>A single fill, as pushed on the <c>account:fills_v3</c> channel.</summary>
    public class SxFillBox {
        [JsonPropertyName("fill")] public SxFill? Fill { get; set; }
    }

    /// <summary>One match of a caller order.</summary>
    public class SxFill {
        [JsonPropertyName("matchId")] public string? MatchId { get; set; }
        [JsonPropertyName("orderId")] public string? OrderId { get; set; }
        [JsonPropertyName("marketHash")] public string? MarketHash { get; set; }
        [JsonPropertyName("clientOrderId")] public string? ClientOrderId { get; set; }
        [JsonPropertyName("isBettingOutcomeOne")] public bool IsBettingOutcomeOne { get; set; }
        [JsonPropertyName("isParlay")] public bool IsParlay { get; set; }
        [JsonPropertyName("isMaker")] public bool IsMaker { get; set; }
        [JsonPropertyName("status"), JsonConverter(typeof(LooseEnumConverter<Enums.SxFillStatus>))]
        public Enums.SxFillStatus? Status { get; set; }
        [JsonPropertyName("fillOdds")] public decimal FillOdds { get; set; }
        [JsonPropertyName("fillAmount")] public decimal FillAmount { get; set; }
        [JsonPropertyName("returnAmount")] public decimal ReturnAmount { get; set; }
        [JsonPropertyName("netReturnAmount")] public decimal NetReturnAmount { get; set; }
        [JsonPropertyName("createdAt")] public DateTimeOffset? CreatedAt { get; set; }
    }

    /// <summary>A fixture's status, as returned by <c>GET /fixture/status</c>: 1 not started, 9 about to start.</summary>
    public class SxFixtureStatus {
        [JsonPropertyName("status")] public int Status { get; set; }
    }
}
