/*
 * Declares a System.Text.Json source-generated serializer context. Each JsonSerializable attribute
 * makes the generator emit compile-time metadata for that type, so the type can be serialized
 * through this context without reflection. Most types are registered wrapped in SxEnvelope, while
 * a few, such as SxNewOrders and SxCancelRequest, are registered bare.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;
using BetSx.Net.Api.Enums;
using BetSx.Net.Models;
using GalmeLia.Net.Json;

namespace BetSx.Net.Api;

// Each closed generic needs its own entry, so SxEnvelope<List<SxMarket>> and
// SxEnvelope<SxMarketsPage> are separate registrations. The options below apply to every listed
// type: property names match regardless of case, null properties are left out when writing, and
// numbers may be read from JSON strings such as "1.5". The class is partial because the generator
// supplies its body.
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
    NumberHandling = JsonNumberHandling.AllowReadingFromString)]
public partial class BetSxJsonContext : JsonSerializerContext
{
}
