using BetSx.Net.Api.Bets;
using BetSx.Net.Api.Enums;
using BetSx.Net.Api.Live;
using BetSx.Net.Api.Meta;
using BetSx.Net.Api.Orders;
using BetSx.Net.Api.Portfolio;
using BetSx.Net.Api.Trades;
using System.Text.Json.Serialization;

namespace BetSx.Net.Api;

// Reflection-free, AOT-friendly source generation over every BetSx DTO.

[JsonSourceGenerationOptions(
    PropertyNameCaseInsensitive = true,
    DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
    NumberHandling = JsonNumberHandling.AllowReadingFromString)]
// Markets (public)
[JsonSerializable(typeof(SxEnvelope<SxMarketsPage>))]
[JsonSerializable(typeof(SxEnvelope<List<SxMarket>>))]
[JsonSerializable(typeof(SxEnvelope<List<SxSport>>))]
[JsonSerializable(typeof(SxEnvelope<List<SxLeague>>))]
[JsonSerializable(typeof(SxEnvelope<List<SxSearchFixture>>))]
// Meta (public)
[JsonSerializable(typeof(SxEnvelope<SxMetadata>))]
[JsonSerializable(typeof(SxEnvelope<SxProxy>))]
// Bets (mixed auth)
[JsonSerializable(typeof(SxEnvelope<SxBalances>))]
[JsonSerializable(typeof(SxEnvelope<SxBook>))]
[JsonSerializable(typeof(SxEnvelope<SxPlaced>))]
[JsonSerializable(typeof(SxEnvelope<SxCancelResult>))]
[JsonSerializable(typeof(SxEnvelope<SxOrderBox>))]
// Orders
[JsonSerializable(typeof(SxEnvelope<SxOrdersPage>))]
[JsonSerializable(typeof(SxNewOrders))]
[JsonSerializable(typeof(SxCancelRequest))]
[JsonSerializable(typeof(SxOrderBox))]
[JsonSerializable(typeof(SxFillBox))]
// Public trades + fills
[JsonSerializable(typeof(SxEnvelope<SxPublicTradesPage>))]
[JsonSerializable(typeof(SxTradeBox))]
[JsonSerializable(typeof(SxEnvelope<SxFillsPage>))]
// Portfolio
[JsonSerializable(typeof(SxEnvelope<SxPositionsPage>))]
// Live
[JsonSerializable(typeof(SxEnvelope<List<SxLiveScore>>))]
[JsonSerializable(typeof(SxEnvelope<Dictionary<string, SxFixtureStatus>>))]
[JsonSerializable(typeof(SxLiveScore))]
[JsonSerializable(typeof(List<SxScoreExtra>))]
// Auth (session token)
[JsonSerializable(typeof(SxTokenResponse))]
public partial class BetSxJsonContext : JsonSerializerContext
{
}
