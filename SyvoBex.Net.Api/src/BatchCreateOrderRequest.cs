/*
 * Wraps several CreateOrderRequest entries under the requests key so many orders travel in one
 * request body.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;
using SyvoBex.Net.Api;

namespace SyvoBex.Net.Api
{
    public class BatchCreateOrderRequest
    {
        [JsonPropertyName("requests")]
        public List<CreateOrderRequest> Requests { get; set; }
    }
}
