using GalmeLia.Tennis;
using Xunit;

namespace GalmeLia.Tests.Tennis;

public class TennisTests
{
    [Fact]
    public void CalibrateAt_fits_the_live_score_and_Next_forks_on_the_point()
    {
        var state = new TennisState(1, 0, 3, 2, 2, 1, HomeServes: true);
        var model = TennisModel.CalibrateAt(state, 0.8, 0.65, TennisFormat.BestOfThree);

        var move = model.Next(state);

        Assert.Equal(0.8, move.Now, 6);
        Assert.True(move.IfHomePoint > move.Now && move.Now > move.IfAwayPoint);
        // The offset is split evenly between the two serves.
        Assert.Equal(0.65 - model.Strength.AwayServe, model.Strength.HomeServe - 0.65, 9);
    }

    [Fact]
    public void Equal_serves_give_an_even_match_before_the_start()
    {
        var model = new TennisModel(new TennisStrength(0.62, 0.62), TennisFormat.BestOfFive);
        Assert.Equal(0.5, model.BeforeStart(), 9);
        Assert.Equal(0.7, TennisModel.Calibrate(0.7, 0.62, TennisFormat.BestOfFive).BeforeStart(), 6);
    }

    [Fact]
    public void Point_follows_the_game_set_and_tiebreak_rules()
    {
        var model = new TennisModel(new TennisStrength(0.65, 0.65), TennisFormat.BestOfFive);

        // Advantage lost folds back to deuce; a game taken passes the serve.
        var adv = model.Point(new TennisState(0, 0, 0, 0, 3, 3, true), true);
        Assert.Equal(new TennisState(0, 0, 0, 0, 3, 3, true), model.Point(adv, false));
        Assert.Equal(new TennisState(0, 0, 1, 0, 0, 0, false), model.Point(adv, true));

        // 6-5 in games goes on; 5-4 taken closes the set.
        Assert.Equal(new TennisState(0, 0, 6, 5, 0, 0, false), model.Point(new TennisState(0, 0, 5, 5, 3, 0, true), true));
        Assert.Equal(new TennisState(1, 0, 0, 0, 0, 0, false), model.Point(new TennisState(0, 0, 5, 4, 3, 0, true), true));

        // A regular tiebreak ends at seven, two clear; the set's next server is who received first.
        Assert.Equal(new TennisState(2, 1, 0, 0, 0, 0, false), model.Point(new TennisState(1, 1, 6, 6, 6, 5, true), true));

        // The final set's tiebreak runs to ten; with 12 played the first server serves again.
        Assert.Equal(new TennisState(2, 2, 6, 6, 7, 5, true), model.Point(new TennisState(2, 2, 6, 6, 6, 5, true), true));

        // A finished match takes no points.
        var done = new TennisState(3, 1, 0, 0, 0, 0, true);
        Assert.Equal(done, model.Point(done, false));
        Assert.Equal(1, model.MatchWin(done));
    }

    [Fact]
    public void Serve_counter_blends_the_start_with_points_seen_and_clamps()
    {
        var counter = new TennisServeCounter(new TennisStrength(0.65, 0.95), weight: 20);
        counter.Add(homeServed: true, serverWon: 30, receiverWon: 10);

        Assert.Equal(40, counter.Points);
        Assert.Equal(43.0 / 60, counter.Strength.HomeServe, 9);
        Assert.Equal(0.90, counter.Strength.AwayServe, 9);
    }
}
