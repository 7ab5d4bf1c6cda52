namespace GalmeLia.App.Windows.ConnectionWindows.ConnectionViews.ExchangeViews;

using Avalonia.Controls.Notifications;
using BetSx.Stock;
using BetSx.Stock.Account;
using CommunityToolkit.Mvvm.ComponentModel;
using NLog;
using GalmeLia.App.Localization;
using GalmeLia.App.Managers.Sessions;
using GalmeLia.App.Managers.Settings;
using GalmeLia.App.Notifications;
using GalmeLia.App.Secrets;
using GalmeLia.Stock;
using System;
using System.ComponentModel;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

/// <summary>
/// The SX Bet account — the API key the API leg signs in with, and the private key the
/// signing leg orders with. Both must be verified before placing bets is allowed.
/// </summary>
public sealed partial class BetSxViewModel : StockViewModel
{
    private const string ApiKeySuffix = "apikey";
    private const string SignerSuffix = "signer";
    private static readonly TimeSpan TypingPause = TimeSpan.FromMilliseconds(700);

    private CancellationTokenSource? _typing;
    private bool _awaitingPrivateKey;

    [ObservableProperty]
    private string _apiKey = string.Empty;

    [ObservableProperty]
    [NotifyCanExecuteChangedFor(nameof(LoginCommand))]
    private bool _apiKeyOk;

    [ObservableProperty]
    private bool _apiKeyBad;

    [ObservableProperty]
    private string _privateKey = string.Empty;

    [ObservableProperty]
    [NotifyCanExecuteChangedFor(nameof(LoginCommand))]
    private bool _privateKeyOk;

    [ObservableProperty]
    private bool _privateKeyBad;

    /// <summary>The SX Bet exchange.</summary>
    public override StockType Stock => StockType.BetSx;

    /// <summary>All of SX's secrets live under the API-key prefix, the signer as its companion.</summary>
    protected override string KeySuffix => ApiKeySuffix;

    /// <summary>Ready when the API key and the private key have both been accepted.</summary>
    public override bool CanLogin => !IsLoading && Verified && ApiKeyOk && PrivateKeyOk;

    /// <summary>The half-finished state — SX says yes to the key, so the private key comes next.</summary>
    protected override bool AwaitingInput => _awaitingPrivateKey;

    /// <summary>Enabled once there is an API key to check and the private key, if typed, is 32 bytes of hex.</summary>
    protected override bool CanVerify
    {
        get
        {
            // The API key is required. The private key may be blank, but if it is typed it must be
            // well formed.
            if (ApiKey.Trim().Length == 0)
            {
                return false;
            }

            return PrivateKey.Trim().Length == 0 || IsWellFormed(PrivateKey);
        }
    }

    public BetSxViewModel(
        IStockSession session,
        ITradingSession tradingSession,
        ISecretStore store,
        ISettingManager settings,
        ILogger logger,
        INotificationShow? view = null)
        : base(session, tradingSession, store, settings, logger, view)
    {
        PropertyChanged += OnStateChanged;
        OpenStage();
    }

    private void OnStateChanged(object? sender, PropertyChangedEventArgs e)
    {
        // Only a change to true sets both marks. Verified turning false leaves them as they are.
        if (e.PropertyName != nameof(Verified) || !Verified)
        {
            return;
        }

        ApiKeyOk = true;
        PrivateKeyOk = true;
    }

    partial void OnApiKeyChanged(string value) => OnTyped();

    partial void OnPrivateKeyChanged(string value) => OnTyped();

    private void OnTyped()
    {
        // While stored masks fill the boxes, edits neither reset the marks nor schedule a check.
        // This includes the masks that ShowStored writes.
        if (IsStored)
        {
            return;
        }

        ResetState();
        ClearMarks();
        // Each keystroke cancels the previous pending check, so only the last one to survive the
        // 700 ms pause goes on to verify.
        _typing?.Cancel();

        if (ApiKey.Trim().Length == 0 && PrivateKey.Trim().Length == 0)
        {
            return;
        }

        var cts = new CancellationTokenSource();
        _typing = cts;
        // The check is not awaited. Anything it throws after the delay is not observed here.
        _ = CheckWhenIdleAsync(cts.Token);
    }

    /// <summary>
    /// Waits out a short pause and then, if typing has stopped, checks what has been typed.
    /// </summary>
    private async Task CheckWhenIdleAsync(CancellationToken ct)
    {
        try
        {
            await Task.Delay(TypingPause, ct);
        }
        catch (OperationCanceledException)
        {
            return;
        }

        // A blank private key skips the format check. CanVerify still lets the API key be verified
        // alone, which can lead to the ApiKeyAccepted stage.
        if (PrivateKey.Trim().Length > 0)
        {
            if (!IsWellFormed(PrivateKey))
            {
                PrivateKeyBad = true;
                // A malformed key is reported and no verification is attempted.
                Notify(Loc.T("Connect_LoginFailed_Title"), Loc.T("Connect_KeyLength"), NotificationType.Error);
                return;
            }

            PrivateKeyOk = true;
        }

        if (CanVerify)
        {
            await VerifyAsync();
        }
    }

    private void ClearMarks()
    {
        ApiKeyOk = false;
        ApiKeyBad = false;
        PrivateKeyOk = false;
        PrivateKeyBad = false;
    }

    /// <summary>Blank boxes for somebody who has never signed in.</summary>
    protected override void Load()
    {
        ApiKey = string.Empty;
        PrivateKey = string.Empty;
    }

    /// <summary>
    /// Shows a mask in each box. A stored API key with no private key beside it cannot reach
    /// placing bets, so it is silently dropped and the window opens blank.
    /// </summary>
    protected override void ShowStored()
    {
        // An API key stored without its private key can never reach placing bets, so both secrets
        // are deleted and the boxes open blank rather than showing a half pair.
        if (!HasSecret(SignerSuffix))
        {
            Logger.Info("[SXV][ShowStored] stored API key has no private key beside it; dropping it");
            DeleteSecrets();
            IsStored = false;
            Load();
            return;
        }

        ApiKey = StoredMask;
        PrivateKey = StoredMask;
    }

    /// <summary>Writes the API key and the private key.</summary>
    protected override void SaveSecrets()
    {
        PersistSecret(ApiKeySuffix, ApiKey);
        PersistSecret(SignerSuffix, PrivateKey);
    }

    /// <summary>A type-level check — paste an API key and a private key before asking.</summary>
    protected override string? Validate()
    {
        if (ApiKey.Trim().Length == 0)
        {
            return Loc.T("Connect_PasteApiKey");
        }

        if (PrivateKey.Trim().Length == 0)
        {
            return Loc.T("Connect_PasteKey");
        }

        if (!IsWellFormed(PrivateKey))
        {
            return Loc.T("Connect_KeyLength");
        }

        return null;
    }

    /// <summary>
    /// A hex private key of 64 digits, with an optional <c>0x</c> prefix stripped.
    /// Anything else is wrong before it is worth trying.
    /// </summary>
    private static bool IsWellFormed(string privateKey)
    {
        var raw = privateKey.Trim();
        if (raw.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
        {
            raw = raw[2..];
        }

        // Accepts "0x" plus 64 hex digits (66 characters) or 64 bare digits, in either case. 63 or
        // 65 digits, or any non-hex character, fail.
        return raw.Length == 64 && raw.All(Uri.IsHexDigit);
    }

    /// <summary>Logs in, and lets the refusal say which of the two credentials is wrong.</summary>
    protected override async Task<bool> LoginStockAsync()
    {
        // Cleared first, so an earlier ApiKeyAccepted stage or bad mark does not outlive this
        // attempt if it throws.
        _awaitingPrivateKey = false;
        ApiKeyBad = false;
        PrivateKeyBad = false;

        var apiKey = Credential(ApiKeySuffix, ApiKey);
        // With nothing stored and the box blank, an empty private key is sent, so SX can judge the
        // API key by itself.
        var privateKey = IsStored || PrivateKey.Trim().Length > 0
            ? Credential(SignerSuffix, PrivateKey)
            : string.Empty;

        BetSxStock? attempt = null;
        if (await LoginAsync(apiKey, privateKey, string.Empty, stock => attempt = stock as BetSxStock))
        {
            return true;
        }

        // If the callback never supplied a BetSxStock, attempt stays null and falls to the default
        // case.
        switch (attempt?.Refusal ?? BetSxRefusal.None)
        {
            // Returns false rather than throwing. The key is marked good and the view waits for
            // the private key.
            case BetSxRefusal.ApiKeyAccepted:
                Logger.Info("[SXV][LoginStockAsync] SX accepted the API key; the private key is still to come");
                ApiKeyOk = true;
                _awaitingPrivateKey = true;
                return false;

            case BetSxRefusal.ApiKeyRefused:
                Logger.Warn("[SXV][LoginStockAsync] SX refused the API key");
                // The bad mark is set before throwing, so the view can show which box was refused.
                ApiKeyBad = true;
                throw new InvalidOperationException(Loc.T("Connect_SxApiKeyRefused"));

            case BetSxRefusal.NoWallet:
                Logger.Warn("[SXV][LoginStockAsync] the SX account has no proxy wallet");
                ApiKeyBad = true;
                throw new InvalidOperationException(Loc.T("Connect_SxNoProxy"));

            case BetSxRefusal.WrongPrivateKey:
                Logger.Warn("[SXV][LoginStockAsync] the private key is not this account's wallet");
                // This refusal means the API key was accepted, so only the private key is marked
                // bad.
                ApiKeyOk = true;
                PrivateKeyOk = false;
                PrivateKeyBad = true;
                throw new InvalidOperationException(Loc.T("Connect_SxWrongKey"));

            default:
                // SX sent no refusal at all — not a credential problem, just nobody answering.
                Logger.Warn("[SXV][LoginStockAsync] SX did not answer the login");
                // Raised as an HTTP failure, not as a refused credential, so neither box is marked
                // bad.
                throw new HttpRequestException("SX did not answer the login.");
        }
    }

    /// <summary>Empties both boxes.</summary>
    protected override void ClearCredentials()
    {
        ApiKey = string.Empty;
        PrivateKey = string.Empty;
    }

    /// <summary>Takes the API key and the private key out of the secret store too.</summary>
    protected override void DeleteSecrets()
    {
        DeleteSecret(ApiKeySuffix);
        DeleteSecret(SignerSuffix);
    }
}
