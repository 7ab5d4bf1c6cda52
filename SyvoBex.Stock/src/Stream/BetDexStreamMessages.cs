using System.Text.Json.Serialization;
namespace SyvoBex.Stock.Stream;

/// <summary>The subscription frame: one subscription type, the channels inside it.</summary>
public sealed class BetDexSubscribeFrame
{
    /// <summary>
    /// Defaults to "subscribe", so a frame built without setting it is still sent as a subscribe.
    /// </summary>
    [JsonPropertyName("action")]
    public string Action { get; set; } = "subscribe";

    [JsonPropertyName("subscriptionType")]
    public string SubscriptionType { get; set; } = string.Empty;

    /// <summary>
    /// Starts empty rather than null, so serialising always writes an array.
    /// </summary>
    [JsonPropertyName("subscriptionIds")]
    public IReadOnlyList<string> SubscriptionIds { get; set; } = [];
}

/// <summary>
/// An order frame. One lifecycle event per frame; the state is in the
/// fields. OrderId is the broker id, Reference is ours, so match on either.
/// </summary>
public sealed class OrderUpdateMessage
{
    /// <summary>
    /// Either id may be absent, so a frame is matched on whichever one it carries.
    /// </summary>
    [JsonPropertyName("orderId")]
    public string? OrderId { get; set; }

    [JsonPropertyName("reference")]
    public string? Reference { get; set; }

    [JsonPropertyName("marketId")]
    public string? MarketId { get; set; }

    [JsonPropertyName("walletId")]
    public string? WalletId { get; set; }

    /// <summary>Submitted/Unmatched/PartiallyMatched/Matched/Cancelled/Expired/Voided/Won/Lost/…/Push.</summary>
    [JsonPropertyName("status")]
    public string? Status { get; set; }

    [JsonPropertyName("side")]
    public string? Side { get; set; }

    [JsonPropertyName("outcomeIndexId")]
    public string? OutcomeIndexId { get; set; }

    /// <summary>
    /// The numeric fields stay null when the frame omits them, which is not the same as zero.
    /// </summary>
    [JsonPropertyName("price")]
    public decimal? Price { get; set; }

    [JsonPropertyName("priceAvg")]
    public decimal? PriceAvg { get; set; }

    [JsonPropertyName("stake")]
    public decimal? Stake { get; set; }

    [JsonPropertyName("stakeUnmatched")]
    public decimal? StakeUnmatched { get; set; }

    /// <summary>
    /// The fills of this order. Only Matched and PartiallyMatched frames
    /// carry these, and the frame is always the whole order over, so each
    /// trade must be used once. Null or empty until the order fills.
    /// </summary>
    [JsonPropertyName("trades")]
    public List<OrderTradeLeg>? Trades { get; set; }
}

/// <summary>One fill inside an order frame.</summary>
public sealed class OrderTradeLeg
{
    /// <summary>
    /// A leg with a missing or empty id, or no CreatedAt, is dropped when it is turned into a trade
    /// update.
    /// </summary>
    [JsonPropertyName("tradeId")]
    public string? TradeId { get; set; }

    /// <summary>
    /// A missing side, or anything but "Against", reads as Back.
    /// </summary>
    [JsonPropertyName("side")]
    public string? Side { get; set; }

    [JsonPropertyName("price")]
    public decimal? Price { get; set; }

    [JsonPropertyName("stake")]
    public decimal? Stake { get; set; }

    [JsonPropertyName("createdAt")]
    public DateTimeOffset? CreatedAt { get; set; }
}

/// <summary>A wallet frame. Change says whether funds moved.</summary>
public sealed class WalletUpdateMessage
{
    [JsonPropertyName("walletId")]
    public string? WalletId { get; set; }

    [JsonPropertyName("currencyId")]
    public string? CurrencyId { get; set; }

    [JsonPropertyName("balance")]
    public decimal? Balance { get; set; }

    [JsonPropertyName("change")]
    public decimal? Change { get; set; }
}
