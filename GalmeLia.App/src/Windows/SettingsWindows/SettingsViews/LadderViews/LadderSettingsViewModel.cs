using System.Globalization;
using System.Linq;
using CommunityToolkit.Mvvm.ComponentModel;
using GalmeLia.App.Localization;
using GalmeLia.App.Managers.Sessions;
using GalmeLia.App.Managers.Settings;
using GalmeLia.App.Settings;
using GalmeLia.App.Settings.Stakes;
using GalmeLia.Stock;

namespace GalmeLia.App.Windows.SettingsWindows.SettingsViews.LadderViews;

/// <summary>
/// The ladder's settings — weight depth, show-traded, and the stake quick-button
/// preset of the connected stock, kept in the Ladder and Stakes settings files.
/// </summary>
public partial class LadderSettingsViewModel : ObservableObject
{
    /// <summary>
    /// The _depthValues field initializer runs before this body, so the loop always sees all seven depths.
    /// </summary>
    public LadderSettingsViewModel(ISettingManager settings, IStockSession session)
    {
        _settings = settings;
        // The presets belong to the connected stock; with none, to the last one used (null shows as Polymarket).
        _stock = session.LoggedInTo ?? settings.Settings.General.LastStock ?? StockType.Polymarket;
        _loading = true;

        var depths = new List<DepthOption>();
        foreach (var value in _depthValues)
            depths.Add(new DepthOption(value, value.ToString()) { Title = Loc.T(value.ToString()) });
        Depths = depths;

        // Snap a persisted depth onto the nearest supported option.
        SelectedDepth = Depths
            .OrderBy(o => Math.Abs(o.Value - settings.Settings.Ladder.WeightDepth))
            .FirstOrDefault() ?? Depths[0];

        ShowTraded = settings.Settings.Ladder.ShowTraded;
        // The stake values are joined with three spaces: [2, 5, 10] becomes "2   5   10". A null
        // list gives "".
        Stakes = string.Join("   ", Option.Presets?.Select(p => p.ToString(CultureInfo.InvariantCulture)) ?? []);
        _loading = false;
    }

    private readonly ISettingManager _settings;
    private readonly StockType _stock;
    private bool _loading;
    private readonly int[] _depthValues = [ 4, 6, 8, 12, 16, 32, 64 ];

    public IReadOnlyList<DepthOption> Depths { get; }

    private StakeOption Option
    {
        get
        {
            var stocks = _settings.Settings.Stakes.Stocks;
            if (!stocks.TryGetValue(_stock, out var option))
                stocks[_stock] = option = new StakeOption();
            return option;
        }
    }

    /// <summary>How many price levels of liquidity weight the best price.</summary>
    [ObservableProperty]
    public partial DepthOption SelectedDepth { get; set; } = null!;

    /// <summary>When on, traded prices show the opposite direction's matched
    /// chance — flipped over 50% — instead of hiding it.</summary>
    [ObservableProperty]
    public partial bool ShowTraded { get; set; }

    /// <summary>The stake quick-button preset as space-separated whole numbers
    /// in the account's currency (seed "2 5 10 25 100"). Each becomes a
    /// clickable button in the ladder stake column.</summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(HasStakesError))]
    public partial string Stakes { get; set; } = "";

    /// <summary>Non-empty explains why <see cref="Stakes"/> was rejected.</summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(HasStakesError))]
    public partial string? StakesError { get; set; }

    public bool HasStakesError => !string.IsNullOrEmpty(StakesError);

    partial void OnSelectedDepthChanged(DepthOption value)
    {
        if (_loading || value == null) return;
        _settings.Settings.Ladder.WeightDepth = value.Value;
        _settings.Save(AppSettingType.Ladder);
    }

    partial void OnShowTradedChanged(bool value)
    {
        if (_loading) return;
        _settings.Settings.Ladder.ShowTraded = value;
        _settings.Save(AppSettingType.Ladder);
    }

    /// <summary>A preset is kept only when every value is a positive number; otherwise the
    /// stored one stays and <see cref="StakesError"/> says why.</summary>
    partial void OnStakesChanged(string value)
    {
        if (_loading) return;
        var presets = new List<decimal>();
        foreach (var part in (value ?? "").Split(' ', StringSplitOptions.RemoveEmptyEntries))
        {
            if (!decimal.TryParse(part, NumberStyles.Number, CultureInfo.InvariantCulture, out var stake) || stake <= 0)
            {
                StakesError = Loc.T(L.Ladder_StakeButtons_Hint);
                return;
            }
            presets.Add(stake);
        }

        StakesError = null;
        Option.Presets = presets;
        _settings.Save(AppSettingType.Stakes);
    }
}

public partial class DepthOption : ObservableObject
{
    /// <summary>
    /// Key receives the digits, e.g. "16". Title stays null until assigned, so the combo box shows
    /// nothing until then.
    /// </summary>
    public DepthOption(int value, string key)
    {
        Value = value;
        Key = key;
    }

    /// <summary>Ladder rows per side (the same <c>MaxPrice</c> value the
    /// ladder's price-count setting uses).</summary>
    public int Value { get; }

    /// <summary>Loc key holding the number shown to the user, e.g. <c>"4"</c>.</summary>
    public string Key { get; }

    [ObservableProperty]
    public partial string? Title { get; set; }

    public override string? ToString() => Title;
}
