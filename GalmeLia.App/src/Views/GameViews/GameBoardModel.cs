using CommunityToolkit.Mvvm.ComponentModel;
using GalmeLia.App.Audio;
using GalmeLia.Stock.Games;
using GalmeLia.Stock.Stream;

namespace GalmeLia.App.Views.GameViews;

/// <summary>
/// The score board of one game: names, score and, for tennis, sets, games and points with the
/// server. <see cref="Apply"/> takes each push; a new point or set plays its cue.
/// </summary>
public sealed partial class GameBoardModel : ObservableObject
{
    /// <summary>Plays the point and set cues; null keeps the board silent.</summary>
    public ISoundService? Sounds { get; set; }

    [ObservableProperty] private bool _isTennis;
    [ObservableProperty] private string? _homeName;
    [ObservableProperty] private string? _awayName;
    [ObservableProperty] private string? _homeScore;
    [ObservableProperty] private string? _awayScore;
    [ObservableProperty] private int? _homeSets;
    [ObservableProperty] private int? _awaySets;
    [ObservableProperty] private int? _homeGames;
    [ObservableProperty] private int? _awayGames;
    [ObservableProperty] private bool _homeServing;
    [ObservableProperty] private bool _awayServing;
    [ObservableProperty] private string? _period;
    [ObservableProperty] private bool _hasScore;

    public void Apply(StockGameUpdate update)
    {
        var board = update.Board;
        if (board?.Kind == StockGameKind.Tennis)
            IsTennis = true;

        // A blank name never replaces a known one.
        HomeName = First(board?.Home.Name, update.HomeTeam, HomeName);
        AwayName = First(board?.Away.Name, update.AwayTeam, AwayName);
        Period = update.Period ?? board?.Phase.ToString();

        var home = board?.Home.Score ?? board?.Home.Goals?.ToString() ?? update.HomeScore?.ToString();
        var away = board?.Away.Score ?? board?.Away.Goals?.ToString() ?? update.AwayScore?.ToString();
        var setsBefore = (HomeSets ?? 0) + (AwaySets ?? 0);
        var point = HasScore && (home != HomeScore || away != AwayScore || board?.Home.Games != HomeGames || board?.Away.Games != AwayGames);

        HomeScore = home;
        AwayScore = away;
        HomeSets = board?.Home.Sets;
        AwaySets = board?.Away.Sets;
        HomeGames = board?.Home.Games;
        AwayGames = board?.Away.Games;
        HomeServing = board?.Home.IsServing == true;
        AwayServing = board?.Away.IsServing == true;

        // The first push only fills the board; later changes play their cue.
        if (HasScore && (HomeSets ?? 0) + (AwaySets ?? 0) > setsBefore)
            Sounds?.Play(AppSound.ScoreSet);
        else if (point)
            Sounds?.Play(AppSound.ScorePoint);

        HasScore = home != null || away != null || HomeGames != null || AwayGames != null;
    }

    private static string? First(params string?[] names) => names.FirstOrDefault(n => !string.IsNullOrWhiteSpace(n));
}
