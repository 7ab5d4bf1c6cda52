using System.Text.Json.Serialization;

namespace Betfair.Stock.Stream
{
    [JsonSerializable(typeof(StreamMessage))]
    [JsonSerializable(typeof(AuthenticationRequest))]
    [JsonSerializable(typeof(HeartbeatRequest))]
    [JsonSerializable(typeof(MarketSubscriptionRequest))]
    [JsonSerializable(typeof(OrderSubscriptionRequest))]
    [JsonSourceGenerationOptions(
        PropertyNameCaseInsensitive = true,
        PropertyNamingPolicy = JsonKnownNamingPolicy.CamelCase,
        NumberHandling = JsonNumberHandling.AllowReadingFromString,
        DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull
    )]
    public partial class BetfairStreamJsonContext : JsonSerializerContext
    {
    }
}
