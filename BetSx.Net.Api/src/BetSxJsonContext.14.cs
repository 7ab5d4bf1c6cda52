/*
 * Declares a System.Text.Json source-generation context that holds serialization metadata for the
 * API's response envelopes, request bodies and standalone shapes. Callers pass it, or one of its
 * generated type-info properties, to the serializer. Types reachable through the listed ones'
 * properties are included too, but a new top-level type needs its own JsonSerializable attribute.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace BetSx.Net.Api;

// These options apply to every listed type: property names match regardless of case, null
// properties are left out when writing, and numbers may arrive as JSON strings, so "2.5" still
// reads into a numeric property.
[JsonSourceGenerationOptions(
    PropertyNameCaseInsensitive = true,
    DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
    NumberHandling = JsonNumberHandling.AllowReadingFromString)]

// ── Public market-data envelopes ──
[JsonSerializable(typeof(SxEnvelope<SxMarketsPage>))]
[JsonSerializable(typeof(SxEnvelope<List<SxMarket>>))]
[JsonSerializable(typeof(SxEnvelope<List<SxSport>>))]
[JsonSerializable(typeof(SxEnvelope<List<SxLeague>>))]
[JsonSerializable(typeof(SxEnvelope<List<SxSearchFixture>>))]
[JsonSerializable(typeof(SxEnvelope<SxMetadata>))]

// ── OBV3 Proxy Wallet ──
[JsonSerializable(typeof(SxEnvelope<SxProxy>))]

// ── Account ──
[JsonSerializable(typeof(SxEnvelope<SxBalances>))]

// ── Order book — order-entry response envelopes + wire bodies ──
[JsonSerializable(typeof(SxEnvelope<SxBook>))]
[JsonSerializable(typeof(SxEnvelope<SxPlaced>))]
[JsonSerializable(typeof(SxEnvelope<SxCancelResult>))]
[JsonSerializable(typeof(SxEnvelope<SxOrderBox>))]
[JsonSerializable(typeof(SxEnvelope<SxOrdersPage>))]
[JsonSerializable(typeof(SxNewOrders))]
[JsonSerializable(typeof(SxCancelRequest))]

// ── Order book — shared shapes nested inside the GETs ──
[JsonSerializable(typeof(SxOrderBox))]
[JsonSerializable(typeof(SxFillBox))]

// ── Public trades + own fills ──
[JsonSerializable(typeof(SxEnvelope<SxPublicTradesPage>))]
[JsonSerializable(typeof(SxTradeBox))]
[JsonSerializable(typeof(SxEnvelope<SxFillsPage>))]

// ── Positions ──
[JsonSerializable(typeof(SxEnvelope<SxPositionsPage>))]

// ── Sports (live scores) ──
[JsonSerializable(typeof(SxEnvelope<List<SxLiveScore>>))]
[JsonSerializable(typeof(SxEnvelope<Dictionary<string, SxFixtureStatus>>))]
[JsonSerializable(typeof(SxLiveScore))]
[JsonSerializable(typeof(List<SxScoreExtra>))]

// ── Token response ──
[JsonSerializable(typeof(SxTokenResponse))]
public partial class BetSxJsonContext : JsonSerializerContext;
