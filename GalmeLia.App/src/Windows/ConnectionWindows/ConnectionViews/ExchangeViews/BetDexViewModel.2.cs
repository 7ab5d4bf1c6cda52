/*
 * Backs the BetDEX connection form, where three observable fields feed validation, secret storage
 * and login through overrides of the shared base view model. When credentials were stored earlier,
 * verification starts from the constructor. Otherwise, editing any field resets the verification
 * state. Each secret is keyed by a suffix, and the API key's suffix also serves as the
 * stored-state key.
 */
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using NLog;
using GalmeLia.Api;
using GalmeLia.App.Managers;
using GalmeLia.App.Managers.Secrets;
using GalmeLia.App.Settings;

namespace GalmeLia.App.Windows.ConnectionWindows.ConnectionViews.ExchangeViews
{
    /// <summary>
    /// Connection form for BetDEX — three fields: the application ID, the
    /// API key, and the wallet ID. Login stores all three and connects.
    /// </summary>
    public sealed partial class BetDexViewModel : StockViewModel
    {
        /// <summary>
        /// Each field uses the same suffix to save its secret, delete it and build its login
        /// credential.
        /// </summary>
        private const string AppIdSuffix = "appid";
        private const string WalletSuffix = "wallet";
        private const string SignerSuffix = "signer";

        public BetDexViewModel(IStockSession session, ISecretStore store,
            ISettingManager settings, ILogger logger, INotificationShow view = null)
            : base(session, store, settings, logger, view)
        {
            OpenStage();
            // Verification starts only when secrets were saved earlier; a fresh form waits for
            // input.
            if (IsStored)
            {
                VerifyAsync();
            }
        }

        public override StockType Stock => StockType.BetDex;

        /// <summary>
        /// The key suffix for the stored-state flag.
        /// </summary>
        protected override string KeySuffix => SignerSuffix;

        [ObservableProperty]
        private string _appId = string.Empty;

        [ObservableProperty]
        private string _apiKey = string.Empty;

        [ObservableProperty]
        private string _walletId = string.Empty;

        /// <summary>
        /// Login is enabled when the form is verified, stored or verifiable, but never while a load
        /// is running.
        /// </summary>
        public override bool CanLogin => !IsLoading && (Verified || IsStored || CanVerify);

        partial void OnAppIdChanged(string value) => OnTyped();

        partial void OnApiKeyChanged(string value) => OnTyped();

        partial void OnWalletIdChanged(string value) => OnTyped();

        /// <summary>
        /// Stored state survives edits, and the command is re-queried on every change so the button
        /// follows CanLogin.
        /// </summary>
        private void OnTyped()
        {
            if (!IsStored)
            {
                ResetState();
            }
            LoginCommand.NotifyCanExecuteChanged();
        }

        protected override void Load()
        {
            AppId = string.Empty;
            WalletId = string.Empty;
            ApiKey = string.Empty;
        }

        protected override void ShowStored()
        {
            // A mask replaces the real values so stored secrets are not echoed into the form.
            AppId = StoredMask;
            WalletId = StoredMask;
            ApiKey = StoredMask;
        }

        protected override void SaveSecrets()
        {
            PersistSecret(AppIdSuffix, AppId);
            PersistSecret(WalletSuffix, WalletId);
            PersistSecret(SignerSuffix, ApiKey);
        }

        protected override string? Validate()
        {
            // Whitespace-only input counts as missing, and a null result means the form is valid.
            if (!string.IsNullOrWhiteSpace(AppId) && !string.IsNullOrWhiteSpace(ApiKey)
                && !string.IsNullOrWhiteSpace(WalletId))
            {
                return null;
            }
            return "BetDEX needs app ID, API key and wallet ID.";
        }

        /// <summary>
        /// Arguments go in the order app ID, API key, wallet ID, and the API key uses the signer
        /// suffix as in SaveSecrets.
        /// </summary>
        protected override Task<bool> LoginStockAsync()
            => LoginAsync(Credential(AppIdSuffix, AppId), Credential(SignerSuffix, ApiKey),
                Credential(WalletSuffix, WalletId), null);

        protected override void ClearCredentials()
        {
            AppId = string.Empty;
            ApiKey = string.Empty;
            WalletId = string.Empty;
        }

        protected override void DeleteSecrets()
        {
            DeleteSecret(AppIdSuffix);
            DeleteSecret(WalletSuffix);
            DeleteSecret(SignerSuffix);
        }
    }
}
