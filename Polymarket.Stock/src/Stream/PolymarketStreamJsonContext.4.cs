using System.Text.Json;
using System.Text.Json.Serialization;
using Polymarket.Net.Api.Models;

namespace Polymarket.Stock.Stream;

/// <summary>Source-generated JSON context for market, user and sports stream messages.</summary>
[JsonSourceGenerationOptions(PropertyNameCaseInsensitive = true, NumberHandling = JsonNumberHandling.AllowReadingFromString)]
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
public partial class PolymarketStreamJsonContext : JsonSerializerContext
{
}
