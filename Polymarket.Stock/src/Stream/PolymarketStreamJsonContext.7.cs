using System.Text.Json.Serialization;

namespace Polymarket.Stock.Stream;

[JsonSourceGenerationOptions(
    PropertyNameCaseInsensitive = true,
    NumberHandling = JsonNumberHandling.AllowReadingFromString
)]
[JsonSerializable(typeof(Polymarket.Net.Api.Models.PolyBookMessage))]
[JsonSerializable(typeof(Polymarket.Net.Api.Models.PolyPriceChangeMessage))]
[JsonSerializable(typeof(Polymarket.Net.Api.Models.PolyLastTradeMessage))]
[JsonSerializable(typeof(Polymarket.Net.Api.Models.PolyMarketResolvedMessage))]
[JsonSerializable(typeof(Polymarket.Net.Api.Models.PolyTickSizeChangeMessage))]
[JsonSerializable(typeof(Polymarket.Net.Api.Models.PolyUserOrderMessage))]
[JsonSerializable(typeof(Polymarket.Net.Api.Models.PolyUserTradeMessage))]
[JsonSerializable(typeof(PolyMarketInitFrame))]
[JsonSerializable(typeof(PolyMarketSubscribeFrame))]
[JsonSerializable(typeof(PolyUserSubscribeFrame))]
[JsonSerializable(typeof(Polymarket.Net.Api.Models.PolySportsMessage))]
[JsonSerializable(typeof(Polymarket.Net.Api.Models.PolySportsState))]
public partial class PolymarketStreamJsonContext : JsonSerializerContext
{
}
