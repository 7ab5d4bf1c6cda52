// Custom JSON context for Polymarket.Stock WS messages. Uses
// `PropertyNameCaseInsensitive = true` and `NumberHandling = AllowReadingFromString`
// so numeric fields sent as JSON strings ("0.1", "1776111338") are read
// as numbers instead of failing with "could not convert string to
// Decimal/Int64".
//
// The PolyUserTradeMessage type has a 22-arg constructor; matched against
// every constructor property by case-insensitive name.

using System.Text.Json.Serialization;
using Polymarket.Net.Api.Models;

namespace Polymarket.Stock.Stream;

[
    JsonSourceGenerationOptions(
        PropertyNameCaseInsensitive = true,
        NumberHandling = JsonNumberHandling.AllowReadingFromString),
    JsonSerializable(typeof(PolyBookMessage)),
    JsonSerializable(typeof(PolyPriceChangeMessage)),
    JsonSerializable(typeof(PolyLastTradeMessage)),
    JsonSerializable(typeof(PolyMarketResolvedMessage)),
    JsonSerializable(typeof(PolyTickSizeChangeMessage)),
    JsonSerializable(typeof(PolyUserOrderMessage)),
    JsonSerializable(typeof(PolyUserTradeMessage)),
    JsonSerializable(typeof(PolyMarketInitFrame)),
    JsonSerializable(typeof(PolyMarketSubscribeFrame)),
    JsonSerializable(typeof(PolyUserSubscribeFrame)),
    JsonSerializable(typeof(PolySportsMessage)),
    JsonSerializable(typeof(PolySportsState)),
]
public partial class PolymarketStreamJsonContext : JsonSerializerContext
{
}
