/*
 * Holds one instance of every settings section, both as typed properties and in a dictionary keyed
 * by each section's own Type value. The constructor registers the default instances, and Set later
 * swaps in a section, for example one that SettingManager.Load has read from disk, updating the
 * dictionary and the matching property together. The indexer is how SettingManager.Save reaches a
 * section by its AppSettingType.
 */
using GalmeLia.App.Settings;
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

namespace GalmeLia.App.Managers.Settings;

/// <summary>
/// All of the application's settings sections. Each section is a separate
/// <see cref="SettingBase"/>, loaded and saved on its own by the settings manager.
/// </summary>
public sealed class AppSetting
{
    /// <summary>
    /// Both this dictionary and the typed properties hold references to the same section objects,
    /// so a read through either gives the same instance.
    /// </summary>
    private readonly Dictionary<AppSettingType, SettingBase> _sections = new();

    public GeneralSetting General { get; private set; } = new();

    public PrivacySetting Privacy { get; private set; } = new();

    public LogSetting Logging { get; private set; } = new();

    public TelemetrySetting Telemetry { get; private set; } = new();

    public TermsSetting Terms { get; private set; } = new();

    public WindowSetting Window { get; private set; } = new();

    public PolymarketMarketSetting PolymarketMarkets { get; private set; } = new();

    public BetDexMarketSetting BetDexMarkets { get; private set; } = new();

    public BetfairMarketSetting BetfairMarkets { get; private set; } = new();

    public BetSxMarketSetting BetSxMarkets { get; private set; } = new();

    public BetfairLoginSetting BetfairLogin { get; private set; } = new();

    public LadderSetting Ladder { get; private set; } = new();

    public GridSetting Grid { get; private set; } = new();

    public HistorySetting History { get; private set; } = new();

    public StakeSetting Stakes { get; private set; } = new();

    public OrderSetting Order { get; private set; } = new();

    public AudioSetting Audio { get; private set; } = new();

    public FavouriteSetting Favourites { get; private set; } = new();

    /// <summary>
    /// Property initializers run before this body, so each Register call below stores the default
    /// instance that the property already holds.
    /// </summary>
    public AppSetting()
    {
        Register(General);
        Register(Privacy);
        Register(Logging);
        Register(Telemetry);
        Register(Terms);
        Register(Window);
        Register(PolymarketMarkets);
        Register(BetDexMarkets);
        Register(BetfairMarkets);
        Register(BetSxMarkets);
        Register(BetfairLogin);
        Register(Ladder);
        Register(Grid);
        Register(History);
        Register(Stakes);
        Register(Order);
        Register(Audio);
        Register(Favourites);
    }

    /// <summary>
    /// This is the live key collection, so it lists only the types registered so far; SaveAll
    /// iterates it to write every registered section.
    /// </summary>
    public Dictionary<AppSettingType, SettingBase>.KeyCollection Types => _sections.Keys;

    /// <summary>
    /// Throws for any AppSettingType that no section registered under, since the lookup has no
    /// default.
    /// </summary>
    public SettingBase this[AppSettingType type] =>
        _sections.TryGetValue(type, out var section)
            ? section
            : throw new InvalidOperationException($"Setting {type} is not registered.");

    /// <summary>
    /// Replaces the matching section in place, keeping this instance's identity.
    /// </summary>
    public void Set(SettingBase section)
    {
        // Registering first overwrites the dictionary entry for section.Type. For example, setting
        // a loaded LadderSetting makes both this[its Type] and Ladder return that loaded object.
        Register(section);

        // The runtime type picks the property to replace. A section whose type matches none of
        // these cases still reaches the dictionary through the Register call above, but no typed
        // property changes.
        switch (section)
        {
            case GeneralSetting value:
                General = value;
                break;
            case PrivacySetting value:
                Privacy = value;
                break;
            case LogSetting value:
                Logging = value;
                break;
            case TelemetrySetting value:
                Telemetry = value;
                break;
            case TermsSetting value:
                Terms = value;
                break;
            case WindowSetting value:
                Window = value;
                break;
            case PolymarketMarketSetting value:
                PolymarketMarkets = value;
                break;
            case BetDexMarketSetting value:
                BetDexMarkets = value;
                break;
            case BetfairMarketSetting value:
                BetfairMarkets = value;
                break;
            case BetSxMarketSetting value:
                BetSxMarkets = value;
                break;
            case BetfairLoginSetting value:
                BetfairLogin = value;
                break;
            case LadderSetting value:
                Ladder = value;
                break;
            case GridSetting value:
                Grid = value;
                break;
            case HistorySetting value:
                History = value;
                break;
            case StakeSetting value:
                Stakes = value;
                break;
            case OrderSetting value:
                Order = value;
                break;
            case AudioSetting value:
                Audio = value;
                break;
            case FavouriteSetting value:
                Favourites = value;
                break;
        }
    }

    /// <summary>
    /// The indexer assignment replaces an existing key instead of throwing as Add would, which is
    /// what lets Set overwrite a default section.
    /// </summary>
    private void Register(SettingBase section) => _sections[section.Type] = section;
}
