/*
 * Defines the JSON shapes exchanged with a remote API: request bodies the client serializes and
 * response envelopes it deserializes, all plain property bags with no behavior. Every property
 * carries a JsonPropertyName, so the wire name is fixed whatever naming policy the serializer
 * uses, and a few C# names differ from it, such as RunnerId for "outcomeId". Response types pair a
 * "_meta" block with one or more lists, while single records point at related records through
 * DocumentReference rather than nesting them. Nullable value types let an absent or null JSON
 * field come through as null instead of a default such as 0 or false.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;
using SyvoBex.Net.Api.Enums;

namespace SyvoBex.Net.Api;

/// <summary>
/// Body for creating a market. Every field is a reference type or a nullable value type, so any
/// field left unset is written as JSON null unless the serializer options drop nulls.
/// </summary>
public class CreateMarketRequest
{
  [JsonPropertyName("eventId")]
  public string EventId
  {
    get; set;
  }

  [JsonPropertyName("name")]
  public string Name
  {
    get; set;
  }

  [JsonPropertyName("marketTypeId")]
  public string MarketTypeId
  {
    get; set;
  }

  [JsonPropertyName("marketValue")]
  public string MarketValue
  {
    get; set;
  }

  [JsonPropertyName("marketDiscriminator")]
  public string MarketDiscriminator
  {
    get; set;
  }

  [JsonPropertyName("currencyId")]
  public string CurrencyId
  {
    get; set;
  }

  [JsonPropertyName("inPlayEnabled")]
  public bool? InPlayEnabled
  {
    get; set;
  }

  [JsonPropertyName("inPlayDelay")]
  public int? InPlayDelay
  {
    get; set;
  }

  [JsonPropertyName("crossMatchingEnabled")]
  public bool? CrossMatchingEnabled
  {
    get; set;
  }

  [JsonPropertyName("lockAt")]
  public DateTimeOffset? LockAt
  {
    get; set;
  }

  [JsonPropertyName("marketLockAction")]
  public MarketLockAction? MarketLockAction
  {
    get; set;
  }

  /// <summary>
  /// EventStartAction reuses the MarketLockAction enum, so both fields accept the same set of
  /// values.
  /// </summary>
  [JsonPropertyName("eventStartAction")]
  public MarketLockAction? EventStartAction
  {
    get; set;
  }

  /// <summary>
  /// Outcomes can be given as plain strings here or as full request objects in
  /// AddMarketOutcomeRequests; this class does not check which one is set, and both are sent
  /// exactly as assigned.
  /// </summary>
  [JsonPropertyName("marketOutcomes")]
  public List<string> MarketOutcomes
  {
    get; set;
  }

  [JsonPropertyName("addMarketOutcomeRequests")]
  public List<AddMarketOutcomeRequest> AddMarketOutcomeRequests
  {
    get; set;
  }
}

/// <summary>
/// Body for placing an order. Side, Price, Stake and KeepWhenInPlay are non-nullable, so if they
/// are never assigned they are still serialized with their defaults (enum value 0, 0, 0 and false)
/// rather than left out, unless the serializer is set to ignore default values.
/// </summary>
public class CreateOrderRequest
{
  [JsonPropertyName("walletId")]
  public string WalletId
  {
    get; set;
  }

  [JsonPropertyName("marketId")]
  public string MarketId
  {
    get; set;
  }

  [JsonPropertyName("side")]
  public Side Side
  {
    get; set;
  }

  /// <summary>
  /// The C# name RunnerId maps to the JSON field "outcomeId". Renaming the property is harmless,
  /// but editing the attribute changes the wire contract.
  /// </summary>
  [JsonPropertyName("outcomeId")]
  public string RunnerId
  {
    get; set;
  }

  [JsonPropertyName("price")]
  public decimal Price
  {
    get; set;
  }

  [JsonPropertyName("stake")]
  public decimal Stake
  {
    get; set;
  }

  [JsonPropertyName("keepWhenInPlay")]
  public bool KeepWhenInPlay
  {
    get; set;
  }

  /// <summary>
  /// Unlike the value-type fields above, MatchBehavior is nullable, so it can be sent as null when
  /// no behavior is chosen.
  /// </summary>
  [JsonPropertyName("matchBehavior")]
  public MatchBehavior? MatchBehavior
  {
    get; set;
  }

  [JsonPropertyName("reference")]
  public string Reference
  {
    get; set;
  }

  [JsonPropertyName("commissionRateId")]
  public string CommissionRateId
  {
    get; set;
  }
}

/// <summary>
/// Session creation body. The app id, wallet id and API key all travel as plain JSON string fields
/// in the same object.
/// </summary>
public class CreateSessionRequest
{
  [JsonPropertyName("appId")]
  public string AppId
  {
    get; set;
  }

  [JsonPropertyName("walletId")]
  public string WalletId
  {
    get; set;
  }

  [JsonPropertyName("apiKey")]
  public string ApiKey
  {
    get; set;
  }
}

public class CurrencyResponse
{
  /// <summary>
  /// Response envelopes keep their metadata under the underscore-prefixed "_meta" key. The
  /// attribute must match that key exactly, because System.Text.Json compares property names
  /// case-sensitively by default.
  /// </summary>
  [JsonPropertyName("_meta")]
  public Meta Meta
  {
    get; set;
  }

  [JsonPropertyName("currencies")]
  public List<Currency> Currencies
  {
    get; set;
  }
}

public class DeactivateAPIKeyRequest
{
  [JsonPropertyName("appId")]
  public string AppId
  {
    get; set;
  }

  [JsonPropertyName("apiKey")]
  public string ApiKey
  {
    get; set;
  }
}

public class DepositAddressResponse
{
  [JsonPropertyName("_meta")]
  public Meta Meta
  {
    get; set;
  }

  [JsonPropertyName("depositAddresses")]
  public List<DepositAddress> DepositAddresses
  {
    get; set;
  }
}

public class DepositRequestResponse
{
  [JsonPropertyName("_meta")]
  public Meta Meta
  {
    get; set;
  }

  [JsonPropertyName("depositRequests")]
  public List<DepositRequest> DepositRequests
  {
    get; set;
  }
}

/// <summary>
/// Link to related records. Ids holds their identifiers and Ref holds the "_ref" string. Either
/// field is null when the JSON leaves it out.
/// </summary>
public class DocumentReference
{
  [JsonPropertyName("_ref")]
  public string Ref
  {
    get; set;
  }

  [JsonPropertyName("_ids")]
  public List<string> Ids
  {
    get; set;
  }
}

/// <summary>
/// Event record. Its group, participants and external references are DocumentReference links, and
/// EventResponse carries lists of those record types beside the events.
/// </summary>
public class Event
{
  [JsonPropertyName("id")]
  public string Id
  {
    get; set;
  }

  [JsonPropertyName("ownerAppId")]
  public string OwnerAppId
  {
    get; set;
  }

  [JsonPropertyName("eventGroup")]
  public DocumentReference EventGroup
  {
    get; set;
  }

  [JsonPropertyName("name")]
  public string Name
  {
    get; set;
  }

  [JsonPropertyName("code")]
  public string Code
  {
    get; set;
  }

  [JsonPropertyName("active")]
  public bool? Active
  {
    get; set;
  }

  /// <summary>
  /// System.Text.Json reads these time fields from ISO 8601 strings. A missing or null value leaves
  /// the field null, but a string in any other format makes deserialization throw.
  /// </summary>
  [JsonPropertyName("expectedStartTime")]
  public DateTimeOffset? ExpectedStartTime
  {
    get; set;
  }

  [JsonPropertyName("actualStartTime")]
  public DateTimeOffset? ActualStartTime
  {
    get; set;
  }

  [JsonPropertyName("actualEndTime")]
  public DateTimeOffset? ActualEndTime
  {
    get; set;
  }

  [JsonPropertyName("createdAt")]
  public DateTimeOffset? CreatedAt
  {
    get; set;
  }

  [JsonPropertyName("modifiedAt")]
  public DateTimeOffset? ModifiedAt
  {
    get; set;
  }

  [JsonPropertyName("participants")]
  public DocumentReference Participants
  {
    get; set;
  }

  [JsonPropertyName("externalReferences")]
  public DocumentReference ExternalReferences
  {
    get; set;
  }
}

public class EventGroupResponse
{
  [JsonPropertyName("_meta")]
  public Meta Meta
  {
    get; set;
  }

  [JsonPropertyName("eventGroups")]
  public List<EventGroup> EventGroups
  {
    get; set;
  }

  [JsonPropertyName("externalReferences")]
  public List<ExternalReference> ExternalReferences
  {
    get; set;
  }

  [JsonPropertyName("subcategories")]
  public List<SubcategorySummary> Subcategories
  {
    get; set;
  }

  [JsonPropertyName("categories")]
  public List<CategorySummary> Categories
  {
    get; set;
  }
}

public class EventParticipantsResponse
{
  [JsonPropertyName("_meta")]
  public Meta Meta
  {
    get; set;
  }

  [JsonPropertyName("participants")]
  public List<EventParticipant> Participants
  {
    get; set;
  }
}

public class EventResponse
{
  [JsonPropertyName("_meta")]
  public Meta Meta
  {
    get; set;
  }

  [JsonPropertyName("events")]
  public List<Event> Events
  {
    get; set;
  }

  /// <summary>
  /// Unlike EventGroupResponse and MarketResponse, this type uses the WithDates summary variants
  /// for its group, subcategory and category lists.
  /// </summary>
  [JsonPropertyName("eventGroups")]
  public List<EventGroupSummaryWithDates> EventGroups
  {
    get; set;
  }

  [JsonPropertyName("subcategories")]
  public List<SubcategorySummaryWithDates> Subcategories
  {
    get; set;
  }

  [JsonPropertyName("categories")]
  public List<CategorySummaryWithDates> Categories
  {
    get; set;
  }

  [JsonPropertyName("participants")]
  public List<EventParticipant> Participants
  {
    get; set;
  }

  [JsonPropertyName("externalReferences")]
  public List<ExternalReference> ExternalReferences
  {
    get; set;
  }
}

/// <summary>
/// Carries EventSummary items rather than full Event records.
/// </summary>
public class EventUpdateResponse
{
  [JsonPropertyName("_meta")]
  public Meta Meta
  {
    get; set;
  }

  [JsonPropertyName("events")]
  public List<EventSummary> Events
  {
    get; set;
  }
}

public class ExternalReferenceSourcesResponse
{
  [JsonPropertyName("_meta")]
  public Meta Meta
  {
    get; set;
  }

  [JsonPropertyName("externalReferenceSources")]
  public List<ExternalReferenceSource> ExternalReferenceSources
  {
    get; set;
  }
}

/// <summary>
/// Heartbeat state for an app. Every field except AppId is nullable, so a partial record still
/// deserializes.
/// </summary>
public class Heartbeat
{
  [JsonPropertyName("appId")]
  public string AppId
  {
    get; set;
  }

  [JsonPropertyName("active")]
  public bool? Active
  {
    get; set;
  }

  [JsonPropertyName("checkInterval")]
  public int? CheckInterval
  {
    get; set;
  }

  [JsonPropertyName("lastReceived")]
  public DateTimeOffset? LastReceived
  {
    get; set;
  }
}

public class HeartbeatResponse
{
  [JsonPropertyName("_meta")]
  public Meta Meta
  {
    get; set;
  }

  [JsonPropertyName("heartbeats")]
  public List<Heartbeat> Heartbeats
  {
    get; set;
  }
}

/// <summary>
/// Reply that carries only a list of id strings alongside the metadata.
/// </summary>
public class IDResponse
{
  [JsonPropertyName("_meta")]
  public Meta Meta
  {
    get; set;
  }

  [JsonPropertyName("ids")]
  public List<string> Ids
  {
    get; set;
  }
}

/// <summary>
/// Market record. Event, MarketType, MarketOutcomes and ExternalReferences are DocumentReference
/// links. Because the flags are bool?, a field missing from the JSON reads as null, so Suspended ==
/// null must not be treated the same as Suspended == false.
/// </summary>
public class Market
{
  [JsonPropertyName("id")]
  public string Id
  {
    get; set;
  }

  [JsonPropertyName("ownerAppId")]
  public string OwnerAppId
  {
    get; set;
  }

  [JsonPropertyName("event")]
  public DocumentReference Event
  {
    get; set;
  }

  [JsonPropertyName("name")]
  public string Name
  {
    get; set;
  }

  [JsonPropertyName("marketType")]
  public DocumentReference MarketType
  {
    get; set;
  }

  [JsonPropertyName("marketValue")]
  public string MarketValue
  {
    get; set;
  }

  [JsonPropertyName("marketDiscriminator")]
  public string MarketDiscriminator
  {
    get; set;
  }

  [JsonPropertyName("currencyId")]
  public string CurrencyId
  {
    get; set;
  }

  [JsonPropertyName("inPlayStatus")]
  public InPlayStatus? InPlayStatus
  {
    get; set;
  }

  [JsonPropertyName("inPlayDelay")]
  public int? InPlayDelay
  {
    get; set;
  }

  [JsonPropertyName("crossMatchingEnabled")]
  public bool? CrossMatchingEnabled
  {
    get; set;
  }

  [JsonPropertyName("published")]
  public bool? Published
  {
    get; set;
  }

  [JsonPropertyName("suspended")]
  public bool? Suspended
  {
    get; set;
  }

  [JsonPropertyName("lockAt")]
  public DateTimeOffset? LockAt
  {
    get; set;
  }

  [JsonPropertyName("settledAt")]
  public DateTimeOffset? SettledAt
  {
    get; set;
  }

  [JsonPropertyName("marketLockAction")]
  public MarketLockAction? MarketLockAction
  {
    get; set;
  }

  [JsonPropertyName("eventStartAction")]
  public MarketLockAction? EventStartAction
  {
    get; set;
  }

  [JsonPropertyName("status")]
  public Status? Status
  {
    get; set;
  }

  [JsonPropertyName("marketOutcomes")]
  public DocumentReference MarketOutcomes
  {
    get; set;
  }

  [JsonPropertyName("externalReferences")]
  public DocumentReference ExternalReferences
  {
    get; set;
  }

  [JsonPropertyName("createdAt")]
  public DateTimeOffset? CreatedAt
  {
    get; set;
  }

  [JsonPropertyName("modifiedAt")]
  public DateTimeOffset? ModifiedAt
  {
    get; set;
  }
}

/// <summary>
/// Per-market aggregate with total Liquidity and Traded amounts plus the individual price levels.
/// Here the JSON key "prices" holds MarketLiquidity objects, not numbers, and
/// MarketLiquiditiesResponse reuses the same "prices" key one level up for a list of these
/// aggregates.
/// </summary>
public class MarketLiquidities
{
  [JsonPropertyName("marketId")]
  public string MarketId
  {
    get; set;
  }

  [JsonPropertyName("liquidity")]
  public decimal? Liquidity
  {
    get; set;
  }

  [JsonPropertyName("traded")]
  public decimal? Traded
  {
    get; set;
  }

  [JsonPropertyName("prices")]
  public List<MarketLiquidity> Prices
  {
    get; set;
  }
}

public class MarketLiquiditiesResponse
{
  [JsonPropertyName("_meta")]
  public Meta Meta
  {
    get; set;
  }

  [JsonPropertyName("prices")]
  public List<MarketLiquidities> Prices
  {
    get; set;
  }
}

/// <summary>
/// One price level for one outcome and side. Every field is nullable, so a level with a missing
/// price or amount deserializes with nulls instead of failing.
/// </summary>
public class MarketLiquidity
{
  [JsonPropertyName("side")]
  public Side? Side
  {
    get; set;
  }

  [JsonPropertyName("outcomeId")]
  public string RunnerId
  {
    get; set;
  }

  [JsonPropertyName("price")]
  public decimal? Price
  {
    get; set;
  }

  [JsonPropertyName("amount")]
  public decimal? Amount
  {
    get; set;
  }

  [JsonPropertyName("matched")]
  public decimal? Matched
  {
    get; set;
  }
}

/// <summary>
/// Flat list of price levels, unlike MarketLiquiditiesResponse, which groups them per market.
/// </summary>
public class MarketLiquidityResponse
{
  [JsonPropertyName("_meta")]
  public Meta Meta
  {
    get; set;
  }

  [JsonPropertyName("prices")]
  public List<MarketLiquidity> Prices
  {
    get; set;
  }
}

public class MarketOutcomeResult
{
  [JsonPropertyName("outcomeId")]
  public string RunnerId
  {
    get; set;
  }

  [JsonPropertyName("winner")]
  public bool? Winner
  {
    get; set;
  }
}

public class MarketPosition
{
  [JsonPropertyName("market")]
  public DocumentReference Market
  {
    get; set;
  }

  [JsonPropertyName("walletId")]
  public string WalletId
  {
    get; set;
  }

  /// <summary>
  /// The values are typed object, so System.Text.Json fills them with JsonElement instances. Read
  /// them through JsonElement methods, because a direct cast to decimal throws.
  /// </summary>
  [JsonPropertyName("exposures")]
  public Dictionary<string, object> Exposures
  {
    get; set;
  }
}

public class MarketPriceLadder
{
  /// <summary>
  /// The prices are non-nullable decimals, so a null entry in the JSON array makes deserialization
  /// throw.
  /// </summary>
  [JsonPropertyName("prices")]
  public List<decimal> Prices
  {
    get; set;
  }
}

public class MarketPriceLadderResponse
{
  [JsonPropertyName("_meta")]
  public Meta Meta
  {
    get; set;
  }

  [JsonPropertyName("marketPriceLadders")]
  public List<MarketPriceLadder> MarketPriceLadders
  {
    get; set;
  }
}

/// <summary>
/// Market query reply. Besides the markets it carries summary lists for related record kinds, from
/// market types and outcomes up to categories and participants, and any of these lists is null when
/// the JSON omits it.
/// </summary>
public class MarketResponse
{
  [JsonPropertyName("_meta")]
  public Meta Meta
  {
    get; set;
  }

  [JsonPropertyName("markets")]
  public List<Market> Markets
  {
    get; set;
  }

  [JsonPropertyName("marketTypes")]
  public List<MarketTypeSummary> MarketTypes
  {
    get; set;
  }

  [JsonPropertyName("marketOutcomes")]
  public List<MarketOutcomeSummary> MarketOutcomes
  {
    get; set;
  }

  [JsonPropertyName("events")]
  public List<EventSummary> Events
  {
    get; set;
  }

  [JsonPropertyName("eventGroups")]
  public List<EventGroupSummary> EventGroups
  {
    get; set;
  }

  [JsonPropertyName("subcategories")]
  public List<SubcategorySummary> Subcategories
  {
    get; set;
  }

  [JsonPropertyName("categories")]
  public List<CategorySummary> Categories
  {
    get; set;
  }

  [JsonPropertyName("externalReferences")]
  public List<ExternalReference> ExternalReferences
  {
    get; set;
  }

  [JsonPropertyName("participants")]
  public List<ParticipantSummary> Participants
  {
    get; set;
  }
}

/// <summary>
/// Body for reporting results, with one MarketOutcomeResult per outcome. Winner is bool?, so an
/// entry built without setting it is sent as null rather than false.
/// </summary>
public class MarketResultRequest
{
  [JsonPropertyName("results")]
  public List<MarketOutcomeResult> Results
  {
    get; set;
  }
}
