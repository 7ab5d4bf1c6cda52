using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using GalmeLia.App.Managers.Settings;
using GalmeLia.App.Managers.Sessions;
using GalmeLia.App.Notifications;
using GalmeLia.App.Secrets;
using GalmeLia.Stock;

namespace GalmeLia.App.Windows.ConnectionWindows.ConnectionViews.ExchangeViews;

// Step-one login for the BetDEX standalone exchange - app ID, API key and wallet ID.
// [ObservableProperty] generates the AppId/ApiKey/WalletId properties.
public sealed partial class BetDexViewModel : StockViewModel
{
    // Each secret gets its own key suffix.
    private const string AppIdSuffix = "appid";
    private const string WalletSuffix = "wallet";
    /// <summary>
    /// Also the KeySuffix and the slot for the API key, so changing this text loses track of keys
    /// already saved under it.
    /// </summary>
    private const string SignerSuffix = "signer";

    // The BetDEX app ID for the account.
    [ObservableProperty] private string _appId = string.Empty;

    // The BetDEX API key.
    [ObservableProperty] private string _apiKey = string.Empty;

    // The wallet ID the account signs with.
    [ObservableProperty] private string _walletId = string.Empty;

    public BetDexViewModel(IStockSession session, ITradingSession tradingSession, ISecretStore store, ISettingManager settings,
        NLog.ILogger logger, INotificationShow? view = null)
        : base(session, tradingSession, store, settings, logger, view)
    {
        OpenStage();
    }

    // The stock this page logs into.
    public override StockType Stock => StockType.BetDex;

    // The secret that flags this stock as already logged in.
    protected override string KeySuffix => SignerSuffix;

    // Called whenever the user types into one of the text boxes.
    private void OnTyped()
    {
        // start a new clean sign-in process if the user starts typing values
        if (!IsStored)
        {
            // While values are stored, edits leave the sign-in state alone; otherwise each edit
            // starts it over.
            ResetState();
        }

        // notify the login button to be ready
        LoginCommand.NotifyCanExecuteChanged();
    }

    /// <summary>
    /// The generated setter calls this only when the value differs, and the assignments in Load,
    /// ShowStored and ClearCredentials come through here too.
    /// </summary>
    partial void OnAppIdChanged(string value) => OnTyped();

    partial void OnApiKeyChanged(string value) => OnTyped();

    partial void OnWalletIdChanged(string value) => OnTyped();

    // The form starts empty - secrets never come back out of the store.
    protected override void Load()
    {
        AppId = string.Empty;
        WalletId = string.Empty;
        ApiKey = string.Empty;
    }

    // Stored values are masked - the real detail never reaches the form.
    protected override void ShowStored()
    {
        AppId = StoredMask;
        WalletId = StoredMask;
        ApiKey = StoredMask;
    }

    // Saves the app ID, wallet ID and API key.
    protected override void SaveSecrets()
    {
        // Each suffix must pair with the same value as in LoginStockAsync, or the login reads the
        // wrong secret.
        PersistSecret(AppIdSuffix, AppId);
        PersistSecret(WalletSuffix, WalletId);
        PersistSecret(SignerSuffix, ApiKey);
    }

    // All three values are needed to log in.
    protected override string? Validate()
        => !string.IsNullOrWhiteSpace(AppId) && !string.IsNullOrWhiteSpace(ApiKey) && !string.IsNullOrWhiteSpace(WalletId) ? null : "BetDEX needs app ID, API key and wallet ID.";


    // Log in with the stored or typed API key, app ID and wallet ID.
    protected override Task<bool> LoginStockAsync()
        => LoginAsync(Credential(AppIdSuffix, AppId), Credential(SignerSuffix, ApiKey), Credential(WalletSuffix, WalletId), null);

    // Clears the app ID, API key and wallet ID boxes.
    protected override void ClearCredentials()
    {
        AppId = string.Empty;
        ApiKey = string.Empty;
        WalletId = string.Empty;
    }

    // Forget every BetDEX secret on this PC.
    protected override void DeleteSecrets()
    {
        // Must cover every suffix saved in SaveSecrets, or a secret stays behind.
        DeleteSecret(AppIdSuffix);
        DeleteSecret(WalletSuffix);
        DeleteSecret(SignerSuffix);
    }

}
