using System.Collections.ObjectModel;
using Avalonia.Platform;
using Betfair.Stock.Account;
using CommunityToolkit.Mvvm.ComponentModel;
using GalmeLia.App.Types.ObservableTypes;

namespace GalmeLia.App.Windows.MainWindows.OrdersViews.BetfairPositions;

/// <summary>
/// A Betfair market for the Positions page, with its sport artwork and the
/// per-selection exposures that drill down beneath it.
/// </summary>
public sealed partial class BetfairPositionRowViewModel : PositionRowViewModel
{
    /// <summary>The flag artwork for the sport, falling back to the sport glyph.</summary>
    [ObservableProperty, NotifyPropertyChangedFor(nameof(HasSportPicture))]
    private string? _sportPicture;
    public bool HasSportPicture => SportPicture is not null;

    /// <summary>The glyph drawn when the sport has no flag artwork.</summary>
    [ObservableProperty]
    private string _sportIcon = "CircleDot";

    /// <summary>Each selection's profit, shown in the drill-down.</summary>
    public ObservableCollection<BetfairExposureRow> Exposures { get; } = new();

    [ObservableProperty, NotifyPropertyChangedFor(nameof(BestText), nameof(BestIsUp), nameof(IsFlat))]
    private decimal _best;

    [ObservableProperty, NotifyPropertyChangedFor(nameof(WorstText), nameof(WorstIsUp), nameof(IsFlat))]
    private decimal _worst;

    /// <summary>
    /// This treats edges within half a penny as equal, e.g. Best 10.004 and Worst 10.000 differ by
    /// 0.004 and count as flat.
    /// </summary>
    public bool IsFlat => Math.Abs(Best - Worst) < 0.005m;

    public string BestText => Signed(Best);
    public string WorstText => Signed(Worst);
    public bool BestIsUp => Best >= 0;
    public bool WorstIsUp => Worst >= 0;

    public void SetSport(string? sportId, string? sportName)
    {
        (SportPicture, SportIcon) = BetfairSportIcon.Resolve(sportId, sportName);
    }

    /// <summary>
    /// Replaces the exposures that back the drill-down, and settles both edges of the
    /// P/L range from the amounts each selection would produce.
    /// </summary>
    public void SetExposures(IReadOnlyList<BetfairExposure> exposures)
    {
        var next = exposures.Select(e => new BetfairExposureRow
        {
            Title = e.Title,
            Amount = e.Amount,
            BackStake = e.BackStake,
            BackPrice = e.BackPrice,
            LayStake = e.LayStake,
            LayPrice = e.LayPrice
        }).ToList();

        // The drill-down is rebuilt rather than patched, so an unchanged market must not clear it.
        if (!next.Select(Key).SequenceEqual(Exposures.Select(Key)))
        {
            Exposures.Clear();
            foreach (var row in next) Exposures.Add(row);
        }

        // Max and Min throw on an empty sequence, so a market with no selections gets 0 for both
        // edges and reads as flat. The edges are set even when the rows are unchanged.
        Best = next.Count > 0 ? next.Max(r => r.Amount) : 0;
        Worst = next.Count > 0 ? next.Min(r => r.Amount) : 0;
    }

    /// <summary>
    /// The key covers every field the drill-down shows, and SequenceEqual compares in order, so a
    /// reordered or changed figure rebuilds the list.
    /// </summary>
    static (string, decimal, decimal, decimal, decimal, decimal) Key(BetfairExposureRow r)
        => (r.Title, r.Amount, r.BackStake, r.BackPrice, r.LayStake, r.LayPrice);

    /// <summary>
    /// Zero counts as a gain, e.g. 0 gives "+0.00" and -3.5 gives "-3.50".
    /// </summary>
    private static string Signed(decimal value)
        => value >= 0 ? $"+{value:0.00}" : $"-{Math.Abs(value):0.00}";
}

/// <summary>
/// The flag drawn for each sport, beside the outcome.
/// </summary>
public static class BetfairSportIcon
{
    /// <summary>
    /// The flag drawn for the sport — a vector asset keyed by the event type id —
    /// falling back to the sport's picture and glyph for sports that have no flag of their own.
    /// </summary>
    public static (string? Picture, string Icon) Resolve(string? sportId, string? sportName)
    {
        var uri = sportId is { Length: > 0 } ? $"avares://GalmeLia.App/Assets/Sport/{sportId}.svg" : null;

        // The asset is used only when it exists in the bundle. Otherwise the picture comes from
        // the sport name.
        var picture = uri is not null && AssetLoader.Exists(new Uri(uri))
            ? uri
            : SportIcons.Picture(sportName);

        // The glyph comes from the sport name whether or not a flag was found.
        return (picture, SportIcons.Resolve(sportName));
    }
}
