using System.Text.Json.Serialization;
using Polymarket.Net.Api.Models;

namespace Polymarket.Stock.Stream;

/// <summary>
/// AOT source-generated context for Polymarket stream message types and request frames.
/// </summary>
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
[JsonSourceGenerationOptions(
    PropertyNameCaseInsensitive = true,
    NumberHandling = JsonNumberHandling.AllowReadingFromString)]
public partial class PolymarketStreamJsonContext : JsonSerializerContext;
