/*
 * Declares a System.Text.Json source-generated serializer context for the Betfair request and
 * response types listed on it, so their serialization metadata is built at compile time instead of
 * by reflection; the generator fills in the rest of the partial class.
 */
using System.Text.Json.Serialization;

namespace Betfair.Net.Api;

// Names are written in camelCase and read in any case, null properties are left out when writing,
// and quoted numbers such as "2.5" still read into numeric properties. Serializing through this
// context works only for listed types and the types they reach, so a new request or response shape
// needs its own attribute.
[JsonSourceGenerationOptions(PropertyNamingPolicy = JsonKnownNamingPolicy.CamelCase, PropertyNameCaseInsensitive = true, DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull, NumberHandling = JsonNumberHandling.AllowReadingFromString)]
[JsonSerializable(typeof(IdentityResponse))]
[JsonSerializable(typeof(AccountFunds))]
[JsonSerializable(typeof(AccountDetails))]
[JsonSerializable(typeof(List<SubscriptionHistoryItem>))]
[JsonSerializable(typeof(SubscriptionHistoryRequest))]
[JsonSerializable(typeof(EmptyRequest))]
[JsonSerializable(typeof(string))]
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
[JsonSerializable(typeof(SubscriptionTokenRequest))]
[JsonSerializable(typeof(BetfairError))]
[JsonSerializable(typeof(PlaceOrdersRequest))]
[JsonSerializable(typeof(PlaceExecutionReport))]
[JsonSerializable(typeof(CancelOrdersRequest))]
[JsonSerializable(typeof(CancelExecutionReport))]
[JsonSerializable(typeof(ListCurrentOrdersRequest))]
[JsonSerializable(typeof(CurrentOrderSummaryReport))]
[JsonSerializable(typeof(ListClearedOrdersRequest))]
[JsonSerializable(typeof(ClearedOrderSummaryReport))]
[JsonSerializable(typeof(ListMarketProfitAndLossRequest))]
[JsonSerializable(typeof(List<MarketProfitAndLoss>))]
public partial class BetfairJsonContext : JsonSerializerContext
{
}
