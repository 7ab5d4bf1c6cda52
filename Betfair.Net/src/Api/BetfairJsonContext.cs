/*
 * Provides compile-time System.Text.Json metadata for the request, response and error types of the
 * account, betting, streaming and orders calls, so they can be serialized without runtime
 * reflection. A type serialized or deserialized through this context must appear in the list
 * below; each call that returns a JSON array is registered as its List form, such as
 * List<MarketBook>.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;
namespace Betfair.Net.Api;

// These options apply to every listed type. A property named MarketId is written as "marketId" and
// read back whatever its casing. Null properties are left out of request bodies. A numeric
// property also accepts a quoted value such as "2.5" when reading.
[JsonSourceGenerationOptions(
    PropertyNamingPolicy        = JsonKnownNamingPolicy.CamelCase,
    PropertyNameCaseInsensitive = true,
    DefaultIgnoreCondition      = JsonIgnoreCondition.WhenWritingNull,
    NumberHandling              = JsonNumberHandling.AllowReadingFromString)]
// Account API
[JsonSerializable(typeof(IdentityResponse))]
[JsonSerializable(typeof(AccountFunds))]
[JsonSerializable(typeof(AccountDetails))]
[JsonSerializable(typeof(List<SubscriptionHistoryItem>))]
[JsonSerializable(typeof(SubscriptionHistoryRequest))]
[JsonSerializable(typeof(EmptyRequest))]
[JsonSerializable(typeof(string))]
// Betting API
[JsonSerializable(typeof(ListEventTypesRequest))]
[JsonSerializable(typeof(List<EventTypeResult>))]
[JsonSerializable(typeof(ListCompetitionsRequest))]
[JsonSerializable(typeof(List<CompetitionResult>))]
[JsonSerializable(typeof(ListCountriesRequest))]
[JsonSerializable(typeof(List<CountryCodeResult>))]
[JsonSerializable(typeof(ListEventsRequest))]
[JsonSerializable(typeof(List<EventResult>))]
[JsonSerializable(typeof(ListMarketCatalogueRequest))]
[JsonSerializable(typeof(List<MarketCatalogue>))]
[JsonSerializable(typeof(ListMarketBookRequest))]
[JsonSerializable(typeof(List<MarketBook>))]
[JsonSerializable(typeof(ListCurrencyRatesRequest))]
[JsonSerializable(typeof(List<CurrencyRate>))]
// Streaming
[JsonSerializable(typeof(SubscriptionTokenRequest))]
// Errors
[JsonSerializable(typeof(BetfairError))]
// Orders API
[JsonSerializable(typeof(Orders.PlaceOrdersRequest))]
[JsonSerializable(typeof(Orders.PlaceExecutionReport))]
[JsonSerializable(typeof(Orders.CancelOrdersRequest))]
[JsonSerializable(typeof(Orders.CancelExecutionReport))]
[JsonSerializable(typeof(Orders.ListCurrentOrdersRequest))]
[JsonSerializable(typeof(Orders.CurrentOrderSummaryReport))]
[JsonSerializable(typeof(Orders.ListClearedOrdersRequest))]
[JsonSerializable(typeof(Orders.ClearedOrderSummaryReport))]
[JsonSerializable(typeof(Orders.ListMarketProfitAndLossRequest))]
[JsonSerializable(typeof(List<Orders.MarketProfitAndLoss>))]
public partial class BetfairJsonContext : JsonSerializerContext { }
