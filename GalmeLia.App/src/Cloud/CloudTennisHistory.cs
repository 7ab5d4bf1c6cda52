/*
 * Immutable records carry a tennis history request and its reply: a favourite plus lists of price
 * ticks, trades and score snapshots, each stamped with Ms.
 */
using System.Collections.Generic;
using System.Text.Json;

namespace GalmeLia.App.Cloud
{
	/// <summary>
	/// BetfairEventId defaults to null, so callers may pass only Stock and MarketId.
	/// </summary>
	public sealed record CloudTennisHistoryRequest(string Stock, string MarketId, string? BetfairEventId = null);

	public sealed record CloudTennisHistory(
		string Favourite,
		IReadOnlyList<CloudTennisHistoryTick> Ticks,
		IReadOnlyList<CloudTennisHistoryTrade> Trades,
		IReadOnlyList<CloudTennisHistoryScore> Scores,
		IReadOnlyList<CloudTennisHistoryScore> BetfairScores);

	/// <summary>
	/// Back and Lay may be null, but their sizes cannot be.
	/// </summary>
	public sealed record CloudTennisHistoryTick(long Ms, decimal? Back, decimal BackSize, decimal? Lay, decimal LaySize);
	public sealed record CloudTennisHistoryTrade(long Ms, bool IsBack, decimal Price, decimal Size);
	/// <summary>
	/// Scores and BetfairScores share this shape, and every field after Ms may be null.
	/// </summary>
	public sealed record CloudTennisHistoryScore(
		long Ms,
		string? Phase,
		int? Set,
		int? HomeSets,
		int? AwaySets,
		int? HomeGames,
		int? AwayGames,
		string? HomePoints,
		string? AwayPoints,
		string? Serve);
}
