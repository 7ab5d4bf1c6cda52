/*
 * Declares a System.Text.Json source-generation context for the app's settings types, so the
 * source generator can emit serialization metadata and converters for them at build time. The
 * class body is empty because the generator fills in the other half of this partial class, with
 * one type-info property per listed type. Serialization and deserialization that pass this context
 * use that generated code instead of reflection.
 */
namespace GalmeLia.App.Managers.Settings
{
    // WriteIndented writes multi-line JSON that is easy to read and edit by hand.
    // UseStringEnumConverter stores enum values by member name rather than by number, so
    // reordering an enum's members keeps saved files valid, but renaming a member changes the text
    // that is written and read. IgnoreReadOnlyProperties leaves get-only properties out of the
    // output. A settings type that is not listed below has no generated metadata, so serializing
    // it through this context fails.
    [global::System.Text.Json.Serialization.JsonSourceGenerationOptionsAttribute(WriteIndented = true, UseStringEnumConverter = true, IgnoreReadOnlyProperties = true)]
    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::GalmeLia.App.Settings.General.GeneralSetting))]
    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::GalmeLia.App.Settings.Privacy.PrivacySetting))]
    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::GalmeLia.App.Settings.Logging.LogSetting))]
    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::GalmeLia.App.Settings.Telemetry.TelemetrySetting))]
    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::GalmeLia.App.Settings.Legal.TermsSetting))]
    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::GalmeLia.App.Settings.Windows.WindowSetting))]
    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::GalmeLia.App.Settings.Markets.PolymarketMarketSetting))]
    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::GalmeLia.App.Settings.Markets.BetDexMarketSetting))]
    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::GalmeLia.App.Settings.Markets.BetfairMarketSetting))]
    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::GalmeLia.App.Settings.Markets.BetSxMarketSetting))]
    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::GalmeLia.App.Settings.Betfair.BetfairLoginSetting))]
    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::GalmeLia.App.Settings.Ladder.LadderSetting))]
    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::GalmeLia.App.Settings.Grid.GridSetting))]
    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::GalmeLia.App.Settings.History.HistorySetting))]
    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::GalmeLia.App.Settings.Stakes.StakeSetting))]
    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::GalmeLia.App.Settings.Orders.OrderSetting))]
    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::GalmeLia.App.Settings.Audio.AudioSetting))]
    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::GalmeLia.App.Settings.Favourites.FavouriteSetting))]
    [global::System.Text.Json.Serialization.JsonSerializableAttribute(typeof(global::GalmeLia.App.Windows.WindowStates.WindowSettings))]
    public partial class AppJsonContext : global::System.Text.Json.Serialization.JsonSerializerContext
    {
    }
}
