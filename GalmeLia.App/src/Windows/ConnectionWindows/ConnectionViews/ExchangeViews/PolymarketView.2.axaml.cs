/*
 * Backs the Polymarket connection form, which takes one signer private key. The key is checked to
 * be 64 hex digits, optionally prefixed with 0x, then saved, deleted and passed to login under the
 * single "polymarket" suffix. Each edit of the key resets state and cancels any pending complaint.
 * It then either starts verification or schedules an error notice that fires only if no newer edit
 * arrives within 700 ms.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Avalonia.Controls.Notifications;
using CommunityToolkit.Mvvm.ComponentModel;
using NLog;
using GalmeLia.Api;
using GalmeLia.App.Localization;
using GalmeLia.App.Managers;
using GalmeLia.App.Managers.Secrets;
using GalmeLia.App.Settings;

namespace GalmeLia.App.Windows.ConnectionWindows.ConnectionViews.ExchangeViews;

public sealed partial class PolymarketViewModel : StockViewModel
{
    private const string SignerSuffix = "polymarket";
    /// <summary>
    /// Source for the pending delayed complaint; each key edit cancels it, so only the latest edit
    /// can raise an error.
    /// </summary>
    private CancellationTokenSource? _typing;

    [ObservableProperty]
    private string _signerKey = string.Empty;

    public PolymarketViewModel(IStockSession session, ISecretStore store, ISettingManager settings, ILogger logger, INotificationShow? view = null)
        : base(session, store, settings, logger, view)
    {
        OpenStage();

        if (IsStored)
        {
            VerifyAsync();
        }
    }

    public override StockType Stock => StockType.Polymarket;

    protected override void OnSessionClosed()
    {
        base.OnSessionClosed();

        if (IsStored || CanVerify)
        {
            VerifyAsync();
        }
    }

    protected override string KeySuffix => SignerSuffix;

    private async Task ComplainAsync(CancellationToken ct)
    {
        try
        {
            await Task.Delay(700, ct);
        }
        catch (OperationCanceledException)
        {
            // A newer edit cancelled this wait, so no error is shown for the superseded text.
            return;
        }

        // Validates the key as it is after the delay, not as it was when the delay started.
        var error = Validate();

        if (error is not null)
        {
            KeyBad = true;
            Notify("Not a private key", error, NotificationType.Error);
        }
    }

    protected override void Load() => SignerKey = string.Empty;

    protected override void ShowStored() => SignerKey = StoredMask;

    protected override void SaveSecrets() => PersistSecret(SignerSuffix, SignerKey);

    protected override void ClearCredentials() => SignerKey = string.Empty;

    protected override void DeleteSecrets() => DeleteSecret(SignerSuffix);

    protected override string? Validate()
    {
        var key = SignerKey.Trim();

        if (key.Length == 0)
        {
            return Loc.T("Connect_PasteKey");
        }

        if (key.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
        {
            // Case-insensitive, so "0x" and "0X" are both stripped; a 66-character prefixed key
            // becomes 64 characters.
            key = key[2..];
        }

        // Uri.IsHexDigit accepts both letter cases; 63 or 65 hex digits fail here.
        if (key.Length != 64 || !key.All(Uri.IsHexDigit))
        {
            return Loc.T("Connect_KeyLength");
        }

        return null;
    }

    protected override Task<bool> LoginStockAsync()
        => LoginAsync(string.Empty, Credential(SignerSuffix, SignerKey), string.Empty, null);

    partial void OnSignerKeyChanged(string value)
    {
        // While IsStored holds, edits skip resetting state and validating entirely.
        if (IsStored)
        {
            return;
        }

        ResetState();
        _typing?.Cancel();

        // Blank or whitespace-only input clears state without complaining.
        if (value.Trim().Length == 0)
        {
            return;
        }

        if (CanVerify)
        {
            VerifyAsync();
        }
        else if (Validate() is not null)
        {
            _typing = new CancellationTokenSource();
            _ = ComplainAsync(_typing.Token);
        }
    }
}
