using System.Text.Json.Serialization;

using Polymarket.Net.Api.Enums;

namespace Polymarket.Net.Api.Models
{
    /// <summary>
    /// Request body for placing an order. POST /order.
    /// </summary>
    public sealed record PolyPlaceOrderRequest
    {
        /// <summary>The signed order</summary>
        [JsonPropertyName("order")]
        public required PolyOrderPayload Order { get; init; }

        /// <summary>Owner of the order</summary>
        [JsonPropertyName("owner")]
        public required string Owner { get; init; }

        /// <summary>Order type</summary>
        [JsonPropertyName("orderType")]
        [JsonConverter(typeof(JsonStringEnumConverter<PolyOrderType>))]
        public PolyOrderType? OrderType { get; init; }

        /// <summary>When true, order execution is deferred</summary>
        [JsonPropertyName("deferExec")]
        public bool? DeferExec { get; init; }

        /// <summary>When true, only maker orders are allowed; the order is rejected if it would cross the spread. GTC/GTD only.</summary>
        [JsonPropertyName("postOnly")]
        public bool? PostOnly { get; init; }
    }
}
