using System;
using System.Collections.Generic;

namespace GalmeLia.Tennis;

/// <summary>
/// A tennis match evaluated point by point.
///
/// Win chances from the start of each game are memoised, as are tiebreak
/// chances, so repeated evaluations of one model stay cheap.
///
/// <para>A game is four points, won by two; four all is carried as three all
/// (deuce). A set is the games, won by two, and a tiebreak decides it at
/// games all; the final set's tiebreak has its own target.</para>
/// </summary>
public sealed class TennisModel
{
    private const int PointsToWinGame = 4;
    private const int WinBy = 2;
    /// <summary>
    /// Sixty halvings shrink the search interval far below double precision.
    /// </summary>
    private const int Calibrations = 60;
    private const double Edge = 0.01;

    /// <summary>
    /// Keyed by sets, games and server only, because points are always zero at a game start. The
    /// strengths never change, so entries never go stale.
    /// </summary>
    private readonly Dictionary<(int, int, int, int, bool), double> _fromGameStart = new();
    /// <summary>
    /// The target is in the key because a final-set tiebreak can share a score and first server
    /// with a regular one.
    /// </summary>
    private readonly Dictionary<(int, int, bool, int), double> _tiebreak = new();

    public TennisModel(TennisStrength strength, TennisFormat format)
    {
        Strength = strength;
        Format = format;
    }

    public TennisStrength Strength { get; }

    public TennisFormat Format { get; }

    public static TennisModel Calibrate(double homeWins, double serveBase, TennisFormat format)
    {
        // Bisects the serve offset around the base until the pre-match win
        // chance meets the target.
        var target = Math.Clamp(homeWins, Edge, 0.99);
        // This keeps both serves between Edge and 0.99 at any offset. With a base of 0.65 the room
        // is 0.34, so home's serve ranges from 0.31 to 0.99.
        var room = Math.Min(serveBase - Edge, 0.99 - serveBase);

        var low = -room;
        var high = room;

        for (var i = 0; i < Calibrations; i++)
        {
            var mid = (low + high) / 2;
            var model = new TennisModel(new TennisStrength(serveBase + mid, serveBase - mid), format);
            // Home's chance rises with the offset, so a result short of the target raises the
            // lower bound. An unreachable target drives the offset to one end of the room.
            if (model.BeforeStart() < target)
                low = mid;
            else
                high = mid;
        }

        var adjustment = (low + high) / 2;
        return new TennisModel(
            new TennisStrength(serveBase + adjustment, serveBase - adjustment),
            format);
    }

    /// <summary>
    /// Fits the serve offset to where the match actually stands, rather than
    /// to the fresh start.
    /// </summary>
    public static TennisModel CalibrateAt(
        TennisState state, double homeWins, double serveBase, TennisFormat format)
    {
        var target = Math.Clamp(homeWins, Edge, 0.99);
        var room = Math.Min(serveBase - Edge, 0.99 - serveBase);

        var low = -room;
        var high = room;

        for (var i = 0; i < Calibrations; i++)
        {
            var mid = (low + high) / 2;
            var model = new TennisModel(new TennisStrength(serveBase + mid, serveBase - mid), format);
            // A decided match gives 0 or 1 at every offset, so the search then runs to one end of
            // the room.
            if (model.MatchWin(state) < target)
                low = mid;
            else
                high = mid;
        }

        var adjustment = (low + high) / 2;
        return new TennisModel(
            new TennisStrength(serveBase + adjustment, serveBase - adjustment),
            format);
    }

    /// <summary>Home's win chance before the first point, averaged over who serves first.</summary>
    public double BeforeStart() =>
        (MatchWin(TennisState.Start(true)) + MatchWin(TennisState.Start(false))) / 2;

    /// <summary>
    /// Now, and the two conditional forecasts — the chance if home takes the
    /// next point, and if away does.
    /// </summary>
    public TennisMove Next(TennisState state) =>
        new(MatchWin(state), MatchWin(Point(state, true)), MatchWin(Point(state, false)));

    public double MatchWin(TennisState state)
    {
        if (state.HomeSets >= Format.SetsToWin) return 1;
        if (state.AwaySets >= Format.SetsToWin) return 0;
        // At a game start the memoised value already covers the rest of the match.
        if (state.HomePoints == 0 && state.AwayPoints == 0) return FromGameStart(state);

        // Mid-game, only the current game is played out from its score. Every later game starts at
        // love and comes from the memo.
        var homeGame = GameWin(state);

        return homeGame * FromGameStart(AfterGame(state, true))
            + (1 - homeGame) * FromGameStart(AfterGame(state, false));
    }

    /// <summary>
    /// The state after the next point. A game or tiebreak that the point
    /// decides moves the state on to the next game; a finished match is
    /// returned as it is.
    ///
    /// <para>In a tiebreak the points count straight up (7-6, not 6-6) and
    /// the serve is set from the points played; in a regular game four all
    /// is carried as three all.</para>
    /// </summary>
    public TennisState Point(TennisState state, bool homeTook)
    {
        // A finished match takes no more points, so Next on a finished score gives the same chance
        // three times.
        if (state.HomeSets >= Format.SetsToWin || state.AwaySets >= Format.SetsToWin)
            return state;

        var home = state.HomePoints + (homeTook ? 1 : 0);
        var away = state.AwayPoints + (homeTook ? 0 : 1);

        if (IsTiebreak(state))
        {
            var target = TiebreakTarget(state);

            // The tiebreak winner takes the set's last game, so AfterGame counts it and closes the
            // set.
            if (IsWon(home, away, target) || IsWon(away, home, target))
                return AfterGame(state, home > away);

            var firstHome = FirstTiebreakServer(state);
            return state with { HomePoints = home, AwayPoints = away, HomeServes = TiebreakServer(home + away, firstHome) };
        }

        if (IsWon(home, away, PointsToWinGame) || IsWon(away, home, PointsToWinGame))
            return AfterGame(state, home > away);

        // Hold treats every level score from three all alike, so folding four all back to three
        // all leaves the chance unchanged.
        if (home >= PointsToWinGame && away >= PointsToWinGame)
        {
            home--;
            away--;
        }

        return state with { HomePoints = home, AwayPoints = away };
    }

    // -- memoised win chances --

    private double FromGameStart(TennisState state)
    {
        if (state.HomeSets >= Format.SetsToWin) return 1;
        if (state.AwaySets >= Format.SetsToWin) return 0;

        var key = (state.HomeSets, state.AwaySets, state.HomeGames, state.AwayGames, state.HomeServes);
        if (_fromGameStart.TryGetValue(key, out var cached))
            return cached;

        var homeGame = GameWin(state);
        var value = homeGame * FromGameStart(AfterGame(state, true))
            + (1 - homeGame) * FromGameStart(AfterGame(state, false));

        _fromGameStart[key] = value;
        return value;
    }

    /// <summary>Home's chance of taking the game they are playing (or the tiebreak).</summary>
    private double GameWin(TennisState state)
    {
        if (IsTiebreak(state))
            return Tiebreak(state.HomePoints, state.AwayPoints, FirstTiebreakServer(state), TiebreakTarget(state));

        return state.HomeServes
            ? Hold(Strength.HomeServe, state.HomePoints, state.AwayPoints)
            : 1 - Hold(Strength.AwayServe, state.AwayPoints, state.HomePoints);
    }

    /// <summary>
    /// The server's chance of holding the game from the given score, with
    /// deuce solved in closed form.
    /// </summary>
    internal static double Hold(double serve, int server, int receiver)
    {
        if (IsWon(server, receiver, PointsToWinGame)) return 1;
        if (IsWon(receiver, server, PointsToWinGame)) return 0;

        // From three all on, a level score is deuce, and holding from it is p² / (p² + (1 − p)²).
        // With p = 0.6 that is 0.36 / 0.52 ≈ 0.692.
        if (server >= WinBy + 1 && server == receiver)
        {
            var level = serve * serve;
            var back = (1 - serve) * (1 - serve);
            return level / (level + back);
        }

        // Every path reaches a won game or a level score from three all, so the recursion ends.
        return serve * Hold(serve, server + 1, receiver)
            + (1 - serve) * Hold(serve, server, receiver + 1);
    }

    /// <summary>
    /// Home's chance of taking a tiebreak. Points accumulate (7-6, not 6-6),
    /// a side must win by two, and the serve changes after the first point
    /// and then after every two.
    /// </summary>
    private double Tiebreak(int home, int away, bool firstHome, int target)
    {
        if (IsWon(home, away, target)) return 1;
        if (IsWon(away, home, target)) return 0;

        var key = (home, away, firstHome, target);
        if (_tiebreak.TryGetValue(key, out var cached))
            return cached;

        var played = home + away;
        var homeServes = TiebreakServer(played, firstHome);
        // This is home's chance of the next point, whoever serves it.
        var scored = homeServes ? Strength.HomeServe : 1 - Strength.AwayServe;

        double value;

        if (home >= target - 1 && home == away)
        {
            // level a point from the target: the next two points, one on each
            // side's serve, repeat until one side is two clear
            var defended = homeServes ? 1 - Strength.AwayServe : Strength.HomeServe;
            // At 6-6 to seven, with scored 0.7 and defended 0.4, this gives 0.28 / (0.28 + 0.18) ≈
            // 0.609.
            var level = scored * defended;
            var back = (1 - scored) * (1 - defended);

            value = level / (level + back);
        }
        else
        {
            value = scored * Tiebreak(home + 1, away, firstHome, target)
                + (1 - scored) * Tiebreak(home, away + 1, firstHome, target);
        }

        _tiebreak[key] = value;
        return value;
    }

    /// <summary>The state after a game (or tiebreak) is taken, with any set it decides counted.</summary>
    private TennisState AfterGame(TennisState state, bool homeTook)
    {
        // After a regular game the serve passes on; the negation in the returned state does the
        // passing.
        var homeServedNext = IsTiebreak(state)
            ? FirstTiebreakServer(state)   // after a tiebreak the serve passes from its first server
            : state.HomeServes;

        var sets = state.HomeSets;
        var awaySets = state.AwaySets;
        var games = state.HomeGames + (homeTook ? 1 : 0);
        var awayGames = state.AwayGames + (homeTook ? 0 : 1);

        // Games go back to zero once a set is decided, and the next set's server follows on from
        // the last game.
        if (IsSetOver(games, awayGames))
        {
            if (games > awayGames) sets++;
            else awaySets++;

            games = 0;
            awayGames = 0;
        }

        // Points always restart at love, which FromGameStart's key relies on.
        return new TennisState(sets, awaySets, games, awayGames, 0, 0, !homeServedNext);
    }

    /// <summary>
    /// At 6-5 the set goes on, 6-6 starts a tiebreak, and 6-4, 7-5 or 7-6 ends it.
    /// </summary>
    private bool IsSetOver(int homeGames, int awayGames)
    {
        // past the games in a set (7-5, or a tiebreak taken) the set is decided
        if (homeGames > Format.GamesInSet || awayGames > Format.GamesInSet) return true;

        return IsWon(homeGames, awayGames, Format.GamesInSet)
            || IsWon(awayGames, homeGames, Format.GamesInSet);
    }

    private bool IsTiebreak(TennisState state) =>
        state.HomeGames == Format.GamesInSet && state.AwayGames == Format.GamesInSet;

    /// <summary>
    /// The final target applies only when both sides are one set from the match, so best of five at
    /// two sets all plays a tiebreak to ten.
    /// </summary>
    private int TiebreakTarget(TennisState state) =>
        state.HomeSets == Format.SetsToWin - 1 && state.AwaySets == Format.SetsToWin - 1
            ? Format.FinalTiebreakTarget
            : Format.TiebreakTarget;

    /// <summary>
    /// Who served the tiebreak's first point, worked back from the points
    /// played and the current server.
    /// </summary>
    private static bool FirstTiebreakServer(TennisState state)
    {
        // This undoes TiebreakServer, whose flip depends only on the points played. With three
        // played, (3 + 1) / 2 = 2 is even, so the current server served first. With none played
        // the current server is the first, the side AfterGame handed the next game.
        var nextGameServer = (state.HomePoints + state.AwayPoints + 1) / 2 % 2 == 1
            ? !state.HomeServes
            : state.HomeServes;

        return nextGameServer;
    }

    /// <summary>
    /// Who serves after <paramref name="played"/> points of a tiebreak: the
    /// first server serves one point, then each side serves two in turn.
    /// </summary>
    private static bool TiebreakServer(int played, bool firstHome) =>
        (played + 1) / 2 % 2 == 1 ? !firstHome : firstHome;

    /// <summary>A game or tiebreak is taken at the target or beyond, two clear of the other side.</summary>
    private static bool IsWon(int score, int other, int target) =>
        score >= target && score - other >= WinBy;
}

/// <summary>Each side's chance of winning a point on its own serve.</summary>
public readonly record struct TennisStrength(double HomeServe, double AwayServe);

/// <summary>The score of a tennis match and who is serving.</summary>
public readonly record struct TennisState(
    int HomeSets, int AwaySets,
    int HomeGames, int AwayGames,
    int HomePoints, int AwayPoints,
    bool HomeServes)
{
    public static TennisState Start(bool homeServes) => new(0, 0, 0, 0, 0, 0, homeServes);
}

/// <summary>
/// The chance of a match, now and after each next possible point.
/// </summary>
public readonly record struct TennisMove(double Now, double IfHomePoint, double IfAwayPoint);
