using System.Globalization;
using Betfair.Net.Score;
using GalmeLia.Stock.Games;
using GalmeLia.Stock.Stream;

namespace Betfair.Stock.Games;

/// <summary>
/// The InPlayService's score of one event, as the plane's game update.
/// </summary>
public static class BetfairGames
{
    private const int Soccer = 1;
    private const int Tennis = 2;

    /// <summary>
    /// Null for a state with no event id. The timeline, when one was read, names the phase more
    /// precisely than the match status does.
    /// </summary>
    public static StockGameUpdate? ToUpdate(ScoreState state, List<ScoreUpdate>? timeline)
    {
        if (state.EventId == 0)
            return null;
        ScoreSide? home = state.Score?.Home, away = state.Score?.Away;
        bool ended = state.Status == "COMPLETE" || state.MatchStatus == "Finished";
        StockGamePhase phase = ended ? StockGamePhase.Finished
            : Phase(timeline?.LastOrDefault(u => Phase(u.Type) != StockGamePhase.Unknown)?.Type ?? state.MatchStatus);
        return new StockGameUpdate
        {
            GameId = state.EventId.ToString(CultureInfo.InvariantCulture),
            HomeTeam = home?.Name,
            AwayTeam = away?.Name,
            HomeScore = home?.Score,
            AwayScore = away?.Score,
            Score = home?.Score is { } h && away?.Score is { } a ? $"{h}-{a}" : null,
            Sport = state.EventTypeId switch { Soccer => "Soccer", Tennis => "Tennis", _ => state.EventTypeId.ToString(CultureInfo.InvariantCulture) },
            Period = state.MatchStatus,
            Elapsed = state.TimeElapsed is { } minutes ? $"{minutes}'" : null,
            IsLive = state.Status == "IN_PLAY",
            HasEnded = ended,
            Board = state.EventTypeId == Soccer && home is not null && away is not null
                ? new StockGameBoard
                {
                    Kind = StockGameKind.Football,
                    Phase = phase,
                    Home = new StockGameSide { Name = home.Name, Score = home.Score?.ToString(CultureInfo.InvariantCulture), Goals = home.Score },
                    Away = new StockGameSide { Name = away.Name, Score = away.Score?.ToString(CultureInfo.InvariantCulture), Goals = away.Score },
                }
                : null,
        };
    }

    /// <summary>The phase a match status or timeline entry names; Unknown for anything else.</summary>
    private static StockGamePhase Phase(string? status) => status switch
    {
        "KickOff" or "FirstHalfKickOff" => StockGamePhase.FirstHalf,
        "FirstHalfEnd" or "HalfTime" => StockGamePhase.HalfTime,
        "SecondHalfKickOff" => StockGamePhase.SecondHalf,
        "ExtraTime" or "ExtraTimeKickOff" => StockGamePhase.ExtraTime,
        "Penalties" or "PenaltiesStart" => StockGamePhase.Penalties,
        "Finished" or "FullTime" => StockGamePhase.Finished,
        _ => StockGamePhase.Unknown,
    };
}
