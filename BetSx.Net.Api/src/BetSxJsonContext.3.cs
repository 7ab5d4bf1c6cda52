/*
 * Declares a System.Text.Json serializer context that lists the types this code converts to and
 * from JSON, so their metadata comes from this context instead of runtime reflection. Most entries
 * are wrapped in SxEnvelope, while some, such as SxNewOrders, SxCancelRequest and SxTokenResponse,
 * are registered bare.
 */
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Net.Http;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;

namespace BetSx.Net.Api;

// Only the listed root types, plus types reachable through their properties, get metadata here, so
// a new envelope shape needs its own entry. The options match property names case-insensitively,
// accept numbers quoted as strings such as "1.5" when reading, and omit null properties when
// writing.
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
    DefaultIgnoreCondition = System.Text.Json.Serialization.JsonIgnoreCondition.WhenWritingNull,
    NumberHandling = System.Text.Json.Serialization.JsonNumberHandling.AllowReadingFromString)]
public partial class BetSxJsonContext : global::System.Text.Json.Serialization.JsonSerializerContext, global::System.Text.Json.Serialization.Metadata.IJsonTypeInfoResolver
{
}
