using System.Text.Json.Serialization;
using Polymarket.Net.Api;

namespace Polymarket.Stock.Stream;

/// <summary>
/// SourceGenerator-driven JSON metadata for the Polymarket websocket stream.
///
/// Subscribe frames are typed DTOs (<see cref="PolyMarketSubscribeFrame"/> /
/// <see cref="PolyUserSubscribeFrame"/>), and
/// <see cref="PolyMarketInitFrame"/> is used for the initial market handshake.
/// Inbound frames use <see cref="PolyBookMessage"/>,
/// <see cref="PolyPriceChangeMessage"/>, <see cref="PolyLastTradeMessage"/>,
/// <see cref="PolyUserOrderMessage"/>, <see cref="PolyUserTradeMessage"/>,
/// <see cref="PolySportsMessage"/> and <see cref="PolySportsState"/>,
/// all in the Net library.
/// </summary>
[JsonSourceGenerationOptions(
    PropertyNameCaseInsensitive = true,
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
