using BetSx.Net.Api;
using GalmeLia.Stock.Games;
using GalmeLia.Stock.Stream;

namespace BetSx.Stock.Games;

/// <summary>
/// Projects an SX live score onto the common game update: tennis's game score, set games and
/// server, other sports' goals, and the plain score text.
/// </summary>
internal static class SxLiveScoreExtensions
{
    // SX's sport_id of soccer and of tennis.
    private const int SoccerId = 5;
    private const int TennisId = 6;

    // The period label whose score is the game itself.
    private const string GamePeriod = "Game";

    /// <summary>
    /// The game update for this score: teams, scores, the game board and the plain score text.
    /// </summary>
    /// <param name="score">The score.</param>
    /// <param name="teamOne">The first participant's name.
    /// </param>
    /// <param name="teamTwo">The second participant's name.
    /// </param>
    /// <param name="server">The serving side (1 or 2), if known.
    /// </param>
    /// <returns>The game update.</returns>
    internal static StockGameUpdate ToGameUpdate(this SxLiveScore score, string teamOne, string teamTwo, int? server)
    {
        // Any sport other than these two is Generic, and its sides carry goals, not sets.
        var kind = StockGameKind.Generic;

        if (score.SportId == SoccerId)
        {
            kind = StockGameKind.Soccer;
        }
        else if (score.SportId == TennisId)
        {
            kind = StockGameKind.Tennis;
        }

        StockGameSide homeSide;
        StockGameSide awaySide;
        int? currentSet = null;

        if (kind == StockGameKind.Tennis)
        {
            // Keyed by set number, so the per-set lists come out in set order even when periods
            // arrive out of order; a repeated set number keeps the last period.
            var setGames = new SortedDictionary<int, int>();
            var setTies = new SortedDictionary<int, int>();
            string? gameHome = null;
            string? gameAway = null;

            // Null periods read as none, which gives no game score and empty set lists.
            foreach (var period in score.Periods ?? [])
            {
                if (period.Label == GamePeriod)
                {
                    gameHome = period.TeamOneScore;
                    gameAway = period.TeamTwoScore;
                    continue;
                }

                // Set periods are keyed by the number their label leads with.
                if (SxScoreText.LeadingNumber(period.Label) is not { } set)
                {
                    continue;
                }

                // Unparsable scores count as zero games.
                setGames[set] = SxScoreText.Games(period.TeamOneScore);
                setTies[set] = SxScoreText.Games(period.TeamTwoScore);
            }

            // Example: sets 1 and 2 at 6-4 and 3-2 give home [6, 3] and away [4, 2], with Games 3
            // and 2 taken from the last set.
            var setGamesHome = setGames.Values.ToList();
            var setGamesAway = setTies.Values.ToList();
            // The current set is the number the current period's text leads with, or null if it
            // leads with none.
            currentSet = SxScoreText.LeadingNumber(score.CurrentPeriod);

            // For tennis, Sets takes the team scores as they stand, and the game score takes the
            // Game period's raw text.
            homeSide = new StockGameSide
            {
                Name = teamOne,
                Score = gameHome,
                Sets = score.TeamOneScore,
                SetGames = setGamesHome,
                Games = SxScoreText.Last(setGamesHome),
                IsServing = server == 1
            };

            awaySide = new StockGameSide
            {
                Name = teamTwo,
                Score = gameAway,
                Sets = score.TeamTwoScore,
                SetGames = setGamesAway,
                Games = SxScoreText.Last(setGamesAway),
                IsServing = server == 2
            };
        }
        else
        {
            homeSide = new StockGameSide
            {
                Name = teamOne,
                Score = SxScoreText.Text(score.TeamOneScore),
                Goals = score.TeamOneScore
            };

            awaySide = new StockGameSide
            {
                Name = teamTwo,
                Score = SxScoreText.Text(score.TeamTwoScore),
                Goals = score.TeamTwoScore
            };
        }

        // The score text only when both sides have a score.
        string? scoreText = null;

        // Example: scores 2 and 1 give "2 – 1".
        if (score.TeamOneScore is { } one && score.TeamTwoScore is { } two)
        {
            scoreText = SxScoreText.Text(one) + " – " + SxScoreText.Text(two);
        }

        // Tennis carries sets in the score fields, so the update's home and away scores stay empty.
        var homeScore = score.TeamOneScore;
        var awayScore = score.TeamTwoScore;

        if (kind == StockGameKind.Tennis)
        {
            homeScore = null;
            awayScore = null;
        }

        // Generic games carry no sport name.
        string? sport = null;

        if (kind != StockGameKind.Generic)
        {
            // The sport text is the enum name, Soccer or Tennis.
            sport = kind.ToString();
        }

        // Live and in-play are always set here; this update carries no pre-match state.
        return new StockGameUpdate
        {
            GameId = score.EventId,
            HomeTeam = teamOne,
            AwayTeam = teamTwo,
            HomeScore = homeScore,
            AwayScore = awayScore,
            Score = scoreText,
            Sport = sport,
            IsLive = true,
            Board = new StockGameBoard
            {
                Kind = kind,
                Phase = StockGamePhase.InPlay,
                Home = homeSide,
                Away = awaySide,
                CurrentSet = currentSet
            }
        };
    }
}
