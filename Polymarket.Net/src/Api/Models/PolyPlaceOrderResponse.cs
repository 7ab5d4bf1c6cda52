using System.Collections.Generic;
using System.Text.Json.Serialization;

using Polymarket.Net.Api.Enums;

namespace Polymarket.Net.Api.Models
{
    /// <summary>
    /// Response from the place order endpoint.
    /// </summary>
    public sealed record PolyPlaceOrderResponse
    {
        /// <summary>Whether the request was successful</summary>
        [JsonPropertyName("success")]
        public required bool Success { get; init; }

        /// <summary>Order identifier</summary>
        [JsonPropertyName("orderID")]
        public required string OrderID { get; init; }

        /// <summary>Order lifecycle state</summary>
        [JsonPropertyName("status")]
        [JsonConverter(typeof(JsonStringEnumConverter<PolyPlaceOrderStatus>))]
        public required PolyPlaceOrderStatus Status { get; init; }

        /// <summary>Maker amount; empty until order passes validation</summary>
        [JsonPropertyName("makingAmount")]
        public string? MakingAmount { get; init; }

        /// <summary>Taker amount; empty until order passes validation</summary>
        [JsonPropertyName("takingAmount")]
        public string? TakingAmount { get; init; }

        /// <summary>Transaction hashes if order is marketable</summary>
        [JsonPropertyName("transactionsHashes")]
        public List<string>? TransactionsHashes { get; init; }

        /// <summary>Trade execution IDs; empty until order passes validation</summary>
        [JsonPropertyName("tradeIDs")]
        public List<string>? TradeIDs { get; init; }

        /// <summary>Error message on failure; empty when there is no error</summary>
        [JsonPropertyName("errorMsg")]
        public string? ErrorMsg { get; init; }
    }
}
