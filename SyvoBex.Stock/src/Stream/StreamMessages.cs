/*
 * Shapes for streamed order and wallet updates, read with System.Text.Json. JsonPropertyName maps
 * each property to a camelCase key. Every property is nullable, so a key missing from the payload
 * leaves its property null.
 */
using System.Text.Json.Serialization;

namespace SyvoBex.Stock.Stream;

/// <summary>
/// An order's current state, with its matched trade legs when any are sent.
/// </summary>
public sealed class OrderUpdateMessage
{
    [JsonPropertyName("orderId")]
    public string? OrderId { get; set; }

    [JsonPropertyName("marketId")]
    public string? MarketId { get; set; }

    [JsonPropertyName("walletId")]
    public string? WalletId { get; set; }

    [JsonPropertyName("status")]
    public string? Status { get; set; }

    [JsonPropertyName("side")]
    public string? Side { get; set; }

    [JsonPropertyName("outcomeIndexId")]
    public string? OutcomeIndexId { get; set; }

    [JsonPropertyName("price")]
    public decimal? Price { get; set; }

    /// <summary>The average fill price.</summary>
    [JsonPropertyName("priceAvg")]
    public decimal? PriceAvg { get; set; }

    [JsonPropertyName("stake")]
    public decimal? Stake { get; set; }

    [JsonPropertyName("stakeUnmatched")]
    public decimal? StakeUnmatched { get; set; }

    [JsonPropertyName("trades")]
    public List<OrderTradeLeg>? Trades { get; set; }
}

/// <summary>One matched leg on an order update.</summary>
public sealed class OrderTradeLeg
{
    [JsonPropertyName("tradeId")]
    public string? TradeId { get; set; }

    [JsonPropertyName("side")]
    public string? Side { get; set; }

    [JsonPropertyName("price")]
    public decimal? Price { get; set; }

    [JsonPropertyName("stake")]
    public decimal? Stake { get; set; }

    [JsonPropertyName("createdAt")]
    public DateTimeOffset? CreatedAt { get; set; }
}

/// <summary>
/// A wallet balance update. Balance and Change are separate nullable values, so either one can
/// arrive without the other.
/// </summary>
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
