/*
 * Carries one game state from the stream: league, sport and teams, the score as text and as two
 * numbers, period and elapsed time, live and ended flags, finish time and an optional board.
 */
using GalmeLia.Stock;

using GalmeLia.Stock.Games;

using System;

namespace GalmeLia.Stock.Stream;

public sealed class StockGameUpdate
{
	public required string GameId { get; init; }
	public string? League { get; init; }
	public string? HomeTeam { get; init; }
	public string? AwayTeam { get; init; }
	public string? Score { get; init; }
	public int? HomeScore { get; init; }
	public int? AwayScore { get; init; }
	public string? Sport { get; init; }
	public string? Period { get; init; }
	public string? Elapsed { get; init; }
	public bool IsLive { get; init; }
	public bool HasEnded { get; init; }
	public DateTimeOffset? FinishedAt { get; init; }
	public StockGameBoard? Board { get; init; }
}
