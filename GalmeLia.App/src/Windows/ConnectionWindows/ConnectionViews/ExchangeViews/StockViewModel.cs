using Avalonia.Controls.Notifications;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using NLog;
using GalmeLia.App.Localization;
using GalmeLia.App.Managers.Sessions;
using GalmeLia.App.Managers.Settings;
using GalmeLia.App.Notifications;
using GalmeLia.App.Secrets;
using GalmeLia.App.Settings;
using GalmeLia.Stock;
using GalmeLia.Stock.Account;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace GalmeLia.App.Windows.ConnectionWindows.ConnectionViews.ExchangeViews;

/// <summary>
/// Behaviour shared by a stock's connect card: storing the key, the eye toggles
/// for wallet and balance, and verifying the key against the stock.
/// </summary>
public abstract partial class StockViewModel : ObservableObject
{
	/// <summary>
	/// Placeholder shown in place of a stored secret, long enough that its length
	/// gives nothing away.
	/// </summary>
	protected const string StoredMask = "••••••••••••••••••••••••";

	private readonly IStockSession _session;
	private readonly ITradingSession _tradingSession;
	private readonly ISecretStore _store;
	private readonly ISettingManager _settings;
	private readonly INotificationShow _view;

	/// <summary>
	/// Logger used by the card.
	/// </summary>
	protected readonly ILogger Logger;

	protected StockViewModel(IStockSession session, ITradingSession tradingSession, ISecretStore store, ISettingManager settings, ILogger logger, INotificationShow view = null)
	{
		_session = session;
		_tradingSession = tradingSession;
		_store = store;
		_settings = settings;
		_view = view;
		Logger = logger;
		// The backing fields are set directly so that the change handlers do not fire here and
		// write the privacy settings straight back while the card is being built.
		_walletHidden = settings.Settings.Privacy.HideWallet;
		session.Closed += OnSessionClosed;
		_balanceHidden = settings.Settings.Privacy.HideBalance;
	}

	/// <summary>
	/// Which cached session this card drives.
	/// </summary>
	public abstract StockType Stock { get; }

	/// <summary>
	/// Slot label for this stock's key; the sessions do not share a slot.
	/// </summary>
	protected abstract string KeySuffix { get; }

	/// <summary>
	/// Stock-specific check of its credentials, null when the card may proceed.
	/// </summary>
	protected abstract string Validate();

	/// <summary>
	/// Logs this stock's session in with its credentials.
	/// </summary>
	protected abstract Task<bool> LoginStockAsync();

	protected IStock Current => _stock;
	private IStock _stock;
	private bool _shown;
	/// <summary>
	/// Stores this stock's credentials on this device.
	/// </summary>
	protected abstract void SaveSecrets();

	/// <summary>
	/// Reads this stock's credentials back into the card's fields, masked where a
	/// value is stored.
	/// </summary>
	protected abstract void Load();

	/// <summary>
	/// Blanks the card's fields without touching what was read.
	/// </summary>
	protected abstract void ClearCredentials();

	/// <summary>
	/// Deletes this stock's slots only, leaving any other exchange's key intact.
	/// </summary>
	protected abstract void DeleteSecrets();

	/// <summary>
	/// Drops the card's session once the stock's session is closed.
	/// </summary>
	protected virtual void OnSessionClosed()
	{
		// With _stock null, the next Login verifies again before it activates anything.
		_stock = null;
	}

	/// <summary>
	/// Whether the key can be remembered: a secure store exists and no key is
	/// stored yet.
	/// </summary>
	public bool CanRemember => _store.IsAvailable && !IsStored;

	/// <summary>
	/// Whether the card's inputs take typing — nothing does while loading or while
	/// holding stored keys.
	/// </summary>
	public bool CanEdit => IsEnabled && !IsStored;

	/// <summary>
	/// Whether the inputs present what is needed to verify.
	/// </summary>
	protected virtual bool CanVerify => Validate() is null;

	/// <summary>
	/// Whether a key's verification has been deferred until more of its inputs are
	/// entered, so a refusal then is expected rather than final.
	/// </summary>
	protected virtual bool AwaitingInput => false;

	/// <summary>
	/// Opens an exchange's card in its stored state, filling the rows with the
	/// mask rather than the keys themselves.
	/// </summary>
	protected virtual void ShowStored() => Load();

	/// <summary>
	/// Picks the card's first state: the stored keys when a key was stored before,
	/// the inputs ready to be typed into otherwise. Stored first so an unreadable
	/// key is caught before the card settles on its blank inputs.
	/// </summary>
	protected void OpenStage()
	{
		// This records only that a slot exists. Whether it can be read is checked just below.
		IsStored = _store.IsAvailable && _store.Exists(Key(KeySuffix));
		Logger.Info($"[SVM][OpenStage] {Stock} connect card opened (store={_store.IsAvailable}, stored={IsStored})");

		// RestoreSecret gives an empty string when the stored value cannot be loaded, even though
		// the slot still exists.
		if (IsStored && RestoreSecret(KeySuffix).Length is 0)
		{
			// A key the platform can no longer decrypt — a changed login, a reset
			// keychain — behind the card with no hint of why it is blank. Forget it
			// so the fields settle on what is actually there.
			Logger.Warn($"[SVM][OpenStage] Stored {Stock} key could not be read; dropping it");
			DeleteSecrets();
			IsStored = false;
			Notify(Loc.T("Connect_KeyUnreadable_Title"), Loc.T("Connect_KeyUnreadable_Body"), NotificationType.Error);
		}

		if (IsStored) ShowStored();
		else Load();
	}

	/// <summary>
	/// Whether Login can run — it always may while nothing is loading, including to
	/// replace a rejected key.
	/// </summary>
	public virtual bool CanLogin => !IsLoading;

	/// <summary>
	/// Verifies the key when nothing is verified yet, then activates this stock's
	/// session and enters trading.
	/// </summary>
	[RelayCommand(CanExecute = nameof(CanLogin))]
	private async Task Login()
	{
		// Verify releases _stock after a successful check, so Verified can be true with _stock
		// null. Login then logs in again rather than activating a session that has been released.
		if (_stock is null || !Verified)
		{
			// A stored key skips Validate, just as OpenAsync skips CanVerify, because the inputs
			// hold the mask and not the key.
			if (!IsStored)
			{
				var fault = Validate();
				if (fault is not null)
				{
					KeyBad = true;
					Notify(Loc.T("Connect_LoginFailed_Title"), fault, NotificationType.Error);
					return;
				}
			}

			// OpenAsync can return without logging in (already loading, or the stored key is
			// unreadable), so the result is checked again below.
			await OpenAsync();
		}

		// A key that will not verify stays on the card rather than leaving it, so
		// the connector window is not closed over a result that was never confirmed.
		if (_stock is null || !Verified)
			return;

		if (!_session.Activate(Stock))
		{
			Logger.Warn($"[SVM][Login] {Stock} was verified but has no session to activate");
			return;
		}

		Logger.Info($"[SVM][Login] {Stock} chosen for the session");
		_tradingSession.Enter();
	}

	/// <summary>
	/// Checks the card's own key against the stock, independent of login, so a key
	/// is known to work before a session is opened.
	/// </summary>
	[RelayCommand] private Task Verify() => VerifyAsync();

	/// <summary>
	/// Runs the card's first verification once it is on screen, so its wallet and
	/// balance are in front of the user. A key that has never been stored is left
	/// to the user, who may not be finished typing it.
	/// </summary>
	public void Shown()
	{
		// The first verification runs only once per card, however many times the card is shown.
		if (_shown) return;
		_shown = true;

		// This is not awaited, so Shown returns while verification runs.
		if (IsStored)
			VerifyAsync();
	}

	/// <summary>
	/// Verifies the stored or typed key against the stock and reports the outcome,
	/// then releases the card's own connection.
	/// </summary>
	protected async Task VerifyAsync()
	{
		await OpenAsync();

		// The check leaves no session held open. A later Login opens its own session through
		// OpenAsync.
		if (_stock is not null)
		{
			_stock = null;
			_session.Release(Stock);
		}
	}

	/// <summary>
	/// Logs this card's exchange in and fills its wallet and balance.
	/// </summary>
	private async Task OpenAsync()
	{
		if (IsLoading)
		{
			Logger.Debug($"[SVM][OpenAsync] {Stock} verify skipped: already running");
			return;
		}

		// Incomplete typed input is skipped silently, without KeyBad, because the user may still
		// be typing.
		if (!IsStored && !CanVerify)
		{
			Logger.Debug($"[SVM][OpenAsync] {Stock} verify skipped: {Validate() ?? "credentials incomplete"}");
			return;
		}

		// A key that is no longer readable cannot be verified — sending the mask or
		// an empty string would only come back marked bad, and make it look as
		// though the key itself had been refused.
		if (IsStored && RestoreSecret(KeySuffix).Length is 0)
		{
			// The fields are cleared after IsStored turns false, so the mask does not stay in
			// inputs that are now open for typing.
			DeleteSecrets();
			IsStored = false;
			ClearCredentials();
			KeyBad = true;
			Notify(Loc.T("Connect_KeyUnreadable_Title"), Loc.T("Connect_KeyUnreadable_Body"), NotificationType.Error);
			return;
		}

		// Results from an earlier attempt, such as Verified, the wallet, or a previous KeyBad, are
		// cleared first so they cannot outlive a failed attempt.
		ResetState();
		Logger.Info($"[SVM][OpenAsync] {Stock} verify started (stored={IsStored})");
		await GuardAsync(async () =>
		{
			if (!await LoginStockAsync())
			{
				// A key that is not complete yet is not a refusal — the endpoint is
				// waiting on more of it — so saying so would disown a key the user
				// may yet finish entering.
				if (AwaitingInput)
				{
					Logger.Info($"[SVM][OpenAsync] {Stock} waits for more input before logging in");
					return;
				}

				KeyBad = true;
				Logger.Warn($"[SVM][OpenAsync] {Stock} refused the key (stored={IsStored})");
				Notify("Key rejected", $"{Stock} did not accept this key.", NotificationType.Error);
				return;
			}

			await FinishAsync();
		});
	}

	/// <summary>
	/// Continues verification once the stock's login finishes, for a stock whose
	/// login opened a connection and returned at once.
	/// </summary>
	protected Task ResumeAsync()
	{
		// This does nothing while another attempt holds the card, so two runs of FinishAsync never
		// overlap. Unlike OpenAsync, it does not reset the earlier results.
		if (IsLoading)
			return Task.CompletedTask;

		Logger.Info($"[SVM][ResumeAsync] {Stock} login resumed");
		return GuardAsync(FinishAsync);
	}

	/// <summary>
	/// Finishes verification once a login attempt has returned: reads the account
	/// back out and presents it.
	/// </summary>
	private async Task FinishAsync()
	{
		// The key counts as accepted once the stock's login has returned true, even if reading the
		// wallet or balance fails after that.
		KeyOk = true;

		// This returns false only when _stock is null, for example when the session closed and
		// OnSessionClosed cleared it after login returned.
		if (!await DescribeAccountAsync())
		{
			KeyBad = true;
			Logger.Warn($"[SVM][FinishAsync] {Stock} accepted the key but closed the session");
			Notify(Loc.T("Connect_LoginFailed_Title"), Loc.T("Connect_SessionClosed_Body"), NotificationType.Error);
			return;
		}

		// A wallet whose balance could not be read is one the stock would not confirm,
		// so it stays unverified rather than presenting a wallet and an empty figure
		// as though the account had been checked.
		if (BalanceBad)
		{
			Logger.Warn($"[SVM][FinishAsync] {Stock} reported no balance for {(WalletText.Length > 0 ? WalletText : "-")}");
			Notify(
				"No balance",
				$"{Stock} did not answer with a balance for this wallet, so the account could not be confirmed. Check the wallet address and try again.",
				NotificationType.Error);
			return;
		}

		// The key is stored only after a full verification, so a refused key or an unconfirmed
		// wallet is never saved. Ticking Remember after verification is handled in
		// OnRememberChanged.
		if (Remember && !IsStored)
		{
			SaveSecrets();
			IsStored = true;
			ShowStored();
			Logger.Info($"[SVM][FinishAsync] {Stock} key stored on this device");
		}

		// Verified is set only here, after every early return. A failed wallet or balance read
		// therefore leaves it as ResetState left it.
		Verified = true;
		Logger.Info($"[SVM][FinishAsync] {Stock} verified: wallet={(WalletText.Length > 0 ? WalletText : "-")} balance={(BalanceText.Length > 0 ? BalanceText : "-")}");
	}

	/// <summary>
	/// Runs a login attempt with the card busy and an explicit answer for each
	/// result: a key that unlocks nothing, and a network that did not answer.
	/// </summary>
	private async Task GuardAsync(Func<Task> work)
	{
		// IsLoading disables LoginCommand and IsEnabled turns off CanEdit. The finally block
		// restores both on every path, including exceptions.
		IsLoading = true;
		IsEnabled = false;

		// An InvalidOperationException is taken as a refusal and its message is shown as it
		// stands. Any other exception is taken as the network not answering and gets generic text.
		// The specific catch must stay above the general one.
		try
		{
			await work();
		}
		catch (InvalidOperationException ex)
		{
			KeyBad = true;
			Logger.Warn(ex, $"[SVM][GuardAsync] {Stock} login refused");
			Notify("Could not log in", ex.Message, NotificationType.Error);
		}
		catch (Exception ex)
		{
			KeyBad = true;
			Logger.Error(ex, $"[SVM][GuardAsync] Login to {Stock} failed");
			Notify(Loc.T("Connect_LoginFailed_Title"), Loc.T("Connect_CheckConnection_Body"), NotificationType.Error);
		}
		finally
		{
			IsLoading = false;
			IsEnabled = true;
		}
	}

	/// <summary>
	/// Shows or hides the stored wallet address, keeping the choice for next time.
	/// </summary>
	[RelayCommand] private void ToggleWallet() => WalletHidden = !WalletHidden;

	/// <summary>
	/// Shows or hides the stored balance, keeping the choice for next time.
	/// </summary>
	[RelayCommand] private void ToggleBalance() => BalanceHidden = !BalanceHidden;

	/// <summary>
	/// Whether the wallet address is masked, kept across runs in the privacy settings.
	/// </summary>
	[ObservableProperty] private bool _walletHidden;

	/// <summary>
	/// Whether the balance is masked, kept across runs for the same reason as
	/// <see cref="WalletHidden"/>.
	/// </summary>
	[ObservableProperty] private bool _balanceHidden;

	/// <summary>
	/// Forgets a remembered API key, clearing the card and deleting it from the
	/// platform's secure store ahead of the next login.
	/// </summary>
	[RelayCommand]
	private void Forget()
	{
		Logger.Info($"[SVM][Forget] {Stock} key forgotten");
		DeleteSecrets();
		IsStored = false;
		// Remember turning false triggers OnRememberChanged, which returns at once for false.
		Remember = false;
		ResetState();
		// This runs after IsStored is false, so the mask is removed from inputs that are now
		// editable.
		ClearCredentials();
	}

	/// <summary>
	/// Clears the choice and results of a verification.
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
	/// Reads the verified stock's account and balance into the card's display.
	/// </summary>
	private async Task<bool> DescribeAccountAsync()
	{
		var stock = _stock;
		// Shorten keeps an address of up to 12 characters whole. A 42-character address becomes
		// its first 6 characters, an ellipsis and its last 4. An empty address stays empty.
		WalletText = Shorten(stock?.Account?.Address ?? string.Empty);
		var kind = stock?.Account?.Kind;
		// A null or empty kind falls back to DefaultKind.
		WalletKind = kind is not null and { Length: > 0 } ? kind : DefaultKind;
		// The wallet fields are set before this return, so with no session the card shows an empty
		// wallet and the default kind.
		if (stock is null) return false;
		WalletOk = WalletText.Length > 0;

		// Only the first balance is shown. An empty list gives null and is handled below.
		var balance = (await stock.GetBalancesAsync()).FirstOrDefault();
		if (balance is not null)
		{
			// An Available of 1234.5 shows as "1234.50" followed by the currency, with no group
			// separator and the current culture's decimal mark.
			BalanceText = $"{balance.Available:0.00} {balance.Currency}";
			BalanceOk = true;
		}
		else
		{
			// An empty reply is taken as the account or wallet not matching up
			// rather than a connection that did not answer at all.
			BalanceText = "—";
			BalanceBad = true;
		}

		return true;
	}

	/// <summary>
	/// Shortens a wallet address for display.
	/// </summary>
	private static string Shorten(string address) =>
		address.Length > 12 ? $"{address[..6]}…{address[^4..]}" : address;

	/// <summary>
	/// Shows a toast for the result of a verification or an error.
	/// </summary>
	protected void Notify(
		string title,
		string message,
		NotificationType type = NotificationType.Error) =>
		_view?.Show(type, title, message);

	/// <summary>
	/// Logs a session in and, on success, keeps it as the live link for this card's
	/// stock. <paramref name="prepare"/> runs on the session before it is handed back.
	/// </summary>
	protected async Task<bool> LoginAsync(string appId, string apiKey, string walletId, Action<IStock> prepare = null)
	{
		// A failed login stores null here, which also drops any session held before.
		_stock = await _session.LoginAsync(Stock, appId, apiKey, walletId, prepare);
		return _stock is not null;
	}

	/// <summary>
	/// Resolves a card's credential: the entered text while inputs are open, or the
	/// stored value looked up by slot when those inputs are masked — so a stored
	/// key is what gets logged in with, never the mask text.
	/// </summary>
	protected string Credential(string suffix, string typed) =>
		IsStored ? RestoreSecret(suffix) : typed.Trim();

	/// <summary>
	/// Saves a card's value, or removes it when blank.
	/// </summary>
	protected void PersistSecret(string suffix, string value)
	{
		if (!_store.IsAvailable) return;
		// A blank or whitespace value deletes the slot. Any other value is stored trimmed.
		if (string.IsNullOrWhiteSpace(value)) _store.Delete(Key(suffix));
		else _store.Save(Key(suffix), value.Trim());
	}

	/// <summary>
	/// Deletes one slot, leaving the rest in place.
	/// </summary>
	protected void DeleteSecret(string suffix)
	{
		if (_store.IsAvailable) _store.Delete(Key(suffix));
	}

	/// <summary>
	/// Whether a slot holds a value.
	/// </summary>
	protected bool HasSecret(string suffix) => _store.IsAvailable && _store.Exists(Key(suffix));

	/// <summary>
	/// Reads one slot back, or an empty string when it holds nothing.
	/// </summary>
	protected string RestoreSecret(string suffix) => HasSecret(suffix) ? _store.Load(Key(suffix)) ?? string.Empty : string.Empty;

	/// <summary>
	/// Example: suffix "Key" under two different stocks gives two distinct slots, so stocks never
	/// overwrite each other's values.
	/// </summary>
	private string Key(string suffix) => $"{Stock}-{suffix}";

	/// <summary>
	/// Wallet kind shown when the account names none.
	/// </summary>
	protected const string DefaultKind = "Deposit wallet";

	/// <summary>
	/// Whether a login attempt is in flight, so the buttons refuse to double up.
	/// </summary>
	[ObservableProperty]
	[NotifyCanExecuteChangedFor(nameof(LoginCommand))]
	private bool _isLoading;

	/// <summary>
	/// Whether the inputs take typing — off while loading.
	/// </summary>
	[ObservableProperty]
	[NotifyPropertyChangedFor(nameof(CanEdit))]
	private bool _isEnabled = true;

	/// <summary>
	/// Whether the entered key should be stored on this device for next time.
	/// </summary>
	[ObservableProperty] private bool _remember;

	/// <summary>
	/// Whether a key is currently stored, which is what swaps the inputs for the
	/// mask and tints its border.
	/// </summary>
	[ObservableProperty]
	[NotifyPropertyChangedFor(nameof(CanEdit), nameof(CanRemember))]
	[NotifyCanExecuteChangedFor(nameof(LoginCommand))]
	private bool _isStored;

	/// <summary>
	/// Whether the last verification against the stock succeeded.
	/// </summary>
	[ObservableProperty]
	[NotifyCanExecuteChangedFor(nameof(LoginCommand))]
	private bool _verified;

	/// <summary>
	/// Shortened display of the account's wallet address.
	/// </summary>
	[ObservableProperty] private string _walletText = string.Empty;

	/// <summary>
	/// Wallet kind shown beside the wallet address.
	/// </summary>
	[ObservableProperty] private string _walletKind = DefaultKind;

	/// <summary>
	/// Display of the account's balance.
	/// </summary>
	[ObservableProperty] private string _balanceText = string.Empty;

	/// <summary>
	/// Whether the API key was accepted.
	/// </summary>
	[ObservableProperty] private bool _keyOk;

	/// <summary>
	/// Whether the API key was rejected, which tints the key border.
	/// </summary>
	[ObservableProperty] private bool _keyBad;

	/// <summary>
	/// Whether a wallet was found.
	/// </summary>
	[ObservableProperty] private bool _walletOk;

	/// <summary>
	/// Whether a balance was read from the account.
	/// </summary>
	[ObservableProperty] private bool _balanceOk;

	/// <summary>
	/// Whether the account balance read back empty, which tints the balance border
	/// the way the key's does.
	/// </summary>
	[ObservableProperty] private bool _balanceBad;

	partial void OnRememberChanged(bool value)
	{
		Logger.Info($"[SVM][OnRememberChanged] {Stock} remember set to {value}");
		// The key is saved here only when verification has already passed. A tick made earlier is
		// acted on in FinishAsync.
		if (!value || !Verified || IsStored) return;

		SaveSecrets();
		IsStored = true;
		ShowStored();
		Logger.Info($"[SVM][OnRememberChanged] {Stock} key stored on this device");
	}

	partial void OnWalletHiddenChanged(bool value)
	{
		// The choice is written on every toggle. Only the constructor bypasses this by assigning
		// the field.
		_settings.Settings.Privacy.HideWallet = value;
		_settings.Save(AppSettingType.Privacy);
	}

	partial void OnBalanceHiddenChanged(bool value)
	{
		_settings.Settings.Privacy.HideBalance = value;
		_settings.Save(AppSettingType.Privacy);
	}
}
