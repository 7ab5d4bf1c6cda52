using System.Threading;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using GalmeLia.App.Localization;
using GalmeLia.App.Services;

namespace GalmeLia.App.Windows.SettingsWindows.SettingsViews.CloudViews;

public partial class CloudViewModel : ObservableObject
{
    /// <summary>
    /// ShowBusy is true while a reconnect or revoke is running, and drives the indeterminate
    /// progress bar.
    /// </summary>
    [ObservableProperty] public partial bool ShowBusy { get; private set; } = false;
    /// <summary>True when the exchange key is stored, so the connected panel
    /// shows.</summary>
    public bool IsConnected => Settings.SettingsManagement.Instance.State.Account.HasSxApiKey();
    [ObservableProperty] public partial string? SxApiKey { get; set; }
    [ObservableProperty] public partial string? SxKeyStatus { get; set; }
    [ObservableProperty] public partial string? Error { get; set; }

    #region COMMANDS

    /// Validate + store the exchange API key, encrypted at rest.
    [RelayCommand]
    public async Task SendSxKeyAsync(CancellationToken ct)
    {
        SxKeyStatus = null;
        var key = (SxApiKey ?? "").Trim();
        if (key.Length == 0)
        {
            SxKeyStatus = Loc.Instance["Cloud_SxKey_Empty"];
            return;
        }
        // Offline-valid format: SPORTX- + 64 hex digits. Cheap, no
        // network — flags a mistyped/garbled key before it is stored & sent.
        if (!Api.SportxAuth.IsValidKeyFormat(key))
        {
            SxKeyStatus = Loc.Instance["Cloud_SxKey_Invalid"];
            return;
        }

        var settings = Settings.SettingsManagement.Instance.State;
        // A false return shows the locked message, and nothing is saved.
        if (!settings.Account.SetSxApiKey(key))
        {
            SxKeyStatus = Loc.Instance["Cloud_SxKey_Locked"];
            return;
        }
        // The state is saved only after the key has been accepted.
        settings.Save();

        SxApiKey = null;                       // clear the field once stored
        SxKeyStatus = Loc.Instance["Cloud_SxKey_Saved"];
        // IsConnected is computed, so nothing raises its change on its own; without this the
        // connected and key-entry panels would not swap.
        OnPropertyChanged(nameof(IsConnected));
        // Reload the bot so it picks up the new key. Fire-and-forget off the
        // UI thread; the SDK query is synchronous and would otherwise block
        // the button briefly.
        var bot = Services.GalmeLiaShell.Bot;
        // The bot is read once, before the task starts; a null bot makes the task do nothing.
        _ = Task.Run(() => bot?.Reload());
        // Nothing else is awaited, so the command completes before Reload has finished.
        await Task.CompletedTask;
    }

    /// Reconnect — re-send the stored key (the server matches it, then notifies
    /// the sportx payment provider to attach it to the billing subscription),
    /// and try again for AUTO-CONNECT licences that were not confirmed earlier.
    [RelayCommand]
    public async void ConnectAgain()
    {
        Error = null;
        ShowBusy = true;
        try
        {
            await Api.RungApi.Instance.SyncExchangeKeyAsync();
            // The state is saved only when the licence sync reports true.
            if (await new Api.LicenceSync().RunAsync())
                Settings.SettingsManagement.Instance.State.Save();
            OnPropertyChanged(nameof(IsConnected));   // "Connect again" button
            OnPropertyChanged(nameof(Api.RungApi.EffectiveTier));  // first-time view
            // The second settings instance, if any, is notified as well; it is skipped when it is
            // this one, so this view model is never notified twice.
            if (Services.SettingsShell.CloudSettings != null
                && Services.SettingsShell.CloudSettings != this)
                Services.SettingsShell.CloudSettings.OnPropertyChanged(
                    nameof(Api.RungApi.EffectiveTier));
            // The global status bar is a long-lived control — nudge it and
            // refresh its cloud balance so the balance appears straight after
            // connecting, without an app restart.
            Services.GalmeLiaShell.RefreshStatus();
            // Not awaited, so a balance failure never reaches the catch below.
            _ = Api.AccountBalance.Instance.RefreshAsync();
        }
        catch (Exception ex)
        {
            Error = Api.RungApi.ExplainNetworkError(ex);
        }
        finally
        {
            ShowBusy = false;
        }
    }

    #region DISCONNECT

    /// <summary>
    /// The confirm window gets this view model as its DataContext, so its confirm command runs
    /// RevokeAsync here.
    /// </summary>
    [RelayCommand]
    public void OpenRevoke()
        => new Windows.SettingsWindows.ConfirmRevokeWindows.ConfirmRevokeWindow { DataContext = this }.ShowWindow();

    public async Task RevokeAsync()
    {
        Error = null;
        ShowBusy = true;
        // Read before the revoke call, so the login window gets the key as it was before revoking;
        // null becomes "".
        var key = Api.RungApi.Instance.AccessKey ?? "";
        try
        {
            var response = await Api.RungApi.Instance.RevokeAsync();
            // A null response counts as a failure.
            if (response?.IsOk ?? false)
            {
                // Clear every per-install cache.
                ExchangeCand.Forget();
                Licence.StakePins.Forget();
                // The return skips the error message; the finally block still clears ShowBusy.
                SignOut(key, clearRegistration: true);
                return;
            }

            // Used when there is no response or it carries no error message.
            Error = response?.ToError()?.message ?? "Unable to revoke access.";
        }
        catch (Exception ex)
        {
            Error = Api.RungApi.ExplainNetworkError(ex);
        }
        finally
        {
            ShowBusy = false;
        }
    }

    /// <summary>Clear the sign-in so the next open shows the Login screen again, and
    /// optionally clear the licence registration so a fresh key shows the Register screen.</summary>
    private void SignOut(string? licenceKey, bool clearRegistration = false)
    {
        // The bot is disposed, closed and its main tab shut before the credentials are cleared;
        // the bot state is rebuilt only after the fields are reset.
        Services.GalmeLiaShell.Bot?.Dispose();
        Services.GalmeLiaShell.CloseBot();
        Windows.Tabs.TabService.Instance.Close(Windows.Tabs.WindowTabs.Main);

        var account = Settings.SettingsManagement.Instance.State.Account;
        account.Email = "";
        account.Password = "";
        account.Exchange = null;
        account.RebuildBotState();

        // Revoked portal key => local licence no longer valid: drop it so the
        // next startup shows the Licence screen.
        if (clearRegistration)
            Licence.LicenceStore.Forget();

        // The owner is the exchange-selection window if open, else the bot window; it may be null.
        Windows.SettingsWindows.SettingsWindow.Instance?.Close();
        var owner = Windows.Bot.BotSelectExchangeWindow.Instance
                    ?? (Avalonia.Controls.Window?)Windows.Bot.BotWindow.Instance;
        new Windows.Login.LoginWindow
        {
            IsSignOff = true,
            LicenceKey = licenceKey ?? ""
        }.ShowWindow(owner);
    }

    [RelayCommand]
    public Task ConfirmRevokeAsync(CancellationToken ct)
        => RevokeAsync();

    #endregion

    #endregion
}
