/*
 * Declares a System.Text.Json serializer context that supplies precomputed serialization metadata
 * for the API's request and response types, so reading and writing them needs no runtime
 * reflection over those types. Every type named in the attributes, plus the types reachable
 * through their properties, gets metadata that shares the single set of options declared above the
 * class. Responses returned as JSON arrays are registered in their `List<T>` form, so a whole
 * array can be read in one call. A type used at the top level of a serializer call must appear in
 * this list, or the context holds no metadata for it.
 */
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Converters;
using System.Text.Json.Serialization.Metadata;

namespace Betfair.Net.Api
{
    // With these options, a property named `MarketId` is written as `"marketId"` and can be read
    // back from `"marketId"`, `"MarketId"` or `"MARKETID"`. A property whose value is null is left
    // out of the written JSON entirely rather than sent as `null`. When reading, a numeric
    // property accepts a quoted value, so `"1.5"` for a `double` yields 1.5, just as the bare
    // `1.5` does. Because these settings hold for every registered type, changing one here changes
    // the wire format of all requests and responses at once.
    [global::System.Text.Json.Serialization.JsonSourceGenerationOptionsAttribute(PropertyNamingPolicy = global::System.Text.Json.Serialization.JsonKnownNamingPolicy.CamelCase, PropertyNameCaseInsensitive = true, DefaultIgnoreCondition = global::System.Text.Json.Serialization.JsonIgnoreCondition.WhenWritingNull, NumberHandling = global::System.Text.Json.Serialization.JsonNumberHandling.AllowReadingFromString)]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::Betfair.Net.Api.IdentityResponse))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::Betfair.Net.Api.AccountFunds))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::Betfair.Net.Api.AccountDetails))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::System.Collections.Generic.List<global::Betfair.Net.Api.SubscriptionHistoryItem>))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::Betfair.Net.Api.SubscriptionHistoryRequest))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::Betfair.Net.Api.EmptyRequest))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(string))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::Betfair.Net.Api.ListEventTypesRequest))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::System.Collections.Generic.List<global::Betfair.Net.Api.EventTypeResult>))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::Betfair.Net.Api.ListCompetitionsRequest))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::System.Collections.Generic.List<global::Betfair.Net.Api.CompetitionResult>))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::Betfair.Net.Api.ListCountriesRequest))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::System.Collections.Generic.List<global::Betfair.Net.Api.CountryCodeResult>))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::Betfair.Net.Api.ListEventsRequest))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::System.Collections.Generic.List<global::Betfair.Net.Api.EventResult>))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::Betfair.Net.Api.ListMarketCatalogueRequest))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::System.Collections.Generic.List<global::Betfair.Net.Api.MarketCatalogue>))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::Betfair.Net.Api.ListMarketBookRequest))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::System.Collections.Generic.List<global::Betfair.Net.Api.MarketBook>))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::Betfair.Net.Api.ListCurrencyRatesRequest))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::System.Collections.Generic.List<global::Betfair.Net.Api.CurrencyRate>))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::Betfair.Net.Api.SubscriptionTokenRequest))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::Betfair.Net.Api.BetfairError))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::Betfair.Net.Api.PlaceOrdersRequest))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::Betfair.Net.Api.PlaceExecutionReport))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::Betfair.Net.Api.CancelOrdersRequest))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::Betfair.Net.Api.CancelExecutionReport))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::Betfair.Net.Api.ListCurrentOrdersRequest))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::Betfair.Net.Api.CurrentOrderSummaryReport))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::Betfair.Net.Api.ListClearedOrdersRequest))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::Betfair.Net.Api.ClearedOrderSummaryReport))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::Betfair.Net.Api.ListMarketProfitAndLossRequest))]
    [global::System.Text.Json.Serialization.JsonSerializable(typeof(global::System.Collections.Generic.List<global::Betfair.Net.Api.MarketProfitAndLoss>))]
    public partial class BetfairJsonContext : global::System.Text.Json.Serialization.JsonSerializerContext
    {
    }
}
