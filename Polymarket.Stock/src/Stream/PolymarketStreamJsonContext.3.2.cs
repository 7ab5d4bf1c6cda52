using System.Text.Json.Serialization;
using Polymarket.Net.Api;

namespace Polymarket.Stock.Stream;

/// <summary>
/// Source-gen JSON context for the Polymarket streaming hot paths. Combines Polymarket.Net.Api
/// message types (book / price_change / last_trade / user-channel frames) with Polymarket.Stock-owned
/// wire shapes (init + subscribe frames). New message types added by Polymarket.Net for additional
/// event_types require a corresponding [JsonSerializable] entry here.
/// </summary>
[JsonSourceGenerationOptions(PropertyNameCaseInsensitive = true,
                             NumberHandling = JsonNumberHandling.AllowReadingFromString)]
[JsonSerializable(typeof(PolyBookMessage))]
[JsonSerializable(typeof(PolyPriceChangeMessage))]
[JsonSerializable(typeof(PolyLastTradeMessage))]
[JsonSerializable(typeof(PolyUserOrderMessage))]
[JsonSerializable(typeof(PolyUserTradeMessage))]
[JsonSerializable(typeof(PolyMarketInitFrame))]
[JsonSerializable(typeof(PolyMarketSubscribeFrame))]
[JsonSerializable(typeof(PolyUserSubscribeFrame))]
[JsonSerializable(typeof(PolySportsMessage))]
[JsonSerializable(typeof(PolySportsState))]
public partial class PolymarketStreamJsonContext : JsonSerializerContext;
