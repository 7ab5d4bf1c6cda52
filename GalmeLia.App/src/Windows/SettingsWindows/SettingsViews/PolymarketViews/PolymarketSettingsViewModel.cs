using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using NLog;
using GalmeLia.App.Managers.Sessions;
using GalmeLia.App.Secrets;

namespace GalmeLia.App.Windows.SettingsWindows.SettingsViews.PolymarketViews;

public partial class PolymarketSettingsViewModel : ObservableObject
{
    /// <summary>The secret-store slot of the relayer key: the one the Polymarket connection card
    /// restores at login ("{Stock}-RelayerKey").</summary>
    public const string Account = "Polymarket-RelayerKey";

    private readonly ISecretStore _store;
    private readonly IStockSession _session;
    private readonly ILogger _logger;

    [ObservableProperty] public partial string? KeyText { get; set; }
    [ObservableProperty] public partial bool IsInvalid { get; set; } = false;

    /// <summary>True when the relayer key is already stored — shown read-only,
    /// never as an editable field (not for the owner, not for company accounts).</summary>
    [ObservableProperty] public partial bool IsStored { get; set; } = false;

    /// The key can be typed only where this install can keep secrets.
    public bool CanEdit => _store.IsAvailable;

    public PolymarketSettingsViewModel(ISecretStore store, IStockSession session, ILogger logger)
    {
        _store = store;
        _session = session;
        _logger = logger;
        // Stored = a key already exists on this install.
        KeyText = _store.IsAvailable && _store.Exists(Account) ? _store.Load(Account) : null;
        // IsStored reflects only the local copy at construction.
        IsStored = !string.IsNullOrEmpty(KeyText);
    }

    #region COMMANDS

    /// <summary>Validate + store the relayer key, encrypted at rest.</summary>
    [RelayCommand]
    public void Save()
    {
        // Cleared first, so an earlier failure's message hides until this save reports again.
        IsInvalid = false;
        var value = (KeyText ?? "").Trim();

        // The relayer key is a stored account setting. It does NOT enter the app log or any
        // emailed report (diagnostics). A blank key or a store that cannot keep it is refused.
        if (value.Length == 0 || !_store.IsAvailable)
        {
            IsInvalid = true;
            return;
        }

        try
        {
            _store.Save(Account, value);
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "[PSVM][Save] The relayer key was not stored.");
            IsInvalid = true;
            return;
        }

        // Hand the connected stock the new key so it authorises with it immediately.
        if (_session.Current is global::Polymarket.Stock.PolymarketStock polymarket)
            polymarket.SetRelayerKey(value);

        // Reflect whatever the store now holds.
        KeyText = _store.Load(Account);
        IsStored = !string.IsNullOrEmpty(KeyText);
    }

    #endregion
}
