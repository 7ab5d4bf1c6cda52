using System.Text.Json.Serialization;

using Polymarket.Net.Api.Enums;

namespace Polymarket.Net.Api.Models
{
    /// <summary>
    /// An individual asset price quote change with best bid and ask (part of a Market Channel price_change message).
    /// </summary>
    public sealed record PolyPriceChange
    {
        /// <summary>The asset/token ID</summary>
        [JsonPropertyName("asset_id")]
        public required string AssetId { get; init; }

        /// <summary>Price</summary>
        [JsonPropertyName("price")]
        public required decimal Price { get; init; }

        /// <summary>Size</summary>
        [JsonPropertyName("size")]
        public required decimal Size { get; init; }

        /// <summary>Order side (BUY or SELL)</summary>
        [JsonPropertyName("side")]
        [JsonConverter(typeof(JsonStringEnumConverter<PolySide>))]
        public required PolySide Side { get; init; }

        /// <summary>Hash of the object</summary>
        [JsonPropertyName("hash")]
        public required string Hash { get; init; }

        /// <summary>Best bid price</summary>
        [JsonPropertyName("best_bid")]
        public string? BestBid { get; init; }

        /// <summary>Best ask price</summary>
        [JsonPropertyName("best_ask")]
        public string? BestAsk { get; init; }
    }
}
