using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using GalmeLia.App.Localization;
using GalmeLia.App.Stylers;
using Core = GalmeLia.Engine.Stock.Bot.Core.State;

namespace GalmeLia.App.Windows.SettingsWindows.SettingsViews.PolymarketViews;

public partial class PolymarketSettingsViewModel : ObservableObject
{
    [ObservableProperty] public partial string KeyText { get; set; }
    [ObservableProperty] public partial bool IsInvalid { get; set; } = false;

    /// <summary>True when the relayer key is already stored — shown read-only,
    /// never as an editable field (not for the owner, not for company accounts).</summary>
    [ObservableProperty] public partial bool IsStored { get; set; } = false;

    /// The portal account's key is server-generated + server-stored — the
    /// owner never types or stores it.
    public bool CanEdit => !Api.RungApi.Instance.IsOwnerAccount;

    public PolymarketSettingsViewModel()
    {
        // Stored = a key already exists on this account. Visible to everyone;
        // editable only when the account has no company of its own.
        KeyText = Core.GeneralYou.Stakers?.Polymarket?.Relayer?.Clob?.Key;
        // IsStored reflects only the local copy at construction; a background fetch may set it
        // later.
        IsStored = !string.IsNullOrEmpty(KeyText);

        // A stored portal key is server-generated and matches the account — show
        // it masked, and recover it if this install has it but none of our store.
        if (Core.GeneralYou.PolymarketRelayerSource == "spark")
        {
            // Not awaited. The view opens at once, and the fields fill in only if the fetch
            // returns a non-empty key.
            if (string.IsNullOrEmpty(KeyText))
                _ = RefreshSparkKeyAsync();          // no local copy -> fetch it
            else
                Auth.PolymarketRelayerRegistry.Instance.Update(KeyText);
        }
    }

    /// <summary>
    /// This install has no local Polymarket relayer key — but the licence may be in
    /// use elsewhere. Fetch the account's key in the background, no prompt: settings
    /// are server data, not a permission prompt at login.
    /// </summary>
    private async Task RefreshSparkKeyAsync()
    {
        var key = await Core.GeneralYou.SparkPolymarketKeyAsync();
        // A null or empty result leaves KeyText, IsStored and the registry untouched.
        if (string.IsNullOrEmpty(key)) return;           // fall through to the manual-entry field

        KeyText = key;
        IsStored = true;
        Auth.PolymarketRelayerRegistry.Instance.Update(key);
    }

    #region COMMANDS

    /// <summary>Validate + store the relayer key, encrypted at rest.</summary>
    [RelayCommand]
    public void Save()
    {
        // Portal account stores nothing — its key is server-generated.
        if (Api.RungApi.Instance.IsOwnerAccount) return;

        // Cleared first, so an earlier failure's message hides until this save reports again.
        IsInvalid = false;
        var value = (KeyText ?? "").Trim();

        // The relayer key is a stored account setting in *every* profile — myself
        // and users alike. It does NOT enter the app log or any emailed report
        // (diagnostics).
        //
        // Bot reload can advance `you` while we encrypt; Save to Core.GeneralYou
        // then would detach (Bot.Core.Save on a replaced instance). Bind to Current
        // and snapshot the login key BEFORE computing the encrypted file write.
        var fileName = Storers.StakersSetting.FileName;
        var snapshot = Core.StateBinding.Current;
        var loginKey = (snapshot.Sign as Storers.Sign.SignLogin)?.Key;
        // The key store is captured with the snapshot, so the queued work reads the store of that
        // snapshot even if Current moves on.
        var keyStore = snapshot.Stakers.Keys.Default;

        // The write runs as queued work; false means it was never queued, and nothing is written.
        var ok = StateMachine.Instance.TryEnqueue(() =>
        {
            var current = Core.StateBinding.Current;
            var newSetting = $"Stakers.Default.Lib.Polymarket.Relayer.Clob.Key{fileName}";
            var master = keyStore.Polymarket.Relayer.Clob.Key;
            var sign = new Storers.Sign.SignLogin
            {
                Key = loginKey,
                Setting = newSetting,
                Master = master,
            };

            // A failed encrypted write sets IsInvalid, yet the state assignment below still runs.
            var saved = sign.Write($"{value}".MakeSecret());
            if (!saved) IsInvalid = true;

            // Account state: mutate + versioned bot Save on the Core instance
            // that should win at save time.
            current.Stakers.Default.Lib.Polymarket.Relayer.Clob.Key = value;
            current.Save();

            // Keep the in-memory snapshot aligned with what we flushed.
            if (!ReferenceEquals(current, Core.GeneralYou))
                Core.GeneralYou.Stakers.Default.Lib.Polymarket.Relayer.Clob.Key = value;
        });

        if (!ok)
        {
            IsInvalid = true;
            return;
        }

        // Reload the bot so it authorises with the new key immediately.
        var bot = Services.GalmeLiaShell.Bot;
        // The bot is read once; a null bot makes the task do nothing.
        _ = Task.Run(() => bot?.Reload());

        // Reflect whatever the state now holds (set by the queued work above).
        KeyText = Core.GeneralYou.Stakers?.Polymarket?.Relayer?.Clob?.Key;
        IsStored = !string.IsNullOrEmpty(KeyText);
        Auth.PolymarketRelayerRegistry.Instance.Update(KeyText);
    }

    #endregion
}
