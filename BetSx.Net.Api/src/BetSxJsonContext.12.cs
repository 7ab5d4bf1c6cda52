/*
 * Declares a compile-time System.Text.Json serialization context that covers the client's response
 * envelopes, request bodies and payload types, so their serialization metadata is generated at
 * build time instead of found by reflection. The options below apply to every type listed.
 */
using BetSx.Net.Api.Enums;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace BetSx.Net.Api;

// Each entry makes the generator emit metadata for that exact closed type, so a new top-level type
// passed to the serializer with this context must be added here. The options match property names
// regardless of case, omit null properties when writing, and accept quoted numbers when reading,
// so "1.5" still fills a numeric property.
[JsonSerializable(typeof(SxEnvelope<SxMarketsPage>))]
[JsonSerializable(typeof(SxEnvelope<List<SxMarket>>))]
[JsonSerializable(typeof(SxEnvelope<List<SxSport>>))]
[JsonSerializable(typeof(SxEnvelope<List<SxLeague>>))]
[JsonSerializable(typeof(SxEnvelope<List<SxSearchFixture>>))]
[JsonSerializable(typeof(SxEnvelope<SxMetadata>))]
[JsonSerializable(typeof(SxEnvelope<SxProxy>))]
[JsonSerializable(typeof(SxEnvelope<SxBalances>))]
[JsonSerializable(typeof(SxEnvelope<SxBook>))]
[JsonSerializable(typeof(SxEnvelope<SxPlaced>))]
[JsonSerializable(typeof(SxEnvelope<SxCancelResult>))]
[JsonSerializable(typeof(SxEnvelope<SxOrderBox>))]
[JsonSerializable(typeof(SxEnvelope<SxOrdersPage>))]
[JsonSerializable(typeof(SxNewOrders))]
[JsonSerializable(typeof(SxCancelRequest))]
[JsonSerializable(typeof(SxOrderBox))]
[JsonSerializable(typeof(SxFillBox))]
[JsonSerializable(typeof(SxEnvelope<SxPublicTradesPage>))]
[JsonSerializable(typeof(SxTradeBox))]
[JsonSerializable(typeof(SxEnvelope<SxFillsPage>))]
[JsonSerializable(typeof(SxEnvelope<SxPositionsPage>))]
[JsonSerializable(typeof(SxEnvelope<List<SxLiveScore>>))]
[JsonSerializable(typeof(SxEnvelope<Dictionary<string, SxFixtureStatus>>))]
[JsonSerializable(typeof(SxLiveScore))]
[JsonSerializable(typeof(List<SxScoreExtra>))]
[JsonSerializable(typeof(SxTokenResponse))]
[JsonSourceGenerationOptions(
    PropertyNameCaseInsensitive = true,
    DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
    NumberHandling = JsonNumberHandling.AllowReadingFromString)]
public partial class BetSxJsonContext : JsonSerializerContext
{
}
