using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace BetSx.Net.Api;

// -- JSON source generation ---------------------------------------------------

[JsonSourceGenerationOptions(
    PropertyNameCaseInsensitive = true,
    DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
    NumberHandling = JsonNumberHandling.AllowReadingFromString)]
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
public partial class BetSxJsonContext : JsonSerializerContext
{
}
