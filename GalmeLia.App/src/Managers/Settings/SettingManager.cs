using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

using GalmeLia.App.Settings;

namespace GalmeLia.App.Managers.Settings;

/// <summary>
/// Loads the application's settings on creation and keeps them, as separate
/// JSON files (one per section) under %AppData%\GalmeLia.App\settings, saved on demand.
///
/// Every read goes through the instance returned by <see cref="Settings"/>,
/// created once with the manager, which is never replaced.
/// </summary>
public sealed class SettingManager : ISettingManager
{
    private readonly string _folder = Path.Combine(
        Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.Create),
        "GalmeLia.App", "settings");

    private readonly AppSetting _settings = new();

    public SettingManager()
    {
        // Every section is read once, when the manager is created.
        foreach (var type in Enum.GetValues<AppSettingType>())
        {
            // Runs for every enum value, so each value must be mapped in TypeInfoOf; a missing or
            // unreadable file leaves that section's defaults in place.
            Load(type);
        }
    }

    /// <summary>
    /// Always the same instance, kept alive for the whole session.
    /// </summary>
    public AppSetting Settings => _settings;

    /// <summary>
    /// Raised by <see cref="Save"/> after the section has been written to disk.
    /// </summary>
    public event Action<AppSettingType>? Changed;

    /// <summary>
    /// Failures are logged and not rethrown; Changed is raised only when the write succeeded.
    /// </summary>
    public void Save(AppSettingType name)
    {
        try
        {
            // Created here rather than at startup, so the first save works when the folder does
            // not yet exist.
            Directory.CreateDirectory(_folder);

            // _settings[name] is the instance held here, not a copy.
            var json = JsonSerializer.Serialize(_settings[name], TypeInfoOf(name));
            File.WriteAllText(FileOf(name), json);
        }
        catch (Exception ex)
        {
            Program.Logger.Error(ex, $"[SET][Save] Failed to save {name}.");
            return;
        }

        // Outside the try, so an exception thrown by a handler reaches the caller of Save.
        Changed?.Invoke(name);
    }

    public void SaveAll()
    {
        foreach (var type in _settings.Types)
        {
            // Save catches its own errors, so one failing section does not stop the rest.
            Save(type);
        }
    }

    private void Load(AppSettingType name)
    {
        var file = FileOf(name);
        if (!File.Exists(file))
        {
            return;
        }

        try
        {
            // A file holding the JSON literal null deserializes to null and keeps the defaults.
            if (JsonSerializer.Deserialize(File.ReadAllText(file), TypeInfoOf(name)) is SettingBase section)
            {
                _settings.Set(section);
            }
        }
        catch (Exception ex)
        {
            Program.Logger.Error(ex, $"[SET][Load] Failed to read {name}, using defaults.");
        }
    }

    /// <summary>
    /// For example BetfairLogin maps to betfairlogin.json; renaming an enum member changes the file
    /// name, so earlier saved values are no longer found.
    /// </summary>
    private string FileOf(AppSettingType name) => Path.Combine(_folder, name.ToString().ToLowerInvariant() + ".json");

    private JsonTypeInfo TypeInfoOf(AppSettingType name) => name switch
    {
        AppSettingType.General => AppJsonContext.Default.GeneralSetting,
        AppSettingType.Privacy => AppJsonContext.Default.PrivacySetting,
        AppSettingType.Logging => AppJsonContext.Default.LogSetting,
        AppSettingType.Telemetry => AppJsonContext.Default.TelemetrySetting,
        AppSettingType.Terms => AppJsonContext.Default.TermsSetting,
        AppSettingType.Window => AppJsonContext.Default.WindowSetting,
        AppSettingType.PolymarketMarkets => AppJsonContext.Default.PolymarketMarketSetting,
        AppSettingType.BetDexMarkets => AppJsonContext.Default.BetDexMarketSetting,
        AppSettingType.BetfairMarkets => AppJsonContext.Default.BetfairMarketSetting,
        AppSettingType.BetSxMarkets => AppJsonContext.Default.BetSxMarketSetting,
        AppSettingType.BetfairLogin => AppJsonContext.Default.BetfairLoginSetting,
        AppSettingType.Ladder => AppJsonContext.Default.LadderSetting,
        AppSettingType.Grid => AppJsonContext.Default.GridSetting,
        AppSettingType.History => AppJsonContext.Default.HistorySetting,
        AppSettingType.Stakes => AppJsonContext.Default.StakeSetting,
        AppSettingType.Order => AppJsonContext.Default.OrderSetting,
        AppSettingType.Audio => AppJsonContext.Default.AudioSetting,
        AppSettingType.Favourites => AppJsonContext.Default.FavouriteSetting,
        _ => throw new InvalidOperationException($"Setting {name} has no JSON type.")
    };
}
