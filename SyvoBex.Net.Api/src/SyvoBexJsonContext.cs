/*
 * Supplies System.Text.Json serialization metadata built at compile time for the listed API
 * request and response types, so they can be read and written without reflection. The source
 * generator fills in the partial class, including the types reachable from the listed ones. An
 * instance can serve as a type resolver for serializer options.
 */
namespace SyvoBex.Net.Api
{
  using global::SyvoBex.Net.Api.Enums;
  using global::System;
  using global::System.Collections.Generic;
  using global::System.Reflection;
  using global::System.Text.Json;
  using global::System.Text.Json.Serialization;
  using global::System.Text.Json.Serialization.Metadata;

  // When reading, property names match regardless of case, and numbers are also accepted when
  // written as JSON strings, so "1.5" reads as 1.5. When writing, null properties are left out and
  // enums are written as their names instead of their numbers.
  [JsonSourceGenerationOptions(JsonSerializerDefaults.General, PropertyNameCaseInsensitive=true, DefaultIgnoreCondition=JsonIgnoreCondition.WhenWritingNull, NumberHandling=JsonNumberHandling.AllowReadingFromString, UseStringEnumConverter=true)]
  [JsonSerializable(typeof(global::SyvoBex.Net.Api.SessionResponse))]
  [JsonSerializable(typeof(global::SyvoBex.Net.Api.OrderResponse))]
  [JsonSerializable(typeof(global::SyvoBex.Net.Api.TradeResponse))]
  [JsonSerializable(typeof(global::SyvoBex.Net.Api.PagedMarketResponse))]
  [JsonSerializable(typeof(global::SyvoBex.Net.Api.MarketResponse))]
  [JsonSerializable(typeof(global::SyvoBex.Net.Api.MarketPriceLadderResponse))]
  [JsonSerializable(typeof(global::SyvoBex.Net.Api.MarketLiquiditiesResponse))]
  [JsonSerializable(typeof(global::SyvoBex.Net.Api.WalletResponse))]
  [JsonSerializable(typeof(global::SyvoBex.Net.Api.WalletMetricsResponse))]
  [JsonSerializable(typeof(global::SyvoBex.Net.Api.PagedTransactionResponse))]
  [JsonSerializable(typeof(global::SyvoBex.Net.Api.PagedMarketPositionResponse))]
  [JsonSerializable(typeof(global::SyvoBex.Net.Api.TransferResponse))]
  [JsonSerializable(typeof(global::SyvoBex.Net.Api.PagedTradeResponse))]
  [JsonSerializable(typeof(global::SyvoBex.Net.Api.CurrencyResponse))]
  [JsonSerializable(typeof(global::SyvoBex.Net.Api.PagedEventResponse))]
  [JsonSerializable(typeof(global::SyvoBex.Net.Api.CategoryResponse))]
  [JsonSerializable(typeof(global::SyvoBex.Net.Api.CreateSessionRequest))]
  [JsonSerializable(typeof(global::SyvoBex.Net.Api.CreateOrderRequest))]
  public partial class SyvoBexJsonContext : JsonSerializerContext, IJsonTypeInfoResolver
  {
  }
}
