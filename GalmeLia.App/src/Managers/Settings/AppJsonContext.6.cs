using System.Text.Json.Serialization;

namespace GalmeLia.App.Managers.Settings;

/// <summary>
/// Centralised JSON serialiser context for GalmeLia.App.
/// Contains settings and window state types used by manager classes.
/// </summary>
[JsonSourceGenerationOptions(
    WriteIndented = true,
    IgnoreReadOnlyProperties = true,
    UseStringEnumConverter = true)]

// ?? Settings ??????????????????????????????
[JsonSerializable(typeof(GalmeLia.App.Settings.General.GeneralSetting))]
[JsonSerializable(typeof(GalmeLia.App.Settings.Privacy.PrivacySetting))]
[JsonSerializable(typeof(GalmeLia.App.Settings.Logging.LogSetting))]
[JsonSerializable(typeof(GalmeLia.App.Settings.Telemetry.TelemetrySetting))]
[JsonSerializable(typeof(GalmeLia.App.Settings.Legal.TermsSetting))]
[JsonSerializable(typeof(GalmeLia.App.Settings.Windows.WindowSetting))]
[JsonSerializable(typeof(GalmeLia.App.Settings.Markets.PolymarketMarketSetting))]
[JsonSerializable(typeof(GalmeLia.App.Settings.Markets.BetDexMarketSetting))]
[JsonSerializable(typeof(GalmeLia.App.Settings.Markets.BetfairMarketSetting))]
[JsonSerializable(typeof(GalmeLia.App.Settings.Markets.BetSxMarketSetting))]
[JsonSerializable(typeof(GalmeLia.App.Settings.Betfair.BetfairLoginSetting))]
[JsonSerializable(typeof(GalmeLia.App.Settings.Ladder.LadderSetting))]
[JsonSerializable(typeof(GalmeLia.App.Settings.Grid.GridSetting))]
[JsonSerializable(typeof(GalmeLia.App.Settings.History.HistorySetting))]
[JsonSerializable(typeof(GalmeLia.App.Settings.Stakes.StakeSetting))]
[JsonSerializable(typeof(GalmeLia.App.Settings.Orders.OrderSetting))]
[JsonSerializable(typeof(GalmeLia.App.Settings.Audio.AudioSetting))]
[JsonSerializable(typeof(GalmeLia.App.Settings.Favourites.FavouriteSetting))]
// ?? Window state ???????????????????????????
[JsonSerializable(typeof(GalmeLia.App.Windows.WindowStates.WindowSettings))]
public partial class AppJsonContext : JsonSerializerContext;
