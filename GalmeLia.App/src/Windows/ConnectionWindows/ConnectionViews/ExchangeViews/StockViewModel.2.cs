using Avalonia.Controls.Notifications;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using NLog;
using GalmeLia.Api;
using GalmeLia.App.Localization;
using GalmeLia.App.Managers;
using GalmeLia.App.Managers.Secrets;
using GalmeLia.App.Settings;
using GalmeLia.Stock;
using GalmeLia.Stock.Account;

namespace GalmeLia.App.Windows.ConnectionWindows.ConnectionViews.ExchangeViews;

public abstract partial class StockViewModel : ObservableObject
{
    protected const string StoredMask = "••••••••••••••••••••••••";

    protected const string DefaultKind = "Deposit wallet";

    private readonly IStockSession _session;
    private readonly ISecretStore _store;
    private readonly ISettingManager _settings;
    /// <summary>Where toasts are shown - the login view's own container, so they
    /// appear on the login form rather than on the main window.</summary>
    private readonly INotificationShow? _view;
    private IStock? _stock;

    protected readonly ILogger Logger;

    [ObservableProperty, NotifyCanExecuteChangedFor(nameof(LoginCommand))]
    private bool _isLoading;

    [ObservableProperty]
    private bool _remember;

    /// <summary>A verified key is kept only on this machine, sealed with the OS key,
    /// and never written out in the clear.</summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(CanEdit))]
    [NotifyPropertyChangedFor(nameof(CanRemember))]
    [NotifyCanExecuteChangedFor(nameof(LoginCommand))]
    private bool _isStored;

    [ObservableProperty]
    [NotifyCanExecuteChangedFor(nameof(LoginCommand))]
    private bool _verified;

    [ObservableProperty]
    private bool _keyOk;

    [ObservableProperty]
    private bool _keyBad;

    [ObservableProperty]
    private bool _walletOk;

    [ObservableProperty]
    private bool _balanceOk;

    [ObservableProperty]
    private bool _balanceBad;

    [ObservableProperty]
    private bool _walletHidden;

    [ObservableProperty]
    private bool _balanceHidden;

    public abstract StockType Stock { get; }

    /// <summary>The suffix of the secret that marks this stock's key as stored.</summary>
    protected abstract string KeySuffix { get; }

    /// <returns>Why the typed credentials are not usable yet, or null when they are.</returns>
    protected abstract string? Validate();

    /// <summary>Logs in to the exchange with this stock's credentials.</summary>
    protected abstract Task<bool> LoginStockAsync();

    /// <summary>The client this card logged in, if any.</summary>
    protected IStock? Current => _stock;

    /// <summary>The connect form's fields are locked while a verification is running.</summary>
    [ObservableProperty, NotifyPropertyChangedFor(nameof(CanEdit))]
    private bool _isEnabled = true;

    [ObservableProperty]
    private string _walletText = string.Empty;

    [ObservableProperty]
    private string _walletKind = DefaultKind;

    [ObservableProperty]
    private string _balanceText = string.Empty;

    /// <summary>
    /// A key is stored when this stock's entry exists in the secret store. A stored
    /// key that cannot be read back is dropped; the stock's fields are then filled
    /// from the stored values or loaded afresh.
    /// </summary>
    protected void OpenStage()
    {
        IsStored = _store.IsAvailable && _store.Exists(Key(KeySuffix));

        Logger.Info("{0} connect card opened (store={1}, stored={2})",
            Stock, _store.IsAvailable, IsStored);

        // Existing is not enough: a record that loads back empty counts as unreadable and is
        // dropped before ShowStored could fill the fields from it.
        if (IsStored && RestoreSecret(KeySuffix)
            .Length == 0)
        {
            Logger.Warn("Stored {0} key could not be read; dropping it", Stock);
            DeleteSecrets();
            IsStored = false;
            Notify(Loc.T("Connect_KeyUnreadable_Title"),
                Loc.T("Connect_KeyUnreadable_Body"),
                NotificationType.Error);
        }

        if (IsStored)
        {
            ShowStored();
            // The default ShowStored already calls Load, so returning here keeps Load from running
            // twice.
            return;
        }

        Load();
    }

    /// <summary>Verification is required before the card can be taken any further.</summary>
    public virtual bool CanLogin => !IsLoading && Verified;

    protected StockViewModel(IStockSession session,
        ISecretStore store,
        ISettingManager settings,
        ILogger logger,
        INotificationShow? view = null)
    {
        _session = session;
        _store = store;
        _settings = settings;
        _view = view;
        Logger = logger;

        // The backing fields are set directly so OnWalletHiddenChanged and OnBalanceHiddenChanged
        // do not fire and save the settings back during construction.
        _walletHidden = settings.Settings.HideWallet;

        // A stock going inactive behind the card's back - the selection form closing
        // and losing its view - must leave the card ready to re-verify rather than
        // holding a session this card no longer owns.
        session.Closed += OnSessionClosed;

        _balanceHidden = settings.Settings.HideBalance;
    }

    /// <summary>
    /// The session closed: drop the client this card owns and reset the verification
    /// state, so the card has to be verified again. Stored credentials are kept.
    /// </summary>
    protected virtual void OnSessionClosed()
    {
        _stock = null;
        ResetState();
        Logger.Info("{0} connect card reset after the session closed", Stock);
    }

    [RelayCommand]
    private void ToggleWallet() => WalletHidden = !WalletHidden;

    [RelayCommand]
    private void ToggleBalance() => BalanceHidden = !BalanceHidden;

    /// <summary>"Remember" is offered only when this device can actually store the key.</summary>
    public bool CanRemember => _store.IsAvailable && !IsStored;

    /// <summary>The fields can be edited while no verification runs and no key is stored.</summary>
    public bool CanEdit => IsEnabled && !IsStored;

    /// <summary>
    /// What criteria must be met before VerifyCommand actually performs a login attempt.
    /// </summary>
    /// <remarks>
    /// The typed credentials must pass <see cref="Validate"/>.
    /// </remarks>
    protected virtual bool CanVerify => Validate()
                                        == null;

    /// <summary>
    /// Identifies whether we are awaiting credentials.
    /// </summary>
    /// <remarks>
    /// This would be stock-specific, thereby why this default returns `false` for an empty
    /// implementation.
    /// </remarks>
    protected virtual bool AwaitingInput => false;

    /// <summary>Populate the stock-specific fields from the credentials just stored.</summary>
    protected virtual void ShowStored() => Load();

    /// <summary>Verifies the card first when needed, then activates this stock for the
    /// session and opens the main window.</summary>
    [RelayCommand(CanExecute = nameof(CanLogin))]
    private async Task Login()
    {
        if (!Verified)
        {
            await VerifyAsync();
            // The verify run can end without Verified: awaiting input, rejected key, no balance,
            // or an exception.
            if (!Verified)
            {
                return;
            }
        }

        // A failed activation leaves the card open and does not start the main window.
        if (!_session.Activate(Stock))
        {
            Logger.Warn("{0} was verified but has no session to activate", Stock);
            return;
        }

        Logger.Info("{0} chosen for the session", Stock);
        App.StartMainWindow();
    }

    /// <summary>Verifies the typed credentials against the exchange.</summary>
    [RelayCommand]
    private Task Verify() => VerifyAsync();

    protected async Task VerifyAsync()
    {
        // Re-entry guard: CanLogin holds while Verified is true, so the Connect button
        // cannot run Verify twice. The direct [RelayCommand] path here could, and
        // each run built and stored another client.
        if (IsLoading)
        {
            Logger.Debug("{0} verify skipped: already running", Stock);
            return;
        }

        // A stored key skips Validate because the typed fields are not the credential then;
        // Credential reads the stored secret instead.
        if (!IsStored && !CanVerify)
        {
            Logger.Debug("{0} verify skipped: {1}", Stock,
                Validate() ?? "credentials incomplete");
            return;
        }

        // The secret could not be read back (profile changed, keychain access revoked,
        // DPAPI re-keyed). Connecting with the mask string as the credential would
        // only fail later with a misleading error - drop the stale record and ask the
        // user to re-enter the key instead.
        if (IsStored && RestoreSecret(KeySuffix)
            .Length == 0)
        {
            DeleteSecrets();
            IsStored = false;
            // Clears the typed values so the card is left with empty fields for the key to be
            // entered again.
            ClearCredentials();
            KeyBad = true;
            Notify(Loc.T("Connect_KeyUnreadable_Title"),
                Loc.T("Connect_KeyUnreadable_Body"),
                NotificationType.Error);
            return;
        }

        // Clears the flags from any earlier run and drops Verified, which disables Login while
        // this attempt runs.
        ResetState();
        Logger.Info("{0} verify started (stored={1})", Stock, IsStored);

        await GuardAsync(async () =>
        {
            var opened = await LoginStockAsync();
            if (!opened)
            {
                // Polymarket waits here for the user to grant a signature or approve
                // collateral // that is not a rejected key, so leave the key unflagged
                // and let the stock keep watching for the wallet state to change.
                if (AwaitingInput)
                {
                    Logger.Info("{0} waits for more input before logging in",
                        Stock);
                    return;
                }

                // Flagged only after the AwaitingInput check, so a login paused for input never
                // marks the key as rejected.
                KeyBad = true;
                Logger.Warn("{0} refused the key (stored={1})",
                    Stock, IsStored);
                Notify("Key rejected",
                    $"{Stock} did not accept this key.",
                    NotificationType.Error);
                return;
            }

            await FinishAsync();
        });
    }

    /// <summary>
    /// Carries a login the stock left waiting once the missing input has arrived // for
    /// Polymarket that is the wallet state having become tradable. Does nothing while a
    /// verification is already running.
    /// </summary>
    protected Task ResumeAsync()
    {
        if (IsLoading)
        {
            return Task.CompletedTask;
        }

        Logger.Info("{0} login resumed", Stock);
        // Skips LoginStockAsync and reuses the client kept by the earlier login that was left
        // waiting.
        return GuardAsync(FinishAsync);
    }

    private async Task FinishAsync()
    {
        KeyOk = true;

        // This fails only when no client is held, for example when the session closed between
        // login and here.
        var described = await DescribeAccountAsync();
        if (!described)
        {
            KeyBad = true;
            Logger.Warn("{0} accepted the key but closed the session",
                Stock);
            Notify(Loc.T("Connect_LoginFailed_Title"),
                Loc.T("Connect_SessionClosed_Body"),
                NotificationType.Error);
            return;
        }

        // A key the exchange accepts but which reports no balance cannot be confirmed.
        if (BalanceBad)
        {
            Logger.Warn("{0} reported no balance for {1}",
                Stock, WalletText.Length > 0 ? WalletText : "-");
            Notify("No balance",
                $"{Stock} did not answer with a balance for this wallet, so the "
                + "account could not be confirmed. Check the wallet address and try again.",
                NotificationType.Error);
            return;
        }

        // Storing happens only after the key, wallet and balance are all confirmed. ShowStored
        // then refills the fields from what was saved.
        if (Remember && !IsStored)
        {
            SaveSecrets();
            IsStored = true;
            ShowStored();
            Logger.Info("{0} key stored on this device", Stock);
        }

        // Set last, so LoginCommand becomes executable only after the account and any storing are
        // done.
        Verified = true;
        Logger.Info("{0} verified: wallet={1} balance={2}",
            Stock, WalletText.Length > 0 ? WalletText : "-",
            BalanceText.Length > 0 ? BalanceText : "-");
    }

    /// <summary>Runs a login attempt and reports any failure, whatever shape it takes.</summary>
    private async Task GuardAsync(Func<Task> work)
    {
        // IsLoading disables LoginCommand and IsEnabled locks the fields through CanEdit; the
        // finally block restores both even when the work throws.
        IsLoading = true;
        IsEnabled = false;

        try
        {
            await work();
        }
        catch (InvalidOperationException ex)
        {
            KeyBad = true;
            Logger.Warn(ex, "{0} login refused", Stock);
            Notify("Could not log in", ex.Message,
                NotificationType.Error);
        }
        catch (Exception ex)
        {
            KeyBad = true;
            Logger.Error(ex, "Login to {Stock} failed", Stock);

            var title = Loc.T("Connect_LoginFailed_Title");
            Notify(title, Loc.T("Connect_CheckConnection_Body"),
                NotificationType.Error);
        }
        finally
        {
            IsLoading = false;
            IsEnabled = true;
        }
    }

    [RelayCommand]
    private void Forget()
    {
        Logger.Info("{0} key forgotten", Stock);

        DeleteSecrets();
        IsStored = false;
        // With IsStored already false and the value false, OnRememberChanged returns early and
        // saves nothing.
        Remember = false;

        ResetState();
        ClearCredentials();
    }

    /// <summary>
    /// IsStored and the credentials are left alone; only the verification result and the account
    /// display are cleared.
    /// </summary>
    protected void ResetState()
    {
        Verified = false;
        WalletText = string.Empty;
        WalletKind = DefaultKind;
        BalanceText = string.Empty;
        KeyOk = false;
        KeyBad = false;
        WalletOk = false;
        BalanceOk = false;
        BalanceBad = false;
    }

    /// <summary>
    /// Reads the wallet and its balance from the client this card logged in.
    /// </summary>
    private async Task<bool> DescribeAccountAsync()
    {
        // Read once, so the null check and the balance call use the same client even if the
        // session closes and clears _stock during an await.
        var stock = _stock;

        WalletText = Shorten(stock?.Account?.Address ?? string.Empty);
        WalletKind = stock?.Account?.Kind is { Length: > 0 } kind
            ? kind
            : DefaultKind;

        if (stock == null)
        {
            return false;
        }

        WalletOk = WalletText.Length > 0;

        // Only the first balance row is shown. An empty list gives null and marks the balance as
        // bad.
        var balance = (await stock.GetBalancesAsync())
            .FirstOrDefault();

        if (balance != null)
        {
            // Two decimals are always shown, so an Available of 12.5 reads "12.50" followed by the
            // currency.
            BalanceText = $"{balance.Available:0.00} {balance.Currency}";
            BalanceOk = true;
        }
        else
        {
            // An authenticated account should always report a balance row; none at all
            // means the account cannot be confirmed.
            BalanceText = "—";
            BalanceBad = true;
        }

        return true;
    }

    /// <summary>
    /// Addresses longer than 12 characters keep the first 6 and last 4. For example, an
    /// 18-character address "0x1234567890abcdef" becomes "0x1234…cdef". Shorter ones are shown
    /// whole.
    /// </summary>
    private static string Shorten(string address)
        => address.Length > 12
            ? address[..6] + "…" + address[^4..]
            : address;

    /// <summary>Presents a toast on the connect card's own view.</summary>
    protected void Notify(string title, string message,
        NotificationType type = NotificationType.Error)
        => _view?.Show(type,
            title,
            message);

    /// <summary>
    /// Logs this stock in through the session and keeps the client for reading the account.
    /// </summary>
    protected async Task<bool> LoginAsync(string appId,
        string apiKey,
        string walletId,
        Action<IStock>? prepare = null)
    {
        // _stock is replaced even when the session returns null, so a failed login also drops any
        // earlier client.
        _stock = await _session.LoginAsync(Stock, appId, apiKey, walletId, prepare);
        return _stock != null;
    }

    /// <returns>The typed credential, or the kept one when this stock's key is already stored.</returns>
    protected string Credential(string suffix,
        string typed)
        => IsStored
            ? RestoreSecret(suffix)
            : typed.Trim();

    /// <summary>
    /// Saves a secret under this stock's key; a blank value removes it.
    /// </summary>
    protected void PersistSecret(string suffix,
        string value)
    {
        if (!_store.IsAvailable)
        {
            return;
        }

        // A blank value is deleted rather than saved, because an empty stored value would later
        // read as an unreadable key.
        if (string.IsNullOrWhiteSpace(value))
        {
            _store.Delete(Key(suffix));
            return;
        }

        // The value is trimmed here as well as in Credential, so the stored form and the typed
        // form match.
        _store.Save(Key(suffix),
            value.Trim());
    }

    protected void DeleteSecret(string suffix)
    {
        if (_store.IsAvailable)
        {
            _store.Delete(Key(suffix));
        }
    }

    protected bool HasSecret(string suffix)
        => _store.IsAvailable && _store.Exists(Key(suffix));

    /// <summary>
    /// Reads a stored secret back, or an empty string when there is none.
    /// </summary>
    protected string RestoreSecret(string suffix)
    {
        // An unavailable store or a missing entry both give the empty string, which callers treat
        // as "no usable key".
        if (!HasSecret(suffix))
        {
            return string.Empty;
        }

        return _store.Load(Key(suffix)) ?? string.Empty;
    }

    /// <summary>
    /// The stock name prefixes every entry, giving "{Stock}-{suffix}", so cards for different
    /// stocks never share a secret.
    /// </summary>
    private string Key(string suffix) => $"{Stock}-{suffix}";

    /// <summary>
    /// Saves the key at once when Remember is switched on for a card that is already
    /// verified and has no stored key yet.
    /// </summary>
    partial void OnRememberChanged(bool value)
    {
        Logger.Info("{0} remember set to {1}", Stock, value);

        // Turning Remember off does not delete a stored key; only Forget does that.
        if (!value || !Verified || IsStored)
        {
            return;
        }

        SaveSecrets();
        IsStored = true;
        ShowStored();
        Logger.Info("{0} key stored on this device", Stock);
    }

    partial void OnWalletHiddenChanged(bool value)
    {
        // Each toggle writes the settings at once, so the choice applies to later cards and
        // sessions.
        _settings.Settings.HideWallet = value;
        _settings.Save();
    }

    partial void OnBalanceHiddenChanged(bool value)
    {
        _settings.Settings.HideBalance = value;
        _settings.Save();
    }

    /// <summary>Persists every credential of this stock through the secret store.</summary>
    protected abstract void SaveSecrets();

    /// <summary>Populates the credential fields from whatever the secret store holds.</summary>
    protected abstract void Load();

    /// <summary>Clears the in-memory working values without touching the secret store.</summary>
    protected abstract void ClearCredentials();

    /// <summary>Removes every secret this stock has persisted.</summary>
    protected abstract void DeleteSecrets();
}
