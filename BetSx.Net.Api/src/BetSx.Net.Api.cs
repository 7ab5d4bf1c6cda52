using GalmeLia.Net.Json;
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace BetSx.Net.Api {

    /// <summary>A sport, as returned by <c>GET /sports</c>.</summary>
    public class SxSport {
        [JsonPropertyName("sportId")] public int SportId { get; set; }
        [JsonPropertyName("label")] public string? Label { get; set; }
    }

    /// <summary>A league, as returned by <c>GET /leagues</c>. Counts are keyed by event type.</summary>
    public class SxLeague {
        [JsonPropertyName("leagueId")] public long LeagueId { get; set; }
        [JsonPropertyName("label")] public string? Label { get; set; }
        /// <summary>
        /// Nullable here, although SxSport.SportId is not, so check for null before looking up the
        /// sport.
        /// </summary>
        [JsonPropertyName("sportId")] public int? SportId { get; set; }
        [JsonPropertyName("popularity")] public decimal? Popularity { get; set; }
        /// <summary>
        /// Null when the key is absent, so check for null before reading counts.
        /// </summary>
        [JsonPropertyName("eventsByType")] public Dictionary<string, int>? EventsByType { get; set; }
    }

    /// <summary>A point-in-time snapshot of a single market, as returned by <c>GET /markets/{marketHash}</c>.</summary>
    public class SxMarket {
        /// <summary>Market lifecycle.</summary>
        [JsonPropertyName("status"), JsonConverter(typeof(LooseEnumConverter<Enums.SxMarketStatus>))]
        public Enums.SxMarketStatus? Status { get; set; }
        [JsonPropertyName("marketHash")] public string? MarketHash { get; set; }
        /// <summary>The name of the first outcome to wager on.</summary>
        [JsonPropertyName("outcomeOneName")] public string? OutcomeOneName { get; set; }
        /// <summary>The name of the second outcome to wager on.</summary>
        [JsonPropertyName("outcomeTwoName")] public string? OutcomeTwoName { get; set; }
        [JsonPropertyName("teamOneName")] public string? TeamOneName { get; set; }
        [JsonPropertyName("teamTwoName")] public string? TeamTwoName { get; set; }
        [JsonPropertyName("type")] public int? Type { get; set; }
        /// <summary>
        /// A number, unlike the DateTimeOffset GameTime on SxSearchFixture. Converting between the
        /// two needs an explicit step and cannot be a direct assignment.
        /// </summary>
        [JsonPropertyName("gameTime")] public long? GameTime { get; set; }
        [JsonPropertyName("line")] public decimal? Line { get; set; }
        /// <summary>
        /// The JSON key has a lowercase "e", unlike the property name. Only the attribute decides
        /// the wire name.
        /// </summary>
        [JsonPropertyName("sportXeventId")] public string? SportXEventId { get; set; }
        [JsonPropertyName("liveEnabled")] public bool? LiveEnabled { get; set; }
        [JsonPropertyName("sportLabel")] public string? SportLabel { get; set; }
        [JsonPropertyName("sportId")] public int? SportId { get; set; }
        [JsonPropertyName("leagueId")] public long? LeagueId { get; set; }
        [JsonPropertyName("leagueLabel")] public string? LeagueLabel { get; set; }
        [JsonPropertyName("mainLine")] public bool? MainLine { get; set; }
    }

    /// <summary>A page of markets.</summary>
    public class SxMarketsPage {
        [JsonPropertyName("markets")] public List<SxMarket>? Markets { get; set; }
        [JsonPropertyName("nextKey")] public string? NextKey { get; set; }
    }

    /// <summary>Exchange metadata, as returned by <c>GET /metadata</c>.</summary>
    public class SxMetadata {
        [JsonPropertyName("chainId")] public long ChainId { get; set; }
        [JsonPropertyName("domain")] public SxDomain? Domain { get; set; }
        [JsonPropertyName("activeAsset")] public SxActiveAsset? ActiveAsset { get; set; }
        [JsonPropertyName("limits")] public SxLimits? Limits { get; set; }
        [JsonPropertyName("oddsLadderStepSize")] public int? OddsLadderStepSize { get; set; }
    }

    /// <summary>A page of caller orders, as returned by <c>GET /orders</c>.</summary>
    public class SxOrdersPage {
        [JsonPropertyName("orders")] public List<SxOrder>? Orders { get; set; }
        [JsonPropertyName("nextKey")] public string? NextKey { get; set; }
    }

    /// <summary>A single caller order, as returned by <c>GET /orders/{orderId}</c>.</summary>
    public class SxOrderBox {
        [JsonPropertyName("order")] public SxOrder? Order { get; set; }
    }

    /// <summary>A caller order within an <see cref="SxOrdersPage"/>.</summary>
    public class SxOrder {
        [JsonPropertyName("id")] public string? Id { get; set; }
        [JsonPropertyName("marketHash")] public string? MarketHash { get; set; }
        [JsonPropertyName("eventId")] public string? EventId { get; set; }
        /// <summary>
        /// A value of false means the bet is on the second outcome, since SxMarket names just two
        /// outcomes.
        /// </summary>
        [JsonPropertyName("isBettingOutcomeOne")] public bool IsBettingOutcomeOne { get; set; }
        [JsonPropertyName("percentageOdds")] public decimal PercentageOdds { get; set; }
        /// <summary>
        /// Non-nullable, so a missing key reads as 0 rather than null. The same holds for every
        /// non-nullable decimal, int and bool in these types, including false for a missing bool.
        /// </summary>
        [JsonPropertyName("totalBetSize")] public decimal TotalBetSize { get; set; }
        [JsonPropertyName("remainingSize")] public decimal RemainingSize { get; set; }
        /// <summary>Whether the order is pending, active or inactive.</summary>
        [JsonPropertyName("status"), JsonConverter(typeof(LooseEnumConverter<Enums.SxOrderStatus>))]
        public Enums.SxOrderStatus? Status { get; set; }
        /// <summary>Why the order is inactive.</summary>
        [JsonPropertyName("inactiveReason"), JsonConverter(typeof(LooseEnumConverter<Enums.SxInactiveReason>))]
        public Enums.SxInactiveReason? InactiveReason { get; set; }
        [JsonPropertyName("clientOrderId")] public string? ClientOrderId { get; set; }
        /// <summary>
        /// System.Text.Json reads a DateTimeOffset from an ISO 8601 string, so a numeric timestamp
        /// in this field fails deserialization. SxMarket.GameTime, by contrast, is a plain number.
        /// </summary>
        [JsonPropertyName("createdAt")] public DateTimeOffset? CreatedAt { get; set; }
    }

    /// <summary>A page of public trades, as returned by <c>GET /trades</c>.</summary>
    public class SxPublicTradesPage {
        [JsonPropertyName("trades")] public List<SxPublicTrade>? Trades { get; set; }
        [JsonPropertyName("nextKey")] public string? NextKey { get; set; }
    }

    /// <summary>A single trade, as returned by <c>GET /trades/{tradeId}</c>.</summary>
    public class SxTradeBox {
        [JsonPropertyName("trade")] public SxPublicTrade? Trade { get; set; }
    }

    /// <summary>A collection of orders to submit together.</summary>
    public class SxNewOrders {
        /// <summary>Whether the call should be blocked until every order has an outcome.</summary>
        [JsonPropertyName("waitForOutcome")] public bool WaitForOutcome { get; set; }
        /// <summary>
        /// Starts as an empty list rather than null, so orders can be added straight after
        /// construction.
        /// </summary>
        [JsonPropertyName("orders")] public List<SxNewOrder> Orders { get; set; } = new();
    }

    /// <summary>A single signed order to submit.</summary>
    public class SxNewOrder {
        /// <summary>
        /// The string fields of a new order default to empty rather than null, so they are never
        /// null on the C# side.
        /// </summary>
        [JsonPropertyName("marketHash")] public string MarketHash { get; set; } = string.Empty;
        [JsonPropertyName("maker")] public string Maker { get; set; } = string.Empty;
        [JsonPropertyName("baseToken")] public string BaseToken { get; set; } = string.Empty;
        [JsonPropertyName("isMakerBettingOutcomeOne")] public bool IsMakerBettingOutcomeOne { get; set; }
        /// <summary>
        /// Sent as a JSON string, not a number, unlike the decimal TotalBetSize read back on
        /// SxOrder, so the caller sets the exact digits written. PercentageOdds below works the
        /// same way.
        /// </summary>
        [JsonPropertyName("totalBetSize")] public string TotalBetSize { get; set; } = string.Empty;
        [JsonPropertyName("percentageOdds")] public string PercentageOdds { get; set; } = string.Empty;
        [JsonPropertyName("salt")] public string Salt { get; set; } = string.Empty;
        [JsonPropertyName("expiry")] public long Expiry { get; set; }
        [JsonPropertyName("timeInForce")] public string TimeInForce { get; set; } = string.Empty;
        [JsonPropertyName("orderSignature")] public string OrderSignature { get; set; } = string.Empty;
        [JsonPropertyName("clientOrderId")] public string? ClientOrderId { get; set; }
    }

    /// <summary>Per-order submission results.</summary>
    public class SxPlaced {
        [JsonPropertyName("orders")] public List<SxPlacedOrder>? Orders { get; set; }
    }

    /// <summary>One order's submission result.</summary>
    public class SxPlacedOrder {
        [JsonPropertyName("orderId")] public string? OrderId { get; set; }
        [JsonPropertyName("status"), JsonConverter(typeof(LooseEnumConverter<Enums.SxSubmitStatus>))]
        public Enums.SxSubmitStatus? Status { get; set; }
        [JsonPropertyName("failureReason")] public string? FailureReason { get; set; }
        /// <summary>
        /// Null unless the server supplies it. No code here relies on it.
        /// </summary>
        [JsonPropertyName("commandId")] public string? CommandId { get; set; }
        [JsonPropertyName("outcome")] public SxOrderOutcome? Outcome { get; set; }
    }

    /// <summary>How an order concluded.</summary>
    public class SxOrderOutcome {
        [JsonPropertyName("state"), JsonConverter(typeof(LooseEnumConverter<Enums.SxOutcomeState>))]
        public Enums.SxOutcomeState? State { get; set; }
        [JsonPropertyName("remainingAmount")] public decimal? RemainingAmount { get; set; }
        [JsonPropertyName("fillAmount")] public decimal? FillAmount { get; set; }
        [JsonPropertyName("blendedOdds")] public decimal? BlendedOdds { get; set; }
        [JsonPropertyName("matchIds")] public List<string>? MatchIds { get; set; }
        [JsonPropertyName("tradeId")] public string? TradeId { get; set; }
        [JsonPropertyName("cancelReason")] public string? CancelReason { get; set; }
    }

    /// <summary>The order size and batch limits within <see cref="SxMetadata"/>.</summary>
    public class SxLimits {
        [JsonPropertyName("orderSizeMinimumBaseUnits")] public decimal OrderSizeMinimumBaseUnits { get; set; }
        [JsonPropertyName("minRestingOrderSizeBaseUnits")] public decimal MinRestingOrderSizeBaseUnits { get; set; }
        /// <summary>
        /// Non-nullable, so a missing key reads as 0 and looks the same as a stated limit of zero
        /// orders. MaxCancelOrders below behaves the same.
        /// </summary>
        [JsonPropertyName("maxCreateOrders")] public int MaxCreateOrders { get; set; }
        [JsonPropertyName("maxCancelOrders")] public int MaxCancelOrders { get; set; }
    }

    /// <summary>A response that is solely a <c>{ "token": ... }</c> wrapper.</summary>
    public class SxTokenResponse {
        [JsonPropertyName("token")] public string? Token { get; set; }
    }

    /// <summary>The caller's OBv3 deposit proxy, as returned by <c>GET /accounts/me/proxy</c>.</summary>
    public class SxProxy {
        /// <summary>
        /// The C# name differs from the JSON key. Renaming Address leaves the wire format
        /// unchanged, because the attribute alone sets it.
        /// </summary>
        [JsonPropertyName("obv3ProxyWalletAddress")] public string? Address { get; set; }
        [JsonPropertyName("deployed")] public bool Deployed { get; set; }
    }

    /// <summary>A page of the caller's positions, as returned by <c>GET /positions</c>.</summary>
    public class SxPositionsPage {
        [JsonPropertyName("positions")] public List<SxPosition>? Positions { get; set; }
        [JsonPropertyName("nextKey")] public string? NextKey { get; set; }
    }

    /// <summary>A caller position in one market.</summary>
    public class SxPosition {
        [JsonPropertyName("marketHash")] public string? MarketHash { get; set; }
        [JsonPropertyName("market")] public SxMarket? Market { get; set; }
        [JsonPropertyName("totalStake")] public decimal TotalStake { get; set; }
        [JsonPropertyName("maxWin")] public decimal MaxWin { get; set; }
        [JsonPropertyName("netMaxWin")] public decimal NetMaxWin { get; set; }
        [JsonPropertyName("maxLoss")] public decimal MaxLoss { get; set; }
        /// <summary>
        /// A value of false means the maximum win comes from the second outcome.
        /// </summary>
        [JsonPropertyName("isOutcomeOneMaxWin")] public bool IsOutcomeOneMaxWin { get; set; }
        [JsonPropertyName("odds")] public SxPositionOdds? Odds { get; set; }
        /// <summary>The number of trades that make up this position.</summary>
        [JsonPropertyName("tradeCount")] public int TradeCount { get; set; }
        [JsonPropertyName("betTime")] public DateTimeOffset? BetTime { get; set; }
    }

    /// <summary>The per-side odds on a <see cref="SxPosition"/>.</summary>
    public class SxPositionOdds {
        [JsonPropertyName("outcomeOne")] public decimal? OutcomeOne { get; set; }
        [JsonPropertyName("outcomeTwo")] public decimal? OutcomeTwo { get; set; }
    }

    /// <summary>A public trade.</summary>
    public class SxPublicTrade {
        [JsonPropertyName("tradeId")] public string? TradeId { get; set; }
        [JsonPropertyName("marketHash")] public string? MarketHash { get; set; }
        [JsonPropertyName("isBettingOutcomeOne")] public bool IsBettingOutcomeOne { get; set; }
        [JsonPropertyName("isParlay")] public bool IsParlay { get; set; }
        [JsonPropertyName("totalStake")] public decimal TotalStake { get; set; }
        [JsonPropertyName("totalReturn")] public decimal TotalReturn { get; set; }
        [JsonPropertyName("weightedAverageOdds")] public decimal WeightedAverageOdds { get; set; }
        [JsonPropertyName("betTime")] public DateTimeOffset? BetTime { get; set; }
    }

    /// <summary>A live score, for a current event only.</summary>
    public class SxLiveScore {
        /// <summary>
        /// Uses the same JSON key as SxMarket.SportXEventId but is exposed here as EventId. Scores
        /// and markets therefore carry the same event identifier.
        /// </summary>
        [JsonPropertyName("sportXeventId")] public string? EventId { get; set; }
        [JsonPropertyName("teamOneScore")] public int? TeamOneScore { get; set; }
        [JsonPropertyName("teamTwoScore")] public int? TeamTwoScore { get; set; }
        [JsonPropertyName("currentPeriod")] public string? CurrentPeriod { get; set; }
        [JsonPropertyName("periodTime")] public string? PeriodTime { get; set; }
        [JsonPropertyName("sportId")] public int? SportId { get; set; }
        [JsonPropertyName("leagueId")] public long? LeagueId { get; set; }
        [JsonPropertyName("periods")] public List<SxPeriod>? Periods { get; set; }
        /// <summary>Additional score feed data, absent on most rows.</summary>
        [JsonPropertyName("extra")] public string? Extra { get; set; }
    }

    /// <summary>An event period within a <see cref="SxLiveScore"/>.</summary>
    public class SxPeriod {
        [JsonPropertyName("label")] public string? Label { get; set; }
        [JsonPropertyName("isFinished")] public bool IsFinished { get; set; }
        /// <summary>
        /// Period scores are strings, unlike the int scores on SxLiveScore, so parse them before
        /// comparing or adding them.
        /// </summary>
        [JsonPropertyName("teamOneScore")] public string? TeamOneScore { get; set; }
        [JsonPropertyName("teamTwoScore")] public string? TeamTwoScore { get; set; }
    }

    /// <summary>An event search result.</summary>
    public class SxSearchFixture {
        [JsonPropertyName("eventId")] public string? EventId { get; set; }
        [JsonPropertyName("gameTime")] public DateTimeOffset? GameTime { get; set; }
        [JsonPropertyName("teamOneName")] public string? TeamOneName { get; set; }
        [JsonPropertyName("teamTwoName")] public string? TeamTwoName { get; set; }
        [JsonPropertyName("league")] public SxLeague? League { get; set; }
    }

    /// <summary>
    /// One entry of the optional <c>extra</c> score feed data on a <see cref="SxLiveScore"/>.
    /// <c>{ "Name": "Rain Delay", "Value": "Yes" }</c> / <c>{ "Name": "Inning", "Value": "T-2" }</c>.
    /// </summary>
    public class SxScoreExtra {
        /// <summary>
        /// These JSON keys are capitalised, unlike every other name in this file. Matching is
        /// case-sensitive by default, so keep the casing as it is.
        /// </summary>
        [JsonPropertyName("Name")] public string? Name { get; set; }
        [JsonPropertyName("Value")] public string? Value { get; set; }
    }
}
