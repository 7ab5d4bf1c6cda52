using System;
using System.CodeDom.Compiler;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Avalonia.Controls.Notifications;
using CommunityToolkit.Mvvm.ComponentModel;
using NLog;
using Polymarket.Stock;
using GalmeLia.App.Localization;
using GalmeLia.App.Managers.Sessions;
using GalmeLia.App.Managers.Settings;
using GalmeLia.App.Notifications;
using GalmeLia.App.Secrets;
using GalmeLia.Stock;

namespace GalmeLia.App.Windows.ConnectionWindows.ConnectionViews.ExchangeViews;

/// <summary>
/// Polymarket connection: connects with an EVM private key and an optional Polymarket
/// Builder relayer key. Inherits the shared card-connect behaviour from StockViewModel
/// and adds only what is specific to this exchange: the signer key field and the key suffixes.
/// </summary>
public sealed partial class PolymarketViewModel : StockViewModel
{
	/// <summary>Key suffix under which the signer (private) key is stored.</summary>
	private const string SignerSuffix = "polymarket";

	/// <summary>Key suffix under which the optional Polymarket Builder relayer key is stored.</summary>
	private const string RelayerSuffix = "RelayerKey";

	private CancellationTokenSource? _typing;

	[ObservableProperty]
	private string _signerKey = string.Empty;

	public PolymarketViewModel(IStockSession session, ITradingSession tradingSession, ISecretStore store,
		ISettingManager settings, ILogger logger, INotificationShow? view = null)
		: base(session, tradingSession, store, settings, logger, view) => OpenStage();

	public override StockType Stock => StockType.Polymarket;

	/// <summary>
	/// The signer key is stored under the "polymarket" suffix. The relayer key is a separate
	/// secret under <see cref="RelayerSuffix"/>, restored at login.
	/// </summary>
	protected override string KeySuffix => SignerSuffix;

	/// <summary>
	/// One delayed bad-format notification after a pause in typing. A new keystroke cancels
	/// the pending check.
	/// </summary>
	private async Task ComplainAsync(CancellationToken ct)
	{
		// A keystroke within 700 ms cancels this wait, and the method returns without notifying.
		try { await Task.Delay(700, ct); }
		catch (OperationCanceledException) { return; }
		if (Validate() is { } problem)
		{
			// The field is marked bad only after the pause, not while the user is still typing.
			KeyBad = true;
			Notify("Not a private key", problem, NotificationType.Error);
		}
	}

	/// <summary>
	/// Reacts to typing in the key field: resets the shared state, verifies when possible,
	/// otherwise schedules a delayed complaint about a malformed key.
	/// </summary>
	partial void OnSignerKeyChanged(string value)
	{
		// While IsStored holds, this handler does nothing, so the field is neither reset nor
		// verified nor checked for format.
		if (IsStored)
			return;
		ResetState();
		// Cancel the pending complaint, so only the check from the latest keystroke can still
		// notify.
		_typing?.Cancel();
		if (value.Trim().Length == 0)
			return;
		if (CanVerify)
		{
			VerifyAsync();
			return;
		}
		// A well-formed key that cannot be verified yet draws no complaint.
		if (Validate() is null)
			return;
		_typing = new CancellationTokenSource();
		ComplainAsync(_typing.Token);
	}

	protected override void Load() => SignerKey = string.Empty;

	/// <summary>The stored signer key is shown as the fixed placeholder, never the secret.</summary>
	protected override void ShowStored() => SignerKey = StoredMask;

	/// <summary>Field → stored keys. Called by the shared Save.</summary>
	protected override void SaveSecrets() => PersistSecret(SignerSuffix, SignerKey);

	/// <summary>Clears the Polymarket key field.</summary>
	protected override void ClearCredentials() => SignerKey = string.Empty;

	/// <summary>Removes this exchange's stored signer key.</summary>
	protected override void DeleteSecrets() => DeleteSecret(SignerSuffix);

	/// <summary>
	/// Polymarket's private key must be a 32-byte secp256k1 key — 64 hex characters, with or
	/// without the 0x prefix. The relayer key is optional and not validated.
	/// </summary>
	protected override string? Validate()
	{
		// Surrounding whitespace from a paste does not count towards the length.
		var key = SignerKey.Trim();
		if (key.Length == 0)
			return Loc.T("Connect_PasteKey");
		// The prefix match ignores case, so "0X" is stripped as well; a prefixed key is 66
		// characters before this step.
		if (key.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
			key = key[2..];
		// 64 hex digits make 32 bytes; Uri.IsHexDigit accepts upper and lower case.
		return key.Length == 64 && key.All(Uri.IsHexDigit)
			? null
			: Loc.T("Connect_KeyLength");
	}

	/// <summary>
	/// Logs in with the signer key credential and empty address fields, handing the stock
	/// its relayer key before verification.
	/// </summary>
	protected override Task<bool> LoginStockAsync()
		=> LoginAsync(string.Empty, Credential(SignerSuffix, SignerKey), string.Empty, SetRelayerKey);

	/// <summary>
	/// Fills the optional Polymarket Builder relayer key the stock reads from its stored value.
	/// </summary>
	private void SetRelayerKey(IStock stock)
	{
		// Only a PolymarketStock is given the relayer key; any other stock is left unchanged.
		if (stock is PolymarketStock polymarket)
			polymarket.SetRelayerKey(RestoreSecret(RelayerSuffix));
	}
}
