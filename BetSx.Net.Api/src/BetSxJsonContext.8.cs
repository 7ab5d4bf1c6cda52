using System.Text.Json;
using System.Text.Json.Serialization;

namespace BetSx.Net.Api;

/// <summary>JSON source-generator context for SX Bet API models. NativeAOT-ready.</summary>
[JsonSourceGenerationOptions(
        PropertyNameCaseInsensitive = true,
        DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
        NumberHandling = JsonNumberHandling.AllowReadingFromString)]
// Sports & markets
[JsonSerializable(typeof(SxEnvelope<SxMarketsPage>))]
[JsonSerializable(typeof(SxEnvelope<List<SxMarket>>))]
[JsonSerializable(typeof(SxEnvelope<List<SxSport>>))]
[JsonSerializable(typeof(SxEnvelope<List<SxLeague>>))]
[JsonSerializable(typeof(SxEnvelope<List<SxSearchFixture>>))]
[JsonSerializable(typeof(SxEnvelope<SxMetadata>))]
[JsonSerializable(typeof(SxEnvelope<SxProxy>))]
// Account
[JsonSerializable(typeof(SxEnvelope<SxBalances>))]
// Orders write-path + read-path
[JsonSerializable(typeof(SxEnvelope<SxBook>))]
[JsonSerializable(typeof(SxEnvelope<SxPlaced>))]
[JsonSerializable(typeof(SxEnvelope<SxCancelResult>))]
[JsonSerializable(typeof(SxEnvelope<SxOrderBox>))]
[JsonSerializable(typeof(SxEnvelope<SxOrdersPage>))]
[JsonSerializable(typeof(SxNewOrders))]
[JsonSerializable(typeof(SxCancelRequest))]
[JsonSerializable(typeof(SxOrderBox))]
// Fills / trades
[JsonSerializable(typeof(SxFillBox))]
[JsonSerializable(typeof(SxEnvelope<SxPublicTradesPage>))]
[JsonSerializable(typeof(SxTradeBox))]
[JsonSerializable(typeof(SxEnvelope<SxFillsPage>))]
// Positions
[JsonSerializable(typeof(SxEnvelope<SxPositionsPage>))]
// Live scores & fixture status
[JsonSerializable(typeof(SxEnvelope<List<SxLiveScore>>))]
[JsonSerializable(typeof(SxEnvelope<Dictionary<string, SxFixtureStatus>>))]
[JsonSerializable(typeof(SxLiveScore))]
[JsonSerializable(typeof(List<SxScoreExtra>))]
// Sign-in token response
[JsonSerializable(typeof(SxTokenResponse))]
public partial class BetSxJsonContext : JsonSerializerContext;
