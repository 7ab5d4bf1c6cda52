/*
 * Converts a cloud tennis match and a separate score into a StockGameUpdate. The phase text
 * decides the live and ended flags, and Side builds each player's board entry from that player's
 * score fields plus optional detail.
 */
using System;
using GalmeLia.Stock.Games;
using GalmeLia.Stock.Stream;

namespace GalmeLia.App.Cloud;

/// <summary>
/// Turns the cloud's match + current score into the <see cref="StockGameUpdate"/> an offer
/// renders.
/// </summary>
public static class CloudTennisMatchExtensions
{
    /// <summary>
    /// Id and names come from the match, but every score field comes from the score argument, not
    /// from match.Score.
    /// </summary>
    public static StockGameUpdate ToGameUpdate(this CloudTennisMatch match, CloudTennisScore score)
    {
        // A null or unrecognised phase, matched case-sensitively, falls back to InProgress, so
        // that match is reported live.
        var phase = StockGamePhase.InProgress;
        if (Enum.TryParse<StockGamePhase>(score.Phase, out var parsed)) phase = parsed;

        return new StockGameUpdate
        {
            GameId = match.EventId,
            HomeTeam = match.Home,
            AwayTeam = match.Away,
            Sport = "Tennis",
            IsLive = phase == StockGamePhase.InProgress,
            HasEnded = phase == StockGamePhase.Final,
            Board = new StockGameBoard
            {
                Kind = StockGameKind.SetsGames,
                Phase = phase,
                CurrentSet = score.Set,
                Home = Side(match.Home, score.HomeSets, score.HomeGames, score.HomePoints, score.Serve == HomeServeCode, score.Home),
                Away = Side(match.Away, score.AwaySets, score.AwayGames, score.AwayPoints, score.Serve == AwayServeCode, score.Away)
            }
        };
    }

    /// <summary>The wire's "h"/"a" home/away attribution, not a yes/no answer.</summary>
    private const string HomeServeCode = "h";
    /// <summary>
    /// Serve is compared to these codes ordinally, so null or any other value marks neither side
    /// serving.
    /// </summary>
    private const string AwayServeCode = "a";

    /// <summary>
    /// A null side gives an empty SetGames array and null aces, double faults and breaks, while
    /// sets, games and points pass through as they are.
    /// </summary>
    private static StockGameSide Side(string name, int? sets, int? games, string points, bool serving, CloudTennisSide? side) =>
        new()
        {
            Name = name,
            Sets = sets,
            Games = games,
            Score = points,
            IsServing = serving,
            SetGames = side?.SetGames ?? Array.Empty<int>(),
            Aces = side?.Aces,
            DoubleFaults = side?.DoubleFaults,
            Breaks = side?.Breaks
        };
}
