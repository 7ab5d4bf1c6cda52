using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Polymarket.Net.Api.Models
{
    /// <summary>
    /// Paginated list of open orders.
    /// GET /orders returns <c>OpenOrderPaginationPayload</c>: <c>limit</c>, <c>next_cursor</c>, <c>count</c>, <c>data</c>.
    /// </summary>
    public sealed record PolyOrdersPage
    {
        /// <summary>Page size</summary>
        [JsonPropertyName("limit")]
        public required int Limit { get; init; }

        /// <summary>Cursor for the next page; <c>"LTE="</c> (base64 of "-1") means last page</summary>
        [JsonPropertyName("next_cursor")]
        public required string NextCursor { get; init; }

        /// <summary>Number of records in this page</summary>
        [JsonPropertyName("count")]
        public required int Count { get; init; }

        /// <summary>Orders in this page</summary>
        [JsonPropertyName("data")]
        public required List<PolyOpenOrder> Data { get; init; }
    }
}
