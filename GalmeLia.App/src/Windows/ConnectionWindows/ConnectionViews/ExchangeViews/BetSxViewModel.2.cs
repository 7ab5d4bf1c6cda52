/*
 * View model for connecting to the BSX stock with two credentials, an account key and a signer
 * key. Each key is stored as its own secret under a fixed suffix. The constructor restores both
 * keys from the store and then opens the stage. Save, delete, clear and login all act on both keys
 * together.
 */
using System.Threading.Tasks;

using CommunityToolkit.Mvvm.ComponentModel;

using NLog;

using GalmeLia.Api;
using GalmeLia.App.Managers;
using GalmeLia.App.Managers.Secrets;
using GalmeLia.App.Settings;

namespace GalmeLia.App.Windows.ConnectionWindows.ConnectionViews.ExchangeViews;

public sealed partial class BetSxViewModel : StockViewModel
{
    private const string AccountSuffix = "apikey";
    private const string SignerSuffix = "signer";

    public BetSxViewModel(IStockSession session,
                          ISecretStore store,
                          ISettingManager settings,
                          ILogger logger,
                          INotificationShow? view = null)
        : base(session, store, settings, logger, view)
    {
        Load();
        OpenStage();
    }

    public override StockType Stock => StockType.BSX;

    protected override string KeySuffix => SignerSuffix;

    [ObservableProperty]
    private string _accountKey = string.Empty;

    [ObservableProperty]
    private string _signerKey = string.Empty;

    protected override void Load()
    {
        // Setting these properties runs the change hooks below, so a key that comes back empty
        // from the store has its secret deleted again.
        AccountKey = RestoreSecret(AccountSuffix);
        SignerKey = RestoreSecret(SignerSuffix);
    }

    protected override void SaveSecrets()
    {
        PersistSecret(AccountSuffix, AccountKey);
        PersistSecret(SignerSuffix, SignerKey);
    }

    /// <summary>
    /// No checks are made on either key before login.
    /// </summary>
    protected override string? Validate() => null;

    protected override Task<bool> LoginStockAsync() => LoginAsync(AccountKey, SignerKey);

    protected override void ClearCredentials()
    {
        AccountKey = string.Empty;
        SignerKey = string.Empty;
    }

    protected override void DeleteSecrets()
    {
        DeleteSecret(AccountSuffix);
        DeleteSecret(SignerSuffix);
    }

    /// <summary>
    /// Clearing the key, for example through ClearCredentials, deletes its stored secret at once; a
    /// non-empty value is only written when SaveSecrets runs.
    /// </summary>
    partial void OnAccountKeyChanged(string value)
    {
        if (string.IsNullOrEmpty(value))
        {
            DeleteSecret(AccountSuffix);
        }
    }

    partial void OnSignerKeyChanged(string value)
    {
        if (string.IsNullOrEmpty(value))
        {
            DeleteSecret(SignerSuffix);
        }
    }
}
