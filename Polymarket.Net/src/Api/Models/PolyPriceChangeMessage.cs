using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Polymarket.Net.Api.Models
{
    /// <summary>
    /// Price change message for Market Channel. Emitted when a new limit order is placed or an order is cancelled.
    /// </summary>
    public sealed record PolyPriceChangeMessage
    {
        /// <summary>Event type (always price_change)</summary>
        [JsonPropertyName("event_type")]
        public required string EventType { get; init; }

        /// <summary>Market identifier; condition ID of the market</summary>
        [JsonPropertyName("market")]
        public required string Market { get; init; }

        /// <summary>List of price change updates</summary>
        [JsonPropertyName("price_changes")]
        public required List<PolyPriceChange> PriceChanges { get; init; }

        /// <summary>Timestamp</summary>
        [JsonPropertyName("timestamp")]
        public required long Timestamp { get; init; }
    }
}
