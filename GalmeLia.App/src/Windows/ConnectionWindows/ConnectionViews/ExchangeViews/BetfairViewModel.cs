using System.Threading.Tasks;
using Betfair.Stock;
using CommunityToolkit.Mvvm.ComponentModel;
using NLog;
using GalmeLia.App.Localization;
using GalmeLia.App.Managers.Sessions;
using GalmeLia.App.Managers.Settings;
using GalmeLia.App.Notifications;
using GalmeLia.App.Secrets;
using GalmeLia.App.Windows.ConnectionWindows.ConnectionViews.ExchangeViews.BetfairLicense;
using GalmeLia.Stock;

namespace GalmeLia.App.Windows.ConnectionWindows.ConnectionViews.ExchangeViews;

/// <summary>
/// The Betfair account: user name and password, signed in for the jurisdiction the settings keep.
/// An account without a vendor subscription stops at the licence card; the main window is reached
/// only once the licence is active.
/// </summary>
public sealed partial class BetfairViewModel : StockViewModel
{
    private const string UserSuffix = "user";
    private const string PasswordSuffix = "password";

    private readonly ISettingManager _settings;
    private bool _awaitingLicense;

    [ObservableProperty] private string _username = string.Empty;
    [ObservableProperty] private string _password = string.Empty;

    /// <summary>The licence card, while the account has no subscription; null otherwise.</summary>
    [ObservableProperty] private BetfairLicenseViewModel? _license;

    public BetfairViewModel(IStockSession session, ITradingSession tradingSession, ISecretStore store, ISettingManager settings,
        ILogger logger, INotificationShow? view = null)
        : base(session, tradingSession, store, settings, logger, view)
    {
        _settings = settings;
        OpenStage();
    }

    public override StockType Stock => StockType.Betfair;

    protected override string KeySuffix => PasswordSuffix;

    /// <summary>A sign-in that ended at the licence card is no refusal.</summary>
    protected override bool AwaitingInput => _awaitingLicense;

    partial void OnUsernameChanged(string value) => OnTyped();

    partial void OnPasswordChanged(string value) => OnTyped();

    private void OnTyped()
    {
        // Stored masks fill the boxes without starting the sign-in over.
        if (!IsStored)
            ResetState();
        LoginCommand.NotifyCanExecuteChanged();
    }

    protected override string? Validate()
        => Username.Trim().Length > 0 && Password.Length > 0 ? null : Loc.T("Connect_EnterLogin");

    protected override async Task<bool> LoginStockAsync()
    {
        _awaitingLicense = false;
        BetfairStock? attempt = null;
        var jurisdiction = _settings.Settings.BetfairLogin.Jurisdiction.ToString();
        if (!await LoginAsync(Credential(UserSuffix, Username), Credential(PasswordSuffix, Password), jurisdiction,
                stock => attempt = stock as BetfairStock))
            return false;

        if (attempt is null || attempt.IsLicensed)
            return true;

        // Signed in, but the account has no subscription: the licence card asks for it, and the
        // login runs again once the licence is active.
        Logger.Info("[BFV][LoginStockAsync] Betfair has no subscription for this account; licence card opened");
        _awaitingLicense = true;
        License = new BetfairLicenseViewModel(attempt, _settings, Logger, OnLicensedAsync, () => License = null);
        await License.StartAsync();
        return false;
    }

    private Task OnLicensedAsync()
    {
        License = null;
        return LoginCommand.ExecuteAsync(null);
    }

    protected override void Load()
    {
        Username = string.Empty;
        Password = string.Empty;
    }

    protected override void ShowStored()
    {
        Username = StoredMask;
        Password = StoredMask;
    }

    protected override void SaveSecrets()
    {
        PersistSecret(UserSuffix, Username);
        PersistSecret(PasswordSuffix, Password);
    }

    protected override void ClearCredentials()
    {
        Username = string.Empty;
        Password = string.Empty;
    }

    protected override void DeleteSecrets()
    {
        DeleteSecret(UserSuffix);
        DeleteSecret(PasswordSuffix);
    }
}
