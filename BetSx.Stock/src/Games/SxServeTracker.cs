using System.Globalization;
using BetSx.Net.Api;

namespace BetSx.Stock.Games;

/// <summary>
/// Which tennis side is serving. Each turn cue SX sends latches the side that began the match,
/// keyed by the number of games played when it was seen; the latched values vote on that
/// side, service alternates every game from it, and in a tie-break at six games all the side
/// flips after the first point and then every two points.
/// </summary>
internal sealed class SxServeTracker
{
    // The period label whose score is the current game itself, and the extra value the serving
    // side is carried in.
    private const string GamePeriod = "Game";
    private const string TurnName = "Turn";

    // The games each side holds in a set when it goes to a tie-break.
    private const int TieBreakAt = 6;

    // The side that began the match, as derived from a turn cue, by the games played when the
    // cue was seen.
    private readonly Dictionary<int, int> _firstServerByGames = [];

    /// <summary>
    /// The serving side (1 or 2), or null if no turn cue has been seen yet.
    /// </summary>
    /// <param name="score">The score.</param>
    public int? Server(SxLiveScore score)
    {
        // The games played so far, and the games of the last set.
        var roundsPlayed = 0;
        // setGames and ties end up holding the scores of the last non-Game period in list order.
        int setGames = 0, ties = 0;
        string? gameHome = null, gameAway = null;

        if (score.Periods is { } periods)
        {
            foreach (var period in periods)
            {
                if (period.Label == GamePeriod)
                {
                    gameHome = period.TeamOneScore;
                    gameAway = period.TeamTwoScore;
                    continue;
                }

                setGames = SxScoreText.Games(period.TeamOneScore);
                ties = SxScoreText.Games(period.TeamTwoScore);
                // Example: periods at 6-4 and 2-1 give 13 games played.
                roundsPlayed += setGames + ties;
            }
        }

        // The first cue at a games count is kept.
        if (Side(SxScoreText.ExtraValue(score.Extra, TurnName)) is { } turn)
        {
            // With an even games count, the cue's side began the match; with an odd count, the
            // other side did. Example: 13 games and a turn of 2 latch side 1.
            _firstServerByGames.TryAdd(roundsPlayed, roundsPlayed % 2 == 0 ? turn : Other(turn));
        }

        if (FirstServer() is not { } first)
        {
            // Before any cue is latched, there is no side to report.
            return null;
        }

        // Service alternates every game, so an even count gives the first server.
        var side = roundsPlayed % 2 == 0 ? first : Other(first);

        // In a tie-break the service changes after the first point and then every two points.
        if (setGames == TieBreakAt && ties == TieBreakAt &&
            Number(gameHome) is { } homePoints && Number(gameAway) is { } awayPoints &&
            (homePoints + awayPoints + 1) / 2 % 2 == 1)
        {
            // Example, by total points: 0 keeps the side, 1 and 2 flip it, 3 and 4 keep it, and 5
            // flips it again.
            side = Other(side);
        }

        return side;
    }

    /// <summary>
    /// The side that began the match: the majority of the latched values, the latest one
    /// deciding a tie.
    /// </summary>
    private int? FirstServer()
    {
        // evidence counts latches for side 1, and derived counts latches for side 2.
        var evidence = 0;
        var derived = 0;
        var latest = -1;
        int? leader = null;

        foreach (var game in _firstServerByGames)
        {
            if (game.Value == 1)
            {
                evidence++;
            }
            else
            {
                derived++;
            }

            // The largest games count is found explicitly, so dictionary order does not matter;
            // with no latches, leader stays null.
            if (game.Key > latest)
            {
                latest = game.Key;
                leader = game.Value;
            }
        }

        return evidence > derived ? 1 : derived > evidence ? 2 : leader;
    }

    /// <summary>
    /// Only an exact "1" or "2" counts as a turn cue.
    /// </summary>
    private static int? Side(string? turn) => turn switch
    {
        "1" => 1,
        "2" => 2,
        _ => null
    };

    private static int Other(int side) => side == 1 ? 2 : 1;

    private static int? Number(string? text) =>
        int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out var value)
            ? value
            : null;
}
