using System.Text.Json.Serialization;

namespace SyvoBex.Stock.Stream;

[JsonSerializable(typeof(MarketPriceUpdateMessage))]
[JsonSerializable(typeof(OrderUpdateMessage))]
[JsonSerializable(typeof(WalletUpdateMessage))]
[JsonSerializable(typeof(MarketStatusUpdateMessage))]
[JsonSerializable(typeof(BetDexSubscribeFrame))]
[JsonSerializable(typeof(BetDexAuthFrame))]
[JsonSourceGenerationOptions(PropertyNameCaseInsensitive = true)]
public partial class BetDexStreamJsonContext : JsonSerializerContext;
