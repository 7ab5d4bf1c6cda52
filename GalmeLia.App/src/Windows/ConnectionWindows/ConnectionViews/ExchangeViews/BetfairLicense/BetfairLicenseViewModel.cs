using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Avalonia.Threading;
using Betfair.Stock;
using Betfair.Stock.Account;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using NLog;
using GalmeLia.App.Localization;
using GalmeLia.App.Managers.Settings;

namespace GalmeLia.App.Windows.ConnectionWindows.ConnectionViews.ExchangeViews.BetfairLicense;

/// <summary>
/// Drives the Betfair licence card: asks for the account email, sends the six-digit code, checks
/// it, gets a licence token, hands the token to Betfair, then polls until the account opens.
/// The three steps are read off <see cref="EmailStep"/>, <see cref="LicenseStep"/> and
/// <see cref="ActivationStep"/>.
/// </summary>
public sealed partial class BetfairLicenseViewModel : ObservableObject
{
    private const int CodeLength = 6;
    private const int ResendSeconds = 60;
    private static readonly TimeSpan ProbeEvery = TimeSpan.FromSeconds(10);
    private const int ProbeAttempts = 18;

    private readonly BetfairStock _stock;
    private readonly ISettingManager _settings;
    private readonly ILogger _logger;
    private readonly Func<Task> _done;
    private readonly Action _back;
    private readonly DispatcherTimer _clock;

    private CancellationTokenSource _life = new();
    private DateTimeOffset _waitingSince;
    private bool _emailConfirmed;

    /// <summary>
    /// The commands' CanExecute reads ShowsEmail and ShowsCode, so a stage change must re-query
    /// both commands.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(ShowsEmail))]
    [NotifyPropertyChangedFor(nameof(ShowsCode))]
    [NotifyPropertyChangedFor(nameof(ShowsRetry))]
    [NotifyCanExecuteChangedFor(nameof(SendCodeCommand))]
    [NotifyCanExecuteChangedFor(nameof(ConfirmCommand))]
    public partial BetfairLicenseStage Stage { get; set; }

    [ObservableProperty]
    [NotifyCanExecuteChangedFor(nameof(SendCodeCommand))]
    [NotifyCanExecuteChangedFor(nameof(ConfirmCommand))]
    public partial bool IsBusy { get; set; }

    [ObservableProperty]
    [NotifyCanExecuteChangedFor(nameof(SendCodeCommand))]
    public partial string Email { get; set; }

    [ObservableProperty]
    [NotifyCanExecuteChangedFor(nameof(ConfirmCommand))]
    public partial string Code { get; set; } = string.Empty;

    /// <summary>What the card is doing right now.</summary>
    [ObservableProperty] public partial string StatusText { get; set; } = string.Empty;

    /// <summary>What went wrong.</summary>
    [ObservableProperty] public partial string ErrorText { get; set; } = string.Empty;

    /// <summary>Seconds until the code can be asked for again.</summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(ResendText))]
    [NotifyCanExecuteChangedFor(nameof(SendCodeCommand))]
    public partial int SecondsLeft { get; set; }

    /// <summary>How long Betfair has been waited on.</summary>
    [ObservableProperty] public partial string ElapsedText { get; set; } = string.Empty;

    /// <summary>Each step's state.</summary>
    [ObservableProperty] public partial BetfairLicenseStep EmailStep { get; set; }
    [ObservableProperty] public partial BetfairLicenseStep LicenseStep { get; set; }
    [ObservableProperty] public partial BetfairLicenseStep ActivationStep { get; set; }

    public bool ShowsEmail => Stage is BetfairLicenseStage.Email or BetfairLicenseStage.Code;
    public bool ShowsCode => Stage == BetfairLicenseStage.Code;
    public bool ShowsRetry => Stage == BetfairLicenseStage.Failed;

    public string ResendText => SecondsLeft > 0
        ? string.Format(CultureInfo.CurrentCulture, Loc.T("License_ResendIn"), SecondsLeft)
        : Loc.T("License_SendCode");

    public BetfairLicenseViewModel(BetfairStock stock, ISettingManager settings, ILogger logger,
        Func<Task> done, Action back)
    {
        _stock = stock;
        _settings = settings;
        _logger = logger;
        _done = done;
        _back = back;
        // A missing saved email becomes empty so the Trim calls in CanSendCode and Confirm never
        // see null.
        Email = settings.Settings.BetfairLogin.Email ?? string.Empty;
        _clock = new DispatcherTimer(DispatcherPriority.Background) { Interval = TimeSpan.FromSeconds(1) };
        _clock.Tick += (_, _) => Tick();
    }

    /// <summary>Starts the card; if the email is already confirmed it moves straight on to the licence.</summary>
    public Task StartAsync()
    {
        _logger.Info("[BLV][StartAsync] LICENCE card started");
        // Cancels every call and countdown still holding the previous run's token before this run
        // gets a fresh source.
        _life.Cancel();
        _life = new CancellationTokenSource();
        Code = string.Empty;
        ErrorText = string.Empty;
        ActivationStep = BetfairLicenseStep.Pending;

        if (_emailConfirmed)
        {
            return IssueAsync(_life.Token);
        }
        AskEmail();
        return Task.CompletedTask;
    }

    private void AskEmail()
    {
        _logger.Info("[BLV][AskEmail] LICENCE card: asking for an email");
        LicenseStep = BetfairLicenseStep.Pending;
        EmailStep = BetfairLicenseStep.Active;
        Stage = BetfairLicenseStage.Email;
        StatusText = string.Empty;
    }

    /// <summary>
    /// Sending is allowed on both the email and the code stage, but only once the resend countdown
    /// has reached zero.
    /// </summary>
    private bool CanSendCode => !IsBusy && SecondsLeft == 0 && ShowsEmail && Email.Trim().Length > 0;

    partial void OnEmailChanged(string value)
    {
        // Errors clear as soon as something is typed, but not when the box is emptied.
        if (value.Length > 0)
        {
            ErrorText = string.Empty;
        }
    }

    [RelayCommand(CanExecute = nameof(CanSendCode))]
    private async Task SendCode()
    {
        var address = Email.Trim();
        if (!Valid(address))
        {
            ErrorText = Loc.T("License_InvalidEmail");
            return;
        }

        IsBusy = true;
        ErrorText = string.Empty;
        StatusText = Loc.T("License_Sending");
        try
        {
            var answer = await _stock.RequestCodeAsync(address, _life.Token);
            if (answer.IsSuccessful)
            {
                Remember(address);
                Stage = BetfairLicenseStage.Code;
                StatusText = string.Format(CultureInfo.CurrentCulture, Loc.T("License_CodeSent"), address);
                Countdown(ResendSeconds);
                return;
            }

            // Betfair asked for a break: stay on this step and count it down, so nobody mistakes
            // the wait for the app being stuck.
            if (answer.Refusal == BetfairCodeRefusal.TooSoon)
            {
                // Moving to the code stage shows the code box while the wait counts down from
                // Betfair's own retry-after.
                Stage = BetfairLicenseStage.Code;
                Countdown(answer.RetryAfterSeconds);
            }
            StatusText = string.Empty;
            ErrorText = CodeText(answer);
        }
        catch (OperationCanceledException)
        {
        }
        finally
        {
            IsBusy = false;
        }
    }

    /// <summary>
    /// Only digits are counted, so "123 456" or "12-34-56" qualify. Seven digits do not, and the
    /// code then waits for a correction.
    /// </summary>
    private bool CanConfirm => !IsBusy && ShowsCode && Code.Count(char.IsDigit) == CodeLength;

    /// <summary>Fires itself once the sixth digit is in, so nobody has to find the button.</summary>
    partial void OnCodeChanged(string value)
    {
        if (value.Length > 0)
        {
            ErrorText = string.Empty;
        }
        // Auto-confirm fires once the sixth digit arrives. CanConfirm is false while IsBusy, so
        // further typing during a check cannot start a second confirm.
        if (ConfirmCommand.CanExecute(null))
        {
            ConfirmCommand.Execute(null);
        }
    }

    [RelayCommand(CanExecute = nameof(CanConfirm))]
    private async Task Confirm()
    {
        // Only the six digits: the same box takes the code with every space and dash, and a
        // leftover character would send a real code that Betfair then calls wrong.
        var digits = new string(Code.Where(char.IsDigit).ToArray());

        IsBusy = true;
        ErrorText = string.Empty;
        StatusText = Loc.T("License_CheckingCode");
        try
        {
            var answer = await _stock.ConfirmCodeAsync(Email.Trim(), digits, _life.Token);
            if (!answer.IsSuccessful)
            {
                StatusText = string.Empty;
                ErrorText = CodeText(answer);
                return;
            }
            EmailStep = BetfairLicenseStep.Done;
            // Lets Start and Retry skip the email and code after a later licence or activation
            // failure.
            _emailConfirmed = true;
            SecondsLeft = 0;
        }
        catch (OperationCanceledException)
        {
            return;
        }
        finally
        {
            IsBusy = false;
        }

        // Runs outside the try, so IsBusy has already been released. IssueAsync sets it again for
        // its own work.
        await IssueAsync(_life.Token);
    }

    [RelayCommand]
    private Task Retry() => StartAsync();

    [RelayCommand]
    private void Back()
    {
        _logger.Info($"[BLV][Back] LICENCE card: back at stage {Stage}");
        // Stops in-flight calls, the countdown and the elapsed clock before the card is left.
        _life.Cancel();
        _clock.Stop();
        _back();
    }

    // ── issuing and waiting ────────────────────────────────────────────────────

    private async Task IssueAsync(CancellationToken ct)
    {
        Stage = BetfairLicenseStage.Checking;
        IsBusy = true;
        LicenseStep = BetfairLicenseStep.Active;
        StatusText = Loc.T("License_Issuing");
        try
        {
            var answer = await _stock.IssueLicenseAsync(ct);
            _logger.Info($"[BLV][IssueAsync] LICENCE card: issue answered {answer.Refusal} {answer.Error ?? string.Empty}");

            // An email that is no longer verified needs a fresh code.
            if (answer.Refusal == BetfairLicenseRefusal.EmailUnverified)
            {
                // Clearing the flag makes a later Start or Retry ask for a new code rather than
                // going straight back to the licence.
                _emailConfirmed = false;
                AskEmail();
                return;
            }
            if (!answer.IsSuccessful)
            {
                LicenseStep = BetfairLicenseStep.Failed;
                Fail(LicenseText(answer));
                return;
            }
            LicenseStep = BetfairLicenseStep.Done;
            await ActivateAsync(answer.Token!, ct);
        }
        catch (OperationCanceledException)
        {
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "[BLV][IssueAsync] Betfair licence card failed");
            // Only a step that was Active is marked Failed. A step already Done or still Pending
            // keeps its state.
            ActivationStep = ActivationStep == BetfairLicenseStep.Active
                ? BetfairLicenseStep.Failed
                : ActivationStep;
            Fail(Loc.T("License_TryLater"));
        }
        finally
        {
            IsBusy = false;
        }
    }

    private async Task ActivateAsync(string token, CancellationToken ct)
    {
        Stage = BetfairLicenseStage.Working;
        ActivationStep = BetfairLicenseStep.Active;
        StatusText = Loc.T("License_Activating");

        // A null answer means Betfair accepted the token. Anything else is the refusal text placed
        // into the message.
        var answer = await _stock.ActivateLicenseAsync(token, ct);
        if (answer is not null)
        {
            ActivationStep = BetfairLicenseStep.Failed;
            Fail(string.Format(CultureInfo.CurrentCulture, Loc.T("License_BetfairRefused"), answer));
            return;
        }

        StatusText = Loc.T("License_Waiting");
        _waitingSince = DateTimeOffset.Now;
        _logger.Info($"[BLV][ActivateAsync] LICENCE card: waiting for Betfair to open the licence, up to {ProbeAttempts} checks every {ProbeEvery.TotalSeconds}s");
        // Shows 0:00 straight away rather than leaving the elapsed text blank until the first
        // timer tick a second later.
        Tick();
        _clock.Start();
        try
        {
            // Each failed probe is followed by a ten-second delay, including the last one.
            // Eighteen probes therefore add up to about three minutes of delays before the
            // timeout, plus the time the calls themselves take.
            for (var attempt = 0; attempt < ProbeAttempts; attempt++)
            {
                var open = await _stock.ProbeAccessAsync(ct);
                _logger.Info($"[BLV][ActivateAsync] LICENCE card: check {attempt + 1}/{ProbeAttempts} after {(DateTimeOffset.Now - _waitingSince).TotalSeconds:0}s -> {(open ? "open" : "not yet")}");

                if (open)
                {
                    // The account may not be ready yet even though access answers; keep waiting.
                    try
                    {
                        await _stock.CompleteLoginAsync(ct);
                    }
                    catch (InvalidOperationException ex)
                    {
                        _logger.Info($"[BLV][ActivateAsync] LICENCE card: account not open yet ({ex.Message}), waiting on");
                        open = false;
                    }
                }

                if (open)
                {
                    _clock.Stop();
                    ElapsedText = string.Empty;
                    ActivationStep = BetfairLicenseStep.Done;
                    Stage = BetfairLicenseStage.Done;
                    StatusText = Loc.T("License_Done");
                    _logger.Info($"[BLV][ActivateAsync] Betfair licence active after {(DateTimeOffset.Now - _waitingSince).TotalSeconds:0}s");
                    await _done();
                    return;
                }
                // Back cancels this delay. The resulting OperationCanceledException is swallowed
                // in IssueAsync, and the finally below still stops the clock.
                await Task.Delay(ProbeEvery, ct);
            }

            ActivationStep = BetfairLicenseStep.Failed;
            Fail(Loc.T("License_Timeout"));
        }
        finally
        {
            // Stops the clock on every exit: success, timeout, refusal from a probe, an exception
            // or cancellation.
            _clock.Stop();
        }
    }

    // ── feedback ───────────────────────────────────────────────────────────────

    private void Fail(string text)
    {
        Stage = BetfairLicenseStage.Failed;
        StatusText = string.Empty;
        ElapsedText = string.Empty;
        ErrorText = text;
        _logger.Warn($"[BLV][Fail] Betfair licence stopped: {text}");
    }

    private void Tick()
    {
        var elapsed = DateTimeOffset.Now - _waitingSince;
        // TotalMinutes is not capped at an hour. Example: 125 seconds shows "2:05" and 65 minutes
        // shows "65:00".
        ElapsedText = string.Format(CultureInfo.CurrentCulture, Loc.T("License_Elapsed"),
            $"{(int)elapsed.TotalMinutes}:{elapsed.Seconds:00}");
    }

    private void Countdown(int seconds)
    {
        // A negative retry-after becomes zero. Zero starts no loop, so sending is allowed again at
        // once.
        SecondsLeft = Math.Max(0, seconds);
        if (SecondsLeft == 0)
        {
            return;
        }
        var ct = _life.Token;
        _ = Task.Run(async () =>
        {
            try
            {
                while (!ct.IsCancellationRequested)
                {
                    await Task.Delay(TimeSpan.FromSeconds(1), ct);
                    var left = 0;
                    // The decrement runs on the UI thread because SecondsLeft raises change and
                    // CanExecute notifications. The value is copied out so the loop can stop at
                    // zero.
                    await Dispatcher.UIThread.InvokeAsync(() => left = SecondsLeft = Math.Max(0, SecondsLeft - 1));
                    if (left == 0)
                    {
                        return;
                    }
                }
            }
            catch (OperationCanceledException)
            {
            }
        });
    }

    // ── reading Betfair's answers into words ───────────────────────────────────

    private void Remember(string address)
    {
        // Saves only when the address changed, so repeated sends do not rewrite the settings.
        if (_settings.Settings.BetfairLogin.Email == address)
        {
            return;
        }
        _settings.Settings.BetfairLogin.Email = address;
        _settings.Save(Settings.AppSettingType.BetfairLogin);
    }

    // A real address, nothing more: an @ that isn't at the very edge, and a dot after it. Betfair
    // is the one that decides whether it is deliverable, so this only spares the round trip.
    private static bool Valid(string address)
    {
        var at = address.IndexOf('@');
        return at > 0 && address.IndexOf('.', at) > at + 1 && address.Length > at + 3;
    }

    private static string CodeText(BetfairCodeResult r)
    {
        return r.Refusal switch
        {
            BetfairCodeRefusal.InvalidEmail => Loc.T("License_InvalidEmail"),
            BetfairCodeRefusal.Blocked => Loc.T("License_Blocked"),
            BetfairCodeRefusal.TooSoon => string.Format(CultureInfo.CurrentCulture, Loc.T("License_Throttled"), r.RetryAfterSeconds),
            BetfairCodeRefusal.NoPendingRequest => Loc.T("License_AskFirst"),
            BetfairCodeRefusal.Expired => Loc.T("License_Expired"),
            BetfairCodeRefusal.TooManyAttempts => Loc.T("License_TooMany"),
            BetfairCodeRefusal.WrongCode => Loc.T("License_WrongCode"),
            _ => Loc.T("License_TryLater"),
        };
    }

    private static string LicenseText(BetfairLicenseResult r)
    {
        return r.Refusal switch
        {
            BetfairLicenseRefusal.Blocked => Loc.T("License_Blocked"),
            BetfairLicenseRefusal.VendorUnavailable => Loc.T("License_VendorDown"),
            BetfairLicenseRefusal.BetfairError => string.Format(CultureInfo.CurrentCulture, Loc.T("License_BetfairRefused"), r.Error ?? string.Empty),
            _ => Loc.T("License_TryLater"),
        };
    }
}

/// <summary>
/// Where the licence card is. The three steps are tracked separately in <c>EmailStep</c>,
/// <c>LicenseStep</c> and <c>ActivationStep</c>.
/// </summary>
public enum BetfairLicenseStage
{
    /// <summary>The account email is being asked for.</summary>
    Email,
    /// <summary>The six-digit code is being asked for, or is being checked.</summary>
    Code,
    /// <summary>Getting the licence.</summary>
    Checking,
    /// <summary>Handing the token over, or waiting for Betfair to open the account.</summary>
    Working,
    /// <summary>Done.</summary>
    Done,
    /// <summary>Stopped, with an explanation and a way to try again.</summary>
    Failed,
}

/// <summary>One step of the process.</summary>
public enum BetfairLicenseStep
{
    /// <summary>Not started yet.</summary>
    Pending,
    /// <summary>What is being done right now.</summary>
    Active,
    /// <summary>Done.</summary>
    Done,
    /// <summary>Stopped here.</summary>
    Failed,
}
