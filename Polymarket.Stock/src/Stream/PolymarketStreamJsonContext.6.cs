using System.Text.Json.Serialization;
using Polymarket.Net.Api.Models;

namespace Polymarket.Stock.Stream;

[JsonSourceGenerationOptions(
    PropertyNameCaseInsensitive = true,
    NumberHandling = JsonNumberHandling.AllowReadingFromString
)]
[JsonSerializable(typeof(PolyBookMessage))]
[JsonSerializable(typeof(PolyPriceChangeMessage))]
[JsonSerializable(typeof(PolyLastTradeMessage))]
[JsonSerializable(typeof(PolyMarketResolvedMessage))]
[JsonSerializable(typeof(PolyTickSizeChangeMessage))]
[JsonSerializable(typeof(PolyUserOrderMessage))]
[JsonSerializable(typeof(PolyUserTradeMessage))]
[JsonSerializable(typeof(PolyMarketInitFrame))]
[JsonSerializable(typeof(PolyMarketSubscribeFrame))]
[JsonSerializable(typeof(PolyUserSubscribeFrame))]
[JsonSerializable(typeof(PolySportsMessage))]
[JsonSerializable(typeof(PolySportsState))]
public partial class PolymarketStreamJsonContext : JsonSerializerContext;
