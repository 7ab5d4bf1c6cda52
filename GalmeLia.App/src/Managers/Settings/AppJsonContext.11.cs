using System.Text.Json.Serialization;

using GalmeLia.App.Settings.Audio;
using GalmeLia.App.Settings.Betfair;
using GalmeLia.App.Settings.Favourites;
using GalmeLia.App.Settings.General;
using GalmeLia.App.Settings.Grid;
using GalmeLia.App.Settings.History;
using GalmeLia.App.Settings.Ladder;
using GalmeLia.App.Settings.Legal;
using GalmeLia.App.Settings.Logging;
using GalmeLia.App.Settings.Markets;
using GalmeLia.App.Settings.Orders;
using GalmeLia.App.Settings.Privacy;
using GalmeLia.App.Settings.Stakes;
using GalmeLia.App.Settings.Telemetry;
using GalmeLia.App.Settings.Windows;
using GalmeLia.App.Windows.WindowStates;

namespace GalmeLia.App.Managers.Settings;

/// <summary>
/// The app's JSON source-generation context. Only this partial declaration is
/// checked in; the serializer code itself is compiled by the source generator.
///
/// The settings sections and the window states are listed here.
/// </summary>
[JsonSourceGenerationOptions(
    WriteIndented = true,
    IgnoreReadOnlyProperties = true,
    UseStringEnumConverter = true)]

[JsonSerializable(typeof(GeneralSetting))]
[JsonSerializable(typeof(PrivacySetting))]
[JsonSerializable(typeof(LogSetting))]
[JsonSerializable(typeof(TelemetrySetting))]
[JsonSerializable(typeof(TermsSetting))]
[JsonSerializable(typeof(WindowSetting))]
[JsonSerializable(typeof(PolymarketMarketSetting))]
[JsonSerializable(typeof(BetDexMarketSetting))]
[JsonSerializable(typeof(BetfairMarketSetting))]
[JsonSerializable(typeof(BetSxMarketSetting))]
[JsonSerializable(typeof(BetfairLoginSetting))]
[JsonSerializable(typeof(LadderSetting))]
[JsonSerializable(typeof(GridSetting))]
[JsonSerializable(typeof(HistorySetting))]
[JsonSerializable(typeof(StakeSetting))]
[JsonSerializable(typeof(OrderSetting))]
[JsonSerializable(typeof(AudioSetting))]
[JsonSerializable(typeof(FavouriteSetting))]
[JsonSerializable(typeof(WindowSettings))]
public partial class AppJsonContext : JsonSerializerContext
{
}
